/*
 * Adapts a securities quote connection to QuoteApi, with subscriptions under issue type 11 and a
 * one-off code quote query. The constructor builds a UfxServerConfig from the server parameters on
 * a background task, names the connection from its ServerKey, gets T2Comm from T2Factory, hooks
 * the connect and disconnect events and records the current status. Subscriptions are grouped by
 * exchange and sent as one request per exchange through Mc10Mgr, whose push callback converts
 * Push11 data and raises OnRtnDepthMarketData. Cancel sends one request for all IDs and has an
 * empty push callback. QryCodeQuote sends a Req400 through RequestHelper and maps each Rsp400
 * reply into a snapshot with five bid and five offer levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;

using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.HQAPI.Api;
using Prironor.Api.HQAPI.Extend;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.VELMENIA.Response;
using Prironor.Api.Ufx.Response;
using Response = Prironor.Api.Ufx.Response;
using Request = Prironor.Api.Ufx.Request;

namespace Prironor.Api.HQAPI.Impl
{
    public class QuoteApiUfxSecuImpl : QuoteApi
    {
        private CommunicationHelper T2Comm;
        /// <summary>
        /// Built as SecuQuota followed by the config's ServerKey, so servers with different keys
        /// ask the factory for differently named connections.
        /// </summary>
        private string T2Name;
        public QuoteApiUfxSecuImpl(ServerConfig server)
        : base(server)
        {
            // T2Name, T2Comm and the starting status are all set inside this background task, so
            // the request methods depend on it having finished.
            Task tri = System.Threading.Tasks.Task.Factory.StartNew(() => {
                UfxServerConfig ufxconfig = new UfxServerConfig();
                foreach (var par in server.Params)
                {
                    ufxconfig.AddParams(par.Key, par.Value);
                }
                T2Name = string.Format("SecuQuota{0}", ufxconfig.ServerKey);
                T2Comm = T2Factory.Instance().GetT2Comm(T2Name, ufxconfig);

                // Removing each handler before adding it keeps at most one copy of this instance's
                // handler on each event.
                T2Comm.OnT2Connect -= this.OnT2Connect;
                T2Comm.OnT2Connect += this.OnT2Connect;
                T2Comm.OnT2Disconnected -= this.OnT2Disconnected;
                T2Comm.OnT2Disconnected += this.OnT2Disconnected;
                // Records whether the connection is already up when it is obtained; later changes
                // come only from the two handlers below.
                base.connectInfo.Status = T2Comm.IsConnected() ? ApiStatus.Connected : ApiStatus.Disconnect;
            });
            // Logs the innermost exception only when the setup task faulted.
            tri.ContinueWith(t => NLogger.LogSysError(t.Exception.GetBaseException(), "QuoteApiUfxSecuImpl::ctor"), TaskContinuationOptions.OnlyOnFaulted);
        }
        #region 连接管理
        public override event Action<ConnectStatus> OnConnected;
        public override event Action<ConnectStatus> OnDisconnected;
        /// <summary>
        /// Called by the connection when it connects; the status is set before OnConnected is
        /// raised, so listeners read Connected.
        /// </summary>
        private void OnT2Connect()
        {
            base.connectInfo.Status = ApiStatus.Connected;
            NLogger.LogSysInfo("QuoteApiUfxSecuImpl::OnT2Connect", "MdApi");

            // 通知上层 mdApi 已经连接成功
            OnConnected?.Invoke(new ConnectStatus()
            {
                api = this,
                ApiStatus = ApiStatus.Connected,
                SysEffect = ConstDefine.SystemEffect.WithOnlineRMQuotePubNum | ConstDefine.SystemEffect.WithUfxQuotePubNum
            });
        }

        /// <summary>
        /// The status argument is not read; every disconnect is reported alike.
        /// </summary>
        private void OnT2Disconnected(int status)
        {
            base.connectInfo.Status = ApiStatus.Disconnect;
            NLogger.LogSysInfo("QuoteApiUfxSecuImpl::OnT2Disconnected", "MdApi");

            // 通知上层 mdApi 已经断开连接
            OnDisconnected?.Invoke(new ConnectStatus()
            {
                api = this,
                ApiStatus = ApiStatus.Disconnect,
                SysEffect = ConstDefine.SystemEffect.WithOnlineRMQuotePubNum | ConstDefine.SystemEffect.WithUfxQuotePubNum
            });
        }
        #endregion

        #region 行情订阅
        /// <summary>
        /// A null or empty list returns -1 and sends nothing. All IDs go into one request with no
        /// ExchangeType set, unlike subscribe, which splits the list by ExchangeID.
        /// </summary>
        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataCancel)
        {
            if (pReqDepthMarketDataCancel == null || pReqDepthMarketDataCancel.Count == 0)
            {
                return -1;
            }
            ReqUnSubcribe req = new ReqUnSubcribe();
            foreach (var item in pReqDepthMarketDataCancel)
            {
                req.list.Add(item.InstrumentID);
            }
            req.IssueType = 11;
            // The push callback is empty, so pushed data for this registration is dropped; only
            // the reply reaches listeners, through OnRspDepthMarketDataCancel.
            Mc10Mgr.Instance().Subscribe<Response.RspSubcriber, Push11>(T2Comm, req,
            (obj) =>
            {
                Response.RspSubcriber rsp = (obj as Response.RspSubcriber);
                if (rsp == null)
                {
                    return;
                }
                OnRspDepthMarketDataCancel?.Invoke(new RspInfoField()
                {
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo
                }, true);
            },
            (obj) =>
            {
            });
            return -1;
        }
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;
        /// <summary>
        /// Returns -1 on every path, and replies and quotes arrive through the events. Each
        /// exchange group registers its own pair of callbacks, so a list that spans two exchanges
        /// yields two response events.
        /// </summary>
        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            // For example, IDs A and B on exchange X and C on exchange Y give two requests: [A, B]
            // with ExchangeType X and [C] with ExchangeType Y, sent in order of first appearance.
            foreach (var group in pReqDepthMarketDataSubscribe.GroupBy(i => i.ExchangeID))
            {
            ReqSubcriber req = new ReqSubcriber();
            // The request carries only one ExchangeType, so one request is sent per exchange.
            req.ExchangeType = group.Key;
            foreach (var item in group)
            {
                req.list.Add(item.InstrumentID);
            }
            req.IssueType = 11;
            // Issue type 11, with Push11 as the push type; every group feeds the same response and
            // quote events.
            Mc10Mgr.Instance().Subscribe<Response.RspSubcriber, Push11>(T2Comm, req,
            (obj) =>
            {
                Response.RspSubcriber rsp = (obj as Response.RspSubcriber);
                if (rsp == null)
                {
                    return;
                }

                OnRspDepthMarketDataSubscribe?.Invoke(new RspInfoField()
                {
                    ErrorNo = rsp.ErrorNo,
                    ErrorInfo = rsp.ErrorInfo
                }, true);
            },
            (obj) =>
            {
                #region obj解析

                Push11 depth = obj as Push11;

                // 深度行情回报
                if (depth != null)
                {
                    // Unlike the other quote sources, the whole Push11 is passed to HQTranstfer
                    // rather than a Quota member.
                    RspQryHQSnapshot rspField = HqTool.HQTranstfer(depth);
                    OnRtnDepthMarketData?.Invoke(rspField);
                }
                #endregion
            });
            }
            return -1;
        }
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;
        #endregion

        #region 行情回报
        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData;
        #endregion

        #region 埋点支持兼容
        /// <summary>
        /// 证券代码行情查询
        /// </summary>
        /// <param name="req">行情请求</param>
        /// <param name="callbackAction">接收回报类委托</param>
        /// <returns>委托请求ID</returns>
        public override int QryCodeQuote(ReqDepthMarketDataField req, Action<RspQryHQSnapshot> callbackAction)
        {
            // Builds a Req400 from the request's instrument and exchange IDs. The callback maps
            // each Rsp400 reply into a fresh RspQryHQSnapshot and hands it to callbackAction
            // rather than to OnRtnDepthMarketData.
            RequestHelper<Prironor.Api.Ufx.Request.Req400, Prironor.Api.Ufx.Response.Rsp400> reqHepler = new RequestHelper<Request.Req400, Response.Rsp400>(
              new Req400
              {
                  StockCode = req.InstrumentID,
                  ExchangeType = req.ExchangeID
              },
              (obj, isEnd) =>
              {
                  Response.Rsp400 rsp = (obj as Response.Rsp400);
                  RspQryHQSnapshot info = new RspQryHQSnapshot();

                  // Top-level fields are copied straight across; PreClosePx takes the reply's
                  // ClosePrice.
                  info.LastPx = rsp.LastPrice;
                  info.OpenPx = rsp.OpenPrice;
                  info.PreClosePx = rsp.ClosePrice;
                  info.HighPx = rsp.HighPrice;
                  info.LowPx = rsp.LowPrice;
                  info.BusinessBalance = rsp.BusinessBalance;
                  info.BusinessAmount = rsp.BusinessAmount;
                  info.Code = rsp.StockCode;
                  info.CodeName = rsp.StockName;
                  info.ProductType = '6';

                  // The best bid and best ask are copied into their own fields and also into the
                  // first level of each book below.
                  info.BuyPx = rsp.BuyPrice1;
                  info.BuyAmount = rsp.BuyAmount1;
                  info.SalePx = rsp.SalePrice1;
                  info.SaleAmount = rsp.SaleAmount1;

                  // 5档行情
                  var gb = new FiveRangeHQ { EntrustCount = rsp.BuyAmount1, EntrustPx = rsp.BuyPrice1, TotalEntrustAmount = (ulong)rsp.BuyAmount1 };
                  // Bid levels are appended in order 1 to 5, so BidGrd index 0 holds BuyPrice1.
                  // Each level uses the reply's amount for both EntrustCount and
                  // TotalEntrustAmount, the latter cast to ulong.
                  info.BidGrd.Add(gb);

                  gb = new FiveRangeHQ { EntrustCount = rsp.BuyAmount2, EntrustPx = rsp.BuyPrice2, TotalEntrustAmount = (ulong)rsp.BuyAmount2 };
                  info.BidGrd.Add(gb);

                  gb = new FiveRangeHQ { EntrustCount = rsp.BuyAmount3, EntrustPx = rsp.BuyPrice3, TotalEntrustAmount = (ulong)rsp.BuyAmount3 };
                  info.BidGrd.Add(gb);

                  gb = new FiveRangeHQ { EntrustCount = rsp.BuyAmount4, EntrustPx = rsp.BuyPrice4, TotalEntrustAmount = (ulong)rsp.BuyAmount4 };
                  info.BidGrd.Add(gb);

                  gb = new FiveRangeHQ { EntrustCount = rsp.BuyAmount5, EntrustPx = rsp.BuyPrice5, TotalEntrustAmount = (ulong)rsp.BuyAmount5 };
                  info.BidGrd.Add(gb);

                  // OfferGrp is filled the same way from the sale side, with index 0 holding
                  // SalePrice1.
                  var gs = new FiveRangeHQ { EntrustCount = rsp.SaleAmount1, EntrustPx = rsp.SalePrice1, TotalEntrustAmount = (ulong)rsp.SaleAmount1 };
                  info.OfferGrp.Add(gs);

                  gs = new FiveRangeHQ { EntrustCount = rsp.SaleAmount2, EntrustPx = rsp.SalePrice2, TotalEntrustAmount = (ulong)rsp.SaleAmount2 };
                  info.OfferGrp.Add(gs);

                  gs = new FiveRangeHQ { EntrustCount = rsp.SaleAmount3, EntrustPx = rsp.SalePrice3, TotalEntrustAmount = (ulong)rsp.SaleAmount3 };
                  info.OfferGrp.Add(gs);

                  gs = new FiveRangeHQ { EntrustCount = rsp.SaleAmount4, EntrustPx = rsp.SalePrice4, TotalEntrustAmount = (ulong)rsp.SaleAmount4 };
                  info.OfferGrp.Add(gs);

                  gs = new FiveRangeHQ { EntrustCount = rsp.SaleAmount5, EntrustPx = rsp.SalePrice5, TotalEntrustAmount = (ulong)rsp.SaleAmount5 };
                  info.OfferGrp.Add(gs);

                  // Blank fields fall back to the request. An empty StockCode in the reply becomes
                  // req.InstrumentID, and ExchangeType, which is not copied from the reply, takes
                  // req.ExchangeID when blank.
                  if (string.IsNullOrWhiteSpace(info.Code)) info.Code = req.InstrumentID;
                  if (string.IsNullOrWhiteSpace(info.ExchangeType)) info.ExchangeType = req.ExchangeID;

                  info.BusiType = BusiType.Encrypt;

                  callbackAction?.Invoke(info);
              });

            // Returns whatever Execute returns for T2Comm; the snapshot arrives later through
            // callbackAction.
            return reqHepler.Execute(T2Comm);
        }
        #endregion
    }
}
