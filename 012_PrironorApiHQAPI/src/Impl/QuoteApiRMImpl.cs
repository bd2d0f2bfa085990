/*
 * Adapts a quote connection reached through CommunicationHelper to the QuoteApi surface, for
 * depth-market data under issue type 10008. The constructor copies the server parameters into a
 * UfxServerConfig on a background task, gets the connection from T2Factory under the name
 * UF20Quota, and hooks its connect and disconnect events. Those handlers update connectInfo.Status
 * and raise OnConnected or OnDisconnected. Subscribe and cancel both register with
 * Mc10Mgr.Subscribe, passing a response callback that raises the matching response event and a
 * push callback. Only the subscribe push callback forwards converted snapshots through
 * OnRtnDepthMarketData, and both request methods rely on T2Comm, which only the constructor's task
 * assigns.
 */
using System;
using System.Collections.Generic;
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
using Response = Prironor.Api.Ufx.Response;

namespace Prironor.Api.HQAPI.Impl
{
    public class QuoteApiRMImpl : QuoteApi
    {
        /// <summary>
        /// Assigned only inside the constructor's background task, so it stays null until that task
        /// has run; both request methods hand it to Mc10Mgr.
        /// </summary>
        private CommunicationHelper T2Comm;

        public QuoteApiRMImpl(ServerConfig server)
        : base(server)
        {
            // The task is not awaited, so an exception thrown inside this setup never reaches the
            // caller; it is logged.
            Task tri = System.Threading.Tasks.Task.Factory.StartNew(() => {
                // Every server parameter is copied into the connection config before the
                // connection is requested, so the factory receives all of them at once.
                UfxServerConfig ufxconfig = new UfxServerConfig();
                foreach (var par in server.Params)
                {
                    ufxconfig.AddParams(par.Key, par.Value);
                }
                T2Comm = T2Factory.Instance().GetT2Comm("UF20Quota", ufxconfig);

                // Removing each handler before adding it keeps at most one copy of this instance's
                // handler on each event, even if the returned connection already carries it.
                T2Comm.OnT2Connect -= this.OnT2Connect;
                T2Comm.OnT2Connect += this.OnT2Connect;
                T2Comm.OnT2Disconnected -= this.OnT2Disconnected;
                T2Comm.OnT2Disconnected += this.OnT2Disconnected;

                // The starting status reflects whether the connection is already up when it is
                // obtained; later changes arrive only through OnT2Connect and OnT2Disconnected. No
                // OnConnected event is raised on this path.
                if (T2Comm.IsConnected())
                {
                    NLogger.LogSysInfo("QuoteApiRMImpl::OnT2Connect", "MdApi Init");
                    base.connectInfo.Status = ApiStatus.Connected;
                }
                else
                {
                    NLogger.LogSysInfo("QuoteApiRMImpl::OnT2Disconnected", "MdApi Init");
                    base.connectInfo.Status = ApiStatus.Disconnect;
                }
            });
            // OnlyOnFaulted runs the log only when the setup lambda threw; GetBaseException
            // unwraps the AggregateException to its innermost cause.
            tri.ContinueWith(t => NLogger.LogSysError(t.Exception.GetBaseException(), "QuoteApiRMImpl::ctor"), TaskContinuationOptions.OnlyOnFaulted);
        }
        public override event Action<ConnectStatus> OnConnected;
        public override event Action<ConnectStatus> OnDisconnected;
        /// <summary>
        /// Called by the connection when it connects; the shared status is set before listeners are
        /// notified, so a listener that reads connectInfo already sees Connected.
        /// </summary>
        private void OnT2Connect()
        {
            base.connectInfo.Status = ApiStatus.Connected;
            NLogger.LogSysInfo("QuoteApiRMImpl::OnT2Connect", "MdApi");

            // 通知上层 mdApi 已经连接成功
            OnConnected?.Invoke(new ConnectStatus()
            {
                api = this,
                ApiStatus = ApiStatus.Connected,
                SysEffect = ConstDefine.SystemEffect.WithOnlineRMQuotePubNum | ConstDefine.SystemEffect.WithUfxQuotePubNum
            });
        }

        /// <summary>
        /// The status code passed in by the connection is not read, so every kind of disconnect is
        /// reported the same way.
        /// </summary>
        private void OnT2Disconnected(int status)
        {
            base.connectInfo.Status = ApiStatus.Disconnect;
            NLogger.LogSysInfo("QuoteApiRMImpl::OnT2Disconnected", "MdApi");

            // 通知上层 mdApi 已经断开连接
            OnDisconnected?.Invoke(new ConnectStatus()
            {
                api = this,
                ApiStatus = ApiStatus.Disconnect,
                SysEffect = ConstDefine.SystemEffect.WithOnlineRMQuotePubNum | ConstDefine.SystemEffect.WithUfxQuotePubNum
            });
        }
        #region 行情订阅
        /// <summary>
        /// Sends one request carrying every given instrument ID under issue type 10008. Results
        /// arrive later through OnRspDepthMarketDataSubscribe and OnRtnDepthMarketData, and the
        /// method returns -1 on every path.
        /// </summary>
        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            ReqSubcriber req = new ReqSubcriber();
            req.IssueType = 10008;
            foreach (var item in pReqDepthMarketDataSubscribe)
            {
                req.list.Add(item.InstrumentID);
            }
            Mc10Mgr.Instance().Subscribe<Response.RspSubcriber, Push10008>(T2Comm, req,
                    (obj) =>
                    {
                        Response.RspSubcriber rsp = (obj as Response.RspSubcriber);
                        // A reply that is not an RspSubcriber is logged and raises no event.
                        if (rsp == null)
                        {
                            NLogger.LogBusiError("行情订阅失败,回报为空", "");
                            return;
                        }

                        // A nonzero error is logged and then passed to the upper layer through
                        // the same response event.
                        if (rsp.ErrorNo != 0)
                        {
                            NLogger.LogBusiError("行情订阅失败：" + rsp.ErrorNo + rsp.ErrorInfo, "");
                            OnRspDepthMarketDataSubscribe?.Invoke(new RspInfoField()
                            {
                                ErrorNo = rsp.ErrorNo,
                                ErrorInfo = rsp.ErrorInfo
                            }, true);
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
                        // Pushes of any other type are dropped; HqTool.HQTranstfer turns the Quota
                        // payload into the snapshot that listeners receive.
                        Push10008 depth = obj as Push10008;

                        // 深度行情回报
                        if (depth != null)
                        {
                            RspQryHQSnapshot rspField = HqTool.HQTranstfer(depth.Quota);
                            OnRtnDepthMarketData?.Invoke(rspField);
                        }
                    });
            return -1;
        }
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;
        /// <summary>
        /// A null or empty list returns -1 and sends nothing. Otherwise the unsubscribe request
        /// goes through Mc10Mgr.Subscribe with the same 10008 issue type used for subscribing, and
        /// any reply raises OnRspDepthMarketDataCancel.
        /// </summary>
        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataCancel)
        {
            if (pReqDepthMarketDataCancel == null || pReqDepthMarketDataCancel.Count == 0)
            {
                return -1;
            }
            ReqUnSubcribe req = new ReqUnSubcribe();
            req.IssueType = 10008;
            foreach (var item in pReqDepthMarketDataCancel)
            {
                req.list.Add(item.InstrumentID);
            }
            IApiMcReq mcReq = req;
            Mc10Mgr.Instance().Subscribe<Response.RspSubcriber, Push10008>(T2Comm, mcReq,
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
        #endregion
        #region 行情回报
        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData;
        #endregion
    }
}
