/*
 * Serves as the one facade through which the client reaches accounts, order entry, funds,
 * positions, quotes, history queries, cloud commands and certificate operations. Many request
 * methods choose the connection the same way: if UserLoginMgr reports a logged-in operator user,
 * the request goes through that operator's ClientTradeApi; otherwise it goes through the account
 * passed in. Replies come back through callbacks that raise one of the public events. Pushed data
 * from other services enters through the internal Set, Push and Notice methods, which mostly just
 * raise the matching event. Order entry runs under one lock, in this order: order reference,
 * automatic open/close resolution, freeze precalculation, submission. Quote subscriptions are
 * reference-counted per snapshot in a concurrent dictionary, so the feed subscription is sent for
 * the first subscriber and cancelled after the last one leaves.
 */
using Prironor.Api.CmdApi.Api;
using Prironor.Api.CmdApi.Mgr;
using Prironor.Api.HQAPI.Services;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Calc.Services;
using Prironor.Business.Core.Pub;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.KLines;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.UserComb;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// Client对外提供的服务接口，账号管理和业务数据管理
    /// 由账号管理管理着Users(UserBase)是所有业务数据的源头，可以获取帐号的交易状态,可以对用户的操作
    /// 比如账号登录，同步查询，账号进度等
    /// </summary>
    public class ClientService
    {
        /// <summary>
        ///  当前登录用户
        /// </summary>
        public UserBase _CurUserBase;
        /// <summary>
        ///  报价佣金费率返回
        /// </summary>
        public Action<RspFutuAccountFares> QuoteCommissionReceived;

        // 当前登录用户组
        private List<GroupUser> _groups;

        /// <summary>
        /// 用户交易日期不一致，首次只告警弹窗一次
        /// </summary>
        private bool _tradeDataWranned;

        /// <summary>
        ///  交易员
        /// </summary>
        private TraderInfo _TraderInfo;

        /// <summary>
        /// 云指令API
        /// </summary>
        public ClientCmdApi clientCmdApi;

        /// <summary>
        /// The single shared instance is created when the type is initialised. Every caller of
        /// GetInstance therefore shares this object's subscription tables, current user and trader,
        /// and the private constructor prevents any other instance.
        /// </summary>
        private static ClientService _ClientService = new ClientService();

        public static ClientService GetInstance()
        {
            return _ClientService;
        }

        /// <summary>
        /// Serialises order entry: Entrust, EntrustSplit, EntrustClose and EntrustAction all lock
        /// on it. C# locks are re-entrant for the owning thread, so EntrustSplit and EntrustClose
        /// can call EntrustAction while already holding it.
        /// </summary>
        private object _lockAuto = new object();

        private Stopwatch sw = new Stopwatch();

        /// <summary>
        /// Reference-counted quote subscriptions keyed by the snapshot object. The feed
        /// subscription is requested when a key is first added and cancelled when its last
        /// subscriber is removed. List order is delivery order: First-priority subscribers are
        /// inserted at the front, others appended.
        /// </summary>
        private ConcurrentDictionary<RspQryHQSnapshot, List<QuoteSubscriber>> codeSubDic = new ConcurrentDictionary<RspQryHQSnapshot, List<QuoteSubscriber>>();

        /// <summary>
        /// Fast-quote subscribers keyed by contract code alone, with no exchange.
        /// SetFastRspQryHQSnapshot feeds them depth data rather than snapshots.
        /// </summary>
        private ConcurrentDictionary<string, List<QuoteSubscriber>> fastSubDic = new ConcurrentDictionary<string, List<QuoteSubscriber>>();

        private object _subLock = new object();

        /// <summary>
        /// Guards the test-and-set of _tradeDataWranned in ntfInitDateChanged, so the trade-date
        /// popup is raised at most once even when several login replies arrive together.
        /// </summary>
        private object initDateChangedLocker = new object();

        /// <summary>
        /// 当前登录及运营机构员工号
        /// </summary>
        public string CurOperatorNo
        {
            get
            {
                return UserLoginMgr.GetInstance().MainOperatorNo;
            }
        }

        public IUserMgrBase CurUserMgrBase
        {
            get
            {
                return UserLoginMgr.GetInstance();
            }
        }

        /// <summary>
        /// 当前登录用户
        /// </summary>
        public UserBase CurUserBase
        {
            get
            {
                return _CurUserBase;
            }
        }

        /// <summary>
        /// 当前操作的用户发生变化
        /// </summary>
        public event Action<UserBase> UserChangeNotify;

        /// <summary>
        /// 登录用户分组发生变化，调用者需要重新获取分组
        /// </summary>
        public event Action GroupChangeNotify;

        /// <summary>
        /// Removing the handler before adding it keeps at most one registration of
        /// OnQuoteSubscribeRecovered, so each recovered quote link triggers one re-query pass.
        /// </summary>
        private ClientService()
        {
            HQServiceMgr.GetInstance().QuoteBreakRecovered -= OnQuoteSubscribeRecovered;
            HQServiceMgr.GetInstance().QuoteBreakRecovered += OnQuoteSubscribeRecovered;
        }

        /// <summary>
        /// 查询交易链接状态
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public ApiStatus GetApiConnectStatus(UserBase user)
        {
            // The trade API is looked up by user twice. A user with no API counts as DisConnect
            // instead of causing an exception.
            if (ClientTradeApiMgr.GetIntance().TradeApi(user) != null)
            {
                return ClientTradeApiMgr.GetIntance().TradeApi(user).GetConnectStatus();
            }
            return ApiStatus.DisConnect;
        }

        /// <summary>
        /// 查询行情链接状态
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public bool GetHQApiStatus(UserBase user)
        {
            // Only checks that a quote API exists for the user's business type; that API is not
            // asked whether it is connected. A null user throws here because BusiType is read from
            // it.
            if (HQServiceMgr.GetInstance().GetQuoteApiNullrable(user.BusiType) != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Setting the same user again changes nothing and raises no notification. With a trader
        /// logged in, the early return also requires that the user already carries that trader's
        /// ID, so after a trader change the same object is re-stamped and listeners are notified
        /// again.
        /// </summary>
        public void SetCurUserBase(UserBase user)
        {
            if (this.TraderInfo != null)
            {
                if ((this._CurUserBase == user) && (user.TraderID == this.TraderInfo?.TraderID))
                {
                    return;
                }
            }
            else
            if (this._CurUserBase == user)
            {
                return;
            }
            // Stamps the current trader ID onto the user before it becomes current; this is null
            // when no trader is set. Requests later built from CurUserBase carry it.
            user.TraderID = this.TraderInfo?.TraderID;
            this._CurUserBase = user;
            if (UserChangeNotify != null)
            {
                UserChangeNotify(user);
            }
        }

        /// <summary>
        /// 获取所有账户分组
        /// </summary>
        public List<GroupUser> GetAllGroupUsers()
        {
            // Reloads the groups from storage for the main account on every call and replaces the
            // cached list. The stored entries hold only account IDs until they are resolved below.
            _groups = GroupConfig.Load(CurUserMgrBase.MainAccountID);
            // filter the invalid users first before fetching the UserBase.
            var userBasesToBeRemove = new List<GroupUserBase>();
            foreach (GroupUser group in _groups)
            {
                foreach (var userBase in group.Users)
                {
                    // Each stored account ID is resolved against the system user list. Unknown
                    // accounts are collected rather than removed on the spot, because changing
                    // group.Users inside its own foreach would throw.
                    var user = GetUserBaseByStrAcount(userBase.AccountID);
                    if (user != null)
                    {
                        userBase.User = user;
                    }
                    else
                    {
                        userBasesToBeRemove.Add(userBase);
                    }
                }

                foreach (var us in userBasesToBeRemove)
                {
                    group.Users.Remove(us);
                }
                // AllUserBase holds the full user list and RestUserBase the users not yet in this
                // group. With users A, B and C and a group holding B, RestUserBase becomes A and
                // C. GetAllUsers is called separately for each collection.
                group.AllUserBase = new ObservableCollection<UserBase>(GetAllUsers());
                group.RestUserBase = new ObservableCollection<UserBase>(GetAllUsers().Where(u => !group.Users.Select(user => user.User).ToList().Contains(u)));
            }
            return _groups;
        }

        /// <summary>
        /// 保存用户分组
        /// </summary>
        public void SaveGroup(List<GroupUser> bindGroupUsers)
        {
            // Persists first and raises GroupChangeNotify only afterwards, so handlers that call
            // GetAllGroupUsers read back the saved groups.
            GroupConfig.Save(CurUserMgrBase.MainAccountID, bindGroupUsers);
            if (GroupChangeNotify != null)
            {
                GroupChangeNotify();
            }
        }

        #region 核心帐号管理 授信帐户，交易帐户，报价帐户的管理
        /// <summary>
        /// 用户状态变化推送
        /// </summary>
        public event Action<UserBase, UserStatus> UserStatusChangedNotify;

        /// <summary>
        /// Runs on a user status change. A non-null user with status Logined first settles the
        /// terminal trade date in PBoxContext, then listeners are raised.
        /// </summary>
        internal void PushUserStatusChangedNotify(UserBase user, UserStatus status)
        {
            //初始化交易日
            if ((user != null) && (status== UserStatus.Logined))
            {
                // While no trade date is set, the first logged-in user fixes it from its InitDate.
                // If that user's InitDate is 0, a warning is logged and today's local date is used
                // as a yyyyMMdd integer instead.
                if (PBoxContext.TradeDate == 0)
                {
                    if (user.InitDate != 0)
                    {
                        PBoxContext.TradeDate = user.InitDate;
                    }
                    else
                    {
                        NLogger.LogBusiWarn(ResourceUtility.LoadString("strInitDateWarning"), "SetRspLogin");
                        PBoxContext.TradeDate = Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd"));
                    }
                }
                else
                {
                    //检查前置交易日和终端交易日是否相同
                    if ((PBoxContext.TradeDate != user.InitDate) && (user.InitDate != 0))
                    {
                        // Once a trade date exists, a later user whose nonzero InitDate differs
                        // from it raises the one-time popup. An InitDate of 0 is skipped rather
                        // than treated as a mismatch.
                        ntfInitDateChanged();
                    }
                }
            }

            // Listeners run after the trade date is settled, so they can already read
            // PBoxContext.TradeDate.
            UserStatusChangedNotify?.Invoke(user, status);
        }

        /// <summary>
        /// 登录账户发送登录状态
        /// </summary>
        /// <param name="req"></param>
        public void Login(ReqLoginField req)
        {
            UserLoginMgr.GetInstance().Login(req);
        }

        /// <summary>
        /// 登录账户发送登录状态
        /// </summary>
        /// <param name="req"></param>
        public void Login(List<ReqLoginField> reqs)
        {
            UserLoginMgr.GetInstance().Login(reqs);
        }

        /// <summary>
        /// 连接并修改密码
        /// </summary>
        /// <param name="req"></param>
        /// <param name="DefaultSystem"></param>
        /// <returns></returns>
        public UserBase ConnectAndChangePwd(ReqClientPwdMod req, ServerConfig DefaultSystem)
        {
            // Util.Encrypt's result replaces the password only when it is non-empty; otherwise the
            // request keeps the password as given.
            var pwdstring = Util.Encrypt(req.Password);
            if (!string.IsNullOrEmpty(pwdstring))
            {
                req.Password = pwdstring;
            }

            // A temporary user built only from the request and the chosen server config. The fund
            // account serves as operator number, account ID and server map key, and the status
            // starts as NoLogin.
            UserBase tuser = null;
            tuser = new UserBase();
            tuser.OperatorNo = req.FundAccount;
            tuser.AccountID = req.FundAccount;
            tuser.OpEntrustWay = ServerConfigEx.GetEntrustType(DefaultSystem);
            tuser.Password = req.Password;
            tuser.PasswordType = req.PasswordType;
            tuser.ServerMapKey = req.FundAccount;
            tuser.ServerKey = DefaultSystem.ServerKey;
            tuser.Stauts = UserStatus.NoLogin;
            tuser.BrokerID = DefaultSystem.BrokerID;
            tuser.ServiceConfigIP = DefaultSystem.IP;
            tuser.SysType = DefaultSystem.SysType;
            tuser.CalcMode = DefaultSystem.CalcMode;
            tuser.SysAction = DefaultSystem.SysAction;
            tuser.IsTradeCalc = DefaultSystem.TradeCalc;
            tuser.SessionID = req.SessionID;
            tuser.BusiType = ExTool.SystemType2BusiType(DefaultSystem.SysType);

            // The manager must create this user's trade API before TradeApi can return it.
            // api.Init then starts the connection with an empty string.
            ClientTradeApiMgr.GetIntance().Init(tuser, DefaultSystem);
            ClientTradeApi api = ClientTradeApiMgr.GetIntance().TradeApi(tuser);
            api.Init("");
            // The connection is awaited on a background task so the caller gets the user back at
            // once. WaitEvent is called with 500 and, if the API still reports DisConnect, again
            // with 5000. If it is still disconnected, the failure goes out on
            // RspClientPwdModNotify with ErrorNo -1 and the API's status message, or a default
            // text when there is none.
            Task.Factory.StartNew(() =>
            {
                tuser.WaitEvent(500);
                if (api.GetConnectStatus() == ApiStatus.DisConnect)
                {
                    tuser.WaitEvent(5000);
                }

                if (api.GetConnectStatus() == ApiStatus.DisConnect)
                {
                    var apiStatus = api.GetStatus();
                    RspClientPwdModNotify?.Invoke(new RspClientPwdMod()
                    {
                        ErrorNo = -1,
                        ErrorInfo = apiStatus?.Message ?? "连接失败...",
                    });
                    return;
                }

                // Once connected, the change goes through ReqClientPwdMod, which authenticates and
                // logs in first when no operator is logged in.
                GetInstance().ReqClientPwdMod(req, tuser);
            });
            // Returned before the connection result is known; the outcome reaches callers only
            // through RspClientPwdModNotify. The same user is what ReleaseApi later takes to drop
            // the connection.
            return tuser;
        }

        /// <summary>
        /// ApiAPI注销账户
        /// </summary>
        /// <param name="tuser"></param>
        public void LoginOut(UserBase tuser)
        {
            // Does nothing when the user has no trade API.
            ClientTradeApiMgr.GetIntance().TradeApi(tuser)?.ReqLogout();
        }

        /// <summary>
        /// 外部初始化GM
        /// </summary>
        /// <param name="req"></param>
        /// <param name="DefaultSystem"></param>
        /// <returns></returns>
        public UserBase InitGm(ReqGmCertQry req, ServerConfig DefaultSystem)
        {
            // Same password handling and temporary-user setup as ConnectAndChangePwd, except that
            // no session ID is copied.
            var pwdstring = Util.Encrypt(req.Password);
            if (!string.IsNullOrEmpty(pwdstring))
            {
                req.Password = pwdstring;
            }

            UserBase tuser = null;
            tuser = new UserBase();
            tuser.OperatorNo = req.FundAccount;
            tuser.AccountID = req.FundAccount;
            tuser.OpEntrustWay = ServerConfigEx.GetEntrustType(DefaultSystem);
            tuser.Password = req.Password;
            tuser.PasswordType = req.PasswordType;
            tuser.ServerMapKey = req.FundAccount;
            tuser.ServerKey = DefaultSystem.ServerKey;
            tuser.Stauts = UserStatus.NoLogin;
            tuser.BrokerID = DefaultSystem.BrokerID;
            tuser.ServiceConfigIP = DefaultSystem.IP;
            tuser.SysType = DefaultSystem.SysType;
            tuser.CalcMode = DefaultSystem.CalcMode;
            tuser.SysAction = DefaultSystem.SysAction;
            tuser.IsTradeCalc = DefaultSystem.TradeCalc;
            tuser.BusiType = ExTool.SystemType2BusiType(DefaultSystem.SysType);

            // Unlike ConnectAndChangePwd, api.Init receives the PIN code and true, and no
            // connection wait or follow-up request happens here. The caller gets the user straight
            // away for the certificate calls further down.
            ClientTradeApiMgr.GetIntance().Init(tuser, DefaultSystem);
            ClientTradeApi api = ClientTradeApiMgr.GetIntance().TradeApi(tuser);
            api.Init(req.PinCode, true);

            return tuser;
        }
        /// <summary>
        /// 成功之后调用
        /// </summary>
        /// <param name="tuser"></param>
        public void ReleaseApi(UserBase tuser)
        {
            // A null user is ignored, so a caller can pass the result of a setup it is unsure
            // about.
            if (tuser != null)
            {
                ClientTradeApiMgr.GetIntance().ReleaseApi(tuser);
            }
        }

        /// <summary>
        ///  登录查询回报
        /// </summary>

        public event Action<UserBase, TaskPoolNotice, UserStatus> RspLoginNotify;
        internal void SetRspLogin(UserBase user, TaskPoolNotice notice, UserStatus status)
        {
            RspLoginNotify?.Invoke(user, notice, status);
        }

        /// <summary>
        /// 注销登录账户，清除登录数据
        /// </summary>
        public void RemoveLoginInfo()
        {
            // Clears the login manager's data first, then the per-user funds data that
            // FundsService keeps.
            UserLoginMgr.GetInstance().ClearData();
            FundsService.GetInstance().RemoveUserDataInfoByBase();
        }

        /// <summary>
        /// 查询权限口令卡
        /// </summary>
        public int ReqQryDictaterInfo(ReqDictaterInfo req, UserBase user, Action<RspDictaterInfo> callBack)
        {
            // Returns -1 for a null user or when the chosen user has no trade API; otherwise it
            // returns the API's own code.
            if (user == null) { return -1; }
            UserBase actUser;
            // The logged-in operator carries the query when there is one; the passed user is only
            // the fallback.
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                actUser = userOpr;
            }
            else
            {
                actUser = user;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(actUser)?.ReqQryDictaterInfo(req, (rsp) =>
            {
                callBack?.Invoke(rsp);
            }) ?? -1;
        }

        /// <summary>
        /// Passes the RspDictaterInfoNotify delegate as it is at call time. Handlers added
        /// afterwards do not see this reply, and when no handler exists the reply is dropped.
        /// </summary>
        public int ReqQryDictaterInfo(ReqDictaterInfo req, UserBase user)
        {
            return ReqQryDictaterInfo(req, user, RspDictaterInfoNotify);
        }
        /// <summary>
        /// 查询权限口令卡
        /// </summary>
        public event Action<RspDictaterInfo> RspDictaterInfoNotify;
        #endregion

        #region  资金划转

        /// <summary>
        /// Sent on the passed user's own API, with no operator substitution. Every reply chunk is
        /// raised through SetRspHisTransfer whatever isEnd says, and the result is -1 when the user
        /// has no API.
        /// </summary>
        public int ReqHisTransfer(ReqHisTransferQry req,
            UserBase user)
        {
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.QryHisTransfer(req, (rsp, isEnd) =>
            {
                SetRspHisTransfer(rsp);
            }) ?? -1;
        }

        /// <summary>
        /// 历史出入金查询
        /// </summary>
        public event Action<RspHisTransfer> RspHisTransferNotify;

        internal void SetRspHisTransfer(RspHisTransfer rsp)
        {
            RspHisTransferNotify?.Invoke(rsp);
        }

        #endregion

        #region 历史查询
        /// <summary>
        /// 查询历史委托
        /// </summary>
        /// <param name="req"></param>
        public int ReqHisOrder(ReqHisOrderField req, UserBase user)
        {
            // The request fields are taken from the account before user is swapped for the
            // operator. The query therefore names the fund account while travelling on the
            // operator's connection. user must be non-null because its fields are read first.
            req.TraderId = this.TraderInfo?.TraderID;
            req.AccessPlatType = user.AccessPlatType;
            req.FundAccount = user.AccountID;
            req.BrokerId = user.BrokerID;
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.QryHisOrder(req, (rsp, isEnd) =>
            {
                SetRspHisOrder(rsp);
            }) ?? -1;
        }

        /// <summary>
        /// 历史委托推送
        /// </summary>
        public event Action<RspHisOrder> RspHisOrderNotify;

        internal void SetRspHisOrder(RspHisOrder rsp)
        {
            RspHisOrderNotify?.Invoke(rsp);
        }

        /// <summary>
        /// 查询历史成交
        /// </summary>
        /// <param name="req"></param>
        public int ReqHisTrade(ReqHisTradeField req, UserBase user)
        {
            // Same field filling and operator routing as ReqHisOrder, but a null user returns -1
            // up front.
            if (user == null) { return -1; }
            req.TraderId = this.TraderInfo?.TraderID;
            req.AccessPlatType = user.AccessPlatType;
            req.FundAccount = user.AccountID;

            req.BrokerId = user.BrokerID;
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.QryHisTrade(req, (rsp, isEnd) =>
            {
                SetRspHisTrade(rsp);
            }) ?? -1;
        }

        /// <summary>
        /// 历史成交推送
        /// </summary>
        public event Action<RspHisTrade> RspHisTradeNotify;

        internal void SetRspHisTrade(RspHisTrade rsp)
        {
            RspHisTradeNotify?.Invoke(rsp);
        }

        /// <summary>
        /// 查询期货流水
        /// </summary>
        /// <param name="req"></param>
        public int ReqFutuHisjourQry(ReqHisjourQry req, UserBase user)
        {
            // Only FundAccount is copied from the account, so user must be non-null. The operator
            // carries the query when logged in, and each reply chunk is raised on
            // QryFutuHisjourNotify.
            req.FundAccount = user.AccountID;
            UserBase actUser;
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                actUser = userOpr;
            }
            else
            {
                actUser = user;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(actUser)?.ReqHisjourQry(req, (rsp, isEnd) =>
            {
                QryFutuHisjourNotify?.Invoke(rsp);
            }) ?? -1;
        }
        /// <summary>
        /// 历史流水推送
        /// </summary>
        public event Action<RspFutuHisjourQry> QryFutuHisjourNotify;
        #endregion

        #region 月结单
        /// <summary>
        /// 月结单查询
        /// </summary>
        /// <param name="req"></param>
        public void ReqBillInfoQry(ReqBillInfoQry req, UserBase user)
        {
            BillQryMgr.GetInstace().ReqBillInfoQry(req, user);
        }

        /// <summary>
        /// 月结单异常通知
        /// </summary>
        public event Action<string> RspStrBillInfoNotify;

        public void SetRspStrBillInfoNotify(string info)
        {
            RspStrBillInfoNotify?.Invoke(info);
        }
        /// <summary>
        /// 月结单确认
        /// </summary>
        /// <param name="req"></param>
        public void ReqBillInfoConfirm(ReqBillInfoConfirm req, UserBase user)
        {
            // Always sent on the account's own API. The callback raises the reply together with
            // that account so listeners know whose statement was confirmed.
            if (user == null) { return; }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqBillInfoConfirm(req, (obj, isEnd) =>
            {
                RspBillInfoConfirmNotify?.Invoke(obj, user);
            });
        }
        /// <summary>
        /// 月结单确认推送
        /// </summary>
        public event Action<RspBillInfoConfirm, UserBase> RspBillInfoConfirmNotify;

        /// <summary>
        /// 获取月结单数据
        /// </summary>
        /// <returns></returns>
        public List<RspBillInfoQry> GetBillInfos()
        {
            return BillQryMgr.GetInstace().GetBillInfos();
        }
        #endregion

        #region 用户账户信息管理

        /// <summary>
        /// The logged-in operator user, or null. Many methods here route their requests through it
        /// whenever it is non-null.
        /// </summary>
        public UserBase GetOprUsers()
        {
            return UserLoginMgr.GetInstance().GetUserOperator();
        }

        public UserBase GetCmdUsers()
        {
            return UserLoginMgr.GetInstance().GetUserCmd();
        }

        /// <summary>
        /// True when no operator is logged in or when the number equals the operator's. A null
        /// operator number is compared as an empty string.
        /// </summary>
        public bool IsSameOprNo(string OperatorNo)
        {
            UserBase userOpr = GetInstance().GetOprUsers();
            if (userOpr == null)
            {
                return true;
            }
            var userOprNo = userOpr?.OperatorNo ?? "";
            if (OperatorNo == userOprNo)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// 获取已经登录成功的账户信息
        /// </summary>
        /// <returns></returns>
        public List<UserBase> GetAllLoginUser()
        {
            return UserLoginMgr.GetInstance().GetAllLoginUser();
        }

        /// <summary>
        /// 上层应该包含所有的账户分链接（TradeApi）
        /// 账户 列表要全面包含期货账户，权益账户，内部账户，现货账户
        /// 还有可能包含报价账户，登录状态要包含报价有无登录的信息
        /// </summary>
        /// <returns></returns>
        public List<UserBase> GetAllUsers()
        {
            // In OTC mode, a trader with a non-blank ID sees only that trader's fund accounts;
            // without one, all fund accounts are returned. Any other mode returns the login
            // manager's user bases.
            if (UserLoginMgr.GetInstance().BusiType == BusiType.OTC)
            {
                // 期权OTC模式
                //期权识别ID交易员
                if ((TraderInfo != null) && !string.IsNullOrWhiteSpace(TraderInfo.TraderID))
                {
                    return UserLoginMgr.GetInstance().GetFundAccountsByTraderID(TraderInfo.TraderID);
                }
                return UserLoginMgr.GetInstance().AllFundAccount;
            }
            return UserLoginMgr.GetInstance().GetUserBases();
        }
        /// <summary>
        /// 获取所有的用户（不区分期权OTC和期货资金账户查询）
        /// 主要用于获取资金账户和历史账户
        /// 页面赋值按照按钮添加用户
        /// </summary>
        /// <returns></returns>
        public List<UserBase> GetSysAllUsers()
        {
            // Same choice as GetAllUsers without the trader filter, so history and fund screens
            // can list every account.
            if (UserLoginMgr.GetInstance().BusiType == BusiType.OTC)
            {
                return UserLoginMgr.GetInstance().AllFundAccount;
            }

            return UserLoginMgr.GetInstance().GetUserBases();
        }

        /// <summary>
        /// 通过系统类型获取已经登录成功的用户信息
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public List<UserBase> GetUserBasesByBusiType(BusiType type)
        {
            return UserLoginMgr.GetInstance().GetUserBase(type, null);
        }

        /// <summary>
        ///  目前还在使用
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public UserBase GetUserBaseByBusiType(BusiType type, string user = "")
        {
            // The current user wins when its business type matches and it is either the account
            // asked for or no account was asked for.
            if ((!string.IsNullOrWhiteSpace(user)) && (CurUserBase != null) && (user == CurUserBase.AccountID)
                && (CurUserBase.BusiType == type))
            {
                return CurUserBase;
            }
            if (string.IsNullOrWhiteSpace(user) && (CurUserBase != null) && (CurUserBase.BusiType == type))
            {
                return CurUserBase;
            }
            // Fallback: the first logged-in user of that type matching the account (the account
            // may be empty), or null when none matches.
            return UserLoginMgr.GetInstance().GetUserBase(type, user).FirstOrDefault();
        }

        /// <summary>
        /// Only fundAccount takes part in the match. It is compared with UserBaseEx.GetUserKey of
        /// each user from GetSysAllUsers, and the result is null when nothing matches.
        /// </summary>
        public UserBase GetUserBaseByStrAcount(string fundAccount, string brokerID = "", char accessPlatType = '\0')
        {
            //主要用于硬编码
            var uk = string.Format("{0}", fundAccount);
            return GetSysAllUsers().FirstOrDefault(p => UserBaseEx.GetUserKey(p) == uk);
        }

        /// <summary>
        ///  获取登录账号信息一个，无过滤条件，不能在登录前这样调用
        /// </summary>
        /// <returns></returns>
        public UserBase GetUserBase()
        {
            // The first of the login manager's user bases, or null when there are none yet.
            return UserLoginMgr.GetInstance().GetUserBases().FirstOrDefault();
        }
        #endregion

        #region 当日委托

        public void QryOrder(ReqQryField req, UserBase user)
        {
            TradeOrderMgr.GetInstance().ReqQryOrder(req, user);
        }
        /// <summary>
        /// 查询委托单
        /// </summary>
        /// <param name="req"></param>
        public void QryOrder(ReqQryField req)
        {
            // With an operator, one query goes through it. Otherwise one query is sent per user
            // from GetAllUsers. The account IDs used are joined with commas only for the debug
            // log.
            string user = string.Empty;
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                TradeOrderMgr.GetInstance().ReqQryOrder(req, userOpr);
                if (string.IsNullOrWhiteSpace(user))
                {
                    user = userOpr.AccountID;
                }
                else
                {
                    user = user + "," + userOpr.AccountID;
                }
            }
            else
            {
                // 再遍历查询
                foreach (var ub in GetAllUsers())
                {
                    TradeOrderMgr.GetInstance().ReqQryOrder(req, ub);
                    if (string.IsNullOrWhiteSpace(user))
                    {
                        user = ub.AccountID;
                    }
                    else
                    {
                        user = user + "," + ub.AccountID;
                    }
                }
            }
            Prironor.Log.NLogger.LogSysDebug("QryOrder查询:" + user, "");
        }

        /// <summary>
        /// 委托返回
        /// </summary>
        public event Action<RspQryOrder> OrderNotify;

        internal void SetRspQryOder(RspQryOrder order)
        {
            OrderNotify?.Invoke(order);
        }

        public event Action<RspQryOrder> CmdOrderNotify;

        /// <summary>
        /// Orders without a command ID are dropped, so CmdOrderNotify only ever sees orders tied to
        /// a cloud command.
        /// </summary>
        internal void SetRspQryCmdOrder(RspQryOrder order)
        {
            if (order.CmdId == null)
            {
                return;
            }
            CmdOrderNotify?.Invoke(order);          
        }
        /// <summary>
        /// 获取所有账户的委托单
        /// </summary>
        /// <returns></returns>
        public List<RspQryOrder> GetAllOrders(string traderID = "")
        {
            // A blank or whitespace trader ID returns all cached orders; any other value returns
            // only that trader's orders.
            if (string.IsNullOrWhiteSpace(traderID))
            {
                return TradeOrderMgr.GetInstance().GetOrderArray;
            }
            else
            {
                return TradeOrderMgr.GetInstance().GetOrderArrayByTraderID(traderID);
            }
        }

        /// <summary>
        /// 获取账户的委托单
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public List<RspQryOrder> GetOrderByUserBase(UserBase info, string traderID = "")
        {
            if (string.IsNullOrWhiteSpace(traderID))
            {
                return TradeOrderMgr.GetInstance().GetOrderArrayByUserInfo(info);
            }
            else
            {
                return TradeOrderMgr.GetInstance().GetOrderArrayByTraderIDFundAccout(traderID, info);
            }

        }

        /// <summary>
        /// 通过用户和委托号查询
        /// </summary>
        /// <param name="info"></param>
        /// <param name="entrustno"></param>
        /// <returns></returns>
        public RspQryOrder GetOrderByUserBaseAndNo(UserBase info, string entrustno)
        {
            // entrustno must parse as an int. int.Parse throws on anything else, including null or
            // an empty string.
            return TradeOrderMgr.GetInstance().GetOrderByUserInfoAndNO(info, int.Parse(entrustno));
        }
        #endregion

        #region 当日成交


        public void QryBusiness(ReqQryField req)
        {
            // Same fan-out as QryOrder: one query through the operator when logged in, otherwise
            // one per user. The joined account IDs only feed the debug log.
            string result = string.Empty;
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                TradeOrderMgr.GetInstance().ReqQryBusiness(req, userOpr);
                if (string.IsNullOrWhiteSpace(result))
                {
                    result = userOpr.AccountID;
                }
                else
                {
                    result = result + "," + userOpr.AccountID;
                }
            }
            else
            {
                // 再遍历查询
                foreach (var ub in GetAllUsers())
                {
                    TradeOrderMgr.GetInstance().ReqQryBusiness(req, ub);
                    if (string.IsNullOrWhiteSpace(result))
                    {
                        result = ub.AccountID;
                    }
                    else
                    {
                        result = result + "," + ub.AccountID;
                    }
                }
            }
            Prironor.Log.NLogger.LogSysDebug("QryBusiness查询:" + result, "");
        }

        public void QryBusiness(ReqQryField req, UserBase user)
        {
            TradeOrderMgr.GetInstance().ReqQryBusiness(req, user);
        }

        /// <summary>
        /// 所有账户的成交推送
        /// </summary>
        public event Action<RspQryBusiness> TradeNotify;

        internal void SetRspQryTrade(RspQryBusiness order)
        {
            TradeNotify?.Invoke(order);
        }

        /// <summary>
        /// 返回所有账户的成交回报数据
        /// </summary>
        /// <returns></returns>
        public List<RspQryBusiness> GetAllTrades(string traderID = "")
        {
            if (string.IsNullOrWhiteSpace(traderID))
            {
                return TradeOrderMgr.GetInstance().GetTradeArray;
            }
            else
            {
                return TradeOrderMgr.GetInstance().GetTradeArrayByTraderID(traderID);
            }
        }

        /// <summary>
        /// 返回单个账户的成交回报
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public List<RspQryBusiness> GetBusByUserBase(UserBase info, string tradeID = "")
        {
            if (string.IsNullOrWhiteSpace(tradeID))
            {
                return TradeOrderMgr.GetInstance().GetTradeArrayByUserInfo(info);
            }
            else
            {
                return TradeOrderMgr.GetInstance().GetTradeArrayByTraderIDFundAccunt(tradeID, info);
            }
        }
        #endregion

        #region 持仓

        /// <summary>
        /// 查询持仓统计
        /// </summary>
        /// <param name="req"></param>
        public void QryHold(ReqQryField req)
        {
            // Same fan-out for position statistics: the operator alone when logged in, otherwise
            // every user from GetAllUsers.
            string user = string.Empty;
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                HoldsMgr.GetInstance().ReqQryHold(req, userOpr);
                if (string.IsNullOrWhiteSpace(user))
                {
                    user = userOpr.AccountID;
                }
                else
                {
                    user = user + "," + userOpr.AccountID;
                }
            }
            else
            {
                foreach (var ub in GetAllUsers())
                {
                    HoldsMgr.GetInstance().ReqQryHold(req, ub);
                    if (string.IsNullOrWhiteSpace(user))
                    {
                        user = ub.AccountID;
                    }
                    else
                    {
                        user = user + "," + ub.AccountID;
                    }
                }
            }
            Prironor.Log.NLogger.LogSysDebug("QryHold查询:" + user, "");
        }

        /// <summary>
        /// Returns the holds manager's result code for this one account, unlike the fan-out
        /// overload, which returns nothing.
        /// </summary>
        public int QryHold(ReqQryField req, UserBase user)
        {
            return HoldsMgr.GetInstance().ReqQryHold(req, user);
        }

        public int QryHold(ReqQryField req, UserBase user, Action<RspQryHold, bool> cbAction)
        {
            return HoldsMgr.GetInstance().ReqQryHold(req, user, cbAction);
        }
        /// <summary>
        /// 持仓统计推送
        /// </summary>
        public event Action<RspQryHold> RspQryHoldNotify;

        /// <summary>
        /// Listeners receive the hold first. Then its code and exchange are passed to
        /// SelfHQMgr.AddCodeFromHold with false, so held contracts are added to the self-selected
        /// quote data.
        /// </summary>
        internal void SetRspQryHold(RspQryHold hold)
        {
            RspQryHoldNotify?.Invoke(hold);
            SelfHQMgr.GetInstance().AddCodeFromHold(hold.EntrustCode, hold.ExchangeType, false);
        }
        /// <summary>
        /// 组合持仓回报
        /// </summary>
        internal void SetRspQryCombHold(RspCombHold hold, bool islast)
        {
            RspExchCombHoldNotify?.Invoke(hold, islast);
        }
        public event Action<RspCombHold, bool> RspExchCombHoldNotify;

        public event Action<List<RspStrategyHold>> StrategyHoldNotify;

        internal void StrategyHoldRecv(List<RspStrategyHold> strategyholds)
        {
            StrategyHoldNotify?.Invoke(strategyholds);
        }

        /// <summary>
        /// 获取所有账户的持仓统计
        /// </summary>
        /// <returns></returns>
        public List<RspQryHold> GetAllHolds(string traderID = "")
        {
            if (string.IsNullOrWhiteSpace(traderID))
            {
                return HoldsMgr.GetInstance().GetAllHolds();
            }
            else
            {
                return HoldsMgr.GetInstance().GetHoldByTraderID(traderID);
            }
        }

        /// <summary>
        /// 获取组合的持仓统计
        /// </summary>
        /// <returns></returns>
        public List<RspCombHold> GetAllCombHolds(string traderID = "")
        {
            if (string.IsNullOrWhiteSpace(traderID))
            {
                return HoldsMgr.GetInstance().GetAllCombHolds();
            }
            else
            {
                return HoldsMgr.GetInstance().GetCombHoldByTraderID(traderID);
            }
        }

        /// <summary>
        /// 获取单个账户的持仓统计
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public List<RspQryHold> GetHoldByUserBase(UserBase info, string traderID = "")
        {
            if (string.IsNullOrWhiteSpace(traderID))
            {
                return HoldsMgr.GetInstance().GetHoldByUserBase(info);
            }
            else
            {
                return HoldsMgr.GetInstance().GetHoldByTraderIDFundAccount(traderID, info);
            }
        }

        /// <summary>
        /// 获取单个账户的组合持仓统计 NetQuantity差值为0的可能
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public List<RspCombHold> GetCombHoldByUserBase(UserBase info, string traderID = "")
        {
            if (string.IsNullOrWhiteSpace(traderID))
            {
                return HoldsMgr.GetInstance().GetCombHoldByUserBase(info);
            }
            else
            {
                return HoldsMgr.GetInstance().GetCombHoldByTraderIDFundAccount(traderID, info);
            }
        }

        /// <summary>
        /// 获取单个账户的持仓统计
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public List<RspQryHold> GetCoreHoldByUserBase(UserBase info)
        {
            return HoldsMgr.GetInstance().GetCoreHoldByUserBase(info);
        }

        /// <summary>
        ///  只获取单个账户下某个品种和买卖的持仓汇总
        /// </summary>
        /// <param name="info"></param>
        /// <param name="code"></param>
        /// <param name="bs"></param>
        /// <returns></returns>
        public List<RspQryHold> GetHoldByUserBaseAndCodeBs(UserBase info, string code, char bs, char hedgetype = ' ')
        {
            // hedgetype defaults to a space; HoldsMgr decides how that value filters.
            return HoldsMgr.GetInstance().GetHoldByUserBaseAndCodeBs(info, code, bs, hedgetype);
        }

        /// <summary>
        /// 获取单个账户的持仓明细
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public List<RspFutuQryHoldDetail> GetHoldDetailByUserBase(UserBase info, string traderID = "")
        {
            if (string.IsNullOrWhiteSpace(traderID))
            {
                return HoldsDetailMgr.GetInstance().GetHoldDetailByUserBase(info);
            }
            else
            {
                return HoldsDetailMgr.GetInstance().GetHoldDetailArrayByTraderIDFundAccout(traderID, info);
            }
        }

        #endregion

        #region 自选行情管理

        public ObservableCollection<UserCombPageModel> GetCustomCombPages()
        {
            return SelfHQMgr.GetInstance().GetCustomCombPages();
        }
        /// <summary>
        /// 自选行情默认行情
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<UserCombPageModel> GetSelfHQPageList()
        {
            return SelfHQMgr.GetInstance().GetSelfHQPageList();
        }

        public void CreateNewUserPage(UserCombPageModel page)
        {
            SelfHQMgr.GetInstance().CreateNewUserPage(page);
        }

        public void DeleteUserPage(long pageID)
        {
            SelfHQMgr.GetInstance().DeleteUserPage(pageID);
        }

        /// <summary>
        /// 添加自选行情
        /// </summary>
        /// <param name="hqinfo"></param>
        /// <param name="pageID"></param>
        public bool AddSelfHQ(SelfHqInfo hqinfo, long pageID)
        {
            // The open pages show the pages' entries in memory (loaded before the store write, so
            // a first load does not read the new entry twice): the code joins its page there too.
            UserCombPageModel page = GetSelfHQPageList().Concat(GetCustomCombPages()).FirstOrDefault(p => p.PageID == pageID);
            // The manager decides whether the entry is added. Only then does the open page in
            // memory get it and SelfHqChanged fire, so a rejected entry leaves both the page and
            // listeners untouched.
            var added = SelfHQMgr.GetInstance().AddSelfCode(hqinfo, pageID);
            if (added)
            {
                page?.UserCustomHqInfos.Add(hqinfo);
                SelfHqNotify(pageID);
            }
            return added;
        }

        /// <summary>
        /// 添加自选行情
        /// </summary>
        /// <param name="hqinfos"></param>
        /// <param name="pageID"></param>
        public bool AddSelfHqList(List<SelfHqInfo> hqinfos, long pageID)
        {
            // Unlike AddSelfHQ, this updates neither an open page in memory nor SelfHqChanged;
            // only the manager's result is returned.
            return SelfHQMgr.GetInstance().AddSelfHqList(hqinfos, pageID);
        }

        /// <summary>
        /// 删除自选行情
        /// </summary>
        /// <param name="pageID"></param>
        public void RemoveSelfHQ(long pageID, string code, string exchange)
        {
            // A blank code or exchange returns without reaching the manager.
            if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(exchange))
            {
                return;
            }
            SelfHQMgr.GetInstance().RemoveCode(pageID, code, exchange);
        }

        public void UpdateUserPageHQ(UserCombPageModel page)
        {
            SelfHQMgr.GetInstance().UpdateUserPageHQ(page);
        }
        /// <summary>
        /// 更新自选行情顺序
        /// </summary>
        /// <param name="info"></param>
        /// <param name="pageID"></param>
        public bool UpdateSelfHQDisplayIndex(long pageID, SelfHqInfo info)
        {
            return SelfHQMgr.GetInstance().UpdateSelfHQDisplayIndex(pageID, info);
        }

        /// <summary>
        /// 编辑一览组合中的合约行情
        /// </summary>
        /// <param name="info"></param>
        /// <param name="pageID"></param>
        public bool UpdateCombPageHQCode(long pageID, string orgCode, SelfHqInfo info)
        {
            return SelfHQMgr.GetInstance().UpdateCombPageHQCode(pageID, orgCode, info);
        }

        public bool UpdateUserPageName(string newName, UserCombPageModel page)
        {
            return SelfHQMgr.GetInstance().UpdateUserPageName(newName, page);
        }

        /// <summary>
        ///  通知自选行情变化
        /// </summary>
        public event Action<long> SelfHqChanged;

        internal void SelfHqNotify(long pageID)
        {
            SelfHqChanged?.Invoke(pageID);
        }
        #endregion

        #region 交易操作
        public event Action<RspEntrust> RspEntrustNotice;
        /// <summary>
        /// The trade calculator receives the reply first, with both the operator (null when none)
        /// and the account. Its bookkeeping therefore already reflects the order when listeners
        /// run.
        /// </summary>
        internal void NoticeRspEntrust(RspEntrust value, UserBase user)
        {
            //当前账户委托
            UserBase userOpr = GetOprUsers();
            TradeCalcService.GetInstance().OnRspOrderInsert(userOpr, user, value);
            RspEntrustNotice?.Invoke(value);
        }

        /// <summary>
        /// Raises listeners without the trade-calculator step that NoticeRspEntrust performs.
        /// </summary>
        internal void SetNoticeRspEntrust(RspEntrust value)
        {
            //当前账户委托
            RspEntrustNotice?.Invoke(value);
        }

        /// <summary>
        /// 合约冻结
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public int OrderPreFrozen(CalcOrderFrozen req, UserBase user = null)
        {
            // Without an explicit user, the business type of the code and exchange, together with
            // the request's fund account, selects one via GetUserBaseByBusiType. -1 is returned
            // when none is found.
            if (user == null)
            {
                var busiType = PublicDataService.GetInstance().GetCodeType(req.InstrumentID, req.ExchangeID);
                user = GetUserBaseByBusiType(busiType, req.FundAccount);
            }

            if (user == null)
            {
                return -1;
            }

            // The request is stamped with the resolved account's broker and fund account, but the
            // calculation runs keyed on the operator when one is logged in.
            req.BrokerID = user.BrokerID;
            req.FundAccount = user.AccountID;
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                return TradeCalcService.GetInstance().OrderPreFrozen(userOpr, req);
            }
            else
            {
                return TradeCalcService.GetInstance().OrderPreFrozen(user, req);
            }
        }

        /// <summary>
        /// 执行自动开平处理，可预估
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public int GetAutoClosePosition(ref CalcAutoPositionInfo req, UserBase user = null)
        {
            // Same user resolution as OrderPreFrozen. req is passed by ref so the calculator can
            // write its chosen offset flag back; Entrust then copies that flag into the order.
            if (user == null)
            {
                var busiType = PublicDataService.GetInstance().GetCodeType(req.InstrumentID, req.ExchangeID);
                user = GetUserBaseByBusiType(busiType, req.FundAccount);
            }

            if (user == null)
            {
                return -1;
            }

            req.BrokerID = user.BrokerID;
            req.FundAccount = user.AccountID;

            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                return TradeCalcService.GetInstance().GetAutoClosePosition(userOpr, ref req);
            }
            else
            {
                return TradeCalcService.GetInstance().GetAutoClosePosition(user, ref req);
            }
        }

        /// <summary>
        /// 执行自动开平处理，可预估(外部自己处理委托金额 )
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public int GetAutoClosePosition(CalcAutoPositionInfo req, List<CalcAutoPositionInfo> autoPositionList, UserBase user = null)
        {
            // List variant: the calculator fills autoPositionList with the parts the order splits
            // into. EntrustSplit and EntrustClose send those parts one by one.
            if (user == null)
            {
                var busiType = PublicDataService.GetInstance().GetCodeType(req.InstrumentID, req.ExchangeID);
                user = GetUserBaseByBusiType(busiType, req.FundAccount);
            }

            if (user == null)
            {
                return -1;
            }

            req.BrokerID = user.BrokerID;
            req.FundAccount = user.AccountID;
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                return TradeCalcService.GetInstance().GetAutoClosePosition(userOpr, req, autoPositionList);
            }
            else
            {
                return TradeCalcService.GetInstance().GetAutoClosePosition(user, req, autoPositionList);
            }
        }

        /// <summary>
        /// 通用下单接口
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="reqEntrust"></param>
        /// <param name="algoName"></param>
        /// <param name="user"></param>
        /// <param name="isServerCmd"></param>
        public bool EntrustAlgo<T>(T reqEntrust, string algoName = null,
            UserBase user = null, bool isServerCmd = false)
        {
            // An unknown or null algorithm name falls back to a plain Entrust, which expects
            // reqEntrust to be a ReqEntrustField.
            var alg = PublicDataService.GetInstance().GetAlgo(algoName);
            if (alg == null)
            {
                var req = reqEntrust as ReqEntrustField;
                return Entrust(req, user);
            }

            //云指令委托参数
            if ((!alg.IsSupportServer) & isServerCmd)
            {
                // A cloud-command request for an algorithm that lacks server support is refused
                // with a logged error before any entrust happens.
                NLogger.LogBusiError(alg.Name + "暂不支持云指令，创建指令失败", "");
                return false;
            }

            return alg.Entrust(reqEntrust, user, isServerCmd);
        }

        /// <summary>
        /// 同步下单接口,平仓单的自动拆单功能实现
        /// </summary>
        /// <param name="req"></param>
        public bool EntrustClose(ReqEntrustField req, UserBase user, OrderRefSource refSource = OrderRefSource.Order)
        {
            // Closes a position by letting the calculator split the request, with AutoType '3',
            // into parts. Each part is sent through EntrustAction under the order lock.
            NLogger.LogSysInfo(string.Format("!! EntrustClose Code={0}, Direct={1}, Amount={2}, FundAccount={3}", req.EntrustCode, req.EntrustBs, req.EntrustAmount, req.FundAccount), "");

            // A null account fails the call before any calculation or send.
            if (user == null)
            {
                NLogger.LogBusiInfo("!!! FundAccount does not exist", "ClientService.EntrustClose");
                return false;
            }

            UserBase userOpr = GetOprUsers();
            CalcAutoPositionInfo pos = new CalcAutoPositionInfo();
            // Broker, branch and operator come from the operator user when one is logged in,
            // otherwise from the account.
            if (userOpr != null)
            {
                pos.BrokerID = userOpr.BrokerID;
                pos.BranchNo = userOpr.BranchNo;
                pos.Operator = userOpr.OperatorNo;
            }
            else
            {
                pos.BrokerID = user.BrokerID;
                pos.BranchNo = user.BranchNo;
                pos.Operator = user.OperatorNo;
            }
            pos.FundAccount = req.FundAccount;
            pos.ExchangeID = req.ExchangeType;
            pos.InstrumentID = req.EntrustCode;
            pos.Direction = req.EntrustBs;
            pos.HedgeType = req.Hedge;
            pos.OffsetFlag = req.EntrustKp;
            pos.OrderVolume = req.EntrustAmount;
            pos.AutoType = '3';

            // The lock covers both the split calculation and every send, so no other order entered
            // through this class runs between splitting and submission.
            lock (_lockAuto)
            {
                List<CalcAutoPositionInfo> autoPositions = new List<CalcAutoPositionInfo>();
                var iret = GetAutoClosePosition(pos, autoPositions, user);
                if (iret == 0)
                {
                    string strSplit = string.Empty;
                    // Each part whose offset flag is not '1' and whose volume is positive is sent
                    // by rewriting req in place with that part's amount and flag. Parts of 6 and 4
                    // lots, for example, become two orders of 6 and 4. The first failed send
                    // returns false, and any earlier parts remain sent.
                    foreach (var autoPosition in autoPositions)
                    {
                        if (autoPosition.OffsetFlag != '1' && autoPosition.OrderVolume > 0)
                        {
                            strSplit += string.Format("Code:{0}-Dir:{1}-OffSet:{2}-Amount:{3} ",
                                                    autoPosition.InstrumentID, autoPosition.Direction,
                                                    autoPosition.OffsetFlag, autoPosition.OrderVolume);
                            req.EntrustAmount = autoPosition.OrderVolume;
                            req.EntrustKp = autoPosition.OffsetFlag;
                            if (!EntrustAction(req, user, refSource))
                            {
                                return false;
                            }
                        }
                    }
                    NLogger.LogSysInfo("!! EntrustSplit : " + strSplit, "");
                }
                else
                {
                    NLogger.LogSysInfo("Entrust请求:自动开平处理失败[" + iret + "]," + pos.Operator + "," + pos.FundAccount + "," + pos.InstrumentID + "," + pos.Direction.ToString() + "," + pos.HedgeType.ToString() + "," + pos.OrderVolume.ToString(), "");
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// 委托下单
        /// 涉及是否自动开平 1转4  以及OffsetFlag的改变
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public bool Entrust(ReqEntrustField req, UserBase user = null, OrderRefSource refSource = OrderRefSource.Order)
        {
            // The whole pipeline runs under the order lock: reference allocation, automatic
            // open/close, freeze precalculation, submission.
            lock (_lockAuto)
            {
                int iret = 0;
                if (user == null)
                {
                    NLogger.LogBusiInfo("!!! FundAccount does not exist", "ClientService.Entrust");
                    return false;
                }

                //委托引用
                UserBase userOpr = GetOprUsers();
                // The order reference comes from the operator's sequence when one is logged in,
                // else from the account's; the session number follows the same choice.
                string Reference = "";
                if (userOpr != null)
                {
                    iret = OrderRefMgr.GetInstance().GetOrderRef(userOpr, ref Reference, refSource, req.StpOrderRef);
                }
                else
                {
                    iret = OrderRefMgr.GetInstance().GetOrderRef(user, ref Reference, refSource, req.StpOrderRef);
                }
                req.SessionNo = userOpr != null ? userOpr.SessionID : user.SessionID;
                req.EntrustReference = Reference;
                // A failed reference aborts everything that follows, although req already carries
                // the session number and whatever reference was returned.
                if (iret != 0) { return false; }

                //自动开平处理
                CalcAutoPositionInfo pos = new CalcAutoPositionInfo();
                if (userOpr != null)
                {
                    pos.BrokerID = userOpr.BrokerID;
                    pos.BranchNo = userOpr.BranchNo;
                    pos.Operator = userOpr.OperatorNo;
                }
                else
                {
                    pos.BrokerID = user.BrokerID;
                    pos.BranchNo = user.BranchNo;
                    pos.Operator = user.OperatorNo;
                }
                pos.FundAccount = req.FundAccount;
                pos.ExchangeID = req.ExchangeType;
                pos.InstrumentID = req.EntrustCode;
                pos.Direction = req.EntrustBs;
                pos.HedgeType = req.Hedge;
                pos.OffsetFlag = req.EntrustKp;
                pos.OrderVolume = req.EntrustAmount;
                // On success only the offset flag is taken from the calculation; the requested
                // volume is left as it was.
                iret = GetAutoClosePosition(ref pos, user);
                if (iret == 0)
                {
                    req.EntrustKp = pos.OffsetFlag;
                }
                else
                {
                    NLogger.LogSysInfo("Entrust请求:自动开平处理失败[" + iret + "]," + pos.Operator + "," + pos.FundAccount + "," + pos.InstrumentID + "," + pos.Direction.ToString() + "," + pos.HedgeType.ToString() + "," + pos.OrderVolume.ToString(), "");
                    return false;
                }
                //冻结预计算
                CalcOrderFrozen frozenIn = new CalcOrderFrozen();

                // The freeze input mirrors the final order, including the offset flag just
                // resolved and the reference and session just assigned. Broker, branch and
                // operator follow the same operator-or-account choice as above.
                if (userOpr != null)
                {
                    frozenIn.BrokerID = userOpr.BrokerID;
                    frozenIn.BranchNo = userOpr.BranchNo;
                    frozenIn.Operator = userOpr.OperatorNo;
                }
                else
                {
                    frozenIn.BrokerID = user.BrokerID;
                    frozenIn.BranchNo = user.BranchNo;
                    frozenIn.Operator = user.OperatorNo;
                }
                frozenIn.FundAccount = req.FundAccount;

                frozenIn.ExchangeID = req.ExchangeType;
                frozenIn.InstrumentID = req.EntrustCode;

                frozenIn.Direction = req.EntrustBs;
                frozenIn.HedgeType = req.Hedge;
                frozenIn.OffsetFlag = req.EntrustKp;

                frozenIn.OrderVolume = req.EntrustAmount;
                frozenIn.OrderRef = req.EntrustReference;
                frozenIn.SessionID = req.SessionNo;

                frozenIn.RequestID = req.RequestID;
                frozenIn.OrderCommand = (int)req.OrderCommand;

                frozenIn.MinVolume = req.Fex_min_volume;
                frozenIn.SpringPrice = req.SpringPrice;

                // Weave type '6' sets SwapOrderFlag to '1'; any other value sets it to '0'.
                if (req.Weave_type == '6')
                {
                    frozenIn.SwapOrderFlag = '1';
                }
                else
                {
                    frozenIn.SwapOrderFlag = '0';
                }

                OrderPreFrozen(frozenIn, user);

                bool isRet = false;
                if (userOpr != null)
                {
                    // Submitted on the operator's connection when logged in, else on the
                    // account's. The result is EntrustMgr's answer.
                    isRet = EntrustMgr.GetInstance().Entrust(req, userOpr);
                }
                else
                {
                    isRet = EntrustMgr.GetInstance().Entrust(req, user);
                }
                return isRet;
            }
        }

        /// <summary>
        /// 有新的委托请求进入时，将会触发缓存中的部分委托开始进行自动拆单
        /// 要保证委托流程的原子性
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public bool EntrustSplit(ReqEntrustField req, UserBase user, OrderRefSource refSource = OrderRefSource.Order)
        {
            // 智能平拆委托
            if (!ConstDefine.IsAutoOffset(req.EntrustKp))
            {
                // Offset flags that are not automatic skip splitting and go through Entrust, which
                // resolves the flag once for the whole amount.
                return Entrust(req, user, refSource);
            }
            NLogger.LogSysInfo(string.Format("!! EntrustSplit Code={0}, Direct={1}, Offset={2}, Amount={3}", req.EntrustCode, req.EntrustBs, req.EntrustKp, req.EntrustAmount), "");

            lock (_lockAuto)
            {
                if (user == null)
                {
                    NLogger.LogBusiInfo("!!! FundAccount does not exist", "ClientService.Entrust");
                    return false;
                }

                //自动开平处理
                CalcAutoPositionInfo pos = new CalcAutoPositionInfo()
                {
                    InstrumentID = req.EntrustCode,
                    ExchangeID = req.ExchangeType,
                    Direction = req.EntrustBs,
                    HedgeType = req.Hedge,
                    OffsetFlag = req.EntrustKp,
                    OrderVolume = req.EntrustAmount,
                    AutoType = '3',
                };
                List<CalcAutoPositionInfo> autoPositions = new List<CalcAutoPositionInfo>();
                var iret = GetAutoClosePosition(pos, autoPositions, user);
                if (iret == 0)
                {
                    string strSplit = string.Empty;
                    // Every part with a positive volume is sent, whatever its offset flag, by
                    // rewriting req's amount and flag. A failed send stops the loop and returns
                    // false.
                    foreach (var autoPosition in autoPositions)
                    {
                        if (autoPosition.OrderVolume > 0)
                        {
                            strSplit += string.Format("Code:{0}-Dir:{1}-OffSet:{2}-Amount:{3} ",
                                                    autoPosition.InstrumentID, autoPosition.Direction,
                                                    autoPosition.OffsetFlag, autoPosition.OrderVolume);
                            req.EntrustAmount = autoPosition.OrderVolume;
                            req.EntrustKp = autoPosition.OffsetFlag;
                            if (!EntrustAction(req, user, refSource))
                            {
                                return false;
                            }
                        }
                    }
                    NLogger.LogSysInfo("!! EntrustSplit : " + strSplit, "");
                }
                else
                {
                    NLogger.LogSysInfo("Entrust请求:自动开平处理失败[" + iret + "]," + pos.Operator + "," + pos.FundAccount + "," + pos.InstrumentID + "," + pos.Direction.ToString() + "," + pos.HedgeType.ToString() + "," + pos.OrderVolume.ToString(), "");
                    return false;
                }

                return true;
            }
        }
        /// <summary>
        /// Entrust without the automatic open/close step, because the caller has already fixed
        /// EntrustKp and EntrustAmount for this part. It takes the order lock again, which is
        /// re-entrant for the calling thread.
        /// </summary>
        private bool EntrustAction(ReqEntrustField req, UserBase user, OrderRefSource refSource = OrderRefSource.Order)
        {
            lock (_lockAuto)
            {
                int iret = 0;
                if (user == null)
                {
                    NLogger.LogBusiInfo("!!! FundAccount does not exist", "ClientService.Entrust");
                    return false;
                }

                //委托引用
                UserBase userOpr = GetOprUsers();
                string Reference = "";
                if (userOpr != null)
                {
                    iret = OrderRefMgr.GetInstance().GetOrderRef(userOpr, ref Reference, refSource, req.StpOrderRef);
                }
                else
                {
                    iret = OrderRefMgr.GetInstance().GetOrderRef(user, ref Reference, refSource, req.StpOrderRef);
                }
                req.SessionNo = userOpr != null ? userOpr.SessionID : user.SessionID;
                req.EntrustReference = Reference;
                if (iret != 0) { return false; }

                //冻结预计算
                CalcOrderFrozen frozenIn = new CalcOrderFrozen();

                if (userOpr != null)
                {
                    frozenIn.BrokerID = userOpr.BrokerID;
                    frozenIn.BranchNo = userOpr.BranchNo;
                    frozenIn.Operator = userOpr.OperatorNo;
                }
                else
                {
                    frozenIn.BrokerID = user.BrokerID;
                    frozenIn.BranchNo = user.BranchNo;
                    frozenIn.Operator = user.OperatorNo;
                }
                frozenIn.FundAccount = req.FundAccount;

                frozenIn.ExchangeID = req.ExchangeType;
                frozenIn.InstrumentID = req.EntrustCode;

                frozenIn.Direction = req.EntrustBs;
                frozenIn.HedgeType = req.Hedge;
                frozenIn.OffsetFlag = req.EntrustKp;

                frozenIn.OrderVolume = req.EntrustAmount;
                frozenIn.OrderRef = req.EntrustReference;
                frozenIn.SessionID = req.SessionNo;

                frozenIn.RequestID = req.RequestID;
                frozenIn.OrderCommand = (int)req.OrderCommand;

                frozenIn.MinVolume = req.Fex_min_volume;
                frozenIn.SpringPrice = req.SpringPrice;

                if (req.Weave_type == '6')
                {
                    frozenIn.SwapOrderFlag = '1';
                }
                else
                {
                    frozenIn.SwapOrderFlag = '0';
                }

                OrderPreFrozen(frozenIn, user);

                bool isRet = false;
                if (userOpr != null)
                {
                    isRet = EntrustMgr.GetInstance().Entrust(req, userOpr);
                }
                else
                {
                    isRet = EntrustMgr.GetInstance().Entrust(req, user);
                }
                return isRet;
            }
        }


        /// <summary>
        /// 可下单数量查询
        /// </summary>
        public event Action<RspCheckAmount> RspCheckAmountNotice;
        public void ReqCheckAmount(ReqCheckAmountField req, UserBase user, Action<RspCheckAmount> callBack = null)
        {
            // A blank trader ID is filled from the logged-in trader. Account fields are copied
            // null-safely, so a null user leaves them null and the platform type '\0'.
            if (string.IsNullOrWhiteSpace(req.TraderId))
            {
                req.TraderId = this.TraderInfo?.TraderID;
            }

            req.BrokerId = user?.BrokerID;
            req.FundAccount = user?.AccountID;
            req.AccessPlatType = user?.AccessPlatType ?? '\0';

            RspQryHQSnapshot lastHQ = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
            // An Unknown command is inferred. A nonzero price or stop price (beyond 1e-9) gives
            // Condition. Failing that, a FexComb snapshot gives Condition on exchange "10" and
            // Exercise on "20", leaving other exchanges Unknown. Otherwise a code containing '&'
            // gives Condition, else Normal. So price 0, stop 0 and code "A&B" without a FexComb
            // snapshot gives Condition.
            if (req.OrderCommand == OrderCommand.Unknown)
            {
                if ((Math.Abs(req.EntrustPrice) > 0.000000001) || (Math.Abs(req.Stopprice) > 0.000000001))
                {
                    req.OrderCommand = OrderCommand.Condition;
                }
                else if (lastHQ?.ProductType == HqProductType.FexComb)
                {
                    if (req.ExchangeType == "10")
                    {
                        req.OrderCommand = OrderCommand.Condition;
                    }
                    else if (req.ExchangeType == "20")
                    {
                        req.OrderCommand = OrderCommand.Exercise;
                    }
                }
                else
                {
                    if (req.EntrustCode.Contains('&'))
                    {//期货组合
                        req.OrderCommand = OrderCommand.Condition;
                    }
                    else
                    {
                        req.OrderCommand = OrderCommand.Normal;
                    }
                }
            }

            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }

            // A supplied callBack replaces RspCheckAmountNotice for this request's replies.
            // Nothing is sent when the chosen user has no API.
            ClientTradeApiMgr.GetIntance().TradeApi(user)
                       ?.ReqCheckAmount(req, (rsp, isEnd) =>
                           {
                               if (callBack != null)
                               {
                                   callBack.Invoke(rsp);
                               }
                               else
                               {
                                   RspCheckAmountNotice?.Invoke(rsp);
                               }
                           });

        }

        /// <summary>
        /// (资金账户)委托撤销
        /// </summary>
        /// <param name="req"></param>
        public bool Withdraw(ReqWithdrawField req, UserBase user)
        {
            // A withdraw reference is drawn from the operator's sequence when logged in, else from
            // the account's, and stored in WithdrawReference below.
            string Reference = "";
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                OrderRefMgr.GetInstance().GetOrderRef(userOpr, ref Reference);
            }
            else
            {
                OrderRefMgr.GetInstance().GetOrderRef(user, ref Reference);
            }

            if (string.IsNullOrWhiteSpace(req.TraderId))
            {
                req.TraderId = this.TraderInfo?.TraderID;
            }

            req.BrokerId = user?.BrokerID;
            req.FundAccount = user?.AccountID;
            req.AccessPlatType = user?.AccessPlatType ?? '\0';
            // A null user gives SubSysId -1 and null broker and account fields.
            req.SubSysId = user?.SubsysId ?? -1;
            req.WithdrawReference = Reference;
            // EntrustMgr receives the account and, separately, the operator, or null when none is
            // logged in.
            if (userOpr != null)
            {
                return EntrustMgr.GetInstance().Withdraw(req, user, userOpr);
            }
            else
            {
                return EntrustMgr.GetInstance().Withdraw(req, user, null);
            }
        }
        /// <summary>
        /// 委托撤单 推送
        /// </summary>
        public event Action<RspWithdraw> RspWithdrawNotice;
        internal void NoticeRspWithdraw(RspWithdraw value)
        {
            RspWithdrawNotice?.Invoke(value);
        }

        /// <summary>
        /// 委托改单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public bool EntrustChange(ReqEntrustField req, UserBase user)
        {
            // The account fields are read before the operator substitution, so user must be
            // non-null. A blank trader ID is filled from the current trader.
            if (string.IsNullOrWhiteSpace(req.TraderId))
            {
                req.TraderId = this.TraderInfo?.TraderID;
            }

            req.BrokerId = user.BrokerID;
            req.FundAccount = user.AccountID;
            req.AccessPlatType = user.AccessPlatType;
            req.SubSysId = user.SubsysId;

            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }

            // From here user means the operator when one is logged in. The result is false when
            // that user has no API.
            var api = ClientTradeApiMgr.GetIntance().TradeApi(user);
            if (api == null)
            {
                return false;
            }

            // Returns true only when the API accepts the request (0). Each reply is patched with
            // direction, offset and hedge from the cached order found by fund account, entrust
            // time, number and init date. It is then raised, and a trade-triggered refresh is
            // signalled for user, which the closure sees as the operator when one replaced the
            // account.
            return api.EntrustChange(req, (obj, isend) =>
                 {
                     RspQryOrder _RspQryOrder = TradeOrderMgr.GetInstance().GetOrder(new BusinessOrderKey(obj.FundAccount, obj.EntrustTime, obj.EntrustNo, obj.InitDate));
                     if (_RspQryOrder != null)
                     {
                         obj.EntrustBs = _RspQryOrder.EntrustBs;
                         obj.EntrustKp = _RspQryOrder.EntrustKp;
                         obj.HedgeType = _RspQryOrder.Hedge;
                     }
                     NoticeRspEntrustChange(obj);
                     CoreDataService.GetCoreDataInstance().SetHFQrySignal(user, RefreshTriggerFlag.TradeTrigger);
                 }) == 0;
        }
        public event Action<RspEntrust> RspEntrustChangeNotice;
        internal void NoticeRspEntrustChange(RspEntrust value)
        {
            // A nonzero ErrorNo logs the failure text; otherwise success is logged with price and
            // amount. The arbitrage code is named when set, else the entrust code.
            if (value.ErrorNo != 0)
            {
                NLogger.LogBusiError(string.Format(ResourceUtility.LoadString("strModifyOrderFailedMsg"),
                    (string.IsNullOrWhiteSpace(value.ArbitCode) ? value.EntrustCode : value.ArbitCode),
                    value.ErrorInfo), "");
            }
            else
            {
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("strModifyOrderEntrustSuccessedMsg"),
                   (string.IsNullOrWhiteSpace(value.ArbitCode) ? value.EntrustCode : value.ArbitCode),
                   value.EntrustPrice, value.EntrustAmount), "");
            }
            RspEntrustChangeNotice?.Invoke(value);
        }
        #endregion

        #region 资金管理
        public event Action<PushFundTransfer> PushFundTransfer;
        public void SetPushFundTransfer(PushFundTransfer fundTransfer)
        {
            PushFundTransfer?.Invoke(fundTransfer);
        }

        /// <summary>
        /// 查询资金账户
        /// </summary>
        /// <param name="req"></param>
        public void QryFunds(ReqQryField req)
        {
            FundsService.GetInstance().ReqQryFunds(req);
            Prironor.Log.NLogger.LogSysDebug("QryFunds查询", "");
        }

        public void QryMainAccountFunds(ReqQryField req)
        {
            FundsService.GetInstance().ReqQryMainAccountFunds(req);
        }

        /// <summary>
        /// 查询操作员限额
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public void QryOperratorLimit(ReqOperatorLimitQry req, UserBase user)
        {
            FundsService.GetInstance().QryOperatorLimit(req, user);
        }
        public int QryFunds(ReqQryField req, UserBase user)
        {
            return FundsService.GetInstance().ReqQryFunds(req, user);
        }

        public event Action<RspFutuQryFund, UserBase> RspFutuQryFundNotify;

        internal void SetRspFutuQryFund(RspFutuQryFund fund, UserBase user)
        {
            RspFutuQryFundNotify?.Invoke(fund, user);
        }

        public event Action<RspFutuQryFund, UserBase> RspFutuQryMainAccountFundNotify;

        internal void SetRspFutuQryMainAccountFund(RspFutuQryFund fund, UserBase user)
        {
            RspFutuQryMainAccountFundNotify?.Invoke(fund, user);
        }

        public event Action<RspSecuQryFund, UserBase> RspSecuQryFundNotify;

        internal void SetRspSecuQryFund(RspSecuQryFund fund, UserBase user)
        {
            RspSecuQryFundNotify?.Invoke(fund, user);
        }

        public event Action<SpeedRspQryTradingAccountField, UserBase> SoptFundNotify;

        internal void SetSoptFund(SpeedRspQryTradingAccountField fund, UserBase user)
        {
            SoptFundNotify?.Invoke(fund, user);
        }

        /// <summary>
        /// 获取期货资金信息
        /// </summary>
        /// <returns></returns>
        public List<RspFutuQryFund> GetFutuFundInfo()
        {
            return FundsService.GetInstance().GetAllUserFutuFundInfo();
        }

        /// <summary>
        /// 通过账户信息获取资金信息
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        public List<RspFutuQryFund> GetFutuFundListByUserBase(UserBase ub)
        {
            return FundsService.GetInstance().GetFutuFundListByUserBase(ub);
        }

        /// <summary>
        /// 获取期货主账户资金信息
        /// </summary>
        /// <returns></returns>
        public List<RspFutuQryFund> GetFutuMainAccountFundInfo()
        {
            return FundsService.GetInstance().GetAllMainAccountFundInfo();
        }

        /// <summary>
        /// 通过账户信息获取资金信息
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        public RspFutuQryFund GetFutuFundInfoByUserBase(UserBase ub, string moneyType = "0")
        {
            return FundsService.GetInstance().GetFutuFundInfoByUserBase(ub, "0");
        }

        /// <summary>
        /// 通过账户信息获取资金信息
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        public RspSecuQryFund GetSecuFundInfoByUserBase(UserBase ub)
        {
            return FundsService.GetInstance().GetSecuFundInfoByUserBase(ub);
        }

        /// <summary>
        /// 通过账户信息获取资金信息
        /// 期权专用
        /// </summary>
        /// <param name="ub"></param>
        /// <returns></returns>
        public SpeedRspQryTradingAccountField GetSoptFundInfoByUserBase(UserBase ub)
        {
            return FundsService.GetInstance().GetSoptFundInfoByUserBase(ub);
        }

        /// <summary>
        /// 获取权益资金信息
        /// </summary>
        /// <returns></returns>
        public List<RspSecuQryFund> GetSecuFundInfo()
        {
            return FundsService.GetInstance().GetAllUserSecuFundInfo();
        }
        /// <summary>
        /// 获取期权资金信息
        /// </summary>
        /// <returns></returns>
        public List<SpeedRspQryTradingAccountField> GetSoptFundInfo()
        {
            return FundsService.GetInstance().GetAllUserSoptFundInfo();
        }
        #endregion

        #region 授信相关：入金出金，资金查询，行情查询，委托操作，历史查询

        public void ReqClientBankAccountQry(ReqClientBankacctQry req, UserBase user)
        {
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            // The callback sees user after the substitution, so replies are raised with the
            // operator when one carried the query.
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqClientBankAccountQry(req, (rsp, isEnd) =>
            {
                RspClientBankacctQryNotify?.Invoke(user, rsp, isEnd);
            });
        }
        public event Action<UserBase, RspClientBankacctQry, bool> RspClientBankacctQryNotify;

        public void FundamtQry(ReqamtQry req, UserBase user)
        {
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqAmtQry(req, (rsp, isEnd) =>
            {
                RspamtQryNotify?.Invoke(rsp);
            });
        }
        /// <summary>
        /// 通用请求返回
        /// </summary>
        public event Action<RspamtQry> RspamtQryNotify;
        /// <summary>
        ///  银转证资金流水查询
        /// </summary>
        /// <param name="req"></param>
        public void ReqBankTransferQry(ReqBanktransferQry req, UserBase user)
        {
            // A null account stops here, before the operator substitution, even though the
            // operator would have carried the request.
            if (user == null) { return; }
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqBanktransferQry(req, (rsp, isEnd) =>
            {
                RspBanktransferQryNotify?.Invoke(rsp);
            });
        }
        /// <summary>
        /// 银转证资金流水推送
        /// </summary>
        public event Action<RspBanktransferQry> RspBanktransferQryNotify;
        /// <summary>
        /// 银期转账
        /// </summary>
        /// <param name="req"></param>
        public void ReqBankTransfer(ReqBankTransfer req, UserBase user)
        {
            if (user == null) { return; }
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqBankTransfer(req, (rsp, isEnd) =>
            {
                RspBankTransferNotify?.Invoke(rsp);
            });
        }

        /// <summary>
        /// 银期转账推送
        /// </summary>
        public event Action<RspBankTransfer> RspBankTransferNotify;
        /// <summary>
        /// 查询账户出金入金
        /// </summary>
        /// <param name="req"></param>
        public void ReqjourQry(ReqjourQry req, UserBase user)
        {
            if (user == null) { return; }
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqJourQry(req, (rsp, isEnd) =>
            {
                RspjourQryNotify?.Invoke(rsp);
            });
        }
        /// <summary>
        /// 查询账户出金入金返回
        /// </summary>
        public event Action<RspjourQry> RspjourQryNotify;
        /// <summary>
        /// 查询抽屉信息
        /// </summary>
        /// <param name="req"></param>
        public int ReqFundDrawer(ReqFundDrawer req, UserBase user)
        {
            // Returns -1 for a null account or when the carrying user has no API; otherwise it
            // returns the API's code.
            if (user == null) { return -1; }
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqFunddDrawer(req, (rsp, isEnd) =>
            {
                RspFundDrawerNotify?.Invoke(rsp);
            }) ?? -1;
        }

        /// <summary>
        /// 抽屉信息推送
        /// </summary>
        public event Action<RspFundDrawer> RspFundDrawerNotify;

        /// <summary>
        /// 交易中心转账
        /// </summary>
        /// <param name="req"></param>
        public int ReqMultiCenterFundTrans(ReqMultiCenterFundTransField req, UserBase user)
        {
            // Sent on the account's own API, with no operator substitution; the result is -1 when
            // that account has no API.
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqMultiCenterFundTrans(req, (rsp, isEnd) =>
            {
                RspMultiCenterFundTransNotify?.Invoke(rsp);
            }) ?? -1;
        }

        /// <summary>
        /// 多中心资金划转推送
        /// </summary>
        public event Action<RspMultiCenterFundTransField> RspMultiCenterFundTransNotify;

        /// <summary>
        /// 多角色划转
        /// </summary>
        /// <param name="req"></param>
        public int ReqFundTrans(ReqFundTransField req, UserBase user)
        {
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqFundTrans(req, (rsp, isEnd) =>
            {
                RspFundTransNotify?.Invoke(rsp);
            }) ?? -1;
        }
        //多角色划转
        public event Action<RspFundTransField> RspFundTransNotify;
        #endregion

        #region 期权资金查询

        public void ReqOptFundQry(ReqOptFundQry req, UserBase user)
        {
            // A null account returns before routing. Replies are raised with the user that carried
            // the query, which is the operator when one is logged in.
            if (user == null) { return; }
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqOptFundQry(req, (rsp, isEnd) =>
            {
                RspOptFundQryNotify?.Invoke(rsp, user);
            });
        }

        /// <summary>
        /// 期权资金查询请求返回
        /// </summary>
        public event Action<RspOptFundQry, UserBase> RspOptFundQryNotify;
        #endregion

        #region 修改密码

        public void ReqClientPwdMod(ReqClientPwdMod req, UserBase user)
        {
            // fundUser keeps the account, so a successful change updates that account's stored
            // password rather than the operator's that carries the request.
            UserBase fundUser = user;
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }

            // With no operator logged in, the connection must authenticate (ApplicationInfo "MT")
            // and then log in with the request's account, password and session. Only after both
            // succeed is the change itself sent.
            if (UserLoginMgr.GetInstance().OprStatus == UserStatus.NoLogin)
            {
                ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqAuthenticate(new ReqAuthenticateField
                {
                    ApplicationInfo = "MT"
                }, (rspx, isEndx) =>
                    {
                        // An authentication error is passed to the password window as an
                        // RspClientPwdMod with the same error number, text and request ID, and the
                        // chain stops.
                        if (rspx.ErrorNo != 0)
                        {
                            RspClientPwdMod rsps = new RspClientPwdMod();
                            rsps.ErrorNo = rspx.ErrorNo;
                            rsps.ErrorInfo = rspx.ErrorInfo;
                            rsps.RequestID = rspx.RequestID;

                            RspClientPwdModNotify?.Invoke(rsps);
                            return;
                        }
                        ReqLoginField userField = new ReqLoginField()
                        {
                            AccountContent = req.FundAccount,
                            Password = req.Password,
                            InputContent = '1',
                            PasswordType = '2',
                            SessionID = req.SessionID,
                            AppVersion = PBoxContext.AppVersion
                        };
                        ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqLogin(userField, (rspLogin, isEndLogin) =>
                                {
                                    // A zero RequestID in the login reply is replaced by the
                                    // request's own, so the window can match the answer to what it
                                    // sent.
                                    rspLogin.RequestID = (rspLogin.RequestID == 0) ? req.RequestID : rspLogin.RequestID;

                                    //140为账户已登录，不返回给修改密码窗口
                                    if (rspLogin.ErrorNo != 0 && rspLogin.ErrorNo != 140)
                                    {
                                        // Any other login error ends the chain here and is
                                        // reported as a password-change reply.
                                        RspClientPwdMod rsps = new RspClientPwdMod();
                                        rsps.ErrorNo = rspLogin.ErrorNo;
                                        rsps.ErrorInfo = rspLogin.ErrorInfo;
                                        rsps.RequestID = rspLogin.RequestID;

                                        RspClientPwdModNotify?.Invoke(rsps);
                                        return;
                                    }
                                    else
                                    {
                                        ClientTradeApiMgr.GetIntance().TradeApi(user)?.ClientPwdMod(req, (rspPwdMod, isEndPwdMod) =>
                                        {
                                            // Only a successful type '2' change stores the new
                                            // password, encrypted, on the account; the reply is
                                            // raised either way.
                                            if (rspPwdMod.ErrorNo == 0 && req.PasswordType == '2')
                                            {
                                                fundUser.Password = Util.Encrypt(req.NewPassword);
                                            }
                                            RspClientPwdModNotify?.Invoke(rspPwdMod);
                                        });
                                    }
                                });
                    });
            }
            else
            {
                // With an operator logged in, the change is sent directly without authenticating
                // or logging in again.
                ClientTradeApiMgr.GetIntance().TradeApi(user)?.ClientPwdMod(req, (rsp, isEnd) =>
                {
                    if (rsp.ErrorNo == 0 && req.PasswordType == '2')
                    {
                        fundUser.Password = Util.Encrypt(req.NewPassword);
                    }
                    RspClientPwdModNotify?.Invoke(rsp);
                });
            }
        }

        /// <summary>
        /// 修改密码 返回
        /// </summary>
        public event Action<RspClientPwdMod> RspClientPwdModNotify;
        #endregion

        /// <summary>
        /// 刷新资金面板数据
        /// </summary>
        public void RefreshFundBoard()
        {
            FundsService.GetInstance().RefreshFundBoard();
        }

        //-----------------------------历史查询-----------------------
        public int ReqHisFundStockAllQry(ReqHisFundStockAllQry req, UserBase user)
        {
            // Returns -1 for a null account or a carrying user without API. The operator carries
            // the query when logged in.
            if (user == null) { return -1; }
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqHisFundStockAllQry(req,
                (rsp, isEnd) =>
                {
                    RspHisFundStockAllQryNotify?.Invoke(rsp);
                }) ?? -1;
        }

        public event Action<RspHisFundStockAllQry> RspHisFundStockAllQryNotify;

        /// <summary>
        /// 历史交割查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqHisDeliverQry(ReqHisDeliver req, UserBase user)
        {
            if (user == null) { return -1; }
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqHisDeliverQry(req,
                (rsp, isEnd) =>
                {
                    RspHisDeliverNotify?.Invoke(rsp);
                }) ?? -1;
        }

        public event Action<RspHisDeliver> RspHisDeliverNotify;

        /// <summary>
        /// 历史委托查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqHisEntrustQry(ReqHisEntrust req, UserBase user)
        {
            if (user == null) { return -1; }
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqHisEntrustQry(req,
                (rsp, isEnd) =>
                {
                    // The reply is raised with the user that carried the query, the operator when
                    // one replaced the account.
                    RspHisEntrustNotify?.Invoke(rsp, user);
                }) ?? -1;
        }

        public event Action<RspHisEntrust, UserBase> RspHisEntrustNotify;
        /// <summary>
        /// 即时查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqHisRealtimeQry(ReqHisRealtime req, UserBase user)
        {
            if (user == null) { return -1; }
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqHisRealtimeQry(req,
                (rsp, isEnd) =>
                {
                    RspHisRealtimeNotify?.Invoke(rsp, user);
                }) ?? -1;
        }

        public event Action<RspHisRealtime, UserBase> RspHisRealtimeNotify;

        //-----------------------------历史查询-----------------------
        public void ReqCFMMCTradingAccountKey(ReqCFMMCTradingAccountKeyQry req, UserBase user)
        {
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqCFMMCTradingAccountKeyQry(
                new ReqCFMMCTradingAccountKeyQry(),
                (rsp, isEnd) =>
                {
                    RspCFMMCTradingAccountKeyQryNotify?.Invoke(rsp);
                });
        }
        /// <summary>
        /// 
        /// </summary>
        public event Action<RspCFMMCTradingAccountKeyQry> RspCFMMCTradingAccountKeyQryNotify;

        #region 报价
        public void ReqQuoteQry(string Code, string ExchangType)
        {
            // Codes containing '&' (never "UserComb" entries) are split into legs, and each leg is
            // queried when there are at least two. The whole code is then queried too, as every
            // code is.
            if ((ExchangType != "UserComb") && Code.Contains('&') && ExchangType != "UserComb")
            {
                var codes = Util.SplitCombCode(Code);
                if (codes.Count() > 1)
                {
                    foreach (var _code in codes)
                    {
                        PublicDataService.GetInstance().QryQuota(_code, ExchangType);
                    }
                }
            }
            PublicDataService.GetInstance().QryQuota(Code, ExchangType);
        }
        public void ReqQuotaQry(List<RspQryHQSnapshot> codes)
        {
            // A null or empty list does nothing; otherwise each entry is queried through
            // ReqQuoteQry with its own code and exchange.
            if (codes?.Count > 0)
            {

                foreach (var item in codes)
                {
                    ReqQuoteQry(item.Code, item.ExchangeType);
                }
            }
        }
        #endregion

        /// <summary>
        /// 延期弹窗通知
        /// </summary>
        public event Action<bool> PopWindowNotify;

        /// <summary>
        ///  查询是否登录（请求登录）
        /// </summary>
        public void QrySysLogin()
        {
            // One login query goes through the operator when logged in; otherwise one goes through
            // each of the login manager's user bases.
            ReqSysLogin req = new ReqSysLogin();

            var lst = new List<UserBase>();
            var userOpr = UserLoginMgr.GetInstance().GetUserOperator();
            if (userOpr != null)
            {
                lst.Add(userOpr);
            }
            else
            {
                lst = UserLoginMgr.GetInstance().GetUserBases();
            }

            foreach (var userBase in lst)
            {
                ClientTradeApiMgr.GetIntance().TradeApi(userBase)?.ReqSysLogin(req, (rsp, isEnd) =>
                {
                    //登录错误
                    if (rsp.ErrorNo != 0)
                    {
                        return;
                    }
                    // Replies with an error, or with InitDate 0 on either side, are ignored. A
                    // differing date raises the one-time popup. The flag test here is only a
                    // shortcut; ntfInitDateChanged checks it again under its lock.
                    if ((rsp.InitDate == 0) || (userBase.InitDate == 0))
                    {
                        return;
                    }

                    //交易日不同 延交易日
                    if ((rsp.InitDate != userBase.InitDate) && !_tradeDataWranned)
                    {
                        ntfInitDateChanged();
                    }
                });
            }
        }

        /// <summary>
        /// 查询报价佣金费率
        /// </summary>
        /// <param name="req"></param>
        public int QryQuoteCommission(ReqAccountFares req, UserBase user)
        {
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }

            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.QryFutuAccountFares(req, (rsp, isEnd) =>
            {
                QuoteCommissionReceived?.Invoke(rsp);
            }) ?? -1;
        }
        #region 延交易日

        /// <summary>
        /// 合约信息接收
        /// </summary>
        public event Action<CodeInfoInit> CodeInfoInitNotify;

        internal void SetCodeInfoInit(CodeInfoInit info)
        {
            CodeInfoInitNotify?.Invoke(info);
        }

        /// <summary>
        /// 品种合约信息是否已经INIT
        /// </summary>
        public bool IsCodeInfoInit
        {
            get
            {
                return CodeInfoInitEx.CodeInfoInitCheck(PublicDataService.GetInstance().CodeInit);
            }
        }


        /// <summary>
        /// 指令连接状态
        /// </summary>
        public event Action<ConnectStatus> CmdConnectStatusNotify;

        internal void SetCmdConnectStatus(ConnectStatus status)
        {
            if (CmdConnectStatusNotify != null) CmdConnectStatusNotify(status);
        }

        /// <summary>
        /// 数据初始化完成
        /// </summary>
        public event Action<UserBase> DataInitedNotify;

        internal void SetDataInitedNotify(UserBase user)
        {
            if (this.DataInitedNotify != null) DataInitedNotify(user);
        }

        public event Action<RspQryOrder> RspOrderNotify;

        internal void PushRspOrder(RspQryOrder info)
        {
            RspOrderNotify?.Invoke(info);
        }

        public event Action<RspQryBusiness> RspFillNofity;

        internal void PushRspFill(RspQryBusiness info)
        {
            RspFillNofity?.Invoke(info);
        }

        /// <summary>
        /// 查询执行通知
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public int QryExercise(ReqExpireSerialQry req, UserBase user)
        {
            // With a user, returns the API's code, or -1 when it has no API. Without a user,
            // queries every user from GetAllUsers and returns 0.
            if (user != null)
            {
                return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryExercise(req, (rsp, isEnd) =>
                {
                    // false as the second argument marks a query reply, whereas
                    // SetSpeedExerciseField passes true for pushed records.
                    SpeedExerciseFieldNotify?.Invoke(rsp, false, isEnd);
                }) ?? -1;
            }
            else
            {
                foreach (var item in GetAllUsers())
                {
                    ClientTradeApiMgr.GetIntance().TradeApi(item)?.ReqQryExercise(req, (rsp, isEnd) =>
                    {
                        SpeedExerciseFieldNotify?.Invoke(rsp, false, isEnd);
                    });
                }
            }
            return 0;
        }

        /// <summary>
        /// 期权执行合约查询返回
        /// </summary>
        public event Action<RspExpireSerialQry, bool, bool> SpeedExerciseFieldNotify;

        public void SetSpeedExerciseField(RspExpireSerialQry qry)
        {
            // Pushed records carry true as the push flag and false as the end flag.
            SpeedExerciseFieldNotify?.Invoke(qry, true, false);
        }

        /// <summary>
        /// 期权平仓结果查询返回
        /// </summary>
        public event Action<RspOptOffsetSerialQry> SetOptOffseResultFieldNotify;

        public void SetOptOffseResultField(RspOptOffsetSerialQry qry)
        {
            SetOptOffseResultFieldNotify?.Invoke(qry);
        }

        /// <summary>
        /// 执行查询期权合约
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqExerciseOrderInsert(ReqExecOrderInsert req, UserBase user)
        {
            // Returns -1 for a null user or a user without API; otherwise the API's code.
            if (user != null)
            {
                return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqExecOrderInsert(req, (rsp, isEnd) =>
                {
                    RspExerciseOrderInsertFieldNotify?.Invoke(rsp);
                }) ?? -1;
            }
            return -1;
        }

        /// <summary>
        /// 期权执行请求返回
        /// </summary>
        public event Action<RspExerciseOrderInsertField> RspExerciseOrderInsertFieldNotify;

        /// <summary>
        /// 期权执行操作
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqExerciseOrderAction(ReqExerciseOrderActionField req, UserBase user)
        {
            if (user != null)
            {
                return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqExecOrderAction(req, (rsp, isEnd) =>
                {
                    RspExerciseOrderActionFieldNotify?.Invoke(rsp);
                }) ?? -1;
            }
            return -1;
        }


        /// <summary>
        /// 期权执行操作接受
        /// </summary>
        public event Action<RspExerciseOrderActionField> RspExerciseOrderActionFieldNotify;


        /// <summary>
        /// 查询普通持仓可组合明细
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqQryPositionCombineDetail(ReqQryPositionCombineDetailField req, UserBase user)
        {
            if (user != null)
            {
                return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryPositionCombineDetail(req, (rsp, isEnd) =>
                {
                    RspQryPositionCombineDetailFieldNotify?.Invoke(rsp);
                }) ?? -1;
            }
            return -1;
        }

        /// <summary>
        /// 普通持仓组合明细查询返回
        /// </summary>
        public event Action<RspQryPositionCombineDetailField> RspQryPositionCombineDetailFieldNotify;

        /// <summary>
        /// 查询可行权数量
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqQueryExerciseVolume(ReqQueryExerciseVolumeField req, UserBase user)
        {
            if (user != null)
            {
                return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQueryExerciseVolume(req, (rsp, isEnd) =>
                {
                    RspQueryExerciseVolumeFieldNotify?.Invoke(rsp);
                }) ?? -1;
            }
            return -1;
        }

        /// <summary>
        /// 查询可行权数量返回
        /// </summary>
        public event Action<RspQueryExerciseVolumeField> RspQueryExerciseVolumeFieldNotify;

        /// <summary>
        /// 查询指令下单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqCombActionInsert(ReqCombActionInsertField req, UserBase user)
        {
            if (user != null)
            {
                return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqCombActionInsert(req, (rsp, isEnd) =>
                {
                    //委托组合成功进行刷新操作
                    if (rsp.ErrorNo == 0)
                    {
                        // A successful combination request signals a trade-triggered refresh for
                        // that user before listeners hear the reply.
                        CoreDataService.GetCoreDataInstance().SetHFQrySignal(user, RefreshTriggerFlag.TradeTrigger);
                    }
                    RspCombActionInsertFieldNotify?.Invoke(rsp);
                }) ?? -1;
            }
            return -1;
        }

        /// <summary>
        /// 下单指令返回
        /// </summary>
        public event Action<RspCombActionInsertField> RspCombActionInsertFieldNotify;

        /// <summary>
        /// 组合指令查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqQryCombAction(ReqQryCombActionField req, UserBase user)
        {
            if (user != null)
            {
                return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryCombAction(req, (rsp, isEnd) =>
                {
                    RspQryCombActionFieldNotify?.Invoke(rsp);
                }) ?? -1;
            }
            return -1;
        }

        /// <summary>
        /// 组合指令返回
        /// </summary>
        public event Action<RspQryCombActionField> RspQryCombActionFieldNotify;


        /// <summary>
        /// 查询可用组合指令数量 
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqQryCombVolume(ReqQryCombVolumeField req, UserBase user)
        {
            if (user != null)
            {
                return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryCombVolume(req, (rsp, isEnd) =>
                {
                    RspQryCombVolumeFieldNotify?.Invoke(rsp);

                }) ?? -1;
            }
            return -1;
        }

        /// <summary>
        /// 组合指令返回 
        /// </summary>
        public event Action<RspQryCombVolumeField> RspQryCombVolumeFieldNotify;

        internal void SetRspCombActionField(RspCombActionField rsp)
        {
            RspCombActionFieldNotify?.Invoke(rsp);
        }

        public event Action<RspCombActionField> RspCombActionFieldNotify;

        #region 锁定
        /// <summary>
        /// 根据通知号计算锁定数量
        /// </summary>
        /// <param name="req"></param>
        public int ReqQryLockVolume(ReqQryLockVolumeField req, UserBase user)
        {
            if (user != null)
            {
                ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryLockVolume(req, (rsp, isEnd) =>
                {
                    // A reply with LockType 0 takes the type from the request, so listeners see
                    // which lock type was asked for.
                    if (rsp.LockType == 0)
                    {
                        rsp.LockType = req.LockType;
                    }
                    SetRspQryLockVolumeField(rsp);
                });
            }
            return -1;
        }

        /// <summary>
        /// 查询锁定数量的返回
        /// </summary>
        public event Action<RspQryLockVolumeField> RspQryLockVolumeFieldNotify;

        public void SetRspQryLockVolumeField(RspQryLockVolumeField rsp)
        {
            RspQryLockVolumeFieldNotify?.Invoke(rsp);
        }

        public int ReqLockInsert(ReqLockInsertField req, UserBase user)
        {
            if (user == null) { return -1; }

            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqLockInsert(req, (rsp, isEnd) =>
            {
                SetRspLockInsertField(rsp);
            });

            return -1;
        }

        /// <summary>
        /// 锁定请求的返回
        /// </summary>
        public event Action<RspLockInsertField> RspLockInsertFieldNotify;

        public void SetRspLockInsertField(RspLockInsertField rsp)
        {
            RspLockInsertFieldNotify?.Invoke(rsp);
        }
        public int ReqQryLock(ReqQryLockField req, UserBase user)
        {
            if (user == null) { return -1; }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryLock(req, (rsp, isEnd) =>
            {
                SetRspQryLockField(rsp);
            });
            return -1;
        }

        /// <summary>
        /// 查询锁定请求的返回
        /// </summary>
        public event Action<RspQryLockField> RspQryLockFieldNotify;

        public void SetRspQryLockField(RspQryLockField rsp)
        {
            RspQryLockFieldNotify?.Invoke(rsp);
        }

        /// <summary>
        /// 锁定通知
        /// </summary>
        public event Action<RspQryLockField> RtnLockFieldNotify;

        public void PushRtnLockField(RspQryLockField rsp)
        {
            RtnLockFieldNotify?.Invoke(rsp);
        }
        /// <summary>
        /// 行权分配查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public int ReqQryExerciseAssign(ReqQryExerciseAssignField req, UserBase user, Action<RspQryExerciseAssignField, bool> cb = null)
        {
            if (user == null) { return -1; }

            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryExerciseAssign(req, (rsp, IsEnd) =>
            {
                // A supplied cb replaces the event for this query and also receives the end flag,
                // which the event does not carry.
                if (cb == null)
                {
                    RspQryExerciseAssignFieldNotify?.Invoke(rsp);
                }
                else
                {
                    cb(rsp, IsEnd);
                }
            }) ?? -1;
        }

        /// <summary>
        /// 行权分配查询一个账户信息
        /// </summary>
        public event Action<RspQryExerciseAssignField> RspQryExerciseAssignFieldNotify;

        /// <summary>
        /// 备兑查询返回
        /// </summary>
        public event Action<RspQryCoveredShortField> RspQryCoveredShortFieldNotify;

        /// <summary>
        /// 备兑查询请求
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public int ReqQryCoveredShort(ReqQryCoveredShortField req, UserBase user, Action<RspQryCoveredShortField, bool> cb = null)
        {
            if (user == null) { return -1; }

            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqQryCoveredShort(req, (rsp, IsEnd) =>
            {
                if (cb == null)
                {
                    RspQryCoveredShortFieldNotify?.Invoke(rsp);
                }
                else
                {
                    cb(rsp, IsEnd);
                }
            }) ?? -1;
        }

        #endregion
        /// <summary>
        /// 获取行情快照数据
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="ExchangeType"></param>
        /// <returns></returns>
        public RspQryHQSnapshot GetLastHQ(string Code, string ExchangeType)
        {
            return PublicDataService.GetInstance().GetLastHQ(Code, ExchangeType);
        }

        /// <summary>
        /// 初始化行情客户端
        /// </summary>
        /// <param name="server"></param>
        public void InitHq(ServerConfig server)
        {
            UserLoginMgr.GetInstance().IniQuoteService(server);
        }
        #endregion

        #region  K线和分时
        /// <summary>
        /// 请求K线数据
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        public void ReqKLines(ReqKLinesStruct req, Action<object, bool> callback)
        {
        }


        #endregion

        #region 行情操作

        /// <summary>
        /// 单一代码 取消行情申请
        /// </summary>
        private void ReqCancelSubHq(string exchtype = "", string code = "")
        {
            // The business type comes from QuoteBusiType, so an underlying kept under its options'
            // exchange ID is cancelled on the options' quote connection.
            BusiType busiType = QuoteBusiType(code, exchtype);

            // A UserComb code cancels its combined contract only when a snapshot is cached.
            if (exchtype == "UserComb")
            {
                var e = GetLastHQ(code, exchtype);
                if (e != null)
                {
                    PublicDataService.GetInstance().ReqUnSubUserCombContract(e);
                }
            }
            else
            {
                // For a code that splits into at least two legs, each leg is cancelled first.
                if (code.Contains('&') && exchtype != "UserComb")
                {
                    var codes = Util.SplitCombCode(code);
                    if (codes.Count() > 1)
                    {
                        foreach (var _code in codes)
                        {                           
                            //此处是用组合单腿进行的取消，需要生成LQA等类型的一键交易，用单腿取消会与这个行情取消请求冲突，后续添加变量控制
                            HQServiceMgr.GetInstance().ReqCancelHq(busiType, exchtype, _code, false);
                        }
                    }
                }
            }
            // This cancel runs for every code, including UserComb ones and composite codes after
            // their legs.
            HQServiceMgr.GetInstance().ReqCancelHq(busiType, exchtype, code, false);
        }

        /// <summary>
        /// 多个代码申请取消行情
        /// </summary>
        /// <param name="reqlst"></param>
        
        private void ReqCancelSubHq(List<RspQryHQSnapshot> reqlst)
        {
            if (reqlst == null || reqlst.Count == 0)
            {
                return;
            }

            // The whole list uses the business type of its first entry, so entries of any other
            // type are cancelled under that first type.
            BusiType busiType = PublicDataService.GetInstance().GetCodeType(reqlst[0].Code, reqlst[0].ExchangeType);

            var tmplst = new List<RspQryHQSnapshot>(reqlst);
            foreach (var item in tmplst)
            {
                // Each composite code gets its own cancel in addition to the grouped cancel below.
                if (item.Code != null && item.Code.Contains('&'))
                {
                    HQServiceMgr.GetInstance().ReqCancelHq(busiType, item.ExchangeType, item.Code,false);
                }
            }

            // Then one batch cancel is sent per exchange type, covering every entry.
            var groups = tmplst.GroupBy(p => p.ExchangeType);
            foreach (var lst in groups)
            {
                HQServiceMgr.GetInstance().ReqCancelHq(busiType, lst.ToList());
            }
        }

        /// <summary>
        /// The business type whose quote connection serves a code. A stock option's underlying, kept
        /// under its options' server exchange id ("1", "2"), is quoted where its options are: the id
        /// maps back to theirs ("1" → "10").
        /// </summary>
        private static BusiType QuoteBusiType(string code, string exchtype)
        {
            // The underlying list is copied and scanned on each call. A match maps the exchange
            // through ExchangeIdToLocal before the type lookup.
            if (PublicDataService.GetInstance().GetUnderlyingCodes().ToList().Any(u => u.SubjectCode == code && u.ExchangeType == exchtype))
            {
                return PublicDataService.GetInstance().GetCodeType(code, exchtype.ExchangeIdToLocal());
            }
            return PublicDataService.GetInstance().GetCodeType(code, exchtype);
        }

        /// <summary>
        /// 单一代码申请行情
        /// </summary>
        /// <param name="exchtype"></param>
        /// <param name="code"></param>
        private void ReqSubHq(string exchtype = "", string code = "")
        {
            BusiType busiType = QuoteBusiType(code, exchtype);

            // A UserComb code with a cached snapshot subscribes its combined contract and returns.
            // Without a snapshot nothing at all is requested.
            if (exchtype == "UserComb")
            {
                var e = GetLastHQ(code, exchtype);
                if (e != null)
                {
                    PublicDataService.GetInstance().ReqSubUserCombContract(e);
                    return;
                }
            }
            else
            {
                // Each leg of a composite code gets a snapshot query and a subscription, then the
                // whole code gets both. These calls pass false where ReqFastSubHq passes true.
                if (code.Contains('&'))
                {
                    var codes = Util.SplitCombCode(code);
                    if (codes.Count() > 1)
                    {
                        foreach (var _code in codes)
                        {
                            ReqQuoteQry(_code, exchtype);
                            HQServiceMgr.GetInstance().ReqSubHq(busiType, exchtype, _code, false);
                        }
                    }
                }
                ReqQuoteQry(code, exchtype);
                HQServiceMgr.GetInstance().ReqSubHq(busiType, exchtype, code, false);
            }
        }

        /// <summary>
        /// 请求行情列表
        /// </summary>
        /// <param name="reqlst"></param>
        private void ReqSubHq(List<RspQryHQSnapshot> reqlst)
        {
            if (reqlst == null || reqlst.Count == 0)
            {
                return;
            }
            // The first entry's business type applies to the whole batch subscription.
            BusiType busiType = PublicDataService.GetInstance().GetCodeType(reqlst[0].Code, reqlst[0].ExchangeType);
            // Iteration runs over a copy because missing legs are appended to reqlst, the caller's
            // own list, inside the loop.
            var tmplst = new List<RspQryHQSnapshot>(reqlst);

            foreach (var item in tmplst)
            {
                if (item.Code != null && item.Code.Contains('&'))
                {
                    //补足组合单腿行情
                    var codes = Util.SplitCombCode(item.Code);
                    for (int i = 0; i < codes.Length; i++)
                    {
                        var code = codes[i];
                        // A leg already present by code is skipped. Otherwise its snapshot is
                        // appended when one is found, and that snapshot is sent with the batch but
                        // not queried in this loop.
                        if (reqlst.Count(r => r.Code.Equals(code)) > 0)
                            continue;
                        // A leg's snapshot is looked up with an empty exchange. If it is not
                        // found, the leg is not added.
                        var hqSnaphot = PublicDataService.GetInstance().GetLastHQ(code, "");
                        if (hqSnaphot != null)
                            reqlst.Add(hqSnaphot);
                    }
                }
                // Every original entry, composite or not, also gets a snapshot query before the
                // single batch subscription.
                ReqQuoteQry(item.Code, item.ExchangeType);
            }
            Prironor.Api.HQAPI.Services.HQServiceMgr.GetInstance().ReqSubHq(busiType, reqlst);
        }

        /// <summary>
        /// 请求订阅行情列表
        /// </summary>
        public void ReqSubHqList(QuoteSubscriber suber, List<RspQryHQSnapshot> codelst, bool IsCover = false)
        {
            // Cover mode first removes this subscriber from every code, and codes it held alone
            // are removed and cancelled. ConcurrentDictionary.Keys returns a snapshot, so removing
            // keys inside the loop does not disturb the iteration.
            if (IsCover && codeSubDic.Count > 0)
            {
                foreach (RspQryHQSnapshot code in codeSubDic.Keys)
                {
                    if (codeSubDic[code].Contains(suber))
                    {
                        if (codeSubDic[code].Count == 1)
                        {
                            List<QuoteSubscriber> outsubers = null;
                            codeSubDic.TryRemove(code, out outsubers);
                            ReqCancelSubHq(code.ExchangeType, code.Code);
                        }
                        else
                        {
                            codeSubDic[code].Remove(suber);
                        }
                    }
                }
            }

            // A new code creates its entry and subscribes. A known code only gains the subscriber,
            // at the front for First priority, and a subscriber already listed is not added twice.
            foreach (var code in codelst)
            {
                if (!codeSubDic.ContainsKey(code))
                {
                    codeSubDic.TryAdd(code, new List<QuoteSubscriber> { suber });
                    ReqSubHq(code.ExchangeType, code.Code);
                }
                else if (!codeSubDic[code].Contains(suber))
                {
                    if (suber.Priority == SubscribePriority.First)
                        codeSubDic[code].Insert(0, suber);
                    else
                        codeSubDic[code].Add(suber);
                }
            }
        }

        /// <summary>
        /// 请求快速订阅行情
        /// </summary>
        public void ReqFastSubHq(QuoteSubscriber suber, RspQryHQSnapshot code)
        {
            // Only the first subscriber of a code triggers the snapshot query and the subscription
            // with the fast flag set; later subscribers are just appended.
            if (!fastSubDic.ContainsKey(code.Code))
            {
                fastSubDic.TryAdd(code.Code, new List<QuoteSubscriber> { suber });
                var busiType = QuoteBusiType(code.Code, code.ExchangeType);
                ReqQuoteQry(code.Code, code.ExchangeType);
                HQServiceMgr.GetInstance().ReqSubHq(busiType, code.ExchangeType, code.Code, true);
            }
            else if (!fastSubDic[code.Code].Contains(suber))
            {
                fastSubDic[code.Code].Add(suber);
            }
        }

        /// <summary>
        /// 单个code订阅行情请求
        /// </summary>
        public void ReqSubHq(QuoteSubscriber suber, RspQryHQSnapshot code)
        {
            // A null snapshot is logged and ignored.
            if (code == null)
            {
                NLogger.LogSysInfo("code==null", "ReqSubHq(QuoteSubscriber suber, RspQryHQSnapshot code)");
                return;
            }
            // The first subscriber triggers the feed subscription and returns; its first data
            // arrives when the feed delivers.
            if (!codeSubDic.ContainsKey(code))
            {
                codeSubDic.TryAdd(code, new List<QuoteSubscriber> { suber });
                ReqSubHq(code.ExchangeType, code.Code);
                return;
            }
            else if (!codeSubDic[code].Contains(suber))
            {
                if (suber.Priority == SubscribePriority.First)
                    codeSubDic[code].Insert(0, suber);
                else
                    codeSubDic[code].Add(suber);
            }
            //当合约已经在总列表中订阅的时候则提前缓存通知
            var last = PublicDataService.GetInstance().GetLastHQ(code.Code, code.ExchangeType);
            // The cached snapshot is replayed through SetRspQryHQSnapshot. It goes to every
            // subscriber of the code and to RspQryHQSnapshotNotify, not only to the new
            // subscriber, and a null snapshot is only logged there.
            SetRspQryHQSnapshot(last, false);
        }

        /// <summary>
        /// 请求快速订阅行情
        /// </summary>
        public void ReqFastSubHq(QuoteSubscriber suber, string code, string exchange = "")
        {
            // Resolves the code to its cached snapshot first; a code without one is logged and not
            // subscribed.
            var qry = PublicDataService.GetInstance().GetLastHQ(code, exchange);
            if (qry != null)
            {
                ReqFastSubHq(suber, qry);
            }
            else
            {
                NLogger.LogSysError("订阅失败： 合约 " + code + " 不在行情列表中", "");
            }
        }

        /// <summary>
        /// 请求订阅行情
        /// </summary>
        public void ReqSubHq(QuoteSubscriber suber, string code, string exchange = "")
        {
            var qry = PublicDataService.GetInstance().GetLastHQ(code, exchange);
            if (qry != null)
            {
                ReqSubHq(suber, qry);
            }
            else
            {
                NLogger.LogSysError("订阅失败： 合约 " + code + " 不在行情列表中", "");
            }
        }

        /// <summary>
        /// 请求取消订阅单个行情
        /// </summary>
        public void ReqCancelSubHq(QuoteSubscriber suber, RspQryHQSnapshot code)
        {
            if (code == null)
            {
                NLogger.LogSysInfo("code==null", "ReqCancelSubHq(QuoteSubscriber suber, RspQryHQSnapshot code)");
                return;
            }
            List<QuoteSubscriber> subers;
            // Removes one subscriber. The last one removes the entry and cancels the feed, and
            // unknown codes or subscribers are logged.
            if (codeSubDic.TryGetValue(code, out subers))
            {
                if (subers.Contains(suber))
                {
                    if (subers.Count == 1)
                    {
                        // 如果没有其他人订阅该行情，则取消行情订阅
                        codeSubDic.TryRemove(code, out subers);
                        ReqCancelSubHq(code.ExchangeType, code.Code);
                    }
                    else
                    {
                        // 否则移除订阅者列表记录
                        subers.Remove(suber);
                    }
                }
                else
                {
                    NLogger.LogSysError("取消订阅失败： " + suber.Subscriber + " 不在 " + code.Code + " 的订阅列表中", "");
                }
            }
            else
            {
                NLogger.LogSysError("取消订阅失败： 合约 " + code.Code + " 不在订阅列表中", "");
            }
        }

        /// <summary>
        /// 请求取消订阅单个行情
        /// </summary>
        public void ReqCancelSubHq(QuoteSubscriber suber, string code, string exchange = "")
        {
            // Codes without a cached snapshot are ignored silently.
            var qry = PublicDataService.GetInstance().GetLastHQ(code, exchange);
            if (qry != null)
            {
                ReqCancelSubHq(suber, qry);
            }
        }

        /// <summary>
        /// 取消订阅行情列表请求
        /// </summary>
        public void ReqCancelSubHqList(QuoteSubscriber suber, List<RspQryHQSnapshot> codelst)
        {
            // Removes this subscriber from every subscribed code, cancelling codes it held alone.
            foreach (RspQryHQSnapshot code in codeSubDic.Keys)
            {
                if (codeSubDic[code].Contains(suber))
                {
                    if (codeSubDic[code].Count == 1)
                    {
                        // 如果没有其他人订阅该行情，则取消行情订阅
                        var subers = codeSubDic[code];
                        codeSubDic.TryRemove(code, out subers);
                        ReqCancelSubHq(code.ExchangeType, code.Code);
                    }
                    else
                    {
                        // 否则移除订阅者列表记录
                        codeSubDic[code].Remove(suber);
                    }
                }
            }
        }

        /// <summary>
        /// 请求历史分时行情
        /// </summary>
        /// <param name="Code"></param>
        /// <param name="Data"></param>
        public void ReqTickSnapshot(string Code, string HqTypeCode,
            uint Data = 0, uint StartMin = 0, uint EndMin = 0)
        {
        }
        #endregion

        #region 行情推送相关

        public void RegisterHq(Action<RspQryHQSnapshot, bool> hqReceived)
        {
            // Adds a plain handler to RspQryHQSnapshotNotify, so it receives every snapshot
            // passing through SetRspQryHQSnapshot, subscribed or not.
            this.RspQryHQSnapshotNotify += hqReceived;
        }
        /// <summary>
        /// 行情更新推送
        /// </summary>
        public event Action<RspQryHQSnapshot, bool> RspQryHQSnapshotNotify;

        internal void SetRspQryHQSnapshot(RspQryHQSnapshot hq, bool isPush)
        {
            if (hq == null)
            {
                NLogger.LogSysError("Hq is Null", "ClientService.SetRspQryHQSnapshot");
                return;
            }

            // Per-code subscribers are served first, through a copy of the list so a handler that
            // subscribes or cancels cannot break the loop. Each one gets QuoteReceived and then
            // QuotePushReceived with the push flag.
            if (codeSubDic.ContainsKey(hq))
            {
                foreach (var receiver in codeSubDic[hq].ToList())
                {
                    receiver.QuoteReceived?.Invoke(hq);
                    receiver.QuotePushReceived?.Invoke(hq, isPush);
                }
            }

            // Global listeners receive every snapshot after that code's own subscribers.
            RspQryHQSnapshotNotify?.Invoke(hq, isPush);
        }
        /// <summary>
        /// 极速报价的行情推送
        /// </summary>
        /// <param name="hq"></param>
        internal void SetFastRspQryHQSnapshot(CalcDepthMarketData hq)
        {
            // Matched by instrument ID only, and a copy of the subscriber list is iterated.
            if (fastSubDic.ContainsKey(hq.InstrumentID))
            {
                foreach (var receiver in fastSubDic[hq.InstrumentID].ToList())
                {
                    receiver.OnRtnCalcDepthMarketDataNotify?.Invoke(hq);
                }
            }
        }

        /// <summary>
        /// 行情触发刷新动态权益
        /// </summary>
        /// <param name="busiType"></param>
        /// <param name="fundAccount"></param>
        /// <param name="moneyType"></param>
        internal void SetHoldProfitNotify(BusiType busiType, string fundAccount, string moneyType)
        {
            FundsService.GetInstance().CalDynamicFund(busiType, fundAccount, moneyType);
        }

        /// <summary>
        /// 请求历史K线
        /// </summary>
        public event Action<ReqKLineField, Action<List<KLineData>>> ReqHistoryKlinesFromH5;


        /// <summary>
        /// 组合行情历史K线计算请求
        /// </summary>
        public event Action<UserCombContractModel, ConcurrentDictionary<string, List<KLineData>>,
            Action<List<KLineData>>> CalcUserCombKLinesRequest;

        /// <summary>
        /// 请求历史K线行情(通过消息订阅行情推送,不对外广播消息)
        /// </summary>
        public void ReQryHistoryKLines(ReqKLineField req, Action<List<KLineData>> callBack)
        {
            // A user-defined combination has no history of its own. Each leg's K-lines are
            // requested through ReqHistoryKlinesFromH5, and CalcUserCombKLinesRequest handlers
            // produce the combined series. Without a ReqHistoryKlinesFromH5 handler, callBack is
            // never called.
            if (req.ExchangeType == "UserComb")
            {
                var userCombContract =
                    PublicDataService.GetInstance().GetLastHQ(req.Code, req.ExchangeType) as UserCombContractMarketData;
                // A missing combination, or one without legs, answers at once with an empty list.
                if (userCombContract == null)
                {
                    NLogger.LogSysError(req.Code + " 历史K线获取失败： 组合数据不存在", "");
                    callBack?.Invoke(new List<KLineData>());
                    return;
                }
                var userCombModel = userCombContract.GetUserCombContract();
                var userCombLegs = userCombModel.GetUserCombLegList();
                if (userCombLegs == null || userCombLegs.Count == 0)
                {
                    NLogger.LogSysError(req.Code + " 历史K线获取失败： 组合单腿数据不存在", "");
                    callBack?.Invoke(new List<KLineData>());
                    return;
                }
                // klineDic collects leg series by contract and alreadyCount counts legs that
                // arrived non-empty. _isCallBack lets callBack run at most once across all leg and
                // calculation callbacks.
                var klineDic = new ConcurrentDictionary<string, List<KLineData>>();
                int alreadyCount = 0;
                bool _isCallBack = false;
                //遍历行情计算
                foreach (var leg in userCombLegs)
                {
                    // Each leg asks for the same window, count, direction, mode and period as the
                    // combination.
                    var legreq = new ReqKLineField()
                    {
                        Code = leg.Contract,
                        ExchangeType = leg.ExchangeType,
                        BeginDate = req.BeginDate,
                        BeginTime = req.BeginTime,
                        Count = req.Count,
                        Direction = req.Direction,
                        EndDate = req.EndDate,
                        EndTime = req.EndTime,
                        KLineMode = req.KLineMode,
                        KLinePeriod = req.KLinePeriod
                    };
                    // Tick count at request time, compared with the tick count when this leg's
                    // callback runs.
                    int legStartTick = System.Environment.TickCount;
                    ReqHistoryKlinesFromH5?.Invoke(
                        legreq,
                        klines =>
                        {
                            // An empty or null leg series ends the whole request with an empty
                            // result, reported once.
                            if (klines != null && klines.Count > 0)
                            {
                                klineDic.TryAdd(leg.Contract, klines);
                                alreadyCount++;
                            }
                            else
                            {
                                if (!_isCallBack)
                                {
                                    callBack?.Invoke(new List<KLineData>());
                                    _isCallBack = true;
                                }
                            }
                            // When every leg has arrived, the calculation runs, and its callback
                            // reports the combined series unless something has already answered.
                            if (alreadyCount == userCombLegs.Count)
                            {
                                int start = System.Environment.TickCount;

                                CalcUserCombKLinesRequest?.Invoke(userCombModel, klineDic, combklines =>
                                {
                                    if (!_isCallBack)
                                    {
                                        callBack?.Invoke(combklines);
                                        _isCallBack = true;
                                    }
                                });
                                // If no answer exists 2000 ms after the calculation started, the
                                // request reports empty. This is measured after Invoke returns, so
                                // it covers only time spent in handlers that run synchronously.
                                if (System.Environment.TickCount - start > 2000 && !_isCallBack)
                                {
                                    NLogger.LogSysError(req.Code + " 历史K线获取失败： 组合数据计算超时 ", "");
                                    callBack?.Invoke(new List<KLineData>());
                                    _isCallBack = true;
                                    return;
                                }
                            }
                            else if (System.Environment.TickCount - legStartTick > 5000 && !_isCallBack)
                            {
                                // A leg callback arriving more than 5000 ms after its request,
                                // before all legs are in, ends the request with an empty result. A
                                // leg answered after 6000 ms therefore yields an empty list.
                                NLogger.LogSysError(req.Code + " 历史K线获取失败： 单腿数据获取超时 " + legreq.Code, "");
                                callBack?.Invoke(new List<KLineData>());
                                _isCallBack = true;
                            }
                        });
                    // Stops requesting further legs once an answer has gone out, which happens
                    // when handlers answer synchronously.
                    if (_isCallBack)
                    { return; }
                }
            }
            else
            {
                // An ordinary contract passes straight through to the handlers, and their result
                // is handed to callBack.
                ReqHistoryKlinesFromH5?.Invoke(req, (klines) =>
                {
                    callBack?.Invoke(klines);
                });
            }
        }

        /// <summary>
        /// 请求历史分时
        /// </summary>
        public event Action<ReqTrendField, Action<List<TrendData>>> ReqHistoryTrendsFromH5;

        /// <summary>
        /// 组合行情历史分时的计算
        /// </summary>
        public event Action<UserCombContractModel, ConcurrentDictionary<string, List<TrendData>>,
            Action<List<TrendData>>> CalcUserCombTrendsRequest;

        /// <summary>
        /// 请求历史分时(通过消息订阅回调,不对外广播消息)
        /// </summary>
        public void ReQryHistorTrends(ReqTrendField req, Action<List<TrendData>> callBack)
        {
            // Same scheme as ReQryHistoryKLines for intraday trends: each leg has the same date,
            // offset and time fields as the combination, and the leg timeout is 1000 ms.
            if (req.ExchangeType == "UserComb")
            {
                var userCombContract =
                    PublicDataService.GetInstance().GetLastHQ(req.Code, req.ExchangeType) as UserCombContractMarketData;
                if (userCombContract == null)
                {
                    NLogger.LogSysError(req.Code + " 历史分时获取失败： 组合数据不存在", "");
                    callBack?.Invoke(new List<TrendData>());
                    return;
                }
                var userCombModel = userCombContract.GetUserCombContract();
                var userCombLegs = userCombModel.GetUserCombLegList();
                if (userCombLegs == null || userCombLegs.Count == 0)
                {
                    NLogger.LogSysError(req.Code + " 历史分时获取失败： 组合单腿数据不存在", "");
                    callBack?.Invoke(new List<TrendData>());
                    return;
                }
                var trendDic = new ConcurrentDictionary<string, List<TrendData>>();
                int alreadyCount = 0;
                bool _isCallBack = false;
                //遍历行情计算
                foreach (var leg in userCombLegs)
                {
                    var legreq = new ReqTrendField() { Code = leg.Contract, ExchangeType = leg.ExchangeType, Date = req.Date, DateOffset = req.DateOffset, MinTime = req.MinTime, Time = req.Time };
                    int legStartTick = System.Environment.TickCount;
                    ReqHistoryTrendsFromH5?.Invoke(
                        legreq,
                        trends =>
                        {
                            if (trends != null && trends.Count > 0)
                            {
                                trendDic.TryAdd(leg.Contract, trends);
                                alreadyCount++;
                            }
                            else
                            {
                                if (!_isCallBack)
                                {
                                    callBack?.Invoke(new List<TrendData>());
                                    _isCallBack = true;
                                }
                            }
                            // Completion is judged by the number of contracts stored in trendDic
                            // rather than by a counter.
                            if (trendDic.Keys.Count == userCombLegs.Count)
                            {
                                int start = System.Environment.TickCount;

                                CalcUserCombTrendsRequest?.Invoke(userCombModel, trendDic, combtrends =>
                                {
                                    if (!_isCallBack)
                                    {
                                        callBack?.Invoke(combtrends);
                                    }
                                });
                                if (System.Environment.TickCount - start > 2000 && !_isCallBack)
                                {
                                    NLogger.LogSysError(req.Code + " 历史分时获取失败： 组合数据计算超时 ", "");
                                    callBack?.Invoke(new List<TrendData>());
                                    _isCallBack = true;
                                    return;
                                }
                            }
                            else if (System.Environment.TickCount - legStartTick > 1000 && !_isCallBack)
                            {
                                // 单腿超时放弃整个请求
                                NLogger.LogSysError(req.Code + " 历史分时获取失败： 单腿数据获取超时 " + legreq.Code, "");
                                callBack?.Invoke(new List<TrendData>());
                                _isCallBack = true;
                            }
                        });
                    if (_isCallBack)
                    { return; }
                }
            }
            else
            {
                ReqHistoryTrendsFromH5?.Invoke(req, (trends) =>
                {
                    callBack?.Invoke(trends);
                });
            }
        }
        #endregion

        #region 团队账户
        public TraderInfo TraderInfo
        {
            get { return this._TraderInfo; }
        }

        public event Action<TraderInfo> TraderInfoNotify;

        /// <summary>
        /// Replaces the trader without comparing and raises listeners every time. SetCurUserBase
        /// and the request builders here read the new trader's ID.
        /// </summary>
        public void SetTrader(TraderInfo trader)
        {
            this._TraderInfo = trader;
            if (TraderInfoNotify != null)
            {
                TraderInfoNotify(this._TraderInfo);
            }
        }

        /// <summary>
        /// 团队账户机构范围内的所有的交易员
        /// </summary>
        public List<TraderInfo> AllTraderInfos
        {
            get { return UserLoginMgr.GetInstance().AllTraderInfos; }
        }

        /// <summary>
        /// 获取登录交易员的策略
        /// </summary>
        /// <returns></returns>
        public List<RspStrategy> GetStrategyList()
        {
            return UserLoginMgr.GetInstance().GetStrategyList();
        }

        /// <summary>
        /// 管理员登录时，出现所有产品信息
        /// </summary>
        public List<RspProduct> AllProducts
        {
            get { return UserLoginMgr.GetInstance().AllProducts; }
        }

        public List<CombProduct> CombProductList
        {
            get
            {
                return UserLoginMgr.GetInstance().CombProductList;
            }
        }

        public List<CombProduct> GetProductByTraderId(string traderId)
        {
            return UserLoginMgr.GetInstance().GetProductByTraderId(traderId);
        }

        public List<RspAccInfoRelation> RspAccInfos
        {
            get { return UserLoginMgr.GetInstance().RspAccInfos; }
        }

        public List<RspAccInfoRelation> GetRspAccInfosByTraderID(string tradeID)
        {
            return UserLoginMgr.GetInstance().GetRspAccInfosByTraderID(tradeID);
        }

        /// <summary>
        /// 管理员账户时，工具栏获取账户Id
        /// </summary>
        /// <param name="tradeID"></param>
        /// <returns></returns>
        public List<UserBase> GetFundAccountsByTraderID(string tradeID)
        {
            return UserLoginMgr.GetInstance().GetFundAccountsByTraderID(tradeID);
        }
        #endregion

        #region 策略产品
        public void QryAllStrategyInfo(ReqStrategyInfo req, UserBase user,
            Action<List<RspStrategy>> callBack = null, bool refreshhold = true)
        {
            // refreshhold is passed through unchanged; callBack is optional, and without it the
            // strategies are not returned here.
            StrategyMgr.GetInstance().QryStrategyInfo(req, user,
                refreshhold,
                (strategys) =>
                {
                    if (callBack != null)
                    {
                        callBack(strategys);
                    }

                });
        }

        public void QryAllStrategyHold(ReqQryField req, UserBase user)
        {
            StrategyMgr.GetInstance().QryStrategyAllStrategyHold(req, user);
        }

        /// <summary>
        /// 查询策略持仓，前端点击策略之后查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public void QryStrategyHold(ReqQryField req, UserBase user)
        {
            StrategyMgr.GetInstance().QryStrategyHold(req, user);
        }

        public List<RspStrategyHold> GetStrategyHold(string combiNo = "")
        {
            return StrategyMgr.GetInstance().GetStrategyHold(combiNo);
        }
        #endregion

        #region 指令

        /// <summary>
        /// 是否支持云指令
        /// </summary>
        /// <returns></returns>
        public bool IsSupportServerCmd()
        {
            // True once InitCmd has stored a command API.
            return clientCmdApi != null;
        }

        public Api.CmdApi.Api.ClientCmdApi InitCmd(UserBase user, ServerConfig server)
        {
            // OnRtnCmdConnected is handed to the manager as the connection-status callback, so
            // status changes reach CmdConnected listeners.
            ClientCmdApiMgr.GetIntance().Init(user, server, OnRtnCmdConnected);

            ClientCmdApi cmdAPI = ClientCmdApiMgr.GetIntance().GetCmdApi();
            // Kept for IsSupportServerCmd. The request methods below ask the manager for the API
            // again on each call.
            clientCmdApi = cmdAPI;
            return cmdAPI;
        }

        /// <summary>
        /// 请求建立云指令
        /// </summary>
        /// <param name="req"></param>
        /// <param name="nRequestID"></param>
        public int ReqCreateTradeCmd(TradeCmdParam req, int nRequestID)
        {
            // Returns -1 when no command API exists. The reply is raised with the caller's request
            // ID and true.
            return ClientCmdApiMgr.GetIntance().GetCmdApi()?.ReqCreateTradeCmd(req,
                (rsp, isEnd) =>
                {
                    RspTradeCmdInsertNotify?.Invoke(rsp, nRequestID, true);
                }) ?? -1;
        }

        /// <summary>
        /// Restores report on RspTradeCmdInsertNotify, the same event that creation uses, with the
        /// same request-ID tagging.
        /// </summary>
        public int ReqRestoreTradeCmd(TradeCmd req, int nRequestID)
        {
            return ClientCmdApiMgr.GetIntance().GetCmdApi()?.ReqRestoreTradeCmd(req,
                (rsp, isEnd) =>
                {
                    RspTradeCmdInsertNotify?.Invoke(rsp, nRequestID, true);
                }) ?? -1;
        }


        public event Action<TradeCmd, int, bool> RspTradeCmdInsertNotify;//指令建立
        public int ReqActionTradeCmd(ReqActionTradeCmdFeild req)
        {
            return ClientCmdApiMgr.GetIntance().GetCmdApi()?.ReqActionTradeCmd(req,
                (rsp, isEnd) =>
                {
                    RspActionTradeCmdNotify?.Invoke(rsp);
                }) ?? -1;
        }

        public int ReqCmdStatusAction(ReqCmdStatusActionField req)
        {
            return ClientCmdApiMgr.GetIntance().GetCmdApi()?.ReqCmdStatusAction(req,
                (rsp, isEnd) =>
                {
                    RspCmdStatusActionNotify?.Invoke(rsp);
                }) ?? -1;
        }
        public event Action<RspActionTradeCmdFeild> RspActionTradeCmdNotify;    //指令操作
        public event Action<RspCmdStatusActionField> RspCmdStatusActionNotify;//启用，暂停
        public int ReqQryTradeCmd(ReqQryTradeCmdFeild req)
        {
            return ClientCmdApiMgr.GetIntance().GetCmdApi()?.ReqQryTradeCmd(req,
                (rsp, isEnd) =>
                {
                    RspQryTradeCmdNotify?.Invoke(rsp);
                }) ?? -1;
        }
        public event Action<TradeCmd> RspQryTradeCmdNotify; //指令查询

        public int ReqQryTradeCmdOrder(ReqQryTradeCmdOrderFeild req)
        {
            return ClientCmdApiMgr.GetIntance().GetCmdApi()?.ReqQryTradeCmdOrder(req,
                (rsp, isEnd) =>
                {
                    RspQryTradeCmdOrderNotify?.Invoke(rsp);
                }) ?? -1;
        }
        public event Action<TradeCmdOrder> RspQryTradeCmdOrderNotify;  //查询拆单子委托

        #region 互换单
        /// <summary>
        /// 互换单操作
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public void ReqSwapAction(ReqSwapAction req, UserBase user)
        {
            // A null account returns first. The operator carries the swap request when logged in,
            // and each reply is raised on RspSwapActionNotify.
            if (user == null) { return; }
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqSwapAction(req, (rsp, isEnd) =>
            {
                RspSwapActionNotify?.Invoke(rsp);
            });
        }
        /// <summary>
        /// 互换单操作推送
        /// </summary>
        public event Action<RspSwapAction> RspSwapActionNotify;

        /// <summary>
        /// 查询互换单状态
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public void ReqSwapQry(ReqSwapQry req, UserBase user)
        {
            if (user == null) { return; }
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqSwapQry(req, (rsp, isEnd) =>
            {
                RspSwapQryNotify?.Invoke(rsp);
            });
        }
        /// <summary>
        /// 互换单状态推送
        /// </summary>
        public event Action<RspSwapQry> RspSwapQryNotify;

        /// <summary>
        /// 互换单撤单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public void ReqSwapCancel(RspSwapCancel req, UserBase user)
        {
            if (user == null) { return; }
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqSwapCancel(req, (rsp, isEnd) =>
            {
                RspSwapCancelNotify?.Invoke(rsp);
            });
        }

        /// <summary>
        /// 互换单撤单推送
        /// </summary>
        public event Action<RspSwapCancel> RspSwapCancelNotify;
        #endregion
        #endregion

        #region 云指令云端结果的返回
        public event Action<TradeCmd> RtnCmdNotify;
        public event Action<TradeCmdOrder> RtnCmdOrderNotify;
        public event Action<TradeCmd, char, string> RtnCmdRiskNotify;

        public void OnRtnCmd(TradeCmd pCmd)
        {
            RtnCmdNotify?.Invoke(pCmd);
        }

        /// <summary>
        /// 指令链接状态推送
        /// </summary>
        public event Action<ConnectStatus> CmdConnected;

        /// <summary>
        /// 指令连接状态回调
        /// </summary>
        /// <param name="info"></param>
        public void OnRtnCmdConnected(ConnectStatus info)
        {
            CmdConnected?.Invoke(info);
        }

        public void OnRtnCmdOrder(TradeCmdOrder pCmdOrder)
        {
            RtnCmdOrderNotify?.Invoke(pCmdOrder);
        }

        public void OnRtnCmdRisk(TradeCmd pCmdOrder, char riskType, string riskContent)
        {
            RtnCmdRiskNotify?.Invoke(pCmdOrder, riskType, riskContent);
        }
        #endregion

        /// <summary>
        /// 云指令相关API
        /// </summary>
        /// <returns></returns>
        public Api.CmdApi.Api.ClientCmdApi GetCmdApi()
        {
            return ClientCmdApiMgr.GetIntance().GetCmdApi();
        }

        #region 风险提示

        /// <summary>
        /// 获取风险提示信息
        /// </summary>
        /// <param name="user"></param>
        public List<RspClientNotice> GetClientNotice(UserBase user)
        {
            return ClientNoticeMsg.GetInstance().GetClientNotice(user);
        }

        /// <summary>
        /// 请求查询风险警示信息
        /// </summary>
        /// <param name="req"></param>
        public void QryClientNotice(ReqClientNotice req)
        {
            // With an operator, only the operator is queried; otherwise every user from
            // GetAllUsers is queried. Replies arrive through SetRspQryClientNotice.
            string user = string.Empty;
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                ClientNoticeMsg.GetInstance().QryClientNotice(userOpr);
            }
            else
            {
                foreach (var item in GetAllUsers())
                {
                    ClientNoticeMsg.GetInstance().QryClientNotice(item);
                }
            }
        }

        /// <summary>
        /// 风险警示信息
        /// </summary>
        public event Action<RspClientNotice> RspClientNoticeNotify;

        internal void SetRspQryClientNotice(RspClientNotice notice)
        {
            RspClientNoticeNotify?.Invoke(notice);
        }

        /// <summary>
        /// 实时推送风险警示信息
        /// </summary>
        public event Action<RspClientNotice> RtnNoticeNotify;

        internal void PushClientNotice(RspClientNotice notice, UserBase user)
        {
            // The notice is stored under its user before listeners run, so GetClientNotice already
            // includes it when they are called.
            ClientNoticeMsg.GetInstance().SetClientNotice(user, notice);
            RtnNoticeNotify?.Invoke(notice);
        }

        #endregion

        #region 套利合约组合查询

        /// <summary>
        /// 获取合约套利指针
        /// </summary>
        public int ReqCombActionInstrument(ReqCombActionInstrumentField req, UserBase user)
        {
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                user = userOpr;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqCombActionInstrument(req,
                (rsp, isEnd) =>
                {
                    SetRspQryCombActionInstrumentFieldNotify(rsp);
                }) ?? -1;
        }

        /// <summary>
        /// 合约套利返回
        /// </summary>
        public event Action<RspQryCombActionInstrumentField> RspQryCombActionInstrumentFieldNotify;

        internal void SetRspQryCombActionInstrumentFieldNotify(RspQryCombActionInstrumentField notice)
        {
            RspQryCombActionInstrumentFieldNotify?.Invoke(notice);
        }

        /// <summary>
        /// 修改内外盘平仓优先设置
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqOptOffsetSet(ReqOptOffsetSet req, UserBase user)
        {
            if (user == null) { return -1; }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqOptOffsetSet(req, (rsp, isEnd) =>
            {
                RspOptOffsetSetNotify?.Invoke(rsp);
            });
            return -1;
        }
        public event Action<RspOptOffsetSet> RspOptOffsetSetNotify;

        /// <summary>
        /// 操作期权平仓委托
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqOptOffsetAction(ReqOptOffsetAction req, UserBase user)
        {
            if (user == null) { return -1; }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqOptOffsetAction(req, (rsp, isEnd) =>
            {
                RspOptOffsetActionNotify?.Invoke(rsp);
            });
            return -1;
        }

        /// <summary>
        /// 操作期权平仓委托返回
        /// </summary>
        public event Action<RspOptOffsetAction> RspOptOffsetActionNotify;

        /// <summary>
        /// 期货平仓结果查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqOptOffsetResultQry(ReqOptOffsetResultQry req, UserBase user)
        {
            if (user == null) { return -1; }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqOptOffsetResultQry(req, (rsp, isEnd) =>
            {
                RspOptOffsetResultQryNotify?.Invoke(rsp);
            });
            return -1;
        }

        /// <summary>
        /// 期货平仓结果查询返回
        /// </summary>
        public event Action<RspOptOffsetResultQry> RspOptOffsetResultQryNotify;

        /// <summary>
        /// 期权平仓信息查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public int ReqOptOffsetSerialQry(ReqOptOffsetSerialQry req, UserBase user)
        {
            if (user == null) { return -1; }
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqOptOffsetSerialQry(req, (rsp, isEnd) =>
            {
                RspOptOffsetSerialQryNotify?.Invoke(rsp);
            });
            return -1;
        }

        /// <summary>
        /// 期权平仓信息查询返回
        /// </summary>
        public event Action<RspOptOffsetSerialQry> RspOptOffsetSerialQryNotify;
        #endregion

        #region 报价相关
        /// <summary>
        /// 报价单查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="userBase"></param>
        public int ReqQryQuote(ReqQryQuoteField req, UserBase userBase)
        {
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                userBase = userOpr;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(userBase)?.ReqQryQuote(req, (rsp, isEnd) =>
            {
                SetRspQryQuoteField(rsp);
            }) ?? -1;
        }

        /// <summary>
        /// 报价单查询返回
        /// </summary>
        public event Action<RspQryQuoteField> RspQryQuoteFieldNotify;

        internal void SetRspQryQuoteField(RspQryQuoteField rsp)
        {
            RspQryQuoteFieldNotify?.Invoke(rsp);
        }

        /// <summary>
        /// 报价返回
        /// </summary>
        public event Action<PushQuoteField> PushQuoteFieldNotify;

        public void SetPushQuoteField(PushQuoteField push)
        {
            //买方报价
            if (push.BidOrderVolume > 0.000001)
            {
                // Each side is logged only when its order volume exceeds 0.000001, while listeners
                // always receive the push.
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("strQuoteBidPush"),
                    push.QuoteBrokerID,
                    push.BidOrderStatus.GetStatus(),
                    push.BidOrderPrice,
                    push.BidOrderVolume,
                    push.BidTradePrice,
                    push.BidTradeVolume,
                    push.BidCancelVolume), "");
            }

            if (push.AskOrderVolume > 0.000001)
            {
                NLogger.LogBusiInfo(string.Format(ResourceUtility.LoadString("strQuoteAskPush"),
                    push.QuoteBrokerID,
                    push.AskOrderStatus.GetStatus(),
                    push.AskOrderPrice,
                    push.AskOrderVolume,
                    push.AskTradePrice,
                    push.AskTradeVolume,
                    push.AskCancelVolume
                    ), "");
            }
            PushQuoteFieldNotify?.Invoke(push);
        }

        /// <summary>
        /// 操作报价
        /// </summary>
        /// <param name="req"></param>
        /// <param name="userBase"></param>
        public int ReqQuoteAction(ReqQuoteAction req, UserBase userBase)
        {
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                userBase = userOpr;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(userBase)?.ReqQuoteAction(req, (rsp, isend) =>
            {
                RspQuoteActionNotify?.Invoke(rsp);
            }) ?? -1;
        }

        /// <summary>
        /// 操作报价返回
        /// </summary>
        public event Action<RspQuoteAction> RspQuoteActionNotify;

        /// <summary>
        /// 录入报价
        /// </summary>
        /// <param name="req"></param>
        /// <param name="userBase"></param>
        public int ReqQuoteInsert(ReqQuoteInsert req, UserBase userBase)
        {
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                userBase = userOpr;
            }
            return ClientTradeApiMgr.GetIntance().TradeApi(userBase)?.ReqQuoteInsert(req, (rsp, isend) =>
            {
                RspQuoteInsertNotify?.Invoke(rsp);
            }) ?? -1;
        }

        /// <summary>
        /// 录入报价返回
        /// </summary>
        public event Action<RspQuoteInsert> RspQuoteInsertNotify;

        #endregion

        #region 普通组合查询
        /// <summary>
        /// 普通组合查询
        /// </summary>
        public int ReqQryHoldComb(ReqCombHold req)
        {
            int iret = 0;
            string user = string.Empty;
            // With an operator, returns its result. Otherwise it queries every user and returns
            // the last call's code, or 0 when there are no users.
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {
                return HoldsMgr.GetInstance().ReqQryHoldComb(req, userOpr);
            }
            else
            {
                foreach (var ub in GetAllUsers())
                {
                    iret = HoldsMgr.GetInstance().ReqQryHoldComb(req, ub);
                }
            }
            return iret;
        }
        #endregion

        #region 风险警示
        /// <summary>
        /// 获取风险警示信息
        /// </summary>
        public List<RspRiskWarnningInfo> GetRiskWarnning()
        {
            return RiskWarnningMgr.GetInstance().GetRiskWarnning();
        }

        /// <summary>
        /// 请求查询风险警示信息
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        public void QryRiskWarnning(ReqRiskWarnningInfo req, UserBase user)
        {
            RiskWarnningMgr.GetInstance().ReqQryRiskWarnning(req, user);
        }

        /// <summary>
        /// 请求查询风险警示信息
        /// </summary>
        /// <param name="req"></param>
        public void QryRiskWarnning(ReqRiskWarnningInfo req)
        {
            string user = string.Empty;
            UserBase userOpr = GetOprUsers();
            if (userOpr != null)
            {

                RiskWarnningMgr.GetInstance().ReqQryRiskWarnning(req, userOpr);
                if (string.IsNullOrWhiteSpace(user))
                {
                    user = userOpr.AccountID;
                }
                else
                {
                    user = user + "," + userOpr.AccountID;
                }
            }
            else
            {
                foreach (var ub in GetAllUsers())
                {
                    RiskWarnningMgr.GetInstance().ReqQryRiskWarnning(req, ub);
                    if (string.IsNullOrWhiteSpace(user))
                    {
                        user = ub.AccountID;
                    }
                    else
                    {
                        user = user + "," + ub.AccountID;
                    }
                }
            }
            Prironor.Log.NLogger.LogSysDebug("QryRiskWarnning:" + user, "");
        }

        /// <summary>
        /// 风险警示信息
        /// </summary>
        public event Action<RspRiskWarnningInfo, bool> RiskWarnningNotify;

        internal void SetRiskWarnning(RspRiskWarnningInfo riskWarnning, bool push)
        {
            RiskWarnningNotify?.Invoke(riskWarnning, push);
        }
        #endregion

        #region 行情数据获取
        public BasicDataPool BasicDataPool
        {
            get { return UserLoginMgr.GetInstance().BasicData; }
        }
        #endregion
        private void OnQuoteSubscribeRecovered(object api, string msg)
        {
            // The contracts to re-query are fetched at once for the API that recovered. Their
            // snapshot queries then run on a background task, so the thread raising the event is
            // not held up.
            var needReQryQuote = HQServiceMgr.GetInstance().GetSubscribedContracted(api);

            //异步执行
            Task.Factory.StartNew(() =>
            {
                foreach (var info in needReQryQuote)
                {
                    ReqQuoteQry(info.InstrumentID, info.ExchangeID);
                }
            });
        }

        private void ntfInitDateChanged()
        {
            // Check and set happen under the lock, so concurrent callers raise PopWindowNotify
            // once. Nothing in this class resets the flag, so the popup shows once for the life of
            // the instance.
            lock (initDateChangedLocker)
            {
                if (_tradeDataWranned)
                {
                    return;
                }

                _tradeDataWranned = true;
                PopWindowNotify?.Invoke(true);
            }
        }
        #region GMCert
        /// <summary>
        /// 国密登录
        /// </summary>
        /// <param name="user"></param>
        public int ReqGmCertEnroll(UserBase user)
        {
            // The result is synchronous and is also raised on RspGmCertQryNotify with operation
            // code 1. The query, reset, revoke and delay methods use 2, 3, 4 and 5. Failures carry
            // the API's error text after a localized prefix, and the user must have a trade API.
            var iret = ClientTradeApiMgr.GetIntance().TradeApi(user).ReqGmCertEnroll();
            if (iret == 0)
            {
                var resp = new RspGmCertQry();
                resp.ErrorNo = 0;
                RspGmCertQryNotify?.Invoke(resp, 1, true);
            }
            else
            {
                var resp = new RspGmCertQry();
                resp.ErrorNo = iret;
                resp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + ClientTradeApiMgr.GetIntance().TradeApi(user).GetApiErrorMsg(iret);
                RspGmCertQryNotify?.Invoke(resp, 1, true);
            }
            return iret;
        }

        public event Action<RspGmCertQry, int, bool> RspGmCertQryNotify;

        /// <summary>
        /// 国密下载查询
        /// </summary>
        /// <param name="csCertList"></param>
        /// <returns></returns>
        public int ReqGmCertQuery(List<RspGmCertQry> csCertList, UserBase user)
        {
            var iret = ClientTradeApiMgr.GetIntance().TradeApi(user).ReqGmCertQuery(csCertList);
            if (iret == 0)
            {
                // One event per certificate with only the listed fields copied; the last event
                // carries true so listeners know the list is complete.
                for (int i = 0; i < csCertList.Count; i++)
                {
                    var rsp = csCertList[i];
                    var resp = new RspGmCertQry();
                    resp.CertID = rsp.CertID;
                    resp.OperatorID = rsp.OperatorID;
                    resp.DeviceID = rsp.DeviceID;
                    resp.CertInfo = rsp.CertInfo;
                    resp.SksPin = rsp.SksPin;
                    resp.IsCurrent = rsp.IsCurrent;
                    if (i == (csCertList.Count - 1))
                    {
                        RspGmCertQryNotify?.Invoke(resp, 2, true);
                    }
                    else
                    {
                        RspGmCertQryNotify?.Invoke(resp, 2, false);
                    }
                }
                // An empty list still produces one event, with a null record and the end flag set.
                if (csCertList.Count == 0)
                {   //为空也返回一次
                    RspGmCertQryNotify?.Invoke(null, 2, true);
                }
            }
            else
            {  ///返回错误信息
                var resp = new RspGmCertQry();
                resp.ErrorNo = iret;
                resp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + ClientTradeApiMgr.GetIntance().TradeApi(user).GetApiErrorMsg(iret);
                RspGmCertQryNotify?.Invoke(resp, 2, true);
            }
            return iret;
        }

        /// <summary>
        /// 重置
        /// </summary>
        /// <param name="pszNewPIN"></param>
        /// <returns></returns>
        public int ReqGmCertReset(string pszNewPIN, UserBase user)
        {
            var iret = ClientTradeApiMgr.GetIntance().TradeApi(user).ReqGmCertReset(pszNewPIN);
            if (iret == 0)
            {
                var resp = new RspGmCertQry();
                resp.ErrorNo = 0;
                RspGmCertQryNotify?.Invoke(resp, 3, true);
            }
            else
            {
                ///返回错误信息
                var resp = new RspGmCertQry();
                resp.ErrorNo = iret;
                resp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + ClientTradeApiMgr.GetIntance().TradeApi(user).GetApiErrorMsg(iret);
                RspGmCertQryNotify?.Invoke(resp, 3, true);
            }
            return iret;
        }

        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="pszCertID"></param>
        /// <returns></returns>
        public int ReqGmCertRevoke(string pszCertID, UserBase user)
        {
            var iret = ClientTradeApiMgr.GetIntance().TradeApi(user).ReqGmCertRevoke(pszCertID);
            if (iret == 0)
            {
                var resp = new RspGmCertQry();
                resp.ErrorNo = 0;
                RspGmCertQryNotify?.Invoke(resp, 4, true);
            }
            else
            {
                var resp = new RspGmCertQry();
                resp.ErrorNo = iret;
                resp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + ClientTradeApiMgr.GetIntance().TradeApi(user).GetApiErrorMsg(iret);
                RspGmCertQryNotify?.Invoke(resp, 4, true);
            }
            return iret;
        }

        /// <summary>
        /// 延期
        /// </summary>
        /// <returns></returns>
        public int ReqGmCertDelay(UserBase user)
        {
            var iret = ClientTradeApiMgr.GetIntance().TradeApi(user).ReqGmCertDelay();
            if (iret == 0)
            {
                var resp = new RspGmCertQry();
                resp.ErrorNo = 0;
                RspGmCertQryNotify?.Invoke(resp, 5, true);
            }
            else
            {
                var resp = new RspGmCertQry();
                resp.ErrorNo = iret;
                resp.ErrorInfo = ResourceUtility.LoadString("strFailedReason") + ClientTradeApiMgr.GetIntance().TradeApi(user).GetApiErrorMsg(iret);
                RspGmCertQryNotify?.Invoke(resp, 5, true);
            }
            return iret;
        }

        /// <summary>
        /// 期权询价
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public int OptQuoteInsert(ReqForQuoteInsert req, UserBase user)
        {
            // The reply is only logged as success or failure text; no event is raised. A null user
            // or a user without API gives -1.
            if (user != null)
            {
                return ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqForQuoteInsert(req, (rsp, isEnd) =>
                {
                    if (rsp.ErrorNo == 0)
                    {
                        NLogger.LogBusiBasic(string.Format(ResourceUtility.LoadString("strInquirySuccess")), "");
                    }
                    else
                    {
                        NLogger.LogBusiError(string.Format(ResourceUtility.LoadString("strInquiryFail"),
                            rsp.ErrorNo, rsp.ErrorInfo), "");
                    }
                }) ?? -1;
            }
            return -1;
        }
        #endregion

        #region 计算波动率
        public double GetHistoryVolatility(string code, string exchange, int days)
        {
            return OptionGreeksCalc.GetInstance().GetHistoryVolatility(code, exchange, days);
        }
        #endregion
    }

}
