/*
 * Provides market quotes over a T2 link from the UFX layer. The constructor copies the server
 * parameters into a UfxServerConfig and returns at once. A background task then makes up to three
 * attempts to get a connection from T2Factory, build the SubscriberHelper and hook the connect and
 * disconnect handlers, which keep connectInfo.Status current and raise OnConnected or
 * OnDisconnected. Each subscribe passes one code to T2Suber, stores the returned index in
 * _SubIndexAndCode and reports the outcome, and pushes arrive in OnPush10008 as snapshots. Cancel
 * looks the index up by code, and both requests fail until the background task has created
 * T2Suber.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;

using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;

using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Impl;
using Prironor.Log;

namespace Prironor.Api.HQAPI.Impl
{
    /// <summary>
    /// 内部行情API，直连中间行情2.0
    /// </summary>
    public class QuoteApiRM2Impl : Prironor.Api.HQAPI.Api.QuoteApi
    {
        /// <summary>
        /// Assigned only on the background task started by the constructor; it stays null until
        /// T2Factory returns a connection, and each retry overwrites it.
        /// </summary>
        CommunicationHelper T2Comm;
        /// <summary>
        /// Created only once a connected T2Comm is in hand; while it is null,
        /// ReqDepthMarketDataSubscribe returns -1 and CancelSubscriber only logs.
        /// </summary>
        SubscriberHelper T2Suber;
        /// <summary>
        /// Maps an instrument code to the positive index from T2Suber.Subscriber; CancelSubscriber
        /// needs this index, so a code absent here cannot be cancelled.
        /// </summary>
        ConcurrentDictionary<string, int> _SubIndexAndCode = new ConcurrentDictionary<string, int>();
        string T2Name;
        public QuoteApiRM2Impl(ServerConfig server) : base(server)
        {
            UfxServerConfig usc = new UfxServerConfig();
            foreach (var p in server.Params)
            {
                usc.AddParams(p.Key, p.Value);
            }
            // Each pass repeats the whole setup with the same name. Example: a first pass where
            // GetT2Comm gives null sleeps 3000 ms and continues, and a second pass with a
            // connected link and a subscriber breaks out. After a third failed pass the task ends;
            // a later OnT2Connect then only sets the status and raises OnConnected and does not
            // build T2Suber.
            Task.Factory.StartNew(() =>
            {
                for (int i = 0; i < 3; i++)
                {
                    T2Name = string.Format("UfxQuota{0}", usc.ServerKey);
                    NLogger.LogSysDebug("QuoteApiRM2Impl Start " + T2Name);
                    T2Comm = T2Factory.Instance().GetT2Comm(T2Name, usc);

                    if (T2Comm != null && T2Comm.IsConnected())
                    {
                        //初始化订阅器
                        T2Suber = new SubscriberHelper(this.T2Comm);

                        //订阅消息
                        T2Suber.InitSubscriber(T2Comm.GetT2Name());
                    }
                    else
                    {
                        NLogger.LogSysDebug("QuoteApiRM2Impl Connect Failed!", "QuoteApiRM2Impl.()");
                    }

                    // Without a link there is nothing to hook, so this pass skips handler wiring
                    // and status and waits 3 seconds.
                    if (T2Comm == null)
                    {
                        System.Threading.Thread.Sleep(3000);
                        continue;
                    }

                    //同一个verb不需要重复注册
                    T2Comm.OnT2Connect -= OnT2Connect;
                    // Removing before adding leaves one copy of each handler even when several
                    // passes reach here with the same T2Comm.
                    T2Comm.OnT2Connect += OnT2Connect;
                    T2Comm.OnT2Disconnected -= OnT2Disconnected;
                    T2Comm.OnT2Disconnected += OnT2Disconnected;
                    // The link may already be up before the handlers were attached, so the status
                    // is read directly instead of waiting for a callback.
                    if (T2Comm.IsConnected())
                    {
                        NLogger.LogSysInfo("QuoteApiRMImpl::OnT2Connect", "MdApi Init");
                        connectInfo.Status = ApiStatus.Connected;
                    }
                    else
                    {
                        NLogger.LogSysInfo("QuoteApiRMImpl::OnT2Disconnected", "MdApi Init");
                        connectInfo.Status = ApiStatus.Disconnect;
                    }

                    // Retrying stops only when the link is connected and the subscriber exists;
                    // any other outcome waits 3 seconds and tries again.
                    if (T2Comm != null && T2Comm.IsConnected() && T2Suber != null) break;
                    else System.Threading.Thread.Sleep(3000);
                }

            });


        }
        public override event Action<ConnectStatus> OnConnected;
        public override event Action<ConnectStatus> OnDisconnected;

        /// <summary>
        /// The status is set before listeners are called, so a handler that reads connectInfo sees
        /// Connected.
        /// </summary>
        void OnT2Connect()
        {
            connectInfo.Status = ApiStatus.Connected;
            NLogger.LogSysInfo("QuoteApiRMImpl::OnT2Connect", "MdApi");
            if (this.OnConnected != null)
            {
                this.OnConnected(new ConnectStatus()
                {
                    api = this,
                    ApiStatus = ApiStatus.Connected,
                    SysEffect = ConstDefine.SystemEffect.QuoteDetail
                });
            }
        }

        void OnT2Disconnected(int status)
        {
            connectInfo.Status = ApiStatus.Disconnect;
            NLogger.LogSysInfo("QuoteApiRMImpl::OnT2Disconnected", "MdApi");
            if (this.OnDisconnected != null)
            {
                this.OnDisconnected(new ConnectStatus()
                {
                    api = this,
                    ApiStatus = ApiStatus.Disconnect,
                    SysEffect = ConstDefine.SystemEffect.QuoteDetail
                });
            }
        }


        /// <summary>
        /// Turns the synchronous result of one Subscriber call into a report. A positive index
        /// counts as success: for example, 7 for code X stores X→7 and reports ErrorNo 0. Zero or a
        /// negative value counts as failure and is sent back as ErrorNo, with the link's last
        /// message as ErrorInfo, and nothing is stored. Every report is raised with isEnd true.
        /// </summary>
        void AddNewSubscriber(int subIndex, string futuCode)
        {
            if (subIndex > 0)
            {
                // If the code is already mapped, the earlier index is kept and the new one is not
                // stored, yet success is still reported.
                if (!_SubIndexAndCode.ContainsKey(futuCode))
                {
                    _SubIndexAndCode.TryAdd(futuCode, subIndex);
                    NLogger.LogSysDebug(string.Format("[订阅成功] SubIndex:{0}, Code:{1}", subIndex, futuCode), "NewSubCodeSucces");
                }

                //订阅回报
                if (this.OnRspDepthMarketDataSubscribe != null)
                    this.OnRspDepthMarketDataSubscribe(new RspInfoField()
                    {
                        ErrorNo = 0,
                        ErrorInfo = "",
                        InstrumentID = futuCode
                    }, true);
            }
            else
            {
                NLogger.LogSysDebug(string.Format("[订阅失败] SubIndex:{0}, Code:{1}, ErrorInfo:{2}", subIndex, futuCode, T2Comm.GetMCLastErrorMsg()), "NewSubCodeFailed");

                //订阅回报
                if (this.OnRspDepthMarketDataSubscribe != null)
                    this.OnRspDepthMarketDataSubscribe(new RspInfoField()
                    {
                        ErrorNo = subIndex,
                        ErrorInfo = T2Comm.GetMCLastErrorMsg(),
                        InstrumentID = futuCode
                    }, true);

            }

        }
        /// <summary>
        /// Subscribes each code on the MC2 futures quote topic; the outcome of each arrives
        /// through OnRspDepthMarketDataSubscribe, and the pushes become snapshots.
        /// </summary>
        public override int ReqDepthMarketDataSubscribe(List<ReqDepthMarketDataField> pReqDepthMarketDataSubscribe)
        {
            // Returns -1 for a null or empty list and while T2Suber is not ready, and 0 otherwise;
            // the result for each code comes only through OnRspDepthMarketDataSubscribe.
            if (pReqDepthMarketDataSubscribe == null || pReqDepthMarketDataSubscribe.Count == 0) return -1;
            if (T2Suber == null)
            {
                NLogger.LogSysDebug("T2Suber 未完成初始化", "QuoteApi.RM2Impl.Subscriber");
                return -1;
            }
            foreach (var x in pReqDepthMarketDataSubscribe)
            {
                var sub = new Prironor.Api.Ufx.VELMENIA.Request.Sub10008() { FutuCode = x.InstrumentID };
                // Subscriber registers OnPush10008 as the push callback for this code and returns
                // the index that AddNewSubscriber checks and stores.
                AddNewSubscriber(T2Suber.Subscriber<Prironor.Api.Ufx.VELMENIA.Response.Push10008>(sub, OnPush10008), x.InstrumentID);
            }
            return 0;
        }

        /// <summary>
        /// Pushes that are not Push10008 are dropped; the rest are converted from their Quota field
        /// by HqTool.HQTranstfer and raised as OnRtnDepthMarketData.
        /// </summary>
        void OnPush10008(IApiRsp rsp)
        {
            var depth = rsp as Prironor.Api.Ufx.VELMENIA.Response.Push10008;
            if (depth != null && OnRtnDepthMarketData != null)
                OnRtnDepthMarketData(Prironor.Api.HQAPI.Extend.HqTool.HQTranstfer(depth.Quota));
        }

        public override event Action<RspInfoField, bool> OnRspDepthMarketDataSubscribe;


        public override int ReqDepthMarketDataCancel(List<ReqDepthMarketDataField> pReqDepthMarketDataCancel)
        {
            if (pReqDepthMarketDataCancel == null || pReqDepthMarketDataCancel.Count == 0) return -1;

            foreach (var x in pReqDepthMarketDataCancel)
            {
                CancelSubscriber(x.InstrumentID);
            }

            return 0;
        }
        /// <summary>
        /// A code that was never stored gives no report at all. The entry is removed from the map
        /// before the cancel call, so after a failed cancel a second request for the same code
        /// finds nothing.
        /// </summary>
        void CancelSubscriber(string futuCode)
        {
            if (T2Suber == null)
            {
                NLogger.LogSysDebug("T2Suber 未完成初始化", "QuoteApi.RM2Impl.CancelSubscriber");
                return;
            }

            if (_SubIndexAndCode.ContainsKey(futuCode))
            {
                int subIndex;
                // TryRemove can still fail if another thread removed the entry after ContainsKey;
                // that case is reported with ErrorNo 0 and a message that the subscription does
                // not exist.
                if (_SubIndexAndCode.TryRemove(futuCode, out subIndex))
                {
                    int resultCancel = T2Suber.CancelSubscriber(subIndex);
                    // A return of 0 from T2Suber.CancelSubscriber is success; any other value is
                    // passed on as ErrorNo, with its text from GetErrorMsg.
                    if (resultCancel == 0)
                    {
                        NLogger.LogSysDebug(string.Format("[取消订阅成功] SubIndex:{0}, Code:{1}", subIndex, futuCode), "CancelSubscriberSucces");

                        //取消订阅回报
                        if (this.OnRspDepthMarketDataCancel != null)
                            this.OnRspDepthMarketDataCancel(new RspInfoField()
                            {
                                ErrorNo = resultCancel,
                                ErrorInfo = "",
                                InstrumentID = futuCode
                            }, true);
                    }
                    else
                    {
                        NLogger.LogSysDebug(string.Format("[取消订阅失败] SubIndex:{0}, Code:{1}, ErrorInfo:{2}", subIndex, futuCode, T2Comm.GetErrorMsg(resultCancel)), "CancelSubscriberFailed");

                        //取消订阅回报
                        if (this.OnRspDepthMarketDataCancel != null)
                            this.OnRspDepthMarketDataCancel(new RspInfoField()
                            {
                                ErrorNo = resultCancel,
                                ErrorInfo = T2Comm.GetErrorMsg(resultCancel),
                                InstrumentID = futuCode
                            }, true);

                    }
                }
                else
                {
                    //取消订阅回报
                    if (this.OnRspDepthMarketDataCancel != null)
                        this.OnRspDepthMarketDataCancel(new RspInfoField()
                        {
                            ErrorNo = 0,
                            ErrorInfo = "订阅不存在",
                            InstrumentID = futuCode
                        }, true);
                }
            }

        }
        public override event Action<RspInfoField, bool> OnRspDepthMarketDataCancel;

        public override event Action<RspQryHQSnapshot> OnRtnDepthMarketData;
    }
}
