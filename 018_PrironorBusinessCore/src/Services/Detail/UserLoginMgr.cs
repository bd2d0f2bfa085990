/*
 * Keeps the shared login state for trading accounts and derives trader, product, strategy and
 * fund-account views from the account data those logins return. Login and the combined list Login
 * both pass through AccountLogin. AccountLogin builds or reuses a UserAccount, stores it in
 * _loginUsers, starts the quote services and starts the trade API login. ReqAccInfos,
 * ReqStrategyInfos and ReqAvailableStrategyInfo fill RspAccInfos and strategyInfos from streamed
 * responses and report each response to RmRequest. SystemInit then runs once to merge strategies
 * into the account rows and start code tables, calculation and greeks. The lazy getters cache
 * their results until ClearData empties them, and version "3.1" reads strategyInfos instead of
 * RspAccInfos.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Prironor.Api.CmdApi.Mgr;
using Prironor.Api.HQAPI.Services;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Calc;
using Prironor.Business.Core.Pub;
using Prironor.Business.Core.User;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.Log;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;

namespace Prironor.Business.Core.Services.Detail
{
    /// <summary>
    /// Single shared instance that owns the logged-in accounts, their API hookups and the caches
    /// built from the account and strategy queries.
    /// </summary>
    public class UserLoginMgr : IUserMgrBase
    {
        /// <summary>
        /// Created when the type loads; GetInstance returns it, and the lazy getters read
        /// RspAccInfos through it.
        /// </summary>
        private static UserLoginMgr _UserLoginMgr = new UserLoginMgr();

        /// <summary>
        /// Serializes the check-then-fill of _AllFundAccount so concurrent readers of
        /// AllFundAccount cannot append the grouped accounts twice.
        /// </summary>
        private object _lockFundAccount = new object();
        private AutoResetEvent waitEvent = new AutoResetEvent(false);

        /// <summary>
        /// Replaced by the configured trade-server collection on each AccountLogin and searched
        /// there by ServerKey.
        /// </summary>
        private ObservableCollection<ServerConfig> servelst = new ObservableCollection<ServerConfig>();

        /// <summary>
        /// Receives every completed request through RmRequest, alongside the user's reconnect pool
        /// if it has one; Reset by ClearData.
        /// </summary>
        internal BasicDataPool BasicData = new BasicDataPool();

        /// <summary>
        /// One entry per account-relation response that has a trader id or fund account;
        /// AccountStrategyMerger later expands it to one entry per matching strategy. It is the
        /// source for most views below.
        /// </summary>
        internal List<RspAccInfoRelation> RspAccInfos = new List<RspAccInfoRelation>();
        /// <summary>
        /// Cleared and refilled by ReqStrategyInfos and extended by ReqAvailableStrategyInfo; under
        /// version "3.1" it replaces RspAccInfos as the source of strategy and product views.
        /// </summary>
        private List<RspStrategy> strategyInfos = new List<RspStrategy>();
        private List<RspProduct> productInfos = new List<RspProduct>();
        private List<CombProduct> _combProductList = new List<CombProduct>();
        /// <summary>
        /// Keyed by TraderId and filled on first read of TraderProductDict; each trader gets its
        /// own CombProduct objects.
        /// </summary>
        private Dictionary<string, TraderProducts> traderProductDict = new Dictionary<string, TraderProducts>();

        /// <summary>
        /// Per-trader cache of GetFundAccountsByTraderID results; once a key exists its list is
        /// returned as is, even when empty.
        /// </summary>
        private Dictionary<string, List<UserBase>> TraderUserBases = new Dictionary<string, List<UserBase>>();
        private Dictionary<string, List<UserBase>> ProductUserBases = new Dictionary<string, List<UserBase>>();

        internal List<RspQryEnableAccount> ProdTradeUnitMaps = new List<RspQryEnableAccount>();

        // 登陆中的账户
        private SortedDictionary<String, UserAccount> _loginUsers;

        /// <summary>
        /// Turns true at the end of SystemInit. While false, Login takes the main ids and system
        /// type from the request, and OnUserStatusChangedNotify skips per-user calculation setup.
        /// </summary>
        private bool systemInited;
        /// <summary>
        /// Raised last in OnApiConnected with the same status object that was published to the
        /// event aggregator.
        /// </summary>
        public Action<ConnectStatus> ApiConnectStatusChanged;

        // 登录的第一个账户
        private UserBase _cmdUser;
        private object _lockObj;

        // 连接异常但不需要重新登录账户
        internal ConcurrentDictionary<UserBase, BasicDataPool> reConnectPool;

        #region -- combine

        /// <summary>
        /// Set true only by the list overload of Login, which logs in several accounts as one
        /// combined session.
        /// </summary>
        public bool IsCombi { get; set; }
        public String MainOperatorNo { get; set; }
        public String MainAccountName { get; set; }
        public String MainAccountID { get; set; }
        /// <summary>The account of the latest single login asked for (the login window's).</summary>
        internal String LastLoginAccount { get; private set; }

        /// <summary>
        /// Groups RspAccInfos by trader id and name, giving one TraderInfo per pair with Value
        /// "--". For example, three rows for (T1, "A") and one for (T2, "B") give two entries. An
        /// empty result is rebuilt on every read.
        /// </summary>
        public List<TraderInfo> AllTraderInfos
        {
            get
            {
                if (_AllTraderInfos == null || _AllTraderInfos.Count == 0)
                {
                    var list = GetInstance().RspAccInfos;

                    _AllTraderInfos = list.GroupBy(p => new { p.TraderId, p.TraderName }).Select(p => new TraderInfo() { TraderID = p.Key.TraderId, Name = p.Key.TraderName, Value = "--" }).ToList();
                }
                return _AllTraderInfos;
            }
        }
        /// <summary>
        /// Set when the last strategy response arrives without error; AccountStrategyMerger does
        /// nothing until it is true.
        /// </summary>
        private bool obtainedStrategy;

        private List<RspStrategy> _StrategyList;
        private List<TraderInfo> _AllTraderInfos;
        private List<RspProduct> _AllProducts;
        private List<UserBase> _AllFundAccount;

        /// <summary>
        /// Under "3.1" the cache becomes the strategyInfos list itself, so clearing one clears the
        /// other. Otherwise it groups RspAccInfos by trader, combi number, combi name and product,
        /// then drops groups with a blank combi number. An empty cache is rebuilt on the next call.
        /// </summary>
        public List<RspStrategy> GetStrategyList()
        {
            if (_StrategyList == null || _StrategyList.Count == 0)
            {
                if (SystemVersion == "3.1")
                {
                    _StrategyList = strategyInfos;
                }
                else
                {
                    var list = GetInstance().RspAccInfos;

                    _StrategyList = list.GroupBy(p => new { p.TraderId, p.PtcombiNo, p.CombiName, p.ProdAccount, p.ProductName })
                        .Select(p => new RspStrategy() { TraderId = p.Key.TraderId, CombiNo = p.Key.PtcombiNo, CombiName = p.Key.CombiName, ProductAccount = p.Key.ProdAccount, ProductName = p.Key.ProductName }).Where(p => !string.IsNullOrWhiteSpace(p.CombiNo)).ToList();
                }
            }
            // A new list is returned each call, so callers can add or remove items without
            // touching the cache.
            return _StrategyList.ToList();
        }

        /// <summary>
        /// Under "3.1" it groups strategyInfos by product account, name and trade account;
        /// otherwise RspAccInfos by product account, name, fund account and broker. A product with
        /// two fund accounts therefore yields two entries.
        /// </summary>
        public List<RspProduct> AllProducts
        {
            get
            {
                if (_AllProducts == null || _AllProducts.Count == 0)
                {
                    if (SystemVersion == "3.1")
                    {
                        _AllProducts = strategyInfos.GroupBy(p => new { p.ProductAccount, p.ProductName, p.TradeAccount }).Select(
                            p => new RspProduct() { ProdAccount = p.Key.ProductAccount, ProductName = p.Key.ProductName, FundAccount = p.Key.TradeAccount }).ToList();
                    }
                    else
                    {
                        var list = GetInstance().RspAccInfos;

                        _AllProducts = list.GroupBy(p => new { p.ProdAccount, p.ProductName, p.FundAccount, p.BrokerId })
                        .Select(p => new RspProduct() { ProdAccount = p.Key.ProdAccount, ProductName = p.Key.ProductName, FundAccount = p.Key.FundAccount, BrokerId = p.Key.BrokerId }).ToList();
                    }
                }
                return _AllProducts;
            }
        }

        /// <summary>
        /// Flattens the products of every trader. The same product under two traders appears twice,
        /// because each TraderProducts holds its own CombProduct.
        /// </summary>
        public List<CombProduct> CombProductList
        {
            get
            {
                if (_combProductList == null || _combProductList.Count < 1)
                {
                    // Reading TraderProductDict here builds it first if it is still empty.
                    foreach (var item in TraderProductDict.Values)
                    {
                        _combProductList.AddRange(item.ProductDict.Values);
                    }
                }
                return _combProductList;
            }
        }
        /// <summary>
        /// Under "3.1" traderId is ignored, and every product in strategyInfos is listed with its
        /// distinct combis. Other versions return that trader's products, or an empty list when the
        /// trader is unknown.
        /// </summary>
        public List<CombProduct> GetProductByTraderId(string traderId)
        {
            var list = new List<CombProduct>();
            if (SystemVersion == "3.1")
            {
                list = strategyInfos.GroupBy(p => new { p.ProductAccount, p.ProductName }).Select(p => new CombProduct() { ProdAccount = p.Key.ProductAccount, ProductName = p.Key.ProductName, StrategyNameList = strategyInfos.Where(s => s.ProductAccount == p.Key.ProductAccount).GroupBy(st => new { st.CombiNo, st.CombiName }).Select(st => new StrategyNameInfo() { CombNo = st.Key.CombiNo, CombName = st.Key.CombiName }).ToList() }).ToList();
            }
            else if (TraderProductDict.ContainsKey(traderId))
            {
                var ti = TraderProductDict[traderId];
                list.AddRange(ti.ProductDict.Values);
            }
            return list;
        }
        /// <summary>
        /// Under "3.1" traderId is ignored. Otherwise it filters _StrategyList, which is only
        /// filled once GetStrategyList has run; before that the result is empty.
        /// </summary>
        public List<RspStrategy> GetStrategysByTraderId(string traderId)
        {
            var list = new List<RspStrategy>();
            if (SystemVersion == "3.1")
            {
                list = strategyInfos.GroupBy(p => new { p.CombiNo, p.CombiName }).Select(p => new RspStrategy() { CombiNo = p.Key.CombiNo, CombiName = p.Key.CombiName }).ToList();
            }
            else if (_StrategyList != null)
            {
                list = _StrategyList.Where(s => s.TraderId == traderId).ToList();
            }
            return list;
        }
        /// <summary>
        /// Only version "3.1" produces results: the distinct combis whose TradeAccount equals
        /// fundAcc. Every other version returns an empty list.
        /// </summary>
        public List<RspStrategy> GetStrategysByFundAccount(string fundAcc)
        {
            var list = new List<RspStrategy>();
            if (SystemVersion == "3.1")
            {
                list = strategyInfos.Where(s => s.TradeAccount == fundAcc).GroupBy(p => new { p.CombiNo, p.CombiName }).Select(p => new RspStrategy() { CombiNo = p.Key.CombiNo, CombiName = p.Key.CombiName }).ToList();
            }
            return list;
        }

        /// <summary>
        /// When empty, each RspAccInfos row is merged in: the trader entry is fetched or created,
        /// then the row's product, account and strategy are added to it.
        /// </summary>
        public Dictionary<string, TraderProducts> TraderProductDict
        {
            get
            {
                if (traderProductDict == null || traderProductDict.Count == 0)
                {
                    foreach (var item in GetInstance().RspAccInfos)
                    {
                        var traderProduct = GetTraderProducts(item);
                        SetCombProduct(traderProduct, item);
                    }
                }
                return traderProductDict;
            }
        }

        /// <summary>
        /// Merges one relation row into a trader's products. It gets or creates the CombProduct by
        /// ProdAccount, adds a UserBase unless one with the same GetUserKey exists, and adds the
        /// combi unless its number is present. Example: two rows with the same product and fund
        /// account but combis C1 and C2 give one product with one broker account and two strategy
        /// names.
        /// </summary>
        private void SetCombProduct(TraderProducts traderProduct, RspAccInfoRelation product)
        {
            CombProduct combProduct = null;
            if (!traderProduct.ProductDict.ContainsKey(product.ProdAccount))
            {
                combProduct = new CombProduct();
                combProduct.ProdAccount = product.ProdAccount;
                combProduct.ProductName = product.ProductName;
                traderProduct.ProductDict.Add(combProduct.ProdAccount, combProduct);
            }
            else
            {
                combProduct = traderProduct.ProductDict[product.ProdAccount];
            }

            if (!combProduct.BrokerAccountList.Exists(obj => obj.GetUserKey() == product.GetUserKey()))
            {
                var userBase = new UserBase();
                userBase.ServiceConfigIP = product.ServiceConfigIP;
                userBase.OperatorNo = product.OperatorNo;
                userBase.Password = product.Password;
                userBase.AccountID = product.FundAccount;
                userBase.BrokerID = product.BrokerId;
                userBase.AccountName = product.ClientName;
                userBase.AssetProp = product.AssetProp;
                userBase.BusiType = AssetProp2BusiType(product.AssetProp);
                // The three values are joined with no separator between them.
                userBase.BusiName = product.FundAccount + product.ClientName + product.CompanyName;
                combProduct.BrokerAccountList.Add(userBase);
            }

            if (!combProduct.StrategyNameList.Exists(obj => obj.CombNo == product.PtcombiNo))
            {
                var strategyNameInfo = new StrategyNameInfo();
                strategyNameInfo.CombNo = product.PtcombiNo;
                strategyNameInfo.CombName = product.CombiName;
                combProduct.StrategyNameList.Add(strategyNameInfo);
            }
        }

        /// <summary>
        /// Get-or-create by TraderId; the TraderName from the first row seen for that id is kept.
        /// </summary>
        private TraderProducts GetTraderProducts(RspAccInfoRelation product)
        {
            TraderProducts traderProduct = null;
            if (!traderProductDict.ContainsKey(product.TraderId))
            {
                traderProduct = new TraderProducts(product.TraderId, product.TraderName);
                traderProductDict.Add(product.TraderId, traderProduct);
            }
            else
            {
                traderProduct = traderProductDict[product.TraderId];
            }
            return traderProduct;
        }

        /// <summary>
        /// Built under the lock from RspAccInfos, grouped by the eight account and login fields.
        /// Each group becomes a SubUserBase carrying the operator's SessionID, and its TraderID and
        /// SubsysId come from the group's first row. With no operator logged in, a new empty list
        /// is returned and nothing is cached.
        /// </summary>
        internal List<UserBase> AllFundAccount
        {
            get
            {
                lock (_lockFundAccount)
                {
                    if (_AllFundAccount == null || _AllFundAccount.Count == 0)
                    {
                        // The operator supplies the SessionID stamped on every fund account, so
                        // the list is not built without one.
                        var opr = GetUserOperator();
                        if (opr == null)
                        {
                            return new List<UserBase>();
                        }
                        //遍历 RspAccInfoRelation 获取 资金账号信息 
                        _AllFundAccount.AddRange(GetInstance().RspAccInfos.GroupBy(p => new { p.FundAccount, p.ServiceConfigIP, p.OperatorNo, p.Password, p.BrokerId, p.ClientName, p.CompanyName, p.AssetProp }).Select(p =>
                         new SubUserBase()
                         {
                             AccountID = p.Key.FundAccount,
                             ServiceConfigIP = p.Key.ServiceConfigIP,
                             OperatorNo = p.Key.OperatorNo,
                             Password = p.Key.Password,
                             BrokerID = p.Key.BrokerId,
                             AccountName = p.Key.ClientName,
                             Remark = ConfigManager.GetInstance().AccountConfig.GetAccountRemark(p.Key.OperatorNo, p.Key.FundAccount),
                             AssetProp = p.Key.AssetProp,
                             BusiType = AssetProp2BusiType(p.Key.AssetProp),
                             TraderID = p.FirstOrDefault()?.TraderId,//第一个交易单元
                             SubsysId = p.FirstOrDefault().SubsysId,
                             SessionID = opr.SessionID,
                         }).ToList());
                    }
                }
                return _AllFundAccount;
            }
        }

        public List<RspAccInfoRelation> GetRspAccInfosByTraderID(string tradeID)
        {
            return RspAccInfos.Where(p => p.TraderId == tradeID).ToList();
        }

        /// <summary>
        /// The first call for a trader caches its filtered list. If AllFundAccount is empty at that
        /// moment, the empty list stays cached until ClearData clears TraderUserBases.
        /// </summary>
        public List<UserBase> GetFundAccountsByTraderID(string traderID)
        {
            if (TraderUserBases.ContainsKey(traderID))
            {
                return TraderUserBases[traderID];
            }
            var opr = GetUserOperator();
            var list = AllFundAccount.Where(p => p.TraderID == traderID).ToList();
            TraderUserBases[traderID] = list;
            return list;
        }

        /// <summary>
        /// Sends one hold query per strategy from GetStrategyList, each with its combi number and
        /// trader id, on the operator's session.
        /// </summary>
        private void GetCombiHold()
        {
            foreach (var item in GetStrategyList())
            {
                StrategyMgr.GetInstance().QryStrategyHold(new ReqQryField() { CombiNo = item.CombiNo, TraderId = item.TraderId }, GetUserOperator());
            }
        }
        #endregion

        /// <summary>
        /// 获取 UserLoginMgr 单实例
        /// </summary>
        /// <returns></returns>
        public static UserLoginMgr GetInstance()
        {
            return _UserLoginMgr;
        }

        /// <summary>
        /// 登陆账户属性
        /// </summary>
        public BusiType BusiType { get; set; }
        /// <summary>
        /// Taken from the trade server's config by the first Login before SystemInit; BusiType is
        /// then derived from it.
        /// </summary>
        public SystemType SystemType { get; set; }
        /// <summary>
        /// Written by Login before init and again by every AccountLogin, so the server of the
        /// latest login decides. The value "3.1" switches the views to strategyInfos.
        /// </summary>
        public String SystemVersion { get; set; }
        public Boolean TellerMode { get; set; }

        /// <summary>
        /// 获取用户状态
        /// </summary>
        public UserStatus OprStatus { get; set; }

        /// <summary>
        /// 私有构造函数
        /// </summary>
        private UserLoginMgr()
        {
            // Starts as a non-combined, not-logged-in session with empty main ids.
            IsCombi = false;
            MainOperatorNo = String.Empty;
            MainAccountName = String.Empty;
            MainAccountID = String.Empty;
            OprStatus = UserStatus.Un_Login;

            _lockObj = new object();

            _loginUsers = new SortedDictionary<String, UserAccount>();
            reConnectPool = new ConcurrentDictionary<UserBase, BasicDataPool>();

            // Starts as an empty list because AllFundAccount appends to it rather than assigning a
            // new one.
            _AllFundAccount = new List<UserBase>();
        }

        /// <summary>
        /// Marks a request as done in the user's reconnect pool, if the user has one, and always in
        /// BasicData; isOnly is passed through unchanged.
        /// </summary>
        internal void RmRequest(string str, UserBase user, ResponseInfo info, bool isOnly = false)
        {
            BasicDataPool userPool = null;
            if (reConnectPool.TryGetValue(user, out userPool))
            {
                userPool?.RmRequest(str, user, info, isOnly);
            }
            BasicData.RmRequest(str, user, info, isOnly);
        }


        /// <summary>
        /// 系统数据初始化
        /// </summary>
        public void SystemInit()
        {
            // Runs only once; systemInited is never reset in this class, so later calls do
            // nothing.
            if (!systemInited)
            {
                // While the status is Logoning, OnApiDisconnected publishes disconnect notices;
                // after the status changes at the end of this method it stops doing so.
                OprStatus = UserStatus.Logoning;
                //1 初始化公共数据
                var lstUsers = GetAllLoginUser();
                // The command channel is used only when exactly one account is logged in, with the
                // command server whose key is "cmd".
                if (lstUsers.Count() == 1)
                {
                    _cmdUser = lstUsers.FirstOrDefault();
                    var server = ConfigManager.GetInstance().ServerXmlConfig.CmdServer.FirstOrDefault(p => p.ServerKey == "cmd");
                    if (server != null)
                    {
                        ClientService.GetInstance().InitCmd(_cmdUser, server);
                        // SubscribeCmd reports "SubscribeCmd" as finished through RmRequest
                        // whether or not it subscribed.
                        SubscribeCmd(_cmdUser);
                    }
                }
                // Must run before the views are first built from RspAccInfos, since it rewrites
                // that list; it also starts the per-strategy hold queries.
                AccountStrategyMerger();
                NLogger.LogSysInfo("DataReady", "SystemInit");

                // Sends an empty entrust request with a no-op callback on the first login user's
                // trade API; the reply is ignored, and nothing is sent if no API is found.
                var user = lstUsers.FirstOrDefault();
                ClientTradeApiMgr.GetIntance().TradeApi(user)
                ?.ReqEntrust(new ReqEntrustField(), (a, b) => { });

                // 1.2.获取所有代码表
                CoreDataService.GetCoreDataInstance().ThreadStart();
                // Code tables are loaded before the calculation engine starts, and InitCalc runs
                // for the current trade date.
                NLogger.LogSysDebug("RefreshAllCodes", "CodeInfoInitRecv");
                PublicDataService.GetInstance().RefreshAllCodes();
                NLogger.LogSysInfo("DataReady", "InitCalc");
                //2 初始化核心计算模块
                CoreCalcService.GetInstance().InitCalc(PBoxContext.TradeDate);

                // 初始化 期权greeks
                OptionGreeksCalc.GetInstance().Init();
                // Set before the status becomes Logined, so later DataInited notices go through
                // the per-user calculation path.
                systemInited = true;
                // The login ends here: quote pushes and the fund timer run from now on.
                OprStatus = UserStatus.Logined;
            }
        }
        /// <summary>
        /// The password is replaced by its encrypted form unless encryption returns an empty
        /// string. Before SystemInit, the account becomes the main id and the system type, teller
        /// mode and version come from the selected trade server. BusiType is derived from
        /// SystemType even when the server key matches nothing.
        /// </summary>
        public void Login(ReqLoginField req)
        {
            String pwd = req.Password.Encrypt();
            if (!String.IsNullOrEmpty(pwd))
            {
                req.Password = pwd;
            }
            if (!systemInited)
            {
                MainOperatorNo = req.AccountContent;
                MainAccountName = req.AccountContent;
                MainAccountID = req.AccountContent;

                var server = ConfigManager.GetInstance().ServerXmlConfig.TradeServer.FirstOrDefault(p => p.ServerKey == req.ServerKey);
                if (server != null)
                {
                    SystemType = server.GetSystemType();
                    TellerMode = server.TellerMode;

                    SystemVersion = server.Version;
                }
                BusiType = SystemType.SystemType2BusiType();
            }
            LastLoginAccount = req.AccountContent;
            AccountLogin(req);
        }
        /// <summary>
        /// Combined login: the main ids become the localized "strComAcc" string. Each request is
        /// copied with its encrypted password, SessionID and InputContent '1', then logged in
        /// through AccountLogin.
        /// </summary>
        public void Login(List<ReqLoginField> reqs)
        {
            MainAccountID = ResourceUtility.LoadString("strComAcc");
            MainOperatorNo = MainAccountID;
            MainAccountName = MainAccountID;
            BusiType = BusiType.Comm_Combine;
            IsCombi = true;

            foreach (var item in reqs)
            {
                var req = new ReqLoginField();
                req.AccountContent = item.AccountContent;
                req.Password = item.Password.Encrypt();
                req.ServerKey = item.ServerKey;

                //组合登录后重连为交易员；必须赋值，否则进不了交易查询
                req.InputContent = '1';
                req.SessionID = item.SessionID;

                AccountLogin(req);
            }

        }
        /// <summary>
        /// Returns early when the account is already logging in, logged in or data-inited, or when
        /// the server key is not configured. A new account gets its handlers wired; an existing
        /// one, for example after a failed attempt, has its API released and is removed before
        /// being reconfigured.
        /// </summary>
        private void AccountLogin(ReqLoginField req)
        {
            // 取服务配置信息
            servelst = ConfigManager.GetInstance().ServerXmlConfig.TradeServer;

            // 获取登录账户信息
            UserAccount acct = null;
            // When no account matches, FirstOrDefault gives the default pair, whose Value is null,
            // so acct stays null.
            var kv = _loginUsers.FirstOrDefault(x => x.Value.AccountID == req.AccountContent);
            acct = kv.Value;
            if (acct != null)
            {
                if (acct.Stauts == UserStatus.Logoning || acct.Stauts == UserStatus.Logoned || acct.Stauts == UserStatus.DataInited)
                {
                    return;
                }
            }

            // 添加服务配置
            ServerConfig server = servelst.FirstOrDefault(o => o.ServerKey == req.ServerKey);
            if (server == null)
            {
                return;
            }

            #region -- 2.1 设置连接信息 --
            if (acct == null)
            {
                acct = new UserAccount(req, server);
                // Each handler is removed before it is added, so it is never attached twice to the
                // same account.
                acct.LoginingNotify -= OnUserLoginingNotify;
                acct.LoginingNotify += OnUserLoginingNotify;
                acct.UserStatusChanged -= OnUserStatusChangedNotify;
                acct.UserStatusChanged += OnUserStatusChangedNotify;
            }
            else
            {
                // Releases the old trade API and removes the entry by its current ApiMapKey before
                // the fields are reset below.
                RemoveUser(acct);
            }

            acct.OperatorNo = req.AccountContent;
            acct.AccountID = req.AccountContent;
            acct.OpEntrustWay = server.GetEntrustType();
            acct.Password = req.Password;
            acct.PasswordType = req.PasswordType;
            acct.InputContent = req.InputContent;
            acct.ServerMapKey = req.ServerMapKey;
            acct.ServerKey = req.ServerKey;
            // Every attempt starts as Un_Login, which OnApiConnected checks before calling
            // SetEvent on a refresh.
            acct.Stauts = UserStatus.Un_Login;
            acct.BrokerID = server.BrokerID;
            acct.ServiceConfigIP = server.IP;
            acct.SysType = server.SysType;
            acct.CalcMode = server.CalcMode;
            acct.SysAction = server.SysAction;
            acct.IsTradeCalc = server.TradeCalc;
            acct.SessionID = req.SessionID;
            acct.BusiType = server.SysType.SystemType2BusiType();
            // The account id is passed as both arguments of the remark lookup.
            acct.Remark = ConfigManager.GetInstance().AccountConfig.GetAccountRemark(acct.AccountID, acct.AccountID);

            // Stored under ApiMapKey after all fields are set. The dictionary is sorted, so
            // GetAllLoginUser and the FirstOrDefault lookups see accounts in key order.
            _loginUsers[acct.ApiMapKey] = acct;

            SystemVersion = server.Version;
            ObservableCollection<ServerConfig> hqServers = ConfigManager.GetInstance().ServerXmlConfig.ExtQuoteServer;
            // Uses the ext-quote server named by ExtQuoteKey and falls back to the first
            // configured one; with none configured, that service is not started.
            var hqServer = hqServers.FirstOrDefault(p => p.ServerKey == server.ExtQuoteKey);
            if (hqServer == null)
            {
                hqServer = hqServers.FirstOrDefault();
            }
            if (hqServer != null)
            {
                HQServiceMgr.GetInstance().InitExtHqService(hqServer);
            }
            // The quote service starts only when a quote server has exactly this server's
            // QuoteKey; there is no fallback.
            var quoteServer = ConfigManager.GetInstance().ServerXmlConfig.QuoteServer.FirstOrDefault(p => p.ServerKey == server.QuoteKey);
            if (quoteServer != null)
            {
                IniQuoteService(quoteServer, acct);
            }

            #endregion

            #region -- 2.2 交易接口登录 --
            // 交易接口 初始化
            ClientTradeApiMgr.GetIntance().Init(acct, server);
            // The API is fetched after Init has set it up for this account, and acct.Init starts
            // the login with the optional PIN code.
            ClientTradeApi tradeApi = ClientTradeApiMgr.GetIntance().TradeApi(acct);
            acct.Init(tradeApi, req.PinCode);

            #endregion
        }
        /// <summary>
        /// 服务改变提醒
        /// </summary>
        /// <param name="tuser"></param>
        /// <param name="rspx"></param>
        private void CallChangeError(UserBase tuser, RspLogin rspx)
        {
            // Acts only when the user's server has changed. It shows "[server name] error info" on
            // the UI thread through Dispatcher.Invoke, and the name part is empty when the server
            // key is unknown.
            if (tuser.IsServerChanged)
            {
                var sInfo = ConfigManager.GetInstance().ServerXmlConfig.TradeServer.FirstOrDefault(x => x.ServerKey == tuser.ServerKey);
                var msg = "[" + sInfo?.Name + "] " + rspx.ErrorInfo;
                System.Windows.Application.Current.Dispatcher.Invoke(new System.Action(() =>
                {
                    HsMessageBox.Show(msg, "提示", MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.OK);
                })
                );
            }
        }

        /// <summary>
        /// Subscribes only when exactly one account is logged in. The three handlers forward
        /// general, order and risk-signal command pushes to ClientService.
        /// </summary>
        private void SubscribeCmd(UserBase user)
        {
            if (_loginUsers.Count == 1)
            {
                ClientCmdApiMgr.GetIntance().GetCmdApi()?.Subscribe(
                    (TradeCmd push) => { ClientService.GetInstance().OnRtnCmd(push); }, //普通广播
                    (TradeCmdOrder push) => { ClientService.GetInstance().OnRtnCmdOrder(push); }, // 委托广播
                    (TradeCmd push, char risk, String count) => { ClientService.GetInstance().OnRtnCmdRisk(push, risk, count); }//风控信号
                );
            }

            //deal
            RmRequest("SubscribeCmd", user, new ResponseInfo() { ErrorNo = 0, ErrorInfo = "", isFinish = true });
        }

        /// <summary>
        /// 获取账户接口
        /// </summary>
        /// <returns></returns>
        internal List<UserBase> GetUserBases()
        {
            // All logged-in accounts except the futures special accounts and the operator.
            return _loginUsers.Values.Where(p => p.BusiType != BusiType.FutsSpecAcc && p.BusiType != BusiType.Operator).Cast<UserBase>().ToList();
        }

        internal List<UserBase> GetBusiUserBases(BusiType busiType)
        {
            return _loginUsers.Values.Where(s => s.BusiType == busiType).Cast<UserBase>().ToList();
        }

        /// <summary>
        /// 获取账户接口
        /// </summary>
        /// <returns></returns>
        internal List<UserBase> GetUserBase(BusiType busiType, string account = "")
        {
            // A blank account returns every account of that busi type; otherwise both the account
            // id and the busi type must match.
            if (string.IsNullOrWhiteSpace(account))
            {
                return _loginUsers.Values.Where(p => p.BusiType == busiType).Cast<UserBase>().ToList();
            }
            return _loginUsers.Values.Where(p => p.AccountID == account && p.BusiType == busiType).Cast<UserBase>().ToList();
        }

        /// <summary>
        /// With the default argument it matches only an account whose AccountID is empty.
        /// </summary>
        internal UserBase GetUserBase(string account = "")
        {
            return _loginUsers.Values.FirstOrDefault(p => p.AccountID == account);
        }

        /// <summary>
        /// The first operator in key order, or null when none is logged in; AllFundAccount then
        /// returns an empty list.
        /// </summary>
        internal UserBase GetUserOperator()
        {
            return _loginUsers.Values.FirstOrDefault(p => p.BusiType == BusiType.Operator);
        }

        internal List<UserBase> GetAllLoginUser()
        {
            return _loginUsers.Values.Cast<UserBase>().ToList();
        }

        /// <summary>
        /// Set only when SystemInit ran with exactly one login user; otherwise null.
        /// </summary>
        internal UserBase GetUserCmd()
        {
            return _cmdUser;
        }

        /// <summary>
        /// Under a lock on the login dictionary it releases every trade API, then the quote and
        /// command APIs. It then empties the accounts and every cache, so the lazy getters rebuild
        /// on next read, and clears the order, trade, hold and public data services.
        /// </summary>
        internal void ClearData()
        {
            lock (_loginUsers)
            {
                foreach (var item in _loginUsers.Values)
                {
                    // 释放 交易接口
                    ClientTradeApiMgr.GetIntance().ReleaseApi(item);
                }

                HQServiceMgr.GetInstance().ReleaseApi();
                ClientCmdApiMgr.GetIntance().ReleaseApi();

                _loginUsers.Clear();

                _AllFundAccount?.Clear();
                _AllTraderInfos?.Clear();
                _StrategyList?.Clear();
                _AllProducts?.Clear();
                _combProductList?.Clear();
                traderProductDict?.Clear();
                TraderUserBases?.Clear();
                ProductUserBases?.Clear();
                ProdTradeUnitMaps?.Clear();
                RspAccInfos?.Clear();

                PublicDataService.GetInstance().ClearData();
                TradeOrderMgr.GetInstance().ClearOrderArray();
                TradeOrderMgr.GetInstance().ClearTradeArray();
                HoldsMgr.GetInstance().ClearAllHolds();
                BasicData.Reset();
            }
        }

        /// <summary>
        /// Each streamed row is reported to RmRequest and to callBack before its error is checked,
        /// so callers see failures too. A row is kept when it has a trader id or a fund account.
        /// After the last successful row, the operator's limits are queried.
        /// </summary>
        internal void ReqAccInfos(UserBase opr, Action<RspTaskInfo> callBack = null)
        {
            RspTaskInfo rspTaskInfo = new RspTaskInfo();
            ClientTradeApiMgr.GetIntance().TradeApi(opr)?.ReqAccInfoRelation(new ReqAccInfoRelation(),
                      (RspAccInfoRelation rsp, bool isEnd) =>
                      {
                          //deal
                          RmRequest("ReqAccInfos", opr, new ResponseInfo() { ErrorNo = rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo, isFinish = isEnd });

                          // One RspTaskInfo instance is updated for every row, so a callback that
                          // keeps it sees later rows overwrite it.
                          rspTaskInfo.Finish = isEnd;
                          rspTaskInfo.ErrorNo = rsp.ErrorNo;
                          rspTaskInfo.ErrorInfo = rsp.ErrorInfo;
                          callBack?.Invoke(rspTaskInfo);

                          if (rsp.ErrorNo != 0)
                          {
                              NLogger.LogBusiError(rsp.ErrorNo + ":" + rsp.ErrorInfo);
                              return;
                          }

                          // Both branches add the row; the effect is that rows with neither a
                          // trader id nor a fund account are skipped.
                          if (!string.IsNullOrWhiteSpace(rsp.TraderId))
                          {
                              RspAccInfos.Add(rsp);//组合查询处->WorkWin
                          }
                          else if (!string.IsNullOrWhiteSpace(rsp.FundAccount))
                          {
                              RspAccInfos.Add(rsp);
                          }

                          if (!string.IsNullOrWhiteSpace(rsp.FundAccount))
                          {
                              opr.SetFundAccountInfo(rsp.FundAccount);
                          }

                          // Reached only when the final row has no error, because an error returns
                          // before this point.
                          if (isEnd) //初始化绑定的资金账户的业务权限会用到
                          {
                              FundsService.GetInstance().QryOperatorLimit(new ReqOperatorLimitQry(), opr);
                          }

                      }
                  );
        }
        /// <summary>
        /// Clears strategyInfos before asking, so a repeat query replaces the list, then keeps only
        /// rows with a combi number. obtainedStrategy is set only when the final row has no error.
        /// </summary>
        internal void ReqStrategyInfos(UserBase opr, Action<RspTaskInfo> callBack)
        {
            strategyInfos.Clear();
            RspTaskInfo rspTaskInfo = new RspTaskInfo();
            ClientTradeApiMgr.GetIntance().TradeApi(opr)?.QryStrategyInfo(new ReqStrategyInfo(),
                      (RspStrategy rsp, bool isEnd) =>
                      {
                          //deal
                          RmRequest("ReqStrategyInfos", opr, new ResponseInfo() { ErrorNo = rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo, isFinish = isEnd });

                          rspTaskInfo.Finish = isEnd;
                          rspTaskInfo.ErrorNo = rsp.ErrorNo;
                          rspTaskInfo.ErrorInfo = rsp.ErrorInfo;
                          callBack?.Invoke(rspTaskInfo);

                          if (rsp.ErrorNo != 0)
                          {
                              NLogger.LogBusiError(rsp.ErrorNo + ":" + rsp.ErrorInfo);
                              return;
                          }

                          if (!string.IsNullOrWhiteSpace(rsp.CombiNo))
                          {
                              strategyInfos.Add(rsp);//组合查询处->WorkWin
                          }
                          if (isEnd)
                          {
                              obtainedStrategy = true;
                          }
                      }
                  );
        }
        /// <summary>
        /// Under "3.1", each available combi must already exist in strategyInfos. If that strategy
        /// has no trade account yet, it gets this one; otherwise the response is added as a new row
        /// with the strategy's product and combi name. Example: C1 with a blank account, then
        /// responses C1/F1 and C1/F2, gives C1/F1 plus a new C1/F2 row.
        /// </summary>
        internal void ReqAvailableStrategyInfo(UserBase opr, Action<RspTaskInfo> callBack)
        {
            if (SystemVersion == "3.1")
            {
                RspTaskInfo rspTaskInfo = new RspTaskInfo();
                ClientTradeApiMgr.GetIntance().TradeApi(opr)?.QryAvailableStrategyInfo(new ReqStrategyInfo(),
                          (RspStrategy rsp, bool isEnd) =>
                          {
                              //deal
                              RmRequest("ReqAvailableStrategyInfo", opr, new ResponseInfo() { ErrorNo = rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo, isFinish = isEnd });

                              rspTaskInfo.Finish = isEnd;
                              rspTaskInfo.ErrorNo = rsp.ErrorNo;
                              rspTaskInfo.ErrorInfo = rsp.ErrorInfo;
                              callBack?.Invoke(rspTaskInfo);

                              if (rsp.ErrorNo != 0)
                              {
                                  NLogger.LogBusiError(rsp.ErrorNo + ":" + rsp.ErrorInfo);
                                  return;
                              }

                              if (!string.IsNullOrWhiteSpace(rsp.CombiNo))
                              {
                                  var item = strategyInfos.FirstOrDefault(st => st.CombiNo == rsp.CombiNo);
                                  if (item != null)
                                  {
                                      if (string.IsNullOrEmpty(item.TradeAccount))
                                      {
                                          item.TradeAccount = rsp.TradeAccount;
                                      }
                                      else
                                      {
                                          rsp.ProductAccount = item.ProductAccount;
                                          rsp.ProductName = item.ProductName;
                                          rsp.CombiName = item.CombiName;
                                          strategyInfos.Add(rsp);//组合查询处->WorkWin
                                      }
                                  }
                              }
                          }
                      );
            }
            else
            {
                //deal
                RmRequest("ReqAvailableStrategyInfo", opr, new ResponseInfo() { ErrorNo = 0, ErrorInfo = "", isFinish = true });
                // Other versions have no such query, so the request is reported finished at once
                // with success.
                callBack?.Invoke(new RspTaskInfo() { Finish = true });
            }
        }
        /// <summary>
        /// Starts the quote API for the server's busi type and reattaches the connect and
        /// disconnect handlers without duplicating them.
        /// </summary>
        public void IniQuoteService(ServerConfig hqServer, UserBase tuser = null)
        {
            var quoteApi = HQServiceMgr.GetInstance().InitHq(hqServer.SysType.SystemType2BusiType(), tuser, hqServer);
            if (quoteApi != null)
            {
                quoteApi.OnConnected -= OnApiConnected;
                quoteApi.OnConnected += OnApiConnected;
                quoteApi.OnDisconnected -= OnApiDisconnected;
                quoteApi.OnDisconnected += OnApiDisconnected;
            }
        }

        /// <summary>
        /// Releases the quote API for that busi type only when it exists and is currently
        /// disconnected.
        /// </summary>
        public void ReleaseQuoteServer(ServerConfig hqServer)
        {
            var key = hqServer.SysType.SystemType2BusiType();
            var quoteApi = HQServiceMgr.GetInstance().GetQuoteApi(key);
            if (quoteApi != null && quoteApi.Info.Status == ApiStatus.Disconnected)
            {
                HQServiceMgr.GetInstance().ReleaseApi(key);
            }
        }

        #region -- internal function

        /// <summary>
        /// On a refresh effect for a user still Un_Login, it calls the user's SetEvent. Every
        /// status is then passed to ClientService, published on the event aggregator and raised
        /// through ApiConnectStatusChanged.
        /// </summary>
        private void OnApiConnected(ConnectStatus status)
        {
            if (status.SysEffect == ConstDefine.SystemEffect.Refresh && status.User.Stauts == UserStatus.Un_Login)
            {
                status.User.SetEvent();
            }
            ClientService.GetInstance().SetCmdConnectStatus(status);
            UcfContext.EventAggregator.Publish(status);

            ApiConnectStatusChanged?.Invoke(status);
        }

        /// <summary>
        /// Disconnects are forwarded only during login; after SystemInit sets Logined they are
        /// ignored here.
        /// </summary>
        private void OnApiDisconnected(ConnectStatus status)
        {
            if (OprStatus == UserStatus.Logoning)
            {
                ClientService.GetInstance().SetCmdConnectStatus(status);
                UcfContext.EventAggregator.Publish(status);
            }
        }

        /// <summary>
        /// Logs each quote heartbeat with the user's account id, which is blank when the status has
        /// no user.
        /// </summary>
        private void OnApiHeartCalled(ConnectStatus status)
        {
            NLogger.LogSysDebug(string.Format("[{0}] quoteApi heartbeat", status.User?.AccountID), "");
        }

        /// <summary>
        /// Bad credentials or a failed reconnect remove the account, so the next Login builds a
        /// fresh one. Every notice, including timeouts, is still sent to ClientService.
        /// </summary>
        private void OnUserLoginingNotify(UserBase user, TaskPoolNotice notice, UserStatus status)
        {
            if (status == UserStatus.NameOrPasswordError || status == UserStatus.ReConnectFailed)
            {
                RemoveUser(user);
            }
            // 包括登录超时等
            ClientService.GetInstance().SetRspLogin(user, notice, status);
        }

        /// <summary>
        /// After SystemInit, DataInited also starts per-user calculation and the data-inited
        /// notice. The notice query runs on DataInited in either case, and every status is pushed
        /// on.
        /// </summary>
        private void OnUserStatusChangedNotify(UserBase user, UserStatus status)
        {
            if (systemInited)
            {
                if (status == UserStatus.DataInited)
                {
                    CoreCalcService.GetInstance().InitCalcByUser(user);

                    // 数据初始化完
                    ClientService.GetInstance().SetDataInitedNotify(user);
                }
            }
            // The account is loaded: its notices are asked for once (later ones are pushed).
            if (status == UserStatus.DataInited)
                ClientNoticeMsg.GetInstance().QryClientNotice(user);

            ClientService.GetInstance().PushUserStatusChangedNotify(user, status);
        }

        /// <summary>
        /// Only '0' maps to BuySellFuts; every other value, including '9', 'E' and 'e', maps to
        /// Common.
        /// </summary>
        private BusiType AssetProp2BusiType(char assetProp)
        {
            switch (assetProp)
            {
                case '0':
                    return BusiType.BuySellFuts;
                case '9':
                case 'E':
                case 'e':
                default:
                    return BusiType.Common;
            }
        }

        /// <summary>
        /// Runs only after strategies arrive. Each relation row becomes one row per strategy with
        /// the same operator and trader, taking the product and combi from the strategy, and rows
        /// without a match stay as they are. Example: a T1 row with strategies S1 and S2 becomes
        /// two rows. Holds are queried afterwards.
        /// </summary>
        private void AccountStrategyMerger()//组合查询处
        {
            if (obtainedStrategy)
            {
                // A copy is iterated because RspAccInfos is cleared and refilled inside the loop.
                List<RspAccInfoRelation> temp = new List<RspAccInfoRelation>(RspAccInfos);
                RspAccInfos.Clear();
                foreach (var acct in temp)
                {
                    var sts = strategyInfos.Where(x => x.OperatorNo == acct.OperatorNo && x.TraderId == acct.TraderId);
                    if (sts == null || sts.Count() == 0)
                    {
                        RspAccInfos.Add(acct);
                    }
                    else
                    {
                        foreach (var st in sts)
                        {
                            RspAccInfos.Add(new RspAccInfoRelation()
                            {
                                ServiceConfigIP = acct.ServiceConfigIP, OperatorNo = acct.OperatorNo, Password = acct.Password,
                                TraderId = acct.TraderId, TraderName = acct.TraderName, BranchNo = acct.BranchNo, AccountName = acct.AccountName,
                                AssetProp = acct.AssetProp, PtunitStatus = acct.PtunitStatus, BrokerId = acct.BrokerId, FundAccount = acct.FundAccount,
                                ClientName = acct.ClientName, CompanyName = acct.CompanyName, SubsysId = acct.SubsysId,
                                ProdAccount = st.ProductAccount, ProductName = st.ProductName, PtcombiNo = st.CombiNo, CombiName = st.CombiName
                            });
                        }
                    }
                }
                GetCombiHold();
            }
        }

        /// <summary>
        /// 移除账户接口
        /// </summary>
        /// <param name="user"></param>
        private void RemoveUser(UserBase user)
        {
            // The trade API is released before the entry is removed by ApiMapKey; the account
            // object itself stays with any caller that still holds it.
            ClientTradeApiMgr.GetIntance().ReleaseApi(user);
            // 移除登陆账户
            _loginUsers.Remove(user.ApiMapKey);
        }
        #endregion
    }
}
