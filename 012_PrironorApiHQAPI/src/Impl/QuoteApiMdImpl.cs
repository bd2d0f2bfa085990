using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using OBVITIX;
using Prironor.Api.HQAPI.Api;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;

namespace Prironor.Api.HQAPI.Impl
{
    /// <summary>
    /// 行情服
    /// </summary>
    public class QuoteApiMdImpl: QuoteApi
    {
        #region 对内
        /// <summary>
        /// API handle; Release sets it to null, which is why the request methods call it through ?.
        /// and fall back to ApiNull.
        /// </summary>
        private CSHSMdApi m_pMduserapi;
        /// <summary>
        /// Callback object registered with the API; holding it in a field keeps it reachable for as
        /// long as this wrapper is.
        /// </summary>
        private MdSpi Mdspi;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public QuoteApiMdImpl(ServerConfig config)
        {
            //api对象
            ConnectStatus = ApiStatus.Disconnect;
            // The MdSpi must exist and its events must be wired before RegisterSpi and Init.
            // Otherwise a connect callback raised once Init runs finds no handler and is dropped
            // by the ?.Invoke in MdSpi.
            Mdspi = new MdSpi(this);
            Mdspi.OnMDFrontConnected += OnConnect_Event;
            Mdspi.OnMDFrontDisconnected += OnDisconnect_Event;
            m_pMduserapi = new CSHSMdApi("HSMd");
            //api对象注册回调接口
            m_pMduserapi.RegisterSpi(Mdspi);
                 
            //api对象注册前置地址
            if (config.IP.Contains("tcp://"))
            {
                m_pMduserapi.RegisterFront(config.IP);
            }
            else
            {
                m_pMduserapi.RegisterFront("tcp://"+config.IP);
            }

            //初始化
            m_pMduserapi.Init(config.LicenseFile,config.GetParams("COFFLINE"),config.GetParams("CSOLID"),config.GetParams("BusinessID"),config.GetParams("CPUType"));
        }

        #region 资源初始化
        /// <summary>
        /// Calls ReleaseApi only if the handle is still set, then nulls it, so a second Release
        /// skips the API and still returns Success. ConnectStatus becomes Disconnect without
        /// raising OnDisconnected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Release()
        {
            m_pMduserapi?.ReleaseApi();
            m_pMduserapi = null;
            ConnectStatus = ApiStatus.Disconnect;
            return (int)RequestRet.Success;
        }
        #endregion

        #region 连接
        /// <summary>
        /// Both events are raised only from OnConnect_Event and OnDisconnect_Event, which the
        /// constructor wires to MdSpi's front callbacks.
        /// </summary>
        public override event Action<ConnectStatus> OnConnected;
        public override event Action<ConnectStatus> OnDisconnected;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnConnect_Event()
        {
            // Status is set before logging and invoking, so a subscriber that reads ConnectStatus
            // inside its handler already sees Connected. SysEffect combines four SystemEffect
            // flags with bitwise OR.
            ConnectStatus = ApiStatus.Connected;
            NLogger.LogSysInfo("连接行情柜台成功!", "Exception");
            OnConnected?.Invoke(new ConnectStatus
            {
                api=this,
                ApiStatus= ApiStatus.Connected,
                SysEffect= ConstDefine.SystemEffect.Md | ConstDefine.SystemEffect.Cash | ConstDefine.SystemEffect.F | ConstDefine.SystemEffect.O
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDisconnect_Event(int result)
        {
            ConnectStatus = ApiStatus.Disconnect;
            // The message carries both the numeric code and the API's text for it; the same string
            // goes to the log and to ConnectStatus.Message.
            string sMsg = string.Format("连接失败，错误码：{0}，错误信息：{1}", result, m_pMduserapi.GetApiErrorMsg(result));
            NLogger.LogSysInfo("连接行情柜台异常:"+sMsg, "Exception");
            OnDisconnected?.Invoke(new ConnectStatus
            {
                api = this,
                ApiStatus = ApiStatus.Disconnect,
                SysEffect = ConstDefine.SystemEffect.Md | ConstDefine.SystemEffect.Cash | ConstDefine.SystemEffect.F | ConstDefine.SystemEffect.O,
                Message = sMsg
            });
        }
        #endregion


        #region 订阅
        /// <summary>
        /// 取消行情订阅
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataCancel) 
        {
            // A null or empty list is rejected with ParamError before any conversion or API call.
            if (pReqDepthMarketDataCancel==null||  pReqDepthMarketDataCancel.Count<=0)
            {
                return (int)RequestRet.ParamError;
            }
            List<CSHSReqDepthMarketDataField> request = new List<CSHSReqDepthMarketDataField>();
            // Each item becomes a server field: the exchange id is mapped with ExchangeIdToServer
            // and the instrument id is copied as is.
            foreach (var item in pReqDepthMarketDataCancel)
            {
                CSHSReqDepthMarketDataField field = new CSHSReqDepthMarketDataField();
                field.ExchangeID = item.ExchangeID.ExchangeIdToServer();
                field.InstrumentID = item.InstrumentID;
                request.Add(field);
            }
            // The array and its count are passed together with the fixed value 99, the same value
            // the subscribe call passes.
            int? result = m_pMduserapi?.ReqDepthMarketDataCancel(request.ToArray(), request.Count,99);
            // A null result means the handle was released, reported as ApiNull; otherwise the
            // API's own return code is returned unchanged.
            return result ?? (int)RequestRet.ApiNull;
        }

        /// <summary>
        /// Raised through RaiseDepthMarketDataCancelRsp from MdSpi, with the API's bIsLast flag
        /// passed through untouched.
        /// </summary>
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseDepthMarketDataCancelRsp(RspInfoField pRspInfo, bool bIsLast)
        {
            OnRspDepthMarketDataCancel?.Invoke(pRspInfo,bIsLast);
        }
        /// <summary>
        /// 行情订阅
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            // Builds the server fields the same way as the cancel request. An empty list is sent
            // to the API as a zero-length array with count 0.
            List<CSHSReqDepthMarketDataField> request = new List<CSHSReqDepthMarketDataField>();
            foreach (var item in pReqDepthMarketDataSubscribe)
            {
                CSHSReqDepthMarketDataField field = new CSHSReqDepthMarketDataField();
                field.ExchangeID = item.ExchangeID.ExchangeIdToServer();
                field.InstrumentID = item.InstrumentID;
                request.Add(field);
            }
            int? result = m_pMduserapi?.ReqDepthMarketDataSubscribe(request.ToArray(), request.Count,99);
            return result ?? (int)RequestRet.ApiNull;
        }

        /// <summary>
        /// Raised through RaiseDepthMarketDataSubscribeRsp when MdSpi receives the subscribe
        /// response.
        /// </summary>
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseDepthMarketDataSubscribeRsp(RspInfoField pRspInfo, bool bIsLast)
        {
            OnRspDepthMarketDataSubscribe?.Invoke(pRspInfo,bIsLast);
        }

        /// <summary>
        /// 行情推送
        /// </summary>
        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData;
        /// <summary>
        /// Called by MdSpi.OnRtnDepthMarketData once per pushed record, after conversion to the
        /// local snapshot model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RaiseRtnDepthMarketData(RspQryHQSnapshot pRspQryHQ)
        {
            OnRtnDepthMarketData?.Invoke(pRspQryHQ);
        }
        #endregion
        #endregion
    }

    #region api回调
    /// <summary>
    /// Callback sink for CSHSMdApi. Front connect and disconnect are exposed as events that
    /// QuoteApiMdImpl wires up, while response and push callbacks call the wrapper's internal Raise
    /// methods directly.
    /// </summary>
    public class MdSpi : CSHSMdSpi
    {
        /// <summary>
        /// Back reference used to forward responses and pushes; the ?. calls below skip forwarding
        /// if it is null.
        /// </summary>
        private QuoteApiMdImpl m_Hqapi;
        /// <summary>
        /// 前置链接成功
        /// </summary>
        public event Action OnMDFrontConnected;
        /// <summary>
        /// 前置链接失败
        /// </summary>
        public event Action<int> OnMDFrontDisconnected;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="api"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MdSpi(QuoteApiMdImpl api)
        {
            m_Hqapi = api;
        }
         

        /// <summary>
        /// 前置连接成功
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFrontConnected()
        {
            NLogger.LogSysInfo("开始建立连接行情柜台！", "Exception");
            // The event carries no arguments; OnConnect_Event builds the ConnectStatus itself.
            OnMDFrontConnected?.Invoke();
        }

        /// <summary>
        /// 前置断开连接
        /// </summary>
        /// <param name="nResult"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnFrontDisconnected(int nResult)
        {
            NLogger.LogSysInfo("建立连接行情柜台失败,返回码","Exception");
            // nResult is forwarded so OnDisconnect_Event can look up its text through
            // GetApiErrorMsg.
            OnMDFrontDisconnected?.Invoke(nResult);
        }

        #region 行情订阅回调
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnRspDepthMarketDataCancel(CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
        {
            // ErrorID maps to ErrorNo and ErrorMsg to ErrorInfo; nRequestID is not forwarded.
            m_Hqapi?.RaiseDepthMarketDataCancelRsp(new RspInfoField
            {
                ErrorNo = mRspInfo.ErrorID,
                ErrorInfo = mRspInfo.ErrorMsg,
            },bIsLast);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnRspDepthMarketDataSubscribe(CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
        {
            // Same error mapping as the cancel response, routed to the subscribe event instead.
            m_Hqapi?.RaiseDepthMarketDataSubscribeRsp(new RspInfoField
            {
                ErrorNo = mRspInfo.ErrorID,
                ErrorInfo = mRspInfo.ErrorMsg,
            }, bIsLast);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnRtnDepthMarketData(CSHSDepthMarketDataField mDepthMarketData)
        {
            // Builds a fresh snapshot per push, so subscribers never receive the same instance
            // twice.
            RspQryHQSnapshot hqSnapshot = new RspQryHQSnapshot();

            #region 买
            // These top-of-book fields duplicate level one, which is also added to BidGrd and
            // OfferGrp below.
            hqSnapshot.BuyAmount = mDepthMarketData.BidVolume1; //买入数量，买一数量
            hqSnapshot.BuyPx = mDepthMarketData.BidPrice1;//买入价，买一价
            hqSnapshot.SaleAmount = mDepthMarketData.AskVolume1;//卖出数量，卖一数量
            hqSnapshot.SalePx = mDepthMarketData.AskPrice1;//卖出价，卖一价

            // Every pushed snapshot is tagged LimitOrder regardless of the incoming data.
            hqSnapshot.BusiType = BusiType.LimitOrder;

            //买一
            FiveRangeHQ fiveRangeHQ = new FiveRangeHQ();

            // Each level takes its price from BidPriceN and sets both EntrustCount and
            // TotalEntrustAmount to BidVolumeN cast to uint. Levels are appended in order, so
            // level one comes first in BidGrd.
            fiveRangeHQ.EntrustPx = mDepthMarketData.BidPrice1;
            fiveRangeHQ.EntrustCount = (uint)mDepthMarketData.BidVolume1;
            fiveRangeHQ.TotalEntrustAmount = (uint)mDepthMarketData.BidVolume1;
            hqSnapshot.BidGrd.Add(fiveRangeHQ);

            //买二
            fiveRangeHQ = new FiveRangeHQ();

            fiveRangeHQ.TotalEntrustAmount = (uint)mDepthMarketData.BidVolume2;
            fiveRangeHQ.EntrustCount = (uint)mDepthMarketData.BidVolume2;
            fiveRangeHQ.EntrustPx = mDepthMarketData.BidPrice2;
            hqSnapshot.BidGrd.Add(fiveRangeHQ);

            //买三
            fiveRangeHQ = new FiveRangeHQ();

            fiveRangeHQ.TotalEntrustAmount = (uint)mDepthMarketData.BidVolume3;
            fiveRangeHQ.EntrustCount = (uint)mDepthMarketData.BidVolume3;
            fiveRangeHQ.EntrustPx = mDepthMarketData.BidPrice3;
            hqSnapshot.BidGrd.Add(fiveRangeHQ);

            //买四
            fiveRangeHQ = new FiveRangeHQ();

            fiveRangeHQ.TotalEntrustAmount = (uint)mDepthMarketData.BidVolume4;
            fiveRangeHQ.EntrustCount = (uint)mDepthMarketData.BidVolume4;
            fiveRangeHQ.EntrustPx = mDepthMarketData.BidPrice4;
            hqSnapshot.BidGrd.Add(fiveRangeHQ);

            //买五
            fiveRangeHQ = new FiveRangeHQ();

            fiveRangeHQ.TotalEntrustAmount = (uint)mDepthMarketData.BidVolume5;
            fiveRangeHQ.EntrustCount = (uint)mDepthMarketData.BidVolume5;
            fiveRangeHQ.EntrustPx = mDepthMarketData.BidPrice5;
            hqSnapshot.BidGrd.Add(fiveRangeHQ);

            #endregion

            #region 卖
            //卖一
            fiveRangeHQ = new FiveRangeHQ();

            // Ask levels follow the same pattern into OfferGrp, level one first.
            fiveRangeHQ.TotalEntrustAmount = (uint)mDepthMarketData.AskVolume1;
            fiveRangeHQ.EntrustCount = (uint)mDepthMarketData.AskVolume1;
            fiveRangeHQ.EntrustPx = mDepthMarketData.AskPrice1;
            hqSnapshot.OfferGrp.Add(fiveRangeHQ);

            //卖二
            fiveRangeHQ = new FiveRangeHQ();

            fiveRangeHQ.TotalEntrustAmount = (uint)mDepthMarketData.AskVolume2;
            fiveRangeHQ.EntrustCount = (uint)mDepthMarketData.AskVolume2;
            fiveRangeHQ.EntrustPx = mDepthMarketData.AskPrice2;
            hqSnapshot.OfferGrp.Add(fiveRangeHQ);

            //卖三
            fiveRangeHQ = new FiveRangeHQ();

            fiveRangeHQ.TotalEntrustAmount = (uint)mDepthMarketData.AskVolume3;
            fiveRangeHQ.EntrustCount = (uint)mDepthMarketData.AskVolume3;
            fiveRangeHQ.EntrustPx = mDepthMarketData.AskPrice3;
            hqSnapshot.OfferGrp.Add(fiveRangeHQ);

            //卖四
            fiveRangeHQ = new FiveRangeHQ();

            fiveRangeHQ.TotalEntrustAmount = (uint)mDepthMarketData.AskVolume4;
            fiveRangeHQ.EntrustCount = (uint)mDepthMarketData.AskVolume4;
            fiveRangeHQ.EntrustPx = mDepthMarketData.AskPrice4;
            hqSnapshot.OfferGrp.Add(fiveRangeHQ);

            //卖五
            fiveRangeHQ = new FiveRangeHQ();

            fiveRangeHQ.TotalEntrustAmount = (uint)mDepthMarketData.AskVolume5;
            fiveRangeHQ.EntrustCount = (uint)mDepthMarketData.AskVolume5;
            fiveRangeHQ.EntrustPx = mDepthMarketData.AskPrice5;
            hqSnapshot.OfferGrp.Add(fiveRangeHQ);
            #endregion

            // UpdateTime is stored twice: cast to uint here and unchanged in UpdateTime further
            // down.
            hqSnapshot.DataTimestamp = (uint)mDepthMarketData.UpdateTime; ;//时间戳

            hqSnapshot.Code = mDepthMarketData.InstrumentID;
            // Incoming exchange ids are converted with ExchangeIdToLocal, while outgoing requests
            // use ExchangeIdToServer.
            hqSnapshot.ExchangeType = mDepthMarketData.ExchangeID.ExchangeIdToLocal();//交易所类型
            hqSnapshot.LastPx = mDepthMarketData.LastPrice;//最新价
            hqSnapshot.PrevSettlement = mDepthMarketData.PreSettlementPrice;//昨结算价
            hqSnapshot.PreClosePx = mDepthMarketData.PreClosePrice;//昨收价
            hqSnapshot.OpenPx = mDepthMarketData.OpenPrice;//开盘价
            hqSnapshot.HighPx = mDepthMarketData.HighestPrice;//最高价
            hqSnapshot.LowPx = mDepthMarketData.LowestPrice;//最低价
            hqSnapshot.BusinessAmount = mDepthMarketData.TradeVolume;//最新总的成交量
            hqSnapshot.BusinessBalance = mDepthMarketData.TradeBalance;//成交金额
            // Open interest is cast to long for HoldAmount; PrevAmount below gets the same cast.
            hqSnapshot.HoldAmount = (long)mDepthMarketData.OpenInterest;//总持仓量
            hqSnapshot.ClosePx = mDepthMarketData.ClosePrice;//收盘价
            hqSnapshot.Settlement = mDepthMarketData.SettlementPrice;//结算价
            hqSnapshot.UpPx = mDepthMarketData.UpperLimitPrice;//涨停价
            hqSnapshot.DownPx = mDepthMarketData.LowerLimitPrice;//跌停价
            hqSnapshot.AvgPx = mDepthMarketData.AveragePrice;//均价
            hqSnapshot.PrevAmount = (long)mDepthMarketData.PreOpenInterest;//昨持仓量
            // The trade status is stored in its ToString form rather than as the original value.
            hqSnapshot.TradeStatus = mDepthMarketData.InstrumentTradeStatus.ToString();//交易状态
            hqSnapshot.PreDelta = mDepthMarketData.PreDelta;//前虚实度
            hqSnapshot.CurrDelta = mDepthMarketData.CurrDelta;//虚实度
            hqSnapshot.UpdateTime = mDepthMarketData.UpdateTime;
            hqSnapshot.OpenRestriction = mDepthMarketData.OpenRestriction;//开仓限制

            // Must run after LastPx and PreClosePx are assigned above; with 10.2 and 10.0 PxChange
            // is 0.2.
            hqSnapshot.PxChange = hqSnapshot.LastPx - hqSnapshot.PreClosePx;
            // The rate is a fraction rounded to two decimals. With a last price of 10.2 and a previous
            // close of 10.0, (10.2 - 10.0) / 10.0 gives 0.02.
            hqSnapshot.PxChangeRate = Math.Round((hqSnapshot.LastPx - hqSnapshot.PreClosePx) / hqSnapshot.PreClosePx, 2);

            // Hands the finished snapshot to the wrapper, which raises OnRtnDepthMarketData;
            // nothing happens if the back reference is null.
            m_Hqapi?.RaiseRtnDepthMarketData(hqSnapshot);
        }
        #endregion
    }
    #endregion
}
