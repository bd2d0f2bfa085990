/*
 * Keeps a single shared instance that owns one QuoteApi per BusiType, plus a separate history API,
 * and builds each one from the server's system type. A subscribe or cancel adjusts a per-code
 * reference count and records the (exchange, code) pair per API, so the pairs can be re-sent after
 * a connect or heartbeat. It also files the code under FastHQ or SlowHQ. Incoming depth data for
 * fast codes goes straight to OnFastDepthMarketData. Slow codes pass through FilterQuoteWork and
 * come back via PushDepthMarketData to OnRtnDepthMarketData. Lookups fall back to the MasterHq API
 * when a type has no API of its own.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Prironor.Api.HQAPI.Api;
using Prironor.Api.HQAPI.Impl;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;

namespace Prironor.Api.HQAPI.Services
{
    public partial class HQServiceMgr
    {
        /// <summary>
        /// 历史行情
        /// </summary>
        private QuoteApi HisHqApi = null;
        /// <summary>
        /// One API per business type; InitHq fills it, and ReleaseApi removes entries.
        /// </summary>
        private ConcurrentDictionary<BusiType, QuoteApi> HqApiDic = new ConcurrentDictionary<BusiType, QuoteApi>();
        /// <summary>
        /// Reference count keyed by code alone, without the exchange. A cancel reaches the API only
        /// when Decrement reports that the code may be cancelled.
        /// </summary>
        private RefCounterMgr Counter = new RefCounterMgr();

        /// <summary>
        /// For each API, the pairs to re-subscribe after reconnecting. Each list is locked while it
        /// is read or changed.
        /// </summary>
        private ConcurrentDictionary<QuoteApi, List<ReqHQData>> subscribedHQData = new ConcurrentDictionary<QuoteApi, List<ReqHQData>>();

        private FilterQuoteWork filterQuoteWork = null;

        /// <summary>
        /// Both maps are keyed by code and hold the exchange as the value, but routing only checks
        /// the key. A code present in both maps is delivered both ways.
        /// </summary>
        private ConcurrentDictionary<string, string> FastHQ = new ConcurrentDictionary<string, string>();
        private ConcurrentDictionary<string, string> SlowHQ = new ConcurrentDictionary<string, string>();


        private object _lockObj = new object();


        /// <summary>
        /// Built on first access to the type, so the configuration read in the constructor must
        /// already be available by then.
        /// </summary>
        private static HQServiceMgr _HQServiceMgr = new HQServiceMgr();

        private HQServiceMgr()
        {
            // Snapshots that FilterQuoteWork lets through come back here via PushDepthMarketData.
            filterQuoteWork = new FilterQuoteWork(ConfigManager.GetInstance().SystemConfig.FilterMarketData, ConfigManager.GetInstance().SystemConfig.Tolerance);
            filterQuoteWork.QuoteSnapshotEvent += PushDepthMarketData;
        }


        public static HQServiceMgr GetInstance()
        {
            return _HQServiceMgr;
        }

        /// <summary>
        /// </summary>
        /// <param name="type"></param>
        /// <param name="user"></param>
        /// <param name="server"></param>
        public QuoteApi InitHq(BusiType type, UserBase user, ServerConfig server)
        {
            QuoteApi quoteApi = null;
            //如果已经有这个实例，不重复创建
            if (HqApiDic.ContainsKey(type))
            {
                quoteApi = HqApiDic[type];
                return HqApiDic[type];
            }

            quoteApi = CreateQuoteApi(type, user, server);

            if (quoteApi != null)
            {
                HqApiDic.TryAdd(type, quoteApi);
            }

            return quoteApi;

        }

        /// <summary>
        /// Chooses the implementation from SysType. For H5 it loads a DLL by reflection, choosing
        /// the file by pointer size (8 means a 64-bit process). A load failure is logged and null
        /// is returned. RM with Version "2" gets the RM2 implementation, any other RM gets the
        /// plain RM one, and every other system type gets the implementation that also takes the
        /// user.
        /// </summary>
        private QuoteApi CreateQuoteApi(BusiType type, UserBase user, ServerConfig server)
        {
            if (HqApiDic.ContainsKey(type))
            {
                return HqApiDic[type];
            }

            QuoteApi hqApi = null;

            if (server.SysType == SystemType.H5)
            {
                try
                {
                    if (IntPtr.Size == 8)
                    {
                        String dllPath = "./MtLib/Prironor.Api/Prironor.Api.H5Impl.dll";
                        var assembly = Assembly.LoadFrom(dllPath);
                        var objType = assembly.GetType("Prironor.Api.H5Impl.QuoteApiH5Impl");

                        hqApi = Activator.CreateInstance(objType, new object[] { server }) as QuoteApi;
                    }
                    else
                    {
                        String dllPath = "./MtLib/Prironor.Api/Prironor.Api.HQIUV.dll";
                        var assembly = Assembly.LoadFrom(dllPath);
                        var objType = assembly.GetType("Prironor.Api.HQIUV.QuoteApiIUVImpl");


                        hqApi = Activator.CreateInstance(objType, new object[] { server }) as QuoteApi;
                    }
                }
                catch (Exception ex)
                {
                    NLogger.LogSysError(ex, "InitH5HQ");
                }

                if (hqApi == null)
                {
                    return null;
                }
            }
            else if (server.SysType == SystemType.UfxSecu)
            {
                hqApi = new QuoteApiUfxSecuImpl(server);
            }
            else if (server.SysType == SystemType.RM && server.Version == "2")
            {
                hqApi = new QuoteApiRM2Impl(server);
            }
            else if (server.SysType == SystemType.RM)
            {
                hqApi = new QuoteApiRMImpl(server);
            }

            else
            {
                hqApi = new QuoteApiRenreFenImpl(user, server);
            }
            hqApi.OnRspDepthMarketDataCancel += OnRspDepthMarketDataCancel;
            hqApi.OnRspDepthMarketDataSubscribe += OnRspDepthMarketDataSubscribe;
            hqApi.OnRtnDepthMarketData += OnRtnDepthMarketDataFunc;
            // Each connection handler is removed before it is added, so it is attached at most
            // once per API. The three data handlers above use += only.
            hqApi.OnConnected -= OnServiceConnected;
            hqApi.OnConnected += OnServiceConnected;
            hqApi.OnDisconnected -= OnServiceDisconnected;
            hqApi.OnDisconnected += OnServiceDisconnected;
            hqApi.OnHeartCalled -= OnServiceHeartCalled;
            hqApi.OnHeartCalled += OnServiceHeartCalled;

            return hqApi;
        }

        /// <summary>
        /// Fallback order: exact type, then MasterHq, then HisHqApi, which may be null.
        /// </summary>
        public QuoteApi GetQuoteApi(BusiType tp)
        {
            //根据Key 找行情
            if (HqApiDic.ContainsKey(tp)) return HqApiDic[tp];

            //如果没找到，找主行情
            if (HqApiDic.ContainsKey(BusiType.MasterHq)) return HqApiDic[BusiType.MasterHq];

            return this.HisHqApi;
        }


        public List<QuoteApi> GetSystemApis()
        {
            return this.HqApiDic.Values.ToList();
        }

        /// <summary>
        /// Same lookup as GetQuoteApi but without the history fallback, so callers can tell that no
        /// live API exists.
        /// </summary>
        public QuoteApi GetQuoteApiNullrable(BusiType tp)
        {
            if (HqApiDic.ContainsKey(tp)) return HqApiDic[tp];
            if (HqApiDic.ContainsKey(BusiType.MasterHq)) return HqApiDic[BusiType.MasterHq];

            return null;
        }

        public void ReleaseApi(BusiType tp)
        {
            if (HqApiDic.ContainsKey(tp))
            {
                QuoteApi quoteApi = null;
                if (HqApiDic.TryRemove(tp, out quoteApi))
                {
                    // Release runs on a thread-pool task so the caller does not wait for the
                    // underlying API to shut down.
                    Task.Factory.StartNew(() =>
                    {
                        quoteApi?.Release();
                        quoteApi = null;
                    });
                }
            }
            else if (HqApiDic.ContainsKey(BusiType.MasterHq))
            {
                QuoteApi quoteApi = null;
                if (HqApiDic.TryRemove(tp, out quoteApi))
                {
                    Task.Factory.StartNew(() =>
                    {
                        quoteApi?.Release();
                        quoteApi = null;
                    });
                }
            }
        }

        public void ReleaseApi()
        {
            // The values are copied before Clear so the background task still has every API to
            // release. Each Release is wrapped separately, so one failure is logged and the rest
            // still run.
            List<QuoteApi> lstQuote = HqApiDic.Values.ToList();
            //释放底层资源（需要时间）
            Task.Factory.StartNew(() =>
            {
                foreach (QuoteApi hqapi in lstQuote)
                {
                    try
                    {
                        hqapi.Release();
                    }
                    catch (Exception ex)
                    {
                        NLogger.LogSysError(ex, "HQServiceMgr.ReleaseApi");
                    }
                }
            });

            //释放类对象(不需要时间)
            HqApiDic.Clear();
        }

        /// <summary>
        /// Uses only the first configured history server. An empty list throws inside the try,
        /// which is logged as fatal and leaves HisHqApi null.
        /// </summary>
        public void InitHisHqService()
        {
            List<ServerConfig> svcConfig = ConfigManager.GetInstance().ServerXmlConfig.HisQuoteServer.ToList();

            try
            {
                // CreateQuoteApi returns an existing HqApiDic entry for the derived type, so this
                // may reuse a live API instead of building a separate one. The result is not added
                // to HqApiDic.
                this.HisHqApi = CreateQuoteApi(svcConfig[0].SysType.SystemType2BusiType(), null, svcConfig[0]);
            }
            catch (Exception ex)
            {
                NLogger.LogSysFatal(ex, "InitHisHqService");
            }
        }

        /// <summary>
        /// Registers another API under the business type derived from the server's system type. If
        /// one already exists for that type, it is kept.
        /// </summary>
        public void InitExtHqService(ServerConfig cfg)
        {
            try
            {
                InitHq(cfg.SysType.SystemType2BusiType(), null, cfg);
            }
            catch (Exception ex)
            {
                NLogger.LogSysFatal(ex, "HQServiceMgr.InitHisHqService");
            }
        }

        /// <summary>
        /// Returns a copy so the caller can iterate while subscriptions change. An API with no
        /// record gives an empty list.
        /// </summary>
        public List<ReqHQData> GetSubscribedContracted(object api)
        {
            var tmpApi = api as QuoteApi;

            List<ReqHQData> lstHQData = null;

            if (subscribedHQData.TryGetValue(tmpApi, out lstHQData))
                return new List<ReqHQData>(lstHQData);

            return new List<ReqHQData>();
        }



        public event Action<RspQryHQSnapshot> OnRtnDepthMarketData;

        public event Action<RspQryHQSnapshot> OnFastDepthMarketData;
        public event Action<object, string> QuoteBreakRecovered;

        /// <summary>
        /// Runs on a task so the connect callback returns at once. Subscriptions are re-sent only
        /// after logging in, and QuoteBreakRecovered is raised last.
        /// </summary>
        private void OnServiceConnected(ConnectStatus status)
        {
            Task.Factory.StartNew(() =>
            {
                LoginQuote(status.User);
                ReSubHQ(status.api as QuoteApi);
                QuoteBreakRecovered?.Invoke(status.api, status.Message);
            });

            return;
        }

        private void OnServiceDisconnected(ConnectStatus status)
        {
            return;
        }

        /// <summary>
        /// Unlike the connect path, this replay runs on the thread that raised the heartbeat.
        /// </summary>
        private void OnServiceHeartCalled(ConnectStatus status)
        {
            QuoteApi quoteApi = status.api as QuoteApi;
            if (quoteApi == null)
                return;

            ReSubHQ(quoteApi);

            QuoteBreakRecovered?.Invoke(status.api, status.Message);
        }

        #region 行情

        private void OnRspDepthMarketDataCancel(RspInfoField rsp, bool isEnd)
        {
            NLogger.LogSysInfo($"取消订阅回调：ErrorNo:{rsp.ErrorNo}, ErrorInfo:{rsp.ErrorInfo ?? ""}, Exch:{rsp.ExchangeID ?? ""}, Code:{rsp.InstrumentID ?? ""}", "HQServiceMgr.OnRspDepthMarketDataCancel");
        }

        private void OnRspDepthMarketDataSubscribe(RspInfoField rsp, bool isEnd)
        {
            NLogger.LogSysInfo($"订阅回调：ErrorNo:{rsp.ErrorNo}, ErrorInfo:{rsp.ErrorInfo ?? ""}, Exch:{rsp.ExchangeID ?? ""}, Code:{rsp.InstrumentID ?? ""}", "HQServiceMgr.OnRspDepthMarketDataSubscribe");
        }

        /// <summary>
        /// Data with a blank code, or for a code found in neither map, is dropped here.
        /// </summary>
        private void OnRtnDepthMarketDataFunc(RspQryHQSnapshot rtn)
        {
            if (string.IsNullOrWhiteSpace(rtn.Code)) return;

            string exch = "";
            if (FastHQ.TryGetValue(rtn.Code, out exch))
            {
                OnFastDepthMarketData?.Invoke(rtn);
            }

            if(SlowHQ.TryGetValue(rtn.Code, out exch))
            {
                filterQuoteWork.AddQuoteSnapshot(rtn);
            }


        }


        /// <summary>
        /// Handler for FilterQuoteWork. It runs on the filter thread in filtering mode, and on the
        /// data callback's thread otherwise.
        /// </summary>
        public void PushDepthMarketData(RspQryHQSnapshot snapshot)
        {
            OnRtnDepthMarketData?.Invoke(snapshot);
        }
        #endregion

        #region 主动查询行情
        /// <summary>
        /// 查询单个合约行情
        /// </summary>
        /// <returns></returns>
        public int QryCodeQuote(BusiType key, string exchtype, string code, Action<RspQryHQSnapshot> callbackAction)
        {
            if (string.IsNullOrWhiteSpace(exchtype) || string.IsNullOrWhiteSpace(code) || callbackAction == null)
                return -1;

            ReqDepthMarketDataField qryHq = new ReqDepthMarketDataField { ExchangeID = exchtype, InstrumentID = code };

            return GetQuoteApi(key)?.QryCodeQuote(qryHq, callbackAction) ?? -1;
        }
        #endregion

        #region 查询 K 线数据
        /// <summary>
        /// 查询历史K线
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public int QryKLines(ReqKLinesStruct req, System.Action<RspKLines> callbackAction)
        {
            // Prefers the dedicated history API. The fallback can itself resolve to HisHqApi, and
            // when it is null the result is -1.
            var api = this.HisHqApi ?? GetQuoteApi(BusiType.History);
            if (api != null)
            {
                return api.QryKLines(req, callbackAction);
            }
            return - 1;
        }
        #endregion

        #region 订阅行情

        /// <summary>
        /// A subscribe request is sent on every call, even for a code already subscribed. The count
        /// records each call, and AddReqHQData keeps one replay entry per pair. TryAdd keeps the
        /// exchange of the first subscription when the code is already in the map.
        /// </summary>
        public void ReqSubHq(BusiType key, string exchtype, string code, bool bFast = false)
        {
            if (string.IsNullOrWhiteSpace(exchtype) || string.IsNullOrWhiteSpace(code))
            {
                NLogger.LogSysWarn($"ReqSubHq Param Error, Exchangetype:{exchtype ?? ""}, code:{code ?? ""}","");
                return;
            }

            Counter.Increment(code);

            QuoteApi quoteApi = this.GetQuoteApi(key);
            if (quoteApi == null)
                return;

            this.AddReqHQData(quoteApi, exchtype, code);

            if(bFast)
            {
                FastHQ.TryAdd(code, exchtype);
            }
            else
            {
                SlowHQ.TryAdd(code, exchtype);
            }

            ReqDepthMarketDataField req = new ReqDepthMarketDataField();
            req.ExchangeID = exchtype;
            req.InstrumentID = code;

            var lstreq = new List<ReqDepthMarketDataField>();
            lstreq.Add(req);

            quoteApi?.ReqDepthMarketDataSubscribe(lstreq);
        }

        /// <summary>
        /// 取消订阅N档行情，在线程里面调用
        /// </summary>
        public void ReqCancelHq(BusiType key, string exchtype, string code, bool bFast = false)
        {
            if (string.IsNullOrWhiteSpace(exchtype) || string.IsNullOrWhiteSpace(code))
                return;

            //取消订阅
            bool iscan = Counter.Decrement(code);

            QuoteApi quoteApi = this.GetQuoteApi(key);
            if (quoteApi == null)
                return;

            ReqDepthMarketDataField req = new ReqDepthMarketDataField();
            req.ExchangeID = exchtype;
            req.InstrumentID = code;

            var lstreq = new List<ReqDepthMarketDataField>();

            if (iscan)
                lstreq.Add(req);

            if (lstreq.Count > 0)
            {
                this.RmReqHQData(quoteApi, exchtype, code);
                string tmp;
                if(bFast)
                {
                    FastHQ.TryRemove(code, out tmp);
                }
                else
                {
                    SlowHQ.TryRemove(code, out tmp);
                }

                quoteApi?.ReqDepthMarketDataCancel(lstreq);
            }

        }

        /// <summary>
        /// Unlike the single-code overload, this does not add codes to FastHQ or SlowHQ. Data for
        /// these codes is forwarded only if the code is already in one of the maps.
        /// </summary>
        public void ReqSubHq(BusiType key, List<RspQryHQSnapshot> reqlst)
        {
            if (reqlst == null || reqlst.Count <= 0)
                return;

            QuoteApi quoteApi = this.GetQuoteApi(key);
            if (quoteApi == null)
                return;

            List<ReqDepthMarketDataField> lstreq = new List<ReqDepthMarketDataField>();
            foreach (RspQryHQSnapshot rsp in reqlst)
            {
                var reqfld = new ReqDepthMarketDataField();
                reqfld.ExchangeID = rsp.ExchangeType;
                reqfld.InstrumentID = rsp.Code;

                Counter.Increment(reqfld.InstrumentID);
                lstreq.Add(reqfld);
                AddReqHQData(quoteApi, rsp.ExchangeType, rsp.Code);
            }

             quoteApi?.ReqDepthMarketDataSubscribe(lstreq);
        }

        /// <summary>
        /// Only codes whose count allows cancelling are sent. The cancel call is made even when
        /// that list ends up empty.
        /// </summary>
        public void ReqCancelHq(BusiType key, List<RspQryHQSnapshot> reqlst)
        {
            if (reqlst == null || reqlst.Count <= 0)
                return;

            QuoteApi quoteApi = this.GetQuoteApi(key);
            if (quoteApi == null)
                return;

            List<ReqDepthMarketDataField> lstreq = new List<ReqDepthMarketDataField>();
            foreach (RspQryHQSnapshot rsp in reqlst)
            {
                var reqfld = new ReqDepthMarketDataField();
                reqfld.ExchangeID = rsp.ExchangeType;
                reqfld.InstrumentID = rsp.Code;

                bool iscan = Counter.Decrement(reqfld.InstrumentID);

                if (iscan)
                {
                    lstreq.Add(reqfld);
                    RmReqHQData(quoteApi, rsp.ExchangeType, rsp.Code);
                }
            }
            quoteApi?.ReqDepthMarketDataCancel(lstreq);
        }

        //重新订阅行情
        private void ReSubHQ(QuoteApi quoteApi)
        {
            if (quoteApi == null)
                return;

            List<ReqHQData> lstHQData = null;
            subscribedHQData.TryGetValue(quoteApi, out lstHQData);


            if (lstHQData == null)
                return;

            List<ReqHQData> lstTmp = null;
            // The copy is taken under the list's lock so that concurrent subscribe or cancel calls
            // cannot change it during the loop. Requests then go out one pair at a time.
            lock (lstHQData)
            {
                lstTmp = new List<ReqHQData>(lstHQData);
            }

            foreach (ReqHQData hq in lstTmp)
            {
                List<ReqDepthMarketDataField> lstreq = new List<ReqDepthMarketDataField>();
                var reqfld = new ReqDepthMarketDataField();
                reqfld.ExchangeID = hq.ExchangeID;
                reqfld.InstrumentID = hq.InstrumentID;
                lstreq.Add(reqfld);

                NLogger.LogSysInfo($"重新订阅行情>>类型:{hq.BusiType}, ExchangeType:{hq.ExchangeID}, Code:{hq.InstrumentID}", "HQServiceMgr.ReSubHQ");
                quoteApi?.ReqDepthMarketDataSubscribe(lstreq);
            }
        }


        /// <summary>
        /// Entries are unique per exchange and code, so repeated subscriptions leave a single
        /// replay entry.
        /// </summary>
        private void AddReqHQData(QuoteApi api, string exchangeId, string instrumentId)
        {
            if (api == null)
                return;

            List<ReqHQData> lstData = null;
            if (subscribedHQData.TryGetValue(api, out lstData))
            {
                lock (lstData)
                {
                    ReqHQData rqhq = lstData.FirstOrDefault(p => p.ExchangeID == exchangeId && p.InstrumentID == instrumentId);
                    if (rqhq == null)
                    {
                        lstData.Add(new ReqHQData { ExchangeID = exchangeId, InstrumentID = instrumentId });
                    }
                }
            }
            else
            {
                lstData = new List<ReqHQData>();
                lstData.Add(new ReqHQData { ExchangeID = exchangeId, InstrumentID = instrumentId });
                subscribedHQData.TryAdd(api, lstData);
            }
        }


        /// <summary>
        /// Removes the matching pair if present; an unknown API or pair changes nothing.
        /// </summary>
        private void RmReqHQData(QuoteApi api, string exchangeId, string instrumentId)
        {
            if (api == null)
                return;

            List<ReqHQData> lstData = null;
            if (subscribedHQData.TryGetValue(api, out lstData))
            {
                lock (lstData)
                {
                    var tmp = lstData.FirstOrDefault(p => p.ExchangeID == exchangeId && p.InstrumentID == instrumentId);
                    if (tmp != null)
                    {
                        lstData.Remove(tmp);
                    }
                }
            }
        }


        #endregion
    }

    public class ReqHQData
    {
        public BusiType BusiType { get; set; }

        public string ExchangeID { get; set; }

        public string InstrumentID { get; set; }
    }

}
