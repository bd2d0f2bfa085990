/*
 * Adapts the UF20Quota connection to QuoteApi for depth-market data, choosing between two issue
 * types for each request. The constructor builds a UfxServerConfig from the server parameters on a
 * background task, gets T2Comm from T2Factory and hooks its connect and disconnect events, which
 * update connectInfo.Status and raise OnConnected or OnDisconnected. Subscribe and cancel classify
 * a whole request by whether its first instrument ID contains '&'. They use issue type 33102 if it
 * does and 33100 otherwise. They register with Mc10Mgr a response callback and a push callback
 * that converts quotes and raises OnRtnDepthMarketData.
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

namespace Prironor.Api.HQAPI.Impl
{
    public class QuoteApiUfxImpl : QuoteApi
    {
        /// <summary>
        /// Set only by the constructor's background task, so the request methods depend on that
        /// task having run first.
        /// </summary>
        private CommunicationHelper T2Comm;
        public QuoteApiUfxImpl(ServerConfig server)
        : base(server)
        {
            // Unlike the other setup paths, this one does not set connectInfo.Status; the status
            // changes only when OnT2Connect or OnT2Disconnected fires.
            Task tri = System.Threading.Tasks.Task.Factory.StartNew(() => {
                UfxServerConfig ufxconfig = new UfxServerConfig();
                foreach (var par in server.Params)
                {
                    ufxconfig.AddParams(par.Key, par.Value);
                }
                T2Comm = T2Factory.Instance().GetT2Comm("UF20Quota", ufxconfig);

                // Removing each handler before adding it keeps at most one copy of this instance's
                // handler on each event.
                T2Comm.OnT2Connect -= this.OnT2Connect;
                T2Comm.OnT2Connect += this.OnT2Connect;
                T2Comm.OnT2Disconnected -= this.OnT2Disconnected;
                T2Comm.OnT2Disconnected += this.OnT2Disconnected;
            });
            // Logs the innermost exception only when the setup task faulted; a successful setup
            // logs nothing here.
            tri.ContinueWith(t => NLogger.LogSysError(t.Exception.GetBaseException(), "QuoteApiUfxImpl::ctor"), TaskContinuationOptions.OnlyOnFaulted);
        }
        #region 连接管理
        public override event Action<ConnectStatus> OnConnected;
        public override event Action<ConnectStatus> OnDisconnected;
        /// <summary>
        /// Called by the connection when it connects; the shared status is updated before
        /// OnConnected is raised.
        /// </summary>
        private void OnT2Connect()
        {
            base.connectInfo.Status = ApiStatus.Connected;
            NLogger.LogSysInfo("QuoteApiUfxImpl::OnT2Connect", "MdApi");

            // 通知上层 mdApi 已经连接成功
            OnConnected?.Invoke(new ConnectStatus()
            {
                api = this,
                ApiStatus = ApiStatus.Connected,
                SysEffect = ConstDefine.SystemEffect.WithOnlineRMQuotePubNum | ConstDefine.SystemEffect.WithUfxQuotePubNum
            });
        }

        /// <summary>
        /// The status argument is not read; every disconnect marks the API Disconnect and raises
        /// OnDisconnected in the same way.
        /// </summary>
        private void OnT2Disconnected(int status)
        {
            base.connectInfo.Status = ApiStatus.Disconnect;
            NLogger.LogSysInfo("QuoteApiUfxImpl::OnT2Disconnected", "MdApi");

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
        /// A null or empty list returns -1 and sends nothing. Otherwise one unsubscribe request
        /// carries every ID, the outcome is reported through OnRspDepthMarketDataCancel, and the
        /// method still returns -1.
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
            // Only the first ID decides the branch. For ["a&b", "c"] both IDs go out under 33102,
            // and for ["c", "a&b"] both go out under 33100.
            bool isTQ = false;//判断是否是套利合约
            if (pReqDepthMarketDataCancel[0].InstrumentID.Contains('&')) isTQ = true;
            if (isTQ)
            {
                #region 套利行情取消
                req.IssueType = 33102;
                // This cancel registration also carries a push callback that forwards converted
                // 33102 quotes, just as the subscribe path does.
                Mc10Mgr.Instance().Subscribe<Response.RspSubcriber, Push33102>(T2Comm, req,
                (obj) =>
                {
                    Response.RspSubcriber rsp = (obj as Response.RspSubcriber);
                    // A reply of any other type raises no response event.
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
                    Push33102 depth = obj as Push33102;
                    if (depth != null)
                    {
                        RspQryHQSnapshot rspField = HqTool.HQTranstfer(depth.Quota);
                        OnRtnDepthMarketData.Invoke(rspField);
                    }
                });
                #endregion
            }
            else
            {
                #region 普通合约行情取消
                // Lists whose first ID has no '&' go out under 33100, with Push33100 as the push
                // type.
                req.IssueType = 33100;
                Mc10Mgr.Instance().Subscribe<Response.RspSubcriber, Push33100>(T2Comm, req,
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
                    Push33100 depth = obj as Push33100;
                    if (depth != null)
                    {
                        RspQryHQSnapshot rspField = HqTool.HQTranstfer(depth.Quota);
                        OnRtnDepthMarketData.Invoke(rspField);
                    }
                });
                #endregion
            }

            return -1;
        }
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;
        /// <summary>
        /// Works the same way as the cancel method. It rejects null or empty input with -1, builds
        /// one ReqSubcriber holding every ID, and picks 33102 or 33100 from the first ID. Both
        /// success and error replies are reported through OnRspDepthMarketDataSubscribe, with the
        /// second argument always true.
        /// </summary>
        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            if (pReqDepthMarketDataSubscribe == null || pReqDepthMarketDataSubscribe.Count == 0)
            {
                return -1;
            }
            //判断合约是普通合约还是套利合约
            bool isTQ = false;
            if (pReqDepthMarketDataSubscribe[0].InstrumentID.Contains('&')) isTQ = true; //判断合约是否带有'&',如果是说明是套利合约
            ReqSubcriber req = new ReqSubcriber();
            foreach (var item in pReqDepthMarketDataSubscribe)
            {
                req.list.Add(item.InstrumentID);
            }
            if (isTQ)
            {
                #region 套利行情订阅
                req.IssueType = 33102;
                // Mc10Mgr receives the connection, the request and two callbacks: the first
                // handles the RspSubcriber reply and the second handles each pushed Push33102
                // quote.
                Mc10Mgr.Instance().Subscribe<Response.RspSubcriber, Push33102>(T2Comm, req,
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
                    Push33102 depth = obj as Push33102;
                    // 深度行情回报
                    if (depth != null)
                    {
                        // HQTranstfer turns the pushed Quota into the RspQryHQSnapshot that
                        // listeners of OnRtnDepthMarketData receive.
                        RspQryHQSnapshot rspField = HqTool.HQTranstfer(depth.Quota);
                        OnRtnDepthMarketData.Invoke(rspField);
                    }
                });
                #endregion
            }
            else
            {
                #region 普通合约行情订阅
                req.IssueType = 33100;
                // Same registration as the 33102 branch, but the push type is Push33100.
                Mc10Mgr.Instance().Subscribe<Response.RspSubcriber, Push33100>(T2Comm, req,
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
                    Push33100 depth = obj as Push33100;
                    // 深度行情回报
                    if (depth != null)
                    {
                        RspQryHQSnapshot rspField = HqTool.HQTranstfer(depth.Quota);
                        OnRtnDepthMarketData.Invoke(rspField);
                    }
                });
                #endregion
            }
            return -1;
        }
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;
        #endregion

        #region 行情回报
        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData;
        #endregion
    }
}
