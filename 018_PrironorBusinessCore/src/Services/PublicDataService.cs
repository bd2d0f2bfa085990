using HSUCF.WPF.Core;
using Prironor.Api.HQAPI.Services;
using Prironor.Api.TradeApi.Api;
using Prironor.Api.TradeApi.Mgr;
using Prironor.Business.Calc.Services;
using Prironor.Business.Core.Pub;
using Prironor.Business.Core.Services.Detail;
using Prironor.Business.Core.Services.Impl;
using Prironor.Business.Core.Services.Interface;
using Prironor.Common;
using Prironor.Common.Config;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Interface;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCalc;
using Prironor.DataModel.UserComb;
using Prironor.Log;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;

namespace Prironor.Business.Core.Services
{
    /// <summary>
    /// 公有数据服务
    /// </summary>
    public class PublicDataService
    {
        /// <summary>
        /// Created when the type is first touched, so the private constructor runs then. That
        /// constructor subscribes to the event aggregator, hooks the HQ service events and loads
        /// the algorithm plugins; all later access goes through GetInstance.
        /// </summary>
        private static PublicDataService _PublicDataService = new PublicDataService();
        /// <summary>
        /// 证券交易所列表
        /// </summary>
        private List<string> SecuExchange = new List<string>() { "1", "2" };
        /// <summary>
        /// 期货交易所列表
        /// </summary>
        private List<string> FutuExchange = new List<string>() { "F5", "F1", "F2", "F3", "F4", "F6", "combcode", "UserComb" };

        /// <summary>
        /// 股票期权交易所列表
        /// </summary>
        private List<string> SoptExchange = new List<string>() { "10", "20" };

        /// <summary>
        /// Keyed by IAlgoOrder.Name. LoadAlgoOrder fills it, and a second plugin reporting an
        /// already-used name is logged and skipped, so the first one loaded keeps the name.
        /// </summary>
        private Dictionary<string, IAlgoOrder> AlgoOrders = new Dictionary<string, IAlgoOrder>();

        /// <summary>
        /// 交易所品种状态
        /// </summary>
        public ConcurrentDictionary<string, ConcurrentDictionary<string, RspExchangeStatus>> CodeTypeInfoDic = new ConcurrentDictionary<string, ConcurrentDictionary<string, RspExchangeStatus>>();

        /// <summary>
        /// Maps an upper-cased contract code to the spelling the contract query returned. The
        /// ReqCodeInfos callback fills it, and the first spelling seen for an upper-case key is
        /// kept.
        /// </summary>
        public ConcurrentDictionary<string, string> IUVCodeDic;

        /// <summary>
        /// Snapshots whose PriceStep was zero when SetMarket registered them. RefreshAllCodes walks
        /// this collection and derives the step and digits, for combination codes from their legs.
        /// Enumerating a BlockingCollection does not take items out, so entries are revisited on
        /// every refresh.
        /// </summary>
        private BlockingCollection<RspQryHQSnapshot> needPriceStepColl;

        /// <summary>
        /// In-memory registry of user combination models; it is kept in step with the DAO by the
        /// Add, Update and Del user combination methods.
        /// </summary>
        private UserCombContractCache userCombContractInfo;

        /// <summary>
        /// Candle series keyed by a numeric key and then by code; ClearData clears it.
        /// </summary>
        private Dictionary<uint, Dictionary<string, ObservableCollection<RspCandleByRange>>> CodeCandle;

        /// <summary>
        /// Number of snapshots added to Market lists. SetMarket increments it per new entry and
        /// RemoveMarket decrements it. GetAllMarketCode compares it with AllHqInfo.Count to decide
        /// whether the sorted lists need rebuilding.
        /// </summary>
        private int _allCodesCount;

        /// <summary>
        /// Callbacks of users waiting for a contract query, keyed by user. TryAdd keeps only the
        /// first callback per user until the query ends and the entry is removed.
        /// </summary>
        private ConcurrentDictionary<UserBase, Action<RspTaskInfo>> codeCallBacker = new ConcurrentDictionary<UserBase, Action<RspTaskInfo>>();

        /// <summary>
        /// _marketLockObj serializes SetMarket and _hqLockObj serializes SetLastHQ. Each only
        /// excludes other callers of the same method; readers of Market and LastHQ do not take
        /// them.
        /// </summary>
        private object _marketLockObj = new object();
        private object _hqLockObj = new object();

        /// <summary>
        /// Per-business-type contract download state (Reqing, QryFinish). ReqCodeInfos reads it to
        /// avoid a second query while one is running or after one has finished.
        /// </summary>
        internal CodeInfoInit CodeInit = new CodeInfoInit();

        /// <summary>
        /// 品种综合列表
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> AllHqInfo = new ObservableCollection<RspQryHQSnapshot>();
        /// <summary>
        /// AllMarketCodeList mirrors AllHqInfo minus the "UserComb" entries. RefreshAllCodes
        /// rebuilds both. GetAllMarketCode hands out this one, while GetAvailableCodes hands out
        /// AllHqInfo, which also receives user combinations added later.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> AllMarketCodeList = new ObservableCollection<RspQryHQSnapshot>();

        public SelfHQMgr SelfHQMgr = SelfHQMgr.GetInstance();

        /// <summary>
        /// 算法列表
        /// </summary>
        public ObservableCollection<string> AlgoList { get; set; } = new ObservableCollection<string>();

        /// <summary>
        /// Outer key is the market key given to SetMarket (an exchange type, "combcode" or
        /// "UserComb"); inner key is the contract code. Values are the same objects placed in
        /// Market, so an in-place update by NormalCodeUpdate is visible through both.
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<string, RspQryHQSnapshot>> LastHQ = new ConcurrentDictionary<string, ConcurrentDictionary<string, RspQryHQSnapshot>>();
        /// <summary>
        /// Option contracts keyed by string; ClearData clears it.
        /// </summary>
        public Dictionary<string, OptionCode> AllOption = new Dictionary<string, OptionCode>();

        /// <summary>
        /// Option expiry entries built by SetMarket. Each addition replaces the collection with a
        /// new one sorted by ExeEndDate, so a caller holding an earlier reference does not see
        /// later months.
        /// </summary>
        public ObservableCollection<OptionMonth> Month = new ObservableCollection<OptionMonth>();

        /// <summary>
        /// Option underlyings built by SetMarket; GetUnderlyingCodes returns this live collection.
        /// </summary>
        public ObservableCollection<OptionUnderlying> Underlying = new ObservableCollection<OptionUnderlying>();

        /// <summary>
        /// Snapshots of option underlyings keyed by code, filled by SetUnderlyingCodeHQ. SetLastHQ
        /// routes quotes for these codes here before looking at LastHQ, and GetLastHQ falls back to
        /// it when no exchange entry matched.
        /// </summary>
        public Dictionary<string, RspQryHQSnapshot> UnderlyingCodeHQDict = new Dictionary<string, RspQryHQSnapshot>();

        /// <summary>
        /// Underlying, then expiry month, then the option snapshots of that month; SetMarket fills
        /// it for product type '7'.
        /// </summary>
        public ConcurrentDictionary<OptionUnderlying, ConcurrentDictionary<OptionMonth, ObservableCollection<RspQryHQSnapshot>>> AllOptionDic = new ConcurrentDictionary<OptionUnderlying, ConcurrentDictionary<OptionMonth, ObservableCollection<RspQryHQSnapshot>>>();
        /// <summary>
        /// Last top-of-book quote the feed published for each exchange combination code, copied in
        /// SetLastHQ. CalceArbiPrice compares the leg-implied quote against it.
        /// </summary>
        private Dictionary<string, RspQryHQSnapshot> ExchangeCombHq = new Dictionary<string, RspQryHQSnapshot>();
        /// <summary>
        /// One entry per exchange time query response; GetCurrentExchangeTime reads the first entry
        /// that matches.
        /// </summary>
        public ObservableCollection<ExchangeTimeInfo> ExchangeTimeInfoList = new ObservableCollection<ExchangeTimeInfo>();
        /// <summary>
        /// Defaults to the SQLite DAO until InitPublicDataService supplies another. It is used for
        /// user combinations and their sort orders.
        /// </summary>
        private Prironor.Business.Core.Services.Interface.IUserCombContractDao userCombDao = new UserCombContractSqlLiteDao();
        /// <summary>
        /// Display order of user combination products (productSort) and of codes (codeSort). Both
        /// are loaded from the DAO in LoadUserCombContractFromStorage and replaced by the setters.
        /// </summary>
        private Dictionary<string, int> productSort = new Dictionary<string, int>();
        private Dictionary<long, int> codeSort = new Dictionary<long, int>();
        /// <summary>
        /// Serializes ReqCodeInfos so that two callers cannot both see a business type as not
        /// requested and start two queries.
        /// </summary>
        private object qryCodeLocker = new object();

        /// <summary>
        /// 行情本地缓存、市场列表
        /// </summary>
        private ConcurrentDictionary<string, ObservableCollection<RspQryHQSnapshot>> _Market = new ConcurrentDictionary<string, ObservableCollection<RspQryHQSnapshot>>();
        /// <summary>
        /// Key is the market key and the value is that market's snapshots in display order.
        /// RefreshAllCodes replaces each list with a sorted copy, so a collection fetched earlier
        /// through this property or GetMarket stops receiving additions after a refresh.
        /// </summary>
        public ConcurrentDictionary<string, ObservableCollection<RspQryHQSnapshot>> Market
        {
            get
            {
                return _Market;
            }
        }

        /// <summary>
        /// Created in the constructor and exposed read-only.
        /// </summary>
        public ClientScaler Scaler { get; }

        /// <summary>
        /// 单例模式
        /// </summary>
        /// <returns></returns>
        public static PublicDataService GetInstance()
        {
            // Returns the instance built by the static initializer; every call yields the same
            // object.
            return _PublicDataService;
        }

        /// <summary>
        /// 清空缓存数据
        /// </summary>
        public void ClearData()
        {
            // Empties the cached contracts, quotes, option trees, status, margin and time data
            // before a reload. The null-conditional calls skip fields that are null.
            AllHqInfo?.Clear();
            AllMarketCodeList?.Clear();
            AllOption?.Clear();
            CodeCandle?.Clear();
            // Resets the contract download state, so the next ReqCodeInfos for each business type
            // starts a new query instead of returning QryFinish.
            ReSetCodeInit();
            CodeTypeInfoDic?.Clear();
            FutuMargin?.Clear();
            IUVCodeDic?.Clear();
            LastHQ?.Clear();
            _Market.Clear();
            Month?.Clear();
            SelfHQMgr.SelfHQPageList?.Clear();
            Underlying?.Clear();
            ExchangeTimeInfoList?.Clear();
        }

        /// <summary>
        /// 设置自由组合合约存储
        /// </summary>
        /// <param name="combDao"></param>
        public void InitPublicDataService(Prironor.Business.Core.Services.Interface.IUserCombContractDao combDao)
        {
            // Call this before LoadUserCustomHQInfos or any user combination operation so that
            // reads and writes go to the given store rather than the default SQLite DAO.
            userCombDao = combDao;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        private PublicDataService()
        {
            // Subscription to the event aggregator; the finalizer unsubscribes.
            UcfContext.EventAggregator.Subscribe(this);
            Scaler = new ClientScaler();
            CodeCandle = new Dictionary<uint, Dictionary<string, ObservableCollection<RspCandleByRange>>>();

            CodeTypeInfoDic = new ConcurrentDictionary<string, ConcurrentDictionary<string, RspExchangeStatus>>();
            needPriceStepColl = new BlockingCollection<RspQryHQSnapshot>();
            IUVCodeDic = new ConcurrentDictionary<string, string>();
            userCombContractInfo = new UserCombContractCache();

            // Depth quotes are merged into the cache as pushed data, and only while the operator
            // is logged in; quotes arriving at other times are ignored.
            HQServiceMgr.GetInstance().OnRtnDepthMarketData += (rtn) =>
            {
                if (UserLoginMgr.GetInstance().OprStatus == UserStatus.Login)
                {
                    SetLastHQ(rtn, true);
                }
            };

            // Fast depth quotes skip the snapshot cache and go straight to the calculation
            // service, with the same login check.
            HQServiceMgr.GetInstance().OnFastDepthMarketData += (rtn) =>
            {
                if (UserLoginMgr.GetInstance().OprStatus == UserStatus.Login)
                {
                    CoreCalcService.GetInstance().SetOnRtnDepthMarketData(rtn, true);
                }
            };

            // Plugins are scanned once, at construction; later changes in the plugin folder need a
            // new process or another LoadAlgoOrder call.
            LoadAlgoOrder();
        }

        /// <summary>
        /// 获取品种排序
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetProductSort()
        {
            // Returns a copy, so a caller that edits the result does not change the cached order.
            return new Dictionary<string, int>(productSort);
        }

        /// <summary>
        /// 获取合约排序
        /// </summary>
        /// <returns></returns>
        public Dictionary<long,int> GetCodeSort()
        {
            // Returns a copy for the same reason as GetProductSort.
            return new Dictionary<long, int>(codeSort);
        }

        /// <summary>
        /// 设置品种排序
        /// </summary>
        /// <param name="sort"></param>
        public void SetProductSort(Dictionary<string,int> sort)
        {
            // Persists first, then keeps the caller's dictionary itself as the cache, so later
            // edits the caller makes to that dictionary show up in GetProductSort.
            userCombDao.SetUserCombProductSort(sort);
            this.productSort = sort;
        }

        /// <summary>
        /// 设置合约排序
        /// </summary>
        /// <param name="sort"></param>
        public void SetCodeSort(Dictionary<long,int> sort)
        {
            // Same order as SetProductSort: store, then keep the caller's dictionary.
            this.userCombDao.SetUserCombCodeSort(sort); 
            this.codeSort = sort;
        }

        /// <summary>
        /// 预置自由组合合约本地缓存
        /// </summary>
        public void LoadUserCustomHQInfos()
        {
            // Combinations must be registered in Market and LastHQ before SelfHQMgr builds its
            // pages, which is why the storage load runs first.
            LoadUserCombContractFromStorage();
            SelfHQMgr.LoadAllCombPage();
        }

        /// <summary>
        /// 从DB中读取存储的自由组合合约
        /// </summary>
        private void LoadUserCombContractFromStorage()
        {
            // Rebuilds user combinations from the DAO. A combination already cached under its
            // exchange type is skipped, so repeated calls add nothing twice. A null list from the
            // DAO skips the loop.
            List<UserCombContractModel> userCombList = userCombDao.GetUserCombContractList();
            if (userCombList != null)
            {
                foreach (UserCombContractModel userComb in userCombList)
                {
                    if (GetLastHQ(userComb.CombCode, userComb.ExchangeType) == null)
                    {
                        // The false argument skips formula validation for stored entries.
                        userCombContractInfo.AddUserCombContract(userComb, false);
                        SetMarket(userComb.ExchangeType, new UserCombContractMarketData(userComb));
                    }
                }
            }
            // Ensures the "UserComb" key exists even when nothing is stored, because
            // UpdateUserCombMarketData returns early without it.
            if (Market.ContainsKey("UserComb") == false)
            {
                Market.TryAdd("UserComb", new ObservableCollection<RspQryHQSnapshot>());
            }

            // The sort orders are replaced by whatever the DAO returns, including null if it
            // returns null.
            productSort = userCombDao.GetUserCombProductSort();
            codeSort = userCombDao.GetUserCombCodeSort();
        }

        /// <summary>
        /// Undoes the constructor's subscription to the event aggregator.
        /// </summary>
        ~PublicDataService()
        {
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// 获取品种归类列表
        /// </summary>
        /// <param name="ExchangeType"></param>
        /// <returns></returns>
        public Dictionary<string, ObservableCollection<RspQryHQSnapshot>> GetHqTypes(string ExchangeType)
        {
            // Groups one market's snapshots by HqTypeCode, keeping Market order inside each group.
            // For items with HqTypeCode "a", "b", "a" the result is {"a": [first, third], "b":
            // [second]}. Returns null for a null or unknown exchange type and for an empty list.
            if (ExchangeType == null) return null;
            if (Market.ContainsKey(ExchangeType))
            {
                Dictionary<string, ObservableCollection<RspQryHQSnapshot>> tempDir = new Dictionary<string, ObservableCollection<RspQryHQSnapshot>>();
                foreach (var item in Market[ExchangeType])
                {
                    if (tempDir.ContainsKey(item.HqTypeCode))
                    {
                        tempDir[item.HqTypeCode].Add(item);
                    }
                    else
                    {
                        tempDir.Add(item.HqTypeCode, new ObservableCollection<RspQryHQSnapshot>() { item });
                    }
                }
                if (tempDir.Count > 0)
                {
                    return tempDir;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取合约快照
        /// </summary>
        /// <param name="code"></param>
        /// <param name="ExchangeType"></param>
        /// <returns></returns>
        public RspQryHQSnapshot GetLastHQ(string code, string ExchangeType = "")
        {
            // Lookup order is: the given exchange, or every market when the exchange is empty;
            // then the "combcode" market when the entry's ExchangeType equals the argument; then
            // the underlying dictionary. Returns null for an empty code.
            if (string.IsNullOrEmpty(code)) return null;
            RspQryHQSnapshot hq = null;
            ConcurrentDictionary<string, RspQryHQSnapshot> item = null;
            // With no exchange given, every market key is scanned and the first hit wins.
            // ConcurrentDictionary enumeration order is not defined, so a code registered under
            // two keys may resolve to either.
            if (string.IsNullOrEmpty(ExchangeType))
            {
                foreach (var customer in LastHQ)
                {
                    if (customer.Value.TryGetValue(code, out hq))
                    {
                        return hq;
                    }
                }
            }
            else
            {
                if (LastHQ.ContainsKey(ExchangeType))
                {
                    var codes = LastHQ[ExchangeType];
                    if (codes.TryGetValue(code, out hq)) return hq;
                    // Tries the code as given, then upper case, then lower case; "ab1" can thus
                    // find an entry stored as "AB1".
                    if (codes.TryGetValue(code.ToUpper(), out hq)) return hq;
                    if (codes.TryGetValue(code.ToLower(), out hq)) return hq;
                }
            }
            //组合合约
            if (LastHQ.TryGetValue("combcode", out item) && item != null)
            {
                // Reached after the exchange lookups miss. The cached combination counts only if
                // its ExchangeType equals the ExchangeType argument.
                RspQryHQSnapshot comb;
                if (item.TryGetValue(code, out comb) && comb != null)
                {
                    if (comb.ExchangeType == ExchangeType)
                    {
                        return comb;
                    }
                }
            }
            //标的代码
            if (UnderlyingCodeHQDict.ContainsKey(code))
            {
                return UnderlyingCodeHQDict[code];
            }
            // Every failed TryGetValue sets hq to null, so reaching this line returns null.
            return hq;
        }

        /// <summary>
        /// 设置合约快照
        /// </summary>
        /// <param name="e"></param>
        /// <param name="isPush">是否主推数据</param>
        public void SetLastHQ(RspQryHQSnapshot e, bool isPush)
        {
            // Merges an incoming snapshot into the cached object for the same code while holding
            // _hqLockObj. A null or blank-code snapshot is dropped; the null case is logged.
            lock (_hqLockObj)
            {
                if (e == null)
                {
                    NLogger.LogSysInfo("Not Find : null,总个数:" + LastHQ.Count, "");
                    return;
                }
                bool bCompCode = false;
                if (string.IsNullOrWhiteSpace(e.Code))
                {
                    return;
                }

                // Codes registered under "combcode" are exchange combinations. The incoming object
                // is retagged "combcode" and its top of book is copied into ExchangeCombHq for
                // CalceArbiPrice.
                if (IsExchCombCode(e.Code, ""))
                {
                    bCompCode = true;
                    e.ExchangeType = "combcode";

                    if (!ExchangeCombHq.ContainsKey(e.Code))
                    {
                        ExchangeCombHq.Add(e.Code, new RspQryHQSnapshot());
                    }
                    RspQryHQSnapshot hq = ExchangeCombHq[e.Code];
                    hq.LastPx = e.LastPx;
                    hq.BuyPx = e.BuyPx;
                    hq.BuyAmount = e.BuyAmount;
                    hq.SalePx = e.SalePx;
                    hq.SaleAmount = e.SaleAmount;
                }

                // Underlying snapshots take precedence over LastHQ, so an underlying code is
                // merged into its UnderlyingCodeHQDict entry.
                if (UnderlyingCodeHQDict.ContainsKey(e.Code))
                {
                    RspQryHQSnapshot value = UnderlyingCodeHQDict[e.Code];
                    NormalCodeUpdate(value, e, isPush, bCompCode);
                }
                else if (LastHQ.ContainsKey(e.ExchangeType))
                {
                    //快照写入
                    var dic = LastHQ[e.ExchangeType];
                    // Only codes already registered by SetMarket are updated. A quote for an
                    // unknown code returns here, before the spread recalculation below.
                    if (!dic.ContainsKey(e.Code))//不在行情中，不推
                    {
                        return;
                    }
                    var value = dic[e.Code];
                    NormalCodeUpdate(value, e, isPush, bCompCode);
                    // Greeks are recalculated from the merged cached object, not from the raw
                    // incoming one.
                    OptionGreeksCalc.GetInstance().UpdateByHQ(value, isPush);
                }
                else
                {
                    //下主推后订阅，找到合适的交易所快照后更新
                    RspQryHQSnapshot value = GetLastHQ(e.Code, "");
                    if (value != null)
                    {
                        e.ExchangeType = value.ExchangeType;
                        NormalCodeUpdate(value, e, isPush, bCompCode);
                        OptionGreeksCalc.GetInstance().UpdateByHQ(value, isPush);
                    }
                }
                //组合报价，然后套利盘口
                ArbitQuoteUpdate(e, isPush, ConfigManager.GetInstance().BizConfig.ExchCombQuoteCalc);
            }
        }

        /// <summary>
        /// Copies the fields of e into the cached object value, after computing change and change
        /// rate on e. Exchange combination codes skip last price and change unless their exchange
        /// is overseas, and are published by ArbitQuoteUpdate rather than here.
        /// </summary>
        private void NormalCodeUpdate(RspQryHQSnapshot value, RspQryHQSnapshot e, bool isPush, bool bCompCode)
        {
            // The business type comes from e's exchange type, which the callers have already
            // aligned with the cached entry.
            BusiType bsType = GetInstance().GetCodeType(e.Code, e.ExchangeType);
            if (bsType == BusiType.Secu)
            {
                // Securities measure change against the previous close. LastPx 10.5 with
                // PreClosePx 10 gives PxChange 0.5 and PxChangeRate 5; a zero previous close gives
                // rate 0 instead of dividing by zero.
                e.PxChange = e.LastPx - e.PreClosePx;
                e.PxChangeRate = e.PreClosePx == 0 ? 0d : e.PxChange / e.PreClosePx * 100;
                if (bsType == BusiType.Secu)//证券界面涨跌及涨跌幅保留三位小数
                {
                    e.PxChange = Math.Round(e.PxChange, 3);
                }
            }
            else
            {
                // Other types measure change against the previous settlement. LastPx 3520 with
                // PrevSettlement 3500 gives PxChange 20 and PxChangeRate about 0.571, rounded to
                // 0.57 below.
                e.PxChange = e.LastPx - e.PrevSettlement;
                e.PxChangeRate = e.PrevSettlement == 0 ? 0d : e.PxChange / e.PrevSettlement * 100;
                if (bsType == BusiType.Sopt)//期权界面涨跌保留四位小数
                {
                    e.PxChange = Math.Round(e.PxChange, 4);
                }
            }
            // The rate is rounded to two decimals for every type, after the type-specific rounding
            // of PxChange.
            e.PxChangeRate = Math.Round(e.PxChangeRate, 2);

            // A name is filled in only when the cache lacks one, so an empty incoming name never
            // blanks a known one.
            if (string.IsNullOrEmpty(value.CodeName) && !string.IsNullOrEmpty(e.CodeName))
                value.CodeName = e.CodeName;

            //非主推的行情，摒弃不一致的行情
            //用于转换期货16点行情数据错误的BUG
            if (!isPush && !bCompCode)
            {
                bool bInCallTime = value.UpdateTime < 240000000 && value.UpdateTime > 205000000; //集合竞价时间反推快照
                bool bCallTime = e.UpdateTime > 0 && e.UpdateTime < 160000000;  //是否是集合竞价时间
                // For non-pushed, non-combination quotes, an incoming UpdateTime older than the
                // cached one is not merged. The exception is when the cached time lies strictly
                // between the first two bounds and the incoming time is positive and below the
                // third bound. A skipped quote still republishes the cached object unchanged.
                if (!(bInCallTime && bCallTime) && e.UpdateTime < value.UpdateTime)
                {
                    //更新开盘价
                    ClientService.GetInstance().SetRspQryHQSnapshot(value, isPush);
                    return;
                }
            }
            //增仓
            value.DeltaHoldAmount = e.DeltaHoldAmount - value.DeltaHoldAmount;
            //日增仓额
            value.DeltaBusinessScale = e.DeltaBusinessScale - value.DeltaBusinessScale;
            //日增仓金额
            value.DeltaBusinessAmount = e.DeltaBusinessAmount - value.DeltaBusinessAmount;
            //振幅(市场行情)
            value.Amplitude = e.Amplitude;
            // For exchange combination codes, last price and change come from ArbitQuoteUpdate's
            // leg calculation, unless the exchange is overseas, in which case the feed's values
            // are taken.
            if (bCompCode == false || ExchangeConvert.IsOverseasExchange(value.ExchangeType))
            {
                //现价
                value.LastPx = e.LastPx;
                //涨跌
                value.PxChange = e.PxChange;
                //涨幅 
                value.PxChangeRate = e.PxChangeRate;
            }
            //买档
            value.BuyPx = e.BuyPx;
            //卖档
            value.SalePx = e.SalePx;
            //现量，和成交量有关
            if (value.BusinessAmount != 0)
            {
                value.LastAmount = e.BusinessAmount - value.BusinessAmount;
                e.LastAmount = value.LastAmount;
            }
            //量(成交量)
            value.BusinessAmount = e.BusinessAmount;
            //额(成交额)
            value.BusinessBalance = e.BusinessBalance;
            //换手率
            value.TurnoverRatio = e.TurnoverRatio;
            //PE
            value.PeRate = e.PeRate;
            //高
            value.HighPx = e.HighPx;
            //低
            value.LowPx = e.LowPx;
            //时间
            value.DataTimestamp = e.DataTimestamp;
            //量比
            value.VolRatio = e.VolRatio;

            // Display string of last and open price, for example "10.5+10.2".
            value.LastAndOpenPx = e.LastPx + "+" + e.OpenPx;

            value.SaleAmount = e.SaleAmount;
            value.BuyAmount = e.BuyAmount;
            value.DataTimestamp = e.DataTimestamp;
            // The open-interest difference is computed only when both the incoming previous open
            // interest and the cached open interest are nonzero; otherwise the previous value
            // stays.
            if (e.PreOpenInterest != 0 && value.HoldAmount != 0)
            {
                value.WHouseBad = e.HoldAmount - e.PreOpenInterest;
            }
            value.HoldAmount = e.HoldAmount;
            value.PreClosePx = e.PreClosePx;
            value.BusinessAmountOut = e.BusinessAmountOut;
            value.BusinessAmountIn = e.BusinessAmountIn;
            value.CirculationAmount = e.CirculationAmount;
            //委差
            value.EntrustDiff = e.EntrustDiff;
            value.Bps = e.Bps;
            value.ContractUnit = value.ContractUnit;
            value.CirculationValue = e.CirculationValue;
            value.TotalShares = e.TotalShares;
            //速度
            value.Speed = e.Speed;
            //结算价
            value.Settlement = e.Settlement;
            value.PrevSettlement = e.PrevSettlement;
            // A zero open, limit-up or limit-down price in the update does not overwrite a cached
            // nonzero one, so partial quotes keep these reference prices.
            if (e.OpenPx != 0.0)
            {
                value.OpenPx = e.OpenPx;
            }
            value.TimeValue = e.TimeValue;
            value.IntrinsicValue = e.IntrinsicValue;
            value.ActivityDegree = e.ActivityDegree;
            value.TradeStatus = e.TradeStatus;
            if (e.UpPx != 0.0)
            {
                value.UpPx = e.UpPx;
            }
            if (e.DownPx != 0.0)
            {
                value.DownPx = e.DownPx;
            }

            // Auction price is taken only when clearly positive; zero or tiny values leave the
            // cached one.
            if (e.AuctionPrice > 0.0000001)
            {
                value.AuctionPrice = e.AuctionPrice;
            }
            //均价
            switch (value.ProductType)
            {
                // Average price by product type. For '1', '2' and '7' it is turnover / volume /
                // contract unit: a turnover of 1,000,000 over 10 lots with unit 10 gives 10,000.
                // With no volume or unit it falls back to previous settlement ('1') or previous
                // close ('2', '7'). Other product types leave AvgPx untouched.
                case '1':
                    if (e.BusinessAmount != 0 && value.ContractUnit != 0)
                    {
                        value.AvgPx = e.BusinessBalance / e.BusinessAmount / value.ContractUnit;
                    }
                    else
                    {
                        value.AvgPx = e.PrevSettlement;
                    }
                    break;
                case '2':
                case '7':
                    if (e.BusinessAmount != 0 && value.ContractUnit != 0)
                    {
                        value.AvgPx = e.BusinessBalance / e.BusinessAmount / value.ContractUnit;
                    }
                    else
                    {
                        value.AvgPx = e.PreClosePx;
                    }
                    break;
                case '6':
                    if (e.BusinessAmount != 0 && value.SharesPerHand != 0)
                    {
                        // For '6' the contract unit is not applied: turnover / volume; the
                        // SharesPerHand check only guards the branch.
                        value.AvgPx = e.BusinessBalance / e.BusinessAmount;
                    }
                    else
                    {
                        value.AvgPx = e.PreClosePx;
                    }
                    break;
            }

            value.Eps = e.Eps;
            value.UpdateTime = e.UpdateTime;
            //十档盘口
            if (value.BidGrd.Count == 0 || value.BidGrd == null)
            {
                foreach (var fiveHQ in e.BidGrd)
                {
                    value.BidGrd.Add(fiveHQ);
                }
            }
            else
            {
                for (int i = 0; i < value.BidGrd.Count && i < e.BidGrd.Count; i++)
                {
                    if (value.BidGrd[i] != null && e.BidGrd[i] != null)
                    {
                        value.BidGrd[i].EntrustCount = e.BidGrd[i].EntrustCount;
                        value.BidGrd[i].EntrustPx = e.BidGrd[i].EntrustPx;
                        value.BidGrd[i].TotalEntrustAmount = e.BidGrd[i].TotalEntrustAmount;
                    }
                }
            }

            // The offer book follows the same rules as the bid book above.
            if (value.OfferGrp.Count == 0 || value.OfferGrp == null)
            {
                foreach (var fiveHQ in e.OfferGrp)
                {
                    value.OfferGrp.Add(fiveHQ);
                }
            }
            else
            {
                for (int i = 0; i < value.OfferGrp.Count && i < e.OfferGrp.Count; i++)
                {
                    if (value.OfferGrp[i] != null && e.OfferGrp[i] != null)
                    {
                        value.OfferGrp[i].EntrustCount = e.OfferGrp[i].EntrustCount;
                        value.OfferGrp[i].EntrustPx = e.OfferGrp[i].EntrustPx;
                        value.OfferGrp[i].TotalEntrustAmount = e.OfferGrp[i].TotalEntrustAmount;
                    }
                }
            }

            // Marks the cached object as changed before it is published.
            value.UpdateHq = true;

            // Exchange combination codes are published by ArbitQuoteUpdate, after their spread
            // quote has been recalculated.
            if(bCompCode == false)
                ClientService.GetInstance().SetRspQryHQSnapshot(value, isPush);
        }

        /// <summary>
        /// Returns the loaded plugin with that name, or null when none was loaded under it.
        /// </summary>
        public IAlgoOrder GetAlgo(string algoName)
        {
            if (AlgoOrders.ContainsKey(algoName))
            {
                return AlgoOrders[algoName];
            }
            return null;
        }

        /// <summary>
        /// "All" returns every plugin name. Any other value keeps plugins whose Group is a
        /// substring of the argument, so "A,B" selects groups "A" and "B". Results are ordered by
        /// Order; the query is deferred and runs each time it is enumerated.
        /// </summary>
        public IEnumerable<string> GetAlgoNamesByGroup(string group)
        {
            return group == "All"
                ? AlgoOrders.Values.OrderBy(algo => algo.Order).Select(algo => algo.Name)
                : AlgoOrders.Values.Where(algo => group.Contains(algo.Group)).OrderBy(algo => algo.Order).Select(algo => algo.Name);
        }
        /// <summary>
        /// 组合报价更新，然后套利盘口
        /// </summary>
        /// <param name="shot">更新的行情</param>
        /// <param name="isPush">是否主推行情</param>
        /// <param name="optimize">是否优化</param>
        private void ArbitQuoteUpdate(RspQryHQSnapshot shot, bool isPush, bool optimize)
        {
            // For each "&" spread in the "combcode" market whose code contains the updated code,
            // the method splits it into legs and looks up each leg's cached quote, recalculating
            // the spread when both legs have a last price. Spreads with one or zero book levels
            // get a single level rebuilt from BuyPx/SalePx; then the spread is published when it
            // was recalculated or when the update was itself an exchange combination code.
            if (shot == null)
            {
                return;
            }
            if (Market.ContainsKey("combcode") == false)
            {
                return;
            }

            ObservableCollection<RspQryHQSnapshot> poList = Market["combcode"];
            for (int i = 0; i < poList.Count; i++)
            {
                RspQryHQSnapshot spreadCode = poList[i];
                // Codes without "&" are not leg-based spreads and are skipped.
                if (!spreadCode.Code.Contains('&'))
                {
                    continue;
                }
                RspQryHQSnapshot firLeg = null;
                RspQryHQSnapshot secLeg = null;

                if (spreadCode.Code.Contains(shot.Code))
                {
                    // Legs carry their 1-based position, and position "1" and "2" become the first
                    // and second leg for the price difference.
                    List<string[]> ret = CombCodeSplit(spreadCode.Code, spreadCode.OriginalExchangeType);
                    if (ret == null || ret.Count == 0)
                    {
                        continue;
                    }
                    foreach (var e in ret)
                    {
                        RspQryHQSnapshot hq = GetLastHQ(e[0], e[1]);
                        if (hq == null)
                        {
                            // A missing leg or a leg with no last price ends the leg loop. The
                            // other leg reference then stays null, so no calculation runs for this
                            // spread.
                            break;
                        }

                        if (hq.LastPx == 0)//如果该腿没有报价，则跳过
                        {
                            break;
                        }

                        if (e[2] == "1")
                        {
                            firLeg = hq;
                        }
                        else if (e[2] == "2")
                        {
                            secLeg = hq;
                        }
                    }
                }

                bool bCalcCombQuote = false;
                //合约1、合约2同时不为空
                if (firLeg != null && secLeg != null)
                {
                    // The spread's quote fields are written only here, when both legs were found
                    // with prices.
                    bCalcCombQuote = CalceArbiPrice(firLeg, secLeg, spreadCode, optimize);
                }

                //深度盘口
                if (spreadCode.BidGrd == null || spreadCode.BidGrd.Count == 0)
                {
                    spreadCode.BidGrd = new List<FiveRangeHQ>();
                    spreadCode.BidGrd.Add(new FiveRangeHQ { EntrustPx = spreadCode.BuyPx, EntrustCount = (uint)spreadCode.BuyAmount, TotalEntrustAmount = (ulong)spreadCode.BuyAmount });
                }
                else if (spreadCode.BidGrd.Count == 1)
                {
                    spreadCode.BidGrd[0].EntrustPx = spreadCode.BuyPx;
                    spreadCode.BidGrd[0].EntrustCount = (uint)spreadCode.BuyAmount;
                    spreadCode.BidGrd[0].TotalEntrustAmount = (ulong)(spreadCode.BuyAmount);
                }

                if (spreadCode.OfferGrp == null || spreadCode.OfferGrp.Count == 0)
                {
                    spreadCode.OfferGrp = new List<FiveRangeHQ>();
                    spreadCode.OfferGrp.Add(new FiveRangeHQ { EntrustPx = spreadCode.SalePx, EntrustCount = (uint)spreadCode.SaleAmount, TotalEntrustAmount = (ulong)spreadCode.SaleAmount });
                }
                else if (spreadCode.OfferGrp.Count == 1)
                {
                    spreadCode.OfferGrp[0].EntrustPx = spreadCode.SalePx;
                    spreadCode.OfferGrp[0].EntrustCount = (uint)spreadCode.SaleAmount;
                    spreadCode.OfferGrp[0].TotalEntrustAmount = (ulong)spreadCode.SaleAmount;
                }

                // When the update came from an exchange combination code, every "&" spread in the
                // list is republished, recalculated or not.
                if ((IsExchCombCode(shot.Code, "")) || bCalcCombQuote)
                {
                    spreadCode.UpdateHq = true;
                    ClientService.GetInstance().SetRspQryHQSnapshot(spreadCode, isPush);
                }
            }
        }

        /// <summary>
        /// 计算价格
        /// </summary>
        /// <param name="first">第一腿</param>
        /// <param name="second">第二腿</param>
        /// <param name="quota">目标报价</param>
        /// <param name="optimize">是否优化</param>
        /// <returns>是否计算报价</returns>
        private bool CalceArbiPrice(RspQryHQSnapshot first, RspQryHQSnapshot second, RspQryHQSnapshot quota, bool optimize)
        {
            //昨结算差价
            double d1 = first.PrevSettlement - second.PrevSettlement;
            //昨结算差价
            quota.PrevSettlement = d1;

            //申报数量--组合报价申报数量，该字段具有误导性
            quota.BusinessAmount = Math.Min(first.BusinessAmount, second.BusinessAmount);

            // Previous settlement and matched volume (the smaller of the two legs) are set on
            // every call, even when the legs lack last prices. The return value tells whether last
            // price and book were recalculated.
            bool isQuote = false;
            // Spread last price is first minus second. Example: legs at 3500 and 3450 give 50;
            // previous settlements 3480 and 3440 give d1 = 40, so PxChange is 10 and PxChangeRate
            // is 25. A d1 within 1e-8 of zero gives rate 0.
            if (first.LastPx != 0 && second.LastPx != 0)
            {
                isQuote = true;
                //最新价
                quota.LastPx = Math.Round(first.LastPx - second.LastPx, quota.Digits);
                //涨跌
                quota.PxChange = Math.Round(quota.LastPx - d1, quota.Digits);
                //涨幅
                if (d1 > -0.00000001 && d1 < 0.00000001)
                {
                    quota.PxChangeRate = 0;
                }
                else
                {
                    quota.PxChangeRate = Math.Round(quota.PxChange * 100d / (first.PrevSettlement - second.PrevSettlement), 2);
                }

                RspQryHQSnapshot exchangeCode = null;//交易所报价

                // May leave exchangeCode null when the feed never quoted this combination.
                ExchangeCombHq.TryGetValue(quota.Code, out exchangeCode);
                //需要进行报价优化
                if (optimize)
                {
                    //买一档
                    if (first.BuyPx != 0 && second.SalePx != 0)
                    {
                        // Implied bid = first leg bid minus second leg ask, with size the smaller
                        // of first bid size and second ask size. The higher of implied and
                        // exchange bid wins; on a tie the sizes add. Example: implied 48 with size
                        // 3 against an exchange bid of 48 with size 5 gives 48 with size 8; an
                        // exchange bid of 49 would win with its own size 5.
                        double tempPrice = Math.Round(first.BuyPx - second.SalePx, quota.Digits);

                        if (exchangeCode == null || exchangeCode.BuyAmount == 0)
                        {
                            quota.BuyPx = tempPrice;
                            quota.BuyAmount = Math.Min(first.BuyAmount, second.SaleAmount);
                        }
                        else
                        {
                            if (exchangeCode.BuyPx > tempPrice)
                            {
                                quota.BuyPx = exchangeCode.BuyPx;
                                quota.BuyAmount = exchangeCode.BuyAmount;
                            }
                            else if (exchangeCode.BuyPx == tempPrice)
                            {
                                quota.BuyPx = tempPrice;
                                quota.BuyAmount = exchangeCode.BuyAmount + Math.Min(first.BuyAmount, second.SaleAmount);
                            }
                            else
                            {
                                quota.BuyPx = tempPrice;
                                quota.BuyAmount = Math.Min(first.BuyAmount, second.SaleAmount);
                            }
                        }
                    }

                    if (first.SalePx != 0 && second.BuyPx != 0)
                    {
                        // Implied ask = first leg ask minus second leg bid. The lower of implied
                        // and exchange ask wins, and a tie adds the sizes. Example: implied 52
                        // with size 2 against an exchange ask of 53 gives 52 with size 2; an
                        // exchange ask of 51 would win.
                        double tempPrice = Math.Round(first.SalePx - second.BuyPx, quota.Digits);

                        if (exchangeCode == null || exchangeCode.SaleAmount == 0)
                        {
                            quota.SalePx = tempPrice;
                            quota.SaleAmount = Math.Min(first.SaleAmount, second.BuyAmount);
                        }
                        else
                        {
                            if (exchangeCode.SalePx > tempPrice)
                            {
                                quota.SalePx = tempPrice;
                                quota.SaleAmount = Math.Min(first.SaleAmount, second.BuyAmount);
                            }
                            else if (exchangeCode.SalePx == tempPrice)
                            {
                                quota.SalePx = tempPrice;
                                quota.SaleAmount = exchangeCode.SaleAmount + Math.Min(first.SaleAmount, second.BuyAmount);
                            }
                            else
                            {
                                quota.SalePx = exchangeCode.SalePx;
                                quota.SaleAmount = exchangeCode.SaleAmount;
                            }
                        }
                    }
                }
                else//不需要报价优化才进行报价
                {
                    // Without optimization the exchange's own quote is copied. When the exchange
                    // never quoted the combination, bid and ask keep their previous values.
                    if (exchangeCode != null)
                    {
                        quota.BuyPx = exchangeCode.BuyPx;
                        quota.BuyAmount = exchangeCode.BuyAmount;

                        quota.SalePx = exchangeCode.SalePx;
                        quota.SaleAmount = exchangeCode.SaleAmount;
                    }
                }
            }

            // True only when both legs had a last price, which is when last price and change were
            // set.
            return isQuote;
        }

        /// <summary>
        /// Copies the computed quote of a user combination into its cached snapshot and publishes
        /// it as pushed data. It does nothing when no "UserComb" market exists or the code is not
        /// cached.
        /// </summary>
        public void UpdateUserCombMarketData(RspQryHQSnapshot snapshot)
        {
            if (Market.ContainsKey("UserComb") == false)
            {
                return;
            }

            RspQryHQSnapshot shot = GetLastHQ(snapshot.Code, snapshot.ExchangeType);
            if (shot != null)
            {
                shot.DataTimestamp = snapshot.DataTimestamp;
                shot.LastPx = snapshot.LastPx;
                shot.OpenPx = snapshot.OpenPx;
                shot.HighPx = snapshot.HighPx;
                shot.LowPx = snapshot.LowPx;
                shot.AvgPx = snapshot.AvgPx;
                shot.BusinessAmount = snapshot.BusinessAmount;
                shot.UpPx = snapshot.UpPx;
                shot.DownPx = snapshot.DownPx;
                shot.PreClosePx = snapshot.PreClosePx;
                shot.PrevSettlement = snapshot.PrevSettlement;
                shot.PreOpenInterest = snapshot.PreOpenInterest;
                shot.ClosePx = snapshot.ClosePx;
                shot.Settlement = snapshot.Settlement;
                shot.HoldAmount = snapshot.HoldAmount;
                shot.UpdateTime = snapshot.UpdateTime;
                shot.BuyPx = snapshot.BuyPx;
                shot.BuyAmount = snapshot.BuyAmount;
                shot.SalePx = snapshot.SalePx;
                shot.SaleAmount = snapshot.SaleAmount;

                // The book lists are passed by reference so that HandicapUpdate can put a new list
                // in place of a null one on the cached object.
                HandicapUpdate(ref shot.BidGrd, snapshot.BidGrd);
                HandicapUpdate(ref shot.OfferGrp, snapshot.OfferGrp);

                // Change is recomputed only when both last price and previous settlement are
                // nonzero; otherwise the old PxChange stays.
                if (shot.LastPx != 0 && shot.PrevSettlement != 0)
                {
                    shot.PxChange = shot.LastPx - shot.PrevSettlement;
                }

                ClientService.GetInstance().SetRspQryHQSnapshot(shot, true);
            }
        }

        /// <summary>
        /// Turns a combination code into leg entries [leg code, exchange, 1-based position] from
        /// Util.SplitCombCode. Blank pieces are skipped, but the position still counts them, so a
        /// blank first piece makes the next leg position "2". Returns null for blank inputs or when
        /// no piece remains.
        /// </summary>
        private List<string[]> CombCodeSplit(string code, string exhange)
        {
            List<string[]> list = null;
            if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(exhange))
            {
                return list;
            }

            string[] codes = Util.SplitCombCode(code);
            List<string[]> retList = new List<string[]>();
            for (int i = 0; i < codes.Length; i++)
            {
                string t = codes[i];
                if (!string.IsNullOrWhiteSpace(t))
                {
                    string[] item = new string[3];
                    retList.Add(item);
                    item[0] = t;
                    item[1] = exhange;
                    item[2] = (i + 1).ToString();
                }
            }
            if (retList != null && retList.Count > 0)
            {
                list = retList;
            }
            return list;
        }

        /// <summary>
        /// Folds a child leg into a running sum: prices are added. For sizes, a parent value of 0
        /// means unset and takes the child's, otherwise the smaller value is kept, so sizes 0, 5, 3
        /// go 5 then 3. The first book level on each side is then rebuilt from the summed top of
        /// book.
        /// </summary>
        private void CombQuotaAdd(ref RspQryHQSnapshot parent, RspQryHQSnapshot chlid)
        {
            if (parent == null || chlid == null)
            {
                return;
            }
            parent.LastPx = parent.LastPx + chlid.LastPx;
            parent.LastAmount = parent.LastAmount == 0 ? chlid.LastAmount : Math.Min(parent.LastAmount, chlid.LastAmount);
            parent.SalePx = parent.SalePx + chlid.SalePx;
            parent.SaleAmount = parent.SaleAmount == 0 ? chlid.SaleAmount : Math.Min(parent.SaleAmount, chlid.SaleAmount);
            parent.BuyPx = parent.BuyPx + chlid.BuyPx;
            parent.BuyAmount = parent.BuyAmount == 0 ? chlid.BuyAmount : Math.Min(parent.BuyAmount, chlid.BuyAmount);
            parent.BusinessAmount = parent.BusinessAmount == 0 ? chlid.BusinessAmount : Math.Min(parent.BusinessAmount, chlid.BusinessAmount);
            parent.PxChange = parent.PxChange + chlid.PxChange;
            parent.OpenPx = parent.OpenPx + chlid.OpenPx;
            parent.ClosePx = parent.ClosePx + chlid.ClosePx;
            parent.PreClosePx = parent.PreClosePx + chlid.PreClosePx;
            parent.PrevSettlement = parent.PrevSettlement + chlid.PrevSettlement;
            parent.LowPx = parent.LowPx + chlid.LowPx;
            parent.HighPx = parent.HighPx + chlid.HighPx;
            parent.UpPx = parent.UpPx + chlid.UpPx;
            parent.DownPx = parent.DownPx + chlid.DownPx;
            parent.DataTimestamp = chlid.DataTimestamp;

            if (parent.BidGrd.Count > 0)
            {
                parent.BidGrd[0].EntrustPx = parent.BuyPx;
                parent.BidGrd[0].EntrustCount = (uint)parent.BuyAmount;
                parent.BidGrd[0].TotalEntrustAmount = (uint)parent.BuyAmount;
            }
            else
            {
                FiveRangeHQ fiveRangeHQ = new FiveRangeHQ() { EntrustPx = parent.BuyPx, EntrustCount = (uint)parent.BuyAmount, TotalEntrustAmount = (uint)parent.BuyAmount };
                parent.BidGrd.Add(fiveRangeHQ);
            }

            if (parent.OfferGrp.Count > 0)
            {
                parent.OfferGrp[0].EntrustPx = parent.SalePx;
                parent.OfferGrp[0].EntrustCount = (uint)parent.SaleAmount;
                parent.OfferGrp[0].TotalEntrustAmount = (uint)parent.SaleAmount;
            }
            else
            {
                FiveRangeHQ fiveRangeHQ = new FiveRangeHQ() { EntrustPx = parent.SalePx, EntrustCount = (uint)parent.SaleAmount, TotalEntrustAmount = (uint)parent.SaleAmount };
                parent.OfferGrp.Add(fiveRangeHQ);
            }
        }

        /// <summary>
        /// 获取对应交易所行情
        /// </summary>
        /// <param name="ExchangeType"></param>
        /// <returns></returns>
        public ObservableCollection<RspQryHQSnapshot> GetMarket(string ExchangeType)
        {
            // Returns the live collection of that market, not a copy, or null for a null or
            // unknown key.
            if (ExchangeType == null) return null;
            if (Market.ContainsKey(ExchangeType))
            {
                return Market[ExchangeType];
            }
            return null;
        }

        /// <summary>
        /// 排序合约列表
        /// </summary>
        /// <returns></returns>
        public void RefreshAllCodes()
        {
            // Rebuilds both flat code lists. Exchanges are visited in their sort-index order, and
            // each exchange list is replaced by a copy sorted by product type, product code,
            // underlying, option type, strike and code. "combcode" entries are appended after the
            // exchanges and "UserComb" entries only to AllHqInfo; then zero price steps are
            // derived from legs.
            NLogger.LogSysDebug("RefreshAllCodes Called", "PublicDataService");
            AllHqInfo.Clear();
            AllMarketCodeList.Clear();
            foreach (var exchange in Market.Keys.OrderBy(ex => ExchangeConvert.GetExchangeTypeSortIndex(ex)))
            {
                // The two combination keys are handled after the loop so that they land after all
                // exchange contracts.
                if (exchange == "combcode" || exchange == "UserComb") continue;
                //排序
                Market[exchange] = new ObservableCollection<RspQryHQSnapshot>(
                    Market[exchange].OrderBy(c => c.ProductType)
                    .ThenBy(c => c.HqTypeCode)
                    .ThenBy(c => c.UnderlyingCode)
                    .ThenBy(c => c.OptionsType)
                    .ThenBy(c => c.ExePrice)
                            .ThenBy(c => c.Code));
                for (int i = 0; i < Market[exchange].Count; i++)
                {
                    AllHqInfo.Add(Market[exchange][i]);
                    AllMarketCodeList.Add(Market[exchange][i]);
                }
            }
            if (Market.ContainsKey("combcode"))
            {
                // Exchange combinations are sorted by the sort index of their original exchange,
                // then by code.
                Market["combcode"] = new ObservableCollection<RspQryHQSnapshot>(Market["combcode"].OrderBy(c => ExchangeConvert.GetExchangeTypeSortIndex(c.OriginalExchangeType)).ThenBy(c => c.Code));
                foreach (var hq in Market["combcode"])
                {
                    AllHqInfo.Add(hq);                    
                    AllMarketCodeList.Add(hq);
                }
            }
            if (Market.ContainsKey("UserComb"))
            {
                foreach (var hq in Market["UserComb"])
                {
                    AllHqInfo.Add(hq);
                }
            }

            // Contracts registered with a zero step get their step from their legs here, since the
            // legs may not have been registered when SetMarket saw them.
            foreach (var val in needPriceStepColl)
            {
                val.PriceStep = GetStepPrice(val);
                val.Digits = Util.GetNumOfDigits(val.PriceStep);
            }
        }

        /// <summary>
        /// 获取所有委托、查询界面合约下拉排序结果
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<RspQryHQSnapshot> GetAllMarketCode()
        {
            // A count different from the number SetMarket registered means contracts were added or
            // removed since the last sort, so the lists are rebuilt before returning.
            if (AllHqInfo.Count != _allCodesCount)
            {
                NLogger.LogSysError("排序合约获取数量不匹配  期望数量： " + _allCodesCount + "   实际数量： " + AllHqInfo.Count, "");
                RefreshAllCodes();
            }
            return AllMarketCodeList;
        }

        /// <summary>
        /// 获取行情界面数据列表
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<RspQryHQSnapshot> GetAvailableCodes()
        {
            // Returns the live list, which includes user combinations.
            return AllHqInfo;
        }

        #region User Comb Code Operators
        /// <summary>
        /// 自由组合合约订阅时间
        /// </summary>
        /// <param name="SubCode">订阅的组合合约</param>
        public void ReqSubUserCombContract(RspQryHQSnapshot SubCode)
        {
            // Only UserCombContractMarketData snapshots take part; other snapshots are ignored.
            // The combination is registered if it is not cached yet, then SubUserCombContractEvent
            // is raised, including when it was already registered.
            UserCombContractMarketData combCode = SubCode as UserCombContractMarketData;
            if (combCode != null)
            {
                var userComb = combCode.GetUserCombContract();
                if (GetLastHQ(SubCode.Code, SubCode.ExchangeType) == null)
                {
                    userCombContractInfo.AddUserCombContract(userComb, false);
                    SetMarket(SubCode.ExchangeType, SubCode);
                }

                if (SubUserCombContractEvent != null)
                {
                    SubUserCombContractEvent(userComb);
                }
            }
        }

        /// <summary>
        /// 自由组合合约取消订阅事件
        /// </summary>
        /// <param name="USubCode">取消订阅的组合合约</param>
        public void ReqUnSubUserCombContract(RspQryHQSnapshot USubCode)
        {
            // Raises UnSubUserCombContractEvent for user combination snapshots and does not change
            // any cache.
            UserCombContractMarketData combCode = USubCode as UserCombContractMarketData;
            if (combCode != null)
            {
                var userComb = combCode.GetUserCombContract();
                if (UnSubUserCombContractEvent != null)
                {
                    UnSubUserCombContractEvent(userComb);
                }
            }
        }

        /// <summary>
        /// 添加自由组合合约
        /// </summary>
        /// <param name="userComb">自由组合合约</param>
        /// <returns></returns>
        public bool AddUserCombContract(UserCombContractModel userComb, bool bCheckFormulaValidity)
        {
            // The code must be unused across every market. After that check the model is stored,
            // then added to the cache, then registered in Market; a false result from either step
            // returns false. The new snapshot is appended to AllHqInfo directly, so
            // GetAvailableCodes shows it without a refresh, and UserCombAddedEvent receives it.
            if (GetInstance().GetLastHQ(userComb.CombCode, "") != null)
            {
                return false;
            }

            if (userCombDao.AddUserCombContract(userComb) == false)
            {
                return false;
            }

            if (userCombContractInfo.AddUserCombContract(userComb, bCheckFormulaValidity) == null)
            {
                return false;
            }

            UserCombContractMarketData newUserComb = new UserCombContractMarketData(userComb);
            SetMarket(userComb.ExchangeType, newUserComb);
            AllHqInfo.Add(newUserComb);

            //回调
            if (UserCombAddedEvent != null)
            {
                UserCombAddedEvent(newUserComb);
            }

            return true;
        }

        /// <summary>
        /// 更新自由组合合约
        /// </summary>
        /// <param name="oldCombName">原自由组合名称</param>
        /// <param name="updateUserComb">更新的自由组合</param>
        /// <returns></returns>
        public bool UpdateUserCombContract(string oldCombName, UserCombContractModel updateUserComb)
        {
            // The existing snapshot is found by the old name across every market, and a copy built
            // from its current model is kept to give UserCombUpdateEvent the before state.
            UserCombContractMarketData userCombMarketData = GetInstance().GetLastHQ(oldCombName, "") as UserCombContractMarketData;
            if (userCombMarketData == null)
            {
                return false;
            }
            UserCombContractMarketData oldCopyData = new UserCombContractMarketData(userCombMarketData.GetUserCombContract());
            // The cached model is looked up by LocalID, not by name.
            UserCombContractModel existUserCombContract = userCombContractInfo.GetUserCombContract(updateUserComb.LocalID);

            // Storage is updated first; then the cached model is replaced and AddCombMarketData
            // applies the new model to the existing snapshot object.
            userCombDao.UpdateUserCombContract(updateUserComb);

            userCombContractInfo.DeleteUserCombContract(existUserCombContract.CombCode);
            userCombContractInfo.AddCombMarketData(userCombMarketData, updateUserComb, true);

            // On a rename, the snapshot is removed under the old code and registered again through
            // SetMarket, which keys LastHQ by the snapshot's current Code. It is appended to
            // AllHqInfo again; RemoveMarket is what took it out of that list.
            if (existUserCombContract.CombCode != updateUserComb.CombCode)
            {
                if (UserCombNameUpdateEvent != null)
                {
                    UserCombNameUpdateEvent(updateUserComb.CombCode);
                }
                userCombMarketData = RemoveMarket(existUserCombContract.CombCode, existUserCombContract.ExchangeType) as UserCombContractMarketData;
                if (userCombMarketData != null)
                {
                    SetMarket(userCombMarketData.ExchangeType, userCombMarketData);
                    AllHqInfo.Add(userCombMarketData);
                }
                else
                {
                    NLogger.LogSysError("自由组合合约修改失败， 自由组合：" + existUserCombContract.CombCode, "");
                }
            }
            else
            {
                // Without a rename, only the display digits are recomputed from the possibly
                // changed price step.
                userCombMarketData.Digits = Util.GetNumOfDigits(userCombMarketData.PriceStep);
            }

            if (UserCombUpdateEvent != null)
            {
                UserCombUpdateEvent(oldCopyData, userCombMarketData);
            }

            return true;
        }

        /// <summary>
        /// 删除自由组合合约
        /// </summary>
        /// <param name="name">删除的自由组合合约名称</param>
        /// <returns></returns>
        public bool DelUserCombContract(string name)
        {
            // Returns false when no cached combination has that name. Otherwise it removes the
            // combination from storage, then from the market caches, then from the registry, and
            // gives UserCombDeletedEvent the removed snapshot, which may be null.
            UserCombContractModel userCombContract = userCombContractInfo.GetUserCombContract(name);
            if (userCombContract == null)
            {
                return false;
            }
            userCombDao.DeleteUserCombContract(userCombContract);
            RspQryHQSnapshot delMarketData = RemoveMarket(userCombContract.CombCode, userCombContract.ExchangeType);
            
            userCombContractInfo.DeleteUserCombContract(name);

            //回调
            if (UserCombDeletedEvent != null)
            {
                UserCombDeletedEvent(delMarketData);
            }

            return true;
        }

        /// <summary>
        /// 获取某个自由合约
        /// </summary>
        /// <param name="name">合约名称</param>
        /// <returns></returns>
        public UserCombContractModel GetUserCombContract(string name)
        {
            // Reads the in-memory registry only, not the DAO.
            return userCombContractInfo.GetUserCombContract(name);
        }

        /// <summary>
        /// 添加自由组合合约一个回调
        /// </summary>
        /// <param name="shot"></param>
        public delegate void UserCombChanged(UserCombContractModel shot);

        /// <summary>
        /// 添加自由组合合约
        /// </summary>
        public Action<RspQryHQSnapshot> UserCombAddedEvent;

        /// <summary>
        /// 删除自由组合合约
        /// </summary>
        public Action<RspQryHQSnapshot> UserCombDeletedEvent;

        /// <summary>
        /// 更新自由组合合约
        /// </summary>
        public Action<RspQryHQSnapshot, RspQryHQSnapshot> UserCombUpdateEvent;

        /// <summary>
        /// 订阅自由组合合约
        /// </summary>
        public Action<UserCombContractModel> SubUserCombContractEvent;

        /// <summary>
        /// 取消订阅自由组合合约
        /// </summary>
        public Action<UserCombContractModel> UnSubUserCombContractEvent;

        /// <summary>
        /// 自由组合合约名称修改
        /// </summary>
        public event Action<string> UserCombNameUpdateEvent;
        #endregion

        #region Common Code Operators
        /// <summary>
        /// 获取合约最小变动价位
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchangetype"></param>
        public double GetStepPrice(string code, string exchangetype)
        {
            // Returns 1 for an unknown code and for a zero step on a code without "&". For a "&"
            // code the leg between the last space and "&" is looked up instead: "SP a1&b1" gives
            // start 3 and end 5, so leg "a1" supplies the step.
            var hq = GetLastHQ(code, exchangetype);
            if (hq == null) return 1;
            var stepPrice = hq.PriceStep;
            if (stepPrice < 0.00000001)
            {
                if (hq.Code.Contains('&'))
                {
                    string legCode = hq.Code.Trim(' ');
                    int startIndex = legCode.LastIndexOf(' ') + 1;
                    int endIndex = legCode.IndexOf('&');
                    if (endIndex > startIndex)
                        legCode = hq.Code.Substring(startIndex, endIndex - startIndex);
                    stepPrice = GetStepPrice(legCode, hq.ExchangeType);
                }
                else
                    stepPrice = 1;
            }
            return stepPrice;
        }

        /// <summary>
        /// 获取合约最小变动价位
        /// </summary>
        /// <param name="codeInfo"></param>
        private double GetStepPrice(RspQryHQSnapshot codeInfo)
        {
            // Keeps a positive step. For a parsed combination code with a zero step, the smaller
            // of the two leg steps is used: legs with 0.2 and 0.5 give 0.2. Other codes keep 0.
            var stepPrice = codeInfo.PriceStep;
            if (stepPrice < 0.00000001)
            {
                CombCodeComposition codeComposition = CodeParseHelper.Parse(codeInfo.Code);
                if (codeComposition.IsCombCode)
                {
                    stepPrice = Math.Min(this.GetStepPrice(codeComposition.First, codeInfo.ExchangeType), 
                                    this.GetStepPrice(codeComposition.Second, codeInfo.ExchangeType));
                }
            }
            return stepPrice;
        }

        /// <summary>
        /// 整理各市场的合约信息
        /// </summary>
        /// <param name="exchangeType">交易所类别</param>
        /// <param name="e">新加入的合约</param>
        public void SetMarket(string exchangeType, RspQryHQSnapshot e, int index = -1)
        {
            // Registers a contract under a market key while holding _marketLockObj. Expired
            // contracts and options of unknown type are dropped. Options also build the underlying
            // and month trees. The snapshot is then added to LastHQ and Market, unless the code is
            // already there.
            lock (_marketLockObj)
            {
                // Expired contracts are skipped. With trade date 10, ExeDate 8 and EndDeliverDate
                // 9, the later of the two is 9 < 10, so the contract is dropped. A zero ExeDate
                // means the check never applies.
                if (e.ExeDate > 0 && (Math.Max(e.ExeDate, e.EndDeliverDate) < PBoxContext.TradeDate))
                {
                    return;
                }

                // Option product types whose option type cannot be determined are not registered
                // at all.
                if (e.ProductType == '2' || e.ProductType == '7')
                {
                    var optionType = e.GetOptionType();
                    if (optionType == OptionType.未知)
                    {
                        return;
                    }
                }

                if (string.IsNullOrEmpty(exchangeType)
                    || (e == null)
                    || (string.IsNullOrWhiteSpace(e.Code))
                    || (string.IsNullOrWhiteSpace(e.ExchangeType)))
                {
                    return;
                }

                // For product type '7' the underlying is matched by underlying code and
                // server-side exchange id. A new underlying also gets an empty month map in
                // AllOptionDic.
                if (e.ProductType == '7')
                {
                    e.UnderlyingCodeName = ExchangeConvert.GetHqTypeName(e.ExchangeType, e.HqTypeCode);
                    var underlyingCodes = Underlying.Where(r => r.SubjectCode == e.UnderlyingCode && r.ExchangeType == e.ExchangeType.ExchangeIdToServer());
                    OptionUnderlying mUnderlying;
                    if (underlyingCodes.Count() == 0)
                    {
                        mUnderlying = new OptionUnderlying();
                        mUnderlying.TargetCode = e.UnderlyingCodeName;
                        mUnderlying.SubjectCode = e.UnderlyingCode;
                        mUnderlying.ExchangeType = e.ExchangeType.ExchangeIdToServer();
                        if ("10".Equals(e.ExchangeType))
                        {
                            mUnderlying.ExchangeName = "沪";
                        }
                        else if ("20".Equals(e.ExchangeType))
                        {
                            mUnderlying.ExchangeName = "深";
                        }
                        Underlying.Add(mUnderlying);
                        AllOptionDic.TryAdd(mUnderlying, new ConcurrentDictionary<OptionMonth, ObservableCollection<RspQryHQSnapshot>>());
                    }
                    else
                    {
                        mUnderlying = underlyingCodes.FirstOrDefault();
                    }
                    OptionMonth mMonth;
                    // An expiry month is matched by month, underlying and exchange; the first
                    // option of a new month creates the entry, and later options join it at the
                    // else branch.
                    var months = Month.Where(r => r.month == e.CurrMonth && r.SubjectCode == e.UnderlyingCode && r.ExchangeType == e.ExchangeType.ExchangeIdToServer());
                    if (months.Count() == 0)
                    {
                        // A month is created only while exercise date or exercise end date has not
                        // passed; options of a passed, unknown month are still registered in
                        // LastHQ and Market below.
                        if (e.ExeDate >= PBoxContext.TradeDate
                            || e.ExeEndDate >= PBoxContext.TradeDate)
                        {
                            int exeEndDate = Math.Max(e.ExeDate, e.ExeEndDate);
                            // Above this bound the month is shown without remaining days.
                            // Otherwise remaining days come from the option index configuration
                            // and are formatted into the display text.
                            if (exeEndDate > 21180824)
                            {
                                mMonth = new OptionMonth();
                                mMonth.month = e.CurrMonth;
                                mMonth.DisMonth = e.CurrMonth;
                                mMonth.TargetCode = e.UnderlyingCodeName;
                                mMonth.SubjectCode = e.UnderlyingCode;
                                mMonth.InstrumentID = e.UnderlyingCode;
                                mMonth.ExeEndDate = e.ExeEndDate;
                                if ("10".Equals(e.ExchangeType))
                                {
                                    mMonth.ExchangeType = "1";
                                }
                                else if ("20".Equals(e.ExchangeType))
                                {
                                    mMonth.ExchangeType = "2";
                                }
                                else
                                {
                                    mMonth.ExchangeType = e.ExchangeType;
                                }
                                Month.Add(mMonth);
                            }
                            else
                            {
                                int RemainingDays = ConfigManager.GetInstance().OptionIndexConfig.GetYTE(PBoxContext.TradeDate, exeEndDate);
                                mMonth = new OptionMonth();
                                mMonth.month = e.CurrMonth;
                                mMonth.RemainingDays = RemainingDays;
                                mMonth.DisMonth = string.Format(ResourceUtility.LoadString("strMonthRemainDays"), mMonth.month, RemainingDays);
                                mMonth.TargetCode = e.UnderlyingCodeName;
                                mMonth.SubjectCode = e.UnderlyingCode;
                                mMonth.InstrumentID = e.UnderlyingCode;
                                mMonth.ExeEndDate = e.ExeEndDate;
                                if ("10".Equals(e.ExchangeType))
                                {
                                    mMonth.ExchangeType = "1";
                                }
                                else if ("20".Equals(e.ExchangeType))
                                {
                                    mMonth.ExchangeType = "2";
                                }
                                else
                                {
                                    mMonth.ExchangeType = e.ExchangeType;
                                }
                                Month.Add(mMonth);
                            }

                            // The option that creates a month seeds that month's list in
                            // AllOptionDic.
                            if (AllOptionDic.ContainsKey(mUnderlying))
                            {
                                AllOptionDic[mUnderlying].TryAdd(mMonth, new ObservableCollection<RspQryHQSnapshot>() { e });
                            }

                            // The replacement keeps Month sorted by exercise end date; see the
                            // note on the field about held references.
                            Month = new ObservableCollection<OptionMonth>(Month.OrderBy(item => item.ExeEndDate));
                        }
                    }
                    else
                    {
                        mMonth = months.FirstOrDefault();

                        if (AllOptionDic.ContainsKey(mUnderlying) && AllOptionDic[mUnderlying].ContainsKey(mMonth))
                        {
                            // Later options of a known month are appended only when both the
                            // underlying and the month keys exist in AllOptionDic.
                            AllOptionDic[mUnderlying][mMonth].Add(e);
                        }
                    }
                }
                else if (e.ProductType == '2')
                {
                    // For product type '2' the underlying is matched by product code alone, across
                    // exchanges. The month is matched by exchange, exercise end date and product
                    // code, so two contracts on one product with different end dates make two
                    // months.
                    var underlyingCodes = Underlying.Where(r => r.SubjectCode == e.HqTypeCode);
                    OptionUnderlying mUnderlying;
                    if (underlyingCodes.Count() == 0)
                    {
                        mUnderlying = new OptionUnderlying();
                        mUnderlying.TargetCode = ExchangeConvert.GetUnderlyingTypeName(e.ExchangeType, e.HqTypeCode);
                        mUnderlying.SubjectCode = e.HqTypeCode;
                        mUnderlying.ExchangeType = e.ExchangeType;
                        mUnderlying.ExchangeName = ExchangeConvert.GetExchangeTypeAbbrName(mUnderlying.ExchangeType);
                        Underlying.Add(mUnderlying);
                    }
                    else
                    {
                        mUnderlying = underlyingCodes.FirstOrDefault();
                    }
                    var months = Month.Where(r => r.ExchangeType == e.ExchangeType && r.ExeEndDate == e.ExeEndDate && r.SubjectCode == e.HqTypeCode);
                    if (months.Count() == 0)
                    {
                        if (e.ExeDate >= PBoxContext.TradeDate
                            || e.ExeEndDate >= PBoxContext.TradeDate)
                        {
                            int exeEndDate = Math.Max(e.ExeDate, e.ExeEndDate);
                            // Failures while building the month, such as from the remaining-days
                            // calculation or the resource string, are logged and the contract is
                            // still registered below.
                            try
                            {
                                int RemainingDays = ConfigManager.GetInstance().OptionIndexConfig.GetYTE(PBoxContext.TradeDate, exeEndDate);
                                OptionMonth mMonth = new OptionMonth();
                                mMonth.RemainingDays = RemainingDays;
                                mMonth.InstrumentID = e.UnderlyingCode;
                                mMonth.month = e.CurrMonth;
                                // Here the display text is built from the underlying code rather
                                // than the month.
                                mMonth.DisMonth = string.Format(ResourceUtility.LoadString("strMonthRemainDays"), mMonth.InstrumentID, RemainingDays);
                                mMonth.TargetCode = ExchangeConvert.GetHqTypeName(e.ExchangeType, e.HqTypeCode);
                                mMonth.SubjectCode = e.HqTypeCode;
                                mMonth.ExeEndDate = e.ExeEndDate;
                                mMonth.ExchangeType = e.ExchangeType;
                                Month.Add(mMonth);
                                Month = new ObservableCollection<OptionMonth>(Month.OrderBy(item => item.ExeEndDate));
                            }
                            catch (Exception ex)
                            {
                                NLogger.LogSysInfo("Generate Target Month:" + ex.Message, "");
                            }
                        }
                    }
                }
                // Display digits follow the price step. A zero step queues the snapshot so that
                // RefreshAllCodes can derive it later.
                e.Digits = Util.GetNumOfDigits(e.PriceStep);
                if (e.PriceStep == 0)
                {
                    needPriceStepColl.TryAdd(e);
                }

                #region LastHQ Update
                // The first contract of a market key creates that key's code dictionary. An
                // existing code is never replaced, so the first object registered for a code stays
                // the one that quotes update.
                if (LastHQ.ContainsKey(exchangeType) == false)
                {
                    ConcurrentDictionary<string, RspQryHQSnapshot> item = new ConcurrentDictionary<string, RspQryHQSnapshot>();
                    if (item.TryAdd(e.Code, e) == false)
                        NLogger.LogSysDebug("LastHQ Add Failed " + e.Code + " " + e.ExchangeType, "");

                    bool rt = LastHQ.TryAdd(exchangeType, item);
                    if(rt == false)
                        NLogger.LogSysDebug("-----> LastHQ Add ExchangeType Failed:" + exchangeType, "");
                }
                else
                {
                    ConcurrentDictionary<string, RspQryHQSnapshot> Item = LastHQ[exchangeType];
                    //K线补齐有时序问题
                    if (!Item.ContainsKey(e.Code))
                    {
                        if (Item.TryAdd(e.Code, e) == false)
                            NLogger.LogSysDebug("LastHQ Add Failed " + e.Code + " " + e.ExchangeType, "");
                    }
                }
                #endregion

                // Duplicates in the list are detected by code and exchange type through a linear
                // scan. A valid index inserts at that position, any other index appends, and each
                // new entry raises _allCodesCount.
                if (Market.ContainsKey(exchangeType))
                {
                    if (Market[exchangeType].Where(r => r.Code == e.Code && r.ExchangeType == e.ExchangeType).Count() == 0)
                    {
                        if(index > -1 && index < Market[exchangeType].Count)
                        {
                            Market[exchangeType].Insert(index, e);
                        }
                        else
                        {
                            Market[exchangeType].Add(e);
                        }
                        _allCodesCount++;
                    }
                }
                else
                {
                    ObservableCollection<RspQryHQSnapshot> TempList = new ObservableCollection<RspQryHQSnapshot>();
                    TempList.Add(e);
                    // A failed add of a new market list is logged, and the count is not raised.
                    if (Market.TryAdd(exchangeType, TempList) == false)
                    {
                        NLogger.LogSysError("Market Add Failed " + exchangeType, "PublicDataService.SetMarket");
                        return;
                    }
                    _allCodesCount++;
                }
            }
        }

        /// <summary>
        /// Builds one snapshot per underlying from the Month entries grouped by exchange,
        /// underlying and display name, each with five empty levels per side. Exchanges "1" and "2"
        /// get product type '6' and others '1'. An existing cached snapshot is preferred over the
        /// built one, and codes already in the dictionary keep their entry.
        /// </summary>
        public void SetUnderlyingCodeHQ()
        {
            foreach (var month in (from p in Month
                                   group p by new { p.ExchangeType, p.SubjectCode, p.TargetCode } into g
                                   select new RspQryHQSnapshot
                                   {
                                       CodeName = g.Key.TargetCode,
                                       ExchangeType = "1".Equals(g.Key.ExchangeType) ? "1" :
                                            "2".Equals(g.Key.ExchangeType) ? "2" : g.Key.ExchangeType,
                                       ProductType = "1".Equals(g.Key.ExchangeType) || ("2".Equals(g.Key.ExchangeType)) ? '6' : '1',
                                       Code = g.Key.SubjectCode,
                                       BidGrd = { new FiveRangeHQ(), new FiveRangeHQ(), new FiveRangeHQ(), new FiveRangeHQ(), new FiveRangeHQ() },
                                       OfferGrp = { new FiveRangeHQ(), new FiveRangeHQ(), new FiveRangeHQ(), new FiveRangeHQ(), new FiveRangeHQ() }
                                   }).ToList())
            {
                //标的价格都是小数点后3位
                month.Digits = 3;
                // The step only affects the built snapshot; when a cached snapshot exists for the
                // code, the cached one is stored instead.
                month.PriceStep = 0.001;
                if (!UnderlyingCodeHQDict.ContainsKey(month.Code))
                {
                    var snapshot = GetLastHQ(month.Code, month.ExchangeType);
                    if (snapshot != null)
                    {
                        UnderlyingCodeHQDict[month.Code] = snapshot;
                    }
                    else
                    {
                        UnderlyingCodeHQDict[month.Code] = month;
                    }
                }
            }
        }

        /// <summary>
        /// 从本地缓存、市场列表中移除特定合约
        /// </summary>
        /// <param name="code">合约</param>
        public RspQryHQSnapshot RemoveMarket(string code, string exchangeType)
        {
            // Removes a code from LastHQ, its Market list and AllHqInfo, but not
            // AllMarketCodeList, and lowers the count. Returns the removed snapshot, or null when
            // the market key or code is absent.
            RspQryHQSnapshot res = null;
            NLogger.LogSysDebug(code + ":" + exchangeType, "RemoveMarket");
            //从本地缓存中移除特定合约
            ConcurrentDictionary<string, RspQryHQSnapshot> codes;
            if (LastHQ.TryGetValue(exchangeType, out codes) && codes != null)
            {
                codes.TryGetValue(code, out res);
                if (res != null)
                {
                    RspQryHQSnapshot hq = null;

                    AllHqInfo.Remove(res);
                    //市场列表中移除特定合约
                    codes.TryRemove(code, out hq);
                    // SetMarket fills LastHQ and Market under the same key, so a code found in
                    // LastHQ has a Market list here.
                    Market[exchangeType].Remove(res);
                    _allCodesCount--;
                }
            }

            return res;
        }

        /// <summary>
        /// 设置交易所类型
        /// </summary>
        /// <param name="rsp"></param>
        public void InitH5Adapter(RspQryHQSnapshot rsp)
        {
            // Converts the exchange type in place; null snapshots and empty exchange types are
            // left alone.
            if (rsp == null || string.IsNullOrEmpty(rsp.ExchangeType)) return;
            rsp.ExchangeType = rsp.ExchangeType.SelfTypeToH5();
        }

        /// <summary>
        /// 获取合约标签
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchangetype"></param>
        /// <returns></returns>
        public BusiType GetCodeType(string code, string exchangetype)
        {
            // The fixed exchange lists are checked before the cache, so "F1" gives Futu whatever
            // the code is, and "C1" gives UF. Other exchanges use the cached snapshot's BusiType,
            // or None when the code is unknown or the exchange is empty.
            if (string.IsNullOrEmpty(exchangetype)) return BusiType.None;
            if (SecuExchange.IndexOf(exchangetype) != -1)
            {
                return BusiType.Secu;
            }
            if (FutuExchange.IndexOf(exchangetype) != -1)
            {
                return BusiType.Futu;
            }
            if (SoptExchange.IndexOf(exchangetype) != -1)
            {
                return BusiType.Sopt;
            }
            if (exchangetype == "C1")
            {
                return BusiType.UF;
            }

            var hq = GetLastHQ(code, exchangetype);
            if (hq == null) return BusiType.None;
            return hq.BusiType;
        }
        #endregion

        #region Option
        /// <summary>
        /// Collects the call options of one expiry, in ascending strike order. Exchange "1" or "2"
        /// is mapped to its local id; that market must exist in Market or the indexer throws.
        /// Contracts with a blank name are logged and left out. ETF options with contract unit
        /// 10000 come first, and other units are appended afterwards.
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> GetOneMUpOption(OptionMonth om)
        {
            ObservableCollection<RspQryHQSnapshot> ret = new ObservableCollection<RspQryHQSnapshot>();
            if (om == null)
            {
                return ret;
            }
            lock (Market)
            {
                String exchangeType = om.ExchangeType;
                if ((om.ExchangeType == "1") || (om.ExchangeType == "2"))
                {
                    exchangeType = om.ExchangeType.ExchangeIdToLocal();
                }

                var code = Market[exchangeType].OrderBy(r => r.ExePrice);
                foreach (var cd in code.ToList())
                {
                    if (string.IsNullOrWhiteSpace(cd.CodeName))
                    {
                        NLogger.LogSysWarn(string.Format("合约名称为空：{0}, {1}", cd.ExchangeType, cd.Code), "PublicDataService.GetOneMUpOption");
                        continue;
                    }

                    if (cd.ProductType == '7')
                    {
                        // For product type '7' calls are 'C'. For '2' calls are '1': exchange "F4"
                        // matches by product code, and other exchanges match the underlying code
                        // against the month's InstrumentID, in both cases with the same exercise
                        // end date.
                        if (cd.OptionsType == 'C' && cd.UnderlyingCode == om.SubjectCode && cd.CurrMonth == om.month && cd.ContractUnit == 10000)
                        {
                            ret.Add(cd);
                        }
                    }
                    else if (cd.ProductType == '2')
                    {
                        if (cd.ExchangeType == "F4")
                        {
                            if (cd.OptionsType == '1' && cd.HqTypeCode == om.SubjectCode && cd.ExeEndDate == om.ExeEndDate)
                            {
                                ret.Add(cd);
                            }
                        }
                        else if (cd.OptionsType == '1' && cd.UnderlyingCode == om.InstrumentID && cd.ExeEndDate == om.ExeEndDate)
                        {
                            ret.Add(cd);
                        }
                    }
                }

                //方便迷你期权复制功能，打印迷你期权和ETF期权
                foreach (var cd in code.ToList())
                {
                    // The second pass skips the blank-name check and appends the calls whose
                    // contract unit differs from 10000, so they follow the standard ones.
                    if (cd.ProductType == '7' && cd.OptionsType == 'C' && cd.UnderlyingCode == om.SubjectCode && cd.CurrMonth == om.month
                        && cd.ContractUnit != 10000)
                    {
                        ret.Add(cd);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Mirror of GetOneMUpOption for puts: 'P' for product type '7' and '2' for product type
        /// '2', with the same exchange mapping, ordering and two passes.
        /// </summary>
        public ObservableCollection<RspQryHQSnapshot> GetOneMDownOption(OptionMonth om)
        {
            ObservableCollection<RspQryHQSnapshot> ret = new ObservableCollection<RspQryHQSnapshot>();
            if (om == null)
            {
                return ret;
            }
            lock (Market)
            {
                String exchangeType = om.ExchangeType;
                if ((om.ExchangeType == "1") || (om.ExchangeType == "2"))
                {
                    exchangeType = om.ExchangeType.ExchangeIdToLocal();
                }

                var code = Market[exchangeType].OrderBy(r => r.ExePrice);
                foreach (var cd in code.ToList())
                {
                    if (string.IsNullOrWhiteSpace(cd.CodeName))
                    {
                        NLogger.LogSysWarn(string.Format("合约名称为空：{0}, {1}", cd.ExchangeType, cd.Code), "PublicDataService.GetOneMDownOption");
                        continue;
                    }

                    if (cd.ProductType == '7')
                    {
                        if (cd.OptionsType == 'P' && cd.UnderlyingCode == om.SubjectCode && cd.CurrMonth == om.month && cd.ContractUnit == 10000)
                        {
                            ret.Add(cd);
                        }
                    }
                    else if (cd.ProductType == '2')
                    {
                        if (cd.ExchangeType == "F4")
                        {
                            if (cd.OptionsType == '2' && cd.HqTypeCode == om.SubjectCode && cd.ExeEndDate == om.ExeEndDate)
                            {
                                ret.Add(cd);
                            }
                        }
                        else if (cd.OptionsType == '2' && cd.UnderlyingCode == om.InstrumentID && cd.ExeEndDate == om.ExeEndDate)
                        {
                            ret.Add(cd);
                        }
                    }
                }

                foreach (var cd in code.ToList())
                {
                    //方便迷你期权复制功能，打印迷你期权和ETF期权
                    if (cd.ProductType == '7' && cd.OptionsType == 'P' && cd.UnderlyingCode == om.SubjectCode && cd.CurrMonth == om.month
                        && cd.ContractUnit != 10000)
                    {
                        ret.Add(cd);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns a new collection holding the months of one underlying, so later changes to Month
        /// do not reach it.
        /// </summary>
        public ObservableCollection<OptionMonth> GetOptionMonth(string underlyingCode)
        {
            ObservableCollection<OptionMonth> ret = new ObservableCollection<OptionMonth>();
            if (Month == null)
            {
                return ret;
            }
            return new ObservableCollection<OptionMonth>(Month.Where(m => m.SubjectCode == underlyingCode));
        }

        /// <summary>
        /// Returns the live Underlying collection.
        /// </summary>
        public ObservableCollection<OptionUnderlying> GetUnderlyingCodes()
        {
            ObservableCollection<OptionUnderlying> ret = new ObservableCollection<OptionUnderlying>();
            if (Underlying == null)
            {
                return ret;
            }
            return Underlying;
        }
        #endregion

        #region Exch Status
        /// <summary>
        /// 交易所状态及变化通知
        /// 主推新的状态，及 前端注册的方法
        /// </summary>
        public event Action<RspExchangeStatus, bool> ExchangeStatusNotify;

        /// <summary>
        /// Each response updates the login request tracker and then the caller's callback, reusing
        /// one task object. An error response finishes the task and stops. A success response
        /// records the status afterwards, for responses with an exchange type, as non-pushed.
        /// </summary>
        public void ReqExchStatus(ReqExchangeStatusQry req, UserBase user, Action<RspTaskInfo> callBack)
        {
            RspTaskInfo task = new RspTaskInfo();
            ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqExchangeStatusQry(req, (rsp, isEnd) =>
            {
                if (rsp.ErrorNo != 0)
                {
                    UserLoginMgr.GetInstance().RmRequest("ReqExchStatus", user, new ResponseInfo()
                    { ErrorNo = rsp.ErrorNo, ErrorInfo = rsp.ErrorInfo, isFinish = true });

                    task.Finish = true;
                    task.ErrorNo = rsp.ErrorNo;
                    task.ErrorInfo = rsp.ErrorInfo;
                    callBack?.Invoke(task);
                    return;
                }

                UserLoginMgr.GetInstance().RmRequest("ReqExchStatus", user, new ResponseInfo()
                { ErrorNo = 0, ErrorInfo = "", isFinish = isEnd });

                task.Finish = isEnd;
                task.ErrorNo = 0;
                task.ErrorInfo = "";
                callBack?.Invoke(task);

                if (!string.IsNullOrEmpty(rsp.ExchangeType))
                {
                    this.SetExchStatus(rsp, false);
                }
            });
        }

        /// <summary>
        /// Validates a pushed status, logs it in readable form and records it as pushed; null data
        /// or a null exchange type is logged and dropped.
        /// </summary>
        internal void PushExchStatus(RspExchangeStatus status)
        {
            if (status == null)
            {
                NLogger.LogBusiError("交易所状态主推数据为空", "ClientService.SetExchangeStatusNotify");
                return;
            }
            if (status.ExchangeType == null)
            {
                NLogger.LogBusiError("交易所状态主推数据,交易所为空", "ClientService.SetExchangeStatusNotify");
                return;
            }
            NLogger.LogBusiBasic(string.Format("交易所状态主推 交易所：{0}，交易所状态：{1}，品种：{2}, 交易状态：{3}",
                status.ExchangeType.GetExchangeTypeAbbrName(), 
                status.ExchStatus.GetExchangeStatus(),
                status.ExchangeType.GetHqTypeName(status.CodeType),
                status.EnTradeFlag == '1' ? ResourceUtility.LoadString("strTrading") : ResourceUtility.LoadString("strNotTrading")),
                    "ClientService.SetExchangeStatusNotify");
            this.SetExchStatus(status, true);
        }

        /// <summary>
        /// 本地记录改变后，通知调用方
        /// </summary>
        /// <param name="newStatus"></param>
        /// <param name="push">是否主推发过来的</param>
        private void SetExchStatus(RspExchangeStatus newStatus, bool push)
        {
            // Stores the status per exchange and product code and raises ExchangeStatusNotify only
            // when something changed. An existing entry is updated in place; for example a trade
            // flag going from '0' to '1' notifies, and repeating the same values does not. The
            // handler receives the incoming object, not the stored one.
            bool changed = false;
            ConcurrentDictionary<string, RspExchangeStatus> statusDic;
            if (!this.CodeTypeInfoDic.TryGetValue(newStatus.ExchangeType, out statusDic))
            {
                statusDic = new ConcurrentDictionary<string, RspExchangeStatus>();
                this.CodeTypeInfoDic.TryAdd(newStatus.ExchangeType, statusDic);
            }

            // 空字符串 为整个交易所，不存在品种维度的状态变化
            RspExchangeStatus oldStatus;
            // A blank product code becomes "", the key that stands for the whole exchange.
            string localCodeType = string.IsNullOrWhiteSpace(newStatus.CodeType)? "": newStatus.CodeType;
            if (statusDic.TryGetValue(localCodeType, out oldStatus))
            {
                oldStatus.ExchangeType = newStatus.ExchangeType;
                oldStatus.CodeType = localCodeType;

                if (oldStatus.EnTradeFlag != newStatus.EnTradeFlag)
                {
                    oldStatus.EnTradeFlag = newStatus.EnTradeFlag;                    
                    changed = true;
                }

                if (oldStatus.ExchStatus != newStatus.ExchStatus)
                {
                    oldStatus.ExchStatus = newStatus.ExchStatus;
                    changed = true;
                }


            }
            else
            {
                // A first status for a key always counts as a change, and the incoming object
                // itself becomes the stored entry.
                if (statusDic.TryAdd(localCodeType, newStatus))
                {
                    changed = true;
                }
            }
            // 仅限于 改变后回调通知
            if (changed)
            {
                ExchangeStatusNotify?.Invoke(newStatus, push);
            }
        }

        /// <summary>
        /// 获取交易所状态
        /// 优先查询 完全匹配的品种状态，再根据品种状态查找交易所状态，没有返回 null
        /// </summary>
        /// <param name="code"></param>
        /// <param name="exchangetype"></param>
        /// <returns></returns>
        public RspExchangeStatus GetCodeTypeInfo(string code, string exchangetype)
        {
            // Looks up the cached snapshot to get its product code, then returns that product's
            // status or else the exchange's "*" entry. Returns null for blank inputs, unknown
            // codes, blank product codes or exchanges with no recorded status.
            if (string.IsNullOrWhiteSpace(code) || string.IsNullOrWhiteSpace(exchangetype))
            {
                return null;
            }
            var hq = GetLastHQ(code, exchangetype);
            ConcurrentDictionary<string, RspExchangeStatus> statusDic;
            if (hq != null && !string.IsNullOrWhiteSpace(hq.HqTypeCode) && this.CodeTypeInfoDic.TryGetValue(exchangetype, out statusDic))
            {
                RspExchangeStatus ret;
                if (statusDic.TryGetValue(hq.HqTypeCode, out ret))
                {
                    return ret;
                }
                else if (statusDic.TryGetValue("*", out ret))
                {
                    return ret;
                }
            }
            return null;
        }

        /// <summary>
        /// 获取交易所状态
        /// 优先查询 完全匹配的品种状态，再根据品种状态查找交易所状态，没有返回 null
        /// </summary>
        /// <param name="codeInfo"></param>
        /// <returns></returns>
        public RspExchangeStatus GetCodeTypeInfo(RspQryHQSnapshot codeInfo)
        {
            // Same lookup as the overload above, but for a snapshot already in hand, using its own
            // exchange type.
            ConcurrentDictionary<string, RspExchangeStatus> statusDic;
            if (codeInfo != null && !string.IsNullOrWhiteSpace(codeInfo.HqTypeCode) && this.CodeTypeInfoDic.TryGetValue(codeInfo.ExchangeType, out statusDic))
            {
                RspExchangeStatus ret;
                if (statusDic.TryGetValue(codeInfo.HqTypeCode, out ret))
                {
                    return ret;
                }
                else if (statusDic.TryGetValue("*", out ret))
                {
                    return ret;
                }
            }
            return null;
        }
        #endregion

        /// <summary>
        ///  处理合约初始化完成
        /// </summary>
        /// <param name="value"></param>
        public void CodeInfoInitRecv(CodeInfoInit value)
        {
            // Underlying snapshots are built only when the init check accepts the state; otherwise
            // nothing happens.
            if (!CodeInfoInitEx.CodeInfoInitCheck(value))
            {
                return;
            }
            //初始化标的行情
            PublicDataService.GetInstance().SetUnderlyingCodeHQ();
        }

        /// <summary>
        /// 下载合约
        /// </summary>
        internal int ReqCodeInfos(String path, UserBase user, Action<Api.Ufx.Impl.RspInfo> callBack = null)
        {
            // Starts an asynchronous download and returns 0 at once. The completion handler saves
            // the file under config\codes in the current directory, then parses it, then reports
            // the result. Parsing runs even after a failed download, reading whatever file is
            // already at that path.
            WebClient wc = new WebClient();
            wc.Credentials = CredentialCache.DefaultCredentials;
            Uri uri = new Uri(path);
            int index = path.LastIndexOf("/");
            string outPath = Environment.CurrentDirectory + @"\config\codes";
            if (!Directory.Exists(outPath))//如果当前文件夹不存在
            {
                Directory.CreateDirectory(outPath);
            }
            // The file keeps the last segment of the path: ".../list/codes.txt" is saved as
            // "codes.txt".
            string savefile = outPath + @"\" + path.Substring(index + 1);
            wc.DownloadDataCompleted += (object sender, DownloadDataCompletedEventArgs e) =>
            {
                if (e.Error == null)
                {
                    // The downloaded bytes are decoded as UTF-8 and written back through a
                    // StreamWriter, whose default encoding is also UTF-8.
                    string s = Encoding.UTF8.GetString(e.Result);
                    using (StreamWriter objStreamWriter = new StreamWriter(savefile))
                    {
                        objStreamWriter.Write(s);
                    }
                }
                else
                {
                    NLogger.LogSysInfo("下载合约文件失败: " + e.Error.Message, "");
                }
                //利用StreamReader读取合约文件
                try
                {
                    // A parse failure reports error -1 to the request tracker and the callback,
                    // and returns before the init status is set.
                    readCodeFromFile(savefile);
                }
                catch (Exception ex)
                {
                    UserLoginMgr.GetInstance().RmRequest("ReqCodeInfos", user, new ResponseInfo()
                    {
                        ErrorNo = -1,
                        ErrorInfo = ex.Message,
                        isFinish = true
                    });
                    callBack?.Invoke(new Api.Ufx.Impl.RspInfo() { ErrorNo = -1, ErrorInfo = ex.Message });
                    return;
                }
                UserLoginMgr.GetInstance().RmRequest("ReqCodeInfos", user, new ResponseInfo()
                {
                    ErrorNo = 0,
                    isFinish = true
                });
                callBack?.Invoke(new Api.Ufx.Impl.RspInfo());

                // Only after a successful parse is the business type marked finished, the
                // underlying snapshots built and the init state published.
                CodeInit.SetCodeStatus(user.BusiType, CodeStatus.QryFinish);
                NLogger.LogSysDebug(">>>>>>>CodeInit Finish", "QryCodeInfo");
                CodeInfoInitRecv(CodeInit);
                ClientService.GetInstance().SetCodeInfoInit(CodeInit);
            };
            wc.DownloadDataAsync(uri);
            return 0;
        }

        /// <summary>
        /// Reads the contract file line by line with the encoding Util.GetType picks. Lines with
        /// product type '3' go to the "combcode" market unless IsDivededCombCode rejects them, and
        /// other lines go to their own exchange. Lines that do not convert are skipped.
        /// </summary>
        private void readCodeFromFile(string filePath)
        {
            String line = "";

            FileStream objFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            Encoding utf8 = Util.GetType(filePath);

            using (StreamReader objStreamReader = new StreamReader(objFileStream, utf8))
            {
                while ((line = objStreamReader.ReadLine()) != null)
                {
                    RspQryHQSnapshot rsp = ConvertToContractInfo(line);
                    if (rsp != null)
                    {
                        if(rsp.ProductType == '3')
                        {
                            if (!IsDivededCombCode(rsp))
                            {
                                SetMarket("combcode", rsp);
                            }
                        }
                        else
                        {
                            SetMarket(rsp.ExchangeType, rsp);
                        }
                    }
                }
            }
        }

        //converter for a line in sdk to ContractInfo
        private RspQryHQSnapshot ConvertToContractInfo(string content)
        {
            // Parses one comma-separated record with at least 22 fields: exchange, code, name,
            // product code, product type and then numeric limits, steps and dates. Shorter lines
            // give null. Numeric fields that fail to parse keep their defaults, and the tick size
            // sets both TickSize and PriceStep.
            string[] arrayDatas = content.Split(new char[] { ',' });
            if (arrayDatas.Length < 22)
                return null;
            int temp; double value=0;
            RspQryHQSnapshot codeInfo = new RspQryHQSnapshot();
            codeInfo.ExchangeType = arrayDatas[0];
            codeInfo.OriginalExchangeType = arrayDatas[0].ExchangeIdToLocal();
            codeInfo.Code = arrayDatas[1];
            codeInfo.CodeName = arrayDatas[2];

            codeInfo.HqTypeCode = arrayDatas[3];
            // A blank product type becomes a space, so it matches none of the product type checks
            // elsewhere.
            codeInfo.ProductType = String.IsNullOrWhiteSpace(arrayDatas[4]) ? ' ' : arrayDatas[4][0];
            //市价上限
            if (Int32.TryParse(arrayDatas[5], out temp))
                codeInfo.MaxMarketAmount = temp;
            //市价下限
            if (Int32.TryParse(arrayDatas[6], out temp))
                codeInfo.MinMarketAmount = temp;
            //限价上限
            if (Int32.TryParse(arrayDatas[7], out temp))
                codeInfo.MaxLimitedAmount = temp;
            //限价下限
            if (Int32.TryParse(arrayDatas[8], out temp))
                codeInfo.MinLimitedAmount = temp;
            //一份的代表的实际合约
            if (Int32.TryParse(arrayDatas[9], out temp))
                codeInfo.ContractUnit = temp;
            //最小变动价格
            if (Double.TryParse(arrayDatas[10], out value))
            {
                codeInfo.TickSize = value;
                codeInfo.PriceStep = value;
            }
            //标的物代码
            codeInfo.UnderlyingCode = arrayDatas[11];
            //行权价
            if (Double.TryParse(arrayDatas[12], out value))
                codeInfo.ExePrice = value;
            //期权类型
            if (!String.IsNullOrEmpty(arrayDatas[13]))
                codeInfo.OptionsType = arrayDatas[13].ElementAt(0);
            //交易状态
            codeInfo.TradeStatus = arrayDatas[14];
            //市场日期
            if (Int32.TryParse(arrayDatas[15], out temp))
                codeInfo.MarketDate = temp;
            //交割日期
            if (Int32.TryParse(arrayDatas[16], out temp))
                codeInfo.ExeDate = temp;
            //行权开始日期
            if (Int32.TryParse(arrayDatas[17], out temp))
                codeInfo.ExeBeginDate = temp;
            //行权结束日期
            if (Int32.TryParse(arrayDatas[18], out temp))
                codeInfo.ExeEndDate = temp;
            //开始交收日期
            if (Int32.TryParse(arrayDatas[19], out temp))
                codeInfo.StartDeliverDate = temp;
            //交收截止日期
            if (Int32.TryParse(arrayDatas[20], out temp))
                codeInfo.EndDeliverDate = temp;

            //合约手数
            if (Int32.TryParse(arrayDatas[21], out temp))
                codeInfo.SharesPerHand = temp;

            return codeInfo;
        }

        /// <summary>
        /// Runs at most one contract query per business type. While one is pending the callback is
        /// queued and Reqing is returned; after it finished QryFinish is returned without calling
        /// back. Otherwise the callback is queued and the query is started. The status becomes
        /// Reqing only when the API call returns 0; any other result leaves the status as it was.
        /// </summary>
        internal CodeStatus ReqCodeInfos(ReqCodeInfoField req, UserBase user, Action<RspTaskInfo> callBack = null)
        {
            lock (qryCodeLocker)
            {
                CodeStatus codeStatus = CodeInit.GetCodeStatus(user.BusiType);
                //请求中
                if (codeStatus == CodeStatus.Reqing)
                {
                    if(callBack != null)
                    {
                        codeCallBacker.TryAdd(user, callBack);
                    }
                    return codeStatus;
                }
                //查询完成
                else if (codeStatus == CodeStatus.QryFinish)
                {
                    return codeStatus;
                }
                //开始请求
                if (callBack != null)
                {
                    codeCallBacker.TryAdd(user, callBack);
                }

                ClientTradeApi api = ClientTradeApiMgr.GetIntance().TradeApi(user);
                RspTaskInfo task = new RspTaskInfo();
                if (api?.QryCodeInfo(req, (rsp, isEnd) =>
                {
                    // Combination records go to "combcode" unless they are divided combination
                    // codes.
                    if (rsp.ProductType == '3')
                    {
                        if (!IsDivededCombCode(rsp))
                        {
                            SetMarket("combcode", rsp);
                        }
                    }
                    else if (!string.IsNullOrWhiteSpace(rsp.Code) && UnderlyingCodeHQDict.ContainsKey(rsp.Code))
                    {
                        // Records for underlyings that SetUnderlyingCodeHQ created copy their
                        // static fields into the existing snapshot, which is then registered under
                        // its own exchange, so objects already handed out stay current.
                        RspQryHQSnapshot hq = UnderlyingCodeHQDict[rsp.Code];
                        hq.CodeName = rsp.CodeName;
                        hq.HqTypeCode = rsp.HqTypeCode;
                        hq.TickSize = rsp.TickSize;
                        hq.PriceStep = rsp.PriceStep;
                        hq.ContractUnit = rsp.ContractUnit;
                        hq.SharesPerHand = rsp.SharesPerHand;
                        hq.ProductType = rsp.ProductType;
                        hq.MinLimitedAmount = rsp.MinLimitedAmount;
                        hq.BusiType = rsp.BusiType;
                        hq.UpPx = rsp.UpPx;
                        hq.DownPx = rsp.DownPx;
                        SetMarket(hq.ExchangeType, hq);
                    }
                    else
                    {
                        SetMarket(rsp.ExchangeType, rsp);
                    }

                    if(!string.IsNullOrWhiteSpace(rsp.Code))
                    {
                        // Remembers the returned spelling for case-insensitive lookups; the first
                        // spelling wins.
                        string IUVCode = rsp.Code.ToUpper();
                        if(!IUVCodeDic.ContainsKey(IUVCode))
                        {
                            IUVCodeDic.TryAdd(IUVCode, rsp.Code);
                        }
                    }

                    UserLoginMgr.GetInstance().RmRequest("ReqCodeInfos", user, new ResponseInfo()
                    {
                        ErrorNo = rsp.ErrorNo,
                        ErrorInfo = rsp.ErrorInfo,
                        isFinish = isEnd
                    });
                    // Only a final record without error marks the business type finished, builds
                    // underlying snapshots and publishes the init state.
                    if (isEnd && rsp.ErrorNo == 0)
                    {
                        CodeInit.SetCodeStatus(user.BusiType, CodeStatus.QryFinish);
                        NLogger.LogSysDebug(">>>>>>>CodeInit Finish", "QryCodeInfo");
                        CodeInfoInitRecv(CodeInit);
                        ClientService.GetInstance().SetCodeInfoInit(CodeInit);
                    }

                    task.Finish = isEnd;
                    task.ErrorNo = rsp.ErrorNo;
                    task.ErrorInfo = rsp.ErrorInfo;
                    // Every queued callback of the same business type sees every record through
                    // the same task object. The final record removes them, and
                    // ConcurrentDictionary allows that removal during enumeration.
                    foreach (KeyValuePair<UserBase, Action<RspTaskInfo>> pair in codeCallBacker)
                    {
                        if(pair.Key.BusiType == user.BusiType)
                        {
                            pair.Value?.Invoke(task);
                            Action<RspTaskInfo> breuse = null;
                            if(isEnd)
                                codeCallBacker.TryRemove(pair.Key, out breuse);
                        }
                    }
                }) == 0)
                {
                    // When the API is missing or rejects the call, the status stays unchanged and
                    // the queued callback waits for a later query of the same business type to
                    // end.
                    codeStatus = CodeStatus.Reqing;
                    CodeInit.SetCodeStatus(user.BusiType, CodeStatus.Reqing);
                }
                return codeStatus;
            }
        }

        /// <summary>
        /// Clears the per-business-type download state so that ReqCodeInfos queries again.
        /// </summary>
        internal void ReSetCodeInit()
        {
            CodeInit.Reset();
        }

        /// <summary>
        /// Requests up to 1000 combination codes per batch and registers each undivided one under
        /// "combcode". Each response is reported, and the end notifies the order manager. When the
        /// call returns -841701, the request is treated as finished at once, with no error.
        /// </summary>
        internal void FutuCombCodeQry(ReqCombineCodeQry req, UserBase user, Action<RspTaskInfo> callBack = null)
        {
            RspTaskInfo task = new RspTaskInfo();
            req.RequestNum = 1000;
            if (ClientTradeApiMgr.GetIntance().TradeApi(user)?.QryFutuCombineCode(req, (obj, isend) =>
            {
                if (obj != null && !IsDivededCombCode(obj))
                {
                    SetMarket("combcode", obj);
                }
                UserLoginMgr.GetInstance().RmRequest("FutuCombCodeQry", user, new ResponseInfo()
                {
                    ErrorNo = 0,
                    ErrorInfo = "",
                    isFinish = isend
                });

                task.Finish = isend;
                task.ErrorNo = obj?.ErrorNo ?? 0;
                task.ErrorInfo = obj?.ErrorInfo ?? string.Empty;
                callBack?.Invoke(task);

                if (isend)
                {
                    TradeOrderMgr.GetInstance().CombCodeInitialized();
                }
            }) == -841701)
            {
                UserLoginMgr.GetInstance().RmRequest("FutuCombCodeQry", user, new ResponseInfo()
                {
                    ErrorNo = 0,
                    ErrorInfo = "",
                    isFinish = true
                });
                callBack?.Invoke(new RspTaskInfo() { Finish = true });
            }
        }

        /// <summary>
        /// 判断组合代码是否是拆分过的，拆分自大商所的组合代码SP，SPC
        /// </summary>
        /// <param name="combCode">组合合约数据</param>
        /// <returns></returns>
        private bool IsDivededCombCode(RspQryHQSnapshot combCode)
        {
            // For exchanges "F2" and "F6", codes that contain neither "SP " nor "SPC ", compared
            // in upper case, are reported as divided and are not registered. "sp a&b" upper-cases
            // to "SP A&B", contains "SP " and is kept. Other exchanges and null codes give false.
            bool ret = false;
            if(combCode.ExchangeType == "F2" || combCode.ExchangeType == "F6")
            {
                if(combCode.Code != null)
                {
                    string _code = combCode.Code.ToUpper();
                    if(!_code.Contains("SP ") && !_code.Contains("SPC "))
                    {
                        ret = true;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 查询行情及订阅
        /// </summary>
        /// <param name="Code">合约代码</param>
        /// <param name="ExchangeType">交易所类别</param>
        /// <returns>请求状态</returns>
        internal int QryQuota(string Code, string ExchangeType)
        {
            // Queries one quote and feeds the response into SetLastHQ as non-pushed and into the
            // calculation service. User combinations need no query. The result is always 0,
            // whatever the API calls return.
            if (ExchangeType == "UserComb")
            {
                return 0;
            }
            ReqQryField req = new ReqQryField { ExchangeType = ExchangeType, Code = Code };
            UserBase user = ClientService.GetInstance().GetOprUsers();
            //用户切换过程中可能获取为空
            if (user == null)
            {
                // While the operator user is unavailable, a user of the code's business type is
                // used. With none, the HQ service is tried, and if it does not accept the request,
                // the first user of any type is used.
                BusiType typed = GetCodeType(Code, ExchangeType);
                user = ClientService.GetInstance().GetAllUsers().FirstOrDefault(p => p.BusiType == typed);
                if (user == null)
                {
                    if(HQServiceMgr.GetInstance().QryCodeQuote(typed, ExchangeType, Code, (rsp) => 
                    {
                        if (!string.IsNullOrWhiteSpace(rsp.Code) && !string.IsNullOrWhiteSpace(rsp.ExchangeType))
                        {
                            this.SetLastHQ(rsp, false);
                            CoreCalcService.GetInstance().SetOnRtnDepthMarketData(rsp, false);
                        }
                    }) == 0)
                    {
                        return 0;
                    }
                    user = ClientService.GetInstance().GetAllUsers().FirstOrDefault();
                }
            }
            ClientTradeApi api = ClientTradeApiMgr.GetIntance().TradeApi(user);
            int iReqState = 0;
            // A "&" after the first character selects the combination quote query. A null code
            // yields a null comparison, which is false, so it takes the single-code path.
            if (Code?.IndexOf('&') > 0)
            {
                api?.QryCombineCodeQuote(req, (rsp, isEnd) =>
                {
                    if (!string.IsNullOrWhiteSpace(rsp.Code) && !string.IsNullOrWhiteSpace(rsp.ExchangeType))
                    {
                        this.SetLastHQ(rsp, false);
                        CoreCalcService.GetInstance().SetOnRtnDepthMarketData(rsp, false);
                    }
                });
            }
            else
                api?.QryCodeQuote(new ReqQryField { ExchangeType = ExchangeType, Code = Code }, (rsp, isEnd) =>
                {  
                    if (!string.IsNullOrWhiteSpace(rsp.Code) && !string.IsNullOrWhiteSpace(rsp.ExchangeType))
                    {
                        this.SetLastHQ(rsp, false);
                        CoreCalcService.GetInstance().SetOnRtnDepthMarketData(rsp, false);
                    }
                });
            return iReqState;
        }

        /// <summary>
        /// 检查撤单次数超过限制
        /// </summary>
        /// <param name="exchangeType"></param>
        /// <param name="hqTypeCode"></param>
        /// <param name="contractCode"></param>
        /// <param name="limitMsg"></param>
        /// <param name="withdrawCount"></param>
        /// <param name="entrustUser">
        ///         非空: 业务 级自动撤单 传递委托的账号，19.3 开始将全账号下撤单次数合并
        ///         空 ： 手动撤单 传递撤单的账号
        ///         原使用交易员账号过滤： 方便通过客户端多账号操作时和交易所状态保持一致，程序长时间未用问题已修复，放开所有账号限制
        /// </param>
        /// <returns></returns>
        public bool IsWithdrawLimit(string exchangeType, string hqTypeCode, string contractCode, out string limitMsg, out int withdrawCount, UserBase entrustUser = null)
        {
            // Returns true when the withdrawal count has reached the tightest matching limit. For
            // the "all" account the counts of every user are added. Limits are searched from most
            // specific (exchange, product, contract) to least, and the first non-empty tier is
            // used. Matches with limits 5 and 8 give 5, so a count of 5 returns true. No matching
            // rule or no user gives false.
            limitMsg = "";
            withdrawCount = 0;
            if (string.IsNullOrWhiteSpace(exchangeType))
            {
                return false;
            }
            UserBase currUser = (entrustUser == null) ? ClientService.GetInstance().CurUserBase : entrustUser;
            if (currUser == null)
            {
                NLogger.LogSysDebug("WithdrawLimit：ClientService.GetInstance().CurUserBase == null", "");
                return false;
            }
            //calc
            CalcActionOrderCount req = new CalcActionOrderCount();
            req.ExchangeID = exchangeType;
            req.InstrumentID = contractCode;

            if (currUser.AccountID == "all")
            {
                foreach (var u in ClientService.GetInstance().GetAllUsers())
                {
                    // The request object is reused per user, so its count is reset before each
                    // user's query and then added up.
                    req.ActionCount = 0;                    
                    req.FundAccount = u.AccountID;
                    TradeCalcService.GetInstance().GetActionCount(u, ref req);
                    withdrawCount += req.ActionCount;
                }
            }
            else
            {
                req.FundAccount = currUser.AccountID;
                TradeCalcService.GetInstance().GetActionCount(currUser, ref req);
                withdrawCount = req.ActionCount;
            }

            // 根据 交易所、期货种类、合约代码的 组合确定  优先级低到高 是  合约代码 > 期货种类 > 交易所，注意数字是相反的
            int mMaxCount = 0;
            var limitConfigInfos = ConfigManager.GetInstance().WithdrawLimitConfig.WithdrawLimitConfigInfos;
            var queryResultList = new List<WithdrawLimitConfigInfo>();
            // First tier: an exact exchange, product and contract match.
            queryResultList = limitConfigInfos.Where(p => p.ExchangeType == exchangeType && p.HQTypeCode == hqTypeCode && p.ContractCode == contractCode).ToList();
            if (queryResultList.Count == 0)
            {
                // Second tier: exchange and product match with a blank contract or one that
                // IsAllExsits accepts as a wildcard.
                queryResultList = limitConfigInfos.Where(p => p.ExchangeType == exchangeType 
                && p.HQTypeCode == hqTypeCode 
                && (string.IsNullOrWhiteSpace(p.ContractCode) || ConfigManager.GetInstance().IsAllExsits(p.ContractCode))).ToList();
            }
            if (queryResultList.Count == 0)
            {
                // Third tier: exchange match with a blank or wildcard product.
                queryResultList = limitConfigInfos.Where(p => p.ExchangeType == exchangeType 
                && (string.IsNullOrWhiteSpace(p.HQTypeCode) || ConfigManager.GetInstance().IsAllExsits(p.HQTypeCode))).ToList();
            }
            if (queryResultList.Count == 0)
            {
                // Last tier: rules with a blank or wildcard exchange.
                queryResultList = limitConfigInfos.Where(p => string.IsNullOrWhiteSpace(p.ExchangeType) || ConfigManager.GetInstance().IsAllExsits(p.ExchangeType)).ToList();
            }
            if (queryResultList.Count == 0)
            {
                return false;
            }
            // The smallest limit among the tier's matches wins, and its text is returned through
            // limitMsg.
            WithdrawLimitConfigInfo temp = queryResultList.OrderBy(p => p.MaxCount).First();
            limitMsg = temp.ToString();
            mMaxCount = temp.MaxCount;
            return withdrawCount >= mMaxCount;
        }

        /// <summary>
        /// 组合合约
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public bool IsExchCombCode(string code, string exch="")
        {
            // True when the code is registered in the "combcode" market and, if an exchange is
            // given, the cached entry's ExchangeType equals it.
            ConcurrentDictionary<string, RspQryHQSnapshot> exchCmb;
            RspQryHQSnapshot hq;
            return LastHQ.TryGetValue("combcode", out exchCmb) && exchCmb != null && exchCmb.TryGetValue(code, out hq) && (string.IsNullOrWhiteSpace(exch) || hq.ExchangeType == exch);
        }

        /// <summary>
        /// 交易系统起始时间差查询
        /// </summary>
        /// <param name="req"></param>
        /// <param name="user"></param>
        /// <param name="callBack"></param>
        internal void ExchangeTimeQry(ReqExchangeTimeQry req, UserBase user, Action<Api.Ufx.Impl.RspInfo> callBack = null)
        {
            // Each response records the exchange time offset and updates the request tracker. The
            // caller's callback runs on an error or on the last response; the non-short-circuit |
            // evaluates both sides, which for two bool values gives the same result as ||. When
            // the call returns -841701 it is finished at once, with no error.
            if (ClientTradeApiMgr.GetIntance().TradeApi(user)?.ReqExchangeTimeQry(req, (obj, isEnd) =>
            {
                //设置每个交易所的时间差
                if (obj != null)
                {
                    this.SetExchangeDiffTimeDict(obj);
                }

                UserLoginMgr.GetInstance().RmRequest("ReqExchangeTimeQry", user, new ResponseInfo()
                {
                    ErrorNo = 0,
                    ErrorInfo = "",
                    isFinish = isEnd
                }, false);

                if ((obj != null && obj.ErrorNo != 0) | isEnd)
                {
                    callBack?.Invoke(new Api.Ufx.Impl.RspInfo() { ErrorNo = obj?.ErrorNo ?? 0, ErrorInfo = obj?.ErrorInfo ?? string.Empty }
                    );
                }
            }) == -841701)
            {
                UserLoginMgr.GetInstance().RmRequest("ReqExchangeTimeQry", user, new ResponseInfo()
                {
                    ErrorNo = 0,
                    ErrorInfo = "",
                    isFinish = true
                }, false);
                callBack?.Invoke(new Api.Ufx.Impl.RspInfo());
            }
        }

        /// <summary>
        /// 保存某个交易所的时间差信息
        /// </summary>
        /// <param name="rsp"></param>
        public void SetExchangeDiffTimeDict(RspFutuExchangeTimeQry rsp)
        {
            //交易所时间差查询，多了个交易所类型为空的条数 
            if (string.IsNullOrEmpty(rsp.FutuExchType)) 
            {
                // Responses without an exchange type are logged and ignored.
                NLogger.LogSysError("交易所时间返回脏数据>>：交易所：" + rsp.FutuExchType + "  服务器时间：" +rsp.ServerTime.ToLongTimeString()+ "   差值：" + rsp.DiffTime + "  交易所时间：" + rsp.ExchangeTime.ToLongTimeString(), "");

                return;
            }

            ExchangeTimeInfo newInfo = new ExchangeTimeInfo();
            newInfo.ExchangeType = rsp.FutuExchType;
            newInfo.ExchangeName = ExchangeConvert.GetExchangeTypeAbbrName(rsp.FutuExchType);
            newInfo.DiffTime = (long)rsp.DiffTime;                                   
            newInfo.IntialTime = rsp.ExchangeTime;
            // The exchange time, offset and a local tick count are stored together, and Initial is
            // then called on the entry.
            newInfo.InitialTick = Environment.TickCount;
            newInfo.Initial();

            // Entries are appended, never replaced, so a repeated query adds a second entry for an
            // exchange, and GetCurrentExchangeTime keeps using the first.
            ExchangeTimeInfoList.Add(newInfo);
        }

        public void LoadAlgoOrder()
        {
            // Loads every DLL in the plugin folder under the application base directory and
            // instantiates each type that implements IAlgoOrder with its parameterless
            // constructor. Names are registered in AlgoOrders and AlgoList, and a repeated name is
            // logged and skipped.
            foreach (var file in FileUtility.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"MtLib\Prironor.AlgoOrder\"), @"\s*\.dll", SearchOption.TopDirectoryOnly))
            {
                var assembly = Assembly.LoadFrom(file.FullName);
                foreach (var type in assembly.GetTypes())
                {
                    if (type.GetInterfaces().Contains(typeof(IAlgoOrder)))
                    {
                        var algoOrder = Activator.CreateInstance(type) as IAlgoOrder;
                        if (!AlgoOrders.ContainsKey(algoOrder.Name))
                        {
                            AlgoOrders.Add(algoOrder.Name, algoOrder);
                            AlgoList.Add(algoOrder.Name);
                            NLogger.LogSysInfo("加载算法单" + type.Name + "-" + algoOrder.Name + "成功", "");
                        }
                        else
                        {
                            NLogger.LogSysError("加载算法单" + type.Name + "-" + algoOrder.Name + "失败，策略已存在", "");
                        }
                    }
                }
            }
            // Settings are read into the loaded plugins and then written back from them with the
            // same dictionary.
            AlgoConfig.Load(AlgoOrders);
            AlgoConfig.Save(AlgoOrders);
        }

        public void SaveAlgoOrder()
        {
            // Writes the current plugin settings through AlgoConfig.
            AlgoConfig.Save(AlgoOrders);
        }
        #region 保证金参数

        /// <summary>
        /// Margin parameters per trade unit, one entry per futures code in each list.
        /// </summary>
        private ConcurrentDictionary<string, List<RspFutuQryMarginInfo>> FutuMargin = new ConcurrentDictionary<string, List<RspFutuQryMarginInfo>>();
        public List<RspFutuQryMarginInfo> GetFutuMargin(string Acconut)
        {
            // Returns a new list with the account's entries, or an empty one for a null or unknown
            // account, so callers cannot change the cached list.
            List<RspFutuQryMarginInfo> temp = new List<RspFutuQryMarginInfo>();
            if (Acconut == null)
            {
                return temp;
            }

            if (FutuMargin.ContainsKey(Acconut))
            {
                temp.AddRange(FutuMargin[Acconut]);
            }
            return temp;
        }

        public void SetFutuMargin(RspFutuQryMarginInfo e)
        {
            // Ignores null records and records without a trade unit. An existing entry with the
            // same futures code is overwritten in place through Util.AutoCopy, so references to it
            // stay current; a new code is appended. Locking the dictionary keeps concurrent
            // setters from adding the same code twice.
            if (e == null || e.TradeUnit == null)
            {
                return;
            }
            lock (FutuMargin)
            {
                if (FutuMargin.ContainsKey(e.TradeUnit))
                {
                    RspFutuQryMarginInfo ptr = FutuMargin[e.TradeUnit].FirstOrDefault(p => p.FutuCode == e.FutuCode);
                    if (ptr != null)
                    {
                        Util.AutoCopy<RspFutuQryMarginInfo>(e, ptr);
                    }
                    else
                    {
                        FutuMargin[e.TradeUnit].Add(e);
                    }
                }
                else
                {
                    List<RspFutuQryMarginInfo> TempList = new List<RspFutuQryMarginInfo>();
                    TempList.Add(e);
                    FutuMargin.TryAdd(e.TradeUnit, TempList);
                }
            }
        }
        #endregion

        /// <summary>
        /// 获取当前交易所时间，交易所为空，取第一条
        /// </summary>
        /// <param name="exchange"></param>
        /// <returns></returns>
        public DateTime GetCurrentExchangeTime(string exchange = "")
        {
            // Uses the first time entry for the exchange, or the first entry at all when no
            // exchange is given. Without an entry, local time shifted by PBoxContext.WebDiffTime
            // ticks is returned.
            ExchangeTimeInfo exchangeTimeInfo = null;
            if(string.IsNullOrEmpty(exchange))
            {
                exchangeTimeInfo = GetInstance().ExchangeTimeInfoList.FirstOrDefault();
            }
            else
            {
                exchangeTimeInfo = GetInstance().ExchangeTimeInfoList.FirstOrDefault(ex => ex.ExchangeType == exchange);
            }
            if(exchangeTimeInfo != null)
                return exchangeTimeInfo.LastTime; 
            return DateTime.Now.AddTicks(PBoxContext.WebDiffTime);
        }

        #region 更新行情
        /// <summary>
        /// 辅助更新行情快照部分数据
        /// </summary>
        /// <param name="value"></param>
        /// <param name="newFiveRangeHQ"></param>
        private void HandicapUpdate(ref List<FiveRangeHQ> value, List<FiveRangeHQ> newFiveRangeHQ)
        {
            // Replaces a null or empty book with the incoming level objects, shared rather than
            // copied. A filled book is updated level by level up to the shorter length: a cached
            // book of 5 levels with 10 incoming levels updates 5 and ignores the rest.
            if (value == null || value.Count == 0)
            {
                if (value == null)
                {
                    value = new List<FiveRangeHQ>();
                }
                foreach (var fiveHQ in newFiveRangeHQ)
                {
                    value.Add(fiveHQ);
                }
            }
            else
            {
                for (int i = 0; i < value.Count && i < newFiveRangeHQ.Count; i++)
                {
                    value[i].EntrustCount = newFiveRangeHQ[i].EntrustCount;
                    value[i].EntrustPx = newFiveRangeHQ[i].EntrustPx;
                    value[i].TotalEntrustAmount = newFiveRangeHQ[i].TotalEntrustAmount;
                }
            }
        }
        #endregion
    }
}
