/*
 * Connects the program's generic trading API to a UFX counter over a T2 connection. Each request
 * method copies the caller's fields and the logged-in User's session fields (branch, entrust way,
 * operator, password, token) into a numbered counter request. It runs that request through
 * RequestHelper on T2Comm and maps every answer row into the program's response type; the
 * callback's bool marks the last row. Init builds T2Comm on a worker task and signals WaitEvent,
 * and ReqLogin and ReqAuthenticate wait on that event before contacting the counter. A successful
 * login writes session data back into User, which later requests read. Paged queries pass the
 * returned cursor to PagingData so the same method runs again for the next page, while Subscribe
 * and SubscribeInstruct attach push handlers through T2Suber.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;

using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Extend;
using Prironor.Common.Extend;
using Prironor.Log;
using Prironor.Common.Utilities;
using T2SDKStandard;

namespace Prironor.Api.TradeApi.FutuImpl
{
    public partial class ClientTradeApiUfxVELMENIAImpl: ClientTradeApi {
        /// <summary>
        /// Server settings given at construction. Init copies their Params into the connection
        /// config. ReqAuthenticate reads AppID and AuthCode from here, both as properties and
        /// through GetParams.
        /// </summary>
        protected ServerConfig _server;
        /// <summary>
        /// Connection to the counter. Init's worker task creates it and Release sets it back to
        /// null. Every request method passes whatever this field holds at that moment to
        /// RequestHelper.Execute, so a request made before Init's task has run, or after Release,
        /// hands over null.
        /// </summary>
        protected CommunicationHelper T2Comm;
        /// <summary>
        /// Push subscriber bound to T2Comm. It is created only when the connection is already up
        /// inside Init's task. While it is null, Subscribe and SubscribeInstruct return -1 without
        /// subscribing anything.
        /// </summary>
        protected SubscriberHelper T2Suber;
        /// <summary>
        /// Starts unsignaled and gates the worker tasks of ReqLogin and ReqAuthenticate, which wait
        /// up to 15000 ms for a Set. As an AutoResetEvent, each Set releases one waiter and is then
        /// consumed. If both requests wait at the same time, they need two Sets, or the second one
        /// runs into its timeout before checking the connection.
        /// </summary>
        protected System.Threading.AutoResetEvent WaitEvent;
        /// <summary>
        /// Paging cursor per counter function number. Only QryBusiness reads or writes it, to
        /// resume from the last cursor it saw. Entries are added or replaced, never removed, so a
        /// stored cursor outlives the query run that produced it.
        /// </summary>
        protected Dictionary<int, string> _positionStrDictionary = new Dictionary<int, string>();
        /// <summary>
        /// Only stores the user and the server settings and creates the closed event. No connection
        /// is made until Init runs, so request methods called before that see a null T2Comm.
        /// </summary>
        public ClientTradeApiUfxVELMENIAImpl(UserBase user, ServerConfig server)
        {
            this.User = user;
            this._server = server;
            // Created unsignaled (false), so a ReqLogin issued right after construction waits for
            // Init's worker instead of finding the event open and checking a connection that does
            // not exist yet.
            this.WaitEvent = new System.Threading.AutoResetEvent(false);
        }
        
        // 系统初始化（登录前）
        public override int Init(string sPincode, bool IsGmInit)
        {
            // Already connected: the waiting requests are released and the connection is not
            // rebuilt. The handlers and T2Suber from the earlier Init stay as they are.
            if(T2Comm?.IsConnected()==true)
            {
                WaitEvent.Set();
                // Returns 0 here and on the asynchronous path alike, so the return value says
                // nothing about the connection state; callers learn it through OnConnected,
                // GetConnectStatus or a later request's answer.
                return 0;
            }

            // The connection is built on a worker thread, so Init returns before anything is
            // known. The outcome arrives through the OnConnected or OnDisconnected events and
            // through the WaitEvent signal below.
            Task.Factory.StartNew(() => {
                var config = new UfxServerConfig();
                // Every server parameter is forwarded unchanged to the UFX config as key and
                // value. The connection factory uses them to open or find the link.
                foreach(var kv in _server?.Params){
                    config.AddParams(kv.Key,kv.Value);
                }
                // The factory is asked by the user's ServerMapKey. If User is null, the key passed
                // is null; the field is replaced each time this task runs.
                T2Comm = global::Prironor.Api.Ufx.T2Conn.T2Factory.Instance().GetT2Comm(User?.ServerMapKey, config);
                // Each handler is detached before it is attached. Running Init again against the
                // same connection object therefore leaves each handler registered exactly once,
                // and each event is not delivered twice.
                T2Comm.OnT2Connect -= OnT2Connect;
                T2Comm.OnT2Connect += OnT2Connect;
                T2Comm.OnT2Disconnected -= OnT2Disconnected;
                T2Comm.OnT2Disconnected += OnT2Disconnected;
                T2Comm.OnT2HeartCalled -= OnT2HeartCalled;
                T2Comm.OnT2HeartCalled += OnT2HeartCalled;

                // If the link is already up, its connect event may have fired before the handlers
                // above were attached, so OnT2Connect is raised directly. T2Suber is created only
                // in this branch, named after the connection's T2 name.
                if (T2Comm.IsConnected())
                {
                    this.OnT2Connect();  
                    T2Suber = new global::Prironor.Api.Ufx.Impl.SubscriberHelper(T2Comm);
                    T2Suber.InitSubscriber(T2Comm.GetT2Name());
                }
                // Signalled whether or not the connection came up. A request already waiting then
                // re-checks the state at once instead of sitting out its 15000 ms timeout.
                WaitEvent.Set();
            });
            return 0;
        }
        
        // 系统析构
        public override int Release()
        {
            // Releases the connection and drops both helpers so that later calls see null.
            // WaitEvent and _positionStrDictionary are left untouched, and a later Init builds a
            // new connection from the factory.
            this.T2Comm?.Release();
            this.T2Comm = null;
            this.T2Suber = null;
            return 0;
        }
        
        // 返回DLL与服务器连接状态
        public override ApiStatus GetConnectStatus()
        {
            // A null connection counts as disconnected, so this returns DisConnected before Init
            // has finished and after Release.
            if (this.T2Comm?.IsConnected() == true)
            {
                return ApiStatus.Connected;
            }
            else
            {
                return ApiStatus.DisConnected;
            }
        }
        
        // 系统连接成功 回调
        public override event Action<ConnectStatus> OnConnected;
        /// <summary>
        /// Handler for the connection's connect event, also called directly by Init when the link
        /// was already up. It raises OnConnected with this API object, the user and the Connected
        /// status, tagged with the fixed SystemEffect value.
        /// </summary>
        private void OnT2Connect()
        {
            // With no listener attached, the notice is dropped; nothing is queued for listeners
            // that attach later.
            if (OnConnected != null)
            {
                OnConnected(new ConnectStatus()
                {
                    api = this,
                    User = this.User,
                    ApiStatus = ApiStatus.Connected,
                    SysEffect = ConstDefine.SystemEffect.客户端_服务端_智能路由_柜台
                });
            }
        }
        // 系统连接断开 回调
        public override event Action<ConnectStatus> OnDisconnected;
        /// <summary>
        /// Handler for the connection's disconnect event. The connection's status number is passed
        /// through as ErrorNo, so listeners can tell different drop reasons apart.
        /// </summary>
        private void OnT2Disconnected(int status)
        {
            if (OnDisconnected != null)
            {
                OnDisconnected(new ConnectStatus()
                {
                    api = this,
                    User = this.User,
                    ApiStatus = ApiStatus.DisConnected,
                    SysEffect = ConstDefine.SystemEffect.客户端_服务端_智能路由_柜台,
                    ErrorNo = status,
                });
            }
        }
        
        // 心跳检测调用后 回调
        public override event Action<ConnectStatus> OnHeartCalled;
        /// <summary>
        /// Heartbeat notice: only the API and the user are filled. ApiStatus, SysEffect and ErrorNo
        /// stay at the defaults of ConnectStatus.
        /// </summary>
        private void OnT2HeartCalled()
        {
            if (OnHeartCalled != null)
            {
                OnHeartCalled(new ConnectStatus()
                {
                    api = this,
                    User = this.User
                });
            }
        }
        
        /// <summary>
        /// Login runs on a worker task that first waits for Init's signal. The method itself always
        /// returns 0, and the result, success or failure, arrives only through the callback.
        /// </summary>
        public override int ReqLogin(ReqLoginField req, Action<RspLogin, bool> callback)
        {
            Task.Factory.StartNew(()=>{
                // Waits at most 15000 ms and ignores whether the wait timed out; the connection
                // check below decides. A link that never comes up therefore ends in an error
                // answer after about 15 s, not in a hang.
                WaitEvent.WaitOne(15000);
                // Not connected after the wait: a single answer with the end flag true is sent,
                // and no login request goes out.
                if (this.T2Comm == null || !this.T2Comm.IsConnected())
                {
                    var rsp = new RspLogin();
                    rsp.RequestID = req.RequestID;
                    // With a connection object, its last error number and text explain the
                    // failure. Without one, -1 and the resource text strApiT2Disconnected are
                    // sent.
                    if(this.T2Comm!=null){
                        rsp.ErrorNo =  this.T2Comm.LastErrorNo;
                        rsp.ErrorInfo = this.T2Comm.LastErrorInfo;
                    }else{
                        rsp.ErrorNo = -1;
                        rsp.ErrorInfo = ResourceUtility.LoadString("strApiT2Disconnected");
                    }
                    callback?.Invoke(rsp,true);
                    return;
                }

                // Login request: branch, entrust way and branch number come from User; the input
                // content, account, password and authorisation fields come from the caller's
                // request.
                var treq = new Req8020000();
                treq.RequestID = req.RequestID;
                treq.OpBranchNo = this.User.OpBranchNo;
                treq.OpEntrustWay = this.User.OpEntrustWay;
                treq.BranchNo = this.User.BranchNo;
                treq.InputContent = req.InputContent;
                treq.AccountContent = req.AccountContent;
                treq.Password = req.Password;
                treq.AuthKey = req.AuthKey;
                treq.AuthBindStation = req.AuthBindStation;
                treq.AuthProductType = req.AuthProductType;

                // Each answer row becomes one RspLogin. Its RequestID comes from the answer, not
                // from the request.
                var helper = new global::Prironor.Api.Ufx.Impl.RequestHelper<Req8020000,Rsp8020000>(treq,
                    (obj, isEnd) =>
                    {
                        var rsp = obj as Rsp8020000;
                        var rsp3211 = new RspLogin();
                        rsp3211.RequestID = rsp.RequestID;
                        rsp3211.ErrorNo = rsp.ErrorNo;
                        rsp3211.ErrorInfo = rsp.ErrorInfo;
                        rsp3211.OpEntrustWay = this.User.OpEntrustWay;
                        rsp3211.InitDate = rsp.InitDate;
                        rsp3211.CurrTime = rsp.CurrTime;
                        rsp3211.SysStatus = rsp.SysStatus;
                        rsp3211.BranchNo = this.User.BranchNo;
                        rsp3211.OperatorName = rsp.OperatorName;
                        rsp3211.OperatorNo = rsp.OperatorNo;
                        rsp3211.OperStatus = rsp.OperStatus;
                        // AccountContent, AccountName and AccountStatus mirror the operator
                        // number, name and status of the answer, so callers see the operator as
                        // the account.
                        rsp3211.AccountContent = rsp.OperatorNo;
                        rsp3211.AccountName = rsp.OperatorName;
                        rsp3211.AccountStatus = rsp.OperStatus;
                        rsp3211.RoleType = rsp.RoleType;
                        rsp3211.SessionNo = rsp.PtSessionNo;
                        rsp3211.ActionIn = rsp.ActionIn;
                        rsp3211.LoginRemark = rsp.LoginRemark;
                        rsp3211.UserToken = rsp.UserToken;
                        // TabconfirmFlag is fixed to '0' and LastDate is set to the answer's
                        // InitDate; neither is read from a separate answer field.
                        rsp3211.TabconfirmFlag = '0';
                        rsp3211.LastDate = rsp.InitDate;

                        // Only an answer with ErrorNo 0 updates User. The token, session number,
                        // dates and branch written here are what every later request method copies
                        // into its own counter request.
                        if (rsp.ErrorNo == 0)
                        {
                            this.User.InitDate = rsp.InitDate;
                            this.User.CurrTime = rsp.CurrTime;
                            this.User.LastDate = rsp.InitDate;
                            // The server's OpEntrustWay is used only when the user has none (char
                            // 0), and a zero from the server falls back to '7'. Example: user 0
                            // and server 0 give '7'; user 0 and server 'X' give 'X'; a user value
                            // already set is kept whatever the server sends.
                            if (this.User.OpEntrustWay == 0)
                            {
                                this.User.OpEntrustWay = rsp.OpEntrustWay == 0 ? '7' : rsp.OpEntrustWay;
                            }
                            this.User.AccountName = rsp.OperatorName;
                            this.User.RoleType = rsp.RoleType;
                            this.User.OperatorKind = rsp.OperatorKind;
                            this.User.SysStatus = rsp.SysStatus;
                            this.User.UserToken = rsp.UserToken;
                            // The answer's platform session number becomes User.SessionID; the
                            // RspLogin above carries the same value as SessionNo.
                            this.User.SessionID = rsp.PtSessionNo;
                            // BranchNo is replaced by the server's value, which can differ from
                            // the one sent in the request above.
                            this.User.BranchNo = rsp.BranchNo;
                            // Order reference numbering is initialised from the updated User,
                            // after the dates, token and session have been written, so it sees the
                            // values of this login.
                            OrderRefMgr.GetInstance().Init(User);
                        }
                        // Called for failed answers too, with the counter's error number and text;
                        // the end flag is passed through as RequestHelper gives it.
                        callback?.Invoke(rsp3211, isEnd);
                    });
                // The request runs inside the worker task, after the wait and the connection
                // check, on the connection object checked just above.
                helper.Execute(this.T2Comm);
            });

            // If the link is already up when ReqLogin is called, this Set lets the worker pass its
            // wait at once. Otherwise the worker relies on Init's Set or the timeout. The Set may
            // come before the worker starts waiting; the AutoResetEvent keeps it until that wait
            // consumes it.
            if (this.T2Comm != null && this.T2Comm.IsConnected())
            {
                WaitEvent.Set();
            }

            return 0;
        }

        /// <summary>
        /// Password change. The old password comes from the caller, not from User, along with the
        /// session token. User.Password is not changed here when the change succeeds, so later
        /// requests keep sending the value already stored.
        /// </summary>
        public override int ClientPwdMod(ReqClientPwdMod req, Action<RspClientPwdMod,bool> callback)
        {
            var treq = new Req8020001();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = this.User.OpBranchNo;
            treq.OpEntrustWay = this.User.OpEntrustWay;
            treq.BranchNo = this.User.BranchNo;
            treq.OperatorNo = this.User.OperatorNo;
            treq.Password = req.Password;
            treq.UserToken = this.User.UserToken;
            treq.NewPassword = req.NewPassword;

            var helper = new global::Prironor.Api.Ufx.Impl.RequestHelper<Req8020001,Rsp8020001>(treq,
                (obj, isEnd) =>
                    {
                        // The answer's InitDate and SerialNo are passed on with the error fields.
                        var rsp = obj as Rsp8020001;
                        var rspq = new RspClientPwdMod();
                        rspq.RequestID = rsp.RequestID;
                        rspq.ErrorNo = rsp.ErrorNo;
                        rspq.ErrorInfo = rsp.ErrorInfo;
                        rspq.InitDate = rsp.InitDate;
                        rspq.SerialNo = rsp.SerialNo;
                        callback?.Invoke(rspq,isEnd);
                    });
            // Returns RequestHelper.Execute's result, unlike ReqLogin, which always returns 0 and
            // runs asynchronously.
            return helper.Execute(this.T2Comm);
        }

        /// <summary>
        /// Operator trading limit query with session fields only. The callback is invoked without a
        /// null check, so a null callback throws when an answer arrives.
        /// </summary>
        public override int ReqQryOperatorLimit(ReqOperatorLimitQry req, Action<RspOperatorLimitQry, bool> callback)
        {
            var treq = new Req8106007();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;

            return new RequestHelper<Req8106007, Rsp8106007>(treq,
                (obj, isEnd) =>
                {
                    Rsp8106007 rsp = obj as Rsp8106007;
                    RspOperatorLimitQry rspq = new RspOperatorLimitQry();
                    rspq.RequestID = rsp.RequestID;
                    rspq.ErrorNo = rsp.ErrorNo;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    // The answer's EnableLimit is stored in the response's EnanbleLimit, the name
                    // as it stands in the response type.
                    rspq.TraderId = rsp.TraderId;
                    rspq.TradeLimit = rsp.TradeLimit;
                    rspq.EnanbleLimit = rsp.EnableLimit;
                    callback.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Query of the accounts this operator may trade. Each answer row becomes one
        /// RspQryEnableAccount.
        /// </summary>
        public override int QryEnableAccount(ReqQryEnableAccount req, Action<RspQryEnableAccount, bool> callback)
        {
            var treq = new Req8020002();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;

            return new RequestHelper<Req8020002, Rsp8020002>(treq,
                (obj, isEnd) =>
                {
                    Rsp8020002 rsp = obj as Rsp8020002;
                    RspQryEnableAccount rspq = new RspQryEnableAccount();
                    rspq.RequestID = rsp.RequestID;
                    rspq.ErrorNo = rsp.ErrorNo;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    // The branch comes from the logged-in User, not from the answer.
                    rspq.BranchNo = User.BranchNo;
                    rspq.ProdAccount = rsp.ProdAccount;
                    rspq.ProductName = rsp.ProductName;
                    rspq.PtinvestAccount = rsp.PtinvestAccount;
                    rspq.AccountName = rsp.AccountName;
                    // The answer's trade unit number is exposed as FundAccout, the program's fund
                    // account field as named in the response type.
                    rspq.FundAccout = rsp.TradeUnit;
                    rspq.AssetProp = rsp.AssetProp;
                    rspq.ClientName = rsp.ClientName;
                    rspq.TradeFlag = rsp.TradeFlag;
                    rspq.OpenDate = rsp.OpenDate;
                    rspq.ProdManager = rsp.ProdManager;
                    rspq.PtUnitStatus = rsp.PtunitStatus;
                    rspq.PtQuickFlag = rsp.PtQuickFlag;
                    callback.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Trade unit detail query, sent with session fields only. Each row is copied field by
        /// field, with the risk level, rights and business rights renamed from the counter's names.
        /// </summary>
        public override int QryTradeUnit(ReqTradeUnit req, Action<RspTradeUnit, bool> callback)
        {
            var treq = new Req8020003();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;

            return new RequestHelper<Req8020003, Rsp8020003>(treq,
                (obj, isEnd) =>
                {
                    Rsp8020003 rsp = obj as Rsp8020003;
                    RspTradeUnit rspq = new RspTradeUnit();
                    rspq.RequestID = rsp.RequestID;
                    rspq.ErrorNo = rsp.ErrorNo;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    rspq.TradeUnit = rsp.TradeUnit;
                    rspq.BranchNo = rsp.BranchNo;
                    rspq.ClientName = rsp.ClientName;
                    rspq.AssetProp = rsp.AssetProp;
                    rspq.IdKind = rsp.IdKind;
                    rspq.IdNo = rsp.IdNo;
                    rspq.Telephone = rsp.Telephone;
                    rspq.Address = rsp.Address;
                    rspq.PasswordUpdate = rsp.PasswordUpdate;
                    rspq.WfriskLevel = rsp.PtriskLevel;
                    rspq.UnitRight = rsp.UnitRights;
                    rspq.PtbusinRight = rsp.PtbusinRights;
                    rspq.PtunitStatus = rsp.PtunitStatus;
                    rspq.FareKindStr = rsp.FareKindStr;
                    rspq.OpenDate = rsp.OpenDate;
                    rspq.Remark = rsp.Remark;
                    callback.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Returns the order operator numbers visible to this operator, one answer row per
        /// response, with no paging.
        /// </summary>
        public override int ReqOrderOperatorNoQry(ReqOrderOperatorQry req, Action<RspOrderOperatorQry, bool> callback)
        {
            var treq = new Req8020005();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;

            return new RequestHelper<Req8020005, Rsp8020005>(treq,
                (obj, isEnd) =>
                {
                    Rsp8020005 rsp = obj as Rsp8020005;
                    RspOrderOperatorQry rspq = new RspOrderOperatorQry();
                    rspq.RequestID = rsp.RequestID;
                    rspq.ErrorNo = rsp.ErrorNo;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    rspq.OrderOperatorNo = rsp.OrderOperatorNo;
                    callback.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Query of the operator, product, combination and broker account relations, paged 1000
        /// rows at a time through PositionStr and PagingData.
        /// </summary>
        public override int ReqAccInfoRelation(ReqAccInfoRelation req, Action<RspAccInfoRelation, bool> callback)
        {
            // Captured at method entry, outside the answer lambda. PagingData therefore receives
            // this method, not the anonymous callback, when it re-runs the query for the next page
            // with the updated req.
            var method = new StackFrame(0).GetMethod();
            var treq = new Req8020010();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.TraderId = req.TraderId;
            treq.ProdAccount = req.ProdAccount;
            treq.BrokerId = req.BrokerId;
            treq.AccessPlatType = req.AccessPlatType;
            treq.FundAccount = req.FundAccount;
            // Fixed page size of 1000 rows per request; the caller cannot choose it here.
            treq.RequestNum = 1000;
            treq.PositionStr = req.PositionStr;//因为req是上下文内容，而交易仅第一次配置positionStr，而第二次交易时为空，用回传内容进行重新赋值上下文

            return new RequestHelper<Req8020010, Rsp8020010>(treq,
                (obj, isEnd) =>
                {
                    Rsp8020010 rsp = obj as Rsp8020010;

                    RspAccInfoRelation rspq = new RspAccInfoRelation();
                    rspq.RequestID = rsp.RequestID;
                    rspq.ErrorNo = rsp.ErrorNo;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    rspq.TraderId = rsp.TraderId;
                    rspq.TraderName = rsp.TraderName;
                    rspq.BranchNo = rsp.BranchNo;
                    rspq.ProdAccount = rsp.ProdAccount;
                    rspq.ProductName = rsp.ProductName;
                    rspq.AccountName = rsp.AccountName;
                    rspq.AssetProp = rsp.AssetProp;
                    rspq.PtunitStatus = rsp.PtunitStatus;
                    rspq.PtcombiNo = rsp.PtcombiNo;
                    rspq.CombiName = rsp.CombiName;
                    rspq.BrokerId = rsp.BrokerId;
                    rspq.FundAccount = rsp.FundAccount;
                    rspq.ClientName = rsp.ClientName;
                    rspq.CompanyName = rsp.CompanyName;
                    rspq.PositionStr = rsp.PositionStr;

                    // The counter marks the last row of each page as the end. If that row also
                    // carries a cursor, the end flag is withheld, the cursor goes into req, and
                    // the same method is queued with the same req and callback. Example: page one
                    // ends with cursor 'p1', the caller sees false and page two is fetched from
                    // 'p1'; page two ends with an empty cursor, and its last row gets true.
                    bool isEndfinal = isEnd;
                    if (isEnd)
                    {
                        if (!string.IsNullOrEmpty(rsp.PositionStr))
                        {
                            isEndfinal = false;
                            // req is changed in place. The queued call reads this cursor when it
                            // builds its request, since the method copies req.PositionStr into the
                            // new request.
                            req.PositionStr = rsp.PositionStr;
                            PagingData.GetInstance().EnterQueue(this, method, req, callback);
                        }
                    }
                    // Every row, including a page's last row, is delivered; only the flag on the
                    // last row of a page that has more to come is turned to false.
                    callback.Invoke(rspq, isEndfinal);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Bill query by fund account, date range, money type, total type and language. Content and
        /// CheckTabData are passed through untouched, and there is no paging.
        /// </summary>
        public override int ReqBillInfoQry(ReqBillInfoQry req, Action<RspBillInfoQry, bool> callback)
        {
            var treq = new Req8020006();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            // The caller's FundAccount is sent in the request's TraderAccount field.
            treq.TraderAccount = req.FundAccount;
            treq.BeginDate = req.BeginDate;
            treq.EndDate = req.EndDate;
            treq.MoneyType = req.MoneyType;
            treq.TotalType = req.TotalType;
            treq.LanguageType = req.LanguageType;

            return new RequestHelper<Req8020006, Rsp8020006>(treq,
                (obj, isEnd) =>
                {
                    Rsp8020006 rsp = obj as Rsp8020006;
                    RspBillInfoQry rspq = new RspBillInfoQry();
                    rspq.RequestID = rsp.RequestID;
                    rspq.ErrorNo = rsp.ErrorNo;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    rspq.Content = rsp.Content;
                    rspq.CheckTabData = rsp.CheckTabData;
                    callback.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
        }

        // 确认账单，声明账单已阅读
        public override int ReqBillInfoConfirm(ReqBillInfoConfirm req, Action<RspBillInfoConfirm, bool> callback)
        {
            // Bill confirmation for one account. The caller's FundAccount is sent as TradeUnit;
            // the answer's bill flag comes back with the same FundAccount, taken from the request.
            var treq = new Req8020007();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.TradeUnit = req.FundAccount;

            return new RequestHelper<Req8020007, Rsp8020007>(treq,
                (obj, isEnd) =>
                {
                    Rsp8020007 rsp = obj as Rsp8020007;
                    RspBillInfoConfirm rspq = new RspBillInfoConfirm();
                    rspq.RequestID = rsp.RequestID;
                    rspq.ErrorNo = rsp.ErrorNo;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    rspq.FundAccount = req.FundAccount;
                    rspq.BillFlag = rsp.BillFlag;
                    callback.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
        }

        // 监控中心查询：账户的保证金监控中心密钥（330855，ClientTradeApiUfxFutuImpl 的请求）
        public override int ReqCFMMCTradingAccountKeyQry(ReqCFMMCTradingAccountKeyQry req, Action<RspCFMMCTradingAccountKeyQry, bool> callback)
        {
            // Delegates to the static key query on ClientTradeApiUfxFutuImpl, passing this
            // object's connection and user, and returns that method's result.
            return ClientTradeApiUfxFutuImpl.QryCfmmcKey(T2Comm, User, req, callback);
        }

        /// <summary>
        /// History order query between BeginDate and EndDate, fetched 500 rows per page and chained
        /// page by page the same way as ReqAccInfoRelation.
        /// </summary>
        public override int QryHisOrder(ReqHisOrderField req, Action<RspHisOrder, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            var treq = new Req8020008();
            // This request type names its ID field RequestId; the value goes into the counter
            // request's RequestID.
            treq.RequestID = req.RequestId;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.Password = User.Password;
            treq.OperatorNo = User.OperatorNo;
            treq.TraderId = req.TraderId;
            treq.BrokerId = req.BrokerId;
            treq.FundAccount = req.FundAccount;
            treq.AccessPlatType = req.AccessPlatType;
            treq.BeginDate = req.BeginDate;
            treq.EndDate = req.EndDate;
            treq.RequestNum = 500;
            treq.PositionStr = req.PositionStr;//因为req是上下文内容，而交易仅第一次配置positionStr，而第二次交易时为空，用回传内容进行重新赋值上下文

            return new RequestHelper<Req8020008, Rsp8020008>(treq,
                (obj, isEnd) =>
                {                    
                    var rsp = obj as Rsp8020008;
                    var isEndfinal = isEnd;
                    // Only the last row of a page can start another page; rows before it keep the
                    // flag they arrived with.
                    if (isEnd)
                    {
                        if (!string.IsNullOrEmpty(rsp.PositionStr))
                        {
                            isEndfinal = false;

                            req.PositionStr = rsp.PositionStr;
                            PagingData.GetInstance().EnterQueue(this, method, req, callback);
                        }
                        else
                        {
                            // Last page: the end flag stays true, and completion is logged with
                            // the method's signature from the captured method object.
                            isEndfinal = true;
                            NLogger.LogSysInfo("QryHisOrderCompleted: " + method.ToString(),"");
                        }
                    }

                    // Each row becomes one RspHisOrder. The answer's error text goes into
                    // ErrorMessage, TradeUnit becomes FundAccount, and the Futu and Pt field names
                    // are renamed to the program's names.
                    var rspQry = new RspHisOrder();
                    rspQry.RequestID = rsp.RequestID;
                    rspQry.ExchageType = rsp.ExchangeType;
                    rspQry.InitDate = rsp.InitDate;
                    rspQry.ClearDate = rsp.ClearDate;
                    rspQry.EntrustTime = rsp.EntrustTime;
                    rspQry.EntrustNo = rsp.EntrustNo;
                    rspQry.Code = rsp.FutuCode;
                    rspQry.EntrustBs = rsp.EntrustBs;
                    rspQry.FuturesDirection = rsp.FuturesDirection;
                    rspQry.EntrustPrice = rsp.FutuEntrustPrice;
                    rspQry.EntrustAmount = rsp.EntrustAmount;
                    rspQry.BusinessAmount = rsp.BusinessAmount;
                    rspQry.BusinessBalance = rsp.BusinessBalance;
                    rspQry.EntrustStatus = rsp.EntrustStatus;
                    rspQry.CurrEntrustMargin = rsp.CurrEntrustMargin;
                    rspQry.HedgeType = rsp.HedgeType;
                    rspQry.ForcedropReason = rsp.ForcedropReason;
                    rspQry.ErrorMessage = rsp.ErrorInfo;
                    rspQry.EntrustProp = rsp.PtEntrustProp;
                    rspQry.EntrustType = rsp.EntrustType;
                    rspQry.ArbitCode = rsp.ArbitCode;
                    rspQry.FexMinVolume = rsp.FexMinVolume;
                    rspQry.FundAccount = rsp.TradeUnit;
                    rspQry.TraderId = rsp.TraderId;
                    rspQry.BrokerId = rsp.BrokerId;
                    rspQry.ProdAccount = rsp.ProdAccount;
                    rspQry.AccessPlatType = rsp.AccessPlatType;
                    rspQry.CombiNo = rsp.PtcombiNo;
                    rspQry.WeaveType = rsp.WeaveType;

                    // Delivered after the paging decision above, so the flag reflects whether
                    // another page is queued.
                    callback?.Invoke(rspQry, isEndfinal);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// History trade query between BeginDate and EndDate, with the same 500-row page size and
        /// cursor chaining as QryHisOrder.
        /// </summary>
        public override int QryHisTrade(ReqHisTradeField req, Action<RspHisTrade, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            var treq = new Req8020009();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.Password = User.Password;
            treq.OperatorNo = User.OperatorNo;            
            treq.TraderId = req.TraderId;
            treq.BrokerId = req.BrokerId;
            treq.FundAccount = req.FundAccount;
            treq.AccessPlatType = req.AccessPlatType;
            treq.BeginDate = req.BeginDate;
            treq.EndDate = req.EndDate;                        
            treq.RequestNum = 500;
            treq.PositionStr = req.PositionStr;//因为req是上下文内容，而交易仅第一次配置positionStr，而第二次交易时为空，用回传内容进行重新赋值上下文

            return new RequestHelper<Req8020009, Rsp8020009>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as Rsp8020009;
                    var isEndfinal = isEnd;
                    if (isEnd)
                    {
                        if (!string.IsNullOrEmpty(rsp.PositionStr))
                        {
                            isEndfinal = false;

                            req.PositionStr = rsp.PositionStr;
                            PagingData.GetInstance().EnterQueue(this, method, req, callback);
                        }
                        else
                        {
                            isEndfinal = true;
                            NLogger.LogSysInfo("QryHisOrderCompleted: " + method.ToString(), "");
                        }
                    }

                    // Each trade row becomes one RspHisTrade. The contract code, trade price and
                    // account fields are renamed from the counter's Futu and Pt names, and
                    // TradeUnit becomes FundAccount.
                    var rspQry = new RspHisTrade();
                    rspQry.RequestID = rsp.RequestID;
                    rspQry.InitDate = rsp.InitDate;
                    rspQry.ClearDate = rsp.ClearDate;
                    rspQry.BusinessId = rsp.BusinessId;
                    rspQry.BusinessTime = rsp.BusinessTime;
                    rspQry.EntrustNo = rsp.EntrustNo;
                    rspQry.Code = rsp.FutuCode;
                    rspQry.EntrustBs = rsp.EntrustBs;
                    rspQry.FuturesDirection = rsp.FuturesDirection;
                    rspQry.BusinessPrice = rsp.FutuBusinessPrice;
                    rspQry.BusinessAmount = rsp.BusinessAmount;
                    rspQry.BusinessAmount = rsp.BusinessAmount;
                    rspQry.BusinessFare = rsp.BusinessFare;
                    rspQry.TraderId = rsp.TraderId;
                    rspQry.BrokerId = rsp.BrokerId;
                    rspQry.FundAccount = rsp.TradeUnit;
                    rspQry.ProdAccount = rsp.ProdAccount;
                    rspQry.AccessPlatType = rsp.AccessPlatType;
                    rspQry.CombiNo = rsp.PtcombiNo;

                    callback?.Invoke(rspQry, isEndfinal);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Maximum order amount check for one code, side, open or close direction, hedge type and
        /// price. Only the error fields and the two amounts are returned; the response's RequestID
        /// is not filled.
        /// </summary>
        public override int ReqCheckAmount(ReqCheckAmountField req, Action<RspCheckAmount, bool> callback)
        {
            var treq = new Req8105001();
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            // The caller's TraderId goes into TradeID, and the request's EntrustKp is sent as
            // FuturesDirection.
            treq.TradeID = req.TraderId;
            treq.OperatorNo = User.OperatorNo;
            treq.FundAccount = req.FundAccount;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.EntrustCode;
            treq.EntrustBs = req.EntrustBs;
            treq.FuturesDirection = req.EntrustKp;
            treq.HedgeType = req.HedgeType;
            treq.FutuEntrustPrice = req.EntrustPrice;

            return new RequestHelper<Req8105001, Rsp8105001>(treq,
                (obj, isEnd) =>
                {                    
                    var rsp = obj as Rsp8105001;
                    var rspck = new RspCheckAmount();
                    rspck.ErrorInfo = rsp.ErrorInfo;
                    rspck.ErrorNo = rsp.ErrorNo;
                    rspck.EnableAmount = rsp.EnableAmount;
                    rspck.MaxEntrustAmount = rsp.MaxEntrustAmount;
                    callback?.Invoke(rspck, isEnd);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Order placement. Returns RequestHelper's result and maps each counter answer to one
        /// RspEntrust for the callback.
        /// </summary>
        public override int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            var treq = new Req8105002();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.UserToken = User.UserToken;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = req.ExchangeType;
            // Combination fields (WeaveType, ArbitCode, SecondCode) are passed as the caller set
            // them, together with the single-leg code.
            treq.WeaveType = req.Weave_type;
            treq.ArbitCode = req.ArbitCode;
            treq.FutuCode = req.EntrustCode;
            treq.SecondCode = req.SecondCode;
            treq.EntrustBs = req.EntrustBs;
            treq.FuturesDirection = req.EntrustKp;
            treq.HedgeType = req.Hedge;
            treq.EntrustAmount = req.EntrustAmount;
            treq.FutuEntrustPrice = req.EntrustPrice;
            treq.SpringPrice = req.SpringPrice;
            treq.PtEntrustProp = req.EntrustProp;
            treq.TimeCondition = req.Time_condition;
            treq.VolumeCondition = req.Volume_condition;
            treq.FexMinVolume = req.Fex_min_volume;
            treq.ValidDate = req.ValidDate;
            treq.PtcombiNo = req.CombiNo;
            // The caller's order reference is sent as PtEntrustReference and reused below when the
            // answer brings none back.
            treq.PtEntrustReference = req.EntrustReference;
            treq.TraderId = req.TraderId;
            treq.BrokerId = req.BrokerId;
            treq.FundAccount = req.FundAccount;
            treq.ProdAccount= req.ProdAccount;
            treq.AccessPlatType = req.AccessPlatType;

            return new RequestHelper<Req8105002, Rsp8105002>(treq,
                (obj, isEnd) =>
                {                    
                    var rsp = obj as Rsp8105002;
                    var rspq = new RspEntrust();

                    rspq.RequestID = rsp.RequestID;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    rspq.ErrorNo = rsp.ErrorNo;
                    rspq.EntrustNo = rsp.EntrustNo;
                    rspq.EntrustReference = rsp.PtEntrustReference;
                    // A blank reference in the answer falls back to the one sent, so the caller
                    // can still match the answer to the order it placed.
                    if (string.IsNullOrWhiteSpace(rspq.EntrustReference))
                    {
                        rspq.EntrustReference = req.EntrustReference;
                    }
                    rspq.ExchangeType = rsp.ExchangeType;
                    rspq.EntrustCode = rsp.FutuCode;
                    rspq.EntrustBs = rsp.EntrustBs;
                    rspq.EntrustKp = rsp.FuturesDirection;
                    rspq.HedgeType = rsp.HedgeType;
                    rspq.EntrustAmount = rsp.EntrustAmount;
                    rspq.EntrustPrice = rsp.FutuEntrustPrice;
                    rspq.EntrustStatus = rsp.EntrustStatus;
                    rspq.EntrustTime = rsp.EntrustTime;
                    rspq.SecondCode = rsp.SecondCode;
                    rspq.ArbitCode = rsp.ArbitCode;

                    // The account and combination fields come from the request, not from the
                    // answer, so they match what was sent.
                    rspq.FundAccount  =  req.FundAccount;
                    rspq.TraderId     =  req.TraderId;
                    rspq.BrokerId     =  req.BrokerId;
                    rspq.ProdAccount  =  req.ProdAccount;
                    rspq.CombiNo      =  req.CombiNo;

                    // A blank code in the answer is replaced by the requested code, so the
                    // response always names the contract.
                    if (string.IsNullOrWhiteSpace(rspq.EntrustCode))
                    {
                        rspq.EntrustCode = req.EntrustCode;
                    }

                    // Risk details are copied only when the answer carries them, by AutoCopy into
                    // a fresh RiskEntrust. Otherwise RiskEntrust keeps whatever the response type
                    // sets it to.
                    if(rsp.mRiskEntrust!=null) {
                        rspq.RiskEntrust = new Prironor.DataModel.Rsponse.RiskEntrust();
                        global::Prironor.Common.Extend.Util.AutoCopy(rsp.mRiskEntrust, rspq.RiskEntrust);
                    }
                    rspq.WeaveType = rsp.WeaveType;
                    callback?.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Order cancel, addressed by trade unit, entrust number, reference, session number,
        /// confirm ID and date, with the broker account fields.
        /// </summary>
        public override int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
        {
            var treq = new Req8105003();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.TradeUnit = req.TradeUnit;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = req.ExchangeType;
            treq.EntrustNo = req.EntrustNo;
            treq.PtEntrustReference = req.EntrustReference;
            treq.PtSessionNo = req.SessionNo;
            treq.ConfirmId = req.ConfirmId;
            treq.InitDate = req.InitDate;
            treq.TraderId = req.TraderId;
            treq.BrokerId = req.BrokerId;
            treq.FundAccount = req.FundAccount;
            treq.ProdAccount = req.ProdAccount;
            treq.AccessPlatType = req.AccessPlatType;

            return new RequestHelper<Req8105003, Rsp8105003>(treq,
                (obj, isEnd) =>
                {                    
                    var rsp = obj as Rsp8105003;
                    var rspq = new RspWithdraw();
                    rspq.RequestID = rsp.RequestID;
                    
                    // A zero entrust number in the answer falls back to the cancelled order's
                    // number. Example: req.EntrustNo 1205 and an answer of 0 give 1205; an answer
                    // of 1301 gives 1301, while OldEntrustNo stays 1205 in both cases.
                    rspq.EntrustNo = rsp.EntrustNo == 0 ? req.EntrustNo : rsp.EntrustNo;//撤单成功返回空
                    rspq.OldEntrustNo = req.EntrustNo;
                    // The reference in the answer is the cancel's own withdraw reference, not the
                    // original order's PtEntrustReference.
                    rspq.EntrustReference = rsp.WithdrawReference;
                    rspq.ExchangeType = rsp.ExchangeType;
                    // A blank code in the answer falls back to the requested code.
                    rspq.EntrustCode = string.IsNullOrWhiteSpace(rsp.FutuCode) ? req.EntrustCode : rsp.FutuCode;
                    rspq.WithdrawAmount = rsp.WithdrawAmount;
                    rspq.EntrustStatus = rsp.EntrustStatus;
                    rspq.EntrustTime = rsp.EntrustTime;
                    rspq.ErrorNo = rsp.ErrorNo;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    callback?.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Maximum volume query for a combination order on a trade unit. The result carries
        /// current, enable and maximum amounts plus the arbitrage code.
        /// </summary>
        public override int ReqCombMaxOrderVolumeGet(ReqCombMaxOrderVolumeGet req, Action<RspFutuCombMaxOrderVolumeGet, bool> callback)
        {
            var treq = new Req8105005();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.TradeUnit = req.TradeUnit;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = req.ExchangeType;
            treq.WeaveType = req.WeaveType;
            treq.ArbitCode = req.ArbitCode;
            treq.FutuCode = req.Code;
            treq.SecondCode = req.SecondCode;
            treq.EntrustBs = req.EntrustBs;
            treq.FuturesDirection = req.FuturesDirection;
            treq.HedgeType = req.HedgeType;
            treq.FutuEntrustPrice = req.EntrustPrice;

            return new RequestHelper<Req8105005, Rsp8105005>(treq,
                (obj, isEnd) =>
                {                   
                    var rsp = obj as Rsp8105005;
                    var rspq = new RspFutuCombMaxOrderVolumeGet();
                    rspq.RequestID = rsp.RequestID;
                    rspq.ErrorNo = rsp.ErrorNo;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    rspq.CurrentAmount = rsp.CurrentAmount;
                    rspq.EnableAmount = rsp.EnableAmount;
                    rspq.MaxEntrustAmount = rsp.MaxEntrustAmount;
                    rspq.ArbitCode = rsp.ArbitCode;
                    callback.Invoke(rspq, isEnd);                   
                }).Execute(this.T2Comm);
        }

        // 查询客户资金账户
        public override int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
        {
            // Fund query by money type. OpStation is set to User.FrontAddress, and BranchNo in the
            // response comes from User.
            var treq = new Req8106000();
            treq.RequestID = req.RequestID;
            treq.MoneyType = req.MoneyType;
            treq.OperatorNo = User.OperatorNo;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.OpStation = User.FrontAddress;
            treq.BranchNo = User.BranchNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;

            return new RequestHelper<Req8106000, Rsp8106000>(treq,
                (obj, isEnd) =>
                {
                    Rsp8106000 rsp = obj as Rsp8106000;
                    RspFutuQryFund rspq = new RspFutuQryFund();
                    rspq.RequestID = rsp.RequestID;
                    rspq.ErrorNo = rsp.ErrorNo;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    // TradeUnit becomes FundAccount; the balances, incomes, margin and risk rate
                    // are copied as they come.
                    rspq.FundAccount = rsp.TradeUnit;
                    rspq.MoneyType = rsp.MoneyType;
                    rspq.CurrentBalance = rsp.CurrentBalance;
                    rspq.EnableBalance = rsp.EnableBalance;
                    rspq.FrozenBalance = rsp.FrozenBalance;
                    rspq.UnFrozenBalance = rsp.UnfrozenBalance;
                    rspq.EntrustBalance = rsp.EntrustBalance;
                    rspq.HoldIncome = rsp.HoldIncome;
                    rspq.HoldIncomeFloat = rsp.HoldIncomeFloat;
                    rspq.BeginEquityBalance = rsp.BeginEquityBalance;
                    rspq.EquityBalance = rsp.EquityBalance;
                    rspq.DropIncome = rsp.DropIncome;
                    rspq.DropIncomeFloat = rsp.DropIncomeFloat;
                    rspq.BusinessFare = rsp.BusinessFare;
                    rspq.HoldMargin = rsp.HoldMargin;
                    rspq.ClientRiskRate = rsp.ClientRiskRate;
                    rspq.BranchNo = User.BranchNo;
                    // Callback invoked without a null check, so a null callback throws when an
                    // answer arrives.
                    callback.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Order query with filters on exchange, code, status, number, type, serial number and
        /// combination. The page size defaults to 500 when the caller gives 0, and pages are
        /// chained through PositionStr like the other paged queries.
        /// </summary>
        public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            var treq = new Req8106001();
            treq.RequestID = req.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.EnEntrustStatus = req.EnEntrustStatus;
            treq.SortDirection = req.QueryDirection;
            treq.EntrustNo = req.EntrustNo;
            treq.EntrustType = req.EntrustType;
            // Example: RequestNum 0 sends 500; RequestNum 200 sends 200.
            treq.RequestNum = req.RequestNum == 0 ? 500 : req.RequestNum;
            treq.PositionStr = req.PositionStr;
            treq.DirectNo = req.DirectNo;
            treq.EntrustSerialNo = req.SerialNo;
            treq.RetransType = req.RetransType;
            treq.ArbitCode = req.ArbitCode;
            treq.PtcombiNo = req.CombiNo;
            treq.WeaveType = req.WeaveType;
            treq.InitDate = req.InitDate;

            return new RequestHelper<Req8106001, Rsp8106001>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as Rsp8106001;
                    var isEndfinal = isEnd;
                    if (isEnd)
                    {
                        if (!string.IsNullOrEmpty(rsp.PositionStr))
                        {
                            isEndfinal = false;

                            req.PositionStr = rsp.PositionStr;
                            PagingData.GetInstance().EnterQueue(this, method, req, callback);
                        }
                    }

                    RspQryOrder rspj = new RspQryOrder();
                    rspj.UserInfo = User;
                    rspj.EntrustNo = rsp.EntrustNo;
                    rspj.EntrustTime = rsp.EntrustTime;
                    rspj.EntrustStatus = rsp.EntrustStatus;
                    // A non-blank ArbitCode takes precedence, so combination orders show their
                    // arbitrage code. When it is blank, the single contract code is used.
                    rspj.EntrustCode = string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.FutuCode : rsp.ArbitCode;
                    rspj.CodeName = string.Empty;
                    rspj.ExchangeType = rsp.ExchangeType;
                    rspj.EntrustBs = rsp.EntrustBs;
                    rspj.EntrustKp = rsp.FuturesDirection;
                    rspj.EntrustPrice = rsp.FutuEntrustPrice;
                    rspj.BusinessAmount = rsp.BusinessAmount;
                    rspj.EntrustAmount = rsp.EntrustAmount;
                    // Resting quantity is entrusted minus traded minus withdrawn. Example: 10
                    // entrusted, 3 traded and 2 withdrawn leave 5.
                    rspj.GuadanAmount = rsp.EntrustAmount - rsp.BusinessAmount - rsp.WithdrawAmount;
                    rspj.WithdrawAmount = rsp.WithdrawAmount;
                    rspj.Hedge = rsp.HedgeType;
                    rspj.FundAccount = rsp.FundAccount;
                    rspj.ErrorMessage = rsp.PtErrorMsg;
                    rspj.ErrorNo = rsp.ErrorNo;
                    rspj.ErrorInfo = rsp.ErrorInfo;
                    rspj.BatchNo = rsp.BatchNo;
                    rspj.EntrustType = rsp.EntrustType;
                    rspj.EntrustReference = rsp.PtEntrustReference;
                    rspj.SessionNo = rsp.PtSessionNo;
                    rspj.DirectNo = rsp.DirectNo;
                    rspj.InitDate = rsp.InitDate;
                    // Times above six digits are divided by 1000 with integer division, dropping
                    // the last three digits. Example: 93015250 becomes 93015, while 93015 is left
                    // as is.
                    if (rspj.EntrustTime > 999999)
                    {
                        rspj.EntrustTime = rspj.EntrustTime / 1000;
                    }
                    rspj.BrokerId = rsp.BrokerId;
                    rspj.TraderId = rsp.TraderId;
                    rspj.ProdAccount = rsp.ProdAccount;
                    rspj.FundAccount = rsp.FundAccount;
                    rspj.CombiNo = rsp.PtcombiNo;
                    rspj.AccessPlatType = rsp.AccessPlatType;
                    // The cursor is also exposed on the response, so the caller can see where each
                    // row's page ended.
                    rspj.PositionStr = rsp.PositionStr;
                    rspj.WeaveType = rsp.WeaveType;
                    rspj.CurrDate = rsp.CurrDate;
                    rspj.ForcecloseReason = rsp.ForcedropReason;

                    callback?.Invoke(rspj, isEndfinal);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Trade query with a page size defaulting to 500. Unlike the other paged queries, it also
        /// remembers the last cursor per function number in _positionStrDictionary.
        /// </summary>
        public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            var treq = new Req8106002();
            treq.RequestID = req.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.SortDirection = req.QueryDirection;
            treq.RequestNum = req.RequestNum == 0 ? 500 : req.RequestNum;
            treq.PositionStr = req.PositionStr;
            treq.BusinessSerialNo = req.BusinessSerialNo;
            treq.RetransType = req.RetransType;
            treq.PtcombiNo = req.CombiNo;

            // A stored cursor overrides the caller's PositionStr, so a later QryBusiness call
            // starts from the last cursor seen, not from the beginning. Example: page one returned
            // cursor 'c1' and page two none; the dictionary still holds 'c1', so the next call
            // requests from 'c1' again.
            if (_positionStrDictionary.ContainsKey(treq.FunctionID))
            {
                treq.PositionStr = _positionStrDictionary[treq.FunctionID];
            }

            return new RequestHelper<Req8106002, Rsp8106002>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as Rsp8106002;
                    var isEndfinal = isEnd;
                    if (isEnd)
                    {
                        if (!string.IsNullOrEmpty(rsp.PositionStr))
                        {
                            isEndfinal = false;
                            // Stores or replaces the cursor for this function number. A page that
                            // ends without a cursor leaves the entry unchanged.
                            if (_positionStrDictionary.ContainsKey(treq.FunctionID))
                            {
                                _positionStrDictionary[treq.FunctionID] = rsp.PositionStr;
                            }
                            else
                            {
                                _positionStrDictionary.Add(treq.FunctionID, rsp.PositionStr);
                            }

                            // req gets the same cursor, so the queued call starts from it even
                            // before the dictionary override is applied.
                            req.PositionStr = rsp.PositionStr;
                            PagingData.GetInstance().EnterQueue(this, method, req, callback);
                        }
                    }

                    RspQryBusiness rspj = new RspQryBusiness();
                    rspj.UserInfo = User;
                    rspj.BusinessId = rsp.BusinessId;
                    rspj.BusinessTime = rsp.BusinessTime;
                    rspj.EntrustCode = rsp.FutuCode;
                    rspj.CodeName =string.Empty;
                    rspj.ExchangeType = rsp.ExchangeType;
                    rspj.EntrustBs = rsp.EntrustBs;
                    rspj.EntrustKp = rsp.FuturesDirection;
                    rspj.BusinessPrice = rsp.FutuBusinessPrice;
                    rspj.BusinessFare = rsp.BusinessFare;
                    rspj.BusinessAmount = rsp.BusinessAmount;
                    rspj.EntrustNo = rsp.EntrustNo;
                    rspj.HedgeType = rsp.HedgeType;

                    rspj.TraderId = rsp.TraderId;
                    rspj.BrokerId = rsp.BrokerId;
                    rspj.ProdAccount = rsp.ProdAccount;
                    rspj.FundAccount = rsp.FundAccount;
                    rspj.AccessPlatType = rsp.AccessPlatType;
                    rspj.CombiNo = rsp.PtcombiNo;
                    rspj.EntrustReference = rsp.PtEntrustReference;
                    rspj.SessionNo = rsp.PtSessionNo;

                    rspj.PositionStr = rsp.PositionStr;
                    rspj.FuturesAccount = rsp.FuturesAccount;
                    rspj.CurrDate = rsp.CurrDate;
                    rspj.OperatorNo = rsp.OperatorNo;
                    // Same six-digit rule as in QryOrder. Example: 145500999 becomes 145500.
                    if(rspj.BusinessTime> 999999)
                    {
                        rspj.BusinessTime = rspj.BusinessTime/1000;
                    }
                    callback?.Invoke(rspj, isEndfinal);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Position query. RequestNum is sent as given, without the 500 default of QryOrder, and a
        /// zero HedgeFlag becomes '1'.
        /// </summary>
        public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            var treq = new Req8106003();
            treq.RequestID = req.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.EntrustBs = req.EntrustBs;
            treq.SortDirection = req.QueryDirection;
            treq.QueryMode = req.QueryMode;
            treq.RequestNum = req.RequestNum;
            // Example: HedgeFlag 0 sends '1'; HedgeFlag '3' sends '3'.
            treq.HedgeFlag = req.HedgeFlag == 0 ? '1' : req.HedgeFlag;
            treq.PositionStr = req.PositionStr;

            return new RequestHelper<Req8106003, Rsp8106003>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as Rsp8106003;
                    // When the answer brings no TradeUnit, the value is taken from the request
                    // object built above.
                    if(string.IsNullOrEmpty(rsp.TradeUnit))
                    {
                        rsp.TradeUnit = treq.TradeUnit;//柜台没返回
                    }
                    // The trim happens before the paging check, so a cursor made only of spaces
                    // becomes empty and ends the paging.
                    rsp.PositionStr = rsp.PositionStr?.Trim();//返回的超过256长度后，再次请求长度不符合拒绝，所以这边去掉空格来节省长度
                    var isEndfinal = isEnd;
                    if (isEnd)
                    {
                        if (!string.IsNullOrEmpty(rsp.PositionStr))
                        {
                            isEndfinal = false;

                            req.PositionStr = rsp.PositionStr;
                            PagingData.GetInstance().EnterQueue(this, method, req, callback);
                        }
                    }

                    RspQryHold rspj = new RspQryHold();
                    rspj.UserInfo = User;
                    rspj.EntrustCode = rsp.FutuCode;
                    // Total held is today's plus previous days' quantities, truncated to int.
                    // Example: 3 + 2 gives 5; a fractional sum such as 4.9 gives 4.
                    rspj.HoldAmount = (int)(rsp.RealCurrentAmount + rsp.OldCurrentAmount);
                    rspj.EnableAmount = rsp.EnableAmount;
                    // CurrentAmount carries only today's part; the previous days' part is reported
                    // separately as OldCurrentAmount.
                    rspj.CurrentAmount = (int)rsp.RealCurrentAmount;
                    rspj.RealEnableAmount = rsp.RealEnableAmount;
                    rspj.EntrustBs = rsp.EntrustBs;
                    // EntrustKp is always '1' for holdings; the side of the position comes from
                    // EntrustBs.
                    rspj.EntrustKp = '1';
                    rspj.AveragePrice = rsp.AveragePrice;
                    // CostPrice reuses AveragePrice; no separate cost price is read from the
                    // answer.
                    rspj.CostPrice = rsp.AveragePrice;
                    rspj.HoldIncome = rsp.HoldIncome;
                    rspj.HoldIncomeFloat = rsp.HoldIncomeFloat;
                    rspj.LastPrice = rsp.FutuLastPrice;
                    rspj.HoldMargin = rsp.HoldMargin;
                    // A blank hedge type is reported as '0'; any other value passes through.
                    rspj.Hedge = rsp.HedgeType == ' ' ? '0' : rsp.HedgeType;
                    rspj.PositionStr = rsp.PositionStr;

                    // 特注字段
                    rspj.RealOpenBalance = rsp.RealOpenBalance;
                    rspj.OldCurrentAmount = rsp.OldCurrentAmount;
                    rspj.ExchangeType = rsp.ExchangeType;
                    rspj.TraderId = rsp.TraderId;
                    rspj.BrokerId = rsp.BrokerId;
                    rspj.ProdAccount = rsp.ProdAccount;
                    rspj.FundAccount = rsp.FundAccount;
                    rspj.AccessPlatType = rsp.AccessPlatType;
                    rspj.FuturesAccount = rsp.FuturesAccount;
                    callback?.Invoke(rspj, isEndfinal);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Position detail query, paged like the others. Each response also carries the User the
        /// query ran for.
        /// </summary>
        public override int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            var treq = new Req8106004();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.BranchNo = User.BranchNo;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.EntrustBs = req.EntrustBs;
            treq.RequestNum = req.RequestNum;
            treq.PositionStr = req.PositionStr;
            
            return new RequestHelper<Req8106004, Rsp8106004>(treq,
                (obj, isEnd) =>
                {
                    Rsp8106004 rsp = obj as Rsp8106004;
                    RspFutuQryHoldDetail rspj = new RspFutuQryHoldDetail();
                    rspj.RequestID = rsp.RequestID;
                    rspj.ErrorNo = rsp.ErrorNo;
                    rspj.ErrorInfo = rsp.ErrorInfo;
                    rspj.OpenDate = rsp.OpenDate;
                    rspj.SerialNo = rsp.SerialNo;
                    rspj.BranchNo = rsp.BranchNo;
                    // FundAccount is first set from TradeUnit and then set again below from the
                    // answer's FundAccount, so the later value is the one delivered.
                    rspj.FundAccount = rsp.TradeUnit;
                    rspj.ExchangeType = rsp.ExchangeType;
                    rspj.FutuCode = rsp.FutuCode;
                    rspj.EntrustBs = rsp.EntrustBs;
                    rspj.HedgeType = rsp.HedgeType;
                    rspj.MoneyType = rsp.MoneyType;
                    rspj.BeginAmount = rsp.BeginAmount;
                    rspj.CurrentAmount = rsp.CurrentAmount;
                    rspj.BusinessAmount = rsp.BusinessAmount;
                    rspj.FutuOpenPrice = rsp.FutuOpenPrice;
                    rspj.SquarePrice = rsp.SquarePrice;
                    rspj.HoldMargin = rsp.HoldMargin;
                    rspj.HoldIncome = rsp.HoldIncome;
                    rspj.HoldIncomeFloat = rsp.HoldIncomeFloat;
                    rspj.DropAmount = rsp.DropAmount;
                    rspj.DropBalance = rsp.DropBalance;
                    rspj.BusinessId = rsp.BusinessId;
                    rspj.AmountPerHand = rsp.AmountPerHand;
                    rspj.MarginPerHand = rsp.MarginPerHand;
                    rspj.ArbitholdId = rsp.ArbitholdId;
                    rspj.PositionStr = rsp.PositionStr;

                    rspj.TraderId = rsp.TraderId;
                    rspj.BrokerId = rsp.BrokerId;
                    rspj.FundAccount = rsp.FundAccount;
                    rspj.ProdAccount = rsp.ProdAccount;
                    rspj.AccessPlatType = rsp.AccessPlatType;

                    rspj.User = User;
                    // Same page-chaining rule as the other queries: the flag becomes false when
                    // the page's last row carries a cursor.
                    var cb = isEnd;
                    if (isEnd)
                    {
                        if (!string.IsNullOrEmpty(rsp.PositionStr))
                        {
                            cb = false;

                            req.PositionStr = rsp.PositionStr;
                            PagingData.GetInstance().EnterQueue(this, method, req, callback);
                        }
                    }
                    callback.Invoke(rspj, cb);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// List of combinations (strategies) for the operator. A single request with the end flag
        /// passed through as received, without automatic paging.
        /// </summary>
        public override int QryStrategyInfo(ReqStrategyInfo req, Action<RspStrategy, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            var treq = new Req8021008();
            treq.RequestID = req.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;

            return new RequestHelper<Req8021008, Rsp8021008>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as Rsp8021008;
                    RspStrategy rspj = new RspStrategy();

                    rspj.ErrorNo = rsp.ErrorNo;
                    rspj.ErrorInfo = rsp.ErrorInfo;
                    rspj.BranchNo = rsp.BranchNo;
                    rspj.CombiName = rsp.CombiName;
                    rspj.CombiNo = rsp.PtcombiNo;
                    rspj.ProductAccount = rsp.ProdAccount;
                    rspj.ProductName = rsp.ProductName;

                    callback.Invoke(rspj, isEnd);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Instruction query (8021013): the operator's instructions, filtered by number and status,
        /// one RspInstruct a row.
        /// </summary>
        public override int ReqQryInstruct(ReqQryInstruct req, Action<RspInstruct, bool> callback)
        {
            // Filters come from the caller (instruction number string, status, page size, cursor),
            // and the rest is session data from User.
            var treq = new global::Prironor.Api.Ufx.Request.VELMENIA.Req8021013
            {
                RequestID = req.RequestID,
                UserToken = User.UserToken,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                OperatorNo = User.OperatorNo,
                Password = User.Password,
                InstrNoStr = req.InstructNo,
                InstrStatus = req.InstructStatus,
                RequestNum = req.RequestNum,
                PositionStr = req.PositionStr,
            };

            return new RequestHelper<global::Prironor.Api.Ufx.Request.VELMENIA.Req8021013, global::Prironor.Api.Ufx.Response.VELMENIA.Rsp8021013>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as global::Prironor.Api.Ufx.Response.VELMENIA.Rsp8021013;
                    // Each row is mapped inline. PendingAmount takes the answer's EntrustAmount,
                    // and the end flag is passed through unchanged, so nothing is paged
                    // automatically here.
                    callback.Invoke(new RspInstruct
                    {
                        ErrorNo = rsp.ErrorNo,
                        ErrorInfo = rsp.ErrorInfo,
                        InstructNo = rsp.InstrNoStr,
                        InstructStatus = rsp.InstrStatus,
                        ProdAccount = rsp.ProdAccount,
                        CombiNo = rsp.PtcombiNo,
                        FundAccount = rsp.TraderAccount,
                        ExchangeType = rsp.ExchangeType,
                        EntrustCode = rsp.FutuCode,
                        WeaveType = rsp.WeaveType,
                        HedgeType = rsp.HedgeType,
                        EntrustBs = rsp.EntrustBs,
                        Direction = rsp.FuturesDirection,
                        InstructAmount = rsp.InstrAmount,
                        EntrustPrice = rsp.FutuEntrustPrice,
                        PriceType = rsp.PriceType,
                        PendingAmount = rsp.EntrustAmount,
                        BusinessAmount = rsp.BusinessAmount,
                        BusinessBalance = rsp.BusinessBalance,
                        BeginBusinessAmount = rsp.BeginBusinessAmount,
                        TimeCondition = rsp.TimeCondition,
                        CancelReason = rsp.CancelReason,
                        Remark = rsp.Remark,
                        InstructOperatorID = rsp.InstrDirectoperId,
                        InstructOperatorName = rsp.InstrDirectoperName,
                        InstructTraderID = rsp.TradeOper,
                        InstructTraderName = rsp.TradeOperName,
                        InstructDate = rsp.CurrDate,
                        InstructTime = rsp.CurrTime,
                    }, isEnd);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Instruction insert (8021010): given by the operator for the trader named in req.Trader
        /// (empty: the server takes the operator); the answer carries the new number and status.
        /// </summary>
        public override int ReqInsertInstruct(ReqInsertInstruct req, Action<RspInstruct> callback)
        {
            // The operator issuing the instruction is User.OperatorNo; the trader it is meant for
            // is req.Trader, sent as TradeOper.
            var treq = new global::Prironor.Api.Ufx.Request.VELMENIA.Req8021010
            {
                RequestID = req.RequestID,
                UserToken = User.UserToken,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                InstrDirectoperId = User.OperatorNo,
                TradeOper = req.Trader,
                Password = User.Password,
                ProdAccount = req.ProdAccount,
                PtcombiNo = req.CombiNo,
                TraderAccount = req.FundAccount,
                ExchangeType = req.ExchangeType,
                FutuCode = req.EntrustCode,
                WeaveType = req.WeaveType,
                HedgeType = req.HedgeType,
                EntrustBs = req.EntrustBs,
                FuturesDirection = req.Direction,
                InstrAmount = req.InstructAmount,
                FutuEntrustPrice = req.EntrustPrice,
                PriceType = req.PriceType,
                TimeCondition = req.TimeCondition,
                Remark = req.Remark,
            };

            return new RequestHelper<global::Prironor.Api.Ufx.Request.VELMENIA.Req8021010, global::Prironor.Api.Ufx.Response.VELMENIA.Rsp8021010>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as global::Prironor.Api.Ufx.Response.VELMENIA.Rsp8021010;
                    // The callback has no end flag, and isEnd is ignored, so each answer row is
                    // delivered to the caller in the same way.
                    callback.Invoke(new RspInstruct
                    {
                        ErrorNo = rsp.ErrorNo,
                        ErrorInfo = rsp.ErrorInfo,
                        InstructNo = rsp.InstrNoStr,
                        InstructStatus = rsp.InstrStatus,
                        ProdAccount = rsp.ProdAccount,
                        CombiNo = rsp.PtcombiNo,
                        FundAccount = rsp.TraderAccount,
                        ExchangeType = rsp.ExchangeType,
                        EntrustCode = rsp.FutuCode,
                        WeaveType = rsp.WeaveType,
                        HedgeType = rsp.HedgeType,
                        EntrustBs = rsp.EntrustBs,
                        Direction = rsp.FuturesDirection,
                        InstructAmount = rsp.InstrAmount,
                        EntrustPrice = rsp.FutuEntrustPrice,
                        PriceType = rsp.PriceType,
                        TimeCondition = rsp.TimeCondition,
                        Remark = rsp.Remark,
                        InstructOperatorID = rsp.InstrDirectoperId,
                        InstructTraderID = rsp.TradeOper,
                    });
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Instruction approval (8021012): req.Action '3' approves, '4' rejects with the reason;
        /// one answer per instruction.
        /// </summary>
        public override int ReqAuditInstruct(ReqAuditInstruct req, Action<RspOperateInstruct> callback)
        {
            // The logged-in operator is sent as TradeOper, acting as the approver of the
            // instruction numbers given.
            var treq = new global::Prironor.Api.Ufx.Request.VELMENIA.Req8021012
            {
                RequestID = req.RequestID,
                UserToken = User.UserToken,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                TradeOper = User.OperatorNo,
                Password = User.Password,
                InstrNoStr = req.InstructNo,
                ActionType = req.Action,
                CancelReason = req.CancelReason,
            };

            return new RequestHelper<global::Prironor.Api.Ufx.Request.VELMENIA.Req8021012, global::Prironor.Api.Ufx.Response.VELMENIA.Rsp8021012>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as global::Prironor.Api.Ufx.Response.VELMENIA.Rsp8021012;
                    // The answer's ActionType and CancelReason are returned, so the caller can see
                    // which action the counter recorded.
                    callback.Invoke(new RspOperateInstruct
                    {
                        RequestID = rsp.RequestID,
                        ErrorNo = rsp.ErrorNo,
                        ErrorInfo = rsp.ErrorInfo,
                        InstructNo = rsp.InstrNoStr,
                        InstructStatus = rsp.InstrStatus,
                        ActionType = rsp.ActionType,
                        CancelReason = rsp.CancelReason,
                    });
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Instruction cancel (8021011) with its reason; one answer per instruction.
        /// </summary>
        public override int ReqCancelInstruct(ReqCancelInstruct req, Action<RspOperateInstruct> callback)
        {
            // InstrDirectoperId is User.OperatorNo, so the cancel is made in the logged-in
            // operator's name.
            var treq = new global::Prironor.Api.Ufx.Request.VELMENIA.Req8021011
            {
                RequestID = req.RequestID,
                UserToken = User.UserToken,
                OpBranchNo = User.OpBranchNo,
                OpEntrustWay = User.OpEntrustWay,
                BranchNo = User.BranchNo,
                InstrDirectoperId = User.OperatorNo,
                Password = User.Password,
                InstrNoStr = req.InstructNo,
                CancelReason = req.CancelReason,
            };

            return new RequestHelper<global::Prironor.Api.Ufx.Request.VELMENIA.Req8021011, global::Prironor.Api.Ufx.Response.VELMENIA.Rsp8021011>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as global::Prironor.Api.Ufx.Response.VELMENIA.Rsp8021011;
                    // CancelReason is taken from the request, not read from the answer.
                    callback.Invoke(new RspOperateInstruct
                    {
                        RequestID = rsp.RequestID,
                        ErrorNo = rsp.ErrorNo,
                        ErrorInfo = rsp.ErrorInfo,
                        InstructNo = rsp.InstrNoStr,
                        InstructStatus = rsp.InstrStatus,
                        CancelReason = req.CancelReason,
                    });
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Instruction pushes (10018), one RspInstruct each. The counter marks an insert '5' and a
        /// cancel '6', an approval with its own action ('3', '4'); the program's action types are
        /// '1' added, '2' cancelled, '3' approved, '4' rejected.
        /// </summary>
        public override int SubscribeInstruct(Action<RspInstruct> instructRtn)
        {
            // Returns -1 when there is no subscriber, the case when Init's task found no live
            // connection.
            if (T2Suber == null)
            {
                return -1;
            }
            // Logs the operator number before subscribing, at the business debug level.
            NLogger.LogBusiDebug("Sub10018:" + User.OperatorNo);
            // Subscriber returns a number; zero or less is treated as failure and gives -1, while
            // a positive value gives 0.
            if (T2Suber.Subscriber<global::Prironor.Api.Ufx.Response.VELMENIA.Push10018>(new global::Prironor.Api.Ufx.Request.VELMENIA.Sub10018(),
                    (rsppush) =>
                    {
                        // Objects of another type are dropped.
                        var push = rsppush as global::Prironor.Api.Ufx.Response.VELMENIA.Push10018;
                        if (push == null)
                            return;
                        // ActionType is translated: '5' becomes '1' and '6' becomes '2'; any other
                        // value, such as '3' or '4', passes through unchanged.
                        instructRtn?.Invoke(new RspInstruct
                        {
                            InstructNo = push.InstrNoStr,
                            InstructStatus = push.InstrStatus,
                            ProdAccount = push.ProdAccount,
                            CombiNo = push.PtcombiNo,
                            FundAccount = push.TraderAccount,
                            ExchangeType = push.ExchangeType,
                            EntrustCode = push.FutuCode,
                            WeaveType = push.WeaveType,
                            HedgeType = push.HedgeType,
                            EntrustBs = push.EntrustBs,
                            Direction = push.FuturesDirection,
                            InstructAmount = push.InstrAmount,
                            EntrustPrice = push.FutuEntrustPrice,
                            PriceType = push.PriceType,
                            PendingAmount = push.EntrustAmount,
                            BusinessAmount = push.BusinessAmount,
                            BusinessBalance = push.BusinessBalance,
                            BeginBusinessAmount = push.BeginBusinessAmount,
                            TimeCondition = push.TimeCondition,
                            CancelReason = push.CancelReason,
                            Remark = push.Remark,
                            InstructOperatorID = push.InstrDirectoperId,
                            InstructOperatorName = push.InstrDirectoperName,
                            InstructTraderID = push.TradeOper,
                            InstructTraderName = push.TradeOperName,
                            InstructDate = push.CurrDate,
                            InstructTime = push.CurrTime,
                            ActionType = push.ActionType == '5' ? '1' : push.ActionType == '6' ? '2' : push.ActionType,
                        });
                    }, true) <= 0)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Holdings per combination, paged through PositionStr with the same chaining rule as the
        /// other paged queries.
        /// </summary>
        public override int QryStrategyHold(ReqQryField req, Action<RspStrategyHold, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            var treq = new Req8021009();
            treq.RequestID = req.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.PtcombiNo = req.CombiNo;

            // TraderId is sent only when given, so an empty value leaves the request field at its
            // default.
            if (!string.IsNullOrEmpty(req.TraderId))
            {
                treq.TraderId = req.TraderId;
            }

            treq.RequestNum = req.RequestNum;
            treq.PositionStr = req.PositionStr;

            return new RequestHelper<Req8021009, Rsp8021009>(treq,
                (obj, isEnd) =>
                {
                    Rsp8021009 rsp = obj as Rsp8021009;
                    RspStrategyHold rspj = new RspStrategyHold();

                    rspj.ErrorNo = rsp.ErrorNo;
                    rspj.ErrorInfo = rsp.ErrorInfo;
                    rspj.BranchNo = rsp.BranchNo;
                    rspj.ProductAccount = rsp.ProdAccount;
                    rspj.CombiAssetKind = rsp.CombiAssetKind;
                    rspj.CombiNo = rsp.PtcombiNo;
                    rspj.TraderId = rsp.TraderId;
                    rspj.CombiName = rsp.CombiName;
                    // The code shown is the answer's StockCodeReset.
                    rspj.StockCode = rsp.StockCodeReset;
                    rspj.CombiHoldType = rsp.CombiHoldType;
                    rspj.CostPrice = rsp.CostPrice;

                    rspj.ExchangeType = rsp.ExchangeType;
                    rspj.HoldAmount = rsp.HoldAmount;
                    rspj.IncomeBalance = rsp.IncomeBalance;
                    rspj.MoneyType = rsp.MoneyType;
                    rspj.PositionStr = rsp.PositionStr;

                    var cb = isEnd;
                    if (isEnd)
                    {
                        if (!string.IsNullOrEmpty(rsp.PositionStr))
                        {
                            cb = false;

                            req.PositionStr = rsp.PositionStr;
                            PagingData.GetInstance().EnterQueue(this, method, req, callback);
                        }
                    }
                    callback.Invoke(rspj, cb);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Fee rates per code for a trade unit. The cursor is passed in and returned on each row,
        /// but no next page is queued automatically.
        /// </summary>
        public override int QryFutuAccountFares(ReqAccountFares req, Action<RspFutuAccountFares, bool> callback)
        {
            #region REQ
            var treq = new Req8106005();
            treq.BranchNo = User.BranchNo;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.FutuCode;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.TradeUnit = req.TradeUnit;
            treq.PositionStr = req.PositionStr;
            treq.RequestID = req.RequestID;
            treq.RequestNum = req.RequestNum;
            treq.UserToken = User.UserToken;
            #endregion

            #region RSP
            return new RequestHelper<Req8106005, Rsp8106005>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as Rsp8106005;

                    var rspq = new RspFutuAccountFares();
                    rspq.RequestID = rsp.RequestID;
                    rspq.ErrorNo = rsp.ErrorNo;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    rspq.FundAccount = rsp.TradeUnit;
                    rspq.ExchangeType = rsp.ExchangeType;
                    rspq.FutuCode = rsp.FutuCode;
                    rspq.OpenRatio = rsp.OpenRatio;
                    rspq.DropRatio = rsp.DropRatio;
                    rspq.DropTodayRatio = rsp.DropTodayRatio;
                    rspq.OpenFare = rsp.OpenFare;
                    rspq.DropFare = rsp.DropFare;
                    rspq.DropTodayFare = rsp.DropTodayFare;
                    rspq.PositionStr = rsp.PositionStr;
                    rspq.EntrustBs = rsp.EntrustBs;
                    callback.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
            #endregion
        }

        /// <summary>
        /// Margin rates per code and hedge type for a trade unit, paged automatically like QryHold.
        /// </summary>
        public override int QryFutuMarginInfo(ReqQryMarginInfo req, Action<RspFutuQryMarginInfo, bool> callback)
        {
            var method = new StackFrame(0).GetMethod();
            var treq = new Req8106006();
            treq.RequestID = req.RequestID;
            treq.UserToken = User.UserToken;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.Password = User.Password;
            treq.OperatorNo = User.OperatorNo;
            treq.TradeUnit = req.TradeUnit;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.RequestNum = req.RequestNum;
            treq.PositionStr = req.PositionStr;
            treq.HedgeType = req.HedgeType;

            return new RequestHelper<Req8106006, Rsp8106006>(treq,
                (obj, isEnd) =>
                {
                    Rsp8106006 rsp = obj as Rsp8106006;
                    RspFutuQryMarginInfo rspj = new RspFutuQryMarginInfo();
                    rspj.RequestID = rsp.RequestID;
                    rspj.ErrorNo = rsp.ErrorNo;
                    rspj.ErrorInfo = rsp.ErrorInfo;
                    rspj.TradeUnit = rsp.TradeUnit;
                    rspj.ExchangeType = rsp.ExchangeType;
                    rspj.FutuCode = rsp.FutuCode;
                    rspj.EntrustBs = rsp.EntrustBs;
                    rspj.HedgeType = rsp.HedgeType;
                    rspj.OpenRatio = rsp.OpenRatio;//新增买开保证金率
                    rspj.OpenMargin = rsp.OpenMargin;
                    rspj.PositionStr = rsp.PositionStr;
                    var cb = isEnd;
                    // The cursor check reads the copy in rspj, which holds the same string as the
                    // answer.
                    if (isEnd&&!string.IsNullOrEmpty(rspj.PositionStr))
                    {
                        cb = false;

                        req.PositionStr = rspj.PositionStr;
                        PagingData.GetInstance().EnterQueue(this, method, req, callback);
                    }

                    callback.Invoke(rspj, cb);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Snapshot quote for one contract, mapped into the quote model. The result carries prices
        /// and limits but no volumes.
        /// </summary>
        public override int QryCodeQuote(ReqQryField req, Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot, bool> callback)
        {
            #region REQ
            var treq = new Req8106008();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = req.ExchangeType;
            treq.FutuCode = req.Code;
            treq.RequestNum = req.RequestNum;
            treq.PositionStr = req.PositionStr;
            #endregion

            #region RSP
            return new RequestHelper<Req8106008, Rsp8106008>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as Rsp8106008;

                    var rspq = new Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot();
                    rspq.Code = rsp.FutuCode;
                    rspq.ExchangeType = rsp.ExchangeType;
                    rspq.CodeName = rsp.FutuName;
                    rspq.PrevSettlement = rsp.PreSquarePrice;
                    rspq.Settlement = rsp.SquarePrice;
                    rspq.UpPx = rsp.UplimitedPrice;
                    rspq.DownPx = rsp.DownlimitedPrice;
                    rspq.LastPx = rsp.FutuLastPrice;
                    rspq.BuyPx = rsp.HighBuyPrice;
                    rspq.SalePx = rsp.LowSellPrice;
                    //前五档价格
                    rspq.BidGrd = new List<Prironor.DataModel.Hq.Rsponse.FiveRangeHQ>();
                    // Both depth lists get five empty FiveRangeHQ entries, so they always hold
                    // five levels, although this answer fills none of them.
                    rspq.BidGrd.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.BidGrd.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.BidGrd.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.BidGrd.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.BidGrd.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    //后五档价格
                    rspq.OfferGrp = new List<Prironor.DataModel.Hq.Rsponse.FiveRangeHQ>();
                    rspq.OfferGrp.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.OfferGrp.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.OfferGrp.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.OfferGrp.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.OfferGrp.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    callback?.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
            #endregion
        }

        public override int QryCombineCodeQuote(ReqQryField req, Action<Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot, bool> callback)
        {
            #region REQ
            // Quote for a combination code. The code is sent as ArbitCode, and the answer's
            // ArbitCode serves as both the code and the display name.
            var treq = new Req8106009();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = req.ExchangeType;
            treq.ArbitCode = req.Code;
            treq.RequestNum = req.RequestNum;
            treq.PositionStr = req.PositionStr;
            #endregion

            #region RSP
            return new RequestHelper<Req8106009, Rsp8106009>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as Rsp8106009;

                    var rspq = new Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot();
                    rspq.Code = rsp.ArbitCode;
                    rspq.ExchangeType = rsp.ExchangeType;
                    rspq.CodeName = rsp.ArbitCode;
                    rspq.Settlement = rsp.SquarePrice;
                    rspq.HighPx = rsp.FutuHighPrice;
                    rspq.LowPx = rsp.FutuLowPrice;
                    rspq.UpPx = rsp.UplimitedPrice;
                    rspq.DownPx = rsp.DownlimitedPrice;
                    rspq.LastPx = rsp.FutuLastPrice;
                    rspq.BuyPx = rsp.HighBuyPrice;  //申买价一
                    rspq.BuyAmount = rsp.BuyAmount;
                    rspq.SalePx = rsp.LowSellPrice; //申卖价一
                    rspq.SaleAmount = rsp.SellAmount;
                    rspq.TotalBidqty = rsp.TotalBuyAmount;
                    rspq.TotalOfferqty = rsp.TotalSellAmount;
                    //前五档价格
                    rspq.BidGrd = new List<Prironor.DataModel.Hq.Rsponse.FiveRangeHQ>();
                    // Same five empty levels on each side as in QryCodeQuote; the best bid and
                    // offer are carried only in the single price and amount fields above.
                    rspq.BidGrd.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.BidGrd.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.BidGrd.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.BidGrd.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.BidGrd.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    //后五档价格
                    rspq.OfferGrp = new List<Prironor.DataModel.Hq.Rsponse.FiveRangeHQ>();
                    rspq.OfferGrp.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.OfferGrp.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.OfferGrp.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.OfferGrp.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    rspq.OfferGrp.Add(new Prironor.DataModel.Hq.Rsponse.FiveRangeHQ());
                    callback?.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
            #endregion
        }

        /// <summary>
        /// Order amendment. The original order is identified by entrust number, reference, session,
        /// withdraw reference, date and confirm ID, together with the new amount and prices.
        /// </summary>
        public override int EntrustChange(ReqEntrustField req, Action<RspEntrust, bool> callback)
        {
            var treq = new Req8105008();
            treq.RequestID = req.RequestID;
            treq.OpBranchNo = User.OpBranchNo;
            treq.OpEntrustWay = User.OpEntrustWay;
            treq.BranchNo = User.BranchNo;
            treq.OperatorNo = User.OperatorNo;
            treq.Password = User.Password;
            treq.UserToken = User.UserToken;
            treq.ExchangeType = req.ExchangeType;
            treq.EntrustNo = req.EntrustNo;
            treq.PtEntrustReference = req.EntrustReference;
            treq.PtSessionNo = req.SessionNo;
            treq.WithdrawReference = req.WithdrawReference;
            treq.InitDate = req.InitDate;
            treq.EntrustAmount = req.EntrustAmount;
            treq.FutuEntrustPrice = req.EntrustPrice;
            treq.SpringPrice = req.SpringPrice;
            treq.ConfirmId = req.ConfirmId;
            treq.BrokerId = req.BrokerId;
            treq.TraderId = req.TraderId;
            treq.FundAccount = req.FundAccount;
            treq.ProdAccount = req.ProdAccount;
            treq.AccessPlatType = req.AccessPlatType;

            return new RequestHelper<Req8105008, Rsp8105008>(treq,
                (obj, isEnd) =>
                {
                    var rsp = obj as Rsp8105008;
                    var rspq = new RspEntrust();
                    rspq.RequestID = rsp.RequestID;
                    rspq.ErrorInfo = rsp.ErrorInfo;
                    rspq.ErrorNo = rsp.ErrorNo;
                    // EntrustNo keeps the original order's number, and NewEntrustNo carries the
                    // number the counter returns.
                    rspq.EntrustNo = req.EntrustNo;
                    rspq.NewEntrustNo = rsp.EntrustNo;
                    rspq.EntrustReference = rsp.PtEntrustReference;
                    if (string.IsNullOrWhiteSpace(rspq.EntrustReference))
                    {
                        rspq.EntrustReference = req.EntrustReference;
                    }
                    rspq.ExchangeType = rsp.ExchangeType;
                    rspq.EntrustCode = rsp.FutuCode;
                    // Side, direction, hedge, amount, price and account fields are taken from the
                    // request, not from the answer.
                    rspq.EntrustBs = req.EntrustBs;
                    rspq.EntrustKp = req.EntrustKp;
                    rspq.HedgeType = req.Hedge;
                    rspq.EntrustAmount = req.EntrustAmount;
                    rspq.EntrustPrice = req.EntrustPrice;
                    rspq.EntrustStatus = rsp.EntrustStatus;
                    rspq.EntrustTime = rsp.EntrustTime;
                    rspq.SessionNo = rsp.PtSessionNo;
                    rspq.FundAccount = req.FundAccount;
                    rspq.BrokerId = req.BrokerId;
                    rspq.TraderId = req.TraderId;
                    rspq.ProdAccount = req.ProdAccount;
                    rspq.CombiNo = req.CombiNo;
                    rspq.InitDate = req.InitDate;

                    if (string.IsNullOrWhiteSpace(rspq.EntrustCode))
                    {
                        rspq.EntrustCode = req.EntrustCode;
                    }

                    callback?.Invoke(rspq, isEnd);
                }).Execute(this.T2Comm);
        }

        /// <summary>
        /// Subscription through the shared Mc10Mgr with ReqSubcriber issue types 10000 for orders
        /// and 10001 for trades. The first callback of each subscription only logs the subscription
        /// answer; the second maps the pushes. Returns 0 whatever those answers say.
        /// </summary>
        public int Subscribe1(Action<PushOrderRtn> orderRtn, Action<PushTradeRtn> tradeRtn, Action<RspExchangeStatus> exchStatusRtn){            
            var subscriptionOrder = new ReqSubcriber();
            subscriptionOrder.OpBranchNo = this.User.OpBranchNo;
            subscriptionOrder.OpEntrustWay = this.User.OpEntrustWay;
            subscriptionOrder.BranchNo = this.User.BranchNo;
            subscriptionOrder.Password = this.User.Password;
            subscriptionOrder.UserToken = this.User.UserToken;
            subscriptionOrder.FundAccount = string.Empty;
            subscriptionOrder.OperatorNo = this.User.OperatorNo;
            subscriptionOrder.IssueType = 10000;

            var SubscriportHelper10000 = global::Prironor.Api.Ufx.Impl.Mc10Mgr.Instance();
            SubscriportHelper10000.Subscribe<RspSubcriber, Push10000>(this.T2Comm, subscriptionOrder,
                (rsp) =>
                {
                    var rspSubcriber = rsp as RspSubcriber;

                    // A missing or failed subscription answer is only logged; nothing reaches the
                    // caller's callbacks.
                    if (rspSubcriber == null){
						NLogger.LogSysError("委托订阅失败,回报为空","");
						return;
					}
                    if (rspSubcriber.ErrorNo != 0){
						NLogger.LogSysError("委托订阅失败："+ rspSubcriber.ErrorNo + rspSubcriber.ErrorInfo ,"");
						return;
					}
                    if(!string.IsNullOrEmpty(rspSubcriber.ResultInfo)){
                        NLogger.LogSysInfo("委托  "+rspSubcriber.ResultInfo,"");
                    }   
                },
                    (rsppush) =>
                {
                    var rsppus = rsppush as Push10000;
                    // Pushes of another type are dropped.
                    if (rsppus == null)
                        return;
                    
                    #region 
                    PushOrderRtn rspi = new PushOrderRtn();
                    rspi.TopicName = rsppus.TopicName;
                    rspi.IssueType = rsppus.IssueType;
                    rspi.InitDate = rsppus.InitDate;
                    rspi.TraderId = rsppus.TraderId;
                    rspi.BrokerId = rsppus.BrokerId;
                    rspi.ProdAccount = rsppus.ProdAccount;
                    rspi.FundAccount = rsppus.FundAccount;
                    rspi.AccessPlatType = rsppus.AccessPlatType;
                    rspi.BranchNo = rsppus.BranchNo;
                    rspi.EntrustNo = rsppus.EntrustNo;
                    rspi.MoneyType = rsppus.MoneyType;
                    rspi.FuturesDirection = rsppus.FuturesDirection;
                    rspi.EntrustBs = rsppus.EntrustBs;
                    rspi.HedgeType = rsppus.HedgeType;
                    rspi.EntrustStatus = rsppus.EntrustStatus;
                    rspi.EntrustType = rsppus.EntrustType;
                    rspi.ForcedropReason = rsppus.ForcedropReason;
                    rspi.VolumeCondition = rsppus.VolumeCondition;
                    rspi.TimeCondition = rsppus.TimeCondition;
                    rspi.BatchNo = rsppus.BatchNo;
                    rspi.OrigEntrustNo = rsppus.OrigEntrustNo;
                    rspi.EntrustTime = rsppus.EntrustTime;
                    rspi.ReportTime = rsppus.ReportTime;
                    rspi.FeedbackTime = rsppus.FeedbackTime;
                    rspi.EntrustMargin = rsppus.EntrustMargin;
                    rspi.EntrustFare = rsppus.EntrustFare;
                    rspi.ExchEntrustMargin = rsppus.ExchEntrustMargin;
                    rspi.CurrEntrustMargin = rsppus.CurrEntrustMargin;
                    rspi.CurrEntrustFare = rsppus.CurrEntrustFare;
                    rspi.CurrExchEntrustMargin = rsppus.CurrExchEntrustMargin;
                    rspi.EntrustPrice = rsppus.FutuEntrustPrice;
                    rspi.BusinessBalance = rsppus.BusinessBalance;
                    rspi.EntrustPrice2 = rsppus.EntrustPrice2;
                    rspi.EntrustAmount = rsppus.EntrustAmount;
                    rspi.BusinessAmount = rsppus.BusinessAmount;
                    rspi.WithdrawAmount = rsppus.WithdrawAmount;
                    rspi.FexMinVolume = rsppus.FexMinVolume;
                    rspi.OperatorNo = rsppus.OperatorNo;
                    rspi.ExchangeType = rsppus.ExchangeType;
                    rspi.PtinvestAccount = rsppus.PtinvestAccount;
                    rspi.Code = rsppus.FutuCode;
                    rspi.CodeName = rsppus.FutuName;
                    rspi.EntrustProp = rsppus.EntrustProp;
                    rspi.ConfirmId = rsppus.ConfirmId;
                    rspi.ErrorMessage = rsppus.ErrorMessage;
                    rspi.OrganProp = rsppus.OrganProp;
                    rspi.DirectNo = rsppus.DirectNo;
                    rspi.WeaveType = rsppus.WeaveType;
                    rspi.ArbitCode = rsppus.ArbitCode;
                    rspi.SecondCode = rsppus.SecondCode;
                    rspi.SpringPrice = rsppus.SpringPrice;
                    rspi.ValidData = rsppus.ValidData;
                    rspi.RealMode = rsppus.RealMode;
                    rspi.ErrorNo = rsppus.ErrorNo;
                    rspi.ErrorInfo = rsppus.ErrorInfo;
                    rspi.RequestID = rsppus.RequestID;
                    rspi.EntrustReference = rsppus.PtEntrustReference;
                    rspi.SessionNo = rsppus.PtSessionNo;
                    rspi.SerialNo = rsppus.EntrustSerialNo;
                    rspi.CombiNo = rsppus.CombiNo;
                    rspi.CurrDate = rsppus.CurrDate;

                    #endregion
                    // Each order push becomes one PushOrderRtn, with the reference, session and
                    // serial numbers renamed from the counter's Pt and Entrust names.
                    orderRtn?.Invoke(rspi);
                });

            var subscriptionTrade = new ReqSubcriber();
            subscriptionTrade.OpBranchNo = this.User.OpBranchNo;
            subscriptionTrade.OpEntrustWay = this.User.OpEntrustWay;
            subscriptionTrade.BranchNo = this.User.BranchNo;
            subscriptionTrade.FundAccount = string.Empty;
            subscriptionTrade.OperatorNo = this.User.OperatorNo;
            subscriptionTrade.Password = this.User.Password;
            subscriptionTrade.UserToken = this.User.UserToken;
            subscriptionTrade.IssueType = 10001;

            var SubscriportHelper10001 = global::Prironor.Api.Ufx.Impl.Mc10Mgr.Instance();
            SubscriportHelper10001.Subscribe<RspSubcriber, Push10001>(this.T2Comm, subscriptionTrade,
                (rsp) =>
                {
                    var rspSubcriber = rsp as RspSubcriber;

                    if (rspSubcriber == null){
						NLogger.LogSysError("成交订阅失败,回报为空","");
						return;
					}
                    if (rspSubcriber.ErrorNo != 0){
						NLogger.LogSysError("成交订阅失败："+ rspSubcriber.ErrorNo + rspSubcriber.ErrorInfo ,"");
						return;
					}
                    if(!string.IsNullOrEmpty(rspSubcriber.ResultInfo)){
                        NLogger.LogSysInfo("成交  "+rspSubcriber.ResultInfo,"");
                    }   
                },
                (rsppush) =>
                {
                    var rsp10001 = rsppush as Push10001;

                    #region 
                    PushTradeRtn rspk = new PushTradeRtn();
                    rspk.TopicName = rsp10001.TopicName;
                    rspk.IssueType = rsp10001.IssueType;
                    rspk.InitDate = rsp10001.InitDate;
                    rspk.TraderId = rsp10001.TraderId;
                    rspk.BrokerId = rsp10001.BrokerId;
                    rspk.ProdAccount = rsp10001.ProdAccount;
                    rspk.FundAccount = rsp10001.FundAccount;
                    rspk.AccessPlatType = rsp10001.AccessPlatType;
                    rspk.BranchNo = rsp10001.BranchNo;
                    rspk.Code = rsp10001.FutuCode;
                    rspk.CodeName = rsp10001.FutuName;
                    rspk.EntrustStatus = rsp10001.EntrustStatus;
                    rspk.BusinessAmountTot = rsp10001.BusinessAmountTot;
                    rspk.EntrustBs = rsp10001.EntrustBs;
                    rspk.HedgeType = rsp10001.HedgeType;
                    rspk.FuturesDirection = rsp10001.FuturesDirection;
                    rspk.EntrustNo = rsp10001.EntrustNo;
                    rspk.BusinessId = rsp10001.BusinessId;
                    rspk.BusinessTime = rsp10001.BusinessTime;
                    rspk.CurrDate = rsp10001.CurrDate;
                    rspk.CurrTime = rsp10001.CurrTime;
                    rspk.BusinessPrice = rsp10001.FutuBusinessPrice;
                    rspk.BusinessAmount = rsp10001.BusinessAmount;
                    rspk.BusinessFare = rsp10001.BusinessFare;
                    rspk.BusinessMargin = rsp10001.BusinessMargin;
                    rspk.CodeType = rsp10001.FutucodeType;
                    rspk.SerialNo = rsp10001.SerialNo;
                    rspk.MoneyType = rsp10001.MoneyType;
                    rspk.BusinessBalance = rsp10001.BusinessBalance;
                    rspk.ExchangeType = rsp10001.ExchangeType;
                    rspk.PtinvestAccount = rsp10001.PtinvestAccount;
                    rspk.OperatorNo = rsp10001.OperatorNo;
                    rspk.OrganProp = rsp10001.OrganProp;
                    rspk.ErrorNo = rsp10001.ErrorNo;
                    rspk.ErrorInfo = rsp10001.ErrorInfo;
                    rspk.RequestID = rsp10001.RequestID;
                    rspk.EntrustReference = rsp10001.PtEntrustReference;
                    rspk.BusinessSerialNo = rsp10001.BusinessSerialNo;
                    rspk.SessionNo = rsp10001.PtSessionNo;
                    rspk.EntrustSerialNo = rsp10001.EntrustSerialNo;
                    rspk.CombiNo = rsp10001.CombiNo;
                    rspk.CurrDate = rsp10001.CurrDate;
                   
                    #endregion
                    // Each trade push becomes one PushTradeRtn for the caller's trade callback.
                    tradeRtn?.Invoke(rspk);
                } );
            return 0;
        }

        /// <summary>
        /// Subscribes to order pushes (Sub10000) first, then trade pushes (Sub10001), on T2Suber.
        /// Returns -1 if T2Suber is null or either subscription fails. When the order subscription
        /// fails, the trade one is not attempted; when the trade one fails, the order subscription
        /// stays in place.
        /// </summary>
        public override int Subscribe(Action<PushOrderRtn> orderRtn, Action<PushTradeRtn> tradeRtn, Action<RspExchangeStatus> exchStatusRtn, Action<RspClientNotice> noticeRtn)
        {
            if(T2Suber==null){
                return -1;
            }
            var subscriptionOrder = new Sub10000();
            subscriptionOrder.BranchNo = this.User.BranchNo;
            subscriptionOrder.OpBranchNo = this.User.OpBranchNo;
            subscriptionOrder.OpEntrustWay = this.User.OpEntrustWay;
            subscriptionOrder.Password = this.User.Password;
            subscriptionOrder.UserToken = this.User.UserToken;
            subscriptionOrder.OperatorNo = this.User.OperatorNo;

            NLogger.LogBusiDebug("Sub10000:" + User.OperatorNo);

            // Subscriber's result of zero or less counts as failure.
            if (T2Suber.Subscriber<Push10000>(subscriptionOrder,
                    (rsppush) =>
                    {
                        var rsppus = rsppush as Push10000;
                        if (rsppus == null)
                            return;
                        
                        #region 
                        PushOrderRtn rspi = new PushOrderRtn();
                        rspi.TopicName = rsppus.TopicName;
                        rspi.IssueType = rsppus.IssueType;
                        rspi.InitDate = rsppus.InitDate;
                        rspi.TraderId = rsppus.TraderId;
                        rspi.BrokerId = rsppus.BrokerId;
                        rspi.ProdAccount = rsppus.ProdAccount;
                        rspi.FundAccount = rsppus.FundAccount;
                        rspi.AccessPlatType = rsppus.AccessPlatType;
                        rspi.BranchNo = rsppus.BranchNo;
                        rspi.EntrustNo = rsppus.EntrustNo;
                        rspi.MoneyType = rsppus.MoneyType;
                        rspi.FuturesDirection = rsppus.FuturesDirection;
                        rspi.EntrustBs = rsppus.EntrustBs;
                        rspi.HedgeType = rsppus.HedgeType;
                        rspi.EntrustStatus = rsppus.EntrustStatus;
                        rspi.EntrustType = rsppus.EntrustType;
                        rspi.ForcedropReason = rsppus.ForcedropReason;
                        rspi.VolumeCondition = rsppus.VolumeCondition;
                        rspi.TimeCondition = rsppus.TimeCondition;
                        rspi.BatchNo = rsppus.BatchNo;
                        rspi.OrigEntrustNo = rsppus.OrigEntrustNo;
                        rspi.EntrustTime = rsppus.EntrustTime;
                        rspi.ReportTime = rsppus.ReportTime;
                        rspi.FeedbackTime = rsppus.FeedbackTime;
                        rspi.EntrustMargin = rsppus.EntrustMargin;
                        rspi.EntrustFare = rsppus.EntrustFare;
                        rspi.ExchEntrustMargin = rsppus.ExchEntrustMargin;
                        rspi.CurrEntrustMargin = rsppus.CurrEntrustMargin;
                        rspi.CurrEntrustFare = rsppus.CurrEntrustFare;
                        rspi.CurrExchEntrustMargin = rsppus.CurrExchEntrustMargin;
                        rspi.EntrustPrice = rsppus.FutuEntrustPrice;
                        rspi.BusinessBalance = rsppus.BusinessBalance;
                        rspi.EntrustPrice2 = rsppus.EntrustPrice2;
                        rspi.EntrustAmount = rsppus.EntrustAmount;
                        rspi.BusinessAmount = rsppus.BusinessAmount;
                        rspi.WithdrawAmount = rsppus.WithdrawAmount;
                        rspi.FexMinVolume = rsppus.FexMinVolume;
                        rspi.OperatorNo = rsppus.OperatorNo;
                        rspi.ExchangeType = rsppus.ExchangeType;
                        rspi.PtinvestAccount = rsppus.PtinvestAccount;
                        rspi.Code = rsppus.FutuCode;
                        rspi.CodeName = rsppus.FutuName;
                        rspi.EntrustProp = rsppus.EntrustProp;
                        rspi.ConfirmId = rsppus.ConfirmId;
                        rspi.ErrorMessage = rsppus.ErrorMessage;
                        rspi.OrganProp = rsppus.OrganProp;
                        rspi.DirectNo = rsppus.DirectNo;
                        rspi.WeaveType = rsppus.WeaveType;
                        rspi.ArbitCode = rsppus.ArbitCode;
                        rspi.SecondCode = rsppus.SecondCode;
                        rspi.SpringPrice = rsppus.SpringPrice;
                        rspi.ValidData = rsppus.ValidData;
                        rspi.RealMode = rsppus.RealMode;
                        rspi.ErrorNo = rsppus.ErrorNo;
                        rspi.ErrorInfo = rsppus.ErrorInfo;
                        rspi.RequestID = rsppus.RequestID;
                        rspi.EntrustReference = rsppus.PtEntrustReference;
                        rspi.SessionNo = rsppus.PtSessionNo;
                        rspi.SerialNo = rsppus.EntrustSerialNo;
                        rspi.CombiNo = rsppus.CombiNo;
                        rspi.CurrDate = rsppus.CurrDate;
                        
                        // FuturesAccount is copied here, a field that Subscribe1's mapping does
                        // not set.
                        rspi.FuturesAccount = rsppus.FuturesAccount;

                        #endregion
                        orderRtn?.Invoke(rspi);
                    }, true
                ) <= 0){
                return -1;
            }
            var subscriptionTrade = new Sub10001();
            subscriptionTrade.BranchNo = this.User.BranchNo;
            subscriptionTrade.OpBranchNo = this.User.OpBranchNo;
            subscriptionTrade.OpEntrustWay = this.User.OpEntrustWay;
            subscriptionTrade.Password = this.User.Password;
            subscriptionTrade.UserToken = this.User.UserToken;
            subscriptionTrade.OperatorNo = this.User.OperatorNo;

            NLogger.LogBusiDebug("Sub10001:" + User.OperatorNo);

            if (T2Suber.Subscriber<Push10001>(subscriptionTrade,
                    (rsppush) => {
                        var rsp10001 = rsppush as Push10001;

                        #region 
                        PushTradeRtn rspk = new PushTradeRtn();
                        rspk.TopicName = rsp10001.TopicName;
                        rspk.IssueType = rsp10001.IssueType;
                        rspk.InitDate = rsp10001.InitDate;
                        rspk.TraderId = rsp10001.TraderId;
                        rspk.BrokerId = rsp10001.BrokerId;
                        rspk.ProdAccount = rsp10001.ProdAccount;
                        rspk.FundAccount = rsp10001.FundAccount;
                        rspk.AccessPlatType = rsp10001.AccessPlatType;
                        rspk.BranchNo = rsp10001.BranchNo;
                        rspk.Code = rsp10001.FutuCode;
                        rspk.CodeName = rsp10001.FutuName;
                        rspk.EntrustStatus = rsp10001.EntrustStatus;
                        rspk.BusinessAmountTot = rsp10001.BusinessAmountTot;
                        rspk.EntrustBs = rsp10001.EntrustBs;
                        rspk.HedgeType = rsp10001.HedgeType;
                        rspk.FuturesDirection = rsp10001.FuturesDirection;
                        rspk.EntrustNo = rsp10001.EntrustNo;
                        rspk.BusinessId = rsp10001.BusinessId;
                        rspk.BusinessTime = rsp10001.BusinessTime;
                        rspk.CurrDate = rsp10001.CurrDate;
                        rspk.CurrTime = rsp10001.CurrTime;
                        // EntrustAmount and FuturesAccount are copied here as well; Subscribe1's
                        // trade mapping does not set them.
                        rspk.EntrustAmount = rsp10001.EntrustAmount;
                        rspk.BusinessPrice = rsp10001.FutuBusinessPrice;
                        rspk.BusinessAmount = rsp10001.BusinessAmount;
                        rspk.BusinessFare = rsp10001.BusinessFare;
                        rspk.BusinessMargin = rsp10001.BusinessMargin;
                        rspk.CodeType = rsp10001.FutucodeType;
                        rspk.SerialNo = rsp10001.SerialNo;
                        rspk.MoneyType = rsp10001.MoneyType;
                        rspk.BusinessBalance = rsp10001.BusinessBalance;
                        rspk.ExchangeType = rsp10001.ExchangeType;
                        rspk.PtinvestAccount = rsp10001.PtinvestAccount;
                        rspk.OperatorNo = rsp10001.OperatorNo;
                        rspk.OrganProp = rsp10001.OrganProp;
                        rspk.ErrorNo = rsp10001.ErrorNo;
                        rspk.ErrorInfo = rsp10001.ErrorInfo;
                        rspk.RequestID = rsp10001.RequestID;
                        rspk.EntrustReference = rsp10001.PtEntrustReference;
                        rspk.BusinessSerialNo = rsp10001.BusinessSerialNo;
                        rspk.SessionNo = rsp10001.PtSessionNo;
                        rspk.EntrustSerialNo = rsp10001.EntrustSerialNo;
                        rspk.CombiNo = rsp10001.CombiNo;
                        rspk.FuturesAccount = rsp10001.FuturesAccount;
                        
                        #endregion
                        tradeRtn?.Invoke(rspk);
                    }, true
                ) <= 0){
                return -1;
            }
            return 0;
        }

        #region 身份认证
        /// <summary>
        /// Terminal authentication runs on a worker task after waiting for Init's signal, as a
        /// chain of three counter requests. Each step starts inside the previous step's callback,
        /// and the caller gets one answer from whichever step ends the chain.
        /// </summary>
        public override int ReqAuthenticate(ReqAuthenticateField req, Action<RspAuthenticateField, bool> callback)
        {
            Task.Factory.StartNew(() => {
                // Same 15000 ms wait as ReqLogin. Since each Set wakes a single waiter, one of the
                // two can time out if both wait on the same Set.
                WaitEvent.WaitOne(15000);
                var rsp = new RspAuthenticateField();
                rsp.RequestID = req.RequestID;
                // The answer carries the account and the server's AppID and AuthCode properties;
                // the requests below read those values through GetParams instead.
                rsp.AccountID = User.AccountID;
                rsp.AppID = _server.AppID;
                rsp.AuthCode = _server.AuthCode;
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
                    // ErrorNo ends as -2 in both branches, while ErrorInfo keeps the branch's
                    // text.
                    rsp.ErrorNo = -2;
                    callback?.Invoke(rsp, true);
                    return;
                }
 
                var AuthCode = _server.GetParams("AuthCode");
                var AppId = _server.GetParams("AppID");
                // Step one is the password check; its answer supplies the SessionId used by both
                // later steps.
                var treq = new Req331480();
                treq.Password = User.Password;
                
                new global::Prironor.Api.Ufx.Impl.RequestHelper<Req331480, Rsp331480>(treq,
                (obj1, isEnd1) =>
                {
                    var rsp1 = obj1 as Rsp331480;
            
                    // 密码验证成功则
                    if (rsp1.ErrorNo == 0)
                    {
                        // 得到SessionId
                        // 2.使用appId及得到的SessionId加密得到EncryptedSessionId
                        StringBuilder EncryptedSessionId = new StringBuilder((((rsp1.SessionId.Length + 16) / 3) + 1) * 4);
                        // The output buffer above has room for ((n + 16) / 3 + 1) * 4 characters,
                        // using integer division. Example: a 32-character SessionId gives (48 / 3
                        // + 1) * 4 = 68.
                        int WriteLen = 0;
                        int iRet = 0;
                        // The encrypt call fills the buffer and sets WriteLen to the length it
                        // wrote, keyed by AuthCode. A non-zero return is logged, but the chain
                        // goes on with the buffer as it stands.
                        iRet = Prironor.Api.TradeApi.Extend.HsFutuSysInfo.hundsun_encrypt(rsp1.SessionId, rsp1.SessionId.Length, EncryptedSessionId, ref WriteLen, AuthCode);
                        if (iRet != 0)
			            {
							Prironor.Log.NLogger.LogSysError(string.Format("hundsun_encrypt ret : {0}", iRet),"ClientTradeApiUfxFutuImpl.ReqAuthenticate");
			            }
                        // Step two sends the app ID, the plain SessionId and its encrypted form,
                        // cut to WriteLen characters.
                        var treq1 = new Req331481();
                        treq1.AppId = AppId;
                        treq1.SessionId = rsp1.SessionId;
                        treq1.EncryptedSessionId = EncryptedSessionId.ToString().Substring(0, WriteLen);
                        new global::Prironor.Api.Ufx.Impl.RequestHelper<Req331481, Rsp331481>(treq1,
                        (obj2, isEnd2) =>
                        {
                            var rsp2 = obj2 as Rsp331481;
                            // 认证成功则
                            if (rsp2.ErrorNo == 0)
                            {
                                // 根据操作系统自动获取系统信息
                                var treq2 = new Req331482();
                                // Step three reuses the session from step one. It sends the
                                // account ID as operator number and the connection's real address
                                // as the public address.
                                treq2.SessionId = rsp1.SessionId;
                                treq2.OperatorNo = User.AccountID;
                                treq2.AppId = AppId;
                                treq2.FutuSysType = rsp2.FutuSysType;
                                treq2.AppPublicAddr = this.T2Comm.RealAddress;
                                // The system type from step two decides how system information is
                                // gathered. '0' uses the HsFutuSysInfo call with its integrity
                                // string, '1' the CtpFutuSysInfo text, '2' the KsFutuSysInfo text,
                                // and any other value sends all three.
                                if (rsp2.FutuSysType == '0')
                                {
                                    StringBuilder AppSysInfo = new StringBuilder(512);
                                    StringBuilder AppSysInfoIntegrity = new StringBuilder(320);
                                    int AppSysInfoLen = 0;
                                    int AppSysInfoIntegrityLen = 0;
                                    //获取恒生系统信息
                                    var tRet = Prironor.Api.TradeApi.Extend.HsFutuSysInfo.hundsun_getsysteminfo(AppSysInfo, ref AppSysInfoLen, AppSysInfoIntegrity, ref AppSysInfoIntegrityLen);
                                    // AppAbnormalType is the first character of the return code's
                                    // text. Example: 0 gives '0', 12 gives '1', -1 gives '-'.
                                    treq2.AppAbnormalType = tRet.ToString().FirstOrDefault();
                                    // The buffers hold 512 and 320 characters, and each is cut to
                                    // the length the call reported.
                                    treq2.AppSysInfo = AppSysInfo.ToString().Substring(0, AppSysInfoLen);
                                    treq2.AppSysInfoIntegrity = AppSysInfoIntegrity.ToString().Substring(0, AppSysInfoIntegrityLen);
                                }
                                else if (rsp2.FutuSysType == '1')
                                {
                                    treq2.AppSysInfo = CtpFutuSysInfo.GetCtpSysInfo();
                                }
                                else if (rsp2.FutuSysType == '2')
                                {
                                    treq2.AppSysInfo = KsFutuSysInfo.GetKsSysInfo();
                                }
                                else
                                {
                                    StringBuilder AppSysInfo = new StringBuilder(512);
                                    StringBuilder AppSysInfoIntegrity = new StringBuilder(320);
                                    int AppSysInfoLen = 0;
                                    int AppSysInfoIntegrityLen = 0;
                                    //获取恒生系统信息
                                    var tRet = Prironor.Api.TradeApi.Extend.HsFutuSysInfo.hundsun_getsysteminfo(AppSysInfo, ref AppSysInfoLen, AppSysInfoIntegrity, ref AppSysInfoIntegrityLen);
                                    treq2.AppAbnormalType = tRet.ToString().FirstOrDefault();
                                    treq2.AppSysInfo = AppSysInfo.ToString().Substring(0, AppSysInfoLen);
                                    treq2.AppSysInfoIntegrity = AppSysInfoIntegrity.ToString().Substring(0, AppSysInfoIntegrityLen);
                                    treq2.CtpAppSysInfo = CtpFutuSysInfo.GetCtpSysInfo();
                                    treq2.KsAppSysInfo = KsFutuSysInfo.GetKsSysInfo();
                                }
                                new global::Prironor.Api.Ufx.Impl.RequestHelper<Req331482, Rsp331482>(treq2,
                                    (obj3, isEnd3) =>
                                    {
                                        var rsp3 = obj3 as Rsp331482;                        
                                        rsp.ErrorNo = rsp3.ErrorNo;
                                        rsp.ErrorInfo = rsp3.ErrorInfo;
                                        // The final answer carries step three's error fields but
                                        // the end flag from step one.
                                        callback?.Invoke(rsp, isEnd1);
                                    }).Execute(this.T2Comm);
                            }
                            else
                            {
                                // Step two failed: its error is reported and step three is not
                                // sent.
                                rsp.ErrorNo = rsp2.ErrorNo;
                                rsp.ErrorInfo = rsp2.ErrorInfo;
                                callback?.Invoke(rsp, isEnd1);
                            }
                        }).Execute(this.T2Comm);
                    }
                    else
                    {
                        // Step one failed: its error is reported and neither later step is sent.
                        rsp.ErrorNo = rsp1.ErrorNo;
                        rsp.ErrorInfo = rsp1.ErrorInfo;                
                        callback?.Invoke(rsp, isEnd1);
                    }
                }).Execute(this.T2Comm);
            });

            // Same early Set as in ReqLogin, which lets the worker pass its wait when the link is
            // already up at call time.
            if (this.T2Comm != null && this.T2Comm.IsConnected())
            {
                WaitEvent.Set();
            }
            return 0;

        }       
        #endregion
    }
}
