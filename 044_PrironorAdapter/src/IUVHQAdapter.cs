/*
 * Connects the IUV quote interface to the internal quote services. It maps IUV product codes
 * through PublicDataService.IUVCodeDic and market codes through H5TypeToSelf, then sends subscribe
 * and cancel requests to ClientService. A static table of subscribed exchange and code pairs
 * decides which incoming snapshots are converted and republished through RaiseOnPublished. The
 * constructor links the subscriber's QuoteReceived event, the IUV adapter's connection events, the
 * H5 history K-line and trend requests, and the option volatility lookup to this instance.
 * Combination (group) quotes are built from the last cached snapshot, and their history results
 * are delivered on background tasks.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using Prironor.Adapter.Common;
using Prironor.Adapter.Converts;
using Prironor.Business.Core.Pub;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.KLines;
using Prironor.DataModel.UserComb;
using Prironor.Log;
using System.Threading.Tasks;
using System.Globalization;
using PublicDataService = Prironor.Business.Core.Services.PublicDataService;
using Prironor.Common.Utilities;
using KLineInfo = IUV.Common.Models.KLineInfo;
using KLinePeriod = IUV.Common.Models.KLinePeriod;

namespace Prironor.Adapter
{
    /// <summary>
    /// IUV行情方法实现类
    /// </summary>
    public class IUVHQAdapter : VirtualQuoteBase, IQuoteSubscriber
    {
        /// <summary>
        /// 本地缓存维护的正在订阅的行情(避免重复订阅和重复发布)
        /// </summary>
        private static ConcurrentDictionary<string, List<string>> SubscribedHqs = new ConcurrentDictionary<string, List<string>>();

        /// <summary>
        /// 行情状态
        /// </summary>
        private SessionStatus quoteStatus = SessionStatus.Uninitialized;

        /// <summary>
        /// 行情领域的订阅者
        /// </summary>
        private DataModel.Hq.QuoteSubscriber quoteSubscriber;

        /// <summary>
        /// 行情领域的订阅者
        /// </summary>
        public DataModel.Hq.QuoteSubscriber QuoteSubscriber
        {
            // Returns the subscriber object that this adapter passes as its identity on every
            // ClientService subscribe and cancel call.
            get { return this.quoteSubscriber; }
            // Replacing the subscriber after construction detaches ReceivedRspSnapshot, because
            // the constructor attached it only to the first instance's QuoteReceived event.
            set { this.quoteSubscriber = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public IUVHQAdapter()
            : base()
        {
            // The subscriber must exist before the next line attaches its event; the name string
            // labels this adapter's subscriptions.
            this.QuoteSubscriber = new DataModel.Hq.QuoteSubscriber { Subscriber = "IUVHQAdapter" };
            // Every snapshot pushed to this subscriber goes to ReceivedRspSnapshot, which filters
            // it against SubscribedHqs.
            this.quoteSubscriber.QuoteReceived += new Action<RspQryHQSnapshot>(this.ReceivedRspSnapshot);
            // Both the connect event and the status-change event update quoteStatus, which the
            // volatility callbacks check before they do any work.
            IuvContext.QuoteAdapter.OnConnected += this.OnServerStatusChangedEventHandler;
            IuvContext.QuoteAdapter.OnServerStatusChanged += this.OnServerStatusChangedEventHandler;

            // H5 history K-line requests are answered by RequestKline, which forwards them to the
            // IUV adapter and converts the reply back.
            ClientService.GetInstance().ReqHistoryKlinesFromH5 += new Action<ReqKLineField, Action<List<DataModel.KLines.KLineData>>>(this.RequestKline);
            // H5 history trend requests are answered by RequestTrend in the same way.
            ClientService.GetInstance().ReqHistoryTrendsFromH5 += new Action<ReqTrendField, Action<List<DataModel.KLines.TrendData>>>(this.RequestTrend);
            // The option Greeks calculator asks this adapter for historical volatility; the
            // delegate type of GetHisVolatility selects one of the two overloads below.
            OptionGreeksCalc.GetInstance().GetHisVolatility += OptionGreeksCalc_GetHisVolatility;
        }

        /// <summary>
        /// 从缓存获取的实时行情
        /// </summary>
        /// <param name="quoteCode">行情代码(小H5产品)</param>
        /// <param name="marketCode">板块代码(小H5市场)</param>
        /// <returns>行情快照</returns>
        public override QuoteSnapshot GetSnapshotByCache(string quoteCode, string marketCode)
        {
            //当前查询单合约行情采用不订阅的方式获取IUV标准格式(缓存方式获取)
            if (string.IsNullOrEmpty(quoteCode))
            {
                // An empty or null code cannot be looked up, so the method returns null without
                // asking the adapter.
                return null;
            }

            // Asks the IUV adapter for the snapshot. Its return value is not kept; the result
            // comes from the PublicDataService cache below.
            IuvContext.QuoteAdapter.GetSnapshot(quoteCode, marketCode);
            // Translates the IUV product code to the internal code when IUVCodeDic maps it;
            // otherwise the code is used as given.
            string code = PublicDataService.GetInstance().IUVCodeDic.ContainsKey(quoteCode) ? PublicDataService.GetInstance().IUVCodeDic[quoteCode] : quoteCode;
            // The market code is converted to the internal exchange type so that it matches the
            // key used by the last-quote cache.
            var hq = PublicDataService.GetInstance().GetLastHQ(code, marketCode.H5TypeToSelf());
            QuoteSnapshot quote = null;
            // If nothing is cached for this code, the method returns null rather than an empty
            // snapshot.
            if (hq!=null)
            {
                quote = IUVConvert.ConvertToQuoteShot(hq);
            }

            return quote;
        }

        /// <summary>
        /// 接收H5统一行情响应
        /// </summary>
        /// <param name="rsp">统一行情响应</param>
        private void ReceivedRspSnapshot(RspQryHQSnapshot rsp)
        {
            // Only snapshots whose exchange type and code (or its upper-case form) were recorded
            // by a Subscribe call are forwarded. This avoids publishing quotes that other
            // subscribers requested.
            if (this.isSubscribed(rsp.ExchangeType, rsp.Code))
            {
                QuoteSnapshot snapshot = new QuoteSnapshot();
                // Snapshots from the CTPAuction exchange type go through the custom converter; all
                // others use the standard converter. In both cases the initial new instance is
                // replaced.
                if (rsp.ExchangeType == "CTPAuction")
                {
                    snapshot = IUVConvert.ConvertToCustomQuoteShot(rsp);
                }
                else
                { snapshot = IUVConvert.ConvertToQuoteShot(rsp); }
                
                // Publishes the converted snapshot to the listeners of the IUV quote base.
                this.RaiseOnPublished(this, snapshot); 
            }
        }

        #region IQuoteSubscriber

        /// <summary>
        /// 服务器连接状态发送变化
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="serverInfo">服务器信息</param>
        /// <param name="status">状态</param>
        public void OnServerStatusChangedEventHandler(object sender, ServerInfo serverInfo, SessionStatus status)
        {
            // Stores the latest session status; only SessionStatus.Authenticate allows volatility
            // lookups.
            this.quoteStatus = status;
        }

        /// <summary>
        /// 请求K线数据
        /// </summary>
        /// <param name="e">参数结构体</param>
        /// <param name="callBack">回调</param>
        private void RequestKline(ReqKLineField e, Action<List<DataModel.KLines.KLineData>> callBack)
        {
            // Converts the H5 request into IUV form: the code is upper-cased, the exchange type is
            // mapped back with SelfTypeToH5, and the period, direction and mode enums are cast by
            // their numeric values. Those casts assume both enum sets share the same numbers.
            IuvContext.QuoteAdapter.GetKLineByOffset(
                e.Code.ToUpper(),
                 e.ExchangeType.SelfTypeToH5(),
                (KLinePeriod)e.KLinePeriod,
                e.BeginDate,
                e.BeginTime,
                e.Count,
                (SearchDirection)e.Direction,
                (RightRecoveryMode)e.KLineMode,
                (prodCode, marketCode, klineList) =>
                {
                    // A null callback is allowed; the reply is then dropped without being
                    // converted.
                    if (callBack != null)
                    {
                        // The result is labelled with the request's own code and exchange type,
                        // not with the prodCode and marketCode returned by the adapter.
                        callBack(IUVConvert.ConvertFromKlineInfoList(e.Code, e.ExchangeType, klineList));
                    }
                });
        }

        /// <summary>
        /// 请求历史分时
        /// </summary>
        /// <param name="e">参数结构体</param>
        /// <param name="callBack">回调</param>
        private void RequestTrend(ReqTrendField e, Action<List<DataModel.KLines.TrendData>> callBack)
        {
            // Same conversion as RequestKline: upper-cased code, exchange type mapped back, and
            // date, offset and minimum time passed through unchanged.
            IuvContext.QuoteAdapter.GetTrend(
                e.Code.ToUpper(),
                e.ExchangeType.SelfTypeToH5(),
                e.Date,
                e.DateOffset,
                e.MinTime,
                (prodCode, marketCode, trendList) =>
                {
                    if (callBack != null)
                    {
                        // Converts the IUV trend list into H5 trend data, labelled with the
                        // original request's code and exchange type.
                        callBack(IUVConvert.ConvertFromTrendInfoList(e.Code, e.ExchangeType, trendList));
                    }
                });
        }

        /// <summary>
        /// 计算波动率获取回调
        /// </summary>
        /// <param name="rsp">行情信息</param>
        /// <param name="callBack">回调</param>
        /// <returns>true|false</returns>
        private bool OptionGreeksCalc_GetHisVolatility(RspQryHQSnapshot rsp, Action<double> callBack)
        {
            // Returns false before a session is authenticated, so the calculator knows that no
            // callback will follow.
            if (this.quoteStatus != SessionStatus.Authenticate)
            {
                return false;
            }

            // Passes the snapshot's code and exchange type and the fixed value 30 to
            // GetHistoricalVolatility; its boolean result is returned as is.
            return OptionUtility.GetHistoricalVolatility(rsp.Code, rsp.ExchangeType, callBack, 30);
        }

        /// <summary>
        /// 计算波动率获取回调
        /// </summary>
        /// <param name="code">产品代码</param>
        /// <param name="codeType">市场代码</param>
        /// <param name="callBack">回调</param>
        /// <returns>true|false</returns>
        private bool OptionGreeksCalc_GetHisVolatility(string code, string codeType, Action<double> callBack)
        {
            // Same authentication guard as the snapshot-based overload.
            if (this.quoteStatus != SessionStatus.Authenticate)
            {
                return false;
            }

            // Same lookup as the other overload, but taking the code and code type directly.
            return OptionUtility.GetHistoricalVolatility(code, codeType, callBack, 30);
        }

        /// <summary>
        /// 订阅行情
        /// </summary>
        /// <param name="productKeys">需要订阅的行情代码</param>
        /// <param name="targetObj">订阅者</param>
        /// <param name="subType">订阅类型</param>
        public override void Subscribe(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
            // Collects one request entry per key so that a single batch call can be sent after the
            // loop.
            var waitsubscribeHqs = new List<RspQryHQSnapshot>();
            foreach (QuoteCode quoteKey in productKeys)
            {
                // Each entry uses the internal exchange type and the code mapped through
                // IUVCodeDic, and carries the subscription type as a number.
                RspQryHQSnapshot rsp = new RspQryHQSnapshot()
                {
                    ExchangeType = quoteKey.Mic.H5TypeToSelf(),
                    Code = PublicDataService.GetInstance().IUVCodeDic.ContainsKey(quoteKey.ProdCode) ? PublicDataService.GetInstance().IUVCodeDic[quoteKey.ProdCode] : quoteKey.ProdCode,
                    SubType = (uint)subType
                };
                // The local table is updated before the server request. Quotes that arrive while
                // the request is in flight therefore already pass the isSubscribed filter.
                waitsubscribeHqs.Add(rsp);
                //合并订阅添加到本地缓存
                this.AddOrUpdateSubscribedHq(rsp.ExchangeType, rsp.Code, subType);
            }

            // For subscription types other than Quote and CancelQuote, no request is sent, and
            // AddOrUpdateSubscribedHq has already removed the codes from the local table.
            if (subType == SubscribeType.Quote)
            {
                // Batch subscribe; the final argument true is passed through to ReqSubHqList.
                ClientService.GetInstance().ReqSubHqList(this.QuoteSubscriber, waitsubscribeHqs, true);
            }
            else if (subType == SubscribeType.CancelQuote)
            {
                // Batch cancel uses the same list, whose entries carry the CancelQuote type.
                ClientService.GetInstance().ReqCancelSubHqList(this.QuoteSubscriber, waitsubscribeHqs);
            }
        }

        /// <summary>
        /// 订阅单品行情
        /// </summary>
        /// <param name="productKey">需要订阅的行情代码</param>
        /// <param name="targetObj">订阅者</param>
        /// <param name="subType">订阅类型</param>
        public override void Subscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
            //请求参数从IUV转换成H5
            var exchangeType = productKey.Mic.H5TypeToSelf();
            // Maps the IUV product code to the internal code when a mapping exists.
            string prodCode = PublicDataService.GetInstance().IUVCodeDic.ContainsKey(productKey.ProdCode) ? PublicDataService.GetInstance().IUVCodeDic[productKey.ProdCode] : productKey.ProdCode;
            // An empty market code is sent to ClientService, so only the product code identifies
            // the request there.
            string marketCode = "";

            //添加到本地缓存
            this.AddOrUpdateSubscribedHq(exchangeType, prodCode, subType);

            // As in the batch overload, subscription types other than these two only remove the
            // code from the local table.
            if (subType == SubscribeType.Quote)
            {
                // Subscribes only; unlike the string overload, no cached snapshot is published
                // right away.
                ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber, prodCode, marketCode);
            }
            else if (subType == SubscribeType.CancelQuote)
            {
                // Cancels with the same mapped code and empty market code that were used to
                // subscribe.
                ClientService.GetInstance().ReqCancelSubHq(this.QuoteSubscriber, prodCode, marketCode);
            }
        }

        /// <summary>
        /// 订阅单品行情
        /// </summary>
        /// <param name="prodCode">需要订阅产品代码</param>
        /// <param name="marketCode">需要订阅市场代码</param>
        /// <param name="targetObj">订阅者</param>
        /// <param name="subType">订阅类型</param>
        public override void Subscribe(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
            //请求参数从IUV转换成H5
            var exchangeType = marketCode.H5TypeToSelf();
            // The product code goes through IUVCodeDic, and the market through H5TypeToSelf to get
            // the exchange type.
            string code = PublicDataService.GetInstance().IUVCodeDic.ContainsKey(prodCode) ? PublicDataService.GetInstance().IUVCodeDic[prodCode] : prodCode;
            //添加到本地缓存
            this.AddOrUpdateSubscribedHq(exchangeType, code, subType);

            if (subType == SubscribeType.Quote)
            {
                // Subscribes with an empty market code, like the QuoteCode overload.
                ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber, code, "");
                // Reads the last cached snapshot so the caller receives a current value without
                // waiting for the next push.
                var lastHq = Prironor.Business.Core.Services.PublicDataService.GetInstance().GetLastHQ(code, exchangeType);
                if (lastHq != null)
                {
                    var ft = Prironor.Adapter.Converts.IUVConvert.ConvertToQuoteShot(lastHq);
                    // Publishes the cached value at once; later pushes arrive through
                    // ReceivedRspSnapshot.
                    RaiseOnPublished(this, ft);
                }
            }
            else if (subType == SubscribeType.CancelQuote)
            {
                // Cancels on the server; the local entry was already removed above.
                ClientService.GetInstance().ReqCancelSubHq(this.QuoteSubscriber, code, "");
            }
        }

        /// <summary>
        /// 取消订阅单品行情
        /// </summary>
        /// <param name="targetObj">订阅者</param>
        public override void CancelSubscribe(object targetObj)
        { 
        }

        /// <summary>
        /// 取消订阅单品行情
        /// </summary>
        /// <param name="productKey">取消订阅行情代码</param>
        /// <param name="targetObj">订阅者</param>
        public override void CancelSubscribe(QuoteCode productKey, object targetObj)
        {
            //请求参数从IUV转换成H5
            var exchangeType = productKey.Mic.H5TypeToSelf();
            // The code mapping must match the one used when subscribing; otherwise the removal and
            // the cancel request miss the entry.
            string prodCode = PublicDataService.GetInstance().IUVCodeDic.ContainsKey(productKey.ProdCode) ? PublicDataService.GetInstance().IUVCodeDic[productKey.ProdCode] : productKey.ProdCode;
            // Empty market code, matching the QuoteCode Subscribe overload.
            string marketCode = "";

            //取消订阅从本地缓存移除
            this.AddOrUpdateSubscribedHq(exchangeType, prodCode, SubscribeType.CancelQuote);
            // The local removal comes first, so snapshots that arrive before the server confirms
            // the cancel are already filtered out.
            ClientService.GetInstance().ReqCancelSubHq(this.QuoteSubscriber, prodCode, marketCode);
        }

        /// <summary>
        /// 批量取消订阅
        /// </summary>
        /// <param name="productKeys">需取消的行情代码</param>
        /// <param name="targetObj">订阅者</param>
        public override void CancelSubscribe(IList<QuoteCode> productKeys, object targetObj)
        {
            // Builds the batch cancel list the same way the batch Subscribe builds its subscribe
            // list.
            var waitsubscribeHqs = new List<RspQryHQSnapshot>();
            foreach (QuoteCode quoteKey in productKeys)
            {
                // The entry type is fixed to CancelQuote, whatever type was used when subscribing.
                RspQryHQSnapshot rsp = new RspQryHQSnapshot()
                {
                    ExchangeType = quoteKey.Mic.H5TypeToSelf(),
                    Code = PublicDataService.GetInstance().IUVCodeDic.ContainsKey(quoteKey.ProdCode) ? PublicDataService.GetInstance().IUVCodeDic[quoteKey.ProdCode] : quoteKey.ProdCode,
                    SubType = (uint)SubscribeType.CancelQuote
                };
                // Each code is also removed from the local table, so its pushes stop being
                // published right away.
                waitsubscribeHqs.Add(rsp);
                //取消订阅从本地缓存移除
                this.AddOrUpdateSubscribedHq(rsp.ExchangeType, rsp.Code,SubscribeType.CancelQuote);                
            }

            // A single batch request cancels every key in the list.
            ClientService.GetInstance().ReqCancelSubHqList(this.QuoteSubscriber, waitsubscribeHqs);
        }

        /// <summary>
        /// 取消订阅单品行情
        /// </summary>
        /// <param name="prodCode">取消订阅产品代码</param>
        /// <param name="marketCode">取消订阅市场代码</param>
        /// <param name="targetObj">订阅者</param>
        public override void CancelSubscribe(string prodCode, string marketCode, object targetObj)
        {
            //请求参数从IUV转换成H5
            var exchangeType = marketCode.H5TypeToSelf();
            // Maps the product code as the string Subscribe overload does, so both calls address
            // the same entry.
            string code = PublicDataService.GetInstance().IUVCodeDic.ContainsKey(prodCode) ? PublicDataService.GetInstance().IUVCodeDic[prodCode] : prodCode;
           
            //取消订阅从本地缓存移除
            this.AddOrUpdateSubscribedHq(exchangeType, code, SubscribeType.CancelQuote);
            // Cancels on the server with an empty market code.
            ClientService.GetInstance().ReqCancelSubHq(this.QuoteSubscriber, code, "");
        }

        /// <summary>
        /// 添加或者移除本地维护的行情
        /// </summary>
        /// <param name="ExchangeType">交易所类型</param>
        /// <param name="code">合约代码</param>
        /// <param name="subType">订阅类型</param>
        private void AddOrUpdateSubscribedHq(string ExchangeType, string code, SubscribeType subType = SubscribeType.Quote)
        {
            //添加订阅
            if (subType == SubscribeType.Quote)
            {
                // The table holds at most one list per exchange type, and each code appears once
                // in it. Example: subscribing to ("SHFE", "ag2406") twice leaves a single "ag2406"
                // under "SHFE".
                if (SubscribedHqs.ContainsKey(ExchangeType))
                {
                    // A key stored with a null list is replaced by a new one-element list instead
                    // of failing on Add.
                    if (SubscribedHqs[ExchangeType] == null)
                    {
                        SubscribedHqs[ExchangeType] = new List<string> { code };
                    }
                    else
                    {
                        // The Contains check keeps duplicate subscriptions out of the list.
                        // Removal needs only one cancel, however many subscribes came before.
                        if (!SubscribedHqs[ExchangeType].Contains(code))
                        {
                            SubscribedHqs[ExchangeType].Add(code);
                        }
                    }
                }
                else
                {
                    // First code for this exchange type: a new list is created under it.
                    SubscribedHqs[ExchangeType] = new List<string> { code };
                }
            }
            else
            {
                // Any type other than Quote is treated as a removal. A missing key or missing code
                // is a no-op, and an emptied list stays in the table.
                if (SubscribedHqs.ContainsKey(ExchangeType))
                {
                    if (SubscribedHqs[ExchangeType] != null)
                    {
                        // Removal matches the code exactly, with no upper-case fallback.
                        SubscribedHqs[ExchangeType].Remove(code);
                    }
                }
            }
        }

        /// <summary>
        /// 合约是否已经订阅
        /// </summary>
        /// <param name="ExchangeType">交易所类型</param>
        /// <param name="code">合约代码</param>
        /// <returns>[true]已订阅，[false]未订阅</returns>
        private bool isSubscribed(string ExchangeType, string code)
        {
            // Defaults to not subscribed when the exchange type is unknown or its list is null.
            bool result = false;
            if (SubscribedHqs.ContainsKey(ExchangeType))
            {
                if (SubscribedHqs[ExchangeType] != null)
                {
                    // Also tries the upper-case form of the code. Example: a push for "ag2406"
                    // matches a stored "AG2406", but a push for "AG2406" does not match a stored
                    // "ag2406".
                    if (SubscribedHqs[ExchangeType].Contains(code) || SubscribedHqs[ExchangeType].Contains(code.ToUpper()))
                    {
                        result = true;
                    }
                }
            }
            return result;
        }

        #endregion IQuoteSubscriber

        #region 组合行情 QuoteAdapterBase

        /// <summary>
        /// 批量订阅组合行情
        /// </summary>
        /// <param name="cacheKeys">缓存行情代码</param>
        /// <param name="productKeys">真实行情代码</param>
        /// <param name="targetObj">订阅者</param>
        /// <param name="subType">订阅类型</param>
        public override void SubscribeGroup(IList<QuoteCode> cacheKeys, IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
            // An empty key list does nothing; only the first product key is used for the group.
            if (productKeys.Count > 0)
            {
                // The combination must already be in the last-quote cache; its cached Code and
                // ExchangeType are used for the request.
                var hq = PublicDataService.GetInstance().GetLastHQ(productKeys[0].ProdCode, productKeys[0].MarketCode);
                if (hq == null)
                {
                    // With no cached quote there is no code to subscribe, so the method returns
                    // without recording anything.
                    return;
                }
                if (subType == SubscribeType.Quote)
                {
                    // Subscribes the combination's own code with an empty market code.
                    ClientService.GetInstance().ReqSubHq(this.QuoteSubscriber, hq.Code, "");
                }
                else if (subType == SubscribeType.CancelQuote)
                {
                    ClientService.GetInstance().ReqCancelSubHq(this.QuoteSubscriber, hq.Code, "");
                }
                // Records the code in the local table as a Quote subscription whatever subType was
                // passed, so later pushes for this code are published.
                this.AddOrUpdateSubscribedHq(hq.ExchangeType, hq.Code, SubscribeType.Quote);
            }
        }

        /// <summary>
        /// 获取组合行情K线
        /// </summary>
        /// <param name="codes">行情代码集合</param>
        /// <param name="period">K线类型</param>
        /// <param name="date">开始时间</param>
        /// <param name="time">分钟时间</param>
        /// <param name="count">返回总数</param>
        /// <param name="direction">检索方向</param>
        /// <param name="mode">复权类型</param>
        /// <param name="callback">获取结果后返回的接口</param>
        /// <returns>真实行情IUV行情对象集合</returns>
        public override IList<KLineInfo> GetGroupKLineByOffset(
            List<QuoteCode> codes,
            KLinePeriod period = KLinePeriod.KL_DAY,
            int date = 0,
            int time = -1,
            int count = 200,
            SearchDirection direction = SearchDirection.Prev,
            RightRecoveryMode mode = RightRecoveryMode.Sha,
            Action<List<QuoteCode>, IList<KLineInfo>> callback = null)
        {

            // This list is returned at the end. Callbacks below assign new lists to the local
            // variable, but that does not change a list that has already been returned.
            var linelist = new List<KLineInfo>();

            if (codes.Count > 0)
            {
                // Only the first code is used, and it must resolve to a cached
                // UserCombContractMarketData; otherwise the empty list is returned.
                var comb = PublicDataService.GetInstance().GetLastHQ(codes[0].ProdCode, codes[0].MarketCode) as UserCombContractMarketData;

                #region 境外组合特殊处理
                if(comb!=null)
                {
                    // b stays true only if no leg of the combination is on an overseas exchange.
                    bool b = true;
                    // A null leg list counts as having no overseas legs.
                    var lecks = comb.GetUserCombContract().GetUserCombLegList();
                    if (lecks != null)
                    {
                        foreach (var l in lecks)
                        {
                            if (ExchangeConvert.IsOverseasExchange(l.ExchangeType))
                            {
                                b = false;
                                // One overseas leg is enough to take the single-bar path, so the
                                // loop stops early.
                                break;
                            }
                        }
                    }

                    // Combinations with an overseas leg get no history request. A single bar is
                    // built from the last price instead.
                    if (!b)
                    {
                        // Every price field is LastPx, and Balance truncates it to a long. The
                        // timestamp joins today's date with UpdateTime padded to nine digits as
                        // HHmmssfff. Example: UpdateTime 93015500 gives "093015500", which is
                        // 09:30:15.500 today. Date is the day of the month.
                        var firstLine = new KLineInfo()
                        {
                            Amount = 1,
                            Balance = (long)comb.LastPx,
                            ClosePrice = (decimal)comb.LastPx,
                            DateTime = DateTime.ParseExact(DateTime.Now.ToString("yyyyMMdd") + comb.UpdateTime.ToString().PadLeft(9, '0'), "yyyyMMddHHmmssfff", CultureInfo.CurrentCulture),
                            Date = DateTime.Now.Day,
                            LowPrice = (decimal)comb.LastPx,
                            HighPrice = (decimal)comb.LastPx,
                            OpenPrice = (decimal)comb.LastPx,
                            Position = 1,
                            PreClosePrice = (decimal)comb.LastPx,
                            PricePricesion = IUVConvert.GetPricePrecision(comb),
                            SettlePrice = (decimal)comb.LastPx,
                            SharesPerHand = 10,
                            Time = comb.UpdateTime
                        };
                        // The bar's time is moved one minute earlier. In the example above,
                        // 09:30:15.500 becomes 09:29:15.500.
                        firstLine.DateTime = firstLine.DateTime.AddMinutes(-1);
                        // Added before the callback runs, so a caller without a callback still
                        // receives the bar in the returned list.
                        linelist.Add(firstLine);

                        if (callback != null)
                        {
                            // The callback runs on a background task, and the refreshed
                            // combination snapshot is published only after that task finishes.
                            Task.Factory.StartNew(() =>
                            {
                                callback.Invoke(codes, linelist);
                            }).ContinueWith(T =>
                            {
                                // Publishes the combination through the custom converter, so
                                // listeners get a current quote after receiving the bar.
                                this.RaiseOnPublished(this, IUVConvert.ConvertToCustomQuoteShot(comb, true));
                            });
                        }
                    }
                    else
                    {
                        // Builds the history request from the cached combination's code and
                        // exchange type. The IUV period, mode and direction are cast by numeric
                        // value into the internal enums.
                        var req = new ReqKLineField()
                        {
                            Code = comb.Code,
                            ExchangeType = comb.ExchangeType,
                            Count = count,
                            BeginDate = date,
                            BeginTime = time,
                            KLinePeriod = (DataModel.KLines.KLinePeriod)period,
                            KLineMode = (KLineMode)mode,
                            Direction = (KLineDirection)direction
                        };

                        // Writes the code and exchange type to the console as a trace of each
                        // history request.
                        Console.WriteLine("通用合约ExchangeType ：" + comb.Code + "通用合约ExchangeType is \t" + comb.ExchangeType);

                        // The history reply arrives through this callback. If it comes after the
                        // method has returned, the returned list stays empty and the bars reach
                        // the caller only through callback.
                        ClientService.GetInstance().ReQryHistoryKLines(req,
                            (klines) =>
                            {
                                // Converts the internal bars into IUV KLineInfo items, using the
                                // combination snapshot for its settings.
                                linelist = IUVConvert.ConvertToKlineInfoList(klines, comb);
                                // Without a callback the converted bars are only assigned to the
                                // local variable, and no snapshot is published.
                                if (callback != null)
                                {
                                    // Same order as the overseas branch: first the callback on a
                                    // background task, then the snapshot publish as a
                                    // continuation.
                                    Task.Factory.StartNew(() =>
                                    {
                                        callback.Invoke(codes, linelist);
                                        // Traces the number of bars delivered for this
                                        // combination.
                                        Console.WriteLine("通用合约ExchangeType ：" + comb.Code + "\t血" + linelist.Count);
                                    }).ContinueWith(T =>
                                    {
                                        // Publishes the refreshed combination snapshot after the
                                        // caller has handled the bars.
                                        this.RaiseOnPublished(this, IUVConvert.ConvertToCustomQuoteShot(comb, true));
                                    });
                                }
                            }
                        );
                    }
                }
            }
            // Returns the list as it stands at this point: empty, one synthetic bar, or converted
            // bars if the history reply came first.
            return linelist;
            #endregion
        }

        /// <summary>
        /// 根据code获取组合行情快照
        /// </summary>
        /// <param name="codes">行情代码[行情代码与行情市场与行情所有信息]</param>
        /// <returns>IUV行情快照[行情快照中包括快照相关所有信息]</returns>
        public override QuoteSnapshot GetGroupSnapshotByCache(List<QuoteCode> codes)
        {
            QuoteSnapshot quoteSnapshot = new QuoteSnapshot();
            // Only the first code is used; the whole group is represented by that one cached
            // combination quote.
            var first = (codes.FirstOrDefault());
            
            // Reads the cached quote for that code and converts it with the custom converter,
            // passing true as in the K-line path.
            return IUVConvert.ConvertToCustomQuoteShot(PublicDataService.GetInstance().GetLastHQ(first.ProdCode, first.MarketCode), true);
        }

        /// <summary>
        /// 获取历史分笔数据
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="date">时间</param>
        /// <param name="startIndex">开始剋条目</param>
        /// <param name="direction">搜索方向</param>
        /// <param name="count">条目数</param>
        /// <param name="callback">回调</param>
        /// <returns>IUV标准</returns>
        public override IList<TickInfo> GetGroupTick(string prodCode, string marketCode, int date = 0,
            int startIndex = 0, SearchDirection direction = SearchDirection.Prev, int count = 0,
            Action<string, string, IList<TickInfo>> callback = null)
        {

            // The tick is taken from the last cached snapshot; no tick history is requested.
            var hq = PublicDataService.GetInstance().GetLastHQ(prodCode, marketCode);
            if (hq == null)
            {
                // With nothing cached, a blank snapshot is used so that one default tick is still
                // returned.
                hq = new RspQryHQSnapshot();
            }

            // The result always holds exactly one tick converted from the snapshot, whatever date,
            // index, direction or count is passed.
            var ticks = new List<TickInfo>() { IUVConvert.ConvertToTickInfo(hq) };

            if (callback != null)
            {
                // With a callback, the same single-tick list is handed over on a background task,
                // and the method returns without waiting for it.
                Task.Factory.StartNew(() =>
                {
                    callback.Invoke(prodCode, marketCode, ticks);
                });
                return ticks;
            }

            // Without a callback, the caller gets the one-tick list directly.
            return ticks;
        }

        /// <summary>
        /// 获取组合合约分时数据
        /// </summary>
        /// <param name="prodCode">产品代码</param>
        /// <param name="marketCode">市场代码</param>
        /// <param name="date">开始时间</param>
        /// <param name="dateOffset">结束时间偏移量</param>
        /// <param name="minTime">最小更新时间粒度</param>
        /// <param name="callback">回调</param>
        /// <returns>IUV标准</returns>
        public override IList<TrendInfo> GetGroupTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null)
        {

            // Resolves the code to a cached combination quote; other quote types behave like a
            // cache miss.
            var combHq = PublicDataService.GetInstance().GetLastHQ(prodCode, marketCode) as UserCombContractMarketData;
            var trendList = new List<TrendInfo>();
            if (combHq == null)
            {
                // On a cache miss, a default combination object yields one placeholder trend
                // point, and no history is requested.
                combHq = new UserCombContractMarketData();
                var trend = IUVConvert.ConvertToTrendInfo(combHq);
                trendList.Add(trend);

                if (callback != null)
                {
                    Task.Factory.StartNew(() =>
                    {
                        // The callback receives a new list holding the same placeholder point as
                        // the returned list.
                        callback.Invoke(prodCode, marketCode, new List<TrendInfo> { trend });
                    });
                    return trendList;
                }
            }
            else
            {
                // On a cache hit, history is requested with the cached combination's code and
                // exchange type; date, offset and minimum time are passed through.
                var req = new ReqTrendField()
                {
                    Code = combHq.Code,
                    ExchangeType = combHq.ExchangeType,
                    Date = date,
                    DateOffset = dateOffset,
                    MinTime = minTime
                };
                // Results arrive in this callback. If the reply comes after the method has
                // returned, the returned list stays empty and the data reaches the caller only
                // through callback.
                ClientService.GetInstance().ReQryHistorTrends(req, (trends) =>
                {
                    // Converts the internal trend data into IUV TrendInfo items using the
                    // combination snapshot.
                    trendList = IUVConvert.ConvertToTrendInfoList(trends, combHq);
                    if (callback != null)
                    {
                        // The callback runs on a background task; when it ends, the refreshed
                        // combination snapshot is published.
                        Task.Factory.StartNew(() =>
                        {
                            callback.Invoke(prodCode, marketCode, trendList);
                        }).ContinueWith(T =>
                        {
                            this.RaiseOnPublished(this, IUVConvert.ConvertToCustomQuoteShot(combHq, true));
                        });
                    }
                }
                );

            }

            // Returns the placeholder list on a cache miss, or the list as it stands on a hit,
            // which is empty unless the history reply has already arrived.
            return trendList;
        }

        #endregion 组合行情 QuoteAdapterBase
    }
}
