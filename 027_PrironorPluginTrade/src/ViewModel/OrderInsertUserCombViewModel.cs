/*
 * Backs a WPF order-entry form for user-defined combination contracts. It holds the selected
 * contract, side, price mode, price and amount, keeps one editable row per leg with its fund
 * account, and submits plain, algorithmic, conditional or loop orders after optional confirmation
 * and risk dialogs. Changing SelectedCode moves the quote subscription and queues the snapshot to
 * a background thread, which keeps only the newest entry and rebuilds the legs, product and
 * strategy on the UI dispatcher. Quote pushes, side changes and price-mode changes all recompute
 * EntrustPrice and ReversePrice through UpdatePrice. EntrustFromHq and EntrustFromCombCMD fill the
 * form from outside, and events from the contract store, user service and config service refresh
 * the contract list and leg accounts.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Cmd.Services;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Config;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.CustomControls.Dialog;
using Prironor.DataModel.Common;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using Prironor.DataModel.UserComb;
using Prironor.External.UserOperateInfoCollect;
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class OrderInsertUserCombViewModel : INotifyPropertyChanged, IQuoteSubscriber
    {

        /// <summary>
        /// While true, ExcuteEntrustCodeChanged returns right after taking the _codeFromCMD mark,
        /// so EntrustFromCombCMD can fill the legs itself without the background thread rewriting
        /// them at the same time.
        /// </summary>
        private bool _isChangingCodeFromCMD = false;
        /// <summary>
        /// Snapshot whose queued change must leave the legs alone. The background thread clears it
        /// atomically with Interlocked.Exchange, so it affects at most one processed change.
        /// </summary>
        private RspQryHQSnapshot _codeFromCMD = null;

        /// <summary>
        /// Set when the selected contract was renamed. The next UserCombUpdateEvent then selects
        /// whatever contract that event carries, whatever its LocalID, and clears the flag.
        /// </summary>
        private bool _nameModified = false;

        public QuoteSubscriber QuoteSubscriber { get; set; }

        public ObservableCollection<UserBase> OverseaAccounts { get; set; } = new ObservableCollection<UserBase>();

        /// <summary>
        /// Single-entry list holding the display text for the empty open/close flag '\0'. Legs get
        /// that flag when their own latest quote reports the flag as not enabled.
        /// </summary>
        public List<string> NoneKP = new List<string>() { EntrustConverter.GetKp('\0').ToString() };

        /// <summary>
        /// Static, so the lock in UserChangedRecv serializes leg account updates across every
        /// instance of this view model, not just within one.
        /// </summary>
        private static object UserChangeObj = new object();

        public OrderInsertUserCombViewModel()
        {
            // SelectedCode is still null here, so the EntrustBs setter skips UpdatePrice and
            // EntrustBSChanged. EntrustBSChanged would otherwise walk CombEntrustLegsList before
            // it is created on the next line.
            EntrustBs = '1';
            CombEntrustLegsList = new ObservableCollection<CombEntrustLegModel>();
            AllCode = PublicDataService.GetInstance().GetMarket("UserComb");

            PublicDataService.GetInstance().UserCombUpdateEvent += OrderInsertUserCombViewModel_UserCombUpdateEvent; // 新建、删除和修改组合合约时会把 AllCode 替换，导致下拉框列表项变换
            PublicDataService.GetInstance().UserCombDeletedEvent += OrderInsertUserCombViewModel_UserCombDeleteEvent; // 选中删除的组合合约时 下拉框会显示value的字面值，不符合预期
            PublicDataService.GetInstance().UserCombNameUpdateEvent += OrderInsertUserCombViewModel_UserCombNameUpdateEvent; // 选中修改了名称的组合合约时 下拉框会显示value的字面值，不符合预期

            InterAccounts = new ObservableCollection<UserBase>();
            // Identifies this view model to ClientService's ReqSubHq and ReqCancelSubHq; each
            // quote push it delivers is routed to HQSnapshotRecv.
            QuoteSubscriber = new QuoteSubscriber() { Subscriber = "OrderInsertUserCombViewModel" };
            QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;
            ConfigInfos = new CombCodeAccountConfigInfo();
            InitHedgeNameList();
            InitKpFlagNameList();
            InitTriggerTypeList();
            LastExpress = ">";
            TriggerTimes = 1;
            // Both branches of InitStrategy end in InitAccountList, so AccountNameList and the two
            // regional account collections are filled before the constructor returns. SetConfig
            // and GetUserAccountFromCfg dereference AccountNameList without a null check.
            InitStrategy();
            if (ClientService.GetInstance().IsSupportServerCmd())
            {
                CmdServerVisible = Visibility.Visible;
            }
            else
            {
                CmdServerVisible = Visibility.Collapsed;
            }


            // The algorithm controls are shown only when the local command config reports the
            // version string "2.0"; any other string collapses them.
            if (ConfigManager.GetInstance().ServerXmlConfig.LocalCmd.Version == "2.0")
            {
                AlgoVisibility = Visibility.Visible;
            }
            else
            {
                AlgoVisibility = Visibility.Collapsed;
            }
            // Each user change re-resolves every leg's account through UserChangedRecv.
            ClientService.GetInstance().UserChangeNotify += UserChangedRecv;

            ConfigManager.GetInstance().ConfigChangeNofity += ClientConfigChangeNofity;
            // Starts the background worker after every list and subscription exists, because
            // queued contract changes are processed there.
            RunCodeQue();

        }

        /// <summary>
        /// Only a BizConfig change re-runs InitStrategy, so a new DisplayProjectStrategy value
        /// takes effect in place; other config objects are ignored.
        /// </summary>
        private void ClientConfigChangeNofity(object obj)
        {
            if(obj is BizConfig)
            {
                InitStrategy();
            }
        }

        /// <summary>
        /// Strategy fields appear only when the current user manager's business type is
        /// ProfitAccount and DisplayProjectStrategy is on. In that case products and accounts come
        /// through SetTraderInfo now and again on each TraderInfoNotify. Otherwise only the account
        /// list is rebuilt from all users, and product and strategy selection stay hidden.
        /// </summary>
        private void InitStrategy()
        {
            if(ClientService.GetInstance().CurUserMgrBase.BusiType == BusiType.ProfitAccount && ConfigManager.GetInstance().BizConfig.DisplayProjectStrategy)
            {
                StrategyVisibility = Visibility.Visible;
                SetTraderInfo(ClientService.GetInstance().TraderInfo);
                ClientService.GetInstance().TraderInfoNotify -= SetTraderInfo; // 防止重复订阅
                ClientService.GetInstance().TraderInfoNotify += SetTraderInfo;
            }
            else
            {
                InitAccountList(ClientService.GetInstance().GetAllUsers());
                StrategyVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Clears and refills the collection in place rather than replacing it, so bindings keep
        /// the same ProductNameList instance and no PropertyChanged is needed.
        /// </summary>
        private void InitProductNameList(List<CombProduct> list)
        {
            ProductNameList.Clear();
            list.ForEach(obj => ProductNameList.Add(obj));
        }

        /// <summary>
        /// Reloads the products returned for the trader id "" and the full user list.
        /// InitAccountList then re-resolves every existing leg's account.
        /// </summary>
        private void SetTraderInfo(TraderInfo traderInfo)
        {
            InitProductNameList(ClientService.GetInstance().GetProductByTraderId(""));
            var users = ClientService.GetInstance().GetAllUsers();
            InitAccountList(users);
        }

        /// <summary>
        /// Runs when combination contracts are created, edited or deleted and AllCode is swapped
        /// for a new collection, which leaves the current selection pointing at an object no longer
        /// in the list. The handler remembers the selection's LocalID, swaps the list, and
        /// reselects the event's new object when its LocalID matches or when a rename is pending.
        /// </summary>
        private void OrderInsertUserCombViewModel_UserCombUpdateEvent(object orgPara, object para)
        {
            long? orgLocalId = null;
            if (SelectedCode != null)
            {
                // For a non-null SelectedCode this assumes it is a UserCombContractMarketData; the
                // next line reads LocalID from the result directly.
                var orgUserCformContractModel = (SelectedCode as Prironor.DataModel.UserComb.UserCombContractMarketData)?.GetUserCombContract();
                orgLocalId = orgUserCformContractModel.LocalID;
            }
            //还需要对合约列表进行更新
            AllCode = PublicDataService.GetInstance().Market["UserComb"];
            // Nothing happens when nothing was selected and no rename is pending, so an update to
            // another contract cannot replace an empty selection.
            if (orgLocalId != null || _nameModified)
            {
                var newUserCombContractMarketData = para as Prironor.DataModel.UserComb.UserCombContractMarketData;
                if (newUserCombContractMarketData != null)
                {
                    var newUserCformContractModel = newUserCombContractMarketData.GetUserCombContract();
                    if (_nameModified || (orgLocalId == newUserCformContractModel.LocalID))
                    {
                        _nameModified = false;
                        SelectedCode = newUserCombContractMarketData;
                        // In price mode '0' the entered price is snapped to the new contract's
                        // price step. Example: EntrustPrice 10.37 and PriceStep 0.5 give 20.74,
                        // which rounds to 21, so the price becomes 10.5. Math.Round sends halves
                        // to the even neighbour, so 10.25 / 0.5 = 20.5 becomes 20 and the price
                        // 10.0. A zero step is skipped, which avoids dividing by zero.
                        if (FollowPriceType == '0' && newUserCombContractMarketData.PriceStep != 0)
                        {
                            EntrustPrice = ((int)Math.Round(EntrustPrice / newUserCombContractMarketData.PriceStep)) * newUserCombContractMarketData.PriceStep;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clearing the selection goes through the SelectedCode setter, which cancels the quote
        /// subscription. The legs are cleared here directly because the background thread returns
        /// early on a null code and never touches them.
        /// </summary>
        private void OrderInsertUserCombViewModel_UserCombDeleteEvent(RspQryHQSnapshot obj)
        {
            if (SelectedCode != null && SelectedCode.Equals(obj))
            {
                SelectedCode = null;
                CombEntrustLegsList.Clear();
            }
        }

        /// <summary>
        /// Compares the selected code with the new name. On a match it drops the selection and the
        /// legs, and sets _nameModified so the following UserCombUpdateEvent reselects the contract
        /// it carries.
        /// </summary>
        private void OrderInsertUserCombViewModel_UserCombNameUpdateEvent(string newName) 
        { 
            if (SelectedCode != null && SelectedCode.Code.Equals(newName))
            {
                _nameModified = true;
                SelectedCode = null;
                CombEntrustLegsList.Clear();
            }
        }

        /// <summary>
        /// Quote pushes for other codes are ignored. Matching pushes feed UpdatePrice, which
        /// changes prices only in modes '1' and '2', and this runs on whatever thread delivers the
        /// push.
        /// </summary>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            if (SelectedCode != null && value.Code == SelectedCode.Code)
            {
                UpdatePrice(value);
            }
        }

        /// <summary>
        /// Rebuilds AccountNameList as a new list and refills OverseaAccounts and InterAccounts in
        /// place, split by IsOverSeaAccount. GetUserOptions hands these same two instances to legs
        /// as FundAccountOptions, so every leg's option list changes with them. Each existing leg
        /// then gets its options reassigned and its account re-resolved: the saved per-combination
        /// config first, otherwise GetUserBaseChanged.
        /// </summary>
        private void InitAccountList(List<UserBase> accountList)
        {
            AccountNameList = new List<UserBase>();
            foreach (UserBase userAccount in accountList)
            {             
                    AccountNameList.Add(userAccount);
            }
            OverseaAccounts.Clear();
            InterAccounts.Clear();
            foreach (UserBase user in AccountNameList)
            {
                if(user.IsOverSeaAccount())
                {
                    OverseaAccounts.Add(user);
                }
                else
                {
                    InterAccounts.Add(user);
                }
            }
            // Runs after both regional collections are refilled, because GetUserBaseChanged picks
            // an account only when its region has exactly one.
            foreach (CombEntrustLegModel entrustLegModel in CombEntrustLegsList)
            {
                entrustLegModel.FundAccountOptions = null;
                entrustLegModel.FundAccountOptions = GetUserOptions(entrustLegModel.ExchangeType);
                UserBase fundAccount = null;
                if (GetUserAccountFromCfg(entrustLegModel, out fundAccount))
                {
                    entrustLegModel.Account = fundAccount;
                }
                else
                {
                    entrustLegModel.Account = GetUserBaseChanged(entrustLegModel);
                }
            }
        }

        /// <summary>
        /// Fixed list of three hedge labels for the codes '0', '1' and '2', produced by
        /// EntrustConverter.
        /// </summary>
        private void InitHedgeNameList()
        {
            HedgeNameList = new ObservableCollection<string>();
            HedgeNameList.Add(EntrustConverter.GetSpecFlagStr('0'));
            HedgeNameList.Add(EntrustConverter.GetSpecFlagStr('1'));
            HedgeNameList.Add(EntrustConverter.GetSpecFlagStr('2'));
        }

        /// <summary>
        /// Builds two open/close label lists in the same order. The second list holds the same
        /// entries as the first except the one for code '4'.
        /// </summary>
        private void InitKpFlagNameList()
        {
            KpFlagNameList = new List<string>();
            KpFlagNoCloseTodayNameList = new List<string>();
            KpFlagNameList.Add(EntrustConverter.GetKp('A').ToString());
            KpFlagNameList.Add(EntrustConverter.GetKp('B').ToString());
            KpFlagNameList.Add(EntrustConverter.GetKp('1').ToString());
            KpFlagNameList.Add(EntrustConverter.GetKp('2').ToString());
            KpFlagNameList.Add(EntrustConverter.GetKp('4').ToString());
            KpFlagNameList.Add(EntrustConverter.GetKp('C').ToString());
            KpFlagNameList.Add(EntrustConverter.GetKp('D').ToString());

            KpFlagNoCloseTodayNameList.Add(EntrustConverter.GetKp('A').ToString());
            KpFlagNoCloseTodayNameList.Add(EntrustConverter.GetKp('B').ToString());
            KpFlagNoCloseTodayNameList.Add(EntrustConverter.GetKp('1').ToString());
            KpFlagNoCloseTodayNameList.Add(EntrustConverter.GetKp('2').ToString());
            KpFlagNoCloseTodayNameList.Add(EntrustConverter.GetKp('C').ToString());

            KpFlagNoCloseTodayNameList.Add(EntrustConverter.GetKp('D').ToString());
        }
        /// <summary>
        /// Trigger type labels in the fixed order None, Condition, LoopOrder, Grid, looked up
        /// through ConstDefine.
        /// </summary>
        private void InitTriggerTypeList()
        {
            TriggerTypeList = new ObservableCollection<string>();
            TriggerTypeList.Add(ConstDefine.GetTriggerTypeStr("None"));
            TriggerTypeList.Add(ConstDefine.GetTriggerTypeStr("Condition"));
            TriggerTypeList.Add(ConstDefine.GetTriggerTypeStr("LoopOrder"));
            TriggerTypeList.Add(ConstDefine.GetTriggerTypeStr("Grid"));
        }

        /// <summary>
        /// Replaced as a whole by InitAccountList. The config lookups and GetAppropriateUserBase
        /// read it to match legs to accounts by AccountID.
        /// </summary>
        public List<UserBase> AccountNameList { get; set; }

        private ObservableCollection<UserBase> interAccounts;
        public ObservableCollection<UserBase> InterAccounts
        {
            get { return interAccounts; }
            set
            {
                interAccounts = value;
                RaisePropertyChanged("InterAccounts");
            }
        }

        public ObservableCollection<string> HedgeNameList { get; set; }

        public List<string> KpFlagNameList { get; set; }
        public List<string> KpFlagNoCloseTodayNameList { get; set; }

        /// <summary>
        /// The update event replaces the whole collection rather than editing it, so this setter's
        /// PropertyChanged is what refreshes the contract drop-down.
        /// </summary>
        private ObservableCollection<RspQryHQSnapshot> _AllCode = null;
        public ObservableCollection<RspQryHQSnapshot> AllCode
        {
            get { return _AllCode; }
            set
            {
                _AllCode = value;
                RaisePropertyChanged("AllCode");
            }
        }


        /// <summary>
        /// Every assignment, even of the same object, cancels the old subscription, queues the code
        /// for the background thread, raises PropertyChanged and subscribes again. The leg, product
        /// and price-step updates therefore happen asynchronously after the setter returns.
        /// </summary>
        private RspQryHQSnapshot _SelectedCode = null;
        public RspQryHQSnapshot SelectedCode
        {
            get { return _SelectedCode; }
            set
            {
                if (_SelectedCode != null)
                {
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, _SelectedCode);
                }
                _SelectedCode = value;
                // Only enqueues the code. The contract's legs, price step and format are applied
                // later on the background thread, with the UI parts marshalled to the dispatcher.
                EntrustCodeChanged(_SelectedCode);
                RaisePropertyChanged("SelectedCode");

                // A price typed in through a reflected setter call switched the mode to '0' for
                // the moment. Choosing a new contract switches back to mode '1', so the price
                // follows the new quote again.
                if (bTempPriceAssigned)
                {
                    bTempPriceAssigned = false;
                    if (FollowPriceType == '0')
                    {
                        UpdateWithFollowPriceTypeChange('1');
                    }
                }

                // Subscribes only after the new value is stored, so a push arriving at once is
                // compared against the new code in HQSnapshotRecv.
                if (_SelectedCode != null)
                {
                    ClientService.GetInstance().ReqSubHq(QuoteSubscriber, _SelectedCode);
                }
            }
        }

        private System.Windows.Visibility cmdServerVisible;
        public System.Windows.Visibility CmdServerVisible
        {
            get { return cmdServerVisible; }
            set
            {
                if (cmdServerVisible != value)
                {
                    cmdServerVisible = value;
                    RaisePropertyChanged("CmdServerVisible");
                }
            }
        }

        private bool _isCmdServer = false;
        /// <summary>
        /// Copied into every UserCombEntrust and passed as the last argument of EntrustAlgo.
        /// </summary>
        public bool IsCmdServer
        {
            get { return _isCmdServer; }
            set
            {
                _isCmdServer = value;
                RaisePropertyChanged("IsCmdServer");
            }
        }

        private string _triggerType = null;
        public string TriggerType
        {
            get { return _triggerType; }
            set
            {
                _triggerType = value;
                RaisePropertyChanged("TriggerType");
            }
        }
        public ObservableCollection<string> TriggerTypeList { get; set; }
        /// <summary>
        /// Comparison operator for condition orders, "&gt;" by default; it is copied into
        /// ConditionInfo.LastExpress.
        /// </summary>
        public string LastExpress { get; set; }

        private string _lastPriceEx = null;
        /// <summary>
        /// Trigger price text. EntrustUserConditionCombOrder parses it, treating null as 0 and
        /// aborting on text that does not parse.
        /// </summary>
        public string LastPriceEx
        {
            get { return _lastPriceEx; }
            set
            {
                _lastPriceEx = value;
                RaisePropertyChanged("LastPriceEx");
            }
        }

        private string _algoName;
        /// <summary>
        /// 算法类型
        /// </summary>
        public string AlgoName
        {
            get
            {
                return _algoName;
            }
            set
            {
                _algoName = value;
                RaisePropertyChanged("AlgoName");
            }
        }

        /// <summary>
        /// Nullable. Only true selects the algorithm path in EntrustUserCombOrder; false and null
        /// both take the plain order path.
        /// </summary>
        private bool? _algoEnabled = false;
        /// <summary>
        /// 算法单选框选择
        /// </summary>
        public bool? AlgoEnabled
        {
            get
            {
                return _algoEnabled;
            }
            set
            {
                _algoEnabled = value;
                RaisePropertyChanged("AlgoEnabled");
            }
        }

        private Visibility _algoVisibility;
        public Visibility AlgoVisibility
        {
            get { return _algoVisibility; }
            set
            {
                _algoVisibility = value;
                RaisePropertyChanged("AlgoVisibility");
            }
        }

        void SelectedCode_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Sets the order and reverse prices from a snapshot according to FollowPriceType. Mode '1'
        /// takes the opposite side rounded to hq.Digits: for side '1' EntrustPrice is the SalePx
        /// (e.g. 12.3456 with Digits 2 gives 12.35) and ReversePrice the BuyPx, and any other side
        /// swaps them. Mode '2' takes the same side unrounded, only for sides '1' and '2'. Modes
        /// '0' and '3' leave both prices unchanged.
        /// </summary>
        private void UpdatePrice(RspQryHQSnapshot hq)
        {
            if (hq != null)
            {
                if (FollowPriceType == '1')
                {
                    if (EntrustBs == '1')
                    {
                        EntrustPrice = Math.Round(hq.SalePx, hq.Digits);
                        ReversePrice = Math.Round(hq.BuyPx, hq.Digits);
                    }
                    else
                    {
                        EntrustPrice = Math.Round(hq.BuyPx, hq.Digits);
                        ReversePrice = Math.Round(hq.SalePx, hq.Digits);
                    }
                }
                else if (FollowPriceType == '2')
                {
                    if (EntrustBs == '2')
                    {
                        EntrustPrice = hq.SalePx;
                        ReversePrice = hq.BuyPx;
                    }
                    else if(EntrustBs == '1')
                    {
                        EntrustPrice = hq.BuyPx;
                        ReversePrice = hq.SalePx;
                    }
                }
            }
        }

        private char _entrustBS;
        /// <summary>
        /// The setter pushes the side to every leg through SetCombLegBS and reprices. With nothing
        /// selected both steps are skipped, and rows built later take the side when they are
        /// created.
        /// </summary>
        public char EntrustBs
        {
            get { return _entrustBS; }
            set
            {
                _entrustBS = value;
                RaisePropertyChanged("EntrustBs");

                if (SelectedCode != null)
                {
                    UpdatePrice(SelectedCode);
                    EntrustBSChanged();
                }
            }
        }
        private void EntrustBSChanged()
        {
            foreach(var item in CombEntrustLegsList)
            {
                item.SetCombLegBS(EntrustBs);
            }
        }

        /// <summary>
        /// Defaults to '1', so from the first selection the prices follow the quote through
        /// UpdatePrice.
        /// </summary>
        private char _FollowPriceType = '1';

        public char FollowPriceType {
            get { return _FollowPriceType; }
            set
            {
                _FollowPriceType = value;
                RaisePropertyChanged("FollowPriceType");
                if (SelectedCode != null)
                {
                    UpdatePrice(SelectedCode);
                }
            }
        }
        /// <summary>
        /// Marks that the last price came from a reflected setter call, which forced mode '0'. The
        /// next SelectedCode assignment clears the mark and returns to mode '1'.
        /// </summary>
        private bool bTempPriceAssigned = false;
        private double _entrustPrice;
        /// <summary>
        /// 申报价格
        /// </summary>
        public double EntrustPrice
        {
            get { return _entrustPrice; }
            set
            {
                _entrustPrice = value;
                RaisePropertyChanged("EntrustPrice");
                // Reads the name of the immediate caller's method. Only a call made through
                // reflection, with a frame named InvokeMethod or _InvokeMethodFast, counts as
                // entered input. Assignments from this class, such as in UpdatePrice or
                // EntrustFromHq, have their own method as caller and leave the mode alone.
                string name = new System.Diagnostics.StackTrace().GetFrames()[1].GetMethod().Name;
                if (name == "InvokeMethod" || name == "_InvokeMethodFast")
                {
                    // Switches to mode '0'. In that mode neither UpdatePrice nor
                    // UpdateWithFollowPriceTypeChange changes EntrustPrice, so the entered value
                    // stays until a new contract is selected.
                    if (FollowPriceType != '0')
                    {
                        UpdateWithFollowPriceTypeChange('0', false);
                        bTempPriceAssigned = true;
                    }
                }
            }
        }
        private int _entrustAmount;
        /// <summary>
        /// 申报数量
        /// </summary>
        public int EntrustAmount
        {
            get { return _entrustAmount; }
            set
            {
                _entrustAmount = value;
                RaisePropertyChanged("EntrustAmount");
            }
        }
        private ObservableCollection<CombEntrustLegModel> _combEntrustLegsList;
        /// <summary>
        /// The setter ignores reassigning the same instance. This class only mutates the one
        /// collection created in the constructor.
        /// </summary>
        public ObservableCollection<CombEntrustLegModel> CombEntrustLegsList
        {
            get { return _combEntrustLegsList; }
            set
            {
                if (_combEntrustLegsList != value)
                {
                    _combEntrustLegsList = value;
                    RaisePropertyChanged("CombEntrustLegsList");
                }
            }
        }

        private Visibility _strategyVisibility;
        public Visibility StrategyVisibility
        {
            get { return _strategyVisibility; }
            set
            {
                _strategyVisibility = value;
                RaisePropertyChanged("StrategyVisibility");
            }
        }

        private CombProduct _selectProduct;
        public CombProduct SelectProduct 
        {
            get { return _selectProduct; }
            set
            {
                _selectProduct = value;
                ProductNameChanged(value);
                RaisePropertyChanged("SelectProduct");
            }
        }

        /// <summary>
        /// Clears and refills the strategy list in place and resets SelectStrategy to null, then
        /// selects the product's first strategy. A null product leaves the list empty.
        /// ExcuteEntrustCodeChanged overrides this first-strategy choice right after it sets the
        /// product.
        /// </summary>
        private void ProductNameChanged(CombProduct product)
        {
            StrategyNameList?.Clear();
            SelectStrategy = null;
            if (product != null)
            {
                product.StrategyNameList.ForEach(obj => StrategyNameList.Add(obj));
                SelectStrategy = StrategyNameList.FirstOrDefault();
            }
        }

        private ObservableCollection<CombProduct> _productNameList = new ObservableCollection<CombProduct>();
        public ObservableCollection<CombProduct> ProductNameList
        {
            get { return _productNameList; }
            set
            {
                _productNameList = value;
                RaisePropertyChanged("ProductNameList");
            }
        }

        private StrategyNameInfo _selectStrategy;
        public StrategyNameInfo SelectStrategy
        {
            get { return _selectStrategy; }
            set
            {
                _selectStrategy = value;
                RaisePropertyChanged("SelectStrategy");
            }
        }

        private ObservableCollection<StrategyNameInfo> _strategyNameList = new ObservableCollection<StrategyNameInfo>();
        public ObservableCollection<StrategyNameInfo> StrategyNameList
        {
            get { return _strategyNameList; }
            set
            {
                _strategyNameList = value;
                RaisePropertyChanged("StrategyNameList");
            }
        }

        /// <summary>
        /// Stays 0.1 until a contract is processed. PreRiskCheck multiplies it by TradeAtOnceTick.
        /// </summary>
        private double _PriceStep = 0.1;
        public double PriceStep
        {
            get { return _PriceStep; }
            set
            {
                _PriceStep = value;
                RaisePropertyChanged("PriceStep");
            }
        }

        private string _priceFormat = null;
        /// <summary>
        /// Set as a composite format with the contract's digits; for example, Digits 3 gives
        /// "{0:F3}".
        /// </summary>
        private string PriceFormat
        {
            get { return _priceFormat; }
            set
            {
                _priceFormat = value;
                RaisePropertyChanged("PriceFormat");
            }
        }

        private double _reversePrice;
        public double ReversePrice
        {
            get { return _reversePrice; }
            set
            {
                _reversePrice = value;
                RaisePropertyChanged("ReversePrice");
            }
        }

        private int _triggerTimes;
        public int TriggerTimes
        {
            get { return _triggerTimes; }
            set
            {
                _triggerTimes = value;
                RaisePropertyChanged("TriggerTimes");
            }
        }

        /// <summary>
        /// Handoff from the SelectedCode setter to the background thread. ConEvent resets itself
        /// after each wait, and a Set that arrives while the thread is busy makes its next WaitOne
        /// return at once, so a queued code is never left waiting.
        /// </summary>
        ConcurrentQueue<RspQryHQSnapshot> CodeQueue = new ConcurrentQueue<RspQryHQSnapshot>();
        AutoResetEvent ConEvent = new AutoResetEvent(false);

        /// <summary>
        /// Loop condition of the worker; the thread is a background thread, so it does not keep the
        /// process alive at exit.
        /// </summary>
        bool IsRunning = true;

        public void AddSnapshot(RspQryHQSnapshot value)
        {
            if (CodeQueue != null)
            {
                CodeQueue.Enqueue(value);
                ConEvent.Set();
            }
        }

        /// <summary>
        /// The worker drains the queue and keeps only the newest code. The count is read once per
        /// pass: with 3 queued, 2 are discarded and the third is processed, and codes enqueued
        /// meanwhile are picked up on the next inner pass. Only after the queue is empty does it
        /// wait on ConEvent. A queued null also counts as newest, and ExcuteEntrustCodeChanged
        /// returns on it without doing anything.
        /// </summary>
        private void RunCodeQue()
        {
            Thread work = new Thread(() =>
            {
                while (IsRunning)
                {
                    RspQryHQSnapshot code = null;
                    while (CodeQueue.Count > 0)
                    {
                        int count = CodeQueue.Count;
                        if (count >= 2)
                        {
                            for (int i = 0; i < (count - 1); i++)
                            {
                                CodeQueue.TryDequeue(out code);
                            }
                        }

                        if (CodeQueue.TryDequeue(out code))
                        {
                            ExcuteEntrustCodeChanged(code);
                        }
                    }
                    ConEvent.WaitOne();
                }
            });
            work.IsBackground = true;
            work.Start();
        }

        private void EntrustCodeChanged(RspQryHQSnapshot code)
        {
            AddSnapshot(code);
        }

        /// <summary>
        /// Runs on the worker thread. Product and strategy selection are posted to the UI
        /// dispatcher; the leg rows are built and updated on it while the worker waits.
        /// </summary>
        private void ExcuteEntrustCodeChanged(RspQryHQSnapshot code)
        {
            // A contract that EntrustFromCombCMD set with legs keeps the command's legs; the mark
            // is taken by the next change processed.
            bool legsFromCMD = ReferenceEquals(Interlocked.Exchange(ref _codeFromCMD, null), code);
            if (_isChangingCodeFromCMD)
            {
                return;
            }
            if (code == null)
            {
                return;
            }
            // Every non-null selection is assumed to implement IUserCombContractMarketData; the
            // result is used without a null check.
            var userCombContract = code as Prironor.DataModel.UserComb.IUserCombContractMarketData;
            var userCombModel = userCombContract.GetUserCombContract();
            // Posted asynchronously. The product is matched where ProdAccount equals
            // CombProductNo, and setting SelectProduct first picks the product's first strategy.
            // That choice is then replaced by the strategy whose CombNo equals CombStrategyNo, or
            // by null if none matches. An unmatched product clears both selections.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var matchedProd = ProductNameList.Where(p => p.ProdAccount == userCombModel.CombProductNo).FirstOrDefault();
                if (matchedProd != null)
                {
                    SelectProduct = matchedProd;
                    if (matchedProd.StrategyNameList != null)
                    {
                        SelectStrategy = matchedProd.StrategyNameList.Where(p => p.CombNo == userCombModel.CombStrategyNo).FirstOrDefault();
                    }
                    else
                    {
                        SelectStrategy = null;
                    }
                }
                else
                {
                    SelectProduct = null;
                    SelectStrategy = null;
                }
            }));


            List<UserCombLegModel> userCombLegModels = userCombModel.GetUserCombLegList();
            var addedLegs = new List<CombEntrustLegModel>();
            // Blocks the background thread until the leg rows are reconciled on the UI thread, so
            // the price step, format and price updates below come after the new legs. Rows are
            // reused by index: existing rows are overwritten, new rows collect in addedLegs, then
            // surplus rows are removed from the end or the new rows are appended. Example: 4 rows
            // and 2 legs leave rows 0–1 updated and 2 rows removed; 1 row and 3 legs leave row 0
            // updated and 2 rows appended.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
            if (legsFromCMD)
            {
                return;
            }
            // Computed from the row count before the loop. New rows are appended only after the
            // loop, so the value stays valid while it runs.
            int diffRowCount = CombEntrustLegsList.Count - userCombLegModels.Count;
            for (int i = 0; i < userCombLegModels.Count; i++)
            {
                UserCombLegModel combLeg = userCombLegModels[i];
                if (CombEntrustLegsList.Count <= i)
                {
                    var legModel = new CombEntrustLegModel();
                    legModel.ExchangeType = combLeg.ExchangeType;
                    legModel.ProductID = combLeg.ProductID;
                    legModel.Direction = combLeg.Direction;
                    legModel.SetCombLegBS(EntrustBs);
                    legModel.Hedge = combLeg.HedgeFlag;
                    var hqSnapshot = PublicDataService.GetInstance().GetLastHQ(combLeg.Contract, combLeg.ExchangeType);
                    // A leg whose latest quote reports the open/close flag as not enabled gets the
                    // empty flag '\0', whose label is in NoneKP. Otherwise the leg's OCFlag is
                    // used with '5' mapped to 'A'. With no cached quote the OCFlag is also used.
                    if(hqSnapshot != null && !BusinessUtility.HQIsKpEnable(hqSnapshot))
                    {
                        legModel.KpFlag = '\0';
                    }
                    else
                    {
                        legModel.KpFlag = combLeg.OCFlag == '5' ? 'A' : combLeg.OCFlag;
                    }
                    legModel.Code = combLeg.Contract;
                    legModel.Mode = combLeg.Mode;
                    legModel.BaseSize = combLeg.BaseSize;
                    legModel.ToleranceTick = combLeg.ToleranceTick;

                    // A saved per-combination account for this leg wins; otherwise
                    // GetUserBaseChanged derives one from the logged-in user.
                    // GetUserAccountFromCfg matches on legModel.Code, so Code is set above before
                    // this lookup.
                    legModel.FundAccountOptions = GetUserOptions(combLeg.ExchangeType);
                    UserBase fundAccount = null;
                    if (GetUserAccountFromCfg(legModel, out fundAccount))
                    {
                        legModel.Account = fundAccount;
                    }
                    else
                    {
                        legModel.Account = GetUserBaseChanged(legModel);
                    }
                    addedLegs.Add(legModel);
                }
                else
                {
                    // Existing rows are edited in place, so any per-row edits are overwritten with
                    // the contract's leg definition.
                    CombEntrustLegModel legModel = CombEntrustLegsList[i];
                    legModel.ExchangeType = combLeg.ExchangeType;
                    legModel.ProductID = combLeg.ProductID;
                    legModel.Direction = combLeg.Direction;
                    legModel.SetCombLegBS(EntrustBs);
                    legModel.Hedge = combLeg.HedgeFlag;
                    var hqSnapshot = PublicDataService.GetInstance().GetLastHQ(combLeg.Contract, combLeg.ExchangeType);
                    if (hqSnapshot != null && !BusinessUtility.HQIsKpEnable(hqSnapshot))
                    {
                        legModel.KpFlag = '\0';
                    }
                    else
                    {
                        legModel.KpFlag = combLeg.OCFlag == '5' ? 'A' : combLeg.OCFlag;
                    }

                    legModel.Code = combLeg.Contract;
                    legModel.Mode = combLeg.Mode;
                    legModel.BaseSize = combLeg.BaseSize;
                    legModel.ToleranceTick = combLeg.ToleranceTick;
                    legModel.FundAccountOptions = GetUserOptions(combLeg.ExchangeType);
                    UserBase fundAccount = null;
                    if (GetUserAccountFromCfg(legModel, out fundAccount))
                    {
                        legModel.Account = fundAccount;
                    }
                    else
                    {
                        legModel.Account = GetUserBaseChanged(legModel);
                    }
                }
            }
            // Exactly diffRowCount trailing rows are removed one at a time; the updated rows at
            // the start stay.
            if (diffRowCount > 0)
            {
                for (int i = diffRowCount; i > 0; i--)
                {
                    CombEntrustLegModel tmpModel = CombEntrustLegsList.Last();
                    if (tmpModel != null)
                    {
                        CombEntrustLegsList.Remove(tmpModel);
                    }
                }
            }
            else if(diffRowCount < 0)
            {
                foreach (CombEntrustLegModel legModel in addedLegs)
                {
                    CombEntrustLegsList.Add(legModel);
                }
            }
            }));

            // PriceStep and PriceFormat are set from the background thread, so their
            // PropertyChanged is raised there.
            PriceStep = code.PriceStep;
            PriceFormat = "{0:F" + code.Digits + "}";
            // Announces the new code with ErrorNo 0 unless EntrustFromHq is filling the form. The
            // flag is read at the moment the background thread reaches this line.
            if (!isHqPushed)
            {
                RspCheckCode value = new RspCheckCode();
                value.EntrustCode = code.Code;
                // The published step is the snapshot's TickSize, while the form's own PriceStep
                // above uses code.PriceStep.
                value.PriceStep = code.TickSize;
                value.ExchangeType = code.ExchangeType;
                value.LastPrice = code.LastPx;
                value.ErrorNo = 0;
                UcfContext.EventAggregator.Publish<RspCheckCode>(value, false);
            }
            UpdatePrice(code);
            // Publishes the selected snapshot as a TradeHQCode message on the shared event
            // aggregator.
            var message = new TradeHQCode { HQ = code };

            UcfContext.EventAggregator.Publish<TradeHQCode>(message, false);
        }

        /// <summary>
        /// Single reused object. SetConfig overwrites its fields for each leg and passes it to
        /// SetcomCodeinfo each time.
        /// </summary>
        public CombCodeAccountConfigInfo _ConfigInfos = null;
        public CombCodeAccountConfigInfo ConfigInfos
        {
            get { return _ConfigInfos; }
            set
            {
                _ConfigInfos = value;
                RaisePropertyChanged("ConfigInfos");
            }
        }

        /// <summary>
        /// Re-applies saved accounts to every current leg; it does nothing when auto-save of
        /// combination accounts is disabled.
        /// </summary>
        public void CheckComCodeFund()
        {
            foreach (var HQinfo in CombEntrustLegsList)
            {
                ComboAccountCfgSetting(HQinfo);
            }
        }
        
        /// <summary>
        /// Looks up the saved entries for the selected combination code, so SelectedCode must be
        /// set. Each entry whose Code equals the leg's code and whose FundAccount names a known
        /// account is assigned, so with several matching entries the last resolvable one wins.
        /// Unknown accounts leave the leg unchanged.
        /// </summary>
        public void ComboAccountCfgSetting(CombEntrustLeg temp)
        {
            if(!ConfigManager.GetInstance().BizConfig.EnableAutoSaveUserCombAccounts)
            {
                return;
            }
            var list = ConfigManager.GetInstance().GetComAccountCod(SelectedCode.Code);
            foreach (var configinfo in list)
            {

                if (configinfo.Code == temp.Code)
                {
                    string accountinfo = configinfo.FundAccount;
                    var accountbase = AccountNameList.Where(p => p.AccountID == accountinfo).FirstOrDefault();
                    if(accountbase != null)
                    {
                        temp.Account = accountbase;
                    }
                }
            }
        }

        /// <summary>
        /// Saves each leg's AccountID and OperatorNo under the combination code and the leg code.
        /// It returns without saving when there is at most one account, and legs without an account
        /// are skipped.
        /// </summary>
        public void SetConfig(string ComCode, List<CombEntrustLeg> entrustLegInfo)
        {
            if (AccountNameList.Count <= 1)
            {
                return;
            }
            foreach (var temp in entrustLegInfo)
            {
                if (temp.Account == null)
                {
                    continue;
                }
                ConfigInfos.Code = temp.Code;
                ConfigInfos.FundAccount = temp.Account.AccountID;
                ConfigInfos.Oporate = temp.Account.OperatorNo;
                ConfigInfos.ComCode = ComCode;
                ConfigManager.GetInstance().SetcomCodeinfo(ConfigInfos);
            }
        }
        
        /// <summary>
        /// Unlike ComboAccountCfgSetting, this stops at the first entry whose Code matches. It
        /// returns true only if that entry's FundAccount is in AccountNameList, and false otherwise
        /// even if a later entry would resolve. It returns false with user null when auto-save is
        /// off, and it requires SelectedCode to be non-null.
        /// </summary>
        private bool GetUserAccountFromCfg(CombEntrustLeg temp, out UserBase user)
        {
            user = null;
            if (!ConfigManager.GetInstance().BizConfig.EnableAutoSaveUserCombAccounts)
            {
                return false;
            }
            var list = ConfigManager.GetInstance().GetComAccountCod(SelectedCode.Code);
            foreach (var configInfo in list)
            {

                if (configInfo.Code == temp.Code)
                {
                    user = AccountNameList.Where(p => p.AccountID == configInfo.FundAccount).FirstOrDefault();
                    return user != null;
                }
            }
            return false;
        }

        public ICommand ProdCheckedCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    var checkedArgs = (obj as ExCommandParameter)?.EventArgs as HsCheckedEventArgs;
                    if (checkedArgs != null)
                    {
                        var keyName = checkedArgs.AddedKey;
                        if (!string.IsNullOrEmpty(keyName))
                        {
                        }
                    }
                });

            }
        }
        /// <summary>
        /// Toggles only between modes '0' and '1'; from '2' or '3' the command does nothing.
        /// Switching to '1' reprices at once from the latest quote.
        /// </summary>
        public ICommand FollowPriceTypeCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (FollowPriceType == '0')
                    { 
                        UpdateWithFollowPriceTypeChange('1');
                    }
                    else if(FollowPriceType == '1')
                    {
                        UpdateWithFollowPriceTypeChange('0');
                    }
                });
            }

        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised from both the UI thread and the background thread in this class.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        /// <summary>
        /// True only while EntrustFromHq runs. ExcuteEntrustCodeChanged reads it to decide whether
        /// to publish RspCheckCode.
        /// </summary>
        private bool isHqPushed = false;
        internal void EntrustFromHq(EntrustHq value)
        {
            // Fills the form from an EntrustHq value, for combination contracts only.
            if(value.ExchangeType != "UserComb")
            {
                return;
            }
            isHqPushed = true;
            // The selection changes only when the latest snapshot is a different object. A new
            // snapshot object for the same code therefore still reselects it and re-runs the leg
            // rebuild.
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(value.Code, value.ExchangeType);

            if (SelectedCode != hq)
            {
                SelectedCode = hq;
            } 
            // A side of '1' or '2' is taken together with the given EntrustPx. Any other side
            // keeps the current one and takes the opposite quote from value: SalePx for side '1',
            // BuyPx otherwise. EntrustPrice is assigned after EntrustBs, so it overrides the price
            // UpdatePrice just computed in the EntrustBs setter.
            if (value.TradeDirection == '1' || value.TradeDirection == '2')
            {
                EntrustBs = value.TradeDirection;
                EntrustPrice = value.EntrustPx;
            }
            else
            {
                if (this.EntrustBs == '1')
                {
                    EntrustPrice = value.SalePx;
                }
                else
                {
                    EntrustPrice = value.BuyPx;
                }
            }
            // isHqPushed is cleared here, once the form is filled.
            EntrustAmount = value.EntrustAmount;
            isHqPushed = false;
        }

        internal void EntrustFromCombCMD(RequestCombEntrust value)
        {
            // Fills the form from a command request, for combination contracts only. The legs come
            // straight from LegInfo, with accounts matched by exact AccountID through
            // GetAppropriateUserBase rather than from the saved config. When LegInfo is null the
            // existing rows are not touched here.
            if(value.ExchangeType != "UserComb")
            {
                return;
            }
            // ExcuteEntrustCodeChanged returns early while this is set, and skips the legs when it
            // runs later for this contract, so the legs come from value.LegInfo.
            _isChangingCodeFromCMD = true;
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(value.EntrustCode, value.ExchangeType);
            _codeFromCMD = value.LegInfo != null ? hq : null;
            SelectedCode = hq;

            EntrustBs = value.EntrustBs;
            // Mode '0' keeps UpdatePrice from changing EntrustPrice, so the requested price on the
            // next line stays.
            UpdateWithFollowPriceTypeChange('0', false);
            EntrustPrice = value.EntrustPrice;
            EntrustAmount = value.EntrustAmount;

            if (value.LegInfo != null)
            {
                for (int i = 0; i < value.LegInfo.Count; i++)
                {
                    CombLeg combLeg = value.LegInfo[i];

                    // Same index reuse as in ExcuteEntrustCodeChanged, but new rows are added at
                    // once. KpFlag comes straight from OCFlag, with '5' mapped to 'A', without the
                    // quote-based check.
                    if (CombEntrustLegsList.Count <= i)
                    {
                        var legModel = new CombEntrustLegModel();
                        legModel.FundAccountOptions = GetUserOptions(combLeg.ExchangeType);
                        legModel.ExchangeType = combLeg.ExchangeType;
                        legModel.ProductID = combLeg.ProductID;
                        legModel.Direction = combLeg.Direction;
                        legModel.SetCombLegBS(EntrustBs);
                        legModel.Account = GetAppropriateUserBase(combLeg.FundAccount, combLeg.ExchangeType);
                        legModel.Hedge = combLeg.HedgeFlag;
                        legModel.KpFlag = combLeg.OCFlag == '5' ? 'A' : combLeg.OCFlag;
                        legModel.Code = combLeg.Contract;
                        legModel.Mode = combLeg.Mode;
                        legModel.BaseSize = combLeg.BaseSize;
                        legModel.ToleranceTick = combLeg.ToleranceTick;

                        CombEntrustLegsList.Add(legModel);
                    }
                    else
                    {
                        CombEntrustLegsList[i].FundAccountOptions = GetUserOptions(combLeg.ExchangeType);
                        CombEntrustLegsList[i].ExchangeType = combLeg.ExchangeType;
                        CombEntrustLegsList[i].ProductID = combLeg.ProductID;
                        CombEntrustLegsList[i].Direction = combLeg.Direction;
                        CombEntrustLegsList[i].SetCombLegBS(EntrustBs);
                        CombEntrustLegsList[i].Account = GetAppropriateUserBase(combLeg.FundAccount, combLeg.ExchangeType);
                        CombEntrustLegsList[i].Hedge = combLeg.HedgeFlag;
                        CombEntrustLegsList[i].KpFlag = combLeg.OCFlag == '5' ? 'A' : combLeg.OCFlag;
                        CombEntrustLegsList[i].Code = combLeg.Contract;
                        CombEntrustLegsList[i].Mode = combLeg.Mode;
                        CombEntrustLegsList[i].BaseSize = combLeg.BaseSize;
                        CombEntrustLegsList[i].ToleranceTick = combLeg.ToleranceTick;
                    }
                }
                // After the loop the list holds at least LegInfo.Count rows, and the surplus
                // trailing rows are removed. An empty LegInfo removes every row.
                int diffRowCount = CombEntrustLegsList.Count - value.LegInfo.Count;
                for (int i = diffRowCount; i > 0; i--)
                {
                    CombEntrustLegModel tmpModel = CombEntrustLegsList.Last();
                    if (tmpModel != null)
                    {
                        CombEntrustLegsList.Remove(tmpModel);
                    }
                }
            }
            _isChangingCodeFromCMD = false;
        }

        internal UserBase GetAppropriateUserBase(string fundAccount, string exch)
        {
            // Returns the account whose AccountID equals fundAccount, or null when none matches or
            // the account list is not built.
            if (AccountNameList != null)
            {
                UserBase userBase = AccountNameList.FirstOrDefault(ac => ac.AccountID == fundAccount);
                if (userBase != null)
                {
                    return userBase;
                }
                else
                {
                    return null;
                }
            }
            return null;
        }


        public void UserChangedRecv(UserBase user)
        {
            // Every leg's account is re-resolved: the saved config first, otherwise
            // GetUserBaseChanged against the user who is now current.
            lock(UserChangeObj)
            {
                foreach (var legModel in CombEntrustLegsList)
                {
                    UserBase fundAccount = null;
                    if (GetUserAccountFromCfg(legModel, out fundAccount))
                    {
                        legModel.Account = fundAccount;
                    }
                    else
                    {
                        legModel.Account = GetUserBaseChanged(legModel);
                    }
                }
            }
        }

        public UserBase GetUserBaseChanged(CombEntrustLeg entrustLeg)
        {
            UserBase user = null;
            UserBase userbase = ClientService.GetInstance().CurUserBase;
            // With the aggregate user whose AccountID is "all", a leg gets the only account of its
            // region, overseas or domestic by exchange. It gets null when that region has zero or
            // several accounts; for example, two overseas accounts leave an overseas leg empty. A
            // specific user is used only when its region matches the leg's exchange; otherwise the
            // result is null.
            if (userbase.AccountID == "all")
            {
                if (ExchangeConvert.IsOverseasExchange(entrustLeg.ExchangeType))
                {
                    user = (OverseaAccounts.Count == 1) ? OverseaAccounts.FirstOrDefault() : null;
                }
                else
                {
                    user = (InterAccounts.Count == 1) ? InterAccounts.FirstOrDefault() : null;
                }
            }
            else if (ExchangeConvert.IsOverseasExchange(entrustLeg.ExchangeType) == userbase.IsOverSeaAccount())
            {
                user = userbase;
            }
            else
            {
                user = null;
            }
            return user;
        }

        /// <summary>
        /// Returns the shared collection instances themselves, so every leg of a region sees the
        /// list that InitAccountList refills.
        /// </summary>
        private ObservableCollection<UserBase> GetUserOptions(string exchange)
        {
            if (ExchangeConvert.IsOverseasExchange(exchange))
            {
                return OverseaAccounts;
            }
            return InterAccounts;
        }

        public void EntrustUserConditionCombOrder()
        {
            // Builds a condition entry for the selected combination. It carries the trigger
            // operator and price and the entered order price as text.
            ConditionInfo tmpConcondInfo = new ConditionInfo();

            tmpConcondInfo.EntrustCode = SelectedCode.Code;
            tmpConcondInfo.ExchangeType = SelectedCode.ExchangeType;
            tmpConcondInfo.EntrustBs = EntrustBs;
            tmpConcondInfo.EntrustAmount = EntrustAmount;
            double lastPriceEx = 0;
            // A null LastPriceEx passes with a trigger price of 0; only non-null text that fails
            // to parse aborts.
            if (LastPriceEx != null && !double.TryParse(LastPriceEx, out lastPriceEx))
            {
                HsMessageBox.Show("触发价格无效!");
                return;
            }
            tmpConcondInfo.LastPriceEx = lastPriceEx;
            tmpConcondInfo.LastExpress = LastExpress;
            tmpConcondInfo.EntrustPrice = EntrustPrice.ToString();
            tmpConcondInfo.BookType = BooksType.NewBooks;
            tmpConcondInfo.CDType = CoditionType.CommRiskDegree;
            tmpConcondInfo.UpdateTime = DateTime.Now;
            tmpConcondInfo.CDStatu = ConditionStatu.Parpare;
            tmpConcondInfo.IsCondition = true;

            UserCombEntrust userComb = new UserCombEntrust();
            userComb.IsCmdServer = IsCmdServer;
            userComb.EntrustCode = SelectedCode.Code;
            userComb.ExchangeType = SelectedCode.ExchangeType;
            userComb.EntrustBs = EntrustBs;
            userComb.EntrustAmount = EntrustAmount;
            userComb.EntrustPrice = EntrustPrice;
            userComb.combContract = (SelectedCode as Prironor.DataModel.UserComb.IUserCombContractMarketData).GetUserCombContract();
            userComb.StrategyNo = SelectStrategy?.CombNo;
            userComb.ProductNo = SelectProduct?.ProdAccount;
            userComb.TraderId = ClientService.GetInstance().TraderInfo?.TraderID;

            userComb.entrustLegInfo = new List<CombEntrustLeg>();
            foreach (var leg in CombEntrustLegsList)
            {
                userComb.entrustLegInfo.Add(leg.Clone());
            }
            // The combination order built above goes through the same confirmation, trade-at-once
            // and strategy checks as a direct order before the condition entry is added.
            if (!PreRiskCheck(userComb))
            {
                return;
            }
            // When the latest quote has any bid or ask size, the opposite-side price is checked
            // against the trigger: the ask for side '1', the bid for side '2', 0 otherwise. If the
            // condition already holds, the user must confirm before the entry is added.
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(SelectedCode.Code, SelectedCode.ExchangeType);
            if (hq != null)
            {
                if (hq.BuyAmount > 0 || hq.SaleAmount > 0)
                {
                    double lastPx = 0;
                    if (EntrustBs == '1')
                    {
                        lastPx = hq.SalePx;
                    }
                    else if (EntrustBs == '2')
                    {
                        lastPx = hq.BuyPx;
                    }
                    if (ConditionModel.GetInstance().NeedPriceTriggerCondition(tmpConcondInfo, lastPx))
                    {
                        if (HsMessageBox.Show("组合行情已满足条件单,是否继续下单？", "提示", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK) == MessageBoxResult.Cancel)
                        {
                            return;
                        }
                    }
                }
            }
            var p = new Prironor.DataModel.TradeCmd.TradeCmdParam();
            // CMDClientService fills p with the strategy parameters of the combination order, and
            // they are copied into the condition entry.
            CMDClientService.GetInstance().InitUserCombStrategyParams(p, userComb, false);
            tmpConcondInfo.ExtraParam = p.ExtraParam;
            tmpConcondInfo.ExtraParamLen = p.ExtraParamLen;
            ConditionModel.GetInstance().AddConditionEntrust(tmpConcondInfo, false);

            NLogger.LogBusiBasic(string.Format("[条件单（自由组合）]编号:{0},类型:{1},合约:{2}",tmpConcondInfo.ConditionID, tmpConcondInfo.CDType.ToString(), tmpConcondInfo.EntrustCode), "");
            HsMessageBox.Show("自由组合条件单已添加到条件单界面!");
            // Accounts are saved only after the condition entry was added; any earlier return
            // skips saving.
            SetConfig(tmpConcondInfo.EntrustCode, userComb.entrustLegInfo);

        }


        public void EntrustUserCombOrder()
        {
            // Rejects the case where AlgoName equals the localized "strAlgoOrder" string: it shows
            // that string and returns before anything is built.
            if (AlgoEnabled == true && AlgoName == ResourceUtility.LoadString("strAlgoOrder"))
            {
                HsMessageBox.Show(ResourceUtility.LoadString("strAlgoOrder"), ResourceUtility.LoadString("strPrompt"));
                return;
            }

            UserCombEntrust userComb = new UserCombEntrust();
            userComb.IsCmdServer = IsCmdServer;
            userComb.EntrustCode = SelectedCode.Code;
            userComb.ExchangeType = SelectedCode.ExchangeType;
            userComb.EntrustBs = EntrustBs;
            userComb.EntrustAmount = EntrustAmount;
            userComb.EntrustPrice = EntrustPrice;
            userComb.combContract = (SelectedCode as Prironor.DataModel.UserComb.IUserCombContractMarketData).GetUserCombContract();
            userComb.TraderId = ClientService.GetInstance().TraderInfo?.TraderID;
            // Product and strategy numbers are sent only when the project-strategy display is
            // enabled; otherwise they are cleared even if something is selected.
            if (ConfigManager.GetInstance().BizConfig.DisplayProjectStrategy)
            {
                userComb.StrategyNo = SelectStrategy?.CombNo;
                userComb.ProductNo = SelectProduct?.ProdAccount;
            }
            else
            {
                userComb.StrategyNo = null;
                userComb.ProductNo = null;
            }
            userComb.entrustLegInfo = new List<CombEntrustLeg>();
            foreach (var leg in CombEntrustLegsList)
            {
                userComb.entrustLegInfo.Add(leg.Clone());
            }
            // Plain orders go through PreRiskCheck, an operation record and EntrustUserComb.
            // Orders with AlgoEnabled true skip PreRiskCheck and go to EntrustAlgo with AlgoName.
            // A successful submission resets EntrustAmount to 0 when
            // ResetAmountAfterEntrustSucceed is set.
            if (AlgoEnabled != true)
            {
                if (!PreRiskCheck(userComb))
                {
                    return;
                }
                UserOperateInfoService.GetInstance().AddOperateRecord("UserCombOrder");
                if (CMDClientService.GetInstance().EntrustUserComb(userComb, 0, true, false) && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
                {
                    EntrustAmount = 0;
                }
            }
            else
            {
                if(!string.IsNullOrWhiteSpace(AlgoName))
                {
                    UserOperateInfoService.GetInstance().AddOperateRecord(AlgoName);
                }
                if(ClientService.GetInstance().EntrustAlgo(userComb, AlgoName, null, IsCmdServer) && ConfigManager.GetInstance().BizConfig.ResetAmountAfterEntrustSucceed)
                {
                    EntrustAmount = 0;
                }
            }

            // Leg accounts are saved after either path, whether or not the submission succeeded.
            SetConfig(userComb.EntrustCode, userComb.entrustLegInfo);
        }
        
        public void EntrustUserLoopOrder()
        {
            // Loop orders carry ReversePrice and TriggerTimes and always include the selected
            // strategy and product numbers. After their own confirmation check they are handed to
            // LoopOrderModel, and the leg accounts are saved.
            LoopOrder loopOrderEntrust = new LoopOrder();
            loopOrderEntrust.EntrustCode = SelectedCode.Code;
            loopOrderEntrust.ExchangeType = SelectedCode.ExchangeType;
            loopOrderEntrust.EntrustBs = EntrustBs;
            loopOrderEntrust.EntrustAmount = EntrustAmount;
            loopOrderEntrust.EntrustPrice = EntrustPrice;
            loopOrderEntrust.combContract = (SelectedCode as Prironor.DataModel.UserComb.IUserCombContractMarketData).GetUserCombContract();
            loopOrderEntrust.CombiNo = SelectStrategy?.CombNo;
            loopOrderEntrust.ProdAccount = SelectProduct?.ProdAccount;
            loopOrderEntrust.TraderId = ClientService.GetInstance().TraderInfo?.TraderID;
            loopOrderEntrust.ReversePrice = ReversePrice;
            loopOrderEntrust.TriggerTimes = TriggerTimes;
            loopOrderEntrust.entrustLegInfo = new List<CombEntrustLeg>();
            foreach (var leg in CombEntrustLegsList)
            {
                loopOrderEntrust.entrustLegInfo.Add(leg.Clone());
            }
            if (!PreRiskCheck(loopOrderEntrust))
            {
                return;
            }
            LoopOrderModel.GetInstance().AddLoopOrder(loopOrderEntrust);
            SetConfig(loopOrderEntrust.EntrustCode, loopOrderEntrust.entrustLegInfo);
        }

        private bool PreRiskCheck(UserCombEntrust combEntrust)
        {
            // Three gates, each of which can cancel: an order summary confirmation, a
            // trade-at-once warning and a strategy-account match check. Unticking the prompt-again
            // option in either dialog turns that prompt off for good by saving the system
            // settings.
            if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
            {
                string strRemind = ResourceUtility.LoadString("strContractCode") + "：" + combEntrust.EntrustCode + "\n"
                    + ResourceUtility.LoadString("strBuyOrSell") + "：" + EntrustConverter.GetBs(combEntrust.EntrustBs) + "\n"
                    + ResourceUtility.LoadString("strEntrustPrice") + "：" + combEntrust.EntrustPrice + "\n"
                    + ResourceUtility.LoadString("strEntrustAmount") + "：" + combEntrust.EntrustAmount + "\n";
                
                string strInfo = "";
                foreach(var item in combEntrust.entrustLegInfo)
                {
                    strInfo = strInfo + EntrustConverter.GetBs(item.EntrustBS) + " "
                        + EntrustConverter.GetKp(item.KpFlag) + " " 
                        + item.Code + " "
                        + item.Account?.BusiName + "\n";
                }
                strRemind += strInfo;

                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(Application.Current.FindResource("strOrderConfirmation").ToString(), strRemind, "");
                if (!dialog.ShowModal())
                {
                    return false;
                }
                else
                {
                    if (!dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }

            }
            if (ConfigManager.GetInstance().BizConfig.TradeAtOnceRiskPrompt)
            {
                double dbSellPrice = SelectedCode.SalePx;
                double dbBuyPrice = SelectedCode.BuyPx;
                // Threshold in price units. For example, TradeAtOnceTick 2 and PriceStep 0.5 give
                // 1.0. A side '1' order at 100 then warns when the ask is at most 99 with size,
                // and a side '2' order at 100 warns when the bid is at least 101 with size. The
                // bid and ask come from SelectedCode.
                double dbPriceTick = ConfigManager.GetInstance().BizConfig.TradeAtOnceTick * PriceStep;

                if ((combEntrust.EntrustBs == '1' && dbSellPrice <= combEntrust.EntrustPrice - dbPriceTick && SelectedCode.SaleAmount > 0)  //买入立即成交
                    || (combEntrust.EntrustBs == '2' && dbBuyPrice >= combEntrust.EntrustPrice + dbPriceTick && SelectedCode.BuyAmount > 0)) //卖出立即成交
                {
                    string strRisk = combEntrust.EntrustCode + ResourceUtility.LoadString("strTradeAtOnceRisk") + "\n";
                    string strRemind = ResourceUtility.LoadString("strBuyingAndSelling") + "：" + EntrustConverter.GetBs(combEntrust.EntrustBs) + "\t" + ResourceUtility.LoadString("strTradeCondPrice") + "：" + combEntrust.EntrustPrice + "\n";
                    strRemind += ResourceUtility.LoadString("strKLineBuy1") + "：" + dbBuyPrice + "\t" + ResourceUtility.LoadString("strKLineSell1") + "：" + dbSellPrice + "\n";

                    MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(Application.Current.FindResource("strRiskConfirmation").ToString(), strRemind, strRisk);

                    if (!dialog.ShowModal())
                    {
                        return false;
                    }
                    else
                    {
                        if (!dialog.promptAgain)
                        {
                            ConfigManager.GetInstance().BizConfig.TradeAtOnceRiskPrompt = false;
                            ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                        }
                    }
                }
            }
            // Runs only with a selected strategy and system version "3.1". Every leg needs an
            // account that has a strategy with the selected CombNo, and the first failing leg,
            // including one without an account, shows a message naming its code and cancels.
            if (SelectStrategy != null && UserLoginMgr.GetInstance().SystemVersion == "3.1")
            {
                foreach (var it in combEntrust.entrustLegInfo)
                {
                    string account = it.Account?.AccountID;
                    if (it.Account == null || UserLoginMgr.GetInstance().GetStrategysByFundAccount(account).Where(s => s.CombiNo == SelectStrategy.CombNo).Count() < 1)
                    {
                        HsMessageBox.Show(string.Format(ResourceUtility.LoadString("strStrategyNotMatchAccount"), it.Code));
                        return false;
                    }
                }
            }
            return true;
        }

        private bool PreRiskCheck(LoopOrder loopEntrust)
        {
            // Loop orders get only the summary confirmation and the strategy-account check, with
            // no trade-at-once check. The reverse side shown is the opposite of EntrustBs, or '3'
            // when the side is neither '1' nor '2'.
            if (ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt)
            {
                char reverseBS = '3';
                if (loopEntrust.EntrustBs == '1')
                {
                    reverseBS = '2';
                }
                else if (loopEntrust.EntrustBs == '2')
                {
                    reverseBS = '1';
                }
                string strRemind = ResourceUtility.LoadString("strContractCode") + "：" + loopEntrust.EntrustCode + "\n"
                    + ResourceUtility.LoadString("strBuyOrSell") + "：" + EntrustConverter.GetBs(loopEntrust.EntrustBs) + "  "
                    + ResourceUtility.LoadString("strEntrustPrice") + "：" + loopEntrust.EntrustPrice + "\n"
                    + ResourceUtility.LoadString("strBuyOrSell") + "：" + EntrustConverter.GetBs(reverseBS) + "  "
                    + ResourceUtility.LoadString("strReversePrice") + "：" + loopEntrust.ReversePrice + "\n"
                    + ResourceUtility.LoadString("strTriggerTimes") + "：" + loopEntrust.TriggerTimes + "\n";
                // Appends a crossing warning to the summary when the prices cross: side '1' at 100
                // with reverse price 99 (entrust ≥ reverse), or side '2' at 99 with reverse price
                // 100.
                if ((loopEntrust.EntrustBs == '1' && loopEntrust.EntrustPrice >= loopEntrust.ReversePrice)
                    || (loopEntrust.EntrustBs == '2' && loopEntrust.EntrustPrice <= loopEntrust.ReversePrice))
                {
                    strRemind += "存在价格交叉，立即成交的风险...";
                }
                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(Application.Current.FindResource("strOrderConfirmation").ToString(), strRemind, "");
                if (!dialog.ShowModal())
                {
                    return false;
                }
                else
                {
                    if (!dialog.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.CombNewOrderPrompt = false;
                        ConfigManager.GetInstance().SystemConfig.SaveSystemSetting();
                    }
                }

            }
            if (SelectStrategy != null && UserLoginMgr.GetInstance().SystemVersion == "3.1")
            {
                foreach (var it in loopEntrust.entrustLegInfo)
                {
                    string account = it.Account?.AccountID;
                    if (it.Account == null || UserLoginMgr.GetInstance().GetStrategysByFundAccount(account).Where(s => s.CombiNo == SelectStrategy.CombNo).Count() < 1)
                    {
                        HsMessageBox.Show(string.Format(ResourceUtility.LoadString("strStrategyNotMatchAccount"), it.Code));
                        return false;
                    }
                }
            }
            return true;
        }
        
        internal void UpdateWithFollowPriceTypeChange(char nType, bool bUpdate=true)
        {
            // The FollowPriceType setter already reprices through UpdatePrice. With a selection,
            // mode '3' then sets the price to 0, and mode '1' takes the opposite quote of the
            // latest snapshot rounded to its Digits. Modes '0' and '2' leave the price as
            // UpdatePrice left it. The snapshot is looked up with an empty exchange type and must
            // exist for mode '1'.
            FollowPriceType = nType;

            if (SelectedCode == null)
            {
                return;
            }
            RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(SelectedCode.Code, "");

            if (FollowPriceType == '3')
            {
                EntrustPrice = 0;
            }
            else if(FollowPriceType == '1')
            {
                if (EntrustBs == '1')
                {
                    EntrustPrice = Math.Round(hq.SalePx, hq.Digits);
                }
                else
                {
                    EntrustPrice = Math.Round(hq.BuyPx, hq.Digits);
                }
            }
        }
    }
}
