/*
 * Adapts the generic ClientTradeApi contract to a T2 connection that speaks numbered UFX
 * functions. Almost every public method follows one pattern: it fills a numbered request object
 * from the logged-in User's session fields plus the caller's request, sends it through
 * RequestHelper on T2Comm, and turns each response row into the API's own response type before
 * passing it to the callback with an end flag. Init starts T2Init in the background, and T2Init
 * signals WaitEvent; ReqAuthenticate and ReqLogin wait on that signal before sending anything, and
 * a successful ReqLogin fills the User fields that later requests read. Paged queries queue their
 * next page through PagingData, and the Subscribe methods register push handlers through Mc10Mgr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Microsoft.Win32;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

namespace Prironor.Api.TradeApi.FutuImpl
{
    /// <summary>
    /// 标准期权fu的api
    /// </summary>
    public class ClientTradeApiUfxFutuImpl : ClientTradeApi
    {
        /// <summary>
        /// Server settings for this account. T2Init copies its Params into the connection config.
        /// ReqAuthenticate reads AppID and AuthCode both as properties, which are echoed in the
        /// callback result, and through GetParams, which are the values actually sent and used for
        /// encryption.
        /// </summary>
        private ServerConfig _server;

        /// <summary>
        /// T2通讯类
        /// </summary>
        private CommunicationHelper T2Comm;
        /// <summary>
        /// 事件触发
        /// </summary>
        private AutoResetEvent WaitEvent;
        /// <summary>
        /// Paging cursors keyed by a request's FunctionID. Only QryBusiness reads and writes it. It
        /// is a plain Dictionary with no locking, and it is written from inside response callbacks.
        /// </summary>
        private Dictionary<int, string> _positionStrDictionary = new Dictionary<int, string>();
        /// <summary>
        /// Only stores the user and server config. No connection is made here; Init must be called
        /// before any request can reach the server.
        /// </summary>
        public ClientTradeApiUfxFutuImpl(UserBase user, ServerConfig server)
        {
            // The event starts unsignaled, so a ReqAuthenticate or ReqLogin task blocks until
            // T2Init or a connected-path Set signals it, or until its timeout ends. As an
            // AutoResetEvent, each Set releases at most one waiting WaitOne and then resets, or
            // stays set until the next WaitOne consumes it.
            WaitEvent = new AutoResetEvent(false);
            this.User = user;
            this._server = server;
        }

        /// <summary>
        /// Neither parameter is read. When a live connection already exists, it only releases a
        /// waiting login task. Otherwise it starts T2Init on the thread pool and returns 0 at once,
        /// so the outcome arrives later through OnConnected, OnDisconnected and the WaitEvent
        /// signal.
        /// </summary>
        public override int Init(string sPincode, bool IsGmInit)
        {
            if (T2Comm != null && T2Comm.IsConnected())
            {
                // A waiting ReqAuthenticate or ReqLogin task resumes here without its timeout,
                // because the connection is already usable.
                WaitEvent.Set();
            }
            else
            {
                // T2Init builds or fetches the connection and sets WaitEvent when it finishes,
                // whether or not the connection came up. The login tasks check IsConnected
                // themselves after waking.
                Task.Factory.StartNew(T2Init);
            }
            return 0;
        }


        /// <summary>
        /// Releases the connection and then drops the reference. Afterwards GetConnectStatus
        /// reports Failed, the login paths take their not-connected branch, and the next Init goes
        /// through T2Init again to obtain a connection.
        /// </summary>
        public override int Release()
        {
            // The null check lets Release run safely before Init or twice in a row.
            if (T2Comm != null)
            {
                T2Comm.Release();
            }
            this.T2Comm = null;
            return 0;
        }

        /// <summary>
        /// Success only when a connection object exists and reports itself connected; a released or
        /// never-created connection yields Failed.
        /// </summary>
        public override ApiStatus GetConnectStatus()
        {
            if (T2Comm != null && T2Comm.IsConnected())
            {
                return ApiStatus.Success;
            }
            return ApiStatus.Failed;
        }

        /// <summary>
        /// T2连接成功
        /// </summary>
        public override event Action<ConnectStatus> OnConnected;

        /// <summary>
        /// T2连接失败
        /// </summary>
        public override event Action<ConnectStatus> OnDisconnected;

        //连接回调通知，Api内部判断会定时回调该接口表示心跳
        public override event Action<ConnectStatus> OnHeartCalled;


        /// <summary>
        /// T2连接成功回调
        /// </summary>
        void OnT2Connect()
        {
            // Wraps the connection event in a ConnectStatus that carries this api instance and its
            // User, tagged with System_ClientTradeFt so listeners can tell which subsystem
            // connected. T2Init also calls this directly when the connection it gets is already
            // up, because that connect event may have fired before the handler was attached.
            OnConnected?.Invoke(new ConnectStatus()
            {
                api = this,
                User = base.User,
                ApiStatus = ApiStatus.Success,
                SysEffect = DataModel.Common.ConstDefine.SystemEffect.System_ClientTradeFt
            });
        }

        /// <summary>
        /// T2连接失败
        /// </summary>
        /// <param name="status"></param>
        void OnT2Disconnected(int status)
        {
            // The integer status from the connection is passed on as ErrorNo, alongside
            // ApiStatus.Failed and the same subsystem tag used for the connect event.
            OnDisconnected?.Invoke(new ConnectStatus()
            {
                api = this,
                User = base.User,
                ApiStatus = ApiStatus.Failed,
                SysEffect = DataModel.Common.ConstDefine.SystemEffect.System_ClientTradeFt
                ,
                ErrorNo = status
            });
        }

        void OnT2HeartCalled()
        {
            // Heartbeat notices carry only the api instance and User; ApiStatus and the other
            // fields keep their defaults.
            OnHeartCalled?.Invoke(new ConnectStatus() { api = this, User = base.User });
        }

        /// <summary>
        /// 1、请求认证
        /// 2、登陆
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqAuthenticate(ReqAuthenticateField req, Action<RspAuthenticateField, bool> callback)
        {
            // The whole authenticate and login chain runs on a background task, so the method
            // returns 0 at once and the caller learns the result only through the callback. The
            // chain is three dependent requests: 331480, then 331481, then 331482, each started
            // from the previous one's response handler.
            Task.Factory.StartNew(() =>
            {
                // Waits up to 15000 ms for T2Init or a connected-path Set. The WaitOne result is
                // ignored; the IsConnected check below decides whether to go on.
                WaitEvent.WaitOne(15 * 1000); // 等待UFX初始化
                // One result object is built up front and reused by every stage. Each stage writes
                // its ErrorNo and ErrorInfo into it before calling back, so the caller always
                // receives the same RequestID, AccountID, AppID and AuthCode.
                var rsp = new RspAuthenticateField
                {
                    RequestID = req.RequestID,
                    AccountID = User.AccountID,
                    AppID = _server.AppID,
                    AuthCode = _server.AuthCode
                };
                // Covers both a connection object that exists but is down and one that was never
                // created. In either case the callback fires once with an error and no request is
                // sent.
                if (T2Comm == null || !T2Comm.IsConnected())
                {
                    if (T2Comm != null)
                    {
                        // Takes the connection's last error into the result and logs it as a wait
                        // timeout.
                        rsp.ErrorNo = T2Comm.LastErrorNo;
                        rsp.ErrorInfo = T2Comm.LastErrorInfo;
                        NLogger.LogSysError(String.Format("Wait for T2 timeout:{0},{1}", rsp.ErrorNo, rsp.ErrorInfo), "ClientTradeApiUfxFutuImpl.ReqAuthenticate");
                    }
                    else
                    {
                        // With no connection object, the error text comes from the resource string
                        // strApiT2Disconnected.
                        rsp.ErrorNo = -2;
                        rsp.ErrorInfo = ResourceUtility.LoadString("strApiT2Disconnected");
                    }


                    // Whichever branch ran, ErrorNo ends as -2. ErrorInfo keeps the text chosen
                    // above, or falls back to the fixed message when that text is null.
                    rsp.ErrorNo = -2;
                    rsp.ErrorInfo = rsp.ErrorInfo ?? "T2连接失败";
                    // The end flag is true because nothing more will follow for this request.
                    callback?.Invoke(rsp, true);

                    return;
                }
                // These parameter values, not the AppID and AuthCode properties echoed in the
                // result, go into 331481 and into the session id encryption.
                string AppID = _server.GetParams("AppID");
                string AuthCode = _server.GetParams("AuthCode");
                // 1、请求认证
                new RequestHelper<Req331480, Rsp331480>(new Req331480()
                {
                    Password = User.Password,
                    FundAccount = User.AccountID
                },
                    (obj1, isEnd1) =>
                    {
                        // Stage one: 331480 is sent with the user's password and account and
                        // returns a SessionId. A nonzero ErrorNo skips the rest and reports that
                        // error below.
                        Rsp331480 rsp1 = (Rsp331480)obj1;
                        if (rsp1.ErrorNo == 0)
                        {
                            //1.1 认证加密校验
                            StringBuilder encrypted_session_id = new StringBuilder(((rsp1.SessionId.Length + 16) / 3 + 1) * 4);
                            int enc_len = 0;
                            // Encrypts the session id with AuthCode into the builder and sets
                            // enc_len to the valid length. A nonzero return is only logged; the
                            // chain still sends whatever the builder holds.
                            var ret = (HsFutuSysInfo.hundsun_encrypt(rsp1.SessionId, rsp1.SessionId.Length, encrypted_session_id, ref enc_len, AuthCode));
                            if (ret != 0)
                            {
                                NLogger.LogSysError(String.Format("hundsun_encrypt ret : {0}", ret), "ClientTradeApiUfxFutuImpl.ReqAuthenticate");
                            }
                            // Stage two: 331481 sends the plain and encrypted session ids. The
                            // response's FutuSysType selects how the login's system information is
                            // collected.
                            new RequestHelper<Req331481, Rsp331481>(new Req331481()
                            {
                                AppId = AppID,
                                SessionId = rsp1.SessionId,
                                FundAccount = User.AccountID,
                                EncryptedSessionId = encrypted_session_id.ToString()?.Substring(0, enc_len)
                            },
                                (obj2, isEnd2) =>
                                {
                                    // On success, builds and sends the 331482 login. On failure,
                                    // control drops to the error report after this block.
                                    Rsp331481 _rsp = (Rsp331481)obj2;
                                    if (_rsp.ErrorNo == 0)
                                    {
                                        //1.2 登录信息
                                        Req331482 ReqLogin = new Req331482();
                                        // The login reuses stage one's session id and adds the
                                        // connection's RealAddress as the application's public
                                        // address.
                                        ReqLogin.SessionId = rsp1.SessionId;
                                        ReqLogin.FundAccount = User.AccountID;
                                        ReqLogin.AppId = AppID;
                                        ReqLogin.FutuSysType = _rsp.FutuSysType;
                                        ReqLogin.AppPublicAddr = T2Comm.RealAddress;
                                        // FutuSysType '0' takes system information from the native
                                        // hundsun_getsysteminfo call. That call fills two
                                        // builders, with capacities 512 and 320, and returns their
                                        // valid lengths through the ref sizes.
                                        if (_rsp.FutuSysType == '0')
                                        {
                                            #region 恒生
                                            StringBuilder strAppSysInfo = new StringBuilder(256 * 2);
                                            StringBuilder strAppSysInfoIntegrity = new StringBuilder(160 * 2);
                                            int iAppSysInfoSize = 0;
                                            int iAppSysInfoIntegritySize = 0;
                                            var iRet = HsFutuSysInfo.hundsun_getsysteminfo(strAppSysInfo, ref iAppSysInfoSize, strAppSysInfoIntegrity, ref iAppSysInfoIntegritySize);
                                            // The first character of the call's decimal return
                                            // code becomes AppAbnormalType: 0 gives '0', 12 gives
                                            // '1', and -1 gives '-'.
                                            ReqLogin.AppAbnormalType = iRet.ToString().FirstOrDefault();
                                            // Both strings are cut to the sizes the native call
                                            // reported. A size larger than the returned text would
                                            // make Substring throw.
                                            ReqLogin.AppSysInfo = strAppSysInfo.ToString()?.Substring(0, iAppSysInfoSize);
                                            ReqLogin.AppSysInfoIntegrity = strAppSysInfoIntegrity.ToString()?.Substring(0, iAppSysInfoIntegritySize);
                                            #endregion
                                        }
                                        else if (_rsp.FutuSysType == '1')
                                        {
                                            #region CTP
                                            // FutuSysType '1' takes a single system-information
                                            // string from CtpFutuSysInfo and leaves the integrity
                                            // fields unset.
                                            ReqLogin.AppSysInfo = CtpFutuSysInfo.GetCtpSysInfo();
                                            #endregion
                                        }
                                        else if (_rsp.FutuSysType == '2')
                                        {
                                            #region 金仕达
                                            // FutuSysType '2' takes its string from KsFutuSysInfo
                                            // in the same way.
                                            ReqLogin.AppSysInfo = KsFutuSysInfo.GetKsSysInfo();
                                            #endregion
                                        }
                                        else
                                        {
                                            #region 融合环境
                                            // Any other FutuSysType value fills every kind at
                                            // once: the native info and integrity pair, plus the
                                            // CtpAppSysInfo and KsAppSysInfo strings.
                                            StringBuilder strAppSysInfo1 = new StringBuilder(256 * 2);
                                            StringBuilder strAppSysInfoIntegrity1 = new StringBuilder(160 * 2);
                                            int iAppSysInfoSize1 = 0;
                                            int iAppSysInfoIntegritySize1 = 0;
                                            var iRet1 = HsFutuSysInfo.hundsun_getsysteminfo(strAppSysInfo1, ref iAppSysInfoSize1, strAppSysInfoIntegrity1, ref iAppSysInfoIntegritySize1);
                                            // Same first-character rule as the '0' branch, applied
                                            // to this call's return code.
                                            ReqLogin.AppAbnormalType = iRet1.ToString().FirstOrDefault();
                                            ReqLogin.AppSysInfo = strAppSysInfo1.ToString()?.Substring(0, iAppSysInfoSize1);
                                            ReqLogin.AppSysInfoIntegrity = strAppSysInfoIntegrity1.ToString()?.Substring(0, iAppSysInfoIntegritySize1);
                                            ReqLogin.CtpAppSysInfo = CtpFutuSysInfo.GetCtpSysInfo();
                                            ReqLogin.KsAppSysInfo = KsFutuSysInfo.GetKsSysInfo();
                                            #endregion
                                        }
                                        // Stage three: the 331482 response is the final outcome.
                                        // Its ErrorNo and ErrorInfo overwrite the shared result
                                        // before the callback.
                                        new RequestHelper<Req331482, Rsp331482>(ReqLogin,
                                            (obj3, isEnd3) =>
                                            {
                                                Rsp331482 _rsp2 = (Rsp331482)obj3;
                                                rsp.ErrorNo = _rsp2.ErrorNo;
                                                rsp.ErrorInfo = _rsp2.ErrorInfo;
                                                // The end flag passed on is the one from stage one's
                                                // response, not from this stage, so every stage
                                                // reports the first response's end state.
                                                callback?.Invoke(rsp, isEnd1);

                                            }).Execute(T2Comm);
                                        // Returning here keeps the stage-two error report below
                                        // from running after a successful stage two.
                                        return;

                                    }
                                    // Stage two failed, so its error is reported and no login is
                                    // sent.
                                    rsp.ErrorNo = _rsp.ErrorNo;
                                    rsp.ErrorInfo = _rsp.ErrorInfo;
                                    callback?.Invoke(rsp, isEnd1);
                                }).Execute(T2Comm);
                            // Returning after starting stage two keeps the stage-one error report
                            // below from firing with ErrorNo 0.
                            return;
                        }
                        // Stage one failed; its error is reported and the chain stops.
                        rsp.ErrorNo = rsp1.ErrorNo;
                        rsp.ErrorInfo = rsp1.ErrorInfo;
                        callback?.Invoke(rsp, isEnd1);

                    }).Execute(T2Comm);
            });

            // If the connection was already up when this method was called, the task is released
            // at once instead of waiting 15 seconds. If it was not, the task depends on T2Init's
            // signal. With an auto-reset event, a signal consumed by another waiting task is not
            // available to this one.
            if (T2Comm != null && T2Comm.IsConnected())
            {
                WaitEvent.Set();
            }
            return 0;
        }

        /// 2、登陆
        public override int ReqLogin(ReqLoginField req, Action<RspLogin, bool> callback)
        {
            // The same wait, check and signal pattern as ReqAuthenticate, with a 5000 ms wait. It
            // sends the single 331100 login request.
            Task.Factory.StartNew(() =>
            {
                WaitEvent.WaitOne(5 * 1000); // 等待UFX初始化
                // Without a live connection, the callback fires once with the connection's last
                // error, or with -1 and the strApiT2Disconnected text when no connection object
                // exists.
                if (T2Comm == null || !T2Comm.IsConnected())
                {
                    RspLogin rspLogin = new RspLogin();
                    rspLogin.RequestID = req.RequestID;
                    if (T2Comm != null)
                    {
                        rspLogin.ErrorNo = T2Comm.LastErrorNo;
                        rspLogin.ErrorInfo = T2Comm.LastErrorInfo;
                    }
                    else
                    {
                        rspLogin.ErrorNo = -1;
                        rspLogin.ErrorInfo = ResourceUtility.LoadString("strApiT2Disconnected");
                    }
                    callback?.Invoke(rspLogin, true);
                    return;
                }

                // 331100 carries the caller's login content, key and password fields together with
                // the User's branch and entrust-way values.
                new RequestHelper<Req331100, Rsp331100>(
                    new Req331100()
                    {
                        RequestID = req.RequestID,
                        OpBranchNo = User.OpBranchNo,

                        OpEntrustWay = User.OpEntrustWay,
                        BranchNo = User.BranchNo,

                        InputContent = req.InputContent,
                        AuthKey = req.AuthKey,

                        AuthBindStation = req.AuthBindStation,
                        AuthProductType = req.AuthProductType,
                        ContentType = req.ContentType,
                        AssetProp = req.AssetProp,
                        AccountContent = req.AccountContent,
                        Password = req.Password,
                        ServerKey = req.ServerKey
                    },
                    (obj, isEnd) =>
                    {
                        // Each response row becomes a RspLogin. OpEntrustWay, BranchNo and
                        // UserToken are read from User before the success block below updates it,
                        // so the callback carries the values User held before this login, not the
                        // token the server just returned.
                        Rsp331100 rsp = (Rsp331100)obj;
                        RspLogin cb = new RspLogin();
                        cb.RequestID = rsp.RequestID;
                        cb.ErrorNo = rsp.ErrorNo;
                        cb.ErrorInfo = rsp.ErrorInfo;
                        cb.OpEntrustWay = User.OpEntrustWay;
                        cb.InitDate = rsp.InitDate;
                        cb.CurrTime = rsp.CurrTime;
                        cb.SysStatus = rsp.SysStatus;
                        cb.BranchNo = User.BranchNo;
                        cb.OperatorName = rsp.OperatorName;
                        cb.OperatorNo = rsp.OperatorNo;
                        cb.OperStatus = rsp.OperStatus;
                        // The response's AccountID is exposed to the caller as AccountContent.
                        cb.AccountContent = rsp.AccountID;
                        cb.AccountName = rsp.AccountName;
                        cb.AccountStatus = rsp.AccountStatus;
                        cb.RoleType = rsp.RoleType;
                        cb.SessionNo = rsp.SessionNo;
                        cb.ActionIn = rsp.ActionIn;
                        cb.LoginRemark = rsp.LoginRemark;
                        cb.UserToken = User.UserToken;
                        cb.CompanyName = rsp.CompanyName;
                        cb.ContentType = rsp.ContentType;
                        cb.CorpClientGroup = rsp.CorpClientGroup;
                        cb.CorpRiskLevel = rsp.CorpRiskLevel;
                        cb.CorpEndDate = rsp.CorpEndDate;
                        cb.ValidFlag = rsp.ValidFlag;
                        cb.FundaccountCount = rsp.FundaccountCount;
                        cb.FundAccount = rsp.FundAccount;
                        cb.ClientRights = rsp.ClientRights;
                        cb.LastOpEntrustWay = rsp.LastOpEntrustWay;
                        cb.LastOpStation = rsp.LastOpStation;
                        cb.SysnodeId = rsp.SysnodeId;
                        cb.AssetProp = rsp.AssetProp;
                        cb.ProductFlag = rsp.ProductFlag;
                        cb.MessageFlag = rsp.MessageFlag;
                        cb.TabconfirmFlag = rsp.TabconfirmFlag;
                        cb.LastDate = rsp.LastDate;
                        cb.ForeignFlag = rsp.ForeignFlag;
                        cb.PasswordRiskTips = rsp.PasswordRiskTips;
                        // Only a zero ErrorNo updates User; a failed login leaves the session
                        // fields untouched.
                        if (rsp.ErrorNo == 0)
                        {
                            User.InitDate = rsp.InitDate;
                            User.CurrTime = rsp.CurrTime;
                            User.LastDate = rsp.LastDate;
                            // Entrust way is filled only when User has none. For example: User
                            // '\0' and response '\0' gives '7'; User '\0' and response '5' gives
                            // '5'; a User already set to '4' keeps '4'.
                            if (User.OpEntrustWay == '\0')
                            {
                                User.OpEntrustWay = rsp.OpEntrustWay == '\0' ? '7' : rsp.OpEntrustWay;
                            }

                            User.AccountName = rsp.AccountName;
                            User.AccountID = rsp.AccountID;
                            User.AccountStatus = rsp.AccountStatus;
                            User.RoleType = rsp.RoleType;
                            User.SysStatus = rsp.SysStatus;
                            // UserToken and SessionID from here on are what every later request
                            // sends as its session credentials.
                            User.UserToken = rsp.UserToken;
                            User.SessionID = rsp.SessionNo;
                            User.AccountID = rsp.AccountID;
                            User.BranchNo = rsp.BranchNo;
                            // OrderRefMgr is initialised after the User fields are updated, so it
                            // sees the new account, session and dates.
                            OrderRefMgr.GetInstance().Init(User);
                        }
                        // The callback fires for failures too, so callers must check cb.ErrorNo.
                        callback?.Invoke(cb, isEnd);
                    }).Execute(T2Comm);
            });

            // Releases the waiting task right away when the connection is already up, as in
            // ReqAuthenticate.
            if (T2Comm != null && T2Comm.IsConnected())
            {
                WaitEvent.Set();
            }
            return 0;
        }

        /// <summary>
        /// 客户密码修改
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ClientPwdMod(ReqClientPwdMod req, Action<RspClientPwdMod, bool> callback)
        {
            // Sends 331101 with the current session credentials and the caller's old and new
            // passwords. It returns whatever Execute returns, and the outcome arrives through the
            // callback.
            return new RequestHelper<Req331101, Rsp331101>(new Req331101()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = req.Password,
                PasswordType = req.PasswordType,
                UserToken = User.UserToken,
                NewPassword = req.NewPassword
            },
              (obj, isEnd) =>
              {
                  Rsp331101 rsp = (Rsp331101)obj;
                  RspClientPwdMod cb = new RspClientPwdMod();
                  cb.RequestID = rsp.RequestID;
                  cb.ErrorNo = rsp.ErrorNo;
                  cb.ErrorInfo = rsp.ErrorInfo;
                  // SpecialFlag is passed through unchanged from the response.
                  cb.SpecialFlag = rsp.SpecialFlag;
                  callback?.Invoke(cb, isEnd);
              }).Execute(T2Comm);
        }

        /// <summary>
        /// 查询可用资金与可开张数
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqCheckAmount(ReqCheckAmountField req, Action<RspCheckAmount, bool> callback)
        {
            // Asks 338201 for the available funds and the maximum order quantity for one contract,
            // side, open/close direction, hedge type and price. OpBranchNo is filled from
            // User.BranchNo here, and no RequestID is sent, so the callback's RspCheckAmount
            // carries no request id.
            return new RequestHelper<Req338201, Rsp338201>(new Req338201()
            {
                UserToken = User.UserToken,
                OpBranchNo = User.BranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,

                ExchangeType = req.ExchangeType,
                FutuCode = req.EntrustCode,
                EntrustBs = req.EntrustBs,
                FuturesDirection = req.EntrustKp,
                HedgeType = req.HedgeType,
                FutuEntrustPrice = req.EntrustPrice
            },
                (obj, isEnd) =>
                {
                    // Only the error fields and the two amounts are copied into the result.
                    Rsp338201 rsp = (Rsp338201)obj;
                    RspCheckAmount cb = new RspCheckAmount();

                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.EnableAmount = rsp.EnableAmount;
                    cb.MaxEntrustAmount = rsp.MaxEntrustAmount;

                    callback?.Invoke(cb, isEnd);
                }).Execute(T2Comm);
        }


        /// <summary>
        /// 合约信息查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqCheckCode(ReqCheckCodeField req, Action<RspCheckCode, bool> callback)
        {
            // Contract check through 338200: returns limits, price step, quotes and available
            // amounts for one contract under the given hedge type.
            return new RequestHelper<Req338200, Rsp338200>(new Req338200()
            {
                RequestID = req.RequestID,
                UserToken = User.UserToken,
                OpBranchNo = User.BranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,

                ExchangeType = req.ExchangeType,
                FutuCode = req.EntrustCode,
                HedgeType = req.HedgeType
            },
                (obj, isEnd) =>
                {
                    // The response's futures-specific names are mapped onto RspCheckCode's generic
                    // ones, for example FutuPriceStep to PriceStep, UplimitedPrice to UpPrice and
                    // FutuLastPrice to LastPrice.
                    Rsp338200 rsp = (Rsp338200)obj;
                    RspCheckCode cb = new RspCheckCode();

                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.RequestID = rsp.RequestID;

                    cb.ExchangeType = rsp.ExchangeType;
                    cb.EntrustCode = rsp.FutuCode;

                    cb.EnableBalance = rsp.EnableBalance;
                    cb.PriceStep = rsp.FutuPriceStep;

                    cb.BuyAmount = rsp.BuyAmount;
                    cb.SaleAmount = rsp.SaleAmount;

                    cb.RealBuyAmount = rsp.RealBuyAmount;
                    // RealSaleAmount, HighBuyAmount and LowSellAmount are explicitly cast to int
                    // to fit RspCheckCode's fields, while the other amounts are assigned as they
                    // are.
                    cb.RealSaleAmount = (int)rsp.RealSaleAmount;

                    cb.PreSquarePrice = rsp.PreSquarePrice;
                    cb.UpPrice = rsp.UplimitedPrice;
                    cb.DownPrice = rsp.DownlimitedPrice;
                    cb.LastPrice = rsp.FutuLastPrice;

                    cb.BuyHighPrice = rsp.BuyHighPrice;
                    cb.HighBuyPrice = rsp.HighBuyPrice;
                    cb.HighBuyAmount = (int)rsp.HighBuyAmount;

                    cb.SaleLowPrice = rsp.SaleLowPrice;
                    cb.LowSellPrice = rsp.LowSellPrice;
                    cb.LowSellAmount = (int)rsp.LowSellAmount;

                    cb.OpenPrice = rsp.FutuOpenPrice;

                    cb.HedgeType = rsp.HedgeType;

                    callback?.Invoke(cb, isEnd);
                }).Execute(T2Comm);
        }


        /// <summary>
        /// 客户资金查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryFund(ReqQryField req,
            Action<RspFutuQryFund, bool> callback)
        {
            // Fund query 338300 for one money type. OpStation is taken from User.FrontAddress.
            return new RequestHelper<Req338300, Rsp338300>(
                   new Req338300()
                   {
                       RequestID = req.RequestID,
                       MoneyType = req.MoneyType,

                       OpBranchNo = User.OpBranchNo,
                       OpEntrustWay = User.OpEntrustWay,
                       OpStation = User.FrontAddress,
                       BranchNo = User.BranchNo,
                       FundAccount = User.AccountID,
                       Password = User.Password,
                       UserToken = User.UserToken
                   },
                   (obj, isEnd) =>
                   {
                       // Each response row becomes one RspFutuQryFund. OperatorNo, FundAccount and
                       // BranchNo come from User rather than from the response.
                       Rsp338300 resp = (Rsp338300)obj;
                       var rsp = new RspFutuQryFund();
                       rsp.RequestID = resp.RequestID;
                       rsp.ErrorNo = resp.ErrorNo;
                       rsp.ErrorInfo = resp.ErrorInfo;
                       rsp.OperatorNo = User.OperatorNo;
                       rsp.FundAccount = User.AccountID;
                       rsp.MoneyType = resp.MoneyType;
                       rsp.CurrentBalance = resp.CurrentBalance;
                       rsp.EnableBalance = resp.EnableBalance;
                       rsp.FrozenBalance = resp.FrozenBalance;
                       rsp.UnFrozenBalance = resp.UnfrozenBalance;
                       rsp.EntrustBalance = resp.EntrustBalance;
                       rsp.HoldIncome = resp.HoldIncome;
                       rsp.HoldIncomeFloat = resp.HoldIncomeFloat;
                       rsp.BeginEquityBalance = resp.BeginEquityBalance;
                       rsp.EquityBalance = resp.EquityBalance;
                       rsp.DropIncome = resp.DropIncome;
                       rsp.DropIncomeFloat = resp.DropIncomeFloat;
                       rsp.BusinessFare = resp.BusinessFare;
                       rsp.HoldMargin = resp.HoldMargin;
                       rsp.ClientRiskRate = resp.ClientRiskRate;
                       rsp.ExchHoldMargin = resp.ExchHoldMargin;
                       rsp.ExchRiskRate = resp.ExchRiskRate;
                       rsp.BranchNo = User.BranchNo;
                       rsp.FetchBalance = resp.FetchBalance;

                       rsp.PreEntrustBalance = resp.PreEntrustBalance;

                       rsp.EntrustFare = resp.EntrustFare;
                       rsp.InterestBalance = resp.InterestBalance;
                       rsp.OutPremium = resp.OutPremium;
                       rsp.InPremium = resp.InPremium;
                       rsp.MarketValue = resp.MarketValue;
                       rsp.DynaMarketValue = resp.DynaMarketValue;
                       rsp.MarketBalance = resp.MarketBalance;
                       rsp.TotalIncome = resp.TotalIncome;
                       rsp.StaticBalance = resp.StaticBalance;
                       rsp.OutImpawnBalance = resp.OutImpawnBalance;
                       rsp.InImpawnBalance = resp.InImpawnBalance;
                       rsp.ImpawnEnableBalance = resp.ImpawnEnableBalance;
                       rsp.InePreHoldBalance = resp.InePreHoldBalance;
                       rsp.IneBailBalance = resp.IneBailBalance;
                       rsp.IneFrozenFare = resp.IneFrozenFare;
                       rsp.InePreFrozenFare = resp.InePreFrozenFare;
                       rsp.IneDropProfit = resp.IneDropProfit;
                       rsp.IneHoldProfit = resp.IneHoldProfit;
                       rsp.PurQuotaSz = resp.PurQuotaSz;
                       rsp.PurQuotaSh = resp.PurQuotaSh;
                       rsp.EnableBailBalance = resp.EnableBailBalance;
                       rsp.InBalance = resp.InBalance;
                       rsp.OutBalance = resp.OutBalance;
                       rsp.FutuImpawnBalance = resp.FutuImpawnBalance;
                       rsp.BeginFutuImpawnBalance = resp.BeginFutuImpawnBalance;
                       rsp.BeginInImpawnBalance = resp.BeginInImpawnBalance;
                       rsp.BeginBalance = resp.BeginBalance;
                       rsp.BeginHoldMargin = resp.BeginHoldMargin;
                       rsp.CurrEntrustMargin = resp.CurrEntrustMargin;
                       rsp.Premium = resp.Premium;
                       // The frozen margin, premium and commission are filled from the
                       // entrust-side fields, so EntrustFare appears both as EntrustFare and as
                       // FrozenCommission.
                       rsp.FrozenMargin = resp.EntrustMargin;
                       rsp.FrozenPremium = resp.EntrustPremium;
                       rsp.FrozenCommission = resp.EntrustFare;
                       rsp.TotalIncomeFloat = resp.TotalIncomeFloat;
                       rsp.FuSwapBalance = resp.FuSwapBalance;
                       // The callback is invoked without a null check, so a null callback throws
                       // inside the response handler.
                       callback.Invoke(rsp, isEnd);
                   }).Execute(T2Comm);
        }

        /// <summary>
        /// 查询客户持仓
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            // Captured outside the lambda so that it refers to QryHold itself; inside the lambda
            // GetCurrentMethod would return the lambda's generated method. PagingData needs this
            // method to request the next page.
            MethodBase current = MethodInfo.GetCurrentMethod();
            // Position query 338303. A blank HedgeFlag ('\0') is sent as '1', and req.PositionStr
            // is the paging cursor for this page.
            return new RequestHelper<Req338303, Rsp338303>(
                   new Req338303()
                   {
                       RequestID = req.RequestID,
                       UserToken = User.UserToken,

                       OpBranchNo = User.OpBranchNo,
                       OpEntrustWay = User.OpEntrustWay,
                       BranchNo = User.BranchNo,
                       FundAccount = User.AccountID,
                       Password = User.Password,
                       FutuExchType = req.ExchangeType,
                       FutuCode = req.Code,

                       EntrustBs = req.EntrustBs,
                       SortDirection = req.QueryDirection,
                       QueryMode = req.QueryMode,
                       RequestNum = req.RequestNum,
                       HedgeFlag = req.HedgeFlag == '\0' ? '1' : req.HedgeFlag,
                       FutuProductType = req.FutuProductType,

                       PositionStr = req.PositionStr

                   },
                   (obj, isEnd) =>
                   {
                       Rsp338303 rsp = (Rsp338303)obj;
                       // Paging rule shared by the queries in this class: when the last row of a
                       // page still carries a cursor, the rows are reported as not complete, the
                       // cursor is written back into the caller's req, and the same method,
                       // request and callback are queued through PagingData for the next page.
                       // Only a final page without a cursor reports complete.
                       var isComplete = isEnd;
                       if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                       {
                           isComplete = false;
                           req.PositionStr = rsp.PositionStr;
                           PagingData.GetInstance().EnterQueue(this, current, req, callback);
                       }
                       RspQryHold cb = new RspQryHold();

                       cb.UserInfo = User;
                       cb.FundAccount = User.AccountID;
                       cb.EntrustCode = rsp.FutuCode;
                       // Total holding is today's plus the old amount; for example
                       // RealCurrentAmount 3 and OldCurrentAmount 2 give HoldAmount 5, while
                       // CurrentAmount stays 3.
                       cb.HoldAmount = (int)(rsp.RealCurrentAmount + rsp.OldCurrentAmount);
                       cb.EnableAmount = rsp.EnableAmount;
                       cb.CurrentAmount = (int)(rsp.RealCurrentAmount);
                       cb.RealEnableAmount = rsp.RealEnableAmount;
                       cb.EntrustBs = rsp.EntrustBs;

                       // EntrustKp is set to '1' for every position row, whatever the response
                       // holds.
                       cb.EntrustKp = '1';
                       // AveragePrice takes the response's AverageHoldPrice, and CostPrice takes
                       // the response's AveragePrice.
                       cb.AveragePrice = rsp.AverageHoldPrice;
                       cb.CostPrice = rsp.AveragePrice;
                       cb.HoldIncome = rsp.HoldIncome;
                       cb.HoldIncomeFloat = rsp.HoldIncomeFloat;
                       cb.LastPrice = rsp.FutuLastPrice;
                       cb.HoldMargin = rsp.HoldMargin;
                       // A blank hedge type (' ') is reported as '0'; any other value passes
                       // through.
                       cb.Hedge = rsp.HedgeType == ' ' ? '0' : rsp.HedgeType;
                       cb.PositionStr = rsp.PositionStr;
                       cb.RealOpenBalance = rsp.RealOpenBalance;
                       cb.OldCurrentAmount = rsp.OldCurrentAmount;
                       cb.TASPositionPrice = rsp.TasAverageHoldPrice;
                       cb.TASPositionVolumn = rsp.TasCurrentAmount;
                       cb.ProductType = rsp.ProductType;
                       cb.ExchangeType = rsp.FutuExchType;
                       cb.MoneyType = rsp.MoneyType;
                       callback?.Invoke(cb, isComplete);
                   }).Execute(T2Comm);


        }

        /// <summary>
        /// 查询委托
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryOrder(ReqQryField req,
            Action<RspQryOrder, bool> callback)
        {
            MethodBase current = MethodInfo.GetCurrentMethod();
            // Order query 338301. A RequestNum of 0 is sent as 500, so an unset page size still
            // returns rows.
            return new RequestHelper<Req338301, Rsp338301>(
                   new Req338301()
                   {
                       RequestID = req.RequestID,
                       UserToken = User.UserToken,
                       OpBranchNo = User.OpBranchNo,
                       OpEntrustWay = User.OpEntrustWay,
                       BranchNo = User.BranchNo,
                       FundAccount = User.AccountID,
                       Password = User.Password,

                       FutuExchType = req.ExchangeType,
                       FutuCode = req.Code,
                       EnEntrustStatus = req.EnEntrustStatus,
                       SortDirection = req.QueryDirection,
                       EntrustNo = req.EntrustNo,
                       EntrustType = req.EntrustType,
                       FutuProductType = req.FutuProductType,
                       RequestNum = req.RequestNum == 0 ? 500 : req.RequestNum,

                       PositionStr = req.PositionStr
                   },
                   (obj, isEnd) =>
                   {
                       Rsp338301 rsp = (Rsp338301)obj;

                       // Same paging rule as QryHold, using this method's captured MethodBase.
                       var isComplete = isEnd;
                       if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                       {
                           isComplete = false;
                           req.PositionStr = rsp.PositionStr;
                           PagingData.GetInstance().EnterQueue(this, current, req, callback);
                       }
                       RspQryOrder cb = new RspQryOrder();
                       cb.UserInfo = User;

                       cb.SessionNo = rsp.SessionNo;
                       cb.EntrustNo = rsp.EntrustNo;
                       cb.EntrustTime = rsp.EntrustTime;
                       cb.EntrustStatus = rsp.EntrustStatus;
                       // For combination orders the arbitrage code replaces the leg code, so the
                       // caller sees the code the order was placed under.
                       cb.EntrustCode = string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.FutuCode : rsp.ArbitCode;
                       cb.CodeName = string.Empty;
                       cb.ExchangeType = rsp.FutuExchType;
                       cb.EntrustBs = rsp.EntrustBs;
                       cb.EntrustKp = rsp.FuturesDirection;
                       cb.EntrustPrice = rsp.FutuEntrustPrice;
                       cb.BusinessAmount = rsp.BusinessAmount;
                       cb.EntrustAmount = rsp.EntrustAmount;
                       // Pending quantity is what is neither filled nor withdrawn: an order for 10
                       // with 3 filled and 2 withdrawn shows 5 pending.
                       cb.GuadanAmount = rsp.EntrustAmount - rsp.BusinessAmount - rsp.WithdrawAmount;
                       cb.WithdrawAmount = rsp.WithdrawAmount;
                       cb.Hedge = rsp.HedgeType;
                       cb.ErrorMessage = rsp.ErrorMessage;
                       cb.ErrorNo = rsp.ErrorNo;
                       cb.ErrorInfo = rsp.ErrorInfo;
                       cb.ConfirmId = rsp.ConfirmId;
                       cb.FundAccount = User.AccountID;
                       cb.BatchNo = rsp.BatchNo;
                       cb.EntrustType = rsp.EntrustType;
                       cb.EntrustProp = rsp.EntrustProp;
                       cb.WeaveType = rsp.WeaveType;
                       cb.FexMinVolume = rsp.FexMinVolume;
                       cb.SpringPrice = rsp.SpringPrice;
                       cb.VolumeCondition = rsp.VolumeCondition;
                       cb.TimeCondition = rsp.TimeCondition;
                       cb.ValidDate = rsp.ValidDate;
                       cb.EntrustReference = rsp.EntrustReference;
                       cb.PositionStr = rsp.PositionStr;
                       cb.CurrDate = rsp.CurrDate;
                       cb.InitDate = rsp.InitDate;
                       // Times with more than six digits are taken to carry milliseconds and are
                       // cut to HHMMSS: 93015250 becomes 93015. Times of six digits or fewer are
                       // left as they are.
                       if (cb.EntrustTime > 999999)
                       {
                           cb.EntrustTime = cb.EntrustTime / 1000;
                       }

                       callback?.Invoke(cb, isComplete);
                   }).Execute(T2Comm);
        }

        /// <summary>
        /// 客户成交查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            // Trade query 338302. Unlike the other paged queries, its cursor is read from
            // _positionStrDictionary under this request's FunctionID, not from req.PositionStr.
            var current = MethodInfo.GetCurrentMethod();
            var treq = new Req338302();
            treq.RequestID = req.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.FundAccount = User.AccountID;
            treq.Password = User.Password;
            treq.FutuExchType = req.ExchangeType;
            treq.FutuCode = req.Code;

            treq.EntrustNo = req.OrderNo;
            // QueryMode is always sent as '0', and a RequestNum of 0 becomes 500.
            treq.QueryMode = '0';
            treq.SortDirection = req.QueryDirection;
            treq.RequestNum = req.RequestNum == 0 ? 500 : req.RequestNum;

            // When a cursor has been stored for this function, the request resumes from it;
            // otherwise PositionStr stays at the request object's default.
            if (_positionStrDictionary.ContainsKey(treq.FunctionID))
            {
                treq.PositionStr = _positionStrDictionary[treq.FunctionID];
            }

            return new RequestHelper<Req338302, Rsp338302>(treq,
                   ((obj, isEnd) =>
                   {
                       Rsp338302 rsp = obj as Rsp338302;


                       // When a page ends with a cursor, it is saved under the FunctionID and also
                       // written into req before the next page is queued, so the queued call reads
                       // the saved value.
                       var isComplete = isEnd;
                       if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                       {
                           isComplete = false;
                           // Updates the existing entry or adds a new one, so each FunctionID
                           // keeps only its latest cursor.
                           if (_positionStrDictionary.ContainsKey(treq.FunctionID))
                           {
                               _positionStrDictionary[treq.FunctionID] = rsp.PositionStr;
                           }
                           else
                           {
                               _positionStrDictionary.Add(treq.FunctionID, rsp.PositionStr);
                           }
                           req.PositionStr = rsp.PositionStr;
                           PagingData.GetInstance().EnterQueue(this, current, req, callback);
                       }

                       var cb = new RspQryBusiness();

                       cb.UserInfo = User;
                       cb.SessionNo = rsp.SessionNo;
                       cb.BusinessId = rsp.BusinessId;
                       cb.BusinessTime = rsp.BusinessTime;
                       cb.EntrustCode = rsp.FutuCode;
                       cb.CodeName = string.Empty;
                       cb.ExchangeType = rsp.FutuExchType;
                       cb.FundAccount = User.AccountID;
                       cb.EntrustBs = rsp.EntrustBs;
                       cb.EntrustKp = rsp.FuturesDirection;
                       cb.BusinessPrice = rsp.FutuBusinessPrice;
                       cb.BusinessFare = rsp.BusinessFare;
                       cb.BusinessAmount = rsp.BusinessAmount;
                       cb.EntrustNo = rsp.EntrustNo;
                       cb.HedgeType = rsp.HedgeType;
                       cb.EntrustReference = rsp.EntrustReference;

                       // The same seven-digit-or-more millisecond trimming as in QryOrder, applied
                       // to BusinessTime.
                       if (cb.BusinessTime > 999999)
                       {
                           cb.BusinessTime = cb.BusinessTime / 1000;
                       }
                       cb.PositionStr = rsp.PositionStr;
                       cb.CurrDate = rsp.CurrDate;
                       cb.InitDate = rsp.InitDate;
                       callback?.Invoke(cb, isComplete);
                   })).Execute(T2Comm);
        }


        /// <summary>
        /// 查询合约信息
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryCodeInfo(ReqCodeInfoField req,
            Action<RspQryHQSnapshot, bool> callback)
        {
            // Contract list query 330851. The pages are chained through PagingData, and the last
            // page logs the CodeCount held by the base class.
            var current = MethodInfo.GetCurrentMethod();

            return new RequestHelper<Req330851, Rsp330851>(
                   new Req330851()
                   {
                       OpBranchNo = User.OpBranchNo,
                       BranchNo = User.BranchNo,
                       OperatorNo = User.OperatorNo,
                       OpEntrustWay = User.OpEntrustWay,
                       FundAccount = User.AccountID,
                       Password = User.Password,
                       UserToken = User.UserToken,

                       FutuCode = req.Code,
                       ExchangeType = req.ExchangeType,
                       RequestNum = req.RequestNum,
                       PositionStr = req.PositionStr
                   },
                   (obj, isEnd) =>
                   {
                       Rsp330851 rsp = obj as Rsp330851;
                       var isComplete = isEnd;
                       // Only the last row of a page decides paging: a cursor queues the next
                       // page; no cursor marks the whole list complete and writes an info log
                       // entry.
                       if (isEnd)
                       {
                           if (!String.IsNullOrEmpty(rsp.PositionStr))
                           {
                               isComplete = false;
                               req.PositionStr = rsp.PositionStr;
                               PagingData.GetInstance().EnterQueue(this, current, req, callback);
                           }
                           else
                           {
                               isComplete = true;
                               NLogger.LogSysInfo("FutuCodeQryCompleted: " + current.ToString() + "CodesCount: " + CodeCount, "");
                           }
                       }
                       // TransformData converts each row into a snapshot. The single-character
                       // type code it carries is then replaced through CodeTypeDict when a mapping
                       // exists; blank or unknown codes are left as they are.
                       RspQryHQSnapshot cb1 = TransformData.FutuCodeInfoToHQCode(rsp);
                       if (!string.IsNullOrWhiteSpace(cb1.HqTypeCode) && CodeTypeDict.ContainsKey(cb1.HqTypeCode))
                       {
                           cb1.HqTypeCode = CodeTypeDict[cb1.HqTypeCode];
                       }
                       callback?.Invoke(cb1, isComplete);
                   }).Execute(T2Comm);

        }

        /// <summary>
        /// 期权委托下单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqEntrust(ReqEntrustField req,
            Action<RspEntrust, bool> callback)
        {
            // Option order entry 338204. Beyond price and quantity it forwards the time, volume
            // and combination conditions, the second and arbitrage codes, and the caller's
            // EntrustReference.
            return new RequestHelper<Req338204, Rsp338204>(
                   new Req338204()
                   {
                       RequestID = req.RequestID,
                       UserToken = User.UserToken,
                       OpBranchNo = User.OpBranchNo,
                       OpEntrustWay = User.OpEntrustWay,
                       BranchNo = User.BranchNo,
                       FundAccount = User.AccountID,
                       Password = User.Password,

                       ExchangeType = req.ExchangeType,
                       FutuCode = req.EntrustCode,
                       EntrustBs = req.EntrustBs,
                       FuturesDirection = req.EntrustKp,
                       HedgeType = req.Hedge,
                       EntrustPrice = req.EntrustPrice,
                       EntrustAmount = req.EntrustAmount,

                       SpringPrice = req.SpringPrice,
                       TimeCondition = req.Time_condition,
                       ValidDate = req.ValidDate,
                       VolumeCondition = req.Volume_condition,
                       WeaveType = req.Weave_type,
                       PtEntrustProp = req.EntrustProp,
                       SecondCode = req.SecondCode,
                       ArbitCode = req.ArbitCode,
                       EntrustReference = req.EntrustReference,
                       FexMinVolume = req.Fex_min_volume
                   },
                   (obj, isEnd) =>
                   {
                       Rsp338204 rsp = (Rsp338204)obj;
                       RspEntrust cb = new RspEntrust();

                       cb.RequestID = rsp.RequestID;
                       cb.ErrorInfo = rsp.ErrorInfo;
                       cb.ErrorNo = rsp.ErrorNo;

                       cb.EntrustNo = rsp.EntrustNo;
                       // When the response has no reference, the caller's EntrustReference is
                       // used, so the caller can still match the reply to its order.
                       cb.EntrustReference = rsp.EntrustRefenrence;
                       if (String.IsNullOrWhiteSpace(cb.EntrustReference))
                       {
                           cb.EntrustReference = req.EntrustReference;
                       }
                       cb.ExchangeType = rsp.ExchangeType;
                       cb.EntrustCode = rsp.FutuCode;
                       cb.EntrustBs = rsp.EntrustBs;
                       cb.EntrustKp = rsp.FuturesDirection;
                       cb.HedgeType = rsp.HedgeType;

                       cb.EntrustAmount = rsp.EntrustAmount;
                       cb.EntrustPrice = rsp.FutuEntrustPrice;

                       cb.EntrustStatus = rsp.EntrustStatus;
                       cb.EntrustTime = rsp.EntrustTime;

                       cb.SecondCode = rsp.SecondCode;
                       cb.ArbitCode = rsp.ArbitCode;
                       cb.EntrustOccasion = rsp.EntrustOccasion;
                       cb.WithdrawReason = rsp.WithdrawReason;
                       cb.FundAccount = User.AccountID;
                       cb.WeaveType = rsp.WeaveType;

                       // A blank contract code in the response is likewise replaced by the one the
                       // caller sent.
                       if (string.IsNullOrWhiteSpace(cb.EntrustCode))
                       {
                           cb.EntrustCode = req.EntrustCode;
                       }
                       callback?.Invoke(cb, isEnd);

                   }).Execute(T2Comm);
        }


        /// <summary>
        /// 委托下单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqOrderInsert(ReqEntrustField req,
            Action<RspEntrust, bool> callback)
        {
            // Plain order entry 338202, with the smaller field set: contract, side, direction,
            // hedge type, quantity, price, property and reference.
            return new RequestHelper<Req338202, Rsp338202>(
                   new Req338202()
                   {
                       RequestID = req.RequestID,
                       UserToken = User.UserToken,
                       OpBranchNo = User.OpBranchNo,
                       OpEntrustWay = User.OpEntrustWay,
                       BranchNo = User.BranchNo,
                       FundAccount = User.AccountID,
                       Password = User.Password,

                       FutuExchType = req.ExchangeType,
                       FutuCode = req.EntrustCode,
                       EntrustBs = req.EntrustBs,
                       FuturesDirection = req.EntrustKp,
                       HedgeType = req.Hedge,
                       EntrustAmount = req.EntrustAmount,
                       FutuEntrustPrice = req.EntrustPrice,
                       EntrustProp = req.EntrustProp,
                       EntrustReference = req.EntrustReference
                   },
                   (obj, isEnd) =>
                   {
                       Rsp338202 rsp = (Rsp338202)obj;
                       RspEntrust cb = new RspEntrust
                       {
                           RequestID = rsp.RequestID,
                           ErrorInfo = rsp.ErrorInfo,
                           ErrorNo = rsp.ErrorNo,

                           EntrustCode = rsp.FutuCode,
                           EntrustNo = rsp.EntrustNo,
                           EntrustKp = rsp.FuturesDirection,
                           EntrustBs = rsp.EntrustBs,
                           EntrustAmount = rsp.EntrustAmount,
                           EntrustPrice = rsp.FutuEntrustPrice,
                           EntrustTime = rsp.EntrustTime,
                           EntrustStatus = rsp.EntrustStatus,
                           FundAccount = User.AccountID,
                           EntrustReference = rsp.EntrustReference,
                           ExchangeType = rsp.FutuExchType,
                           HedgeType = rsp.HedgeType,
                           EntrustOccasion = rsp.EntrustOccasion,
                           WithdrawReason = rsp.WithdrawReason
                       };
                       // As in ReqEntrust, the caller's code and reference fill in any that the
                       // response leaves blank.
                       if (string.IsNullOrWhiteSpace(cb.EntrustCode))
                       {
                           cb.EntrustCode = req.EntrustCode;
                       }
                       if (string.IsNullOrWhiteSpace(cb.EntrustReference))
                       {
                           cb.EntrustReference = req.EntrustReference;
                       }
                       callback?.Invoke(cb, isEnd);

                   }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权撤单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqWithdraw(ReqWithdrawField req,
            Action<RspWithdraw, bool> callback)
        {

            // Cancel 338217. BranchNo is filled from User.OpBranchNo here, and the order is
            // identified by EntrustNo, ConfirmId, SessionNo and the caller's reference.
            return new RequestHelper<Req338217, Rsp338217>(
                   new Req338217()
                   {
                       RequestID = req.RequestID,
                       UserToken = User.UserToken,
                       OpEntrustWay = User.OpEntrustWay,
                       BranchNo = User.OpBranchNo,
                       FundAccount = User.AccountID,
                       Password = User.Password,

                       ExchangeType = req.ExchangeType,
                       EntrustNo = req.EntrustNo,
                       ConfirmId = req.ConfirmId,
                       SessionNo = req.SessionNo,
                       EntrustOccasion = req.EntrustOccasion,
                       EntrustReference = req.EntrustReference
                   },
                   (obj, isEnd) =>
                   {
                       Rsp338217 rsp = (Rsp338217)obj;
                       RspWithdraw cb = new RspWithdraw();

                       cb.RequestID = rsp.RequestID;

                       cb.EntrustNo = rsp.EntrustNo;
                       // OldEntrustNo is given the same EntrustNo value as EntrustNo.
                       cb.OldEntrustNo = rsp.EntrustNo;
                       cb.EntrustReference = rsp.EntrustReference;


                       cb.ExchangeType = rsp.ExchangeType;
                       cb.ConfirmId = rsp.ConfirmId;

                       cb.EntrustCode = rsp.FutuCode;
                       cb.WithdrawAmount = rsp.WithdrawAmount;

                       cb.EntrustStatus = rsp.EntrustStatus;
                       cb.EntrustTime = rsp.EntrustTime;

                       cb.ErrorNo = rsp.ErrorNo;
                       cb.ErrorInfo = rsp.ErrorInfo;

                       callback?.Invoke(cb, isEnd);
                   }).Execute(T2Comm);

        }


        /// <summary>
        /// 历史委托查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryHisOrder(ReqHisOrderField req,
            Action<RspHisOrder, bool> callback)
        {
            // Historical order query 339852 over a date range, paged by the same PositionStr rule.
            // Note that this request type takes req.RequestId.
            var current = MethodInfo.GetCurrentMethod();

            return new RequestHelper<Req339852, Rsp339852>(
                   new Req339852()
                   {
                       RequestID = req.RequestId,
                       UserToken = User.UserToken,
                       OpBranchNo = User.OpBranchNo,
                       BranchNo = User.BranchNo,
                       OpEntrustWay = User.OpEntrustWay,
                       Password = User.Password,
                       FundAccount = User.AccountID,
                       BeginDate = req.BeginDate,
                       EndDate = req.EndDate,
                       QueryDirection = req.QueryDirection,
                       SortDirection = req.SortDirection,
                       RequestNum = req.RequestNum,
                       PositionStr = req.PositionStr
                   },
                   (obj, isEnd) =>
                   {
                       Rsp339852 rsp = (Rsp339852)obj;
                       RspHisOrder cb = new RspHisOrder();

                       cb.RequestID = rsp.RequestID;
                       cb.ErrorNo = rsp.ErrorNo;
                       cb.ErrorInfo = rsp.ErrorInfo;
                       cb.InitDate = rsp.InitDate;
                       cb.EntrustNo = rsp.EntrustNo;
                       cb.FundAccount = rsp.FundAccount;
                       cb.ClientName = rsp.ClientName;
                       cb.ExchageType = rsp.ExchageType;
                       cb.FuturesAccount = rsp.FuturesAccount;
                       cb.Code = rsp.Code;
                       cb.MoneyType = rsp.MoneyType;
                       cb.EntrustPrice = rsp.FutuEntrustPrice;
                       cb.FuturesDirection = rsp.FuturesDirection;
                       cb.EntrustBs = rsp.EntrustBs;
                       cb.HedgeType = rsp.HedgeType;
                       cb.EntrustStatus = rsp.EntrustStatus;
                       cb.EntrustTime = rsp.EntrustTime;
                       cb.ReportTime = rsp.ReportTime;
                       // AmountPerHand is converted to double for the API type.
                       cb.AmountPerHand = (double)rsp.AmountPerHand;
                       cb.BusinessAmount = rsp.BusinessAmount;
                       cb.EntrustAmount = rsp.EntrustAmount;
                       cb.WithdrawAmount = rsp.WithdrawAmount;
                       cb.CurrEntrustMargin = rsp.CurrEntrustMargin;
                       cb.EntrustType = rsp.EntrustType;
                       cb.ConfirmId = rsp.ConfirmId;
                       cb.CurrEntrustFare = rsp.CurrEntrustFare;
                       cb.ForcedropReason = rsp.ForcedropReason;
                       cb.BatchNo = rsp.BatchNo;
                       cb.ErrorMessage = rsp.ErrorMessage;
                       cb.BusinessBalance = rsp.BusinessBalance;
                       cb.EntrustProp = rsp.EntrustProp;
                       cb.ArbitCode = rsp.ArbitCode;
                       cb.SecondCode = rsp.SecondCode;
                       cb.WeaveType = rsp.WeaveType;
                       cb.SpringPrice = rsp.SpringPrice;
                       cb.TimeCondition = rsp.TimeCondition;
                       cb.ValidDate = rsp.ValidDate;
                       cb.VolumeCondition = rsp.VolumeCondition;
                       cb.FexMinVolume = rsp.FexMinVolume;
                       cb.FutuProductType = rsp.FutuProductType;
                       cb.FoptType = rsp.FoptType;
                       cb.ExercisePrice = rsp.ExercisePrice;
                       cb.UnderlyingCode = rsp.UnderlyingCode;


                       cb.PositionStr = rsp.PositionStr;
                       var isComplete = isEnd;
                       // The paging test reads the cursor copied onto cb, which equals
                       // rsp.PositionStr.
                       if (isEnd && !string.IsNullOrEmpty(cb.PositionStr))
                       {
                           isComplete = false;
                           req.PositionStr = cb.PositionStr;
                           PagingData.GetInstance().EnterQueue(this, current, req, callback);
                       }
                       // The callback is invoked directly, so it must not be null.
                       callback(cb, isComplete);
                   }).Execute(T2Comm);
        }

        /// <summary>
        /// 历史成交查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryHisTrade(ReqHisTradeField req,
            Action<RspHisTrade, bool> callback)
        {
            // Historical trade query 339853 over a date range, with the same paging rule.
            var current = MethodInfo.GetCurrentMethod();

            return new RequestHelper<Req339853, Rsp339853>(
                   new Req339853()
                   {
                       RequestID = req.RequestID,
                       UserToken = User.UserToken,
                       OpBranchNo = User.OpBranchNo,
                       BranchNo = User.BranchNo,
                       OpEntrustWay = User.OpEntrustWay,
                       Password = User.Password,
                       FundAccount = User.AccountID,
                       BeginDate = req.BeginDate,
                       EndDate = req.EndDate,
                       RequestNum = req.RequestNum,
                       PositionStr = req.PositionStr
                   },
                   (obj, isEnd) =>
                   {
                       var rsp = (Rsp339853)obj;
                       var cb = new RspHisTrade();

                       cb.RequestID = rsp.RequestID;
                       cb.ErrorNo = rsp.ErrorNo;
                       cb.ErrorInfo = rsp.ErrorInfo;
                       cb.InitDate = rsp.InitDate;
                       cb.SerialNo = rsp.SerialNo;
                       cb.EntrustNo = rsp.EntrustNo;
                       cb.ExchangeType = rsp.ExchangeType;
                       cb.FuturesAccount = rsp.FuturesAccount;
                       cb.Code = rsp.Code;
                       cb.MoneyType = rsp.MoneyType;
                       cb.FuturesDirection = rsp.FuturesDirection;
                       cb.EntrustBs = rsp.EntrustBs;
                       cb.BusinessPrice = rsp.BusinessPrice;
                       cb.AmountPerHand = (double)rsp.AmountPerHand;
                       cb.BusinessTime = rsp.BusinessTime;
                       cb.BusinessAmount = rsp.BusinessAmount;
                       cb.BusinessFare = rsp.BusinessFare;
                       cb.DropIncome = rsp.DropIncome;
                       cb.DropIncomeFloat = rsp.DropIncomeFloat;
                       cb.BusinessId = rsp.BusinessId;
                       cb.FutuProductType = rsp.FutuProductType;
                       cb.FoptType = rsp.FoptType;
                       cb.ExercisePrice = rsp.ExercisePrice;
                       cb.UnderlyingCode = rsp.UnderlyingCode;

                       cb.PositionStr = rsp.PositionStr;

                       cb.HedgeType = rsp.HedgeType;

                       var isComplete = isEnd;
                       if (isEnd && !string.IsNullOrEmpty(cb.PositionStr))
                       {
                           isComplete = false;
                           req.PositionStr = cb.PositionStr;
                           PagingData.GetInstance().EnterQueue(this, current, req, callback);
                       }
                       callback(cb, isComplete);
                   }).Execute(T2Comm);
        }


        /// <summary>
        /// 历史出入金查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryHisTransfer(ReqHisTransferQry req,
           Action<RspHisTransfer, bool> callback)
        {
            // Historical bank transfer query 339204 filtered by date, bank, money type and
            // account. It pages by the same rule and attaches User to every row.
            var current = MethodInfo.GetCurrentMethod();

            return new RequestHelper<Req339204, Rsp339204>(
                   new Req339204()
                   {
                       RequestID = req.RequestID,

                       OpBranchNo = User.OpBranchNo,
                       OpEntrustWay = User.OpEntrustWay,
                       BranchNo = User.BranchNo,
                       Password = User.Password,
                       UserToken = User.UserToken,
                       FundAccount = User.AccountID,
                       StartDate = req.StartDate,
                       EndDate = req.EndDate,
                       BankNo = req.BankNo,
                       PositionStr = req.PositionStr,
                       RequestNum = req.RequestNum,
                       QueryType = req.QueryType,
                       SortDirection = req.SortDirection,
                       BankAccount = req.BankAccount,
                       MoneyType = req.MoneyType
                   },
                  (obj, isEnd) =>
                  {
                      var rsp = (Rsp339204)obj;
                      var cb = new RspHisTransfer();

                      cb.RequestID = rsp.RequestID;
                      cb.ErrorNo = rsp.ErrorNo;
                      cb.ErrorInfo = rsp.ErrorInfo;

                      cb.BranchNo = User.BranchNo;
                      cb.InitDate = rsp.InitDate;
                      cb.CurrDate = rsp.CurrDate;
                      cb.EntrustTime = rsp.EntrustTime;
                      cb.BankNo = rsp.BankNo;
                      cb.BankName = rsp.BankName;
                      cb.EntrustNo = rsp.EntrustNo;
                      cb.BusinessType = rsp.BusinessType;
                      cb.TransType = rsp.TransType;
                      cb.SourceFlag = rsp.SourceFlag;
                      cb.MoneyType = rsp.MoneyType;
                      cb.OccurBalance = rsp.OccurBalance;
                      cb.EntrustStatus = rsp.EntrustStatus;
                      cb.BktransStatus = rsp.BktransStatus;
                      cb.BankErrorInfo = rsp.BankErrorInfo;

                      cb.PositionStr = rsp.PositionStr;

                      cb.User = User;

                      var isComplete = isEnd;
                      if (isEnd && !string.IsNullOrEmpty(cb.PositionStr))
                      {
                          isComplete = false;
                          req.PositionStr = cb.PositionStr;
                          PagingData.GetInstance().EnterQueue(this, current, req, callback);
                      }
                      callback(cb, isComplete);
                  }).Execute(T2Comm);
        }


        /// <summary>
        /// 查询合约当前行情
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Current quote for one contract through 330850. HQTool converts the row, and the
            // result is tagged as futures business.
            return new RequestHelper<Req330850, Rsp330850>(new Req330850()
            {
                UserToken = User.UserToken,
                OpBranchNo = User.OpBranchNo,
                BranchNo = User.BranchNo,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                FundAccount = User.AccountID,
                FutuCode = req.Code,
                FutuExchType = req.ExchangeType
            },
              (obj, isEnd) =>
              {
                  Rsp330850 rsp = obj as Rsp330850;
                  var cb = HQTool.HQTranstfer(rsp);
                  cb.BusiType = BusiType.Futures;
                  callback.Invoke(cb, isEnd);
              }).Execute(T2Comm);
        }

        /// <summary>
        /// 出入金请求
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqBankTransfer(ReqBankTransfer req, Action<RspBankTransfer, bool> callback)
        {
            // Bank transfer request 332200 with both fund and bank passwords. User.SysnodeId is
            // passed to RequestHelper as an extra argument, which no other request in this class
            // supplies.
            return new RequestHelper<Req332200, Rsp332200>(new Req332200()
            {
                RequestID = req.RequestID,


                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken,

                MoneyType = req.MoneyType,
                BankNo = req.BankNo,
                TransferDirection = req.TransferDirection,

                OccurBalance = req.OccurBalance,
                FundPassword = req.FundPassword,
                BankPassword = req.BankPassword,
                remark = req.remark
            },
             (obj, isEnd) =>
             {
                 var rsp = (Rsp332200)obj;
                 var cb = new RspBankTransfer();

                 cb.RequestID = rsp.RequestID;
                 cb.ErrorNo = rsp.ErrorNo;
                 cb.ErrorInfo = rsp.ErrorInfo;

                 cb.EntrustNo = rsp.EntrustNo;
                 cb.BankNo = rsp.BankNo;
                 cb.MoneyType = rsp.MoneyType;
                 cb.OccurBalance = rsp.OccurBalance;


                 callback.Invoke(cb, isEnd);

             }, User.SysnodeId).Execute(T2Comm);
        }

        /// <summary>
        /// 系统登入
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqSysLogin(ReqSysLogin req, Action<RspSysLogin, bool> callback)
        {
            // System login 330000 needs only OpBranchNo and OpEntrustWay from User. It reports the
            // server's dates, time and system status.
            return new RequestHelper<Req330000, Rsp330000>(
                new Req330000
                {
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay
                },
                (obj, isEnd) =>
                {
                    Rsp330000 rsp = (Rsp330000)obj;
                    RspSysLogin cb = new RspSysLogin();

                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;

                    cb.InitDate = rsp.InitDate;
                    cb.SysStatus = rsp.SysStatus;
                    cb.CurrDate = rsp.CurrDate;
                    cb.CurrTime = rsp.CurrTime;

                    callback.Invoke(cb, isEnd);

                }).Execute(T2Comm);
        }


        /// <summary>
        /// 期权品种查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqExchangeQry(ReqExchangeQry req, Action<RspFutuExchangeQry, bool> callback)
        {
            // Exchange list query 338314 for one exchange type. It returns names, money type,
            // status and entrust kinds.
            return new RequestHelper<Req338314, Rsp338314>(
                new Req338314()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,

                    FutuExchType = req.ExchangeType
                },
                (obj, isEnd) =>
                {
                    Rsp338314 rsp = (Rsp338314)obj;
                    RspFutuExchangeQry cb = new RspFutuExchangeQry();

                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;

                    cb.FutuExchType = rsp.FutuExchType;
                    cb.ExchangeName = rsp.ExchangeName;
                    cb.MoneyType = rsp.MoneyType;
                    cb.InitDate = rsp.InitDate;
                    cb.EntrustKind = rsp.EntrustKind;
                    cb.ExchangeStatus = rsp.ExchangeStatus;

                    callback.Invoke(cb, isEnd);

                }).Execute(T2Comm);
        }
        /// <summary>
        /// 账单信息查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqBillInfoQry(ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback)
        {
            // Statement query 339851 for a date range, money type, total type and language.
            // Content carries the statement text and CheckTabData is passed through.
            return new RequestHelper<Req339851, Rsp339851>(
                new Req339851()
                {
                    RequestID = req.RequestID,
                    UserToken = User.UserToken,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    FundAccount = User.AccountID,
                    Password = User.Password,

                    BeginDate = req.BeginDate,
                    EndDate = req.EndDate,
                    MoneyType = req.MoneyType,
                    TotalType = req.TotalType,
                    LanguageType = req.LanguageType
                },
                (obj, isEnd) =>
                {
                    Rsp339851 rsp = (Rsp339851)obj;
                    RspBillInfoQry cb = new RspBillInfoQry();
                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;

                    cb.Content = rsp.Content; //账单信息
                    cb.CheckTabData = rsp.CheckTabData;
                    callback.Invoke(cb, isEnd);

                }).Execute(T2Comm);

        }

        /// <summary>
        /// 确认账单信息
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqBillInfoConfirm(ReqBillInfoConfirm req, Action<RspBillInfoConfirm, bool> callback)
        {
            // Statement confirmation 331851 sends only session credentials. The callback reports
            // BillFlag and the User's account.
            return new RequestHelper<Req331851, Rsp331851>(
                 new Req331851()
                 {
                     RequestID = req.RequestID,

                     UserToken = User.UserToken,
                     OpBranchNo = User.OpBranchNo,
                     OpEntrustWay = User.OpEntrustWay,
                     BranchNo = User.BranchNo,
                     FundAccount = User.AccountID,
                     Password = User.Password

                 },
                 (obj, isEnd) =>
                 {
                     Rsp331851 rsp = (Rsp331851)obj;
                     RspBillInfoConfirm cb = new RspBillInfoConfirm();

                     cb.RequestID = rsp.RequestID;
                     cb.ErrorNo = rsp.ErrorNo;
                     cb.ErrorInfo = rsp.ErrorInfo;

                     cb.FundAccount = User.AccountID;
                     cb.BillFlag = rsp.BillFlag;
                     callback.Invoke(cb, isEnd);
                 }).Execute(T2Comm);
        }


        /// <summary>
        /// 历史资金账户查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqHisTradingAccountQry(ReqHisTradingAccountQry req,
            Action<RspFutuHisTradingAccountQry, bool> callback)
        {
            // Historical account query 339854 for one QueryDate and money type. It returns
            // balances, income, margins and risk rates for that day.
            return new RequestHelper<Req339854, Rsp339854>(new Req339854()
            {

                RequestID = req.RequestID,

                UserToken = User.UserToken,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,

                QueryDate = req.QueryDate,
                MoneyType = req.MoneyType
            },
                (obj, isEnd) =>
                {
                    Rsp339854 rsp = (Rsp339854)obj;
                    RspFutuHisTradingAccountQry cb = new RspFutuHisTradingAccountQry();

                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;


                    cb.FundAccount = rsp.FundAccount;
                    cb.ClientId = rsp.ClientId;
                    cb.ClientName = rsp.ClientName;
                    cb.BeginBalance = rsp.BeginBalance;
                    cb.CurrentBalance = rsp.CurrentBalance;
                    cb.SumIncome = rsp.SumIncome;
                    cb.SumIncomeFloat = rsp.SumIncomeFloat;
                    cb.HoldIncome = rsp.HoldIncome;
                    cb.HoldIncomeFloat = rsp.HoldIncomeFloat;
                    cb.DropIncome = rsp.DropIncome;
                    cb.DropIncomeFloat = rsp.DropIncomeFloat;
                    cb.ClientRiskRate = rsp.ClientRiskRate;
                    cb.ExchRiskRate = rsp.ExchRiskRate;
                    cb.BeginHoldMargin = rsp.BeginHoldMargin;
                    cb.HoldMargin = rsp.HoldMargin;
                    cb.BeginExchHoldMargin = rsp.BeginExchHoldMargin;
                    cb.ExchHoldMargin = rsp.ExchHoldMargin;
                    cb.AdditionalMargin = rsp.AdditionalMargin;
                    cb.LateFee = rsp.LateFee;
                    cb.LatefeeRate = rsp.LatefeeRate;
                    cb.PaymentBalance = rsp.PaymentBalance;
                    cb.TotalHoldBalance = rsp.TotalHoldBalance;
                    cb.TotalFare = rsp.TotalFare;
                    cb.InBalance = rsp.InBalance;
                    cb.OutBalance = rsp.OutBalance;
                    cb.EnableBalance = rsp.EnableBalance;

                    callback.Invoke(cb, isEnd);


                }).Execute(T2Comm);
        }

        /// <summary>
        /// 客户最高位置偏好标的查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqHighSidePrefercodeQry(ReqHighSidePreferFutucodeQry req,
            Action<RspHighSidePreferFutucodeQry, bool> callback)
        {
            // Preferred-contract query 338331, paged by the caller's PositionStr. The cursor is
            // passed back on cb but not requeued here.
            return new RequestHelper<Req338331, Rsp338331>(new Req338331()
            {

                RequestID = req.RequestID,

                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken,

                RequestNum = req.RequestNum,
                PositionStr = req.PositionStr
            },
                (obj, isEnd) =>
                {
                    Rsp338331 rsp = (Rsp338331)obj;
                    RspHighSidePreferFutucodeQry cb = new RspHighSidePreferFutucodeQry();

                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;

                    cb.PositionStr = rsp.PositionStr;
                    cb.FutuExchType = rsp.FutuExchType;
                    cb.FutuCode = rsp.FutuCode;
                    cb.RuleNo = rsp.RuleNo;

                    callback.Invoke(cb, isEnd);


                }).Execute(T2Comm);
        }
        /// <summary>
        /// 客户消息查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryClientNotice(ReqClientNotice req, Action<RspClientNotice, bool> callback)
        {
            // Client notice query 338422. The response's MessageType is copied straight into Type,
            // whereas the push path in SubscribeNotice casts its value to char.
            return new RequestHelper<Req338422, Rsp338422>(new Req338422()
            {
                RequestID = req.RequestID,


                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken
            },
                (obj, isEnd) =>
                {
                    Rsp338422 rsp = (Rsp338422)obj;
                    RspClientNotice cb = new RspClientNotice();

                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;

                    cb.FundAccount = rsp.FundAccount;
                    cb.Type = rsp.MessageType;
                    cb.Title = rsp.MessageTitle;
                    cb.Content = rsp.Content;
                    cb.Date = rsp.InitDate;
                    cb.Time = rsp.UpdateTime;

                    callback.Invoke(cb, isEnd);

                }).Execute(T2Comm);
        }
        /// <summary>
        /// 互换申请
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqSwapAction(ReqSwapAction req, Action<RspSwapAction, bool> callback)
        {
            // Swap request 338423 with the caller's AskBalance. FuswapType '3' and FuswapFlag '1'
            // are fixed constants for every call.
            return new RequestHelper<Req338423, Rsp338423>(new Req338423()
            {
                RequestID = req.RequestID,


                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken,

                AskBalance = req.AskBalance,
                FuswapType = '3',
                FuswapFlag = '1'
            },
                (obj, isEnd) =>
                {
                    Rsp338423 rsp = (Rsp338423)obj;
                    RspSwapAction cb = new RspSwapAction();

                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;

                    cb.FundAccount = rsp.FundAccount;
                    cb.FuswapFlag = rsp.FuswapFlag;
                    cb.FuswapType = rsp.FuswapType;
                    cb.AskBalance = rsp.AskBalance;

                    callback.Invoke(cb, isEnd);

                }).Execute(T2Comm);
        }

        /// <summary>
        /// 互换查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqSwapQry(ReqSwapQry req, Action<RspSwapQry, bool> callback)
        {
            // Swap query 338424 needs only session credentials; each row reports a request's time,
            // serial number, flags, amount and status.
            return new RequestHelper<Req338424, Rsp338424>(new Req338424()
            {
                RequestID = req.RequestID,


                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken
            },
               (obj, isEnd) =>
               {
                   Rsp338424 rsp = (Rsp338424)obj;
                   RspSwapQry cb = new RspSwapQry();

                   cb.RequestID = rsp.RequestID;
                   cb.ErrorNo = rsp.ErrorNo;
                   cb.ErrorInfo = rsp.ErrorInfo;

                   cb.FundAccount = rsp.FundAccount;
                   cb.InitDate = rsp.InitDate;
                   cb.CurrDate = rsp.CurrDate;
                   cb.FuswapTime = rsp.FuswapTime;
                   cb.SerialNo = rsp.SerialNo;
                   cb.FuswapFlag = rsp.FuswapFlag;
                   cb.FuswapType = rsp.FuswapType;
                   cb.AskBalance = rsp.AskBalance;
                   cb.FuswapStatus = rsp.FuswapStatus;

                   callback.Invoke(cb, isEnd);

               }).Execute(T2Comm);
        }

        /// <summary>
        /// 互换撤销
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqSwapCancel(RspSwapCancel req, Action<RspSwapCancel, bool> callback)
        {
            // Swap cancel 338425 takes a RspSwapCancel as its request and uses only its SerialNo.
            return new RequestHelper<Req338425, Rsp338425>(new Req338425()
            {
                RequestID = req.RequestID,


                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken,

                SerialNo = req.SerialNo
            },
               (obj, isEnd) =>
               {
                   Rsp338425 rsp = (Rsp338425)obj;
                   RspSwapCancel cb = new RspSwapCancel();

                   cb.RequestID = rsp.RequestID;
                   cb.ErrorNo = rsp.ErrorNo;
                   cb.ErrorInfo = rsp.ErrorInfo;

                   cb.FundAccount = rsp.FundAccount;
                   cb.InitDate = rsp.InitDate;
                   cb.CurrDate = rsp.CurrDate;
                   cb.FuswapTime = rsp.FuswapTime;
                   cb.SerialNo = rsp.SerialNo;
                   cb.FuswapFlag = rsp.FuswapFlag;
                   cb.FuswapType = rsp.FuswapType;
                   cb.AskBalance = rsp.AskBalance;
                   cb.FuswapStatus = rsp.FuswapStatus;

                   callback.Invoke(cb, isEnd);

               }).Execute(T2Comm);
        }


        /// <summary>
        /// 期权组合行情查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryFutuCombineCode(ReqCombineCodeQry req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Combination contract list 330853, paged by the usual rule using the captured
            // MethodBase.
            MethodBase current = MethodInfo.GetCurrentMethod();
            return new RequestHelper<Req330853, Rsp330853>(new Req330853()
            {
                ArbitCode = req.ArbitCode,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                FutuExchType = req.ExchangeType,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                PositionStr = req.PositionStr,
                RequestID = req.RequestID,
                RequestNum = req.RequestNum,
                UserToken = User.UserToken
            },
                (obj, isEnd) =>
                {
                    Rsp330853 rsp = (Rsp330853)obj;
                    RspQryHQSnapshot cb = new RspQryHQSnapshot();

                    cb.Code = rsp.ArbitCode;
                    cb.TickSize = rsp.FutuPriceStep;
                    cb.PriceStep = rsp.FutuPriceStep;
                    cb.MaxLimitedAmount = rsp.MaxLimitAmount;
                    // A zero minimum order quantity is reported as 1, so callers never see a
                    // minimum of 0.
                    cb.MinLimitedAmount = rsp.MinLimitAmount == 0 ? 1 : rsp.MinLimitAmount;
                    cb.ExchangeType = rsp.FutuExchType;
                    cb.OriginalExchangeType = rsp.FutuExchType;
                    // Every row is marked ProductType '3' and BusiType.Combine.
                    cb.ProductType = '3';
                    cb.BusiType = BusiType.Combine;

                    // The display name depends on the exchange type text: one containing "F2" gets
                    // the first fixed name, otherwise one containing "F1" gets the second, and any
                    // other leaves CodeName unset.
                    if (!string.IsNullOrEmpty(rsp.FutuExchType) && rsp.FutuExchType.IndexOf("F2") != -1) cb.CodeName = "大连组合合约";
                    else if (!string.IsNullOrEmpty(rsp.FutuExchType) && rsp.FutuExchType.IndexOf("F1") != -1) cb.CodeName = "郑州组合合约";

                    var isComplete = isEnd;
                    if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        isComplete = false;
                        req.PositionStr = rsp.PositionStr;
                        PagingData.GetInstance().EnterQueue(this, current, req, callback);
                    }
                    // Only rows whose ArbitStatus is 'N' are delivered; any other status calls
                    // back with null but the same completion flag, so callbacks must accept a null
                    // snapshot.
                    if (rsp.ArbitStatus == 'N')
                    {
                        callback?.Invoke(cb, isComplete);
                    }
                    else//休市
                    {
                        callback?.Invoke(null, isComplete);
                    }
                }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权组合合约行情查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryCombineCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            // Quote for one combination contract through 330854. The best bid and ask, the highs
            // and lows, the limits and the total amounts are mapped into a snapshot tagged as a
            // combination.
            return new RequestHelper<Req330854, Rsp330854>(new Req330854()
            {
                ArbitCode = req.Code,
                FutuExchType = req.ExchangeType,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OpStation = User.FrontAddress,
                Password = User.Password,
                UserToken = User.UserToken
            },
                (obj, isEnd) =>
                {
                    var rsp = (Rsp330854)obj;
                    var cb = new RspQryHQSnapshot
                    {
                        ProductType = '3',
                        ExchangeType = rsp.FutuExchType,
                        Code = rsp.ArbitCode,
                        BuyPx = rsp.HighBuyPrice,   //买价1 
                        SalePx = rsp.LowSellPrice,  //卖价1
                        BuyAmount = rsp.HighBuyAmount,
                        SaleAmount = rsp.LowSellAmount,
                        HighPx = rsp.FutuHighPrice,
                        LowPx = rsp.FutuLowPrice,
                        UpPx = rsp.UplimitedPrice,
                        DownPx = rsp.DownlimitedPrice,
                        TotalOfferqty = rsp.TotalBuyAmount,     //买总量
                        TotalBidqty = rsp.TotalSellAmount,
                        BusiType = BusiType.Combine

                    };
                    callback.Invoke(cb, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>
        /// 出入金定金请求
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqFunddDrawer(ReqFundDrawer req, Action<RspFundDrawer, bool> callback)
        {
            // Deposit and withdrawal request 338418, sent with the account, direction and amount.
            // The callback returns only SerialNo and the error fields.
            return new RequestHelper<Req338418, Rsp338418>(new Req338418()
            {
                RequestID = req.RequestID,
                DrawerDirection = req.DrawerDirection,
                FundAccount = User.AccountID,
                OccurBalance = req.OccurBalance,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                UserToken = User.UserToken
            },
               (obj, isEnd) =>
               {
                   Rsp338418 rsp = (Rsp338418)obj;
                   var cb = new RspFundDrawer();
                   cb.ErrorInfo = rsp.ErrorInfo;
                   cb.ErrorNo = rsp.ErrorNo;
                   cb.RequestID = rsp.RequestID;
                   cb.SerialNo = rsp.SerialNo;
                   callback?.Invoke(cb, isEnd);
               }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权行权申请
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqExecOrderInsert(ReqExecOrderInsert req, Action<RspExerciseOrderInsertField, bool> callback)
        {
            // Exercise request 338205, built field by field from the caller's request and the User
            // session. FundAccount is assigned twice with the same User.AccountID.
            var fun = new Req338205();
            fun.ApplyAmount = req.ApplyAmount;
            fun.ApplyFlag = req.ApplyFlag;
            fun.ApplyReserveFlag = req.ApplyReserveFlag;
            fun.ApplyReserveFoptFlag = req.ApplyReserveFoptFlag;
            fun.AutoDropFlag = req.AutoDropFlag;
            fun.BranchNo = User.BranchNo;
            fun.EntrustOccasion = req.EntrustOccasion;
            fun.ExecReportType = req.ExecReportType;
            fun.ExerciseReference = req.ExerciseReference;
            fun.FundAccount = User.AccountID;
            fun.FutuCode = req.Code;
            fun.FutuExchType = req.ExchangeType;
            fun.FuturesAccount = req.FuturesAccount;
            fun.FuturesDirection = req.FuturesDirection;
            fun.HedgeType = req.HedgeType;
            fun.OpEntrustWay = User.OpEntrustWay;
            fun.Password = User.Password;
            fun.RequestID = req.RequestID;
            fun.FundAccount = User.AccountID;
            fun.UserToken = User.UserToken;
            return new RequestHelper<Req338205, Rsp338205>(fun,
                (obj, isEnd) =>
                {
                    var rsp = (Rsp338205)obj;
                    var cb = new RspExerciseOrderInsertField();
                    cb.RequestID = rsp.RequestID;
                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.AccountID = rsp.FundAccount;
                    cb.SessionID = rsp.SessionNo;
                    // The numeric ExerciseNo becomes the string order id, and ApplyAmount is
                    // converted to double as the order volume.
                    cb.ExerciseOrderSysID = rsp.ExerciseNo.ToString();
                    cb.ExerciseRef = rsp.ExerciseReference;
                    cb.ExchangeID = rsp.FutuExchType;
                    cb.InstrumentID = rsp.FutuCode;
                    cb.OrderVolume = (double)rsp.ApplyAmount;
                    cb.ExerciseType = rsp.ApplyFlag;
                    cb.HedgeType = rsp.HedgeType;
                    cb.OrderStatus = rsp.EntrustStatus;
                    cb.InsertTime = rsp.EntrustTime;
                    callback.Invoke(cb, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权行权撤单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqExecOrderAction(ReqExerciseOrderActionField req, Action<RspExerciseOrderActionField, bool> callback)
        {
            // Converts the caller's exchange id to the server form in place, so the caller's req
            // holds the server form after this call. The response's exchange type is converted
            // back with ExchangeIdToLocal.
            req.ExchangeType = Util.ExchangeIdToServer(req.ExchangeType);
            // The caller's BrokerOrderID is sent as ConfirmId, next to ExerciseNo and SessionNo,
            // to identify the exercise to cancel.
            var fun = new Req338206()
            {
                ApplyAmount = req.ApplyAmount,
                ApplyFlag = req.ApplyFlag,
                BranchNo = User.BranchNo,
                ConfirmId = req.BrokerOrderID,
                EntrustOccasion = req.EntrustOccasion,
                ExecReportType = req.ExecReportType,
                ExerciseNo = req.ExerciseNo,
                ExerciseReference = req.ExerciseReference,
                FundAccount = User.AccountID,
                FutuCode = req.Code,
                FutuExchType = req.ExchangeType,
                FuturesAccount = req.FuturesAccount,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                RequestID = req.RequestID,
                SessionNo = req.SessionNo,
                UserToken = User.UserToken,
            };
            return new RequestHelper<Req338206, Rsp338206>(fun,
         (obj, isEnd) =>
         {
             var rsp = (Rsp338206)obj;
             // An ExerciseNo of 0 is reported as an empty id rather than "0".
             var cb = new RspExerciseOrderActionField()
             {
                 AccountID = rsp.FundAccount,
                 ExchangeID = Util.ExchangeIdToLocal(rsp.FutuExchType),
                 ExerciseOrderSysID = rsp.ExerciseNo == 0 ? "" : rsp.ExerciseNo.ToString(),
                 ExerciseRef = rsp.ExerciseReference,
                 SessionID = rsp.SessionNo,
                 OrderStatus = rsp.EntrustStatus,
                 ErrorInfo = rsp.ErrorInfo,
                 ErrorNo = rsp.ErrorNo,
                 RequestID = rsp.RequestID,
             };

             callback?.Invoke(cb, isEnd);



         }).Execute(T2Comm);
        }


        /// <summary>
        /// 期权行权流水查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqQryExercise(ReqExpireSerialQry req, Action<RspExpireSerialQry, bool> callback)
        {
            // Exercise record query 338328 filtered by contract, exercise number and hedge type,
            // paged by the caller's cursor without requeueing.
            var fun = new Req338328()
            {
                BranchNo = User.BranchNo,
                ExecReportType = req.ExecReportType,
                ExerciseNo = req.ExerciseNo,
                FundAccount = User.AccountID,
                FutuCode = req.Code,
                FutuExchType = req.ExchangeType,
                FuturesAccount = req.FuturesAccount,
                HedgeType = req.HedgeType,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                PositionStr = req.PositionStr,
                RequestID = req.RequestID,
                RequestNum = req.RequestNum,
                SortDirection = req.SortDirection,
                UserToken = User.UserToken
            };
            return new RequestHelper<Req338328, Rsp338328>(fun,

                (obj, isEnd) =>
                {
                    var resq = (Rsp338328)obj;
                    // InsertDate comes from User.InitDate, which ReqLogin sets, and
                    // PositionDirection is fixed at ' '. Pre-frozen margin and fare become
                    // FrozenMargin and FrozenCommission.
                    var cb = new RspExpireSerialQry()
                    {
                        AccountID = resq.FundAccount,
                        ErrorInfo = resq.ErrorInfo,
                        ErrorNo = resq.ErrorNo,
                        ErrorMsg = resq.ErrorInfo,
                        ExchangeID = Util.ExchangeIdToLocal(resq.FutuExchType),
                        ExerciseOrderSysID = resq.ExerciseNo == 0 ? string.Empty : resq.ExerciseNo.ToString(),
                        ExerciseRef = resq.ExerciseReference,
                        HedgeType = resq.HedgeType,
                        InstrumentID = resq.FutuCode,
                        OrderStatus = resq.EntrustStatus,
                        OrderVolume = (double)resq.ApplyAmount,
                        ExerciseType = resq.ApplyFlag,
                        InsertDate = User.InitDate,
                        InsertTime = resq.ExerciseTime,
                        SessionID = resq.SessionNo,
                        PositionDirection = ' ',
                        FrozenMargin = resq.ExecPreFrozenMargin,
                        FrozenCommission = resq.ExecPreFrozenFare,
                    };
                    callback?.Invoke(cb, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权询价申请
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqForQuoteInsert(ReqForQuoteInsert req, Action<RspFutuForQuoteInsert, bool> callback)
        {
            // Request for quote 338218. The callback returns the entrust number, the quote
            // reference and the session number.
            return new RequestHelper<Req338218, Rsp338218>(new Req338218()
            {

                BranchNo = User.BranchNo,
                ForquoteReference = req.ForquoteReference,
                FundAccount = User.AccountID,
                FutuCode = req.Code,
                FutuExchType = req.ExchangeType,
                FuturesAccount = req.FuturesAccount,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                RequestID = req.RequestID,
                UserToken = User.UserToken
            },
             (obj, isEnd) =>
             {
                 Rsp338218 rsp = (Rsp338218)obj;
                 RspFutuForQuoteInsert cb = new RspFutuForQuoteInsert();
                 cb.RequestID = rsp.RequestID;
                 cb.ErrorNo = rsp.ErrorNo;
                 cb.ErrorInfo = rsp.ErrorInfo;
                 cb.EntrustNo = rsp.EntrustNo;   //合同号
                 cb.ForquoteReference = rsp.ForquoteReference;  //询价应答引用
                 cb.SessionNo = rsp.SessionNo;
                 callback.Invoke(cb, isEnd);

             }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权做市商报价申请
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqQuoteInsert(ReqQuoteInsert req, Action<RspQuoteInsert, bool> callback)
        {
            // Two-sided quote entry 338219: the caller's Bid fields fill the Buy side and the Ask
            // fields fill the Sell side, and ForQuoteSysID links the quote to its request for
            // quote.
            return new RequestHelper<Req338219, Rsp338219>(new Req338219()
            {

                BranchNo = User.BranchNo,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                UserToken = User.UserToken,
                RequestID = req.RequestID,

                BuyEntrustReference = req.BidOrderRef,
                BuyFuturesDirection = req.BidOffsetFlag,
                BuyHedgeType = req.BidHedgeType,
                BuyQuoteAmount = req.BidOrderVolume,
                BuyQuotePrice = req.BidOrderPrice,
                EntrustOccasion = req.EntrustOccasion,
                ForquoteConfirmId = req.ForQuoteSysID,
                FundAccount = User.AccountID,
                FutuCode = req.Code,
                FutuExchType = req.ExchangeID,
                FuturesAccount = req.FuturesAccount,
                InquiryId = req.InquiryId,
                QuoteReference = req.QuoteReference,
                SellEntrustReference = req.AskOrderRef,
                SellFuturesDirection = req.AskOffsetFlag,
                SellHedgeType = req.AskHedgeType,
                SellQuoteAmount = req.AskOrderVolume,
                SellQuotePrice = req.AskOrderPrice
            },
             (obj, isEnd) =>
             {
                 var rsp = (Rsp338219)obj;
                 RspQuoteInsert cb = new RspQuoteInsert();

                 cb.RequestID = rsp.RequestID;
                 cb.ErrorNo = rsp.ErrorNo;
                 cb.ErrorInfo = rsp.ErrorInfo;

                 // The numeric quote and order numbers are turned into strings for the API's id
                 // fields.
                 cb.QuoteBrokerID = rsp.QuoteNo.ToString();
                 cb.BidOrderSysID = rsp.BuyEntrustNo.ToString();
                 cb.AskOrderSysID = rsp.SellEntrustNo.ToString();
                 cb.QuoteRef = rsp.QuoteReference;
                 cb.SessionID = rsp.SessionNo;
                 cb.BidOrderRef = rsp.BuyEntrustReference;
                 cb.AskOrderRef = rsp.SellEntrustReference;
                 cb.QuoteSysID = rsp.ForquoteConfirmId;
                 cb.EntrustOccasion = rsp.EntrustOccasion;


                 callback.Invoke(cb, isEnd);

             }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权做市商报价撤单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqQuoteAction(ReqQuoteAction req, Action<RspQuoteAction, bool> callback)
        {
            // Quote cancel 338220, identified by QuoteSysID as ConfirmId, QuoteBrokerID as
            // QuoteNo, the quote reference and the session.
            return new RequestHelper<Req338220, Rsp338220>(new Req338220()
            {

                BranchNo = User.BranchNo,
                ConfirmId = req.QuoteSysID,
                FundAccount = User.AccountID,
                FutuExchType = req.ExchangeID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                QuoteNo = req.QuoteBrokerID,
                QuoteReference = req.QuoteRef,
                RequestID = req.RequestID,
                SessionNo = req.SessionID,
                UserToken = User.UserToken
            },
                (obj, isEnd) =>
                {
                    var rsp = (Rsp338220)obj;
                    RspQuoteAction cb = new RspQuoteAction();

                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;

                    cb.QuoteBrokerID = rsp.QuoteNo;
                    cb.QuoteRef = rsp.QuoteReference;
                    cb.SessionID = rsp.SessionNo;

                    callback.Invoke(cb, isEnd);

                }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权做市商报价查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqQuoteQry(ReqQuoteQry req, Action<RspFutuQuoteQry, bool> callback)
        {
            // Quote query 338310 filtered by status, contract and quote number. Each row carries
            // both sides, all confirmation ids and the cursor, which is passed back but not
            // requeued here.
            return new RequestHelper<Req338310, Rsp338310>(new Req338310()
            {
                BranchNo = User.BranchNo,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                RequestID = req.RequestID,
                UserToken = User.UserToken,

                EnQuoteStatus = req.EnQuoteStatus,
                FundAccount = User.AccountID,
                FutuCode = req.Code,
                FutuExchType = req.ExchangeType,
                FuturesAccount = req.FuturesAccount,
                Password = User.Password,
                PositionStr = req.PositionStr,
                QueryDirection = req.QueryDirection,
                QuoteNo = req.QuoteNo,
                RequestNum = req.RequestNum,
                SortDirection = req.SortDirection
            },
             (obj, isEnd) =>
             {
                 var rsp = (Rsp338310)obj;
                 RspFutuQuoteQry cb = new RspFutuQuoteQry();

                 cb.RequestID = rsp.RequestID;
                 cb.ErrorNo = rsp.ErrorNo;
                 cb.ErrorInfo = rsp.ErrorInfo;

                 cb.PositionStr = rsp.PositionStr;

                 cb.QuoteNo = rsp.QuoteNo;
                 cb.BranchNo = rsp.BranchNo;
                 cb.FundAccount = rsp.FundAccount;
                 cb.FuturesAccount = rsp.FuturesAccount;
                 cb.FutuExchType = rsp.FutuExchType;
                 cb.FutuCode = rsp.FutuCode;
                 cb.QuoteStatus = rsp.QuoteStatus;
                 cb.BuyFuturesDirection = rsp.BuyFuturesDirection;
                 cb.BuyHedgeType = rsp.BuyHedgeType;
                 cb.BuyQuotePrice = rsp.BuyQuotePrice;
                 cb.BuyQuoteAmount = rsp.BuyQuoteAmount;
                 cb.SellFuturesDirection = rsp.SellFuturesDirection;
                 cb.SellHedgeType = rsp.SellHedgeType;
                 cb.SellQuotePrice = rsp.SellQuotePrice;
                 cb.SellQuoteAmount = rsp.SellQuoteAmount;
                 cb.QuoteReference = rsp.QuoteReference;
                 cb.InquiryId = rsp.InquiryId;
                 cb.ForquoteConfirmId = rsp.ForquoteConfirmId;
                 cb.ErrorMessage = rsp.ErrorMessage;
                 cb.ConfirmId = rsp.ConfirmId;
                 cb.QuoteConfirmId = rsp.QuoteConfirmId;
                 cb.BuyConfirmId = rsp.BuyConfirmId;
                 cb.SellConfirmId = rsp.SellConfirmId;
                 cb.BuyEntrustNo = rsp.BuyEntrustNo;
                 cb.SellEntrustNo = rsp.SellEntrustNo;
                 cb.BuyEntrustReference = rsp.BuyEntrustReference;
                 cb.SellEntrustReference = rsp.SellEntrustReference;


                 callback.Invoke(cb, isEnd);

             }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权持仓明细查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback)
        {
            // Position detail query 338307. A RequestNum of 0 is sent as 500, and the MethodBase
            // is captured outside the lambda so PagingData can repeat this method.
            var current = MethodInfo.GetCurrentMethod();
            return new RequestHelper<Req338307, Rsp338307>(new Req338307()
            {

                RequestID = req.RequestID,


                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = User.UserToken,

                BranchNo = User.BranchNo,

                ExchangeType = req.ExchangeType,
                FutuCode = req.Code,
                EntrustBs = req.EntrustBs,
                RequestNum = req.RequestNum == 0 ? 500 : req.RequestNum,
                PositionStr = req.PositionStr,
                FundAccount = User.AccountID,
                FuturesAccount = req.FuturesAccount,
                FutuProductType = req.FutuProductType
            },
              (obj, isEnd) =>
              {
                  var resq = (Rsp338307)obj;
                  var cb = new RspFutuQryHoldDetail();

                  cb.RequestID = resq.RequestID;
                  cb.ErrorNo = resq.ErrorNo;
                  cb.ErrorInfo = resq.ErrorInfo;

                  cb.OpenDate = resq.OpenDate;
                  cb.SerialNo = resq.SerialNo;
                  cb.BranchNo = resq.BranchNo;
                  cb.FundAccount = resq.FundAccount;
                  cb.ExchangeType = resq.ExchangeType;
                  cb.FutuCode = resq.FutuCode;
                  cb.EntrustBs = resq.EntrustBs;
                  cb.HedgeType = resq.HedgeType;
                  cb.MoneyType = resq.MoneyType;
                  cb.BeginAmount = resq.BeginAmount;
                  cb.CurrentAmount = resq.CurrentAmount;
                  cb.BusinessAmount = resq.BusinessAmount;
                  cb.FutuOpenPrice = resq.FutuOpenPrice;
                  cb.SquarePrice = resq.SquarePrice;
                  cb.HoldMargin = resq.HoldMargin;
                  cb.HoldIncome = resq.HoldIncome;
                  cb.HoldIncomeFloat = resq.HoldIncomeFloat;
                  cb.PreDropAmount = resq.PreDropAmount;
                  cb.DropAmount = resq.DropAmount;
                  cb.DropBalance = resq.DropBalance;
                  cb.BusinessId = resq.BusinessId;

                  // AmountPerHand is converted to double; the per-hand margins pass through
                  // unchanged.
                  cb.AmountPerHand = (double)resq.AmountPerHand;
                  cb.MarginPerHand = resq.MarginPerHand;

                  cb.ArbitholdId = resq.ArbitholdId;
                  cb.PositionStr = resq.PositionStr;

                  cb.FuturesAccount = resq.FuturesAccount;
                  cb.FutucodeType = resq.FutucodeType;

                  cb.BeginHoldMargin = resq.BeginHoldMargin;
                  cb.BeginExchHoldMargin = resq.BeginExchHoldMargin;
                  cb.ExchHoldMargin = resq.ExchHoldMargin;
                  cb.DropIncome = resq.DropIncome;
                  cb.RealHoldIncome = resq.RealHoldIncome;
                  cb.RealHoldIncomeFloat = resq.RealHoldIncomeFloat;

                  cb.OldUnfrozenMargin = resq.OldUnfrozenMargin;
                  cb.RealUnfrozenMargin = resq.RealUnfrozenMargin;
                  cb.RealOpenMargin = resq.RealOpenMargin;
                  cb.OldUnfrozenExchMargin = resq.OldUnfrozenExchMargin;
                  cb.RealUnfrozenExchMargin = resq.RealUnfrozenExchMargin;
                  cb.RealExchOpenMargin = resq.RealExchOpenMargin;
                  cb.FutulegNo = resq.FutulegNo;
                  cb.DeliverFlag = resq.DeliverFlag;
                  cb.ExchMarginPerHand = resq.ExchMarginPerHand;
                  cb.FutuProductType = resq.FutuProductType;
                  cb.FoptType = resq.FoptType;
                  cb.ExercisePrice = resq.ExercisePrice;
                  cb.UnderlyingCode = resq.UnderlyingCode;

                  #region 分页
                  // Paging rule as in QryHold, applied to the detail rows.
                  var isComplete = isEnd;
                  if (isEnd && !string.IsNullOrEmpty(resq.PositionStr))
                  {
                      isComplete = false;
                      req.PositionStr = resq.PositionStr;
                      PagingData.GetInstance().EnterQueue(this, current, req, callback);
                  }
                  callback.Invoke(cb, isComplete);
                  #endregion
              }).Execute(T2Comm);



        }

        /// <summary>
        /// 期权交易编码申请
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqTradingCodeQry(ReqTradingCodeQry req, Action<RspFutuTradingCodeQry, bool> callback)
        {
            // Trading code query 331850 returns one row per exchange account with its status,
            // type, restrictions and main flag.
            return new RequestHelper<Req331850, Rsp331850>(new Req331850()
            {
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                RequestID = req.RequestID,
                RequestNum = req.RequestNum,
                UserToken = User.UserToken
            },
              (obj, isEnd) =>
              {
                  var rsp = (Rsp331850)obj;
                  RspFutuTradingCodeQry cb = new RspFutuTradingCodeQry();

                  cb.RequestID = rsp.RequestID;
                  cb.ErrorNo = rsp.ErrorNo;
                  cb.ErrorInfo = rsp.ErrorInfo;

                  cb.FutuExchType = rsp.FutuExchType;
                  cb.FuturesAccount = rsp.FuturesAccount;
                  cb.FutuacctStatus = rsp.FutuacctStatus;
                  cb.FutuacctType = rsp.FutuacctType;
                  cb.FutuacctRestricts = rsp.FutuacctRestricts;
                  cb.MainFlag = rsp.MainFlag;
                  cb.PositionStr = rsp.PositionStr;

                  callback.Invoke(cb, isEnd);

              }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权合约账户费率查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int QryFutuAccountFares(ReqAccountFares req, Action<RspFutuAccountFares, bool> callback)
        {
            // Fee rate query 338304. req.FundAccount is assigned first and then replaced by
            // User.AccountID, so the query always runs for the logged-in account.
            var fun = new Req338304();
            fun.BranchNo = User.BranchNo;
            fun.ClientId = req.ClientId;
            fun.EntrustBs = req.EntrustBs;
            fun.ExchangeType = req.ExchangeType;
            fun.FundAccount = req.FundAccount;
            fun.FutuCode = req.FutuCode;
            fun.FutucodeType = req.FutucodeType;
            fun.FutufareType = req.FutufareType;
            fun.FutuProductType = req.FutuProductType;
            fun.OpBranchNo = User.OpBranchNo;
            fun.OpEntrustWay = User.OpEntrustWay;
            fun.OperatorNo = User.OperatorNo;
            fun.Password = User.Password;
            fun.PositionStr = req.PositionStr;
            fun.RequestID = req.RequestID;
            fun.RequestNum = req.RequestNum;
            fun.FundAccount = User.AccountID;
            fun.UserToken = User.UserToken;
            return new RequestHelper<Req338304, Rsp338304>(fun,

                (obj, isEnd) =>
                {
                    var resq = (Rsp338304)obj;
                    var cb = new RspFutuAccountFares();
                    cb.RequestID = resq.RequestID;
                    cb.ErrorNo = resq.ErrorNo;
                    cb.ErrorInfo = resq.ErrorInfo;

                    cb.FundAccount = resq.FundAccount;

                    cb.MoneyType = resq.MoneyType;
                    cb.ExchangeType = resq.ExchangeType;

                    cb.FutuCode = resq.FutuCode;
                    cb.FutuName = resq.FutuName;

                    cb.FutucodeType = resq.FutucodeType;
                    cb.StopFlag = resq.StopFlag;
                    cb.OpenRatio = resq.OpenRatio;
                    cb.AmountPerHand = (double)resq.AmountPerHand;
                    cb.DropRatio = resq.DropRatio;
                    cb.DropTodayRatio = resq.DropTodayRatio;

                    cb.OpenFare = resq.OpenFare;
                    cb.DropFare = resq.DropFare;
                    cb.DropTodayFare = resq.DropTodayFare;

                    #region 分页
                    cb.PositionStr = resq.PositionStr;
                    #endregion
                    // The fee type, product type, side and hedge type echo the filters the row
                    // matched; OpenDropRatio and OpenDropFare cover combined open-and-close rates.
                    cb.FutufareType = resq.FutufareType;
                    cb.FutuProductType = resq.FutuProductType;
                    cb.EntrustBs = resq.EntrustBs;
                    cb.HedgeType = resq.HedgeType;

                    //组合字段
                    cb.OpenDropRatio = resq.OpenDropRatio;
                    cb.OpenDropFare = resq.OpenDropFare;
                    callback.Invoke(cb, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>
        /// 银行查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="cb"></param>
        /// <returns></returns>
        public override int ReqBankInfoQry(ReqBankinfoQry req, Action<RspBankinfoQry, bool> cb)
        {
            // Bank list query 332213 for one money type. The parameter cb here is the caller's
            // callback.
            return new RequestHelper<Req332213, Rsp332213>(
                new Req332213()
                {
                    BranchNo = User.BranchNo,
                    FundAccount = User.AccountID,
                    MoneyType = req.MoneyType,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    Password = User.Password,
                    RequestID = req.RequestID,
                    UserToken = User.UserToken,
                },
              (obj, isEnd) =>
              {
                  Rsp332213 rsp = obj as Rsp332213;
                  RspBankinfoQry rspValue = new RspBankinfoQry();
                  rspValue.RequestID = rsp.RequestID;
                  rspValue.ErrorNo = rsp.ErrorNo;
                  rspValue.ErrorInfo = rsp.ErrorInfo;
                  rspValue.BankNo = rsp.BankNo;
                  rspValue.BankName = rsp.BankName;
                  rspValue.BankAccount = rsp.BankAccount;
                  cb.Invoke(rspValue, isEnd);
              }).Execute(T2Comm);
        }

        /// <summary>
        /// CFMMC交易编码查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqCFMMCTradingAccountKeyQry(ReqCFMMCTradingAccountKeyQry req,
            Action<RspCFMMCTradingAccountKeyQry, bool> callback)
        {
            // Delegates to the static helper with this instance's connection and User.
            return QryCfmmcKey(T2Comm, User, req, callback);
        }

        /// <summary>330855, the account's CFMMC key, over the connection of the user.</summary>
        internal static int QryCfmmcKey(CommunicationHelper comm, UserBase user, ReqCFMMCTradingAccountKeyQry req,
            Action<RspCFMMCTradingAccountKeyQry, bool> callback)
        {
            // Takes the connection and user as arguments rather than using instance state, so any
            // holder of a connection and user can run query 330855.
            return new RequestHelper<Req330855, Rsp330855>(new Req330855()
            {
                RequestID = req.RequestID,
                UserToken = user.UserToken,
                OpBranchNo = user.OpBranchNo,
                OpEntrustWay = user.OpEntrustWay,
                BranchNo = user.BranchNo,
                FundAccount = user.AccountID,
                Password = user.Password,
                DealFlag = req.DealFlag
            },
                (obj, isEnd) =>
                {
                    Rsp330855 rsp = obj as Rsp330855;
                    RspCFMMCTradingAccountKeyQry rspvalue = new RspCFMMCTradingAccountKeyQry();
                    rspvalue.RequestID = rsp.RequestID;
                    rspvalue.ErrorNo = rsp.ErrorNo;
                    rspvalue.ErrorInfo = rsp.ErrorInfo;
                    rspvalue.CompanyId = rsp.CompanyId;
                    rspvalue.CfmmcKeyNo = rsp.CfmmcKeyNo;
                    rspvalue.CfmmcKey = rsp.CfmmcKey;
                    callback.Invoke(rspvalue, isEnd);
                }).Execute(comm);
        }

        /// <summary>
        /// 交易期权组合合约响应
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqCheckCombineCode(ReqCheckCombineCode req, Action<RspCheckCombineCode, bool> callback)
        {
            // Combination order check 338203 for two legs, side and direction. It returns the
            // combination code, leg count, price step, limit prices and quantity limits.
            return new RequestHelper<Req338203, Rsp338203>(new Req338203()
            {
                ArbitCode = req.ArbitCode,
                BranchNo = User.BranchNo,
                EntrustBs = req.EntrustBs,
                FundAccount = User.AccountID,
                FutuCode = req.Code,
                FutuExchType = req.ExchangeType,
                FuturesAccount = req.FuturesAccount,
                FuturesDirection = req.EntrustKp,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                RequestID = req.RequestID,
                SecondCode = req.SecondCode,
                UserToken = User.UserToken
            },
              (obj, isEnd) =>
              {
                  Rsp338203 rsp = obj as Rsp338203;
                  RspCheckCombineCode rspValue = new RspCheckCombineCode();
                  rspValue.RequestID = rsp.RequestID;
                  rspValue.ErrorNo = rsp.ErrorNo;
                  rspValue.ErrorInfo = rsp.ErrorInfo;
                  rspValue.ArbitCode = rsp.ArbitCode;
                  rspValue.FutuExchType = rsp.FutuExchType;
                  rspValue.Arbicode = rsp.Arbicode;
                  rspValue.LegNum = rsp.LegNum;
                  rspValue.FutuPriceStep = rsp.FutuPriceStep;
                  rspValue.HighLimitPrice = rsp.HighLimitPrice;
                  rspValue.LowLimitPrice = rsp.LowLimitPrice;
                  rspValue.MaxLimitAmount = rsp.MaxLimitAmount;
                  rspValue.MinLimitAmount = rsp.MinLimitAmount;
                  rspValue.UplimitedPrice = rsp.UplimitedPrice;
                  rspValue.DownlimitedPrice = rsp.DownlimitedPrice;


                  callback.Invoke(rspValue, isEnd);
              }).Execute(T2Comm);
        }

        /// <summary>
        /// 密码检查请求
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqCheckPassword(ReqCheckPassword req, Action<RspCheckPassword, bool> callback)
        {
            // Password check 331124 uses the caller's FundAccount, Password and PasswordType
            // rather than the User's, so it can verify credentials other than the session's.
            return new RequestHelper<Req331124, Rsp331124>(new Req331124()
            {
                RequestID = req.RequestID,
                BranchNo = User.BranchNo,
                FundAccount = req.FundAccount,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                Password = req.Password,
                PasswordType = req.PasswordType,
                UserToken = User.UserToken
            },
                (obj, isEnd) =>
                {
                    Rsp331124 rsp = obj as Rsp331124;
                    RspCheckPassword rspValue = new RspCheckPassword();
                    rspValue.RequestID = rsp.RequestID;
                    rspValue.ErrorNo = rsp.ErrorNo;
                    rspValue.ErrorInfo = rsp.ErrorInfo;
                    rspValue.FundAccount = rsp.FundAccount;
                    rspValue.BranchNo = rsp.BranchNo;

                    callback.Invoke(rspValue, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>
        /// 客户资料查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqClientInfoQry(ReqClientInfoQry req, Action<RspFutuClientAllQry, bool> callback)
        {
            // Client profile query 331150 with one QueryMode; every profile field of the response
            // is copied one-to-one.
            return new RequestHelper<Req331150, Rsp331150>(new Req331150()
            {
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                QueryMode = req.QueryMode,
                RequestID = req.RequestID,
                UserToken = User.UserToken
            },
                (obj, isEnd) =>
                {
                    Rsp331150 rsp = obj as Rsp331150;
                    RspFutuClientAllQry rspValue = new RspFutuClientAllQry();
                    rspValue.RequestID = rsp.RequestID;
                    rspValue.ErrorNo = rsp.ErrorNo;
                    rspValue.ErrorInfo = rsp.ErrorInfo;
                    rspValue.BranchNo = rsp.BranchNo;
                    rspValue.ClientName = rsp.ClientName;
                    rspValue.ClientStatus = rsp.ClientStatus;
                    rspValue.FundCard = rsp.FundCard;
                    rspValue.IdKind = rsp.IdKind;
                    rspValue.IdNo = rsp.IdNo;
                    rspValue.IdAddress = rsp.IdAddress;
                    rspValue.Mobiletelephone = rsp.Mobiletelephone;
                    rspValue.Fax = rsp.Fax;
                    rspValue.Zipcode = rsp.Zipcode;
                    rspValue.EMail = rsp.EMail;
                    rspValue.OpenDate = rsp.OpenDate;
                    rspValue.Nationality = rsp.Nationality;
                    rspValue.Address = rsp.Address;
                    rspValue.MailName = rsp.MailName;
                    rspValue.RiskInfo = rsp.RiskInfo;
                    rspValue.AccountData = rsp.AccountData;
                    rspValue.OrganProp = rsp.OrganProp;
                    rspValue.OrganName = rsp.OrganName;
                    rspValue.ClientGroup = rsp.ClientGroup;
                    rspValue.GroupName = rsp.GroupName;
                    rspValue.FullName = rsp.FullName;
                    rspValue.RiskName = rsp.RiskName;
                    rspValue.AccountDataName = rsp.AccountDataName;
                    rspValue.Phonecode = rsp.Phonecode;
                    rspValue.ClientId = rsp.ClientId;
                    rspValue.FundAccount = rsp.FundAccount;
                    rspValue.ClientRights = rsp.ClientRights;
                    rspValue.ForeignFlag = rsp.ForeignFlag;
                    rspValue.CorpClientGroup = rsp.CorpClientGroup;
                    rspValue.CorpRiskLevel = rsp.CorpRiskLevel;
                    rspValue.CorpBeginDate = rsp.CorpBeginDate;
                    rspValue.CorpEndDate = rsp.CorpEndDate;
                    rspValue.AmlRiskLevel = rsp.AmlRiskLevel;
                    rspValue.PaperScore = rsp.PaperScore;
                    rspValue.ClientGender = rsp.ClientGender;
                    rspValue.EnEntrustWay = rsp.EnEntrustWay;
                    rspValue.InvestAdvice = rsp.InvestAdvice;
                    rspValue.IdBegindate = rsp.IdBegindate;
                    rspValue.IdEnddate = rsp.IdEnddate;
                    rspValue.ProfitFlag = rsp.ProfitFlag;
                    rspValue.EnContactType = rsp.EnContactType;
                    rspValue.ControlPerson = rsp.ControlPerson;
                    rspValue.SecRelationName = rsp.SecRelationName;
                    rspValue.SecRelationPhone = rsp.SecRelationPhone;
                    rspValue.SocialralType = rsp.SocialralType;
                    rspValue.ContactName = rsp.ContactName;
                    rspValue.MobileTel = rsp.MobileTel;
                    rspValue.RelationIdKind = rsp.RelationIdKind;
                    rspValue.RelationIdNo = rsp.RelationIdNo;
                    rspValue.ContactTel = rsp.ContactTel;
                    rspValue.InstreprIdKind = rsp.InstreprIdKind;
                    rspValue.InstreprIdNo = rsp.InstreprIdNo;
                    rspValue.InstreprTel = rsp.InstreprTel;
                    rspValue.InstreprName = rsp.InstreprName;
                    rspValue.DegreeCode = rsp.DegreeCode;
                    rspValue.CityNo = rsp.CityNo;
                    rspValue.NationId = rsp.NationId;
                    rspValue.ProfessionCode = rsp.ProfessionCode;
                    rspValue.BusinessLicence = rsp.BusinessLicence;
                    rspValue.IndustryRange = rsp.IndustryRange;
                    rspValue.IndustryType = rsp.IndustryType;
                    rspValue.CorpRiskType = rsp.CorpRiskType;
                    rspValue.CorpRiskComfirm = rsp.CorpRiskComfirm;
                    rspValue.CompanyName = rsp.CompanyName;
                    rspValue.RelationTel = rsp.RelationTel;
                    rspValue.OfficeTel = rsp.OfficeTel;
                    rspValue.MsnId = rsp.MsnId;
                    rspValue.Officezip = rsp.Officezip;
                    rspValue.BenefitPerson = rsp.BenefitPerson;
                    callback.Invoke(rspValue, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>
        /// 委托方式查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ClientEntrustwayQry(ReqClientEntrustwayQry req, Action<RspFutuClientEntrustwayQry, bool> callback)
        {
            // Entrust-way query 331153 returns the allowed entrust ways and their names for the
            // account.
            return new RequestHelper<Req331153, Rsp331153>(new Req331153()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken
            },
                (obj, isEnd) =>
                {
                    Rsp331153 rsp = obj as Rsp331153;
                    RspFutuClientEntrustwayQry rspvalue = new RspFutuClientEntrustwayQry();
                    rspvalue.RequestID = rsp.RequestID;
                    rspvalue.ErrorNo = rsp.ErrorNo;
                    rspvalue.ErrorInfo = rsp.ErrorInfo;
                    rspvalue.BranchNo = rsp.BranchNo;
                    rspvalue.EnEntrustWay = rsp.EnEntrustWay;
                    rspvalue.EnEntrustWayName = rsp.EnEntrustWayName;
                    callback.Invoke(rspvalue, isEnd);
                }).Execute(T2Comm);
        }


        /// <summary>
        /// 组合可开仓量查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqCombMaxOrderVolumeGet(ReqCombMaxOrderVolumeGet req,
            Action<RspFutuCombMaxOrderVolumeGet, bool> callback)
        {
            // Combination maximum quantity query 338210, sent with both legs, side, direction,
            // hedge type, price and WeaveType.
            return new RequestHelper<Req338210, Rsp338210>(new Req338210()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken,
                FutuExchType = req.ExchangeType,
                FuturesAccount = req.FuturesAccount,
                ArbitCode = req.ArbitCode,
                FutuCode = req.Code,
                SecondCode = req.SecondCode,
                EntrustBs = req.EntrustBs,
                FuturesDirection = req.FuturesDirection,
                HedgeType = req.HedgeType,
                FutuEntrustPrice = req.EntrustPrice,
                WeaveType = req.WeaveType
            },
                (obj, isEnd) =>
                {
                    Rsp338210 rsp = obj as Rsp338210;
                    RspFutuCombMaxOrderVolumeGet rspValue = new RspFutuCombMaxOrderVolumeGet();
                    rspValue.RequestID = rsp.RequestID;
                    rspValue.ErrorNo = rsp.ErrorNo;
                    rspValue.ErrorInfo = rsp.ErrorInfo;
                    rspValue.CurrentAmount = rsp.CurrentAmount;
                    rspValue.EnableAmount = rsp.EnableAmount;
                    rspValue.MaxEntrustAmount = rsp.MaxEntrustAmount;
                    rspValue.ArbitCode = rsp.ArbitCode;
                    callback.Invoke(rspValue, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>
        /// 登入日志插入
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqLoginLogInsert(ReqLoginLogInsert req, Action<RspFutuLoginLogInsert, bool> callback)
        {
            // Login log insert 338401. Client details are collected from the local machine and
            // from the live connection, so T2Comm must be non-null when this is called.
            var fun = new Req338401();
            fun.RequestID = req.RequestID;
            fun.OpBranchNo = User.OpBranchNo;
            fun.OpEntrustWay = User.OpEntrustWay;
            fun.BranchNo = User.BranchNo;
            fun.FundAccount = User.AccountID;
            fun.Password = User.Password;
            fun.UserToken = User.UserToken;
            fun.LoginStation = User.ServiceConfigIP;
            fun.ClientType = req.ClientType;
            fun.TerminalVersion = req.TerminalVersion;
            // The OS name is read from the registry's ProductName value under the Windows NT
            // CurrentVersion key. When that key cannot be opened, ClientOsType is left unset.
            RegistryKey rk = Registry.LocalMachine;
            RegistryKey rsg = rk.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion");
            if (rsg != null)
            {
                var result = rsg.GetValue("ProductName");
                fun.ClientOsType = result.ToString();

            }
            // The machine's host name and the User's account name identify the terminal.
            fun.ClientCompName = Dns.GetHostName();
            fun.ClientUserName = User.AccountName;
            // The IP and MAC come from the connection object rather than from local network
            // queries.
            fun.ClientIp = this.T2Comm.RealAddress;
            fun.ClientMac = this.T2Comm.SelfMac;
            // LoginType is always sent as 'I'.
            fun.LoginType = 'I';
            fun.Remark = req.Remark;
            return new RequestHelper<Req338401, Rsp338401>(fun,
                (obj, isEnd) =>
                {
                    var rsp = (Rsp338401)obj;
                    var cb = new RspFutuLoginLogInsert();
                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.LastLoginInfo = rsp.LastLoginInfo;
                    callback.Invoke(cb, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>
        /// 人民币银行账号汇率查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqExchangeRateQry(ReqExchangeRateQry req, Action<RspFutuExchangeRateQry, bool> callback)
        {
            // Exchange rate query 338327 between two money types, paged by the caller's cursor
            // without requeueing.
            return new RequestHelper<Req338327, Rsp338327>(new Req338327()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                UserToken = User.UserToken,
                Password = User.Password,
                MoneyTypeSrc = req.MoneyTypeSrc,
                MoneyTypeDest = req.MoneyTypeDest,
                ExchrateType = req.ExchrateType,
                RequestNum = req.RequestNum,
                PositionStr = req.PositionStr
            },
                (obj, isEnd) =>
                {
                    Rsp338327 rsp = (Rsp338327)obj;
                    RspFutuExchangeRateQry cb = new RspFutuExchangeRateQry();

                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;

                    cb.InitDate = rsp.InitDate;
                    cb.ExchrateType = rsp.ExchrateType;
                    cb.MoneyTypeSrc = rsp.MoneyTypeSrc;
                    cb.MoneyTypeDest = rsp.MoneyTypeDest;
                    cb.ExchangeRate = rsp.ExchangeRate;
                    cb.PreExchangeRate = rsp.PreExchangeRate;
                    cb.ExchangeUnit = rsp.ExchangeUnit;

                    #region 分页
                    cb.PositionStr = rsp.PositionStr;
                    #endregion
                    callback.Invoke(cb, isEnd);

                }).Execute(T2Comm);
        }

        /// <summary>
        /// 交易期权交易所时间查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqExchangeTimeQry(ReqExchangeTimeQry req,
            Action<RspFutuExchangeTimeQry, bool> callback)
        {
            // Exchange time query 330852. For each exchange row it builds the server's time of day
            // on today's local date and applies the exchange offset.
            var fun = new Req330852();
            fun.RequestID = req.RequestID;
            fun.UserToken = User.UserToken;
            fun.OpBranchNo = User.OpBranchNo;
            fun.OpEntrustWay = User.OpEntrustWay;
            fun.BranchNo = User.BranchNo;
            fun.FundAccount = User.AccountID;
            fun.Password = User.Password;

            return new RequestHelper<Req330852, Rsp330852>(fun,
                (obj, isEnd) =>
                {
                    // The date is taken from the local clock when each row arrives, so the result
                    // is always today's local date regardless of the server date.
                    var now = DateTime.Now;
                    var rsp = (Rsp330852)obj;
                    var cb = new RspFutuExchangeTimeQry();
                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;

                    cb.FutuExchType = rsp.FutuExchType;
                    cb.CurrTime = rsp.CurrTime;
                    cb.DiffTime = rsp.DiffTime;

                    // CurrTime is read as HHMMSSmmm. For 93015250: ms = 250, secs = 93015 % 100 =
                    // 15, mins = 930 % 100 = 30, hour = 9, giving 09:30:15.250.
                    var ms = cb.CurrTime % 1000;
                    var secs = (cb.CurrTime / 1000) % 100;
                    var mins = (cb.CurrTime / 100000) % 100;
                    var hour = cb.CurrTime / 10000000;
                    cb.ServerTime = new DateTime(now.Year, now.Month, now.Day, hour, mins, secs, ms, DateTimeKind.Local);
                    // DiffTime is added in milliseconds, so a DiffTime of 1500 gives an exchange
                    // time 1.5 seconds after the server time.
                    cb.ExchangeTime = cb.ServerTime.AddMilliseconds(cb.DiffTime);
                    NLogger.LogSysInfo("交易所查询初始时间>>：交易所：" + cb.FutuExchType + "  服务器时间：" + cb.ServerTime.ToLongTimeString() + "   差值："
                                       + cb.DiffTime + "  交易所时间：" + cb.ExchangeTime.ToLongTimeString());
                    callback.Invoke(cb, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>
        /// 系统配置查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqSysConfigQry(ReqSysConfigQry req, Action<RspFutuSysConfigQry, bool> callback)
        {
            // System configuration query 338332 returns config numbers and their status.
            return new RequestHelper<Req338332, Rsp338332>(new Req338332()
            {
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                Password = User.Password,
                RequestID = req.RequestID,
                UserToken = User.UserToken
            },
                (obj, isEnd) =>
                {
                    Rsp338332 rsp = obj as Rsp338332;
                    RspFutuSysConfigQry rspValue = new RspFutuSysConfigQry();
                    rspValue.RequestID = rsp.RequestID;
                    rspValue.ErrorNo = rsp.ErrorNo;
                    rspValue.ErrorInfo = rsp.ErrorInfo;
                    rspValue.ConfigNo = rsp.ConfigNo;
                    rspValue.ConfigStatus = rsp.ConfigStatus;

                    callback.Invoke(rspValue, isEnd);

                }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权交易所状态查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqExchangeStatusQry(ReqExchangeStatusQry req, Action<RspFutuExchangeStatusQry, bool> callback)
        {
            // Exchange status query 338341 for an exchange and code type. RequestNum is fixed at
            // 1000, and the caller's cursor is sent but not requeued.
            return new RequestHelper<Req338341, Rsp338341>(new Req338341()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken,
                FutuExchType = req.ExchangeType,
                FutucodeType = req.FutuCodeType,
                RequestNum = 1000,
                PositionStr = req.PositionStr
            },
            (obj, isEnd) =>
            {
                var rsp = (Rsp338341)obj;
                var cb = new RspFutuExchangeStatusQry();
                cb.RequestID = rsp.RequestID;
                cb.ErrorNo = rsp.ErrorNo;
                cb.ErrorInfo = rsp.ErrorInfo;

                ((RspExchangeStatus)cb).ExchangeType = rsp.FutuExchType;
                ((RspExchangeStatus)cb).CodeType = rsp.FutucodeType;
                ((RspExchangeStatus)cb).ExchStatus = rsp.ExchStatus;
                ((RspExchangeStatus)cb).EnTradeFlag = rsp.EntradeFlag;
                // The casts above make the assignments go to the members declared on
                // RspExchangeStatus, which matters if RspFutuExchangeStatusQry declares members of
                // the same name.
                cb.PositionStr = rsp.PositionStr;

                callback.Invoke(cb, isEnd);

            }).Execute(T2Comm);
        }

        /// <summary>
        /// 历史客户资金查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqFensMinloadsQry(ReqFensMinloadsQry req, Action<RspFutuFensMinloadsQry, bool> callback)
        {
            // Server list query 338415 for one ArType, sent with only the account and entrust way.
            return new RequestHelper<Req338415, Rsp338415>(new Req338415()
            {
                RequestID = req.RequestID,
                OpEntrustWay = User.OpEntrustWay,
                FundAccount = User.AccountID,
                ArType = req.ArType
            },
                (obj, isEnd) =>
                {
                    var rsp = (Rsp338415)obj;
                    var cb = new RspFutuFensMinloadsQry();
                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.ArType = rsp.ArType;
                    cb.ArServers = rsp.ArServers;
                    callback.Invoke(cb, isEnd);
                }).Execute(T2Comm);

        }

        /// <summary>
        /// 期权历史流水查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqHisjourQry(ReqHisjourQry req, Action<RspFutuHisjourQry, bool> callback)
        {
            // Historical fund journal query 339200 over a date range and money type, paged by the
            // usual rule using the captured MethodBase.
            var current = MethodInfo.GetCurrentMethod();
            return new RequestHelper<Req339200, Rsp339200>(new Req339200()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken,
                MoneyType = req.MoneyType,
                BeginDate = req.BeginDate,
                EndDate = req.EndDate,
                PositionStr = req.PositionStr,
                QueryMode = req.QueryMode,
                RequestNum = req.RequestNum
            },
            (obj, isEnd) =>
            {
                var rsp = (Rsp339200)obj;
                var cb = new RspFutuHisjourQry();

                cb.RequestID = rsp.RequestID;
                cb.ErrorNo = rsp.ErrorNo;
                cb.ErrorInfo = rsp.ErrorInfo;

                cb.InitDate = rsp.InitDate;
                cb.SerialNo = rsp.SerialNo;
                cb.BusinessFlag = rsp.BusinessFlag;
                cb.BusinessName = rsp.BusinessName;
                cb.OccurBalance = rsp.OccurBalance;
                cb.PostBalance = rsp.PostBalance;
                cb.MoneyType = rsp.MoneyType;
                cb.Remark = rsp.Remark;

                cb.PositionStr = rsp.PositionStr;

                var isComplete = isEnd;
                if (isEnd && !String.IsNullOrEmpty(cb.PositionStr))
                {
                    isComplete = false;
                    req.PositionStr = cb.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, current, req, callback);
                }
                callback.Invoke(cb, isComplete);

            }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权历史成交查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqHisRealjourQry(ReqHisRealjourQry req,
            Action<RspFutuHisRealjourQry, bool> callback)
        {
            // Historical trade journal query 339856 filtered by date, exchange, account and
            // contract. The cursor is passed back but not requeued.
            return new RequestHelper<Req339856, Rsp339856>(new Req339856()
            {
                RequestID = req.RequestID,

                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken,


                BeginDate = req.BeginDate,
                EndDate = req.EndDate,
                FutuExchType = req.ExchangeType,
                FuturesAccount = req.FuturesAccount,
                FutuCode = req.Code,
                SortDirection = req.SortDirection,
                RequestNum = req.RequestNum,
                PositionStr = req.PositionStr
            },
              (obj, isEnd) =>
              {
                  var rsp = (Rsp339856)obj;
                  var cb = new RspFutuHisRealjourQry();


                  cb.RequestID = rsp.RequestID;
                  cb.ErrorNo = rsp.ErrorNo;
                  cb.ErrorInfo = rsp.ErrorInfo;

                  cb.PositionStr = rsp.PositionStr;
                  cb.InitDate = rsp.InitDate;
                  cb.SerialNo = rsp.SerialNo;
                  cb.FutuExchType = rsp.FutuExchType;
                  cb.FuturesAccount = rsp.FuturesAccount;
                  cb.FutuCode = rsp.FutuCode;
                  cb.MoneyType = rsp.MoneyType;
                  cb.FuturesDirection = rsp.FuturesDirection;
                  cb.EntrustBs = rsp.EntrustBs;
                  cb.HedgeType = rsp.HedgeType;
                  cb.FutuBusinessPrice = rsp.FutuBusinessPrice;
                  cb.AmountPerHand = (double)rsp.AmountPerHand;
                  cb.BusinessFlag = rsp.BusinessFlag;
                  cb.BusinessTime = rsp.BusinessTime;
                  cb.BusinessAmount = rsp.BusinessAmount;
                  cb.BusinessFare = rsp.BusinessFare;
                  cb.DropIncome = rsp.DropIncome;
                  cb.DropIncomeFloat = rsp.DropIncomeFloat;
                  cb.BusinessId = rsp.BusinessId;
                  cb.EntrustNo = rsp.EntrustNo;
                  cb.DeliverFare = rsp.DeliverFare;
                  callback.Invoke(cb, isEnd);

              }).Execute(T2Comm);
        }

        /// <summary>
        /// 期权开盘持仓查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqInvestorpositioninitQry(ReqBeginningHoldQry req,
            Action<RspFutuInvestorpositioninitQry, bool> callback)
        {
            // Opening position query 338326. FundAccount comes from the caller's request rather
            // than from User.
            return new RequestHelper<Req338326, Rsp338326>(new Req338326()
            {
                RequestID = req.RequestID,

                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                Password = User.Password,
                UserToken = User.UserToken,

                FundAccount = req.FundAccount,
                FutuExchType = req.ExchangeType,
                FuturesAccount = req.FuturesAccount,
                FutuCode = req.Code,
                EntrustBs = req.EntrustBs,
                RequestNum = req.RequestNum,
                PositionStr = req.PositionStr
            },
              (obj, isEnd) =>
              {
                  var rsp = (Rsp338326)obj;
                  var cb = new RspFutuInvestorpositioninitQry();

                  cb.RequestID = rsp.RequestID;
                  cb.ErrorNo = rsp.ErrorNo;
                  cb.ErrorInfo = rsp.ErrorInfo;

                  cb.InitDate = rsp.InitDate;
                  cb.OpenDate = rsp.OpenDate;
                  cb.SerialNo = rsp.SerialNo;
                  cb.FutuExchType = rsp.FutuExchType;
                  cb.FuturesAccount = rsp.FuturesAccount;
                  cb.FutuCode = rsp.FutuCode;
                  cb.EntrustBs = rsp.EntrustBs;
                  cb.HedgeType = rsp.HedgeType;
                  cb.MoneyType = rsp.MoneyType;
                  cb.BeginAmount = rsp.BeginAmount;
                  cb.FutuOpenPrice = rsp.FutuOpenPrice;
                  cb.SquarePrice = rsp.SquarePrice;
                  cb.BeginHoldMargin = rsp.BeginHoldMargin;
                  cb.BeginExchHoldMargin = rsp.BeginExchHoldMargin;
                  cb.HoldIncomeFloat = rsp.HoldIncomeFloat;
                  cb.RealHoldIncome = rsp.RealHoldIncome;

                  cb.ArbitholdId = rsp.ArbitholdId;
                  cb.WeaveType = rsp.WeaveType;
                  cb.FutulegNo = rsp.FutulegNo;
                  cb.BusinessId = rsp.BusinessId;
                  cb.AmountPerHand = (double)rsp.AmountPerHand;
                  cb.DeliverFlag = rsp.DeliverFlag;
                  cb.DeliverDate = rsp.DeliverDate;

                  cb.MarginPerHand = rsp.MarginPerHand;
                  cb.ExchMarginPerHand = rsp.ExchMarginPerHand;
                  cb.PositionStr = rsp.PositionStr;
                  callback.Invoke(cb, isEnd);

              }).Execute(T2Comm);
        }

        /// <summary>
        /// 交易期权组合合约算法策略查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqCombActionInstrument(ReqCombActionInstrumentField req, Action<RspQryCombActionInstrumentField, bool> callback)
        {
            // Combination strategy query 338329 sends only the exchange and combination code,
            // without account credentials.
            return new RequestHelper<Req338329, Rsp338329>(new Req338329()
            {
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                FutuExchType = req.ExchangeID,
                ArbitCode = req.InstrumentID
            },
               (obj, isEnd) =>
               {
                   var rsp = (Rsp338329)obj;
                   var cb = new RspQryCombActionInstrumentField();
                   cb.ExchangeID = rsp.FutuExchType;
                   cb.InstrumentID = rsp.ArbitCode;

                   cb.Direction = rsp.EntrustBs;
                   cb.SecondDirection = rsp.SecondEntrustBs;
                   cb.CombMarginCoeff = rsp.CombMarginCoeff;
                   cb.PriorityLevel = (double)rsp.PriorityLevel;
                   // The numeric WeaveType becomes the string strategy id, and PriorityLevel is
                   // converted to double.
                   cb.CombStrategyID = rsp.WeaveType.ToString();

                   callback(cb, isEnd);
               }).Execute(T2Comm);
        }

        /// <summary>
        /// 交易系统信息查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqSysInfoQry(ReqSysinfoQry req, Action<RspFutuSysinfoQry, bool> callback)
        {
            // Trading system info query 338308 returns only the server's current date and time.
            return new RequestHelper<Req338308, Rsp338308>(new Req338308()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo
            },
                (obj, isEnd) =>
                {
                    Rsp338308 rsp = obj as Rsp338308;
                    var cb = new RspFutuSysinfoQry();
                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.CurrDatetime = rsp.CurrDatetime;
                    callback.Invoke(cb, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>
        /// 银期转账定时查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqBanktransferQry(ReqBanktransferQry req, Action<RspBanktransferQry, bool> callback)
        {
            // Bank transfer status query 332250 filtered by bank, entrust number and query type.
            // BranchNo on each row is taken from User.
            return new RequestHelper<Req332250, Rsp332250>(new Req332250()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = User.UserToken,
                BankNo = req.BankNo,
                EntrustNo = req.EntrustNo,
                QueryType = req.QueryType,
                ActionIn = req.ActionIn,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum,
                SortDirection = req.SortDirection
            },
                (obj, isEnd) =>
                {
                    Rsp332250 rsp = obj as Rsp332250;
                    var cb = new RspBanktransferQry();
                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.BranchNo = User.BranchNo;
                    cb.FundAccount = rsp.FundAccount;
                    cb.BankNo = rsp.BankNo;
                    cb.BankName = rsp.BankName;
                    cb.TransName = rsp.TransName;
                    cb.EntrustNo = rsp.EntrustNo;
                    cb.BusinessType = rsp.BusinessType;
                    cb.SourceFlag = rsp.SourceFlag;
                    cb.MoneyType = rsp.MoneyType;
                    cb.OccurBalance = rsp.OccurBalance;
                    cb.EntrustTime = rsp.EntrustTime;
                    cb.EntrustStatus = rsp.EntrustStatus;
                    cb.BktransStatus = rsp.BktransStatus;
                    cb.CancelInfo = rsp.CancelInfo;
                    cb.BankErrorInfo = rsp.BankErrorInfo;
                    cb.Remark = rsp.Remark;
                    cb.AssetProp = rsp.AssetProp;
                    cb.PositionStr = rsp.PositionStr;
                    callback.Invoke(cb, isEnd);
                }).Execute(T2Comm);
        }

        /// <summary>
        /// 银行账户余额查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqAmtQry(ReqamtQry req, Action<RspamtQry, bool> callback)
        {
            // Bank balance query 332253 with the fund and bank passwords; FundAccount comes from
            // the caller's request. Only SerialNo is returned.
            return new RequestHelper<Req332253, Rsp332253>(
                new Req332253()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    FundAccount = req.FundAccount,
                    Password = User.Password,
                    UserToken = User.UserToken,
                    FundPassword = req.FundPassword,
                    BankPassword = req.BankPassword,
                    BankNo = req.BankNo,
                    MoneyType = req.MoneyType
                },
                (obj, isEnd) =>
                {
                    Rsp332253 rsp = obj as Rsp332253;
                    var cb = new RspamtQry();
                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.SerialNo = rsp.SerialNo;
                    callback.Invoke(cb, isEnd);

                }).Execute(T2Comm);
        }
        /// <summary>
        /// 客户银期账号查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqClientBankAccountQry(ReqClientBankacctQry req, Action<RspClientBankacctQry, bool> callback)
        {
            // Client bank account query 331157 for one money type and bank.
            return new RequestHelper<Req331157, Rsp331157>(
                new Req331157()
                {
                    RequestID = req.RequestID,
                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,
                    FundAccount = User.AccountID,
                    Password = User.Password,
                    UserToken = User.UserToken,
                    MoneyType = req.MoneyType,
                    BankNo = req.BankNo
                },
                (obj, isEnd) =>
                {
                    Rsp331157 rsp = obj as Rsp331157;
                    var cb = new RspClientBankacctQry();
                    cb.RequestID = rsp.RequestID;
                    cb.ErrorNo = rsp.ErrorNo;
                    cb.ErrorInfo = rsp.ErrorInfo;
                    cb.OpenDate = rsp.OpenDate;
                    cb.FundAccount = rsp.FundAccount;
                    cb.MoneyType = rsp.MoneyType;
                    cb.BankNo = rsp.BankNo;
                    cb.BankName = rsp.BankName;
                    cb.BankAccount = rsp.BankAccount;
                    cb.BkaccountStatus = rsp.BkaccountStatus;
                    callback.Invoke(cb, isEnd);
                }).Execute(T2Comm);
        }
        /// <summary>
        /// 客户资金流水查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqJourQry(ReqjourQry req, Action<RspjourQry, bool> callback)
        {
            // Fund journal query 332252 goes through RequestHelper2. Its handler receives response
            // info, the row object, the request id and the end flag separately, so error-only
            // replies can arrive without a row.
            var current = MethodInfo.GetCurrentMethod();

            return new RequestHelper2<Req332252, Rsp332252>(
                    new Req332252()
                    {
                        RequestID = req.RequestID,
                        OpBranchNo = User.OpBranchNo,
                        OpEntrustWay = User.OpEntrustWay,
                        BranchNo = User.BranchNo,
                        FundAccount = User.AccountID,
                        Password = User.Password,
                        UserToken = User.UserToken,
                        MoneyType = req.MoneyType,
                        QueryDirection = req.QueryDirection,
                        PositionStr = req.PositionStr,
                        RequestNum = req.RequestNum
                    },
                    (rspInfo, obj, requestId, isEnd) =>
                    {
                        Rsp332252 rsp = obj as Rsp332252;
                        var cb = new RspjourQry();

                        // The error fields and RequestID come first from rspInfo, so they are
                        // still reported when no row object came back.
                        cb.ErrorNo = rspInfo.ErrorNo;
                        cb.ErrorInfo = rspInfo.ErrorInfo;

                        cb.RequestID = requestId;
                        var isComplete = isEnd;
                        // Row fields, and any paging, are handled only when a row exists. With a
                        // null row, the callback gets just the error fields and the original end
                        // flag.
                        if (obj != null)
                        {
                            cb.ErrorNo = rsp.ErrorNo;
                            cb.ErrorInfo = rsp.ErrorInfo;
                            cb.BusinessDate = rsp.BusinessDate;
                            cb.SerialNo = rsp.SerialNo;
                            cb.BusinessFlag = rsp.BusinessFlag;
                            cb.BusinessName = rsp.BusinessName;
                            cb.OccurBalance = rsp.OccurBalance;
                            cb.PostBalance = rsp.PostBalance;
                            cb.MoneyType = rsp.MoneyType;
                            cb.Remark = rsp.Remark;
                            cb.EntrustBs = rsp.EntrustBs;
                            cb.OccurAmount = rsp.OccurAmount;
                            cb.ExchangeType = rsp.ExchangeType;
                            // A blank StockAccount on the row is reported as the User's account.
                            cb.StockAccount = cb.StockAccount = string.IsNullOrWhiteSpace(rsp.StockAccount)
                                                                    ? User.AccountID
                                                                    : rsp.StockAccount;
                            cb.StockCode = rsp.StockCode;
                            cb.StockName = rsp.StockName;
                            cb.BusinessPrice = rsp.BusinessPrice;
                            cb.BusinessTime = rsp.BusinessTime;
                            cb.AssetProp = rsp.AssetProp;
                            cb.PositionStr = rsp.PositionStr;
                            cb.BankNo = rsp.BankNo;
                            cb.BeforBalance = rsp.BeforBalance;
                            // Paging applies only to the last row of a page; without a cursor the
                            // list is marked complete.
                            if (isEnd)
                            {
                                if (!string.IsNullOrEmpty(rsp.PositionStr))
                                {
                                    isComplete = false;
                                    req.PositionStr = rsp.PositionStr;
                                    PagingData.GetInstance().EnterQueue(this, current, req, callback);
                                }
                                else
                                {
                                    isComplete = true;
                                }
                            }
                        }

                        callback.Invoke(cb, isComplete);


                    }).Execute(T2Comm);
        }
        /// <summary>
        /// 查询客户期权交易资金
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public override int ReqOptFundQry(ReqOptFundQry req, Action<RspOptFundQry, bool> callback)
        {
            // Option fund query 338419 for one money type; only FetchBalance is returned.
            return new RequestHelper<Req338419, Rsp338419>(
                new Req338419()
                {
                    RequestID = req.RequestID,

                    OpBranchNo = User.OpBranchNo,
                    OpEntrustWay = User.OpEntrustWay,
                    BranchNo = User.BranchNo,

                    FundAccount = User.AccountID,
                    Password = User.Password,
                    UserToken = User.UserToken,

                    MoneyType = req.MoneyType
                },
              (obj, isEnd) =>
              {
                  Rsp338419 rsp = (Rsp338419)obj;
                  RspOptFundQry cb = new RspOptFundQry();

                  cb.RequestID = rsp.RequestID;
                  cb.ErrorNo = rsp.ErrorNo;
                  cb.ErrorInfo = rsp.ErrorInfo;
                  cb.FetchBalance = rsp.FetchBalance;

                  callback.Invoke(cb, isEnd);

              }).Execute(T2Comm);
        }

        /// <summary>
        /// Subscribes the client notices (33113) of the user over the MC1.0 subscription and hands
        /// each push to noticeRtn as a RspClientNotice; a refused subscription is only logged.
        /// </summary>
        internal static void SubscribeNotice(CommunicationHelper comm, UserBase user, Action<RspClientNotice> noticeRtn)
        {
            // Builds the subscription request from the given user's session fields; IssueType
            // 33113 selects the client notice topic.
            var ReqSub = new ReqSubcriber();
            ReqSub.OpBranchNo = user.OpBranchNo;
            ReqSub.OpEntrustWay = user.OpEntrustWay;
            ReqSub.BranchNo = user.BranchNo;
            ReqSub.Password = user.Password;
            ReqSub.UserToken = user.UserToken;
            ReqSub.FundAccount = user.AccountID;
            ReqSub.IssueType = 33113;

            // The first handler gets the subscription acknowledgment and the second gets each
            // push. A refused subscription is logged as an error, and no push handling follows
            // from this method.
            Mc10Mgr.Instance().Subscribe<RspSubcriber, Push33113>(comm, ReqSub,
                rsp =>
                {
                    RspSubcriber cb = rsp as RspSubcriber;
                    if (cb.ErrorNo != 0)
                    {
                        NLogger.LogSysError("系统消息通知订阅失败:" + cb.ErrorNo + "," + cb.ErrorInfo);
                        return;
                    }
                    else
                    {
                        NLogger.LogSysInfo(string.Format("消息通知订阅成功  分支机构：{0}  资产账号：{1} ",
                            ReqSub.BranchNo, ReqSub.FundAccount));
                    }
                },
                rspobj =>
                {
                    Push33113 _rsp = rspobj as Push33113;
                    // Pushes that are not Push33113 are ignored.
                    if (_rsp == null)
                    {
                        return;
                    }
                    var rspValue = new RspClientNotice();
                    rspValue.FundAccount = _rsp.FundAccount;
                    // MessageType is cast to char for RspClientNotice.Type.
                    rspValue.Type = (char)_rsp.MessageType;
                    rspValue.Title = _rsp.MessageTitle;
                    rspValue.Content = _rsp.Content;
                    rspValue.Date = _rsp.InitDate;
                    rspValue.Time = _rsp.UpdateTime; //时分秒
                    noticeRtn?.Invoke(rspValue);
                });
        }

        /// <summary>
        /// 消息订阅
        /// </summary>
        /// <param name="orderRtn"></param>
        /// <param name="tradeRtn"></param>
        /// <returns></returns>
        public override int Subscribe(Action<PushOrderRtn> orderRtn, Action<PushTradeRtn> tradeRtn, Action<RspExchangeStatus> exchStatusRtn, Action<RspClientNotice> noticeRtn)
        {
            // Registers the order and trade topic 33101, then client notices, then exchange status
            // 33118. It returns 0 without waiting for any acknowledgment, whose outcomes are only
            // logged.
            var nreq = new ReqSubcriber();
            nreq.OpBranchNo = User.OpBranchNo;
            nreq.OpEntrustWay = User.OpEntrustWay;
            nreq.BranchNo = User.BranchNo;
            nreq.Password = User.Password;
            nreq.UserToken = User.UserToken;
            nreq.FundAccount = User.AccountID;
            nreq.IssueType = 33101;

            Mc10Mgr.Instance().Subscribe<RspSubcriber, Push33101>(T2Comm, nreq,
                rsp =>
                {
                    RspSubcriber cb = rsp as RspSubcriber;
                    if (cb.ErrorNo != 0)
                    {
                        NLogger.LogSysError("委托成交订阅失败:" + cb.ErrorNo + "," + cb.ErrorInfo);
                        return;
                    }
                    else
                    {
                        NLogger.LogSysInfo(string.Format("委托成交订阅成功  分支机构：{0}  资产账号：{1} ",
                            nreq.BranchNo, nreq.FundAccount));
                    }
                },
                rspobj =>
                {
                    Push33101 _rsp = rspobj as Push33101;
                    if (_rsp == null)
                    {
                        return;
                    }
                    // PushType 'B' marks a trade push, and every other value is treated as an
                    // order push. Each is converted by TransformData and skipped when its part of
                    // the push is null.
                    if (_rsp.PushType != 'B')
                    {
                        PushOrderRtn rtnOrder = _rsp.OrdRtn == null ? null : TransformData.TransformUfx(_rsp.OrdRtn);
                        if (rtnOrder != null)
                        {
                            // The push's own account field is replaced by the logged-in account
                            // before the callback.
                            rtnOrder.FundAccount = User.AccountID;
                            orderRtn?.Invoke(rtnOrder);
                        }
                    }
                    else
                    {
                        PushTradeRtn rtnTrade = _rsp.TraRtn == null ? null : TransformData.TransformUfx(_rsp.TraRtn);
                        if (rtnTrade != null)
                        {
                            rtnTrade.FundAccount = User.AccountID;
                            tradeRtn?.Invoke(rtnTrade);
                        }
                    }
                });

            // Notice subscription reuses the static helper with this connection and User.
            SubscribeNotice(T2Comm, User, noticeRtn);

            var nreq1 = new SubI33118();
            nreq1.OpBranchNo = User.OpBranchNo;
            nreq1.OpEntrustWay = User.OpEntrustWay;
            nreq1.BranchNo = User.BranchNo;
            nreq1.FundAccount = User.AccountID;
            nreq1.Password = User.Password;
            nreq1.UserToken = User.UserToken;
            // Subscribes to status changes for "*" and for the exchange codes F1 to F5.
            nreq1.list = new List<string>()
            {
                "*",// 全部合约
                "F1",
                "F2",
                "F3",
                "F4",
                "F5",
            };

            Mc10Mgr.Instance().Subscribe<RspSubcriber, Push33118>(T2Comm, nreq1,
                ((rsp) =>
                {
                    RspSubcriber _rsp = rsp as RspSubcriber;
                    // A null or non-RspSubcriber acknowledgment and a nonzero ErrorNo are both
                    // logged as a failed status subscription.
                    if (_rsp == null || _rsp.ErrorNo != 0)
                    {
                        string str = "交易所状态订阅失败:";
                        if (_rsp != null)
                        {
                            str += _rsp.ErrorNo + "," + _rsp.ErrorInfo;
                        }
                        NLogger.LogSysError(str);
                        return;
                    }
                    else
                    {
                        NLogger.LogSysInfo(string.Format("交易所状态订阅成功  分支机构：{0}  资产账号：{1} ",
                            nreq1.BranchNo, nreq1.FundAccount));
                    }
                }),
                (push) =>
                {
                    // A direct cast: a push of another type would throw InvalidCastException
                    // inside the handler.
                    Push33118 _push = (Push33118)push;
                    RspExchangeStatus rsp = new RspExchangeStatus()
                    {
                        EnTradeFlag = _push.EnTradeFlag, //交易所交易标志
                        ExchStatus = _push.ExchStatus, //期货交易状态
                        Code = _push.FutuCode, //期货交易代码
                        CodeType = _push.FutuCodeType, //期货交易品种
                        ExchangeType = _push.FutuExchType, //期货交易类型
                        ProductType = _push.FutuProductType //期货产品类型
                    };
                    // The single-character code type is replaced through CodeTypeDict when a
                    // mapping exists, the same translation QryCodeInfo applies.
                    if (CodeTypeDict.ContainsKey(rsp.CodeType))
                    {
                        rsp.CodeType = CodeTypeDict[rsp.CodeType];
                    }
                    exchStatusRtn?.Invoke(rsp);

                });
            return 0;
        }

        /// <summary>
        /// Registers two topics, 33110 for exercise records and 33106 for combination margin
        /// confirmations. Both are delivered through RtnExerciseField; the other callbacks are not
        /// called here. It returns 0 without waiting for acknowledgments.
        /// </summary>
        public override int SubscribeEx(Action<RspCombActionField> RtnCombActionField, Action<RspExpireSerialQry> RtnExerciseField, Action<RspQryLockField> RtnLockField, Action<PushQuoteField> QryQuoteRtn = null)
        {
            var nreq = new SubI33110();
            nreq.OpBranchNo = User.OpBranchNo;
            nreq.OpEntrustWay = User.OpEntrustWay;
            nreq.BranchNo = User.BranchNo;
            nreq.FundAccount = User.AccountID;
            nreq.Password = User.Password;
            nreq.UserToken = User.UserToken;

            Mc10Mgr.Instance().Subscribe<RspSubcriber, Push33110>(T2Comm, nreq,
                obj =>
                {
                    RspSubcriber rsp = obj as RspSubcriber;
                    // Subscription errors for these topics are written at info level, unlike those
                    // in Subscribe.
                    if (rsp.ErrorNo != 0)
                    {
                        NLogger.LogSysInfo("期权执行流水订阅:" + rsp.ErrorNo + "," + rsp.ErrorInfo);
                        return;
                    }
                    NLogger.LogSysInfo("期权执行流水订阅:" + rsp.SubscribeResult + "," + rsp.ResultInfo);
                },
                (push) =>
                {
                    // OptExecOrder may be null, so every field read from it falls back to null,
                    // '\0' or 0. ExerciseOrderSysID becomes null rather than "0" in that case.
                    var _push = (Push33110)push;
                    var rsp = new RspExpireSerialQry
                    {
                        AccountID = _push.OptExecOrder?.FundAccount,
                        ErrorInfo = _push.OptExecOrder?.ErrorMessage,
                        ErrorMsg = _push.ErrorInfo,
                        ErrorNo = _push.ErrorNo,
                        ExchangeID = _push.OptExecOrder?.FutuExchType,
                        ExerciseOrderSysID = _push.OptExecOrder?.ExerciseNo.ToString(),
                        ExerciseRef = _push.OptExecOrder?.ExerciseReference,
                        ExerciseType = _push.OptExecOrder?.ApplyFlag ?? '\0',
                        HedgeType = _push.OptExecOrder?.HedgeType ?? '\0',
                        InsertDate = _push.OptExecOrder?.InitDate ?? 0,
                        InsertTime = _push.OptExecOrder?.ExerciseTime ?? 0,
                        InstrumentID = _push.OptExecOrder?.FutuCode,
                        OrderStatus = _push.OptExecOrder?.EntrustStatus ?? '\0',
                        OrderVolume = (double)(_push.OptExecOrder?.ApplyAmount ?? 0),
                        SessionID = _push.OptExecOrder?.SessionNo ?? 0,
                        PositionDirection = ' ',
                        FrozenMargin = _push.OptExecOrder?.ExecPreFrozenMargin ?? 0,
                        FrozenCommission = _push.OptExecOrder?.ExecPreFrozenFare ?? 0
                    };
                    RtnExerciseField?.Invoke(rsp);
                });

            // Same session fields as the 33110 request, for topic 33106.
            var r_reqw = new SubI33106();
            r_reqw.OpBranchNo = User.OpBranchNo;
            r_reqw.OpEntrustWay = User.OpEntrustWay;
            r_reqw.BranchNo = User.BranchNo;
            r_reqw.FundAccount = User.AccountID;
            r_reqw.Password = User.Password;
            r_reqw.UserToken = User.UserToken;
            Mc10Mgr.Instance().Subscribe<RspSubcriber, Push33106>(T2Comm, r_reqw,
                obj =>
                {
                    RspSubcriber rsp = obj as RspSubcriber;
                    if (rsp.ErrorNo != 0)
                    {
                        NLogger.LogSysInfo("期货组合保证金确认流水订阅:" + rsp.ErrorNo + "," + rsp.ErrorInfo);
                        return;
                    }
                    NLogger.LogSysInfo("期货组合保证金确认流水订阅:" + rsp.SubscribeResult + "," + rsp.ResultInfo);
                },
                (push) =>
                {
                    var _push = (Push33106)push;
                    // The combination push is fitted into the exercise-record shape: ArbitCode
                    // becomes the order id, EntrustReference the reference, and CombDirection the
                    // exercise type.
                    var rsp = new RspExpireSerialQry
                    {
                        AccountID = _push.FundAccount,
                        ErrorInfo = _push.ErrorInfo,
                        ErrorMsg = _push.ErrorMessage,
                        ErrorNo = _push.ErrorNo,
                        ExchangeID = _push.FutuExchType,
                        ExerciseOrderSysID = _push.ArbitCode,
                        ExerciseRef = _push.EntrustReference,
                        ExerciseType = _push.CombDirection,
                        HedgeType = _push.HedgeType,
                        InsertDate = _push.InitDate,
                        InsertTime = _push.EntrustTime,
                        InstrumentID = _push.FutuCode,
                        OrderStatus = _push.EntrustStatus,
                        OrderVolume = (double)_push.EntrustAmount,
                        SessionID = _push.SessionNo,
                    };
                    RtnExerciseField?.Invoke(rsp);
                });
            return 0;
        }

        /// <summary>
        /// Builds the connection for this account and wires its events. It ends by signalling
        /// WaitEvent so a waiting ReqAuthenticate or ReqLogin task can check the result.
        /// </summary>
        private void T2Init()
        {
            var upara = new UfxServerConfig();
            // Every server parameter is copied into the config passed to the factory.
            foreach (var fld in _server?.Params)
            {
                upara.AddParams(fld.Key, fld.Value);
            }

            // T2Factory is keyed by User.ServerMapKey, so accounts with the same key may get the
            // same connection object.
            T2Comm = T2Factory.Instance().GetT2Comm(User?.ServerMapKey, upara);
            // Each handler is removed before it is added, so calling T2Init again on the same
            // connection object keeps exactly one handler per event rather than stacking
            // duplicates.
            T2Comm.OnT2Connect -= OnT2Connect;
            T2Comm.OnT2Connect += OnT2Connect;
            T2Comm.OnT2Disconnected -= OnT2Disconnected;
            T2Comm.OnT2Disconnected += OnT2Disconnected;
            T2Comm.OnT2HeartCalled -= OnT2HeartCalled;
            T2Comm.OnT2HeartCalled += OnT2HeartCalled;

            // When the returned connection is already up, its connect event may have fired before
            // these handlers existed, so the connect notice is raised here.
            if (T2Comm.IsConnected())
            {
                OnT2Connect();
            }

            // Signals in every case, so waiters wake even when the connection is down; they then
            // take their not-connected branch.
            WaitEvent.Set();
        }
        #region 常量
        /// <summary>
        /// Static table shared by all instances that maps the server's single-character code types
        /// to the string codes reported to callers, for example "H" to "sp". Keys use the default
        /// ordinal comparer, so "p" and "P" are separate entries. Lookups fall back to the original
        /// code when a key is missing.
        /// </summary>
        static Dictionary<string, string> CodeTypeDict = new Dictionary<string, string>()
        {
             {"H", "sp"},
             {"p", "AP"},
             {";", "CY"},
             {"(", "EF"},
             {")", "AF"},
             {"Y", "IC"},
             {"+", "IH"},
             {"/", "cs"},
             {"}", "MA"},
             {"[", "LR"},
             {"]", "SF"},
             {"`", "SM"},
             {"V", "SRO"}, //SR连续月
             {"B", "IOO"}, //上证期权连续月
             {"M", "0mO"}, //豆粕期权（连续月）
             {"N", "0aO"},
             {"W", "cuO"}, //铜期权（连续月）
             {"X", "pp"}, //聚丙烯
             {"P", "bu"}, //沥青
             {"R", "0i"},
             {"S", "JR"}, //粳稻
             {"Q", "TC"},
             {"C", "jm"}, //焦煤  
             {"J", "RS"}, //油菜籽
             {"L", "RM"}, //菜粕
             {"I", "FG"}, //玻璃
             {"y", "PM"}, //普麦
             {"v", "0j"}, //焦炭期权
             {"u", "pb"}, //铅
             {"t", "lu"}, //低硫燃料油
             {"o", "0v"},
             {"q", "rb"}, //螺纹钢
             {"s", "wr"}, //线材
             {"m", "au"}, //黄金
             {"a", "CF"}, //棉花
             {"1", "pg"},
             {"e", "SR"}, //白糖
             {"9", "WS"}, //强麦
             {"2", "pgO"}, //LPG连续月
             {"8", "0a"},
             {"d", "0b"},
             {"c", "0c"},
             {"7", "0m"},
             {"3", "CJ"}, //红枣
             {"g", "0y"},
             {"5", "al"}, //铝
             {"4", "cu"}, //铜
             {"f", "fu"}, //燃料油
             {"6", "ru"}, //橡胶
             {"h", "IF"}, //沪深300股指主力
             {"j", "zn"}, //锌
             {"i", "TA"}, //PTA
             {"r", "ZCO"}, //动力煤
             {"k", "0l"}, //塑料期权
             {"l", "0p"}, //棕榈油期权
             { "w", "MA"}, //甲醇
             {"A", "ag"}, //白银
             {"D", "OI"}, //菜籽油
             {"E", "RI"}, //早稻
             {"F", "WH"}, //强筋小麦
             {"z", "TF"}, //5年期国债期货
             {"O", "jd"}, //鸡蛋期货
             {"T", "fb"}, //纤维板
             {"U", "bb"}, //胶合板
             {"-", "hc"}, //热轧卷板
             {"<", "0T"}, //10年国债期货
             {":", "ni"}, //镍
             {"?", "sn"}, //锡
             {"#", "ZC"}, //动力煤
             {"G", "sc"}, //原油
             {"K", "eg"},
             {"n", "TS"}, //2年期国债期货
             {"x", "TL"},
             {"\\", "ruO"}, //橡胶
             {"Z", "0cO"},
             {"$", "CFO"},
             {".", "UR"},
             {"_", "nr"},
             {"*", "rr"},
             {"%", "ss"},
             {"&", "eb"},
             {"@", "SA"},
             {"0", "MAO"},
             {"=", "0iO"},
             {"{", "auO"},
             {"b", "RMO"},
             {"^", "TAO"}
        };
        #endregion
    }
}
