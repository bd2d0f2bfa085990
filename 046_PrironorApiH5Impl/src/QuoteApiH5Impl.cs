/*
 * Connects the abstract quote API to an H5 link. Each request method turns the program's request
 * types into a numbered H5 request (1004, 2003, 3001, 4001, 6003 or 6008) and passes handlers that
 * turn each response back into the program's types. Exchange codes go out through
 * Util.SelfTypeToH5 and come back through Util.H5TypeToSelf, and most prices in the 3001 and 6003
 * answers are divided by 1000. Results reach callers only through the overridden events or a
 * callback the caller supplies, never through the int return values. Connection state comes from
 * static link callbacks hooked in the constructor and routed through RaiseStatus.
 */
using Prironor.Api.H5Link;
using Prironor.Api.HQAPI.Api;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Common.Extend;
using System;
using System.Collections.Generic;

namespace Prironor.Api.H5Impl
{
    public class QuoteApiH5Impl : QuoteApi
    {
        /// <summary>
        /// The one link that every request is sent on. It is assigned only in the constructor, so
        /// each request method relies on construction having finished.
        /// </summary>
        private CH5Link m_GetH5Info;
        private ServerConfig m_hqServer;

        #region 回调事件绑定
        /// <summary>
        /// 请求查询服务器回调－实现
        /// </summary>
        public override event Action<RspQryHQServerInfo> OnRspQryHQServerInfo;

        /// <summary>
        /// 行情查询行情代码回调－实现
        /// </summary>
        public override event Action<RspQryHQMarketReference> OnRspQryHQMarketReference;

        /// <summary>
        /// 逐笔分时的回调
        /// </summary>
        public override event Action<List<RspQryHistickSearchDatetime>> OnRspTickSnapshot;

        /// <summary>
        /// 结果直接行情的回调
        /// </summary>
        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData;

        /// <summary>
        /// 订阅宕机续订回调
        /// </summary>
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;

        /// <summary>
        /// 订阅退订回调
        /// </summary>
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;

        /// <summary>
        /// 连接连通
        /// </summary>
        public override event Action<ConnectStatus> OnConnected;

        /// <summary>
        /// 连接断开
        /// </summary>
        public override event Action<ConnectStatus> OnDisconnected;
        #endregion

        #region 构造
        /// <summary>
        /// Hooks the connection callbacks first, then builds the link from the server parameters,
        /// falling back to the address and port in CommonConstDef.
        /// </summary>
        public QuoteApiH5Impl(ServerConfig hqserver) : base(hqserver)
        {
            string baseUrl = "", apiport = "";

            // The static ErrorCallBack (the link's "connected" callback) and CloseCallBack affect
            // every CH5Link in the process; each quote API adds its own handler to them.
            H5Link.CH5Link.ErrorCallBack += () => RaiseStatus(ApiStatus.Connected);
            H5Link.CH5Link.CloseCallBack += () => RaiseStatus(ApiStatus.Disconnect);

            // The configured endpoint is used only when both values are non-blank. If either one
            // is blank, both fall back to the defaults together, so a configured URL with no port
            // is ignored.
            apiport = hqserver.GetParams(ConstDef.BaseApiPortKey);
            baseUrl = hqserver.GetParams(ConstDef.H5BaseUrlKey);

            // A new instance has no link yet, so this test always passes here and a link is always
            // created.
            if (null == m_GetH5Info)
            {
                if (string.IsNullOrWhiteSpace(baseUrl) || string.IsNullOrWhiteSpace(apiport))
                {
                    m_GetH5Info = new CH5Link(CommonConstDef.s_OtherAdvisoryIP, CommonConstDef.s_HQPORT, hqserver);
                }
                else
                {
                    m_GetH5Info = new CH5Link(baseUrl, apiport, hqserver);
                }
            }
        }

        #endregion
        
        #region API方法
        /// <summary>
        /// 请求查询服务器
        /// </summary>
        /// <returns></returns>
        public override int ReqQryServerInfo()
        {
            // The servers arrive one event at a time through OnRspQryHQServerInfoAction. The 0
            // returned only means the request was handed to the link.
            m_GetH5Info.Request1004(OnRspQryHQServerInfoAction); // 1004
            return 0;
        }

        /// <summary>
        /// 请求查询行情代码
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public override int ReqQryMarketReference(ReqQryHQMarketReference req)
        {
            Req2003 req2003 = new Req2003();
            req2003.hq_type_code = req.HqTypeCode;
            // Only the type code is forwarded. Each market row comes back through
            // OnRspQryHQMarketReferenceAction as its own OnRspQryHQMarketReference event.
            m_GetH5Info.Request2003(req2003, OnRspQryHQMarketReferenceAction); // 2003
            return 0;
        }

        /// <summary>
        /// 设置宕机续订
        /// </summary>
        /// <param name="pReqDepthMarketDataSubscribe"></param>
        /// <returns></returns>
        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            // Builds one 4001 request for every product in the list. It differs from the cancel
            // request only in sub_type, which is 1 here and 2 there.
            Req4001 pReq = new Req4001();
            pReq.hq_level = 1;
            pReq.sub_type = 1;
            foreach (var t in pReqDepthMarketDataSubscribe)
            {
                // Rewrites the caller's own item in place, so after the call its ExchangeID holds
                // the H5 code rather than the value passed in.
                t.ExchangeID = Util.SelfTypeToH5(t.ExchangeID);
                Req4001_1 itemReq = new Req4001_1();
                // Items whose converted exchange or instrument is null are left out without
                // notice. An empty or fully filtered list still sends a request with an empty
                // prod_grp.
                if (t.ExchangeID != null && t.InstrumentID != null)
                {
                    itemReq.hq_type_code = t.ExchangeID;
                    // Instrument codes are sent in upper case, whatever case the caller used.
                    itemReq.prod_code = t.InstrumentID.ToUpper();
                    pReq.prod_grp.Add(itemReq);
                }
            }
            // Two handlers are passed. The first receives the per-product subscribe results, and
            // the second receives quote snapshots, which surface as OnRtnDepthMarketData.
            m_GetH5Info.Request4001(pReq, OnRspDepthMarketDataSubscribeAction, OnRspSubscribeQuoteAction); // 4001
            return 0;
        }

        /// <summary>
        /// 退订宕机续订
        /// </summary>
        /// <param name="pReqDepthMarketDataSubscribe"></param>
        /// <returns></returns>
        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            Req4001 pReq = new Req4001();
            pReq.hq_level = 1;
            pReq.sub_type = 2;
            foreach (var t in pReqDepthMarketDataSubscribe)
            {
                // Rewrites the caller's ExchangeID in place, the same way the subscribe method
                // does.
                t.ExchangeID = Util.SelfTypeToH5(t.ExchangeID);
                Req4001_1 itemReq = new Req4001_1();
                if (t.ExchangeID != null && t.InstrumentID != null)
                {
                    itemReq.hq_type_code = t.ExchangeID;
                    itemReq.prod_code = t.InstrumentID.ToUpper();
                    pReq.prod_grp.Add(itemReq);
                }
            }
            // Per-product results go to OnRspDepthMarketDataCancel, while snapshots delivered on
            // this path are still raised through OnRtnDepthMarketData.
            m_GetH5Info.Request4001(pReq, OnRspDepthMarketDataCancelAction, OnRspCancelQuoteAction); // 4001
            return 0;
        }

        /// <summary>
        /// 查询报价盘口的直接行情
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callbackAction"></param>
        /// <returns></returns>
        public override int QryCodeQuote(ReqDepthMarketDataField req, Action<RspQryHQSnapshot> callbackAction)
        {
            // Queries a single product. Unlike the subscribe path, the instrument code keeps its
            // original case and the caller's request object is not modified.
            Req3001 pReq = new Req3001();
            Req3001_1 itemReq = new Req3001_1();
            itemReq.prod_code = req.InstrumentID;
            itemReq.hq_type_code = Util.SelfTypeToH5(req.ExchangeID);
            pReq.prod_grp.Add(itemReq);
            // Each product row of a response is converted and handed to callbackAction separately;
            // a null response is dropped.
            m_GetH5Info.Request3001(pReq, delegate(Rsp3001 e, bool isEnd)
            {
                if (e == null)
                {
                    return;
                }

                foreach (var v in e.prod_grp)
                {
                    // ConvertRsp3001 returns null for a row whose type code is shorter than four
                    // characters, and that null is passed to callbackAction as it is.
                    var rspHqData = ConvertRsp3001(v);
                    if (callbackAction != null)
                    {
                        callbackAction.Invoke(rspHqData);
                    }                   
                }
            }); // 3001

            return 0;
        }

        /// <summary>
        /// 请求获取行情的K线数据
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callbackAction"></param>
        /// <returns></returns>
        public override int QryKLines(ReqKLinesStruct req, Action<RspKLines> callbackAction)
        {
            // The code is upper-cased for the request. FFEX and CZCE codes are lowered again when
            // the answer comes back.
            Req6003 pReq = new Req6003();
            pReq.prod_code = req.Code.ToUpper();
            pReq.candle_period = (uint)req.CandlePeriod;
            pReq.candle_mode = (byte)req.CandleMode;
            pReq.start_date = req.StartData;
            pReq.end_date = req.EndData;
            // Overwrites the caller's HqTypeCode with the H5 form before copying it into the
            // request.
            req.HqTypeCode = Util.SelfTypeToH5(req.HqTypeCode);

            pReq.hq_type_code = req.HqTypeCode; 

            // callbackAction is invoked without a null check, so callers must supply one. Each
            // response yields one RspKLines tagged with the caller's RequestID.
            m_GetH5Info.Request6003(pReq, delegate(Rsp6003 e, bool isEnd)
            {
                Rsp6003 rsp6003 = e;

                RspKLines rspKLine = new RspKLines();
                rspKLine.RequestID = req.RequestID;
                // OriginalExchangeType keeps the full server code. ExchangeType is cut to its
                // first four characters and mapped back, and a code shorter than four characters
                // is mapped as it stands.
                rspKLine.OriginalExchangeType = rsp6003.hq_type_code;
                rspKLine.ExchangeType = rsp6003.hq_type_code;

                if (!string.IsNullOrEmpty(rspKLine.ExchangeType) && rspKLine.ExchangeType.Length >= 4)
                {
                    rspKLine.ExchangeType = rsp6003.hq_type_code.Substring(0, 4);
                }
                
                rspKLine.ExchangeType = Util.H5TypeToSelf(rspKLine.ExchangeType);
                rspKLine.AllDataFlag = rsp6003.all_data_flag;
                rspKLine.CandleMode = rsp6003.candle_mode;
                rspKLine.CandlePeriod = rsp6003.candle_period;
                rspKLine.Code = rsp6003.prod_code;
                if (rspKLine.ExchangeType == "FFEX" || rspKLine.ExchangeType == "CZCE")
                {
                    // 因为k线的数据是要有小写的,服务器只能返回大写了.然后做一个转换
                    rspKLine.Code = rspKLine.Code.ToLower();
                }
                foreach (var v1 in rsp6003.candle_grp)
                {
                    CandleGrp candleGrp = new CandleGrp();
                    candleGrp.Amount = v1.amount;
                    candleGrp.BusinessAmount = v1.business_amount;
                    candleGrp.BusinessBalance = v1.business_balance;
                    // The four prices arrive in thousandths, so a close_px of 12345 becomes
                    // 12.345. Settlement, volumes and balances are copied unscaled.
                    candleGrp.ClosePx = v1.close_px / 1000d;
                    candleGrp.Date = v1.date;
                    candleGrp.HighPx = v1.high_px / 1000d;
                    candleGrp.LowPx = v1.low_px / 1000d;
                    candleGrp.MinTime = v1.min_time;
                    candleGrp.OpenPx = v1.open_px / 1000d;
                    candleGrp.Settlement = v1.settlement;
                    candleGrp.TurnoverRatio = v1.turnover_ratio;
                    rspKLine.Candle.Add(candleGrp);
                }

                callbackAction.Invoke(rspKLine);
            }); // 6003
            // Returns -1 while the other request methods return 0. The K-lines reach the caller
            // only through callbackAction.
            return -1;
        }

        /// <summary>
        /// 请求获取逐笔分时，一个周期只有一条数据
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public override int ReqTickSnapshot(ReqTickSnapshot req)
        {
            // Fields are copied as given: the type code is not passed through SelfTypeToH5 and the
            // code is not upper-cased, so the caller must pass the H5 forms.
            Req6008 pReq = new Req6008();
            pReq.prod_code = req.Code;
            pReq.hq_type_code = req.HqTypeCode;
            pReq.date = req.Data;
            pReq.start_min = req.StartMin;
            pReq.end_min = req.EndMin;
            // Each call of this handler raises OnRspTickSnapshot once, carrying only the ticks of
            // that call, whether or not isEnd is set.
            m_GetH5Info.Request6008(pReq, delegate(Rsp6008 e, bool isEnd)
            {
                List<RspQryHQSnapshot> rets = new List<RspQryHQSnapshot>();

                Rsp6008 e6008 = e;
                var retsTick = new List<RspQryHistickSearchDatetime>();

                foreach (var retitemch in e6008.trend_grp)
                {
                    var itemret = new RspQryHQSnapshot();
                    itemret.BusinessAmount = retitemch.business_amount;
                    itemret.BusinessBalance = retitemch.business_balance;
                    itemret.DataTimestamp = retitemch.data_timestamp;
                    itemret.HighPx = retitemch.high_px;
                    itemret.LastPx = retitemch.last_px;
                    itemret.LowPx = retitemch.low_px;
                    foreach (var retitem in retitemch.offer_grp)
                    {
                        var itemretitem = new FiveRangeHQ();
                        itemretitem.TotalEntrustAmount = retitem.total_entrust_amount;
                        itemretitem.EntrustPx = retitem.entrust_px;
                        itemret.OfferGrp.Add(itemretitem);
                    }
                    itemret.OpenPx = retitemch.open_px;
                    foreach (var retitem in retitemch.bid_grp)
                    {
                        var itemretitem = new FiveRangeHQ();
                        itemretitem.TotalEntrustAmount = retitem.total_entrust_amount;
                        itemretitem.EntrustPx = retitem.entrust_px;
                        itemret.BidGrd.Add(itemretitem);
                    }
                    itemret.PreClosePx = retitemch.preclose_px;
                    itemret.HoldAmount = retitemch.amount;
                    rets.Add(itemret);

                    // Each trend entry is reported as one tick; last_px and HqPx are both scaled by 10000.
                    var itemretsTick = new RspQryHistickSearchDatetime();
                    // Unlike the 3001 and 6003 paths, the prices in these ticks are not divided by
                    // 1000.
                    itemretsTick.Code = e6008.prod_code;
                    itemretsTick.HqTypeCode = e6008.hq_type_code;
                    itemretsTick.BusinessTime = retitemch.data_timestamp;
                    // HqPx takes last_px cast to uint.
                    itemretsTick.HqPx = (uint)retitemch.last_px;
                    itemretsTick.BusinessAmount = retitemch.business_amount;
                    itemretsTick.BusinessBalance = retitemch.business_balance;
                    itemretsTick.Amount = retitemch.amount;
                    retsTick.Add(itemretsTick);
                }


                if (isEnd)
                {
                    List<RspQryHQSnapshot> rets2 = new List<RspQryHQSnapshot>();
                    foreach (var retitemch in rets)
                    {
                        var itemret = new RspQryHQSnapshot();
                        itemret.BusinessAmount = retitemch.BusinessAmount;
                        itemret.BusinessBalance = retitemch.BusinessBalance;
                        itemret.DataTimestamp = retitemch.DataTimestamp;
                        itemret.HighPx = retitemch.HighPx;
                        itemret.LastPx = retitemch.LastPx;
                        itemret.LowPx = retitemch.LowPx;
                        foreach (var retitem in retitemch.OfferGrp)
                        {
                            var itemretitem = new FiveRangeHQ();
                            itemretitem.TotalEntrustAmount = retitem.TotalEntrustAmount;
                            itemretitem.EntrustPx = retitem.EntrustPx;
                            itemret.OfferGrp.Add(itemretitem);
                        }
                        itemret.OpenPx = retitemch.OpenPx;
                        foreach (var retitem in retitemch.BidGrd)
                        {
                            var itemretitem = new FiveRangeHQ();
                            itemretitem.TotalEntrustAmount = retitem.TotalEntrustAmount;
                            itemretitem.EntrustPx = retitem.EntrustPx;
                            itemret.BidGrd.Add(itemretitem);
                        }
                        itemret.PreClosePx = retitemch.PreClosePx;
                        itemret.HoldAmount = retitemch.HoldAmount;
                        rets2.Add(itemret);
                    }
                }

                // An empty trend_grp still raises the event, with an empty list.
                if (OnRspTickSnapshot != null)
                {
                    OnRspTickSnapshot(retsTick);
                }
            }); // 6008
            return 0;
        }
        #endregion

        #region 辅助
        /// <summary>
        /// Stores the status on the shared connectInfo before notifying, so handlers that read it
        /// see the new value. Any status other than Connected is sent to OnDisconnected.
        /// </summary>
        private void RaiseStatus(ApiStatus status)
        {
            connectInfo.Status = status;
            var e = status == ApiStatus.Connected ? OnConnected : OnDisconnected;
            // The event carries this API instance, so a listener shared by several APIs can tell
            // which one changed.
            e?.Invoke(new ConnectStatus { api = this, ApiStatus = status, SysEffect = ConstDefine.SystemEffect.QuoteDetail });
        }

        /// <summary>
        /// 转换3001到返回对象
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        private RspQryHQSnapshot ConvertRsp3001(Rsp3001_1 req)
        {
            // Turns one 3001 product row into a snapshot. It is shared by QryCodeQuote and by both
            // 4001 push handlers.
            RspQryHQSnapshot rspHqData = new RspQryHQSnapshot();

            // A row without a type code of at least four characters yields null rather than an
            // empty snapshot, and every caller passes that null on to its listeners.
            if (string.IsNullOrEmpty(req.hq_type_code) || req.hq_type_code.Length < 4)
            {
                return null; // 例如外盘恒生的代码没有填市场代码
            }

            // Order-book quantities are divided by this number to show lots, so 12500 shares at
            // 100 per hand gives 125.
            ulong sharesPerHand = (ulong)req.shares_per_hand;

            rspHqData.DeltaBusinessAmount = req.business_amount;        // 幅度成交金额
            rspHqData.DeltaBusinessScale = req.business_balance_scale;  // 幅度成交量
            rspHqData.DeltaHoldAmount = req.amount;                     // 幅度持仓量
            rspHqData.Code = req.prod_code;           // 商品代码
            rspHqData.CodeName = req.prod_name;       
            rspHqData.ExchangeType = req.hq_type_code;
            rspHqData.TradeStatus = req.trade_status; // 交易状态
            // These prices arrive in thousandths and are divided by 1000. ClosePx, AvgPx and
            // Settlement below are copied as received.
            rspHqData.PreClosePx = Convert.ToDouble(req.preclose_px) / 1000d;
            rspHqData.OpenPx = req.open_px / 1000d;
            rspHqData.LastPx = req.last_px / 1000d; //'现价
            rspHqData.HighPx = req.high_px / 1000d; //'最高
            rspHqData.LowPx = req.low_px / 1000d; // '最低
            rspHqData.Bps = req.bps;
            rspHqData.EntrustDiff = req.entrust_diff;
            rspHqData.Amplitude = req.amplitude;
            rspHqData.TotalShares = req.total_shares; // '总股本
            rspHqData.CirculationAmount = req.circulation_amount; // '流通股
            rspHqData.BusinessAmountIn = req.business_amount_in; // '内盘成交量
            rspHqData.BusinessAmountOut = req.business_amount_out; // '外盘成交量

            rspHqData.ClosePx = req.close_px;
            rspHqData.DataTimestamp = req.data_timestamp;
            rspHqData.AvgPx = req.avg_px;
            rspHqData.WavgPx = req.wavg_px / 1000d;
            rspHqData.BusinessCount = req.business_count; // '成交笔数
            rspHqData.BusinessAmount = req.business_amount; // '成交金额
            rspHqData.BusinessBalance = req.business_balance; // '总成交量

            rspHqData.UpPx = req.up_px / 1000d; // '涨停价
            rspHqData.DownPx = req.down_px / 1000d; // '跌停价
            rspHqData.EntrustRate = req.entrust_rate;
            rspHqData.PxChange = req.px_change;
            rspHqData.PxChangeRate = req.px_change_rate; // '涨跌幅
            rspHqData.MarketValue = req.market_value; // '总市值
            rspHqData.VolRatio = req.vol_ratio;
            rspHqData.TurnoverRatio = req.turnover_ratio;
            rspHqData.HoldAmount = req.amount;
            rspHqData.PrevAmount = req.prev_amount;
            rspHqData.AmountDelta = req.amount_delta;

            rspHqData.PrevSettlement = req.prev_settlement / 1000d; // '昨日结算价
            rspHqData.Settlement = req.settlement; // '当日结算价
            rspHqData.DynPbRate = req.dyn_pb_rate;
            rspHqData.PeRate = req.pe_rate;
            rspHqData.TickSize = req.tick_size;
            rspHqData.CirculationValue = req.circulation_value; // '流通市值

            rspHqData.ContractUnit = req.contract_unit;
            rspHqData.ExerciseType = req.exercise_type;

            rspHqData.TotalOfferqty = req.total_offerqty;
            rspHqData.TotalBidqty = req.total_bidqty;
            // The offer and bid turnover are set alongside the quantities above.
            rspHqData.TotalOfferTurnover = req.total_offer_turnover;
            rspHqData.TotalBidTurnover = req.total_bid_turnover;
            rspHqData.Speed = req.min5_chgpct;
            rspHqData.HoldAmount = req.amount;
            rspHqData.LastAmount = req.current_amount; // '总持

            // The change in open interest against the previous figure, so an amount of 5200 with a
            // prev_amount of 5000 gives 200.
            rspHqData.WHouseBad = rspHqData.HoldAmount - rspHqData.PrevAmount; // '昨日持仓超差
            rspHqData.TimeValue = "-"; // 分时、对应：CommodityDetailMgDynPrem
            rspHqData.IntrinsicValue = "-"; // 内在价值
            rspHqData.ActivityDegree = "-"; // 活跃度
            rspHqData.Eps = req.eps;

            List<Rsp3001_2> bidgrp = req.bid_grp;
            foreach (Rsp3001_2 w in bidgrp)
            {
                var sgrp = new FiveRangeHQ();
                // The best bid comes from the first level and is reassigned to that same value on
                // every pass. It stays at its default when bid_grp is empty. BuyAmount keeps the
                // raw quantity, while each level below is in lots.
                rspHqData.BuyPx = bidgrp[0].entrust_px / 1000d;
                rspHqData.BuyAmount = bidgrp[0].total_entrust_amount;

                sgrp.EntrustCount = w.entrust_count;
                sgrp.EntrustPx = w.entrust_px / 1000d;
                sgrp.TotalEntrustAmount = w.total_entrust_amount / sharesPerHand; // 股票盘口显示的是手

                rspHqData.BidGrd.Add(sgrp);
            }

            List<Rsp3001_4> offergrp = req.offer_grp;
            foreach (Rsp3001_4 x in offergrp)
            {
                var sgrp = new FiveRangeHQ();
                // The best offer works the same way: first level, raw quantity, and the default
                // value when offer_grp is empty.
                rspHqData.SalePx = offergrp[0].entrust_px / 1000d;
                rspHqData.SaleAmount = offergrp[0].total_entrust_amount;

                sgrp.EntrustCount = x.entrust_count;
                sgrp.EntrustPx = x.entrust_px / 1000d;
                sgrp.TotalEntrustAmount = x.total_entrust_amount / sharesPerHand; // 股票盘口显示的是手

                rspHqData.OfferGrp.Add(sgrp);
            }

            // Keeps the full code because the next step cuts ExchangeType to four characters. The
            // length test at the top of the method ensures Substring stays within the string.
            rspHqData.OriginalExchangeType = rspHqData.ExchangeType;
            rspHqData.ExchangeType = rspHqData.ExchangeType.Substring(0, 4); // 股票走势图格式为SZSE090001 市场计划
            rspHqData.ExchangeType = Util.H5TypeToSelf(rspHqData.ExchangeType);
            if (rspHqData.ExchangeType == "SSE" ||
                rspHqData.ExchangeType == "SZSE") 
            {
                // For example, 123456 becomes 1234.56. DeltaBusinessAmount, set from the same
                // field earlier, is not divided.
                rspHqData.BusinessAmount = rspHqData.BusinessAmount / 100d; // 成交金额原始单位是分，m_rspHqData.BusinessAmount为展示需要，需要转成元
            }

            return rspHqData;
        }

        /// <summary>
        /// 1004行情服务端信息
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void OnRspQryHQServerInfoAction(Rsp1004 e, bool o)
        {
            // Raises one OnRspQryHQServerInfo event per finance entry. Unlike the 2003 path, the
            // market identifier is passed through without H5TypeToSelf.
            foreach (var byLei in e.finance_grp)
            {
                RspQryHQServerInfo rspHqData = new RspQryHQServerInfo();
                rspHqData.ExchangeType = byLei.finance_mic;
                rspHqData.FinanceName = byLei.finance_name;
                if (OnRspQryHQServerInfo != null)
                {
                    OnRspQryHQServerInfo(rspHqData);
                }
            }
        }

        /// <summary>
        /// 2003市场代码推送返回
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void OnRspQryHQMarketReferenceAction(Rsp2003 e, bool o)
        {
            var rsp2003 = e;
            // The mapped value is written back onto the response object, so every row below gets
            // the program's market name as its ExchangeType.
            rsp2003.finance_mic = Util.H5TypeToSelf(rsp2003.finance_mic);
            foreach (var conRowItem in rsp2003.prod_grp)
            {
                // A row with a short or empty type code is skipped, and later rows in the same
                // response are still raised.
                if (string.IsNullOrEmpty(conRowItem.hq_type_code) || conRowItem.hq_type_code.Length < 4)
                {
                    continue; // 例如外盘恒生的代码没有填市场代码
                }
                 
                var rspHqData = new RspQryHQMarketReference();
                rspHqData.Code = conRowItem.prod_code;
                rspHqData.CodeName = conRowItem.prod_name;
                rspHqData.ExchangeType = rsp2003.finance_mic;
                // HqTypeCode keeps the row's raw H5 code rather than the mapped market name.
                rspHqData.HqTypeCode = conRowItem.hq_type_code;
                rspHqData.FinanceName = rsp2003.finance_name;

                if (OnRspQryHQMarketReference != null)
                {
                    OnRspQryHQMarketReference(rspHqData);
                }
            }

            return;
        }

        /// <summary>
        /// 4001订阅宕机续订返回
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void OnRspDepthMarketDataSubscribeAction(Rsp4001 e, bool o)
        {
            // When either the response or its product list is missing, the method ends without
            // raising anything.
            if (e == null || e.prod_grp == null)
            {
                return;
            }

            // One RspInfoField is reused for every row and overwritten on each pass, so a listener
            // that keeps the object must copy its values before returning.
            RspInfoField rspHqData = new RspInfoField();
            foreach (var eGrp in e.prod_grp)
            {
                rspHqData.ErrorNo = (int) eGrp.error_no;
                rspHqData.InstrumentID = eGrp.prod_code;
                // ExchangeID holds the server's H5 code, not mapped back with H5TypeToSelf.
                rspHqData.ExchangeID = eGrp.hq_type_code;
                if (OnRspDepthMarketDataSubscribe != null)
                {
                    OnRspDepthMarketDataSubscribe(rspHqData, o);
                }
            }
        }

        /// <summary>
        /// 4001订阅宕机续订推送
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void OnRspSubscribeQuoteAction(Rsp3001 e, bool o)
        {
            if (e == null)
            {
                return;
            }

            var rsp3001 = e;
            var rspHqData = new RspQryHQSnapshot();
            foreach (var egrpItem in rsp3001.prod_grp)
            {
                // Each row is converted afresh, so the object created above is replaced before
                // use. A null from ConvertRsp3001 is raised as it is.
                rspHqData = ConvertRsp3001(egrpItem);

                if (OnRtnDepthMarketData != null)
                {
                    OnRtnDepthMarketData(rspHqData);
                }
            }
        }

        /// <summary>
        /// 关闭宕机续订返回
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void OnRspDepthMarketDataCancelAction(Rsp4001 e, bool o)
        {
            if (e == null)
            {
                return;
            }

            // The same single RspInfoField is reused across rows here, as in the subscribe
            // handler.
            RspInfoField rspHqData = new RspInfoField();
            foreach (var eGrp in e.prod_grp)
            {
                rspHqData.ErrorNo = (int) eGrp.error_no;
                rspHqData.InstrumentID = eGrp.prod_code;
                rspHqData.ExchangeID = eGrp.hq_type_code;
                if (OnRspDepthMarketDataCancel != null)
                {
                    OnRspDepthMarketDataCancel(rspHqData, o);
                }
            }
        }

        /// <summary>
        /// 关闭宕机续订推送
        /// </summary>
        /// <param name="e"></param>
        /// <param name="o"></param>
        private void OnRspCancelQuoteAction(Rsp3001 e, bool o)
        {
            if (e == null)
            {
                return;
            }

            var rsp3001 = e;
            RspQryHQSnapshot rspHqData = new RspQryHQSnapshot();
            foreach (Rsp3001_1 egrpItem in rsp3001.prod_grp)
            {
                rspHqData = ConvertRsp3001(egrpItem);

                if (OnRtnDepthMarketData != null)
                {
                    // Snapshots arriving on the cancel path are raised through the same
                    // OnRtnDepthMarketData event as subscription pushes, so listeners cannot tell
                    // the two apart.
                    OnRtnDepthMarketData(rspHqData);
                }
            }
        }
        #endregion
    }
}
