/*
 * Drives a WPF window for closing option combination positions. Every position record received
 * from the server is kept in AllPositionCombCloseList. The bound PositionCombCloseList shows only
 * records with available volume that match the chosen exchange, strategy and account. Choosing a
 * combination fills OptCodeList with one or two legs. Choosing a leg subscribes its quotes, sets
 * the price and amount steps, and asks the server for the maximum closable amount. Pushed quotes
 * then update EntrustPrice according to FollowPriceType. ReqPositionCombCloseSide sends a
 * sell-close order tied to the combination ID, optionally after a confirmation dialog, and
 * requeries positions shortly after a successful send. Server replies arrive through the
 * ClientService events hooked in InitData.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Prironor.CustomControls.Dialog;
using Prironor.Common.Config;

namespace Prironor.Plugin.OptComb.Model
{
    /// <summary>
    /// 组合平仓窗体
    /// </summary>
    public class OptCloseViewModel : ViewModelBase
    {
        #region 属性
        /// <summary>
        /// Master list of every combination position received, for any account. Entries are only
        /// added or updated in place, and the visible list is rebuilt from it whenever a filter
        /// changes.
        /// </summary>
        public List<OptPositionCombInfo> AllPositionCombCloseList = new List<OptPositionCombInfo>();
        /// <summary>
        /// Handle passed to ReqSubHq and ReqCancelSubHq so that quote pushes for the selected leg
        /// reach OnQuotePushReceived.
        /// </summary>
        private QuoteSubscriber quoteSubscriber;
        /// <summary>
        /// Guards both position lists in RspQryPositionCombineDetailRecv and SwitchAccount.
        /// SpinLock is a struct, so Enter and Exit act on this field itself. Each caller's
        /// lockToken records whether Enter succeeded, so Exit runs only in that case.
        /// </summary>
        private SpinLock spinLock;

        private UserBase _BindUserBase;
        /// <summary>
        /// Assigning a different account rebuilds the visible list for it through SwitchAccount
        /// before the change notification is raised. InitData relies on this when it selects the
        /// first option account.
        /// </summary>
        public UserBase BindUserBase
        {
            get { return _BindUserBase; }
            set
            {
                if (_BindUserBase != value)
                {
                    _BindUserBase = value;
                    SwitchAccount(_BindUserBase);
                    this.OnPropertyChanged("BindUserBase");
                }
            }
        }
        

        /// <summary>
        /// Accounts offered for selection. InitData sets this to null when operator users already
        /// exist.
        /// </summary>
        public ObservableCollection<UserBase> BindUserBases
        {
            get { return GetValue(() => BindUserBases); }
            set { SetValue(() => BindUserBases, value); }
        }

        /// <summary>
        /// Grid contents: a subset of AllPositionCombCloseList holding the same object instances,
        /// so in-place updates to a master entry show here without re-adding it.
        /// </summary>
        public ObservableCollection<OptPositionCombInfo> PositionCombCloseList
        {
            get { return GetValue(() => PositionCombCloseList); }
            set { SetValue(() => PositionCombCloseList, value); }
        }

        private OptPositionCombInfo _SelectedPositionComb;
        /// <summary>
        /// Grid selection. ReqCheckAmount and RecvCheckAmountNotice key on its CombPositionID.
        /// </summary>
        public OptPositionCombInfo SelectedPositionComb
        {
            get { return _SelectedPositionComb; }
            set
            {
                if (_SelectedPositionComb != value)
                {
                    _SelectedPositionComb = value;
                    this.OnPropertyChanged("SelectedPositionComb");
                }
            }
        }

        private OptPositionCombInfo _ComboboxSelectedPositionComb;
        /// <summary>
        /// Combobox selection. The order in ReqPositionCombCloseSide takes its combination ID from
        /// this property rather than from SelectedPositionComb, and the two change commands keep
        /// them in step.
        /// </summary>
        public OptPositionCombInfo ComboboxSelectedPositionComb
        {
            get { return _ComboboxSelectedPositionComb; }
            set
            {
                if (_ComboboxSelectedPositionComb != value)
                {
                    _ComboboxSelectedPositionComb = value;
                    this.OnPropertyChanged("ComboboxSelectedPositionComb");
                }
            }
        }

        public ObservableCollection<Exchange> ExchangeCodes
        {
            get { return GetValue(() => ExchangeCodes); }
            set { SetValue(() => ExchangeCodes, value); }
        }

        /// <summary>
        /// A null exchange or a blank ExchangeID turns off exchange filtering in CheckExchange and
        /// UpdateWithExchangeAndStrategyChanged.
        /// </summary>
        public Exchange ExchCode
        {
            get { return GetValue(() => ExchCode); }
            set { SetValue(() => ExchCode, value); }
        }

        public ObservableCollection<CombStrategy> CloseStrategyList
        {
            get { return GetValue(() => CloseStrategyList); }
            set { SetValue(() => CloseStrategyList, value); }
        }

        /// <summary>
        /// A blank CombStrategyCode, as on the first list entry, turns off strategy filtering.
        /// </summary>
        public CombStrategy CloseStrategy
        {
            get { return GetValue(() => CloseStrategy); }
            set { SetValue(() => CloseStrategy, value); }
        }

        /// <summary>
        /// In mode '1', every quote sets the price to the ask (SalePx). In mode '2', every quote
        /// sets it to the bid (BuyPx). Mode '0' is a fixed price that takes LastPx only once, while
        /// bUpdateLastPrice is set. The toggle command switches only between '0' and '1'.
        /// </summary>
        public Char FollowPriceType
        {
            get { return GetValue(() => FollowPriceType); }
            set { SetValue(() => FollowPriceType, value); }
        }

        /// <summary>
        /// The leg being closed. Its code and exchange go into the order and into the amount check.
        /// </summary>
        public MtOptCode OptCode
        {
            get { return GetValue(() => OptCode); }
            set { SetValue(() => OptCode, value); }
        }

        public ObservableCollection<MtOptCode> OptCodeList
        {
            get { return GetValue(() => OptCodeList); }
            set { SetValue(() => OptCodeList, value); }
        }

        private decimal _AmountStep = 1;
        /// <summary>
        /// Set to the SharesPerHand of the leg's snapshot when a leg is chosen.
        /// </summary>
        public decimal AmountStep
        {
            get { return _AmountStep; }
            set
            {
                _AmountStep = value;
                OnPropertyChanged("AmountStep");
            }
        }

        public int EntrustAmount
        {
            get { return GetValue(() => EntrustAmount); }
            set { SetValue(() => EntrustAmount, value); }
        }

        private decimal _PriceStep = new decimal(0.1);
        /// <summary>
        /// Set from GetStepPrice for the chosen leg; it stays at 0.1 until a snapshot for a leg is
        /// found.
        /// </summary>
        public decimal PriceStep
        {
            get { return _PriceStep; }
            set
            {
                _PriceStep = value;
                OnPropertyChanged("PriceStep");
            }
        }

        /// <summary>
        /// Display text of the bid, formatted with the snapshot's Digits; StrSale1Price does the
        /// same for the ask.
        /// </summary>
        public string StrBuy1Price
        {
            get { return GetValue(() => StrBuy1Price); }
            set { SetValue(() => StrBuy1Price, value); }
        }

        public string StrSale1Price
        {
            get { return GetValue(() => StrSale1Price); }
            set { SetValue(() => StrSale1Price, value); }
        }

        private double _EntrustPrice;
        /// <summary>
        /// Price sent in both the order and the amount check.
        /// </summary>
        public double EntrustPrice
        {
            get { return _EntrustPrice; }
            set
            {
                // Only a real change notifies and may switch the follow mode; assigning the same
                // value does nothing.
                if (_EntrustPrice != value)
                {
                    _EntrustPrice = value;
                    OnPropertyChanged("EntrustPrice");
                    // Reads the name of the immediate caller. Only frames named InvokeMethod or
                    // _InvokeMethodFast, which are reflection entry points, count as an outside
                    // edit. Assignments from this class's own methods and lambdas carry their own
                    // names, so they skip the branch below.
                    string sMethodName = new StackTrace().GetFrames()[1].GetMethod().Name;
                    if (sMethodName == "InvokeMethod" || sMethodName == "_InvokeMethodFast")
                    {
                        // An outside edit made while following the ask or bid switches to fixed
                        // mode '0' with bUpdate false. This keeps the typed value instead of
                        // loading LastPx, then re-queries the maximum amount at the new price.
                        if (FollowPriceType != '0')
                        {
                            UpdateWithFollowPriceTypeChange('0', false);
                            ReqCheckAmount();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shown as "&lt;=N". It is reset to "&lt;=0" at start and whenever the amount check fails.
        /// </summary>
        public string StrMaxAmount
        {
            get { return GetValue(() => StrMaxAmount); }
            set { SetValue(() => StrMaxAmount, value); }
        }

        /// <summary>
        /// Raw bid and ask from the last applied quote, copied into EntrustPrice by BuyPriceCommand
        /// and SalePriceCommand.
        /// </summary>
        private double _Buy1Price = 0;
        private double _Sale1Price = 0;

        // 平仓请求号
        int ReqId = -10114;

        #endregion

        /// <summary>
        /// All setup runs here, so the ClientService events are hooked before Loading sends the
        /// first position query.
        /// </summary>
        public OptCloseViewModel()
        {
            InitData();
        }

        #region 命令
        /// <summary>
        /// Sends the close order for the combobox-selected combination.
        /// </summary>
        public ICommand CloseSide { get { return new RelayCommand(ReqPositionCombCloseSide); } }

        /// <summary>
        /// Switching to '1' applies the current ask at once. Switching to '0' uses the default
        /// bUpdate true, so LastPx is loaded once. Mode '2' is left unchanged by this command.
        /// </summary>
        public ICommand FollowPriceTypeCommand { get { return new RelayCommand(() =>
                                                                                   {
                                                                                       if (FollowPriceType == '0')
                                                                                       {
                                                                                           UpdateWithFollowPriceTypeChange('1');
                                                                                       }
                                                                                       else if (FollowPriceType == '1')
                                                                                       {
                                                                                           UpdateWithFollowPriceTypeChange('0');
                                                                                       }

                                                                                   }); } }


        /// <summary>
        /// Copies the combobox choice into the grid selection when the two differ, then rebuilds
        /// the leg list from the combobox choice.
        /// </summary>
        public ICommand ComboBoxPositionComboChangeCmd { get { return new RelayCommand<OptPositionCombInfo>(obj=>
                                                                                                                {
                                                                                                                    if(ComboboxSelectedPositionComb != SelectedPositionComb)
                                                                                                                        SelectedPositionComb = obj;

                                                                                                                    UpdateWithPositionCombChange(ComboboxSelectedPositionComb);
                                                                                                                }); } }

        /// <summary>
        /// UpdateWithOptCodeChange returns at once when the same leg object is chosen again, so
        /// repeated selection events do not resubscribe.
        /// </summary>
        public ICommand ComboBoxCodeSelectedCommand
        {
            get
            {
                return new RelayCommand(() =>
                                              {
                                                  UpdateWithOptCodeChange(OptCode);

                                              });
            }
        }

        /// <summary>
        /// A null row is ignored. Otherwise the grid choice is mirrored into the combobox
        /// selection, which the order later reads.
        /// </summary>
        public ICommand GridPositionComboChangeCmd
        {
            get
            {
                return new RelayCommand<OptPositionCombInfo>(hold =>
                                                               {
                                                                   if (hold == null)
                                                                       return;
                                                                   if (ComboboxSelectedPositionComb != SelectedPositionComb)
                                                                       ComboboxSelectedPositionComb = SelectedPositionComb;
                                                               });
            }
        }

        /// <summary>
        /// Re-sends the position query; the results merge into the existing lists by
        /// CombPositionID.
        /// </summary>
        public ICommand RefreshCommand { get { return new RelayCommand<object>(obj =>
                                                                                   {
                                                                                       GetCombPosition();
                                                                                   }); } }

        /// <summary>
        /// The exchange and strategy commands share the same full rebuild of the visible list.
        /// </summary>
        public ICommand ExchangeChanged
        {
            get
            {
                return new RelayCommand(UpdateWithExchangeAndStrategyChanged);
            }
        }

        public ICommand CloseStrategyChanged
        {
            get
            {
                return new RelayCommand(UpdateWithExchangeAndStrategyChanged);
            }
        }

        /// <summary>
        /// Leaves ask-following for fixed mode, then copies the stored ask into EntrustPrice. The
        /// caller here is a lambda, so the setter's outside-edit branch does not fire. Under mode
        /// '2', the next quote replaces this price with the bid.
        /// </summary>
        public ICommand SalePriceCommand { get { return new RelayCommand(() =>
                                                                             {
                                                                                 if (FollowPriceType == '1')
                                                                                 {
                                                                                     FollowPriceType = '0';
                                                                                 }
                                                                                 EntrustPrice = _Sale1Price;
                                                                             }); } }

        /// <summary>
        /// Same as SalePriceCommand, but with the stored bid.
        /// </summary>
        public ICommand BuyPriceCommand { get { return new RelayCommand(() =>
                                                                            {
                                                                                if (FollowPriceType == '1')
                                                                                {
                                                                                    FollowPriceType = '0';
                                                                                }
                                                                                EntrustPrice = _Buy1Price;
                                                                            }); } }

        #endregion


        #region 方法

        public void InitData()
        {
            // Quote pushes for the subscribed leg are routed to OnQuotePushReceived.
            quoteSubscriber = new QuoteSubscriber()
            {
                Priority = SubscribePriority.Normal,
                Subscriber = "OptCloseViewModel",
                QuotePushReceived = OnQuotePushReceived
            };
            PositionCombCloseList = new ObservableCollection<OptPositionCombInfo>();
            BindUserBases = new ObservableCollection<UserBase>();
            ExchangeCodes = new ObservableCollection<Exchange>();
            OptCodeList = new ObservableCollection<MtOptCode>();
            CloseStrategyList = new ObservableCollection<CombStrategy>();

            // Position records, amount-check replies and order replies all arrive through these
            // handlers.
            ClientService.GetInstance().RspQryPositionCombineDetailFieldNotify += RspQryPositionCombineDetailRecv;         // 提选后的组合合约持仓在此接收
            ClientService.GetInstance().RspCheckAmountNotice += RecvCheckAmountNotice;
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            //组合交易权限集合——主界面还未登录，所以为null，在SwitchAccount函数中为其赋值
            if (ClientService.GetInstance().GetOprUsers() == null)
            {
                // Every option-type account is offered and the first is selected. Assigning
                // BindUserBase runs SwitchAccount, which at this point only clears the still-empty
                // list.
                foreach (var user in ClientService.GetInstance().GetUserBasesByBusiType(BusiType.Option))
                {
                    BindUserBases.Add(user);
                }
                BindUserBase = BindUserBases.FirstOrDefault();
            }
            else
            {
                //空置表示登录后获取账户交易权限集合不会置为空状态
                BindUserBases = null;
            }


            // Starts in ask-following mode with zero prices until a leg is chosen.
            FollowPriceType = '1';
            StrMaxAmount = "<=0";
            this._Buy1Price = 0;
            StrBuy1Price = "0";
            this._Sale1Price = 0;
            StrSale1Price = "0";
            // Only one exchange entry is offered, so the exchange filter always applies to its ID.
            ExchangeCodes.Add(new Exchange { ExchangeID = "20", ExchangeName = ResourceUtility.LoadString("strSZ") });
            ExchCode = ExchangeCodes.FirstOrDefault();
            // The first entry has a blank code and means no strategy filter. The other codes are
            // the values compared with CombStrategyID in CheckStrategy and
            // UpdateWithPositionCombChange.
            CloseStrategyList.Add(new CombStrategy { CombStrategyCode = "", CombStrategyName = ResourceUtility.LoadString("strAll") });
            CloseStrategyList.Add(new CombStrategy { CombStrategyCode = "CNSJC", CombStrategyName = ResourceUtility.LoadString("strCNSJC") });
            CloseStrategyList.Add(new CombStrategy { CombStrategyCode = "PXSJC", CombStrategyName = ResourceUtility.LoadString("strPXSJC") });
            CloseStrategyList.Add(new CombStrategy { CombStrategyCode = "CXSJC", CombStrategyName = ResourceUtility.LoadString("strCXSJC") });
            CloseStrategyList.Add(new CombStrategy { CombStrategyCode = "PNSJC", CombStrategyName = ResourceUtility.LoadString("strPNSJC") });
            CloseStrategyList.Add(new CombStrategy { CombStrategyCode = "KS", CombStrategyName = ResourceUtility.LoadString("strKS") });
            CloseStrategyList.Add(new CombStrategy { CombStrategyCode = "KKS", CombStrategyName = ResourceUtility.LoadString("strKKS") });
            CloseStrategy = CloseStrategyList.FirstOrDefault();
        }

        /// <summary>
        /// Called when the window loads, to fetch the account's combination positions.
        /// </summary>
        internal void Loading()
        {
            GetCombPosition();
        }

        /// <summary>
        /// Asks the server for the combination position details of BindUserBase. Records come back
        /// one at a time in RspQryPositionCombineDetailRecv. A non-zero return code is only written
        /// to the console.
        /// </summary>
        public void GetCombPosition()
        {
            var reqData = new ReqQryPositionCombineDetailField();
            reqData.RequestID = 9000102;
            int iRet = ClientService.GetInstance().ReqQryPositionCombineDetail(reqData, BindUserBase);
            if (iRet != 0)
            {
                Console.WriteLine(string.Format("Close ReqQryPositionCombineDetail rst： {0}", iRet));
            }
        }

        /// <summary>
        /// Handles one position record. The work is queued on the UI dispatcher because both lists
        /// feed bound controls.
        /// </summary>
        public void RspQryPositionCombineDetailRecv(RspQryPositionCombineDetailField obj)
        {
            if (obj == null)
                return;
            // Records without an instrument ID are dropped before anything is queued.
            if (string.IsNullOrEmpty(obj.InstrumentID))
                return;            
            // Each call has its own lockToken, captured by the queued action, so Exit only runs
            // for the Enter that succeeded there.
            bool lockToken = false;
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
            new Action(() =>
            {
                try
                {
                    spinLock.Enter(ref lockToken);
                    // Records are matched by CombPositionID, so a repeated query updates existing
                    // entries rather than adding duplicates.
                    var oOPCClose = AllPositionCombCloseList.FirstOrDefault(x => x.CombPositionID == obj.CombPositionID);
                    if (oOPCClose == null)
                    {
                        var item = new OptPositionCombInfo(obj);
                        // InstrumentID holds the two leg codes joined by '&': for "A&B", leg 1 is
                        // A and leg 2 is B. Names come from the last cached snapshot and stay null
                        // when none is cached.
                        var codeList = obj.InstrumentID.Split('&');
                        var cls = PublicDataService.GetInstance().GetLastHQ(codeList[0]);
                        item.InstrumentID1 = codeList[0];
                        item.InstrumentID1Name = cls == null ? null : cls.CodeName;
                        cls = PublicDataService.GetInstance().GetLastHQ(codeList[1]);
                        item.InstrumentID2 = codeList[1];
                        item.InstrumentID2Name = cls == null ? null : cls.CodeName;
                        AllPositionCombCloseList.Add(item);
                        UpdatePositionCombCloseList(item);
                    }
                    else
                    {
                        // Known entries are updated in place, so the same object already in the
                        // visible list shows the new values.
                        oOPCClose.TotalSplitVolume = obj.TotalSplitVolume;
                        oOPCClose.AvailablePositionVolume = obj.AvailablePositionVolume;
                        oOPCClose.PositionMargin = obj.PositionMargin;
                        // Zero available volume removes the entry from view. Otherwise the filters
                        // are re-checked, which may add it back.
                        if (obj.AvailablePositionVolume.IsZero())
                            PositionCombCloseList.Remove(oOPCClose);
                        else
                            UpdatePositionCombCloseList(oOPCClose);
                    }
                }
                catch (Exception e)
                {
                    NLogger.LogSysError(e, this.GetType().Name);                   
                }
                finally
                {
                    if (lockToken)
                        spinLock.Exit();
                }
            }));
        }

        /// <summary>
        /// Aligns one entry's visibility with the filters. An unshown entry is added when it has
        /// available volume and passes the exchange, strategy and account checks. A shown entry is
        /// removed when any of these fails, and a shown entry that still passes is left as is.
        /// </summary>
        private void UpdatePositionCombCloseList(OptPositionCombInfo obj)
        {
            NLogger.LogSysInfo(string.Format("Close : {0}, {1}, {2},, {3}", obj.CombPositionID, obj.ExchangeID, obj.CombStrategyID,
                            obj.AvailablePositionVolume),"组合拆分");

            var closeHold = PositionCombCloseList.FirstOrDefault(p => p.CombPositionID == obj.CombPositionID);
            if (closeHold == null)
            {
                // IsZero is tested first, so an entry with zero volume is never added whatever the
                // filters say.
                if (!obj.AvailablePositionVolume.IsZero() && CheckExchange(obj) && CheckStrategy(obj) && CheckAccount(obj))
                {
                    PositionCombCloseList.Add(obj);
                }
            }
            else
            {
                // The same four conditions as the add branch, negated, so the add and remove rules
                // never disagree.
                if (obj.AvailablePositionVolume.IsZero() || !CheckExchange(obj) || !CheckStrategy(obj) || !CheckAccount(obj))
                {
                    PositionCombCloseList.Remove(closeHold);
                }
            }
        }

        /// <summary>
        /// Accepts any position when no exchange is chosen or its ID is blank; otherwise the IDs
        /// must be equal.
        /// </summary>
        private bool CheckExchange(OptPositionCombInfo hold)
        {
            if (ExchCode == null || string.IsNullOrWhiteSpace(ExchCode.ExchangeID))
                return true;

            if (hold.ExchangeID == ExchCode.ExchangeID)
                return true;
            return false;
        }

        /// <summary>
        /// Also used as the account predicate in UpdateWithExchangeAndStrategyChanged.
        /// </summary>
        private bool CheckAccount(OptPositionCombInfo hold)
        {
            // With no account chosen every position is accepted.
            return BindUserBase == null || hold.AccountID == BindUserBase.AccountID;
        }

        /// <summary>
        /// Accepts any position when no strategy is chosen or its code is blank, as with the first
        /// list entry.
        /// </summary>
        private bool CheckStrategy(OptPositionCombInfo hold)
        {
            if (CloseStrategy == null || string.IsNullOrWhiteSpace(CloseStrategy.CombStrategyCode))
                return true;
            if (hold.CombStrategyID == CloseStrategy.CombStrategyCode)
                return true;
            return false;
        }

        /// <summary>
        /// 交易所发生改变
        /// </summary>
        private void UpdateWithExchangeAndStrategyChanged()
        {
            // Rebuilds the visible list from the master list. The four branches differ only in
            // whether the exchange and strategy filters apply, and the account filter is always
            // added afterwards.
            IEnumerable<OptPositionCombInfo> values;
            if (ExchCode == null || string.IsNullOrWhiteSpace(ExchCode.ExchangeID))
            {
                if (CloseStrategy == null || string.IsNullOrWhiteSpace(CloseStrategy.CombStrategyCode))
                {
                    values = AllPositionCombCloseList;
                }
                else
                {
                    values = AllPositionCombCloseList.Where(x => x.CombStrategyID == CloseStrategy.CombStrategyCode);
                }
            }
            else
            {
                var exchResults = AllPositionCombCloseList.Where(x => x.ExchangeID == ExchCode.ExchangeID);
                if (CloseStrategy == null || string.IsNullOrWhiteSpace(CloseStrategy.CombStrategyCode))
                {
                    values = exchResults;
                }
                else
                {
                    values = exchResults.Where(x => x.CombStrategyID == CloseStrategy.CombStrategyCode);
                }
            }
            // The LINQ chain is deferred, so the filters read ExchCode, CloseStrategy and
            // BindUserBase only when values is enumerated below.
            values = values.Where(CheckAccount);

            // Clears the grid selection when the selected entry no longer passes the filters.
            // Contains enumerates the whole filtered chain.
            if (!values.Contains(SelectedPositionComb))
                SelectedPositionComb = null;
            // The list is cleared and refilled rather than diffed. Zero-volume entries are skipped
            // here rather than in the filters.
            PositionCombCloseList.Clear();
            foreach (var item in values)
            {
                if (!item.AvailablePositionVolume.IsZero())
                    PositionCombCloseList.Add(item);
            }
        }

        /// <summary>
        /// 组合合约改变处理
        /// </summary>
        public void UpdateWithPositionCombChange(OptPositionCombInfo hold)
        {
            // With no combination chosen, the leg list and leg selection are both cleared.
            if(hold == null)
            {
                OptCode = null;
                OptCodeList.Clear();
                return;
            }

            // For CNSJC, PXSJC, CXSJC and PNSJC, only leg 2 is offered. For KS and KKS, both legs
            // are offered, leg 1 first. Any other strategy leaves the list empty and OptCode null.
            OptCodeList.Clear();
            if (hold.CombStrategyID == "CNSJC" ||
                hold.CombStrategyID == "PXSJC" ||
                hold.CombStrategyID == "CXSJC" ||
                hold.CombStrategyID == "PNSJC")
            {
                OptCodeList.Add(new MtOptCode { Code = hold.InstrumentID2, Name = hold.InstrumentID2Name, ExchangeID = hold.ExchangeID });
            }
            else if (hold.CombStrategyID == "KS" ||
                    hold.CombStrategyID == "KKS")
            {
                OptCodeList.Add(new MtOptCode { Code = hold.InstrumentID1, Name = hold.InstrumentID1Name, ExchangeID = hold.ExchangeID });
                OptCodeList.Add(new MtOptCode { Code = hold.InstrumentID2, Name = hold.InstrumentID2Name, ExchangeID = hold.ExchangeID });
            }

            // Selects the first leg by default. Subscription and the amount check happen in
            // UpdateWithOptCodeChange, which ComboBoxCodeSelectedCommand calls; this assignment
            // does not.
            OptCode = OptCodeList.FirstOrDefault();
        }

        /// <summary>
        /// 期权标的代码发生变化
        /// </summary>
        private MtOptCode oldOptCode = null;
        /// <summary>
        /// Moves the quote subscription from the previous leg to the new one, then refreshes the
        /// steps, prices and maximum amount.
        /// </summary>
        public void UpdateWithOptCodeChange(MtOptCode code)
        {
            if (oldOptCode == code)
            {
                return;
            }
            //机权报价的取消与订阅
            if(oldOptCode != null)
            {
                // The cancel request needs the old leg's cached snapshot; without one, no cancel
                // request is sent.
                RspQryHQSnapshot hq1 = PublicDataService.GetInstance().GetLastHQ(oldOptCode.Code, oldOptCode.ExchangeID);
                if (hq1 != null)
                {
                    ClientService.GetInstance().ReqCancelSubHq(quoteSubscriber, hq1);
                }
            }
            
            // Recorded before the null check, so a later non-null leg is compared against null and
            // processed.
            oldOptCode = code;
            if(code == null)
            {
                // With no leg, the price and both bid and ask are reset to zero. The caller here
                // is not reflection, so the follow mode is kept.
                EntrustPrice = 0;
                this._Buy1Price = 0;
                this._Sale1Price = 0;
                StrBuy1Price = "0";
                StrSale1Price = "0";
                return;
            }
            // Without a cached snapshot, the steps keep their previous values and no subscription
            // is made, but the amount check below still runs.
            RspQryHQSnapshot hqNew = PublicDataService.GetInstance().GetLastHQ(OptCode.Code, OptCode.ExchangeID);
            if (hqNew != null)
            {
                PriceStep = (decimal)PublicDataService.GetInstance().GetStepPrice(hqNew.Code, hqNew.ExchangeType);
                AmountStep = hqNew.SharesPerHand;
                ClientService.GetInstance().ReqSubHq(quoteSubscriber, hqNew);
                // Set so that in fixed mode '0' the new leg's LastPx is loaded once, instead of
                // keeping the previous leg's price.
                bUpdateLastPrice = true;
                UpdateWithHq(hqNew);
            }
            // Returns without a request unless a grid selection, a leg and an account are all set.
            ReqCheckAmount();
        }

        /// <summary>
        /// 切换账户
        /// </summary>
        /// <param name="user">账户</param>
        private void SwitchAccount(UserBase user)
        {
            // Rebuilds the visible list for the given account under the spin lock. Entries are
            // selected by AccountID, then filtered by volume, exchange and strategy.
            bool lockToken = false;
            try
            {
                spinLock.Enter(ref lockToken);
                // The list is cleared before the null check, so choosing no account leaves it
                // empty.
                PositionCombCloseList.Clear();
                if (user == null)
                    return;
                foreach (var ci in AllPositionCombCloseList.Where(ci => ci.AccountID == user.AccountID))
                {
                    if (!ci.AvailablePositionVolume.IsZero() && CheckExchange(ci) && CheckStrategy(ci))
                    {
                        PositionCombCloseList.Add(ci);
                    }
                }
            }
            catch (Exception e)
            {
                NLogger.LogSysError(e, "");

            }
            finally
            {
                if (lockToken)
                    spinLock.Exit();
            }
        }

        /// <summary>
        /// Sets the follow mode and re-applies the latest cached snapshot of the current leg, so
        /// the price reflects the new mode at once. bUpdate decides whether fixed mode '0' loads
        /// LastPx; the EntrustPrice setter passes false to keep a typed price.
        /// </summary>
        private void UpdateWithFollowPriceTypeChange(Char nType, bool bUpdate = true)
        {
            FollowPriceType = nType;

            if (OptCode == null)
                return;
            bUpdateLastPrice = bUpdate;
            // The snapshot is looked up by code alone, without an exchange ID.
            RspQryHQSnapshot clone = PublicDataService.GetInstance().GetLastHQ(OptCode.Code);
            UpdateWithHq(clone);
            
        }

        /// <summary>
        /// One-shot flag. UpdateWithHq loads LastPx in mode '0' only while it is set and then
        /// clears it, so later pushes leave a fixed price alone.
        /// </summary>
        private bool bUpdateLastPrice = false;
        /// <summary>
        /// 更新跟随价
        /// </summary>
        /// <param name="hq"></param>
        public void UpdateWithHq(RspQryHQSnapshot hq)
        {
            if (hq == null)
                return;

            // Runs before the follow branches. Modes '1' and '2' ignore the flag, and it stays set
            // until a snapshot is applied in mode '0'.
            if (FollowPriceType == '0' && bUpdateLastPrice)
            {
                EntrustPrice = hq.LastPx;
                bUpdateLastPrice = false;
            }

            //卖跟随时posPrice = ask price
            if (FollowPriceType == '1')
            {
                // Ask and bid are rounded to the snapshot's Digits. With SalePx 3.14159 and Digits
                // 3, EntrustPrice becomes 3.142.
                EntrustPrice = Math.Round(hq.SalePx, hq.Digits);
            }
            else if (FollowPriceType == '2')
            {
                EntrustPrice = Math.Round(hq.BuyPx, hq.Digits);
            }

            //行情快照中单价保留位数来着个合约本身
            _Buy1Price = hq.BuyPx;
            // The raw values are stored unrounded for the bid and ask buttons. Only the display
            // strings use the "F" + Digits format: Digits 4 gives "F4", so 0.5 shows as "0.5000".
            _Sale1Price = hq.SalePx;

            string strFmt = string.Format("F{0}", hq.Digits);
            StrBuy1Price = _Buy1Price.ToString(strFmt);
            StrSale1Price = _Sale1Price.ToString(strFmt);
        }

        /// <summary>
        /// 接收到推送的期权行情快照
        /// </summary>
        /// <param name="hq"></param>
        public void OnQuotePushReceived(RspQryHQSnapshot hq, bool bPush)
        {
            // Every pushed snapshot goes through the same path as a manual refresh; the bPush flag
            // is not read.
            this.UpdateWithHq(hq);
        }

        /// <summary>
        /// 平仓发起，以选中平仓持仓方向平仓
        /// </summary>
        public void ReqPositionCombCloseSide()
        {
            // Needs a combobox combination. OptCode may be null, in which case code and exchange
            // are sent as null through the ?. operator.
            if (ComboboxSelectedPositionComb == null)
                return;

            // RequestID is ReqId, so RspEntrustRecv can pick out the replies to orders from this
            // view.
            var entrust = new ReqEntrustField()
            {
                RequestID = ReqId,
                EntrustCode = OptCode?.Code,
                ExchangeType = OptCode?.ExchangeID,
                EntrustAmount = EntrustAmount,
                EntrustBs = '1',        // 卖
                EntrustKp = '6',        // 平仓
                EntrustPrice = EntrustPrice,
                Hedge = '0',            // 投机
                CombPositionID = ComboboxSelectedPositionComb.CombPositionID,
                EntrustProp = "0"       // 非ETF合并报价  ""：代表 ETF合并报价
            };

            // The log text is built here but written only after the order is confirmed or the
            // prompt is off.
            string sLogMsg = string.Format("{0},{1} {2} {3} {4} {5} {6} {7} {8} {9} {10} {11}: {12}",
            ResourceUtility.LoadString("strOrder"), ResourceUtility.LoadString("strContract"), entrust.EntrustCode,
            ResourceUtility.LoadString("strPrice"), entrust.EntrustPrice, ResourceUtility.LoadString("strNumber"),
            EntrustAmount, ResourceUtility.LoadString("strBuyingAndSelling"), EntrustConverter.GetBs(entrust.EntrustBs),
            ResourceUtility.LoadString("strOpenClose"), EntrustConverter.GetKp(entrust.EntrustKp), ResourceUtility.LoadString("strSpeculativeHedging"), EntrustConverter.GetHedge(entrust.Hedge));

            // The confirmation dialog is shown only while the NewOrderPrompt setting is on.
            if (ConfigManager.GetInstance().BizConfig.NewOrderPrompt)
            {
                var product = PublicDataService.GetInstance().GetCodeType(entrust.EntrustCode, entrust.ExchangeType);
                string strBs = EntrustConverter.GetBs(entrust.EntrustBs);                             //买入或卖出
                string strHedge = EntrustConverter.GetHedge(entrust.Hedge);                           //投机或套保
                string strConfirm2 = ResourceUtility.LoadString("strContractCode") + "：" + entrust.EntrustCode + "\n" +
                                   ResourceUtility.LoadString("strBuyOrSell") + "：" + strBs + "\n";
                strConfirm2 = strConfirm2 + ResourceUtility.LoadString("strFutuDirection") + "："
                             + EntrustConverter.GetKp(entrust.EntrustKp) + "\n";
                strConfirm2 = strConfirm2 + ResourceUtility.LoadString("strEntrustPrice") + "："
                    + entrust.EntrustPrice.ToString() + "\n";
                strConfirm2 = strConfirm2 + ResourceUtility.LoadString("strEntrustAmount") + "："
                     + entrust.EntrustAmount.ToString() + "\n";
                strConfirm2 = strConfirm2 + ResourceUtility.LoadString("strSpeculativeHedging") + "："
                    + strHedge + "\n";
                string strConfirm3 = "";
                // Expiry, underlying-change and halt warnings are added only for option codes with
                // a cached snapshot.
                if (product == BusiType.Option)
                {
                    //行权日期过滤
                    var cls = PublicDataService.GetInstance().GetLastHQ(entrust.EntrustCode, entrust.ExchangeType);
                    if (cls != null)
                    {
                        // Dates are compared as yyyyMMdd integers. The trade date is parsed, seven
                        // days are added, and the result is formatted back, so month and year ends
                        // roll over before the comparison.
                        DateTime dt = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture);
                        int nSevenDay = int.Parse(dt.AddDays(7).ToString("yyyyMMdd"));
                        // An exercise end date within the seven days takes precedence; only
                        // otherwise is the exercise date checked.
                        if (cls.ExeEndDate <= nSevenDay)
                        {
                            strConfirm3 += ResourceUtility.LoadString("strExerciseEnddate") + cls.ExeEndDate.ToString() + "\n";
                        }
                        else if (cls.ExeDate <= nSevenDay)
                        {
                            strConfirm3 += ResourceUtility.LoadString("strExerciseDeadline") + cls.ExeDate.ToString() + "\n";
                        }

                        // Any status other than 'M' adds a line showing the raw status character.
                        if (cls.OptionUpdatedStatus != 'M')
                        {
                            strConfirm3 += ResourceUtility.LoadString("strSpotCodeChanged") + cls.OptionUpdatedStatus.ToString() + "\n";
                        }

                        // The halt line is added only when TradeStatus contains both "P" and "1".
                        if (cls.TradeStatus != null && cls.TradeStatus.Contains("P") && cls.TradeStatus.Contains("1"))
                        {
                            strConfirm3 += ResourceUtility.LoadString("strTradingHaltState") + (cls.TradeStatus.Contains("P") ? ResourceUtility.LoadString("strTempTradingHalt") : ResourceUtility.LoadString("strAllDayTradingHalt")) + "\n";
                        }
                    }
                }

                var neworderDialog = new MTOrderConfirmDialog(Application.Current.FindResource("strOrderConfirmation").ToString(), strConfirm2, strConfirm3);
                // Cancelling the dialog aborts the order.
                if (!neworderDialog.ShowModal())
                {
                    return;
                }
                else
                {
                    // Unticking prompt-again turns the global setting off, so later orders skip
                    // the dialog.
                    if (!neworderDialog.promptAgain)
                    {
                        //不再提示
                        ConfigManager.GetInstance().BizConfig.NewOrderPrompt = false;
                    }
                }
            }
            NLogger.LogBusiBasic(sLogMsg, "");
            // After a successful send, a background task waits 300 ms and requeries positions. The
            // reduced volume then comes back through RspQryPositionCombineDetailRecv.
            if (ClientService.GetInstance().Entrust(entrust,BindUserBase))
            {
                Task.Factory.StartNew(() =>
                {
                    Thread.Sleep(300);
                    GetCombPosition();
                });
            }
        }

        public void ReqCheckAmount()
        {
            // Asks for the maximum closable amount of the current leg at the current EntrustPrice
            // for the grid-selected combination. The exchange is taken from the combination, and
            // the reply arrives in RecvCheckAmountNotice.
            if (SelectedPositionComb == null || OptCode == null || BindUserBase == null)
                return;

            var reqData = new ReqCheckAmountField();
            reqData.CombPositionID = SelectedPositionComb.CombPositionID;
            reqData.EntrustBs = '1';
            reqData.EntrustKp = '6';
            reqData.EntrustCode = OptCode.Code;
            reqData.ExchangeType = SelectedPositionComb.ExchangeID;     //sz:20,sh:10
            reqData.OrderCommand = OrderCommand.close;
            reqData.RequestID = ReqId;
            reqData.EntrustPrice = EntrustPrice;
            ClientService.GetInstance().ReqCheckAmount(reqData, BindUserBase);
        }

        public void RecvCheckAmountNotice(RspCheckAmount obj)
        {
            // Any error resets the display to "<=0", whichever combination the reply was for.
            if (obj.ErrorNo != 0)
            {
                NLogger.LogSysError(string.Format("获取组合最大可以交易数量查询失败  ErrorNo: {0} ErrorInfo:{1}", obj.ErrorNo, obj.ErrorInfo),"");
                StrMaxAmount = "<=0";
                return;
            }

            // A successful reply is shown only when it belongs to the currently selected
            // combination, so a late reply for an earlier selection is ignored. For
            // MaxEntrustAmount 5, the text becomes "<=5".
            if (SelectedPositionComb?.CombPositionID == obj.CombPositionID) 
            {
                StrMaxAmount = string.Format("<={0}", obj.MaxEntrustAmount);       // 最大可平数量  
            }
        }

        public void RspEntrustRecv(RspEntrust rsp)
        {
            if (rsp == null)
                return;

            // Replies with other request IDs are ignored. Success is logged with the entrust
            // number; failure plays the failure sound and logs the error text.
            if (rsp.RequestID == ReqId)
            {
                if (rsp.ErrorNo == 0)
                {
                    NLogger.LogBusiInfo("[委托成功]合约 " + rsp.EntrustCode + "委托号 " + rsp.EntrustNo.ToString(),"");
                }
                else
                {
                    SoundUtility.GetInstance().PlayEntrustFailed();
                    NLogger.LogBusiError("[委托失败]合约 " + rsp.EntrustCode + " 错误信息 " + rsp.ErrorInfo, "");
                }
            }
        }

        #endregion
    }
}
