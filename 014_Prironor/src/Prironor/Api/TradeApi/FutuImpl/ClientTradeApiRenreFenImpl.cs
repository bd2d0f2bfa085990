/*
 * Bridges the program's ClientTradeApi contract to a native trader API wrapper
 * (CCLRHSInsTraderApi) and its callback object _Spi. The constructor wires _Spi's push events to
 * handler fields that the Subscribe methods replace. It also holds back exchange status pushes
 * until the first status query ends, then flushes them. Init picks an adapter library by system
 * type, builds its login configuration, registers the front and starts the native API. Connected
 * and Disconnected maintain IsConnected and Status and signal WaitEvent, which ReqAuthenticate and
 * ReqLogin wait on. Most request methods take an id from dc, register the caller's callback under
 * it, fill a native request struct and send it, reporting a synchronous send failure through that
 * same callback.
 */
#region Using Directives

using CLRHSInsTraderApi;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Extend;
using Prironor.Api.TradeApi.Message;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Collections.Generic;
#endregion

namespace Prironor.Api.TradeApi.FutuImpl
{
    /// <summary>
    /// 交易TradeApiImpl
    /// </summary>
    public class ClientTradeApiRenreFenImpl : ClientTradeApi
    {
        //交易接口
        private CCLRHSInsTraderApi TradeApi = null;
        /// <summary>
        /// Supplies request ids and stores pending callbacks under the string form of each id. The
        /// same instance is given to _Spi in the constructor, so the caller's callback, registered
        /// here before a request is sent, is kept in the container the callback object holds.
        /// </summary>
        private DelegateContainer dc = new DelegateContainer();
        /// <summary>
        /// Signalled by Connected so that ReqAuthenticate and ReqLogin, running on pool threads,
        /// can go on once the front is up. As an AutoResetEvent, one Set releases one waiter. A Set
        /// with nobody waiting stays pending and lets the next WaitOne return at once.
        /// </summary>
        private AutoResetEvent WaitEvent;
        /// <summary>
        /// True from a Connected callback until the next Disconnected callback or Release.
        /// Connected sets it before signalling WaitEvent, so a thread woken by the signal reads
        /// true.
        /// </summary>
        internal bool IsConnected = false;
        private ServerConfig _Config;
        private RenreFenTraderSpi_Impl _Spi;
        /// <summary>
        /// Per-account, per-day folder computed once in the constructor, created if missing in Init
        /// and handed to the native API constructor as its path.
        /// </summary>
        private string appRoamingPath;
        /// <summary>
        /// Code from the last Disconnected callback, starting at 0. ReqAuthenticate and ReqLogin
        /// use its sign to choose their connection-failure text.
        /// </summary>
        private int ErrorNo;
        /// <summary>
        /// Native error text for ErrorNo. A disconnect with code 0 leaves the previous text in
        /// place.
        /// </summary>
        private string ErrorInfo;
        /// <summary>
        /// Last snapshot built by Connected or Disconnected, returned by GetStatus. It is null
        /// until the first of those callbacks arrives.
        /// </summary>
        private ConnectStatus Status;
        /// <summary>
        /// Exchange status pushes that arrive before the current connection's first status query
        /// ends, keyed by Code. Access is serialized by locking this dictionary object itself, and
        /// the end-of-query handler empties it after flushing.
        /// </summary>
        private ConcurrentDictionary<string, Prironor.DataModel.Rsponse.RspExchangeStatus> exchStatusCache;
        /// <summary>
        /// False after construction and after each Connected until ExchStatusQryEndEvent fires.
        /// While false, status pushes are cached; once true, they go straight to ExchStatusRtn.
        /// </summary>
        private bool exchStatusInited;
        /// <summary>
        /// Raised by ReqExchangeStatusQry before sending and lowered by the end-of-query handler,
        /// or when the send finds no TradeApi.
        /// </summary>
        private bool exchStatusQrying;
        private Action<PushErrOrderActionRtn> ErrOrderActionRtn;
        /// <summary>
        /// Push handlers stored by Subscribe, SubscribeEx, SubscribeRisk, SubscribeFundTransfer and
        /// SubscribeOpt. A later call replaces a handler rather than adding to it. While a handler
        /// is null, the matching push from _Spi is dropped by the ?.Invoke in the constructor's
        /// lambdas.
        /// </summary>
        private Action<PushOrderRtn> OrderRtn;
        private Action<PushTradeRtn> TradeRtn;
        private Action<Prironor.DataModel.Rsponse.RspExchangeStatus> ExchStatusRtn;
        private Action<RspExpireSerialQry> ExpireSerialRtn;
        private Action<RspCombActionField> CombActionFieldRtn;
        private Action<RspQryLockField> LockFieldRtn;
        private Action<RspOptOffsetSerialQry> OPtOffsetRtn;
        private Action<PushQuoteField> QryQuoteRtn;
        private Action<PushRiskRtn> RiskRtn;
        private Action<PushFundTransfer> FundTransferRtn;
        private Action<RspClientNotice> ClientNoticeRtn;

        /// <summary>
        /// Stores the user and config, computes the working folder, creates _Spi with the shared
        /// dc, and wires every _Spi event. WaitEvent is created last, unsignalled.
        /// </summary>
        public ClientTradeApiRenreFenImpl(UserBase user, ServerConfig config)
            : base()
        {
            User = user;
            exchStatusCache = new ConcurrentDictionary<string, Prironor.DataModel.Rsponse.RspExchangeStatus>();
            // The process's current directory, not the executable's folder, names the subfolder.
            // Its last path segment becomes sysName.
            string appPath = Environment.CurrentDirectory;

            // With no backslash in the path, LastIndexOf returns -1 and Substring(0) keeps the
            // whole string as sysName. For example, a current directory ending in \Apps\Terminal
            // gives sysName "Terminal".
            int tempIndex = appPath.LastIndexOf('\\');

            string sysName = appPath.Substring(tempIndex + 1);

            // Account A1 and sysName Terminal give
            // <ApplicationData>\MT\Terminal\Log\A1\Trader-yyyyMMdd\, with the construction day
            // filled in. Because the date is taken here, one instance keeps the same folder
            // however long it lives.
            appRoamingPath = string.Format(@"{0}\MT\{1}\Log\{2}\Trader-{3}\",
                                                 Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                                 sysName,
                                                 user.AccountID, DateTime.Now.ToString("yyyyMMdd"));

            _Config = config;
            // _Spi receives dc, so responses it handles can reach the callbacks the request
            // methods register in that container.
            _Spi = new RenreFenTraderSpi_Impl(dc, User, _Config);

            // Connection callbacks go to the private Connected and Disconnected methods, which
            // update IsConnected, Status and WaitEvent before raising the public events.
            _Spi.OnTradeFrontConnected += Connected;
            _Spi.OnTradeFrontDisconnected += Disconnected;
            // Each forwarding lambda reads its handler field at push time, not at wiring time.
            // Subscribe calls made after construction, and later replacements, therefore take
            // effect from the next push.
            _Spi.OrderRtn += (order) =>
            {
                this.OrderRtn?.Invoke(order);
            };
            _Spi.TradeRtn += (trade) =>
            {
                this.TradeRtn?.Invoke(trade);
            };
            // Before the first status query of the current connection completes, pushes are merged
            // into exchStatusCache instead of being forwarded. The subscriber then receives one
            // consolidated batch, followed by live updates.
            _Spi.ExchStatusRtn += (exchStatus) =>
            { 

                bool inited;
                // The lock orders this handler against the flush in ExchStatusQryEndEvent. A push
                // that arrives during a flush waits, then sees exchStatusInited true and is
                // forwarded after every cached entry.
                lock (exchStatusCache)
                {
                    inited = this.exchStatusInited;
                    if (inited)
                    {
                        // Once initialised, the push is forwarded while the lock is still held.
                        // The subscriber's handler runs inside it, and a concurrent flush or push
                        // waits for it to finish.
                        this.ExchStatusRtn?.Invoke(exchStatus);
                        return;
                    }

                    Prironor.DataModel.Rsponse.RspExchangeStatus exchangeStatus;
                    // A repeated Code overwrites the cached object's fields in place rather than
                    // adding an entry. For example, two pushes for one code, the first with status
                    // A and the second with B, leave one entry carrying B, which is flushed once.
                    if (exchStatusCache.TryGetValue(exchStatus.Code, out exchangeStatus))
                    {
                        exchangeStatus.ExchangeType = exchStatus.ExchangeType;
                        exchangeStatus.Code = exchStatus.Code;
                        exchangeStatus.CodeType = exchStatus.CodeType;
                        exchangeStatus.ProductType = exchStatus.ProductType;
                        exchangeStatus.ExchStatus = exchStatus.ExchStatus;
                        exchangeStatus.EnTradeFlag = exchStatus.EnTradeFlag;
                        return;
                    }

                    // The first push for a Code is stored as the pushed object itself. Later
                    // pushes for that Code mutate this same instance.
                    exchStatusCache.TryAdd(exchStatus.Code, exchStatus);
                }
            };
            _Spi.ExerciseRtn += (ex) =>
            {
                this.ExpireSerialRtn?.Invoke(ex);
            };
            _Spi.LockRtn += (lrtn) =>
            {
                this.LockFieldRtn?.Invoke(lrtn);
            };
            _Spi.CombRtn += (cb) =>
            {
                this.CombActionFieldRtn?.Invoke(cb);
            };
            _Spi.OPtOffsetRtn += (opt) =>
            {
                this.OPtOffsetRtn?.Invoke(opt);
            };
            _Spi.QryQuoteRtn += (quote) =>
            {
                this.QryQuoteRtn?.Invoke(quote);
            };
            _Spi.RiskRtn += (risk) =>
            {
                this.RiskRtn?.Invoke(risk);
            };
            _Spi.FundTransferRtn += (fundTransfer) =>
            {
                this.FundTransferRtn?.Invoke(fundTransfer);
            };
            _Spi.ClientNoticeRtn += (notick) =>
            {
                this.ClientNoticeRtn?.Invoke(notick);
            };
            // When the status query ends, every cached entry goes to ExchStatusRtn in the
            // dictionary's enumeration order, which need not match arrival order. The cache is
            // then cleared and exchStatusInited set, so later pushes skip the cache until the next
            // Connected resets the flag.
            _Spi.ExchStatusQryEndEvent += () =>
            {
                lock (exchStatusCache)
                {
                    foreach (var item in exchStatusCache)
                    {
                        this.ExchStatusRtn?.Invoke(item.Value);
                    }
                    exchStatusCache.Clear();
                    exchStatusInited = true;
                    exchStatusQrying = false;
                }
            };

            WaitEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// Creates a fresh native API for the configured system type and returns the native Init
        /// result. It returns -1 only if no instance exists after construction. sPincode, when not
        /// null, overrides the configured SksPin for the system types that send a GM config struct.
        /// </summary>
        public override int Init(string sPincode, bool IsGmInit)
        {
            // A previous native instance is released first, so calling Init again replaces the
            // instance rather than adding a second one bound to the same _Spi.
            if (TradeApi != null)
            {
                TradeApi.ReleaseApi();
                TradeApi = null;
            }

            string apiName = "";

            // Stays an empty array for system types that build no config struct. Pinning an empty
            // array in the fixed block below yields a null pointer, which is what those adapters
            // receive.
            byte[] m_pstruConfig = new byte[0];

            if (_Config.SysType == SystemType.SKS)
            {
                apiName = "adpt_HSFutuTraderApi";

                // The PIN falls back from the sPincode argument, to the config's SksPin, to "".
                // The same struct is built for SKS_OPTION, for INS/INS_CTP_API and for the INSU
                // types; only the adapter name differs.
                CSHSInsGMConfigField struConfig = new CSHSInsGMConfigField
                {
                    SksServer = _Config.GetParams("SksServer") ?? "",
                    SksUser = User.AccountID,
                    SksPassword = User.Password.Decrypt(),
                    SksPin = (sPincode ?? _Config.GetParams("SksPin")) ?? ""
                };

                m_pstruConfig = struConfig.StructToBytes();
            }
            else if (_Config.SysType == SystemType.SKS_OPTION)
            {
                apiName = "adpt_HSOptTraderApi";

                CSHSInsGMConfigField m_struConfigOpt = new CSHSInsGMConfigField
                {
                    SksServer = _Config.GetParams("SksServer") ?? "",
                    SksUser = User.AccountID,
                    SksPassword = User.Password.Decrypt(),
                    SksPin = (sPincode ?? _Config.GetParams("SksPin")) ?? ""
                };

                m_pstruConfig = m_struConfigOpt.StructToBytes();
            }
            else if (_Config.SysType == SystemType.CTP_10_API)
            {
                apiName = "adpt_CTPTradeApi";
            }
            else if (_Config.SysType == SystemType.CTP_MINI)
            {
                apiName = "adpt_CTP2miniTradeApi";
            }
            else if (_Config.SysType == SystemType.INS || _Config.SysType == SystemType.INS_CTP_API)
            {
                apiName = "adpt_HSTradeApi";

                CSHSInsGMConfigField m_struConfig_INS = new CSHSInsGMConfigField()
                {
                    SksServer = _Config.GetParams("SksServer") ?? "",
                    SksUser = User.AccountID,
                    SksPassword = User.Password.Decrypt(),
                    SksPin = (sPincode ?? _Config.GetParams("SksPin")) ?? ""
                };

                m_pstruConfig = m_struConfig_INS.StructToBytes();
            }
            else if (_Config.SysType == SystemType.INS_WTTRADE)
            {
                apiName = "adpt_HSSecuTradeApi";
            }
            else if (_Config.SysType == SystemType.KCBP_OPTN)
            {
                apiName = "adpt_KCBPOptTraderApi";
            }
            else if (_Config.SysType == SystemType.INSU_API || _Config.SysType == SystemType.INSU_API_FUTURE || _Config.SysType == SystemType.INSU_API_OPTION)
            {
                apiName = "adpt_HSUApiTraderApi";

                CSHSInsGMConfigField m_struConfig_INSU = new CSHSInsGMConfigField()
                {
                    SksServer = _Config.GetParams("SksServer") ?? "",
                    SksUser = User.AccountID,
                    SksPassword = User.Password.Decrypt(),
                    SksPin = (sPincode ?? _Config.GetParams("SksPin")) ?? ""
                };

                m_pstruConfig = m_struConfig_INSU.StructToBytes();
            }
            else if (_Config.SysType == SystemType.INSFTDC || _Config.SysType == SystemType.OPTIONSFTDC)
            {
                apiName = "adpt_HSuft4tradeApi";

                // The UFT4 adapters take operator credentials together with the config's AppID and
                // AuthCode, an optional ExchangeID parameter and the user's SessionID, instead of
                // the SKS fields.
                CSHSInsUFT4ConfigField struConfig_4Tradle = new CSHSInsUFT4ConfigField()
                {
                    OperatorID = User.AccountID,
                    Password = User.Password.Decrypt(),
                    AppID = _Config.AppID,
                    AuthCode = _Config.AuthCode,
                    ExchangeID = _Config.GetParams("ExchangeID") ?? "",
                    SessionID = User.SessionID
                };

                m_pstruConfig = struConfig_4Tradle.StructToBytes();
            }
            else if (_Config.SysType == SystemType.KSGOLD)
            {
                apiName = "adpt_KSGTradeApi";
            }
            else if (_Config.SysType == SystemType.RH)
            {
                apiName = "adpt_RHTradeApi";
            }
            else if (_Config.SysType == SystemType.JEES4)
            {
                apiName = "adpt_JeesTradeApi";
            }

            // CreateDirectory also creates any missing parent folders. The Exists check leaves an
            // existing folder as it is.
            if (!System.IO.Directory.Exists(appRoamingPath))
            {
                System.IO.Directory.CreateDirectory(appRoamingPath);
            }

            // The adapter name chosen above and the per-day folder are the only inputs to the
            // native instance's constructor.
            TradeApi = new CCLRHSInsTraderApi(apiName, appRoamingPath);

            if (TradeApi != null)
            {
                // _Spi is registered before the front is registered and before Init, so callbacks
                // raised by Init, including the connection callback, reach it.
                TradeApi.RegisterSpi((CCLRHSInsTraderSpi)_Spi);

                string strRegFrontFens = _Config.IP;

                // In FENS mode, the configured IP is registered as a FENS server together with the
                // account ID. Otherwise it is registered directly as a front address.
                if (_Config.RegisterType == RegisterType.FENS)
                {
                    TradeApi.RegisterFensServer(_Config.IP, User.AccountID);
                }
                else
                {
                    if (_Config.SysType == SystemType.INS || _Config.SysType == SystemType.INS_CTP_API
                        || _Config.SysType == SystemType.INS_WTTRADE)
                    {
                        if (strRegFrontFens.IndexOf("://") < 0)
                        {
                            strRegFrontFens = @"tcp://" + _Config.IP;
                        }
                    }
                    TradeApi.RegisterFront(strRegFrontFens);
                }

                // Settings shared by all system types. Each value that is missing in ServerConfig
                // is sent as an empty string rather than null.
                var ConfigInfo = new CSHSInsConfigField();

                // 配置文件路径
                ConfigInfo.ConfigPath = _Config.ConfigPath ?? "";

                // OEM授权相关文件
                ConfigInfo.LicenseFile = _Config.LicenseFile ?? "";
                ConfigInfo.LicenseNo = _Config.LicenseNo ?? "";

                // 国密相关配置
                ConfigInfo.SafeLevel = _Config.GetParams("SafeLevel") ?? "";
                ConfigInfo.CommPwd = _Config.GetParams("CommPwd") ?? "";
                ConfigInfo.SslVersion = _Config.GetParams("SslVersion") ?? "";
                ConfigInfo.CertFile = _Config.GetParams("CertFile") ?? "";
                ConfigInfo.CertPwd = _Config.GetParams("CertPwd") ?? "";

                unsafe
                {
                    // The byte array is pinned only for the duration of the native Init call, so
                    // the pointer is valid only within that call.
                    fixed (byte* pstruConfig = m_pstruConfig)
                    {
                        return TradeApi.Init(ConfigInfo, pstruConfig);
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Releases the native instance if there is one and clears IsConnected, returning 0 every
        /// time, so repeated calls are harmless. Neither OnDisconnected nor Status changes here.
        /// Init must run again before any request that dereferences TradeApi.
        /// </summary>
        public override int Release()
        {
            if (TradeApi != null)
            {
                TradeApi.ReleaseApi();
                TradeApi = null;
            }
            IsConnected = false;
            return 0;
        }

        /// <summary>
        /// Reports only the transport state kept by the connection callbacks and Release, not
        /// whether authentication or login succeeded.
        /// </summary>
        public override ApiStatus GetConnectStatus()
        {
            if (IsConnected)
            {
                return ApiStatus.Connected;
            }
            return ApiStatus.Disconnected;
        }

        /// <summary>
        /// Returns the snapshot from the most recent connection callback. This is null before any
        /// has arrived, and Release does not change it.
        /// </summary>
        public override ConnectStatus GetStatus()
        {
            return Status;
        }

        /// <summary>
        /// 交易连接成功，登录前调用
        /// </summary>
        public override event Action<ConnectStatus> OnConnected;

        /// <summary>
        /// 交易连接断开
        /// </summary>
        public override event Action<ConnectStatus> OnDisconnected;

        /// <summary>
        /// Runs on the connection callback from _Spi. The order of steps matters to waiters and to
        /// status buffering.
        /// </summary>
        private void Connected()
        {
            // Clearing the flag first makes status pushes after a reconnection buffer again until
            // the next status query ends.
            this.exchStatusInited = false;
            NLogger.LogSysInfo(string.Format("[{0}] TradeConnected", User.AccountID), "TradeApi");
            // IsConnected is set before WaitEvent.Set, so a ReqAuthenticate or ReqLogin thread
            // released by the signal passes its second IsConnected check.
            IsConnected = true;
            WaitEvent.Set();

            Status = new ConnectStatus()
            {
                api = this,
                User = User,
                ApiStatus = ApiStatus.Connected,
                SysEffect = Prironor.DataModel.Common.ConstDefine.SystemEffect.Trade
            };
            // The Status snapshot is built before the event is raised, so a subscriber calling
            // GetStatus inside its handler sees the connected state.
            OnConnected?.Invoke(Status);
        }

        /// <summary>
        /// 断开连接回调
        /// </summary>
        /// <param name="err"></param>
        private void Disconnected(int err)
        {
            // Keeps the code for later failure responses. A code of 0 leaves ErrorInfo with its
            // earlier text, a nonzero code takes the native message, and -78 is replaced with the
            // localized resource text under "strGmHint".
            ErrorNo = err;

            if (err != 0)
            {
                ErrorInfo = TradeApi?.GetApiErrorMsg(err);
            }
            if (-78 == err)
            {
                ErrorInfo = ResourceUtility.LoadString("strGmHint");
            }

            // With err -3 and native text "x", for instance, the logged and published message is
            // "TradeDisconnected,-3:x".
            var message = $"TradeDisconnected,{ErrorNo}:{ErrorInfo}";
            NLogger.LogSysInfo(message, "TradeApi");
            // WaitEvent is not signalled here, so a pending ReqAuthenticate or ReqLogin keeps
            // waiting until its 5000 ms timeout and then reports the stored error.
            IsConnected = false;
            Status = new ConnectStatus()
            {
                api = this,
                User = User,
                ApiStatus = ApiStatus.Disconnected,
                SysEffect = Prironor.DataModel.Common.ConstDefine.SystemEffect.Trade,
                ErrorNo = err,
                Message = message
            };
            OnDisconnected?.Invoke(Status);
        }

        /// <summary>
        /// Sends nothing. If TradeApi exists, it builds a successful response carrying the native
        /// trading day and invokes the callback synchronously before returning 0. Without TradeApi
        /// it returns -1 and the callback is not invoked.
        /// </summary>
        public override int ReqSysLogin(ReqSysLogin req, Action<RspSysLogin, bool> callback)
        {
            if (TradeApi == null)
                return -1;

            var sysLogin = new RspSysLogin();
            sysLogin.RequestID = req.RequestID;
            sysLogin.ErrorNo = 0;
            sysLogin.ErrorInfo = "";
            // GetTradingDay is read from the native instance created by Init, so the value depends
            // on what that instance has received at this point.
            sysLogin.InitDate = TradeApi.GetTradingDay();

            callback(sysLogin, true);
            return 0;
        }

        /// <summary>
        /// 系统认证
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqAuthenticate(ReqAuthenticateField req, Action<RspAuthenticateField, bool> callback)
        {
            // Runs on a pool thread and always returns 0 straight away. Every outcome, whether
            // connection failure, send failure or server response, reaches the caller only through
            // the callback.
            Task.Factory.StartNew(() =>
            {
                // Waits at most 5000 ms for Connected. If ReqAuthenticate and ReqLogin wait
                // together, one Set releases only one of them; the other times out, then reads
                // IsConnected true and goes on.
                if (!IsConnected)
                    WaitEvent.WaitOne(5000);

                var rsp = new RspAuthenticateField();
                rsp.RequestID = req.RequestID;
                rsp.AccountID = User.AccountID;
                rsp.AppID = _Config.AppID;
                rsp.AuthCode = _Config.AuthCode;

                // Still disconnected after the wait. The failure is reported with ErrorNo -2 and
                // no request is sent or registered.
                if (!IsConnected)
                {
                    rsp.ErrorNo = -2;
                    // ErrorNo is 0 before any disconnect and after a clean one, so a plain timeout
                    // yields the generic text. A negative stored code is shown as "code,text", for
                    // example "-3,x".
                    if (ErrorNo >= 0)
                    {
                        rsp.ErrorInfo = "连接失败!";
                    }
                    else
                    {
                        rsp.ErrorInfo = $"{ErrorNo},{ErrorInfo}";
                    }

                    callback?.Invoke(rsp, true);
                    return;
                }

                // The callback is registered only after the connection check, so the disconnected
                // path leaves nothing in dc.
                var nRequestID = dc.GetDlgID();
                dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

                CSHSInsReqAuthenticateField m_struReqAuthenticateField = new CSHSInsReqAuthenticateField();
                m_struReqAuthenticateField.BrokerID = _Config.BrokerID;
                m_struReqAuthenticateField.OperatorID = User.AccountID;
                m_struReqAuthenticateField.Password = User.Password.Decrypt();
                m_struReqAuthenticateField.AppID = _Config.AppID;
                m_struReqAuthenticateField.AuthCode = _Config.AuthCode;
                m_struReqAuthenticateField.UserApplicationInfo = req.ApplicationInfo;

                // A null result means TradeApi was released after the connection check. That case
                // is only logged, and the callback is never invoked.
                int? tt = TradeApi?.ReqAuthenticate(m_struReqAuthenticateField, nRequestID);
                if (tt == null)
                {
                    NLogger.LogSysDebug("TradeApi == null", "");
                    return;
                }
                // A nonzero result is a synchronous send failure. The callback gets the code and
                // the localized failure prefix followed by the native message.
                if (tt != 0)
                {
                    rsp.ErrorNo = tt.Value;
                    rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + (TradeApi?.GetApiErrorMsg(tt.Value));
                    callback?.Invoke(rsp, true);
                }
            });
            return 0;
        }

        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqLogin(ReqLoginField req, Action<RspLogin, bool> callback)
        {
            // Follows ReqAuthenticate: pool thread, 5000 ms wait for Connected, immediate return
            // of 0, and every result through the callback. It sends the operator login with the
            // user's broker and credentials.
            Task.Factory.StartNew(() =>
            {
                if (!IsConnected)
                    WaitEvent.WaitOne(5000);

                var rsp = new RspLogin();
                rsp.RequestID = req.RequestID;
                rsp.FundAccount = User.AccountID;

                if (!IsConnected)
                {
                    rsp.RequestID = req.RequestID;
                    rsp.ErrorNo = -2;
                    if (ErrorNo >= 0)
                    {
                        rsp.ErrorInfo = "连接失败!";
                    }
                    else
                    {
                        rsp.ErrorInfo = string.Format("{0},{1}", ErrorNo, ErrorInfo);
                    }

                    callback?.Invoke(rsp, true);
                    return;
                }

                var nRequestID = dc.GetDlgID();
                dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

                CSHSInsReqOperLoginField m_struReqOperLoginField = new CSHSInsReqOperLoginField();
                m_struReqOperLoginField.BrokerID = User.BrokerID;
                m_struReqOperLoginField.OperatorID = User.AccountID;
                m_struReqOperLoginField.Password = User.Password.Decrypt();
                // The user's entrust-way value is narrowed to sbyte for the native field, while
                // UserApplicationInfo is fixed to "MT". The version comes from the request.
                m_struReqOperLoginField.UserApplicationType = (sbyte)User.OpEntrustWay;
                m_struReqOperLoginField.UserApplicationInfo = "MT";
                m_struReqOperLoginField.UserApplicationVersion = req.AppVersion;

                // If TradeApi disappeared after the connection check, the task ends without a log
                // entry or a callback.
                int? tt = TradeApi?.ReqOperLogin(m_struReqOperLoginField, nRequestID);
                if (tt == null)
                {
                    return;
                }
                if (tt != 0)
                {
                    rsp.RequestID = req.RequestID;
                    rsp.ErrorNo = tt.Value;
                    rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + (TradeApi?.GetApiErrorMsg(tt.Value));
                    callback?.Invoke(rsp, true);
                }
            });
            return 0;
        }

        /// <summary>
        /// Unlike most queries, the callback takes only the response, so failures are reported
        /// without the second bool argument. The request is filtered to the logged-in user's
        /// account.
        /// </summary>
        public override int ReqInvestorInfo(int requestID, Action<RspQryInvestorInfo> callback)
        {
            var nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, requestID));

            var tt = new CSHSInsReqQryInvestorInfoField();
            tt.AccountID = User.AccountID;

            // TradeApi is dereferenced directly, so Init must have run. A send failure is reported
            // through the callback and its code is returned.
            int? nRet = TradeApi.ReqQryInvestorInfo(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryInvestorInfo();
            rsp.RequestID = requestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp);
            }
            return (int)nRet;
        }


        /// <summary>
        /// 退出
        /// </summary>
        /// <returns></returns>
        public override int ReqLogout()
        {
            // Sends with request id 0 and registers no callback. The caller learns the outcome
            // only from the returned native code, or -1 when the result is null.
            var cc = new CSHSInsReqOperLogoutField();

            int? tt = TradeApi.ReqOperLogout(cc, 0);
            if (tt == null)
                return -1;
            if (tt == 0)
                return (int)tt;

            return (int)tt;
        }

        /// <summary>
        /// The callback is registered under a new id before the password update is sent. The
        /// operator and broker come from the request rather than from User, so another account's
        /// password can be changed through this connection.
        /// </summary>
        public override int ClientPwdMod(ReqClientPwdMod req, Action<RspClientPwdMod, bool> callback)
        {
            var nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var m_struReqPasswordUpdateField = new CSHSInsReqOperPasswordUpdateField();
            string realPwd = req.Password.Decrypt();    // 收到的oldpwd是mt层对password加密后的值
            // If decryption yields null, empty or whitespace, the old password is sent exactly as
            // received instead.
            if (!string.IsNullOrWhiteSpace(realPwd))
            {
                m_struReqPasswordUpdateField.Password = realPwd;
            }
            else
            {
                m_struReqPasswordUpdateField.Password = req.Password;
            }

            m_struReqPasswordUpdateField.PasswordType = (sbyte)req.PasswordType;
            string realNewPasswd = req.NewPassword.Decrypt();   // 收到的newpwd是mt层对password加密后的值
            // The same fallback applies to the new password: an empty decryption result sends
            // req.NewPassword unchanged.
            if (!string.IsNullOrWhiteSpace(realNewPasswd))
            {
                m_struReqPasswordUpdateField.NewPassword = realNewPasswd;
            }
            else
            {
                m_struReqPasswordUpdateField.NewPassword = req.NewPassword;
            }
            m_struReqPasswordUpdateField.OperatorID = req.FundAccount;
            m_struReqPasswordUpdateField.BrokerID = req.BrokerID;

            int? tt = TradeApi.ReqOperPasswordUpdate(m_struReqPasswordUpdateField, nRequestID);
            if (tt == null)
                return -1;

            if (tt == 0)
                return (int)tt;

            var rsp = new RspClientPwdMod();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)tt;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)tt);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)tt;
        }

        /// <summary>
        /// Sends an empty account query, so no request field filters it. TradeApi is accessed with
        /// ?., so without an instance the result is null and -1 is returned, even though the
        /// callback was already registered.
        /// </summary>
        public override int QryEnableAccount(ReqQryEnableAccount req, Action<RspQryEnableAccount, bool> callback)
        {
            var nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var qry = new CSHSInsReqQryAccountField();

            int? tt = TradeApi?.ReqQryAccount(qry, nRequestID);
            if (tt == null)
                return -1;

            if (tt == 0)
                return (int)tt;
            var rsp = new RspQryEnableAccount();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)tt;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)tt);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)tt;
        }

        /// <summary>
        /// Maps an order request onto the native order-insert struct. The flow is register
        /// callback, send, then on a nonzero result invoke the callback synchronously and return
        /// the native code.
        /// </summary>
        public override int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqOrderInsertField();
            tt.AccountID = req.FundAccount;
            // A non-empty ArbitCode takes precedence, so spread or arbitrage orders are sent under
            // the combined code and EntrustCode is ignored.
            tt.InstrumentID = string.IsNullOrEmpty(req.ArbitCode) ? req.EntrustCode : req.ArbitCode;

            // Direction, offset and hedge values are cast to sbyte, so their underlying values
            // must fit the native one-byte fields.
            tt.Direction = (sbyte)req.EntrustBs;
            tt.OffsetFlag = (sbyte)req.EntrustKp;
            tt.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            tt.HedgeType = (sbyte)req.Hedge;

            tt.OrderRef = req.EntrustReference;
            tt.OrderPrice = req.EntrustPrice;
            tt.OrderVolume = req.EntrustAmount;
            tt.OrderCommand = (int)req.OrderCommand;
            tt.MinVolume = req.Fex_min_volume;
            tt.SpringPrice = req.SpringPrice;

            // 是否互换 1,SwapOrderFlagYes
            if (req.Weave_type == '6')
            {
                // Any other Weave_type leaves SwapOrderFlag at the struct's default value.
                tt.SwapOrderFlag = (sbyte)'1';
            }
            
            tt.CombPositionID = req.CombPositionID;

            // The callback was registered before this send so that a response arriving quickly
            // already finds it. On a nonzero result the caller gets that code both from the
            // callback and as the return value.
            int? nRet = TradeApi.ReqOrderInsert(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspEntrust();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }


        /// <summary>
        /// 报单撤单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            // Unlike the other requests, the whole withdraw request is stored with the callback
            // instead of just its RequestID.
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req));

            var tt = new CSHSInsReqOrderActionField();
            tt.AccountID = req.FundAccount;
            tt.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            tt.InstrumentID = req.EntrustCode;
            // A null ConfirmId leaves OrderSysID null. The order is then identified by OrderRef
            // and SessionID alone.
            tt.OrderSysID = req.ConfirmId?.ToString();
            tt.OrderRef = req.EntrustReference;
            tt.SessionID = req.SessionNo;
            tt.OrderActionRef = req.WithdrawReference;

            int? nRet = TradeApi.ReqOrderAction(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspWithdraw();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }


        /// <summary>
        /// 执行订单录入
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public override int ReqExecOrderInsert(ReqExecOrderInsert req, Action<RspExerciseOrderInsertField, bool> callback)
        {
            // Maps an exercise application: ApplyFlag becomes the exercise type, FuturesDirection
            // the offset flag and AutoDropFlag the close flag, each narrowed to sbyte.
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            var reqexec = new CSHSInsReqExerciseOrderInsertField();
            reqexec.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            reqexec.InstrumentID = req.Code;
            reqexec.OrderVolume = req.ApplyAmount;
            reqexec.HedgeType = (sbyte)req.HedgeType;
            reqexec.ExerciseType = (sbyte)req.ApplyFlag;
            reqexec.OffsetFlag = (sbyte)req.FuturesDirection;
            reqexec.CloseFlag = (sbyte)req.AutoDropFlag;

            int? nRet = TradeApi.ReqExerciseOrderInsert(reqexec, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspExerciseOrderInsertField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }


        /// <summary>
        /// 执行撤单
        /// </summary>
        /// <param name="req"> </param>
        /// <returns></returns>
        public override int ReqExecOrderAction(ReqExerciseOrderActionField req
            , Action<RspExerciseOrderActionField, bool> callback)
        {
            // Cancels an exercise order, identified by its system ID or by its reference and
            // session. Failures follow the shared pattern of callback plus native code.
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            var reqexec = new CSHSInsReqExerciseOrderActionField();
            reqexec.BrokerOrderID = req.BrokerOrderID;
            reqexec.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            reqexec.ExerciseOrderSysID = req.ExerciseOrderSysID;
            reqexec.ExerciseRef = req.ExerciseReference;
            reqexec.SessionID = req.SessionNo;

            int? nRet = TradeApi.ReqExerciseOrderAction(reqexec, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspExerciseOrderActionField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqLockInsert(ReqLockInsertField req, Action<RspLockInsertField, bool> callback)
        {
            var nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqLockInsertField();
            tt.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            tt.LockType = (sbyte)req.LockType;
            // Convert.ToInt32 throws OverflowException when the volume does not fit in an int. The
            // exception then propagates after the callback has already been registered.
            tt.OrderVolume = Convert.ToInt32(req.OrderVolume);
            tt.UnderlyingInstrID = req.UnderlyingInstrID;

            int? nRet = TradeApi.ReqLockInsert(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspLockInsertField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        /// <summary>
        /// Sends a combination action. Both volume and the direction and hedge flags are converted
        /// as in ReqLockInsert and ReqEntrust, so the same range limits apply.
        /// </summary>
        public override int ReqCombActionInsert(ReqCombActionInsertField req, Action<RspCombActionInsertField, bool> callback)
        {
            var nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqCombActionInsertField();
            tt.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            tt.InstrumentID = req.InstrumentID;
            tt.CombStrategyID = req.CombStrategyID;
            tt.CombPositionID = req.CombPositionID;
            tt.CombDirection = (sbyte)req.CombDirection;
            tt.OrderVolume = Convert.ToInt32(req.OrderVolume);
            tt.HedgeType = (sbyte)req.HedgeType;
            tt.Direction = (sbyte)req.Direction;
            tt.SecondHedgeType = (sbyte)req.SecondHedgeType;

            int? nRet = TradeApi.ReqCombActionInsert(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspCombActionInsertField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqCheckCode(ReqCheckCodeField req, Action<RspCheckCode, bool> callback)
        {
            return -1;
        }

        /// <summary>
        /// The maximum-volume query always uses the logged-in user's account, not one taken from
        /// the request.
        /// </summary>
        public override int ReqCheckAmount(ReqCheckAmountField req, Action<RspCheckAmount, bool> callback)
        {
            var nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            CSHSInsReqQueryMaxOrderVolumeField eti = new CSHSInsReqQueryMaxOrderVolumeField();

            eti.AccountID = User.AccountID;
            eti.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            eti.InstrumentID = req.EntrustCode;
            eti.Direction = (sbyte)req.EntrustBs;
            eti.OffsetFlag = (sbyte)req.EntrustKp;
            eti.HedgeType = (sbyte)req.HedgeType;
            eti.OrderPrice = req.EntrustPrice;
            eti.OrderCommand = (int)req.OrderCommand;
            eti.CombPositionID = req.CombPositionID;

            int? nRet = TradeApi.ReqQueryMaxOrderVolume(eti, nRequestID);
            if (nRet == null)
            {
                return -1;
            }
            if (nRet == 0)
            {
                return (int)nRet;
            }

            var rsp = new RspCheckAmount();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }


        /// <summary>
        /// Queries the volume available for locking on an underlying. Results arrive later through
        /// the callback registered above.
        /// </summary>
        public override int ReqQryLockVolume(ReqQryLockVolumeField req, Action<RspQryLockVolumeField, bool> callback)
        {
            var nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQueryLockVolumeField();
            tt.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            tt.LockType = (sbyte)req.LockType;
            tt.UnderlyingInstrID = req.UnderlyingInstrID;

            int? nRet = TradeApi.ReqQueryLockVolume(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryLockVolumeField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        /// <summary>
        /// Queries the exercisable volume for one instrument on one exchange. Failures are reported
        /// as in the other queries.
        /// </summary>
        public override int ReqQueryExerciseVolume(ReqQueryExerciseVolumeField req, Action<RspQueryExerciseVolumeField, bool> callback)
        {
            var nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQueryExerciseVolumeField();
            tt.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            tt.InstrumentID = req.InstrumentID;

            int? nRet = TradeApi.ReqQueryExerciseVolume(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQueryExerciseVolumeField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        /// <summary>
        /// 持仓查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            // Position query filtered by exchange and instrument code. The exchange type is mapped
            // to the server's identifier by ExchangeIdToServer.
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQryInvestorPositionField();
            tt.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            tt.InstrumentID = req.Code;

            int? nRet = TradeApi.ReqQryInvestorPosition(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryHold();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        /// <summary>
        /// 持仓明细查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // The detail query is sent with an empty struct, so none of req's fields except
            // RequestID affect the result.
            var tt = new CSHSInsReqQryInvestorPositionDetailField();

            int? nRet = TradeApi.ReqQryInvestorPositionDetail(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspFutuQryHoldDetail();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        /// <summary>
        /// 资金查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            // This and the next two QryFund overloads send the same empty trading-account query.
            // They differ only in the response type that the registered callback expects.
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQryTradingAccountField();
            int? nRet = TradeApi.ReqQryTradingAccount(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspFutuQryFund();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int QryFund(ReqQryField req, Action<SpeedRspQryTradingAccountField, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQryTradingAccountField();
            int? nRet = TradeApi.ReqQryTradingAccount(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new SpeedRspQryTradingAccountField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int QryFund(ReqQryField req, Action<RspSecuQryFund, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQryTradingAccountField();
            int? nRet = TradeApi.ReqQryTradingAccount(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspSecuQryFund();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        /// <summary>
        /// 委托查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQryOrderField();
            tt.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            tt.InstrumentID = req.Code;
            // An EntrustNo of 0 is sent as an empty OrderSysID instead of the text "0".
            tt.OrderSysID = req.EntrustNo == 0 ? string.Empty : req.EntrustNo.ToString();
            tt.QueryType = (sbyte)req.QueryType;

            int? nRet = TradeApi.ReqQryOrder(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryOrder();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        /// <summary>
        /// 成交查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Trade query filtered by exchange and instrument. Each failure builds an
            // RspQryBusiness carrying the native code and message.
            var tt = new CSHSInsReqQryTradeField();
            tt.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            tt.InstrumentID = req.Code;

            int? nRet = TradeApi.ReqQryTrade(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryBusiness();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        /// <summary>
        /// 行权查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqQryExercise(ReqExpireSerialQry req, Action<RspExpireSerialQry, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // The exercise query is filtered only by exchange, and its failure response reuses the
            // RspExpireSerialQry type that ExpireSerialRtn pushes.
            var tt = new CSHSInsReqQryExerciseField();
            tt.ExchangeID = req.ExchangeType.ExchangeIdToServer();

            int? nRet = TradeApi.ReqQryExercise(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspExpireSerialQry();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqForQuoteInsert(ReqForQuoteInsert req, Action<RspFutuForQuoteInsert, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            // Both the exchange type and the instrument code are passed through ExchangeIdToServer
            // before the request-for-quote is sent.
            var reqforquote = new CSHSInsReqForQuoteInsertField();
            reqforquote.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            reqforquote.InstrumentID = req.Code.ExchangeIdToServer();

            int? nRet = TradeApi.ReqForQuoteInsert(reqforquote, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspFutuForQuoteInsert();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        /// <summary>
        /// 锁定查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqQryLock(ReqQryLockField req, Action<RspQryLockField, bool> callback)
        {
            // Lock query filtered by exchange, lock order ID and underlying. The callback is
            // registered before the send, as in the other queries.
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQryLockField();
            tt.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            tt.LockOrderSysID = req.LockOrderSysID;
            tt.UnderlyingInstrID = req.UnderlyingInstrID;

            int? nRet = TradeApi.ReqQryLock(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryLockField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqCombActionInstrument(ReqCombActionInstrumentField req, Action<RspQryCombActionInstrumentField, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Combination-instrument query for a given account, instrument and exchange.
            var tt = new CSHSInsReqQryCombActionInstrumentField();
            tt.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            tt.InstrumentID = req.InstrumentID;
            tt.AccountID = req.AccountID;
            int? nRet = TradeApi.ReqQryCombActionInstrument(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            // An accepted request returns 0. A failed send returns -1 rather than the native code,
            // and the callback carries the failure details.
            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryCombActionInstrumentField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return -1;
        }

        /// <summary>
        /// 组合操作查询
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public override int ReqQryCombAction(ReqQryCombActionField req, Action<RspQryCombActionField, bool> callback)
        {
            // Combination-action query filtered by exchange, instrument and combination order ID.
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQryCombActionField();
            tt.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            tt.InstrumentID = req.InstrumentID;
            tt.CombOrderSysID = req.CombOrderSysID;

            int? nRet = TradeApi.ReqQryCombAction(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryCombActionField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqQryPositionCombineDetail(ReqQryPositionCombineDetailField req, Action<RspQryPositionCombineDetailField, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Combined-position detail is requested with an empty struct, so only req.RequestID is
            // used from the request.
            var tt = new CSHSInsReqQryCombActionPositionField();

            int? nRet = TradeApi.ReqQryCombActionPosition(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryPositionCombineDetailField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqQryCoveredShort(ReqQryCoveredShortField req, Action<RspQryCoveredShortField, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Covered-short query filtered only by exchange.
            var tt = new CSHSInsReqQryCoveredShortField();
            tt.ExchangeID = req.ExchangeID.ExchangeIdToServer();

            int? nRet = TradeApi.ReqQryCoveredShort(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryCoveredShortField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqQryExerciseAssign(ReqQryExerciseAssignField req, Action<RspQryExerciseAssignField, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Exercise-assignment query. PositionType is narrowed to sbyte for the native field.
            var tt = new CSHSInsReqQryExerciseAssignField();
            tt.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            tt.InstrumentID = req.InstrumentID;
            tt.PositionType = (sbyte)req.PositionType;

            int? nRet = TradeApi.ReqQryExerciseAssign(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryExerciseAssignField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqBankTransfer(ReqBankTransfer req, Action<RspBankTransfer, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Bank-to-account transfer. Passwords and amount are copied as given, and the
            // direction is narrowed to sbyte.
            var tt = new CSHSInsReqTransferField();
            tt.AccountID = req.FundAccount;
            tt.BankID = req.BankNo;
            tt.TransferType = (sbyte)req.TransferDirection;
            tt.OccurBalance = req.OccurBalance;
            tt.FundPassword = req.FundPassword;
            tt.BankPassword = req.BankPassword;
            // Only the first character of MoneyType is sent, so "0" becomes 48. An empty MoneyType
            // throws IndexOutOfRangeException after the callback is registered.
            tt.CurrencyID = (sbyte)req.MoneyType[0];

            int? nRet = TradeApi.ReqTransfer(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspBankTransfer();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }


        public override int ReqBanktransferQry(ReqBanktransferQry req, Action<RspBanktransferQry, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Transfer history query by bank and serial number. A failure builds an
            // RspBanktransferQry carrying the native code.
            var tt = new CSHSInsReqQryTransferField();
            tt.BankID = req.BankNo;
            tt.TransferSerialID = req.EntrustNo;

            int? nRet = TradeApi.ReqQryTransfer(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspBanktransferQry();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqAmtQry(ReqamtQry req, Action<RspamtQry, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Bank balance query. It needs both the bank password and the fund password from the
            // request.
            var tt = new CSHSInsReqQueryBankBalanceField();
            tt.BankID = req.BankNo;
            tt.BankPassword = req.BankPassword;
            tt.FundPassword = req.FundPassword;

            int? nRet = TradeApi.ReqQueryBankBalance(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspamtQry();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }


        public override int ReqClientBankAccountQry(ReqClientBankacctQry req, Action<RspClientBankacctQry, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Queries the client's bank accounts for one bank ID.
            var tt = new CSHSInsReqQueryBankAccountField();
            tt.BankID = req.BankNo;

            int? nRet = TradeApi.ReqQueryBankAccount(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspClientBankacctQry();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }


        public override int ReqJourQry(ReqjourQry req, Action<RspjourQry, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Fund-flow query sent with an empty struct, so no request field filters it.
            var tt = new CSHSInsReqQryFundFlowField();

            int? nRet = TradeApi.ReqQryFundFlow(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspjourQry();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }

            return (int)nRet;
        }

        public override int ReqBillInfoQry(ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQryBillContentField();
            tt.BeginDate = req.BeginDate;
            tt.EndDate = req.EndDate;
            // As in ReqBankTransfer, only MoneyType's first character is sent, and TotalType is
            // narrowed to sbyte as the bill type.
            tt.CurrencyID = (sbyte)req.MoneyType[0];
            tt.BillType = (sbyte)req.TotalType;

            int? nRet = TradeApi.ReqQryBillContent(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspBillInfoQry();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqBillInfoConfirm(ReqBillInfoConfirm req, Action<RspBillInfoConfirm, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Bill confirmation is sent with an empty struct, so req contributes only its
            // RequestID.
            var tt = new CSHSInsReqBillConfirmField();

            int? nRet = TradeApi.ReqBillConfirm(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspBillInfoConfirm();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        /// <summary>
        /// 品种代码查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Instrument information query. The registered callback expects RspQryHQSnapshot, the
            // same type the quote queries use.
            var tt = new CSHSInsReqQryInstrumentField();
            tt.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            tt.InstrumentID = req.Code;

            int? nRet = TradeApi.ReqQryInstrument(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryHQSnapshot();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        /// <summary>
        /// 组合合约行情查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryCombineCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Depth market data query, identical to QryCodeQuote except for the failure text.
            var tt = new CSHSInsReqQryDepthMarketDataField();
            tt.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            tt.InstrumentID = req.Code;

            int? nRet = TradeApi.ReqQryDepthMarketData(tt, nRequestID);

            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryHQSnapshot();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            // The failure text names the instrument followed by a fixed phrase and the native
            // message, instead of the shared resource prefix.
            rsp.ErrorInfo = tt.InstrumentID + " 行情查询请求失败，原因：" + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }


        public override int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Depth market data query for one instrument. Failures use the shared localized
            // prefix.
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQryDepthMarketDataField();
            tt.ExchangeID = req.ExchangeType.ExchangeIdToServer();
            tt.InstrumentID = req.Code;

            int? nRet = TradeApi.ReqQryDepthMarketData(tt, nRequestID);

            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryHQSnapshot();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqFundTrans(ReqFundTransField req, Action<RspFundTransField, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqFundTransField();
            tt.TransDirection = (sbyte)req.TransDirection;
            // The currency is fixed to the character '0', which is sent as 48, whatever the
            // request holds.
            tt.CurrencyID = (sbyte)Convert.ToChar("0");
            tt.OccurBalance = req.OccurBalance;
            int? nRet = TradeApi.ReqFundTrans(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspFundTransField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqQryCombVolume(ReqQryCombVolumeField req, Action<RspQryCombVolumeField, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            // Combination volume query filtered by exchange, instrument, strategy, position ID and
            // direction.
            var tt = new CSHSInsReqQryCombVolumeField();
            tt.ExchangeID = req.ExchangeID.ExchangeIdToServer();
            tt.InstrumentID = req.InstrumentID;
            tt.CombStrategyID = req.CombStrategyID;
            tt.CombPositionID = req.CombPositionID;
            tt.CombDirection = (sbyte)req.CombDirection;

            int? nRet = TradeApi.ReqQryCombVolume(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryCombVolumeField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqExchangeQry(ReqExchangeQry req, Action<RspFutuExchangeQry, bool> callback)
        {
            return -1;
        }

        public override int ReqExchangeStatusQry(ReqExchangeStatusQry req, Action<RspFutuExchangeStatusQry, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            var tt = new CSHSInsReqQryInstrumentStatusField();

            tt.ExchangeID = req.ExchangeType.ExchangeIdToServer();

            // The flag is raised before sending. It is lowered only by ExchStatusQryEndEvent or,
            // here, when there is no TradeApi. Status pushes are cached or forwarded according to
            // exchStatusInited, not this flag.
            exchStatusQrying = true;
            int? nRet = TradeApi.ReqQryInstrumentStatus(tt, nRequestID);
            if (nRet == null)
            {
                exchStatusQrying = false;
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspFutuExchangeStatusQry();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }


        public override int ReqExchangeTimeQry(ReqExchangeTimeQry req, Action<RspFutuExchangeTimeQry, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            // Exchange time query sent with an empty struct.
            var tt = new CSHSInsReqQryExchangeTimeField();

            int? nRet = TradeApi.ReqQryExchangeTime(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspFutuExchangeTimeQry();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int QryHisOrder(ReqHisOrderField req, Action<RspHisOrder, bool> callback)
        {
            var nRequestID = dc.GetDlgID();
            // This request type spells its id RequestId. Its value is both stored with the
            // callback and echoed in the failure response.
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestId));
            var cc = new CSHSInsReqQryHisOrderField();
            cc.BeginDate = req.BeginDate;
            cc.EndDate = req.EndDate;

            int? nRet = TradeApi?.ReqQryHisOrder(cc, nRequestID);
            if (nRet == null)
            {
                return -1;
            }
            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspHisOrder();
            rsp.RequestID = req.RequestId;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int QryHisTrade(ReqHisTradeField req, Action<RspHisTrade, bool> callback)
        {
            var nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            // History trade query over the request's date range. TradeApi is accessed with ?., so
            // a missing instance returns -1.
            var cc = new CSHSInsReqQryHisTradeField();
            cc.BeginDate = req.BeginDate;
            cc.EndDate = req.EndDate;
            int? nRet = TradeApi?.ReqQryHisTrade(cc, nRequestID);
            if (nRet == null)
            {
                return -1;
            }
            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspHisTrade();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int QryHisTransfer(ReqHisTransferQry req, Action<RspHisTransfer, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            var tt = new CSHSInsReqQryHisTransferField();
            // The transfer history request names its range start StartDate, and that value is
            // mapped to the native BeginDate.
            tt.BeginDate = req.StartDate;
            tt.EndDate = req.EndDate;

            int? nRet = TradeApi?.ReqQryHisTransfer(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspHisTransfer();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqHisDeliverQry(ReqHisDeliver req, Action<RspHisDeliver, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            // History delivery query over StartDate to EndDate, with the same null and failure
            // handling as the other history queries.
            var tt = new CSHSInsReqQryHisDeliverField();
            tt.BeginDate = req.StartDate;
            tt.EndDate = req.EndDate;

            int? nRet = TradeApi?.ReqQryHisDeliver(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspHisDeliver();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqOptOffsetSet(ReqOptOffsetSet req, Action<RspOptOffsetSet, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            // Sets the option self-close (offset) instruction for a futures-side instrument and
            // volume. OffsetType is narrowed to sbyte.
            var tt = new CSHSInsReqOptionSelfCloseInsertField();
            tt.ExchangeID = req.FutuExchType.ExchangeIdToServer();
            tt.InstrumentID = req.FutuCode;
            tt.OrderVolume = req.EntrustAmount;
            tt.SelfCloseType = (sbyte)req.OffsetType;

            int? nRet = TradeApi?.ReqOptionSelfCloseInsert(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspOptOffsetSet();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqOptOffsetAction(ReqOptOffsetAction req, Action<RspOptOffsetAction, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            // Cancels a self-close instruction, identified by exchange, instrument and type.
            var tt = new CSHSInsReqOptionSelfCloseActionField();
            tt.ExchangeID = req.FutuExchType.ExchangeIdToServer();
            tt.InstrumentID = req.FutuCode;
            tt.SelfCloseType = (sbyte)req.OffsetType;

            int? nRet = TradeApi?.ReqOptionSelfCloseAction(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }
            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspOptOffsetAction();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqOptOffsetResultQry(ReqOptOffsetResultQry req, Action<RspOptOffsetResultQry, bool> callback)
        {
            var nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            // Queries self-close results for one instrument.
            var tt = new CSHSInsReqQryOptOffsetResultField();
            tt.ExchangeID = req.FutuExchType.ExchangeIdToServer();
            tt.InstrumentID = req.FutuCode;
            int? nRet = TradeApi?.ReqQryOptOffsetResult(tt, nRequestID);
            if (nRet == null)
                return -1;

            if (nRet == 0)
                return (int)nRet;

            var rsp = new RspOptOffsetResultQry();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqOptOffsetSerialQry(ReqOptOffsetSerialQry req, Action<RspOptOffsetSerialQry, bool> callback)
        {
            var nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            // Queries self-close records. Pushes of that kind reach OPtOffsetRtn, set through
            // SubscribeOpt.
            var tt = new CSHSInsReqQryOptionSelfCloseField();
            tt.ExchangeID = req.FutuExchType.ExchangeIdToServer();
            tt.InstrumentID = req.FutuCode;
            int? nRet = TradeApi?.ReqQryOptionSelfClose(tt, nRequestID);
            if (nRet == null)
                return -1;

            if (nRet == 0)
                return (int)nRet;

            var rsp = new RspOptOffsetSerialQry();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqQuoteInsert(ReqQuoteInsert req, Action<RspQuoteInsert, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQuoteInsertField();
            // Two-sided quote for the logged-in account. Ask and bid legs are copied field by
            // field, and ForQuoteSysID links the quote to a request-for-quote.
            tt.AccountID = User.AccountID;
            tt.AskHedgeType = (sbyte)req.AskHedgeType;
            tt.AskOffsetFlag = (sbyte)req.AskOffsetFlag;
            tt.AskOrderPrice = req.AskOrderPrice;
            tt.AskOrderRef = req.AskOrderRef;
            tt.AskOrderVolume = req.AskOrderVolume;
            tt.BidHedgeType = (sbyte)req.BidHedgeType;
            tt.BidOffsetFlag = (sbyte)req.BidOffsetFlag;
            tt.BidOrderPrice = req.BidOrderPrice;
            tt.BidOrderRef = req.BidOrderRef;
            tt.BidOrderVolume = req.BidOrderVolume;
            // ExchangeID is copied as given, without ExchangeIdToServer, so it must already be in
            // the server's form.
            tt.ExchangeID = req.ExchangeID;
            tt.ForQuoteSysID = req.ForQuoteSysID;
            tt.InstrumentID = req.Code;
            int? nRet = TradeApi?.ReqQuoteInsert(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }
            // As in ReqCombActionInstrument, a failed send returns -1 rather than the native code.
            if (nRet == 0)
            {
                return (int)nRet;
            }

            var rsp = new RspQuoteInsert();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return -1;
        }


        public override int ReqQuoteAction(ReqQuoteAction req, Action<RspQuoteAction, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            // Cancels a quote by reference, session or system ID. ExchangeID is copied without
            // mapping, as in ReqQuoteInsert.
            var tt = new CSHSInsReqQuoteActionField();
            tt.AccountID = User.AccountID;
            tt.ExchangeID = req.ExchangeID;
            tt.InstrumentID = req.InstrumentID;
            tt.QuoteActionRef = req.QuoteActionRef;
            tt.QuoteRef = req.QuoteRef;
            tt.QuoteSysID = req.QuoteSysID;
            tt.SessionID = req.SessionID;

            int? nRet = TradeApi?.ReqQuoteAction(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }
            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQuoteAction();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }

            return (int)nRet;
        }

        public override int ReqQryQuote(ReqQryQuoteField req, Action<RspQryQuoteField, bool> callback)
        {
            var nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));
            // Quote query for the logged-in account. The exchange ID is copied unmapped.
            var tt = new CSHSInsReqQryQuoteField();

            tt.AccountID = User.AccountID;
            tt.ExchangeID = req.ExchangeID;
            tt.InstrumentID = req.InstrumentID;

            int? nRet = TradeApi?.ReqQryQuote(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }
            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspQryQuoteField();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }

            return (int)nRet;
        }

        /// <summary>
        /// Unlike the other queries, a nonzero send result is returned to the caller without
        /// building a failure response, so the callback is not invoked for it.
        /// </summary>
        public override int ReqQryRiskWarnningInfo(ReqRiskWarnningInfo req, Action<RspRiskWarnningInfo, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQryTradingAccountRiskField();
            tt.AccountID = User.AccountID;

            int? nRet = TradeApi?.ReqQryTradingAccountRisk(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }
            return (int)nRet;
        }

        /// <summary>
        /// Client notice query for the logged-in account. Pushed notices go to ClientNoticeRtn, set
        /// through Subscribe.
        /// </summary>
        public override int QryClientNotice(ReqClientNotice req, Action<RspClientNotice, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQryClientNoticeField();
            tt.AccountID = User.AccountID;

            int? nRet = TradeApi?.ReqQryClientNotice(tt, nRequestID);
            if (nRet == null)
            {
                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }

            var rsp = new RspClientNotice();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        public override int ReqGmCertDelay()
        {
            return -1;
        }

        public override int ReqGmCertEnroll()
        {
            return -1;
        }

        public override int ReqGmCertQuery(List<RspGmCertQry> csCertList)
        {
            return -1;
        }

        public override int ReqGmCertReset(string pszNewPIN)
        {
            return -1;
        }

        public override int ReqGmCertRevoke(string pszCertID)
        {
            return -1;
        }

        /// <summary>
        /// Combined-position query for the logged-in account, with the shared failure handling.
        /// </summary>
        public override int ReqQryInvestorPositionCombine(ReqCombHold req, Action<RspCombHold, bool> callback)
        {
            int nRequestID = dc.GetDlgID();
            dc.AddOnReceivedCallbackHandler(nRequestID.ToString(), new DelegateInfo(callback, req.RequestID));

            var tt = new CSHSInsReqQryInvestorPositionCombineField();
            tt.AccountID = User.AccountID;

            int? nRet = TradeApi?.ReqQryInvestorPositionCombine(tt, nRequestID);
            if (nRet == null)
            {

                return -1;
            }

            if (nRet == 0)
            {
                return (int)nRet;
            }
            var rsp = new RspCombHold();
            rsp.RequestID = req.RequestID;
            rsp.ErrorNo = (int)nRet;
            rsp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + TradeApi?.GetApiErrorMsg((int)nRet);
            if (callback != null)
            {
                callback(rsp, true);
            }
            return (int)nRet;
        }

        /// <summary>
        /// 根据返回码取错误信息
        /// </summary>
        /// <param name="nErrorCode"></param>
        /// <returns></returns>
        public override string GetApiErrorMsg(int nErrorCode)
        {
            // TradeApi is dereferenced directly, so Init must have run before this is called.
            return TradeApi.GetApiErrorMsg(nErrorCode);
        }

        /// <summary>
        /// Replaces four push handlers at once. A null argument disables that push stream, and the
        /// other handler fields are left as they are.
        /// </summary>
        public override int Subscribe(
            Action<PushOrderRtn> orderRtn,
            Action<PushTradeRtn> tradeRtn,
            Action<Prironor.DataModel.Rsponse.RspExchangeStatus> exchStatusRtn,
            Action<RspClientNotice> noticeRtn)
        {
            OrderRtn = orderRtn;
            TradeRtn = tradeRtn;
            ExchStatusRtn = exchStatusRtn;
            ClientNoticeRtn = noticeRtn;
            return 0;
        }

        /// <summary>
        /// RtnQryQuote defaults to null, so calling without it clears any quote handler installed
        /// earlier.
        /// </summary>
        public override int SubscribeEx(
            Action<RspCombActionField> RtnCombActionField,
            Action<RspExpireSerialQry> RtnExerciseField,
            Action< RspQryLockField> RtnLockField,
            Action<PushQuoteField> RtnQryQuote = null)
        {
            CombActionFieldRtn = RtnCombActionField;
            ExpireSerialRtn = RtnExerciseField;
            LockFieldRtn = RtnLockField;
            QryQuoteRtn = RtnQryQuote;
            return 0;
        }

        /// <summary>
        /// Replaces the risk push handler, always returning 0.
        /// </summary>
        public override int SubscribeRisk(Action<PushRiskRtn> riskRtn)
        {
            RiskRtn = riskRtn;
            return 0;
        }

        /// <summary>
        /// Replaces the fund-transfer push handler, always returning 0.
        /// </summary>
        public override int SubscribeFundTransfer(Action<PushFundTransfer> fundTransferRtn)
        {
            FundTransferRtn = fundTransferRtn;
            return 0;
        }

        /// <summary>
        /// Replaces the self-close push handler, always returning 0.
        /// </summary>
        public override int SubscribeOpt(Action<RspOptOffsetSerialQry> OPtOffsetRtnField)
        {
            OPtOffsetRtn = OPtOffsetRtnField;
            return 0;
        }
    }
}
