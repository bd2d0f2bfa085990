/*
 * Adapts the generic ClientTradeApi to a securities account reached over a T2 connection. Most
 * public requests copy fields from the caller's request and from User into a numbered Ufx request,
 * send it through RequestHelper or RequestHelper2 on T2Comm, and map each reply row to the
 * platform's response type before calling back with an end flag. Init runs Process on a pool task;
 * Process obtains T2Comm, attaches the connection events and signals WaitEvent, which
 * ReqAuthenticate and ReqLogin wait on for up to 15 seconds. ReqLogin stores the session values on
 * User that later requests send back. Paged queries hand the returned PositionStr to PagingData.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Prironor.Api.TradeApi.Extend;
using Prironor.Api.Ufx.T2Conn;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Api.Ufx.Impl;
using Prironor.Log;
using Prironor.Common.Utilities;

namespace Prironor.Api.TradeApi.FutuImpl
{
    public class ClientTradeApiUfxSecuImpl : Api.ClientTradeApi
    {
        /// <summary>
        /// Holds the last PositionStr that ended a QryBusiness page, keyed by the request's
        /// FunctionID. QryBusiness reads it before sending, so a later call starts from the stored
        /// position instead of the caller's. Nothing in this class removes an entry.
        /// </summary>
        private Dictionary<int, string> _positionStrDictionary = new Dictionary<int, string>();
        /// <summary>
        /// Server settings. Process copies its Params into the UfxServerConfig, and ReqAuthenticate
        /// reads AppID and AuthCode from it.
        /// </summary>
        private ServerConfig _server;
        /// <summary>
        /// Connection created by Process. It is null until then and again after Release, which is
        /// why the status checks here use ?. or a null test. Every request helper in this class
        /// executes on it.
        /// </summary>
        private CommunicationHelper T2Comm;
        /// <summary>
        /// Auto-reset gate between Process and the waiting tasks of ReqAuthenticate and ReqLogin.
        /// Each Set releases at most one waiter. A Set with no waiter keeps the event signaled
        /// until the next WaitOne consumes it, so two waiting requests need two Sets.
        /// </summary>
        private AutoResetEvent WaitEvent;
        /// <summary>
        /// Push subscriber. Process creates it only when the connection is already up at that
        /// moment, and Subscribe returns -1 while it is null.
        /// </summary>
        private SubscriberHelper T2Suber;

        public ClientTradeApiUfxSecuImpl(UserBase user, ServerConfig server)
        {
            // Starts unsignaled, so a waiting request blocks until Init, Process or the request
            // itself calls Set, or until 15 seconds pass.
            WaitEvent = new AutoResetEvent(false);
            this.User = user;
            this._server = server;
        }

        /// <summary>
        /// Returns 0 at once, and the connection is set up in the background. With a live
        /// connection it only opens the gate for a waiting request. Otherwise Process runs on a
        /// pool task and opens the gate at its end, whether or not the connection came up.
        /// </summary>
        public override int Init(string sPincode, bool IsGmInit)
        {
            if (this.T2Comm?.IsConnected() == true)
            {
                WaitEvent.Set();
            }
            else
            {
                // The task is not awaited. An exception inside Process stays in that task, and a
                // waiting request then falls back to its 15-second timeout.
                _ = Task.Factory.StartNew(Process);
            }
            return 0;
        }

        public override int Release()
        {
            // Releases the connection before dropping both references. Afterwards GetConnectStatus
            // reports Offline and Subscribe returns -1 until Init runs Process again.
            this.T2Comm?.Release();
            this.T2Comm = null;
            this.T2Suber = null;
            return 0;
        }

        public override ApiStatus GetConnectStatus()
        {
            // A missing connection counts as Offline, the same as a disconnected one.
            return this.T2Comm?.IsConnected() == true ? ApiStatus.Online : ApiStatus.Offline;
        }

        /// <summary>
        /// These are raised from the T2Comm handlers that Process attaches. Each payload names this
        /// instance and User.
        /// </summary>
        public override event Action<ConnectStatus> OnConnected;
        public override event Action<ConnectStatus> OnDisconnected;
        public override event Action<ConnectStatus> OnHeartCalled;

        private void OnT2Connect()
        {
            // Sends Online status tagged with the order-communication effect. Process also calls
            // this directly when the connection was already up before the handlers were attached.
            this.OnConnected?.Invoke(new ConnectStatus() { api = this, User = User, ApiStatus = Prironor.DataModel.Common.ApiStatus.Online, SysEffect = Prironor.DataModel.Common.ConstDefine.SystemEffect.OrderCommunication });
        }

        private void OnT2Disconnected(int status)
        {
            // The connection's status code travels in ErrorNo of the Offline notice.
            this.OnDisconnected?.Invoke(new ConnectStatus() { api = this, User = User, ApiStatus = Prironor.DataModel.Common.ApiStatus.Offline, SysEffect = Prironor.DataModel.Common.ConstDefine.SystemEffect.OrderCommunication, ErrorNo = status });
        }

        private void OnT2HeartCalled()
        {
            // Heartbeat notices carry only the api and User, with no status or effect set.
            this.OnHeartCalled?.Invoke(new ConnectStatus() { api = this, User = User });
        }

        /// <summary>
        /// Runs the session authentication chain on a pool task and returns 0 at once, so the
        /// outcome arrives only through callback. The first step, 331480, checks the password and
        /// yields SessionId. Next comes 331481 with the encrypted SessionId, then 331482 with local
        /// system information; the caller receives the result of 331482. 331506 is sent alongside
        /// 331482 and its reply is dropped. A failed step reports its own error and ends the chain.
        /// </summary>
        public override int ReqAuthenticate(ReqAuthenticateField req, Action<RspAuthenticateField, bool> callback)
        {
            Task.Factory.StartNew(() =>
            {
                // Waits for the connection gate for up to 15 seconds. The return value is ignored,
                // so after a timeout the connection test below decides whether the chain goes on.
                this.WaitEvent.WaitOne(15 * 1000);
                // This result object is shared by the failure branch and by the nested callbacks.
                // Those callbacks fill only ErrorNo and ErrorInfo before reporting it.
                RspAuthenticateField rsp = new RspAuthenticateField();
                rsp.RequestID = req.RequestID;
                rsp.AccountID = this.User.AccountID;
                // The echoed AppID and AuthCode come from the _server properties, while the
                // requests below read their values through GetParams.
                rsp.AppID = this._server.AppID;
                rsp.AuthCode = this._server.AuthCode;
                if (this.T2Comm == null || !this.T2Comm.IsConnected())
                {
                    if (this.T2Comm != null)
                    {
                        rsp.ErrorNo = this.T2Comm.LastErrorNo;
                        rsp.ErrorInfo = this.T2Comm.LastErrorInfo;
                        NLogger.LogSysError(string.Format("Wait for T2 timeout:{0},{1}", rsp.ErrorNo, rsp.ErrorInfo), "ClientTradeApiUfxFutuImpl.ReqAuthenticate");
                    }
                    else
                    {
                        rsp.ErrorNo = -2;
                        rsp.ErrorInfo = ResourceUtility.LoadString("strApiT2Disconnected");
                    }
                    // Whichever branch ran, the reported ErrorNo ends as -2. The branch only
                    // decides ErrorInfo, and a fixed fallback text is used when the connection
                    // gave none. The end flag true tells the caller no more callbacks follow.
                    rsp.ErrorNo = -2;
                    rsp.ErrorInfo = rsp.ErrorInfo ?? "T2连接失败";
                    callback?.Invoke(rsp, true);
                    return;
                }
                string AppID = this._server.GetParams("AppID");
                string AuthCode = this._server.GetParams("AuthCode");                
                // First step: the account password check. Its reply supplies the SessionId that
                // every later step sends.
                new RequestHelper<Ufx.Request.Req331480, Ufx.Response.Rsp331480>(new Ufx.Request.Req331480() { Password = this.User.Password, FundAccount = this.User.AccountID }, (obj1, isEnd1) =>
                {
                    Ufx.Response.Rsp331480 rsp1 = obj1 as Ufx.Response.Rsp331480;
                    if (rsp1.ErrorNo == 0)
                    {
                        // The buffer grows by 4 characters for every 3 of the session id, plus
                        // padding. For a 32-character SessionId: (32 + 16) / 3 = 16, plus 1 is 17,
                        // and 17 × 4 = 68.
                        StringBuilder encryptSessionId = new StringBuilder(((rsp1.SessionId.Length + 16) / 3 + 1) * 4);
                        int encryptSessionLength = 0;
                        // Encrypts SessionId with AuthCode. The native call writes the text into
                        // encryptSessionId and its length into encryptSessionLength.
                        int hsRetEncrypt = HsFutuSysInfo.hundsun_encrypt(rsp1.SessionId, rsp1.SessionId.Length, encryptSessionId, ref encryptSessionLength, AuthCode);
                        // A non-zero return is only logged. The chain still sends 331481 with
                        // whatever the buffer holds.
                        if (hsRetEncrypt != 0)
                        {
                            NLogger.LogSysError(string.Format("hundsun_encrypt ret : {0}", hsRetEncrypt), "ClientTradeApiUfxFutuImpl.ReqAuthenticate");
                        }
                        // Second step. The encrypted text is cut to the length the native call
                        // reported.
                        new RequestHelper<Ufx.Request.Req331481, Ufx.Response.Rsp331481>(new Prironor.Api.Ufx.Request.Req331481() { AppId = AppID, SessionId = rsp1.SessionId, FundAccount = this.User.AccountID, EncryptedSessionId = encryptSessionId.ToString()?.Substring(0, encryptSessionLength) }, (obj2, isEnd2) =>
                        {
                            Ufx.Response.Rsp331481 rsp2 = obj2 as Ufx.Response.Rsp331481;
                            if (rsp2.ErrorNo == 0)
                            {
                                // Third step, built only after 331481 succeeds. It reuses the
                                // SessionId from the first reply.
                                Ufx.Request.Req331482 req1 = new Ufx.Request.Req331482();
                                req1.SessionId = rsp1.SessionId;
                                req1.FundAccount = this.User.AccountID;
                                req1.AppId = AppID;//登录用的AppID
                                StringBuilder systemInfo = new StringBuilder(512);
                                StringBuilder systemInfoIntegrity = new StringBuilder(320);
                                int sysInfoLen = 0;
                                int sysInfoIntegrityLen = 0;
                                // Fills both buffers, of 512 and 320 characters, and their
                                // lengths. The return code is not checked here; it is passed on in
                                // AppAbnormalType.
                                int hsRetSystemInfo = HsFutuSysInfo.hundsun_getsysteminfo(systemInfo, ref sysInfoLen, systemInfoIntegrity, ref sysInfoIntegrityLen);
                                // Only the first character of the return code's decimal text is
                                // sent. A code of 0 gives '0', 12 gives '1' and -3 gives '-'.
                                req1.AppAbnormalType = hsRetSystemInfo.ToString().FirstOrDefault();
                                req1.AppSysInfo = systemInfo.ToString()?.Substring(0, sysInfoLen);
                                req1.AppSysInfoIntegrity = systemInfoIntegrity.ToString()?.Substring(0, sysInfoIntegrityLen);
                                // Sends the public address as reported by the connection.
                                req1.AppPublicAddr = this.T2Comm.RealAddress;
                                // The caller receives this reply's error fields, with the end flag
                                // of the first step's reply rather than this one's.
                                new RequestHelper<Ufx.Request.Req331482, Ufx.Response.Rsp331482>(req1, (obj3, isEnd3) =>
                                {
                                    Ufx.Response.Rsp331482 rsp3 = obj3 as Ufx.Response.Rsp331482;
                                    rsp.ErrorNo = rsp3.ErrorNo;
                                    rsp.ErrorInfo = rsp3.ErrorInfo;
                                    callback?.Invoke(rsp, isEnd1);
                                },-1,-1).Execute(this.T2Comm);

                                // Fourth request. It is sent right after 331482 without waiting
                                // for that reply, and it repeats the same system information.
                                Ufx.Request.Req331506 req3 = new Ufx.Request.Req331506();
                                req3.SessionId = rsp1.SessionId;
                                req3.FundAccount = this.User.AccountID;
                                req3.AppId = AppID;
                                req3.AppAbnormalType = req1.AppAbnormalType;
                                req3.AppSysInfo = req1.AppSysInfo;
                                req3.AppSysInfoIntegrity = req1.AppSysInfoIntegrity;
                                int ctpLength = 0;
                                int ksLength = 0;
                                // Two 1024-byte unmanaged buffers for the native system-info data.
                                // Each is freed after its own try/catch, which catches Exception,
                                // so the free also runs when the native call or the copy throws.
                                IntPtr ctpStrPtr = Marshal.AllocHGlobal(1024);
                                IntPtr ksStrPtr = Marshal.AllocHGlobal(1024);
                                try
                                {
                                    // The native call writes the data and its length. Exactly
                                    // ctpLength bytes are then copied into a new managed array of
                                    // that size.
                                    CtpFutuSysInfo.CTP_GetSystemInfo(ctpStrPtr, ref ctpLength);
                                    req3.CtpAppSysInfo = new byte[ctpLength];
                                    req3.CtpAppSysInfoLength = ctpLength;
                                    Marshal.Copy(ctpStrPtr, req3.CtpAppSysInfo, 0, ctpLength);
                                }
                                catch (Exception ex)
                                {
                                    NLogger.LogSysError(ex, "ClientTradeApiUfxFutuImpl.Req331506.CTP_GetSystemInfo");
                                    // On failure the length sent with the request is 0.
                                    req3.CtpAppSysInfoLength = 0;
                                }
                                Marshal.FreeHGlobal(ctpStrPtr);

                                try
                                {
                                    req3.KsAppSysInfo = new byte[ksLength];
                                    req3.KsAppSysInfoLength = ksLength;
                                    Marshal.Copy(ksStrPtr, req3.KsAppSysInfo, 0, ksLength);
                                }
                                catch (Exception ex)
                                {
                                    NLogger.LogSysError(ex, "ClientTradeApiUfxFutuImpl.Req331506.KingStar_GetSystemInfo");
                                    req3.KsAppSysInfoLength = 0;
                                }
                                Marshal.FreeHGlobal(ksStrPtr);

                                // The empty handler drops the reply, so 331506 never changes what
                                // the caller is told.
                                new RequestHelper<Ufx.Request.Req331506, Ufx.Response.Rsp331506>(req3, (obj4, isEnd4) =>
                                {
                                },-1,-1).Execute(this.T2Comm);
                                // Returning here keeps the failure mapping below from running
                                // after a successful 331481.
                                return;
                            }
                            rsp.ErrorNo = rsp2.ErrorNo;
                            rsp.ErrorInfo = rsp2.ErrorInfo;
                            callback?.Invoke(rsp, isEnd1);
                        },-1,-1).Execute(this.T2Comm);
                        return;
                    }
                    // Reached only when the password check failed. Its error is reported, and no
                    // session step is sent.
                    rsp.ErrorNo = rsp1.ErrorNo;
                    rsp.ErrorInfo = rsp1.ErrorInfo;
                    callback?.Invoke(rsp, isEnd1);
                    return;

                },-1,-1).Execute(this.T2Comm);
            });

            // Opens the gate when a connection already exists, so the task above goes on without
            // waiting for Process. If Process is still running, it opens the gate itself when
            // done.
            if (this.T2Comm != null && this.T2Comm.IsConnected())
            {
                WaitEvent.Set();
            }
            return 0;
        }

        /// <summary>
        /// Follows the same pattern as ReqAuthenticate. A pool task waits for the gate, then either
        /// reports a missing connection itself or sends 331100. On success it copies the session
        /// values into User. The method returns 0 at once.
        /// </summary>
        public override int ReqLogin(ReqLoginField req, Action<RspLogin, bool> callback)
        {
            Task.Factory.StartNew(() =>
            {
                // Waits up to 15 seconds, and the connection test afterwards decides whether to go
                // on.
                WaitEvent.WaitOne(15 * 1000);
                if (this.T2Comm == null || !this.T2Comm.IsConnected())
                {
                    RspLogin rsp = new RspLogin();
                    rsp.RequestID = req.RequestID;
                    if (this.T2Comm != null)
                    {
                        rsp.ErrorNo = this.T2Comm.LastErrorNo;
                        rsp.ErrorInfo = this.T2Comm.LastErrorInfo;
                    }
                    else
                    {
                        // ReqAuthenticate reports -2 in the same situation; this path reports -1.
                        rsp.ErrorNo = -1;
                        rsp.ErrorInfo = ResourceUtility.LoadString("strApiT2Disconnected");
                    }
                    callback?.Invoke(rsp, true);
                    return;
                }

                // Node -1 is passed because SysnodeId is only known from this login's reply. The
                // login fields go out exactly as the caller supplied them.
                new RequestHelper<Ufx.Request.Req331100, Ufx.Response.Rsp331100>(new Ufx.Request.Req331100() {
                    RequestID = req.RequestID,
                    OpBranchNo = this.User.OpBranchNo,
                    OpEntrustWay = this.User.OpEntrustWay,
                    BranchNo = this.User.BranchNo,

                    InputContent = req.InputContent,
                    AuthKey = req.AuthKey,
                    AuthBindStation = req.AuthBindStation,
                    AuthProductType = req.AuthProductType,
                    ContentType = req.ContentType,
                    AssetProp = req.AssetProp,
                    AccountContent = req.AccountContent,
                    Password = req.Password,
                    ServerKey = req.ServerKey,
                }, (obj, isEnd) =>
                {
                    
                    Ufx.Response.Rsp331100 rsp = obj as Ufx.Response.Rsp331100;
                    RspLogin res = new RspLogin();
                    res.ErrorNo = rsp.ErrorNo;
                    res.ErrorInfo = rsp.ErrorInfo;
                    // User is changed only on success. A failed login leaves any earlier session
                    // values in place.
                    if (rsp.ErrorNo == 0)
                    {
                        this.User.InitDate = rsp.InitDate;
                        this.User.CurrTime = rsp.CurrTime;
                        this.User.LastDate = rsp.LastDate;
                        // An entrust way already set on User is kept. Otherwise the server's value
                        // is used, or '7' when the server also sends the null character. For
                        // example, a null user value with a reply of '5' gives '5', and a null
                        // user value with a null reply gives '7'.
                        if (User.OpEntrustWay == '\0')
                        {
                            User.OpEntrustWay = rsp.OpEntrustWay == '\0' ? '7' : rsp.OpEntrustWay;
                        }
                        this.User.AccountName = rsp.AccountName;
                        this.User.AccountID = rsp.AccountID;
                        this.User.AccountStatus = rsp.AccountStatus;
                        this.User.RoleType = rsp.RoleType;
                        this.User.SysStatus = rsp.SysStatus;
                        // The UserToken and SysnodeId stored here are what later requests send as
                        // their token and as the helper's node argument.
                        this.User.UserToken = rsp.UserToken;
                        this.User.BranchNo = rsp.BranchNo;
                        this.User.SysnodeId = rsp.SysnodeId;
                        // Called after all User fields are set, so OrderRefMgr is initialised with
                        // the new account and session values.
                        OrderRefMgr.GetInstance().Init(this.User);
                    }
                    callback?.Invoke(res, isEnd);
                },-1,-1).Execute(this.T2Comm);
                
            });
            if (this.T2Comm != null && this.T2Comm.IsConnected())
            {
                WaitEvent.Set();
            }
            return 0;
        }

        /// <summary>
        /// Sends the old and new passwords from the request together with the session token from
        /// User. Like the other post-login requests, it is routed to User.SysnodeId, and the
        /// helper's Execute result is returned.
        /// </summary>
        public override int ClientPwdMod(ReqClientPwdMod req, Action<RspClientPwdMod, bool> callback)
        {
            return new RequestHelper<Ufx.Request.Req331101, Ufx.Response.Rsp331101>(new Ufx.Request.Req331101() { RequestID = req.RequestID, OpBranchNo = User.OpBranchNo, OpEntrustWay = User.OpEntrustWay, BranchNo = User.BranchNo, FundAccount = User.AccountID, Password = req.Password, PasswordType = req.PasswordType, UserToken = this.User.UserToken, NewPassword = req.NewPassword }, (obj, isEnd) =>
              {
                  Ufx.Response.Rsp331101 rsp = obj as Ufx.Response.Rsp331101;
                  RspClientPwdMod res = new RspClientPwdMod();
                  res.RequestID = rsp.RequestID;
                  res.ErrorNo = rsp.ErrorNo;
                  res.ErrorInfo = rsp.ErrorInfo;
                  res.SpecialFlag = rsp.SpecialFlag;

                  callback?.Invoke(res, isEnd);
              }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Asks how much can be entrusted for one code, side, price and property. OpBranchNo is
        /// filled from User.BranchNo here, as in ReqCheckCode.
        /// </summary>
        public override int ReqCheckAmount(ReqCheckAmountField req, Action<RspCheckAmount, bool> callback)
        {
            Ufx.Request.Req333001 treq = new Ufx.Request.Req333001()
            {
                RequestID = req.RequestID,
                UserToken = this.User.UserToken,
                OpBranchNo = this.User.BranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                BranchNo = this.User.BranchNo,
                TradeUnit = this.User.AccountID,
                Password = this.User.Password,

                ExchangeType = req.ExchangeType,
                StockCode = req.EntrustCode,
                EntrustBs = req.EntrustBs,
                EntrustPrice = req.EntrustPrice,
                EntrustProp = req.EntrustProp,
            };
            return new RequestHelper<Ufx.Request.Req333001, Ufx.Response.Rsp333001>(treq, (obj, isEnd) =>
            {
                Ufx.Response.Rsp333001 rsp = obj as Ufx.Response.Rsp333001;
                RspCheckAmount res = new RspCheckAmount();
                // RequestID is taken from the sent request, not from the reply.
                res.RequestID = treq.RequestID;
                res.ErrorInfo = rsp.ErrorInfo;
                res.ErrorNo = rsp.ErrorNo;
                res.EnableAmount = rsp.EnableAmount;
                // The reply's HighAmount becomes MaxEntrustAmount.
                res.MaxEntrustAmount = rsp.HighAmount;
                callback?.Invoke(res, isEnd);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Looks up one code's price limits, last price, low and high amounts, and the available
        /// balance.
        /// </summary>
        public override int ReqCheckCode(ReqCheckCodeField req, Action<RspCheckCode, bool> callback)
        {
            return new RequestHelper<Ufx.Request.Req333000, Ufx.Response.Rsp333000>(new Ufx.Request.Req333000()
            {
                RequestID = req.RequestID,
                UserToken = this.User.UserToken,
                OpBranchNo = this.User.BranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                BranchNo = this.User.BranchNo,
                TradeUnit = this.User.AccountID,
                Password = this.User.Password,
                ExchangeType = req.ExchangeType,
                StockCode = req.EntrustCode,
            }
            , (obj, isEnd) =>
            {
                Ufx.Response.Rsp333000 rsp = obj as Ufx.Response.Rsp333000;
                RspCheckCode res = new RspCheckCode();
                res.ErrorInfo = rsp.ErrorInfo;
                res.ErrorNo = rsp.ErrorNo;
                res.RequestID = rsp.RequestID;
                res.ExchangeType = rsp.ExchangeType;
                res.EntrustCode = rsp.StockCode;
                res.EnableBalance = rsp.EnableBalance;
                res.UpPrice = rsp.UpPrice;
                res.DownPrice = rsp.DownPrice;
                res.LastPrice = rsp.LastPrice;
                res.LowAmount = rsp.LowAmount;
                res.HighAmount = rsp.HighAmount;
                callback?.Invoke(res, isEnd);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// A single fund query. PositionStr is passed both ways but no follow-up page is queued, so
        /// any further paging is up to the caller.
        /// </summary>
        public override int QryFund(ReqQryField req, Action<RspSecuQryFund, bool> callback)
        {
            Ufx.Request.Req332254 td = new Ufx.Request.Req332254()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                OperatorNo = this.User.OperatorNo,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                BranchNo = this.User.BranchNo,
                PtinvestAccount = req.PtinvestAccount,
                TradeUnit = this.User.AccountID,
                MoneyType = req.MoneyType,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum,
            };
            return new RequestHelper<Ufx.Request.Req332254, Ufx.Response.Rsp332254>(td, (obj, isEnd) =>
            {
                Ufx.Response.Rsp332254 rsp = obj as Ufx.Response.Rsp332254;
                RspSecuQryFund res = new RspSecuQryFund();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;

                // BranchNo and TradeUnit come from User, not from the reply.
                res.BranchNo = this.User.BranchNo;
                res.PtinvestAccount = rsp.PtinvestAccount;
                res.TradeUnit = this.User.AccountID;
                res.MoneyType = rsp.MoneyType;
                res.TotalAsset = rsp.TotalAsset;
                res.SumIncome = rsp.SumIncome;
                res.MarketValue = rsp.MarketValue;
                res.CurrentBalance = rsp.CurrentBalance;
                res.EnableBalance = rsp.EnableBalance;
                res.FrozenBalance = rsp.FrozenBalance;
                res.UnFrozenBalance = rsp.UnfrozenBalance;
                res.FundBalance = rsp.FundBalance;
                res.PositionStr = rsp.PositionStr;
                res.EntrustBuyBalance = rsp.EntrustBuyBalance;
                res.FetchBalance = rsp.FetchBalance;
                res.RealBuyBalance = rsp.RealBuyBalance;
                // The callback is invoked directly here, so it must not be null.
                callback.Invoke(res, isEnd);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Queries positions page by page. Each reply row is mapped and passed on. When a page ends
        /// with a PositionStr, the same query is queued again from that position.
        /// </summary>
        public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            // Captured outside the callback because, inside the lambda, frame 0 would be the
            // lambda's own method rather than QryHold, and PagingData needs the method it will
            // call again.
            var method = new StackFrame(0).GetMethod();
            Ufx.Request.Req333104 reqUfx = new Ufx.Request.Req333104()
            {
                RequestID = req.RequestID,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                OperatorNo = this.User.OperatorNo,
                Password = this.User.Password,
                UserToken = this.User.UserToken,
                PtinvestAccount = req.PtinvestAccount,
                BranchNo = this.User.BranchNo,
                TradeUnit = this.User.AccountID,
                ExchangeType = req.ExchangeType,
                StockCode = req.Code,
                QueryMode = req.QueryMode,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum,
                EnExchangeType = req.EnExchangeType,
            };
            return new RequestHelper<Ufx.Request.Req333104, Ufx.Response.Rsp333104>(reqUfx, (obj, isEnd) =>
            {
                Ufx.Response.Rsp333104 rsp = obj as Ufx.Response.Rsp333104;
                // The updated request and the same callback go to PagingData for the page after
                // that position. isEnd is still passed on unchanged, so the callback sees true on
                // the last row of each page even when another page is queued.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {//还有数据，再次调用
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                RspQryHold res = new RspQryHold();
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                // Fixed values, not read from the reply: hedge '-', side '1', and the null
                // character for the open/close flag.
                res.Hedge = '-';
                res.EntrustBs = '1';
                res.EntrustKp = '\0';
                res.FundAccount = rsp.TradeUnit;
                res.ExchangeType = rsp.ExchangeType;
                res.EntrustCode = rsp.StockCode;
                res.CodeName = rsp.StockName;
                // HoldAmount and CurrentAmount both take the reply's CurrentAmount, and
                // RealEnableAmount repeats EnableAmount.
                res.HoldAmount = rsp.CurrentAmount;
                res.CurrentAmount = rsp.CurrentAmount;
                res.EnableAmount = rsp.EnableAmount;
                res.LastPrice = rsp.LastPrice;
                res.CostPrice = rsp.CostPrice;
                res.KeepCostPrice = rsp.KeepCostPrice;
                res.IncomeBalance = rsp.IncomeBalance;
                res.RealEnableAmount = rsp.EnableAmount;
                res.MarketValue = rsp.MarketValue;
                res.AveragePrice = rsp.AvBuyPrice;
                // This replaces the IncomeBalance set above, so the result carries
                // AvIncomeBalance.
                res.IncomeBalance = rsp.AvIncomeBalance;
                res.CostBalace = rsp.CostBalance;
                res.FrozenAmount = rsp.FrozenAmount;
                res.PositionStr = rsp.PositionStr;
                callback.Invoke(res, isEnd);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Queries orders with the same paging scheme as QryHold. The Ufx QueryMode is fixed at
        /// '0', and QueryType is cast to a char code.
        /// </summary>
        public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            Ufx.Request.Req333101 ufxReq = new Ufx.Request.Req333101();
            var method = new StackFrame(0).GetMethod();
            ufxReq.RequestID = req.RequestID;
            ufxReq.OpBranchNo = this.User.OpBranchNo;
            ufxReq.OpEntrustWay = this.User.OpEntrustWay;
            ufxReq.Password = this.User.Password;
            ufxReq.UserToken = this.User.UserToken;
            ufxReq.PtinvestAccount = req.PtinvestAccount;
            ufxReq.BranchNo = this.User.BranchNo;
            ufxReq.TradeUnit = this.User.AccountID;
            ufxReq.ExchangeType = req.ExchangeType;
            ufxReq.StockCode = req.Code;
            ufxReq.SortDirection = req.QueryDirection;
            ufxReq.ActionIn = req.ActionIn;
            ufxReq.LocateEntrustNo = req.LocateEntrustNo;
            ufxReq.QueryType = (char)req.QueryType;
            ufxReq.QueryMode = '0';
            ufxReq.EtfFlag = req.EtfFlag;
            ufxReq.PositionStr = req.PositionStr;
            ufxReq.RequestNum = req.RequestNum;
            ufxReq.ReportNo = req.ReportNo;
            ufxReq.OrderId = req.OrderId;
            ufxReq.OrigOrderId = req.OrigOrderId;
            ufxReq.EnExchangeType = req.EnExchangeType;
            ufxReq.EnEntrustProp = req.EnEntrustProp;
            return new RequestHelper<Ufx.Request.Req333101, Ufx.Response.Rsp333101>(ufxReq, (obj, isEnd) =>
            {
                Ufx.Response.Rsp333101 rsp = obj as Ufx.Response.Rsp333101;
                // When a page ends with a PositionStr, the request is queued again from there.
                // This callback still receives isEnd as it came.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    //还有数据，再次调用
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                RspQryOrder res = new RspQryOrder();
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.InitDate = rsp.InitDate;
                // Fixed values, not read from the reply: null hedge and '-' for the open/close
                // flag.
                res.Hedge = '\0';
                res.EntrustKp = '-';
                res.FundAccount = rsp.TradeUnit;
                res.BatchNo = rsp.BatchNo;
                res.EntrustNo = rsp.EntrustNo;
                res.ExchangeType = rsp.ExchangeType;
                res.EntrustCode = rsp.StockCode;
                res.EntrustBs = rsp.EntrustBs;
                res.EntrustPrice = rsp.EntrustPrice;
                res.EntrustAmount = rsp.EntrustAmount;
                res.BusinessAmount = rsp.BusinessAmount;
                res.BusinessPrice = rsp.BusinessPrice;
                res.EntrustType = rsp.EntrustType;
                res.EntrustStatus = rsp.EntrustStatus;
                res.EntrustTime = rsp.EntrustTime;
                res.EntrustProp = rsp.EntrustProp;
                res.CodeName = rsp.StockName; //证券名称
                res.ErrorMessage = rsp.CancelInfo; //返回信息
                res.WithdrawAmount = rsp.WithdrawAmount; //撤单委托量
                res.DirectNo = rsp.DirectNo; //订单方向
                res.BusinessBalance = rsp.BusinessBalance; //成交金额
                // Replaces the value set above. A zero entrust time falls back to the report time,
                // so EntrustTime 0 with ReportTime 93015 gives 93015, while a non-zero EntrustTime
                // is kept.
                res.EntrustTime = rsp.EntrustTime == 0 ? rsp.ReportTime : rsp.EntrustTime;
                res.AssetProp = rsp.AssetProp;
                res.EntrustReference = rsp.EntrustReference;
                res.SessionNo = rsp.SessionNo;
                res.SerialNo = rsp.SerialNo;
                res.PositionStr = rsp.PositionStr;
                // The numeric ReportNo is exposed as text in ConfirmId.
                res.ConfirmId = rsp.ReportNo.ToString();
                // Buy is only the starting value. OrderCommand is set only when TransToCommand
                // maps EntrustProp under the CV and GFD conditions; otherwise the result keeps its
                // own default.
                OrderCommand cmd = OrderCommand.Buy;
                if (OrderCommandExtTable.TransToCommand(rsp.EntrustProp, VolumeCondition.CV, TimeCondition.GFD, ref cmd))
                {
                    res.OrderCommand = (int)cmd;
                }
                callback.Invoke(res, isEnd);

            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Queries trades with paging. Unlike the other paged queries, the last position is also
        /// kept in _positionStrDictionary, so a later call resumes from it.
        /// </summary>
        public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            Ufx.Request.Req333102 nreq = new Ufx.Request.Req333102();
            nreq.RequestID = req.RequestID;
            nreq.OpBranchNo = this.User.OpBranchNo;
            nreq.OpEntrustWay = this.User.OpEntrustWay;
            nreq.OperatorNo = this.User.OperatorNo;
            nreq.Password = this.User.Password;
            nreq.UserToken = this.User.UserToken;
            nreq.PtinvestAccount = req.PtinvestAccount;
            nreq.BranchNo = this.User.BranchNo;
            nreq.TradeUnit = this.User.AccountID;
            nreq.ExchangeType = req.ExchangeType;
            nreq.StockCode = req.Code;
            nreq.SerialNo = req.SerialNo;
            nreq.QueryDirection = req.QueryDirection;
            nreq.QueryMode = '0';
            nreq.QueryType = '1';
            nreq.EtfFlag = req.EtfFlag;
            nreq.DirectNo = req.DirectNo;
            nreq.PositionStr = req.PositionStr;
            nreq.RequestNum = req.RequestNum;
            nreq.EnPtEntrustProp = req.EnPtEntrustProp;
            nreq.OfFlag = req.OfFlag;
            nreq.RetransType = req.RetransType;
            nreq.CombiNo = req.CombiNo;
            nreq.BusinessSerialNo = req.BusinessSerialNo;
            nreq.ReportNo = req.ReportNo;
            nreq.OrderId = req.OrderId;
            nreq.OrigOrderId = req.OrigOrderId;
            nreq.EnExchangeType = req.EnExchangeType;
            // A stored position overrides the PositionStr the caller sent. After one page has
            // ended with a position, each new call starts from the latest stored one.
            if (this._positionStrDictionary.ContainsKey(nreq.FunctionID))
            {
                nreq.PositionStr = this._positionStrDictionary[nreq.FunctionID];
            }
            var method = new StackFrame(0).GetMethod();
            return new RequestHelper<Ufx.Request.Req333102, Ufx.Response.Rsp333102>(nreq, (obj, isEnd) =>
            {
                Ufx.Response.Rsp333102 rsp = obj as Ufx.Response.Rsp333102;
                // On the last row of a page that carries a position, the dictionary is updated (an
                // add on first use, an overwrite after that) before the follow-up is queued.
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    if (this._positionStrDictionary.ContainsKey(nreq.FunctionID))
                    {
                        this._positionStrDictionary[nreq.FunctionID] = rsp.PositionStr;
                    }
                    else
                    {
                        this._positionStrDictionary.Add(nreq.FunctionID, rsp.PositionStr);
                    }

                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);//方法名称、参数为请求本身
                }
                RspQryBusiness res = new RspQryBusiness();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.HedgeType = '-';
                res.EntrustKp = '\0';
                res.InitDate = rsp.InitDate;
                res.SerialNo = rsp.SerialNo;
                res.FundAccount = rsp.TradeUnit;
                res.ExchangeType = rsp.ExchangeType;
                res.EntrustCode = rsp.StockCode;
                res.EntrustBs = rsp.EntrustBs;
                res.BusinessPrice = rsp.BusinessPrice;
                res.BusinessAmount = rsp.BusinessAmount;
                res.BusinessTime = rsp.BusinessTime;
                res.RealType = rsp.RealType;
                res.RealStatus = rsp.RealStatus;
                res.EntrustNo = rsp.EntrustNo;
                res.BusinessBalance = rsp.BusinessBalance;
                res.CodeName = rsp.StockName;

                res.EntrustProp = rsp.EntrustProp;
                // A blank BusinessId falls back to BusinessNo as text. For example, an empty
                // BusinessId with BusinessNo 1024 gives "1024".
                if (!string.IsNullOrWhiteSpace(rsp.BusinessId))
                {
                    res.BusinessId = rsp.BusinessId;
                }
                else
                {
                    res.BusinessId = rsp.BusinessNo.ToString();
                }
                res.PositionStr = rsp.PositionStr;
                res.EntrustReference = rsp.EntrustReference;
                res.SessionNo = rsp.SessionNo;
                res.BusinessSerialNo = rsp.BusinessSerialNo;
                res.CombiNo = rsp.CombiNo;
                res.ReportNo = rsp.ReportNo;
                res.OrderId = rsp.OrderId;
                res.OrigOrderId = rsp.OrigOrderId;
                res.CurrTime = rsp.CurrTime;
                res.CurrDate = rsp.CurrDate;
                callback.Invoke(res, isEnd);

            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Pages through code information with QueryType '1' and StockType "T" fixed, and maps each
        /// row to a quote snapshot through TransformData.
        /// </summary>
        public override int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            Ufx.Request.Req330300 nreq = new Ufx.Request.Req330300()
            {
                RequestID = req.RequestID,
                ExchangeType = req.ExchangeType,
                StockCode = req.Code,
                ActionIn = req.ActionIn,
                OpBranchNo = this.User.OpBranchNo,
                OpEntrustWay = this.User.OpEntrustWay,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum,
                QueryType = '1',
                StockType = "T"
            };
            return new RequestHelper<Ufx.Request.Req330300, Ufx.Response.Rsp330300>(nreq, (obj, isEnd) =>
            {
                Ufx.Response.Rsp330300 rsp = obj as Ufx.Response.Rsp330300;

                RspQryHQSnapshot res = new RspQryHQSnapshot();
                bool tIsEnd = isEnd;
                // CodeCount grows by one for each reply row and is logged when the last page
                // arrives. This method never resets it, so repeated queries keep adding to it.
                this.CodeCount++;
                // Unlike QryHold or QryOrder, the flag passed on is cleared when a follow-up page
                // is queued. The callback therefore sees true only on the final row of the final
                // page.
                if (isEnd)
                {
                    if (!string.IsNullOrEmpty(rsp.PositionStr))
                    {
                        tIsEnd = false;
                        req.PositionStr = rsp.PositionStr;
                        PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    }
                    else
                    {
                        tIsEnd = true;
                        NLogger.LogSysInfo("SecuCodeQryCompleted: " + method.ToString() + "CodesCount: " + this.CodeCount.ToString(), "");
                    }
                }
                // The mapped result replaces the empty instance created above.
                res = TransformData.SecuCodeInfoToHQCode(rsp);
                callback?.Invoke(res, tIsEnd);
            }, this.User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Places an order for the logged-in account. TradeUnit, OperatorNo and Password come from
        /// User, and EntrustProp comes from the request.
        /// </summary>
        public override int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            return new Ufx.Impl.RequestHelper<Ufx.Request.Req333002, Ufx.Response.Rsp333002>(new Ufx.Request.Req333002()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                TradeUnit = User.AccountID,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = this.User.UserToken,
                ExchangeType = req.ExchangeType,
                StockCode = req.EntrustCode,
                EntrustAmount = req.EntrustAmount,
                EntrustPrice = req.EntrustPrice,
                EntrustBs = req.EntrustBs,
                EntrustProp = req.EntrustProp,
                EntrustReference = req.EntrustReference,
            }, (obj, isEnd) =>
            {
                Ufx.Response.Rsp333002 rsp = obj as Ufx.Response.Rsp333002;
                RspEntrust res = new RspEntrust();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.InitDate = rsp.InitDate;
                res.DirectNo = rsp.DirectNo;
                res.EntrustNo = rsp.EntrustNo;
                res.EntrustReference = rsp.EntrustReference;
                // When the reply has no reference, the caller's own EntrustReference is returned
                // instead.
                if (String.IsNullOrWhiteSpace(res.EntrustReference))
                {
                    res.EntrustReference = req.EntrustReference;
                }
                res.SessionNo = rsp.SessionNo;
                res.BatchNo = rsp.BatchNo;
                res.EntrustTime = rsp.EntrustTime;
                res.CombiNo = rsp.CombiNo;
                res.ReportNo = rsp.ReportNo;
                res.SeatNo = rsp.SeatNo;
                res.OrderId = rsp.OrderId;
                res.OrigOrderId = rsp.OrigOrderId;
                
                callback.Invoke(res, isEnd);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Places an order much like ReqEntrust, but TradeUnit, OperatorNo and Password come from
        /// the request rather than from User, and no EntrustProp is sent.
        /// </summary>
        public override int ReqOrderInsert(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            return new RequestHelper<Ufx.Request.Req333002, Ufx.Response.Rsp333002>(new Ufx.Request.Req333002()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                TradeUnit = req.FundAccount,
                OperatorNo = req.OperatorNo,
                Password = req.Password,
                UserToken = this.User.UserToken,
                ExchangeType = req.ExchangeType,
                StockCode = req.EntrustCode,
                EntrustAmount = req.EntrustAmount,
                EntrustPrice = req.EntrustPrice,
                EntrustBs = req.EntrustBs,
                EntrustReference = req.EntrustReference,
            }, (obj, isEnd) =>
            {
                Ufx.Response.Rsp333002 rsp = obj as Ufx.Response.Rsp333002;
                RspEntrust res = new RspEntrust();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.InitDate = rsp.InitDate;
                res.DirectNo = rsp.DirectNo;
                res.EntrustNo = rsp.EntrustNo;
                res.EntrustReference = rsp.EntrustReference;
                res.SessionNo = rsp.SessionNo;
                res.BatchNo = rsp.BatchNo;
                res.EntrustTime = rsp.EntrustTime;
                res.CombiNo = rsp.CombiNo;
                res.ReportNo = rsp.ReportNo;
                res.SeatNo = rsp.SeatNo;
                res.OrderId = rsp.OrderId;
                res.OrigOrderId = rsp.OrigOrderId;
                if (!string.IsNullOrWhiteSpace(req.EntrustCode))
                {
                    res.EntrustCode = req.EntrustCode;//反复申报需返回
                }
                if (string.IsNullOrWhiteSpace(rsp.EntrustReference))
                {
                    res.EntrustReference = req.EntrustReference;//反复申报需返回
                }
                callback.Invoke(res, isEnd);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Cancels an order identified by EntrustNo or EntrustReference, with the session fields
        /// taken from User.
        /// </summary>
        public override int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
        {
            return new RequestHelper<Ufx.Request.Req333017, Ufx.Response.Rsp333017>(new Ufx.Request.Req333017()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                PtinvestAccount = req.PtinvestAccount,
                BranchNo = User.BranchNo,
                TradeUnit = User.AccountID,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                UserToken = this.User.UserToken,
                BatchFlag = req.BatchFlag,
                ExchangeType = req.ExchangeType,
                EntrustNo = req.EntrustNo,
                EntrustReference = req.EntrustReference,
                PropAuditOperatorNo = req.PropAuditOperatorNo,
                PropAuditOpStation = req.PropAuditOpStation,
            }, (obj, isEnd) =>
            {
                Ufx.Response.Rsp333017 rsp = obj as Ufx.Response.Rsp333017;
                RspWithdraw res = new RspWithdraw();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.InitDate = rsp.InitDate;
                res.DirectNo = rsp.DirectNo;
                res.EntrustNo = rsp.EntrustNo;
                res.EntrustReference = rsp.EntrustReference;
                res.SessionNo = rsp.SessionNo;
                res.EntrustNoOld = rsp.EntrustNoOld;
                // As the other trade APIs do: the requested number, also on a refused cancel.
                res.OldEntrustNo = req.EntrustNo;
                res.ExchangeType = rsp.ExchangeType;
                res.StockCode = rsp.StockCode;
                res.MoneyType = rsp.MoneyType;
                res.EntrustStatusOld = rsp.EntrustStatusOld;
                res.ReportNoOld = rsp.ReportNoOld;
                res.OrderId = rsp.OrderId;
                res.OrigOrderId = rsp.OrigOrderId;
                res.SeatNo = rsp.SeatNo;
                callback.Invoke(res, isEnd);

            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Queries the bank accounts linked to the User's fund account for one money type and bank.
        /// </summary>
        public override int ReqClientBankAccountQry(ReqClientBankacctQry req, Action<RspClientBankacctQry, bool> callback)
        {
            return new RequestHelper<Ufx.Request.Req331157, Ufx.Response.Rsp331157>(new Ufx.Request.Req331157()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = this.User.UserToken,
                MoneyType = req.MoneyType,
                BankNo = req.BankNo,
            }, (obj, isEnd) =>
            {
                Ufx.Response.Rsp331157 rsp = obj as Ufx.Response.Rsp331157;
                RspClientBankacctQry res = new RspClientBankacctQry();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.OpenDate = rsp.OpenDate;
                res.FundAccount = rsp.FundAccount;
                res.MoneyType = rsp.MoneyType;
                res.BankNo = rsp.BankNo;
                res.BankName = rsp.BankName;
                res.BankAccount = rsp.BankAccount;
                res.BkaccountStatus = rsp.BkaccountStatus;
                callback.Invoke(res, isEnd);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Moves money between bank and fund account. FundPassword and BankPassword come from the
        /// request, alongside the session Password from User.
        /// </summary>
        public override int ReqBankTransfer(ReqBankTransfer req, Action<RspBankTransfer, bool> callback)
        {
            return new RequestHelper<Ufx.Request.Req332200, Ufx.Response.Rsp332200>(new Ufx.Request.Req332200()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = this.User.UserToken,
                MoneyType = req.MoneyType,
                BankNo = req.BankNo,
                TransferDirection = req.TransferDirection,
                OccurBalance = req.OccurBalance,
                FundPassword = req.FundPassword,
                BankPassword = req.BankPassword,
                remark = req.remark,
            }, (obj, isEnd) =>
            {
                Ufx.Response.Rsp332200 rsp = obj as Ufx.Response.Rsp332200;
                RspBankTransfer res = new RspBankTransfer();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.EntrustNo = rsp.EntrustNo;
                res.BankNo = rsp.BankNo;
                res.MoneyType = rsp.MoneyType;
                res.OccurBalance = rsp.OccurBalance;
                callback?.Invoke(res, isEnd);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Queries bank transfer records. PositionStr is returned, but no follow-up page is queued
        /// here.
        /// </summary>
        public override int ReqBanktransferQry(ReqBanktransferQry req, Action<RspBanktransferQry, bool> callback)
        {
            return new RequestHelper<Ufx.Request.Req332250, Ufx.Response.Rsp332250>(new Ufx.Request.Req332250()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = this.User.UserToken,
                BankNo = req.BankNo,
                EntrustNo = req.EntrustNo,
                QueryType = req.QueryType,
                ActionIn = req.ActionIn,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum,
                SortDirection = req.SortDirection,
            }, (obj, isEnd) =>
            {
                Ufx.Response.Rsp332250 rsp = obj as Ufx.Response.Rsp332250;
                RspBanktransferQry res = new RspBanktransferQry();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.BranchNo = User.BranchNo;
                res.FundAccount = rsp.FundAccount;
                res.BankNo = rsp.BankNo;
                res.BankName = rsp.BankName;
                res.TransName = rsp.TransName;
                res.EntrustNo = rsp.EntrustNo;
                res.BusinessType = rsp.BusinessType;
                res.SourceFlag = rsp.SourceFlag;
                res.MoneyType = rsp.MoneyType;
                res.OccurBalance = rsp.OccurBalance;
                res.EntrustTime = rsp.EntrustTime;
                res.EntrustStatus = rsp.EntrustStatus;
                res.BktransStatus = rsp.BktransStatus;
                res.CancelInfo = rsp.CancelInfo;
                res.BankErrorInfo = rsp.BankErrorInfo;
                res.Remark = rsp.Remark;
                res.AssetProp = rsp.AssetProp;
                res.PositionStr = rsp.PositionStr;
                callback.Invoke(res, isEnd);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Queries fund flow records with the paging scheme, through RequestHelper2, whose callback
        /// gets the error info apart from the row object.
        /// </summary>
        public override int ReqJourQry(ReqjourQry req, Action<RspjourQry, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            Ufx.Request.Req332252 treq = new Ufx.Request.Req332252();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = this.User.OpBranchNo;
            treq.OpEntrustWay = this.User.OpEntrustWay;
            treq.BranchNo = this.User.BranchNo;
            treq.FundAccount = this.User.AccountID;
            treq.Password = this.User.Password;
            treq.UserToken = this.User.UserToken;
            treq.MoneyType = req.MoneyType;
            treq.QueryDirection = req.QueryDirection;
            treq.PositionStr = req.PositionStr;
            treq.RequestNum = req.RequestNum;

            // RequestID is taken from the helper's argument. ErrorNo and ErrorInfo come from
            // rspInfo, so an error reply without a row still produces a result.
            return new RequestHelper2<Ufx.Request.Req332252, Ufx.Response.Rsp332252>(treq, (rspInfo, obj, requestId, isEnd) =>
            {
                RspjourQry rspjourQry = new RspjourQry();
                rspjourQry.RequestID = requestId;
                rspjourQry.ErrorNo = rspInfo.ErrorNo;
                rspjourQry.ErrorInfo = rspInfo.ErrorInfo;
                bool islast = isEnd;
                // With no row object, only the id and error fields are sent, using the end flag as
                // received.
                if (obj != null)
                {
                    Ufx.Response.Rsp332252 rsp = obj as Ufx.Response.Rsp332252;
                    rspjourQry.BusinessDate = rsp.BusinessDate;
                    rspjourQry.SerialNo = rsp.SerialNo;
                    rspjourQry.BusinessFlag = rsp.BusinessFlag;
                    rspjourQry.BusinessName = rsp.BusinessName;
                    rspjourQry.OccurBalance = rsp.OccurBalance;
                    rspjourQry.PostBalance = rsp.PostBalance;
                    rspjourQry.MoneyType = rsp.MoneyType;
                    rspjourQry.Remark = rsp.Remark;

                    rspjourQry.EntrustBs = rsp.EntrustBs;
                    rspjourQry.OccurAmount = rsp.OccurAmount;
                    rspjourQry.ExchangeType = rsp.ExchangeType;
                    rspjourQry.StockAccount = rsp.StockAccount;
                    rspjourQry.StockCode = rsp.StockCode;
                    rspjourQry.StockName = rsp.StockName;
                    rspjourQry.BusinessPrice = rsp.BusinessPrice;
                    rspjourQry.BusinessTime = rsp.BusinessTime;
                    rspjourQry.AssetProp = rsp.AssetProp;
                    rspjourQry.PositionStr = rsp.PositionStr;
                    rspjourQry.BankNo = rsp.BankNo;
                    rspjourQry.BeforBalance = rsp.BeforBalance;//原始金额
                    // When a page ends with a position, the next page is queued and the flag is
                    // cleared. The callback therefore sees true only on the final row of the final
                    // page.
                    if (isEnd)
                    {
                        if (!string.IsNullOrEmpty(rsp.PositionStr))
                        {
                            islast = false;
                            req.PositionStr = rsp.PositionStr;
                            PagingData.GetInstance().EnterQueue(this, method, req, callback);
                        }
                        else
                        {
                            islast = true;
                        }
                    }
                }
                callback.Invoke(rspjourQry, islast);

            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Uses node -1, like ReqLogin, so it does not depend on a SysnodeId from an earlier login.
        /// </summary>
        public override int ReqSysLogin(ReqSysLogin req, Action<RspSysLogin, bool> callback)
        {
            return new Ufx.Impl.RequestHelper<Ufx.Request.Req330000, Ufx.Response.Rsp330000>(new Ufx.Request.Req330000()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
            }, (obj, isEnd) =>
            {
                Ufx.Response.Rsp330000 rsp = obj as Ufx.Response.Rsp330000;
                RspSysLogin res = new RspSysLogin();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.InitDate = rsp.InitDate;
                res.SysStatus = rsp.SysStatus;
                res.CurrDate = rsp.CurrDate;
                res.CurrTime = rsp.CurrTime;
                callback.Invoke(res, isEnd);
            }, -1, -1).Execute(T2Comm);
        }

        public override int ReqBillInfoQry(ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback)
        {
            return -1;
        }

        public override int ReqExchangeStatusQry(ReqExchangeStatusQry req, Action<RspFutuExchangeStatusQry, bool> callback)
        {
            // The callback gets ErrorNo 0 and empty exchange and code types on a separate task,
            // while the method itself returns -1.
            new Task(() => callback.Invoke(new RspFutuExchangeStatusQry() { ErrorNo = 0, ExchangeType = string.Empty, CodeType = string.Empty}, true)).Start();
            return -1;
        }

        /// <summary>
        /// Fetches one code's quote and converts it with HQTool into a snapshot. The reply is
        /// tagged as securities, and the request's exchange type is used when the reply has none.
        /// </summary>
        public override int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
        {
            return new RequestHelper<Ufx.Request.Req400, Ufx.Response.Rsp400>(new Ufx.Request.Req400()
            {
                StockCode = req.Code,
                ExchangeType = req.ExchangeType,
            }, (obj, isEnd) =>
            {
                Ufx.Response.Rsp400 rsp = obj as Ufx.Response.Rsp400;
                RspQryHQSnapshot res = HQTool.HQTranstfer(rsp);
                // On an error reply the callback is not invoked; the error is only logged.
                if (rsp.ErrorNo == 0)
                {
                    res.BusiType = Prironor.DataModel.Common.BusiType.Secu;
                    if (string.IsNullOrWhiteSpace(res.ExchangeType))
                    {
                        res.ExchangeType = req.ExchangeType;
                    }
                    callback.Invoke(res, isEnd);
                }
                else
                {
                    NLogger.LogSysError(string.Format("QryCodeQuote; Code {0}-{1}, Error: {2}-{3}", req.ExchangeType, req.Code
                        , rsp.ErrorNo, rsp.ErrorInfo ?? ""), "ClientTradeApiUfxSecuImpl.QryCodeQuote");
                }
            }, -1, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Queries historical fund and stock records with the paging scheme. The flag is cleared
        /// when a follow-up page is queued.
        /// </summary>
        public override int ReqHisFundStockAllQry(ReqHisFundStockAllQry req, Action<RspHisFundStockAllQry, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            return new Ufx.Impl.RequestHelper<Ufx.Request.Req339306, Ufx.Response.Rsp339306>(new Ufx.Request.Req339306()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                FundAccount = User.AccountID,
                BranchNo = User.BranchNo,
                Password = User.Password,
                UserToken = this.User.UserToken,
                StartDate = req.StartDate,
                EndDate = req.EndDate,
                MoneyType = req.MoneyType,
                QueryMode = req.QueryMode,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum,
            },
            (obj, isEnd) =>
            {
                Ufx.Response.Rsp339306 rsp = obj as Ufx.Response.Rsp339306;
                RspHisFundStockAllQry res = new RspHisFundStockAllQry();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.DateBack = rsp.DateBack;
                res.SerialNo = rsp.SerialNo;
                res.StockCode = rsp.StockCode;
                res.StockName = rsp.StockName;
                res.StockAccount = rsp.StockAccount;
                res.BusinessBalance = rsp.BusinessBalance;
                res.StandardFare0 = rsp.StandardFare0;
                res.Fare0 = rsp.Fare0;
                res.Fare1 = rsp.Fare1;
                res.Fare2 = rsp.Fare2;
                res.Fare3 = rsp.Fare3;
                res.Farex = rsp.Farex;
                res.BusinessFlag = rsp.BusinessFlag;
                res.BusinessName = rsp.BusinessName;
                res.BusinessPrice = rsp.BusinessPrice;
                res.PostBalance = rsp.PostBalance;
                res.ExchangeType = rsp.ExchangeType;
                res.OccurAmount = rsp.OccurAmount;
                res.OccurBalance = rsp.OccurBalance;
                res.MoneyType = rsp.MoneyType;
                res.BankNo = rsp.BankNo;
                res.EntrustBs = rsp.EntrustBs;
                res.EntrustNo = rsp.EntrustNo;
                res.BusinessNo = rsp.BusinessNo;
                res.ReportTime = rsp.ReportTime;
                res.BusinessTime = rsp.BusinessTime;
                res.Remark = rsp.Remark;
                res.PositionStr = rsp.PositionStr;
                res.BusinessId = rsp.BusinessId;
                bool islast = isEnd;
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {
                    islast = false;
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                callback.Invoke(res, islast);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Queries historical delivery records between StartDate and EndDate. There is no paging
        /// here; the caller gets the end flag as received.
        /// </summary>
        public override int ReqHisDeliverQry(ReqHisDeliver req, Action<RspHisDeliver, bool> callback)
        {
            return new Ufx.Impl.RequestHelper<Ufx.Request.Req339300, Ufx.Response.Rsp339300>(new Ufx.Request.Req339300()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = this.User.UserToken,
                StartDate = req.StartDate,
                EndDate = req.EndDate,
                DeliverType = req.DeliverType,
                ExchangeType = req.ExchangeType,
                StockAccount = req.StockAccount,
                StockCode = req.StockCode,
                MoneyType = req.MoneyType,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum,
            },
            (obj, isEnd) =>
            {
                Ufx.Response.Rsp339300 rsp = obj as Ufx.Response.Rsp339300;
                RspHisDeliver res = new RspHisDeliver();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.InitDate = rsp.InitDate;
                res.EntrustDate = rsp.EntrustDate;
                res.DateBack = rsp.DateBack;
                res.BusinessFlag = rsp.BusinessFlag;
                res.BusinessType = rsp.BusinessType;
                res.ExchangeType = rsp.ExchangeType;
                res.FundAccount = rsp.FundAccount;
                res.ClientName = rsp.ClientName;
                res.MoneyType = rsp.MoneyType;
                res.StockAccount = rsp.StockAccount;
                res.SeatNo = rsp.SeatNo;
                res.StockCode = rsp.StockCode;
                res.StockName = rsp.StockName;
                res.EntrustBs = rsp.EntrustBs;
                res.UncomeFlag = rsp.UncomeFlag;
                res.BusinessPrice = rsp.BusinessPrice;
                res.OccurAmount = rsp.OccurAmount;
                res.BusinessBalance = rsp.BusinessBalance;
                res.BusinessAmount = rsp.BusinessAmount;
                res.OccurBalance = rsp.OccurBalance;
                res.ClearBalance = rsp.ClearBalance;
                res.PostBalance = rsp.PostBalance;
                res.PostAmount = rsp.PostAmount;
                res.EntrustNo = rsp.EntrustNo;
                res.EntrustWay = rsp.EntrustWay;
                res.BusinessNo = rsp.BusinessNo;
                res.ReportTime = rsp.ReportTime;
                res.BusinessTime = rsp.BusinessTime;
                res.BusinessName = rsp.BusinessName;
                res.Fare0 = rsp.Fare0;
                res.Fare1 = rsp.Fare1;
                res.Fare2 = rsp.Fare2;
                res.Fare3 = rsp.Fare3;
                res.Farex = rsp.Farex;
                res.Brokerage = rsp.Brokerage;
                res.Remark = rsp.Remark;
                res.ReportNo = rsp.ReportNo;
                res.ExchangeRate = rsp.ExchangeRate;
                res.PositionStr = rsp.PositionStr;
                res.OrderId = rsp.OrderId;
                res.BusinessId = rsp.BusinessId;
                res.ExchangeFare = rsp.ExchangeFare;
                res.ExchangeFare0 = rsp.ExchangeFare0;
                res.ExchangeFare1 = rsp.ExchangeFare1;
                res.ExchangeFare2 = rsp.ExchangeFare2;
                res.ExchangeFare3 = rsp.ExchangeFare3;
                res.ExchangeFare4 = rsp.ExchangeFare4;
                res.ExchangeFare5 = rsp.ExchangeFare5;
                res.ExchangeFare6 = rsp.ExchangeFare6;
                res.ExchangeFarex = rsp.ExchangeFarex;
                res.ClearFare0 = rsp.ClearFare0;
                res.StandardFare0 = rsp.StandardFare0;
                callback.Invoke(res, isEnd);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Queries historical orders. A follow-up page is queued from the returned position, but
        /// the end flag is passed on unchanged.
        /// </summary>
        public override int ReqHisEntrustQry(ReqHisEntrust req, Action<RspHisEntrust, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            return new Ufx.Impl.RequestHelper<Ufx.Request.Req339303, Ufx.Response.Rsp339303>(new Ufx.Request.Req339303()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = this.User.UserToken,
                StartDate = req.StartDate,
                EndDate = req.EndDate,
                QueryType = req.QueryType,
                ExchangeType = req.ExchangeType,
                StockAccount = req.StockAccount,
                StockCode = req.StockCode,
                SortDirection = req.SortDirection,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum,
            },
            (obj, isEnd) =>
            {
                Ufx.Response.Rsp339303 rsp = obj as Ufx.Response.Rsp339303;
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {//还有数据，再次调用
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                RspHisEntrust res = new RspHisEntrust();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.EntrustDate = rsp.EntrustDate;
                res.EntrustTime = rsp.EntrustTime;
                res.EntrustNo = rsp.EntrustNo;
                res.ExchangeType = rsp.ExchangeType;
                res.StockAccount = rsp.StockAccount;
                res.StockCode = rsp.StockCode;
                res.StockName = rsp.StockName;
                res.EntrustBs = rsp.EntrustBs;
                res.EntrustPrice = rsp.EntrustPrice;
                res.BusinessPrice = rsp.BusinessPrice;
                res.EntrustAmount = rsp.EntrustAmount;
                res.BusinessBalance = rsp.BusinessBalance;
                res.BusinessAmount = rsp.BusinessAmount;
                res.WithdrawAmount = rsp.WithdrawAmount;
                res.EntrustType = rsp.EntrustType;
                res.EntrustProp = rsp.EntrustProp;
                res.EntrustStatus = rsp.EntrustStatus;
                res.CancelInfo = rsp.CancelInfo;
                res.PositionStr = rsp.PositionStr;
                callback.Invoke(res, isEnd);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Queries historical real-time trade records, with the same paging behaviour as
        /// ReqHisEntrustQry.
        /// </summary>
        public override int ReqHisRealtimeQry(ReqHisRealtime req, Action<RspHisRealtime, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            return new Ufx.Impl.RequestHelper<Ufx.Request.Req339304, Ufx.Response.Rsp339304>(new Ufx.Request.Req339304()
            {
                RequestID = req.RequestID,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                FundAccount = User.AccountID,
                Password = User.Password,
                UserToken = this.User.UserToken,
                StartDate = req.StartDate,
                EndDate = req.EndDate,
                ExchangeType = req.ExchangeType,
                StockAccount = req.StockAccount,
                StockCode = req.StockCode,
                SortDirection = req.SortDirection,
                PositionStr = req.PositionStr,
                RequestNum = req.RequestNum,
            },
            (obj, isEnd) =>
            {
                Ufx.Response.Rsp339304 rsp = obj as Ufx.Response.Rsp339304;
                if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
                {//还有数据，再次调用
                    req.PositionStr = rsp.PositionStr;
                    PagingData.GetInstance().EnterQueue(this, method, req, callback);
                }
                RspHisRealtime res = new RspHisRealtime();
                res.RequestID = rsp.RequestID;
                res.ErrorNo = rsp.ErrorNo;
                res.ErrorInfo = rsp.ErrorInfo;
                res.InitDate = rsp.InitDate;
                res.SerialNo = rsp.SerialNo;
                res.ExchangeType = rsp.ExchangeType;
                res.StockAccount = rsp.StockAccount;
                res.StockCode = rsp.StockCode;
                res.StockName = rsp.StockName;
                res.EntrustBs = rsp.EntrustBs;
                res.BusinessPrice = rsp.BusinessPrice;
                res.OccurAmount = rsp.OccurAmount;
                res.BusinessBalance = rsp.BusinessBalance;
                res.BusinessAmount = rsp.BusinessAmount;
                res.OccurBalance = rsp.OccurBalance;
                res.BusinessTime = rsp.BusinessTime;
                res.PostBalance = rsp.PostBalance;
                res.PostAmount = rsp.PostAmount;
                res.EntrustNo = rsp.EntrustNo;
                res.BusinessStatus = rsp.BusinessStatus;
                res.BusinessTimes = rsp.BusinessTimes;
                res.ReportNo = rsp.ReportNo;
                res.BusinessTime = rsp.BusinessTime;
                res.CurrTime = rsp.CurrTime;
                res.Fare0 = rsp.Fare0;
                res.Fare1 = rsp.Fare1;
                res.Fare2 = rsp.Fare2;
                res.Fare3 = rsp.Fare3;
                res.Farex = rsp.Farex;
                res.Remark = rsp.Remark;
                res.ReportNo = rsp.ReportNo;
                res.ExchangeRate = rsp.ExchangeRate;
                res.PositionStr = rsp.PositionStr;
                res.OrderId = rsp.OrderId;
                res.BusinessId = rsp.BusinessId;
                res.ExchangeFare = rsp.ExchangeFare;
                res.ExchangeFare0 = rsp.ExchangeFare0;
                res.ExchangeFare1 = rsp.ExchangeFare1;
                res.ExchangeFare2 = rsp.ExchangeFare2;
                res.ExchangeFare3 = rsp.ExchangeFare3;
                res.ExchangeFare4 = rsp.ExchangeFare4;
                res.ExchangeFare5 = rsp.ExchangeFare5;
                res.ExchangeFare6 = rsp.ExchangeFare6;
                res.ExchangeFarex = rsp.ExchangeFarex;
                res.ClearFare0 = rsp.ClearFare0;
                res.StandardFare0 = rsp.StandardFare0;
                callback.Invoke(res, isEnd);
            }, User.SysnodeId, -1).Execute(this.T2Comm);
        }

        /// <summary>
        /// Registers order pushes (Sub23) and then trade pushes (Sub12) on T2Suber, and returns 0
        /// only when both subscriptions return a positive value.
        /// </summary>
        public override int Subscribe(Action<PushOrderRtn> orderRtn, Action<PushTradeRtn> tradeRtn,
            Action<RspExchangeStatus> exchStatusRtn, Action<RspClientNotice> noticeRtn)
        {
            // T2Suber exists only if Process found the connection up, so this returns -1 before
            // Process or after Release.
            if (this.T2Suber == null)
            {
                return -1;
            }

            Ufx.Request.Sub23 suber1 = new Ufx.Request.Sub23();
            suber1.BranchNo = this.User.BranchNo;
            suber1.OpBranchNo = this.User.OpBranchNo;
            suber1.OpEntrustWay = this.User.OpEntrustWay;
            suber1.Password = this.User.Password;
            suber1.FundAccount = this.User.AccountID;
            suber1.UserToken = this.User.UserToken;

            if (this.T2Suber.Subscriber<Ufx.Response.Push23>(suber1, rsppush =>
            {
                Ufx.Response.Push23 pushOrder = rsppush as Ufx.Response.Push23;
                if (pushOrder != null)
                {
                    PushOrderRtn order = TransformData.TransformUfx(pushOrder);
                    // FundAccount is overwritten with User's account. OrderCommand follows the
                    // same EntrustProp mapping as QryOrder.
                    order.FundAccount = this.User.AccountID;
                    OrderCommand tcmd = OrderCommand.Buy;
                    if (OrderCommandExtTable.TransToCommand(pushOrder.EntrustProp, VolumeCondition.CV, TimeCondition.GFD, ref tcmd))
                    {
                        order.OrderCommand = (int)tcmd;
                    }
                    orderRtn.Invoke(order);
                }
            }, true) > 0)
            {
                // The trade subscription is attempted only after the order subscription succeeded.
                Ufx.Request.Sub12 suber2 = new Ufx.Request.Sub12(); ;
                suber2.BranchNo = this.User.BranchNo;
                suber2.OpBranchNo = this.User.OpBranchNo;
                suber2.OpEntrustWay = this.User.OpEntrustWay;
                suber2.Password = this.User.Password;
                suber2.FundAccount = this.User.AccountID;
                suber2.UserToken = this.User.UserToken;

                if (this.T2Suber.Subscriber<Ufx.Response.Push12>(suber2, rsppush =>
                {
                    Ufx.Response.Push12 pushTrade = rsppush as Ufx.Response.Push12;
                    if (pushTrade != null)
                    {
                        PushTradeRtn rtn = TransformData.TransformUfx(pushTrade);
                        rtn.FundAccount = this.User.AccountID;
                        tradeRtn.Invoke(rtn);
                    }
                }, true) > 0)
                {
                    return 0;
                }
            }
            // Also returned when the order subscription succeeded but the trade one did not; the
            // order subscription stays registered.
            return -1;
        }

        /// <summary>
        /// Builds the connection for this User and links it to this instance, then opens the gate
        /// for a waiting request. It runs on a pool task started by Init.
        /// </summary>
        private void Process()
        {
            UfxServerConfig ufxServerConfig = new Ufx.T2Conn.UfxServerConfig();
            // Copies every server parameter into the Ufx configuration used to get the connection.
            foreach (var item in this._server?.Params)
            {
                ufxServerConfig.AddParams(item.Key, item.Value);
            }
            // The connection is looked up in T2Factory by User's ServerMapKey together with that
            // configuration.
            T2Comm = T2Factory.Instance().GetT2Comm(User?.ServerMapKey, ufxServerConfig);
            // The subscriber is created only if the connection is up right now. A connection that
            // comes up later leaves T2Suber null until Process runs again.
            if (this.T2Comm.IsConnected())
            {
                this.T2Suber = new SubscriberHelper(this.T2Comm);
                this.T2Suber.InitSubscriber(this.T2Comm.GetT2Name());
            }
            // Each handler is removed before it is added, so it stays attached once even if
            // Process runs again on the same connection object.
            this.T2Comm.OnT2Connect -= OnT2Connect;
            this.T2Comm.OnT2Connect += OnT2Connect;
            this.T2Comm.OnT2Disconnected -= OnT2Disconnected;
            this.T2Comm.OnT2Disconnected += OnT2Disconnected;
            this.T2Comm.OnT2HeartCalled -= OnT2HeartCalled;
            this.T2Comm.OnT2HeartCalled += OnT2HeartCalled;
            // Raises OnConnected directly, so listeners learn of a connection that was already up
            // when the handlers were attached.
            if (this.T2Comm.IsConnected())
            {
                OnT2Connect();
            }
            // Opens the gate even when the connection is down. The waiting request then reports
            // the connection's last error instead of waiting out the 15 seconds.
            WaitEvent.Set();
        }

    }

}
