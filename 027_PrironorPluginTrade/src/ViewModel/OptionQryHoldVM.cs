/*
 * Manages the option positions grid for the selected account and trader. GetHold loads positions
 * in bulk, and RspQryHoldRecv applies them one at a time; both keep a keyed dictionary and a bound
 * observable list in step under one lock and subscribe to quotes for each contract. Quote pushes
 * in HQSnapshotRecv recalculate market value, floating P&L and position-scaled Greeks; SumHoldInfo
 * then totals only the rows that pass the view filter. Commands turn the selected row into close
 * or reverse ("backhand") limit orders, which go to ClientService directly or, for the row click,
 * to the order plugin. Loading must run before any handler fires, because the totals read the
 * collection view it creates.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows;
using System.Windows.Threading;
using Prironor.CustomControls;
using Prironor.Common.Utilities;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.Hq;
using Prironor.DataModel.Hq.Rsponse;
using HSUCF.WPF.Core;
using Prironor.DataModel.Request;
using Prironor.DataModel.TradeCalc;
using Prironor.DataModel.Common;
using Prironor.Log;
using Prironor.Common.Public;
using Prironor.Common.Converters;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Combine;
using Prironor.Common.Config;
using Prironor.CustomControls.Dialog;
using System.Windows.Data;
using Prironor.Common.Extend;
using Prironor.Plugin.Trade.Model;
using System.Collections.Concurrent;


namespace Prironor.Plugin.Trade.ViewModel
{
    /// <summary>
    /// Subscribes to quotes through its own QuoteSubscriber and serves one positions grid; the
    /// ClientService and ConfigManager events it handles are wired in Loading and Load.
    /// </summary>
    public class OptionQryHoldVM : ViewModelBase, IQuoteSubscriber
    {
        /// <summary>
        /// Positions keyed by PositionKey, mirroring Holds. Quote updates and totals read this
        /// dictionary rather than the bound list, so an entry missing here gets no price refresh
        /// and no share of the totals.
        /// </summary>
        private ConcurrentDictionary<string, OptionPositionInfo> DicHold { get; set; }


        /// <summary>
        /// Bound list shown in the grid. Add and remove it together with DicHold under LockObj;
        /// GetHold re-adds a dictionary entry here if it has dropped out.
        /// </summary>
        public ObservableCollection<OptionPositionInfo> Holds { get; set; }
        /// <summary>
        /// Row that PercentCloseCommand, QuickBackHandCommand and GetCloseReqs act on; when it is
        /// null those paths log a warning or return an empty list.
        /// </summary>
        public OptionPositionInfo SelectedHoldInfo { get { return GetValue(() => SelectedHoldInfo); } set { SetValue(() => SelectedHoldInfo, value); } }

        #region ValuesToBind

        #region Visibility
        /// <summary>
        /// Starts collapsed and changes only when a BizConfig arrives through
        /// ClientConfigChangeNofity after Load has attached that handler.
        /// </summary>
        private Visibility _FastCloseVisibility = Visibility.Collapsed;
        public Visibility FastCloseVisibility
        {
            get { return _FastCloseVisibility; }
            set { _FastCloseVisibility = value; OnPropertyChanged("FastCloseVisibility"); }
        }
        #endregion

        #region 委托合约订阅者
        /// <summary>
        /// Named subscriber passed to every ReqSubHq and ReqCancelSubHq call here, so quote pushes
        /// for these contracts come back through its QuotePushReceived event.
        /// </summary>
        public QuoteSubscriber QuoteSubscriber { get; set; }
        #endregion

        #region 统计数据

        /// <summary>
        /// Each total raises PropertyChanged only when its value actually changes, so SumHoldInfo
        /// can assign all of them on every quote without redundant UI notifications.
        /// </summary>
        private int _TotalHoldAmount = 0;
        public int TotalHoldAmount
        {
            get { return _TotalHoldAmount; }
            set
            {
                if (_TotalHoldAmount != value)
                {
                    _TotalHoldAmount = value;
                    OnPropertyChanged("TotalHoldAmount");
                }
            }
        }

        private int _TotalEnableAmount = 0;
        public int TotalEnableAmount
        {
            get { return _TotalEnableAmount; }
            set
            {
                if (_TotalEnableAmount != value)
                {
                    _TotalEnableAmount = value;
                    OnPropertyChanged("TotalEnableAmount");
                }
            }
        }
        private double _TotalMarketValue = 0;
        public double TotalMarketValue
        {
            get { return _TotalMarketValue; }
            set
            {
                if (_TotalMarketValue != value)
                {
                    _TotalMarketValue = value;
                    OnPropertyChanged("TotalMarketValue");
                }
            }
        }

        private double _TotalHoldIncomeFloat = 0;
        public double TotalHoldIncomeFloat
        {
            get { return _TotalHoldIncomeFloat; }
            set
            {
                if (_TotalHoldIncomeFloat != value)
                {
                    _TotalHoldIncomeFloat = value;
                    OnPropertyChanged("TotalHoldIncomeFloat");
                }
            }
        }
        private double _TotalHoldMargin = 0;
        public double TotalHoldMargin
        {
            get { return _TotalHoldMargin; }
            set
            {
                if (_TotalHoldMargin != value)
                {
                    _TotalHoldMargin = value;
                    OnPropertyChanged("TotalHoldMargin");
                }
            }
        }
        private double _TotalDelta = 0;
        public double TotalDelta
        {
            get { return _TotalDelta; }
            set
            {
                if (_TotalDelta != value)
                {
                    _TotalDelta = value;
                    OnPropertyChanged("TotalDelta");
                }
            }
        }
        private double _TotalGamma = 0;
        public double TotalGamma
        {
            get { return _TotalGamma; }
            set
            {
                if (_TotalGamma != value)
                {
                    _TotalGamma = value;
                    OnPropertyChanged("TotalGamma");
                }
            }
        }
        private double _TotalRho = 0;
        public double TotalRho
        {
            get { return _TotalRho; }
            set
            {
                if (_TotalRho != value)
                {
                    _TotalRho = value;
                    OnPropertyChanged("TotalRho");
                }
            }
        }
        private double _TotalTheta = 0;
        public double TotalTheta
        {
            get { return _TotalTheta; }
            set
            {
                if (_TotalTheta != value)
                {
                    _TotalTheta = value;
                    OnPropertyChanged("TotalTheta");
                }
            }
        }
        private double _TotalVega = 0;
        public double TotalVega
        {
            get { return _TotalVega; }
            set
            {
                if (_TotalVega != value)
                {
                    _TotalVega = value;
                    OnPropertyChanged("TotalVega");
                }
            }
        }
        #endregion

        #region 过滤字段
        /// <summary>
        /// The grid filter does not follow this property directly: FilterHolds copies its
        /// upper-cased value into the filter lambda, so a new value takes effect only after
        /// FilterHolds is called again.
        /// </summary>
        private string _FilterString;
        public string FilterString
        {
            get { return _FilterString; }
            set
            {
                if (_FilterString != value)
                {
                    _FilterString = value;
                    OnPropertyChanged("FilterString");
                }
            }
        }
        #endregion


        #endregion
        /// <summary>
        /// Default view over Holds. Loading assigns it; SumHoldInfo and FilterHolds dereference it,
        /// so they must not run before Loading.
        /// </summary>
        public ICollectionView viewsource { get; set; }

        /// <summary>
        /// Tag placed on close orders so that RspEntrustRecv can pick out responses to orders sent
        /// from this grid and ignore every other entrust response.
        /// </summary>
        private int ReqFlag = -10002;
        /// <summary>
        /// Guards DicHold, Holds and the totals. Handlers take it on the dispatcher thread, and
        /// GetDataLock hands it to outside callers.
        /// </summary>
        private object LockObj = new object();

        /// <summary>
        /// Snapshots of long options found in their exercise window by CodeInfoInfoInitRecv. Each
        /// waits here until a quote for its underlying arrives in HQSnapshotRecv, which then
        /// removes it.
        /// </summary>
        ConcurrentBag<RspQryHQSnapshot> SoptRealTip = new ConcurrentBag<RspQryHQSnapshot>();

        /// <summary>
        /// Only builds empty containers and the named subscriber; no events are attached until
        /// Loading and Load are called.
        /// </summary>
        public OptionQryHoldVM()
        {
            Holds = new ObservableCollection<OptionPositionInfo>();
            DicHold = new ConcurrentDictionary<string, OptionPositionInfo>();
            QuoteSubscriber = new QuoteSubscriber() { Subscriber = "OptionQryHoldVM" };
        }
        /// <summary>
        /// Detaches the same handlers that Loading attaches, plus any event-aggregator
        /// subscription.
        /// </summary>
        ~OptionQryHoldVM()
        {
            QuoteSubscriber.QuotePushReceived -= HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice -= RspEntrustRecv;
            ClientService.GetInstance().CodeInfoInitNotify -= CodeInfoInfoInitRecv;
            ClientService.GetInstance().RspQryHoldNotify -= RspQryHoldRecv;
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// Attaches the quote, entrust, code-init and hold-query handlers, then creates the view
        /// that the totals depend on.
        /// </summary>
        internal void Loading()
        {
            QuoteSubscriber.QuotePushReceived += HQSnapshotRecv;
            ClientService.GetInstance().RspEntrustNotice += RspEntrustRecv;
            ClientService.GetInstance().CodeInfoInitNotify += CodeInfoInfoInitRecv;
            ClientService.GetInstance().RspQryHoldNotify += RspQryHoldRecv;
            // The view has to exist before FilterHolds, because FilterHolds installs its filter on
            // it and then calls SumHoldInfo, which reads it.
            viewsource = CollectionViewSource.GetDefaultView(Holds);
            FilterHolds();
        }


        /// <summary>
        /// Returns the same LockObj used internally, so outside code can hold off changes to
        /// DicHold and Holds while it works on them.
        /// </summary>
        public object GetDataLock()
        {
            return LockObj;
        }
        /// <summary>
        /// Each read of a command property builds a new RelayCommand; the commands hold no state of
        /// their own.
        /// </summary>
        public ICommand LoadCommand
        {
            get
            {
                return new RelayCommand(Load);
            }
        }
        public ICommand UnLoadCommand
        {
            get
            {
                return new RelayCommand(UnLoad);
            }
        }
        /// <summary>
        /// Row-click close. The parameter must be an ExCommandParameter whose event args lead to a
        /// DataGridRow, and IsClickHoldClose must be on; otherwise nothing happens. The order is
        /// not sent from here.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    ExCommandParameter param = obj as ExCommandParameter;
                    if (param == null)
                    {
                        return;
                    }

                    // This is a hard cast: event args of any other type throw instead of returning
                    // early.
                    RoutedEventArgs e = (RoutedEventArgs)param.EventArgs;

                    System.Windows.Controls.DataGridRow datarow = null;
                    if (e != null)
                    {
                        datarow = DataGridPlus.GetDataGridRowByRoutedEventArgs(e);
                    }
                    if (datarow == null)
                    {
                        return;
                    }
                    // The config check comes after the row lookup, so with the setting off the
                    // click is ignored silently.
                    if (!ConfigManager.GetInstance().BizConfig.IsClickHoldClose)
                    {
                        return;
                    }

                    // Taken so that the row's position cannot be changed by a hold or quote update
                    // while the request is being built from it.
                    lock (LockObj)
                    {
                        OptionPositionInfo optionholdinfo = datarow.DataContext as OptionPositionInfo;
                        if (optionholdinfo == null)
                        {
                            NLogger.LogBusiInfo("账户或者持仓信息不正确");
                            return;
                        }

                        //buy and sale
                        char bs = (char)EntrustBs.Bid;        //买卖方向 买入=‘1’  卖出=‘2’
                        // Closes in the opposite direction to the position: a long (Bid) position
                        // is sold and a short (Offer) position is bought. Any other direction
                        // value leaves the default Bid.
                        if (optionholdinfo.EntrustBs == (char)EntrustBs.Bid)
                            bs = (char)EntrustBs.Offer;
                        if (optionholdinfo.EntrustBs == (char)EntrustBs.Offer)
                            bs = (char)EntrustBs.Bid;
                        // Prices at the row's LastPrice and requests the full EnableAmount;
                        // RequestID carries ReqFlag so the later response is recognised.
                        ReqEntrustField reqEntrustField = new ReqEntrustField
                        {
                            RequestID = ReqFlag,
                            OrderCommand = OrderCommand.Entrust,
                            FundAccount = optionholdinfo.FundAccount,
                            EntrustCode = optionholdinfo.EntrustCode,
                            EntrustBs = bs,
                            EntrustPrice = optionholdinfo.LastPrice,
                            ExchangeType = optionholdinfo.ExchangeType,
                            Hedge = optionholdinfo.HedgeType,
                            EntrustProp = "0"
                        };
                        // With no cached quote the else branch runs, so the order is marked Close
                        // by default.
                        var snapdata = PublicDataService.GetInstance().GetLastHQ(optionholdinfo.EntrustCode, optionholdinfo.ExchangeType);
                        // When the quote reports that an open/close flag is not applicable,
                        // EntrustKp is sent as '\0'. Otherwise it is Close. The amount is the same
                        // in both branches.
                        if (snapdata != null && !BusinessUtility.HQIsKpEnable(snapdata))
                        {
                            reqEntrustField.EntrustKp = '\0';
                            reqEntrustField.EntrustAmount = optionholdinfo.EnableAmount;
                        }
                        else
                        {
                            reqEntrustField.EntrustAmount = optionholdinfo.EnableAmount;
                            reqEntrustField.EntrustKp = (char)EntrustKp.Close;
                        }

                        // The order plugin is asked to open first and is then handed the prefilled
                        // request through the event aggregator; ClientService is not called here.
                        OpenPlugined openPluginEd = new OpenPlugined((int)PluginId.OrderPlugin);
                        UcfContext.EventAggregator.Publish(openPluginEd);
                        UcfContext.EventAggregator.Publish(reqEntrustField);
                    }
                });
            }
        }
        /// <summary>
        /// Closes a fraction of the selected position. The command parameter is a divisor: "2"
        /// closes half of EnableAmount, rounded down by integer division.
        /// </summary>
        public ICommand PercentCloseCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    if (SelectedHoldInfo == null)
                    {
                        Log.NLogger.LogBusiWarn(ResourceUtility.LoadString("strSelectRecordTip"));
                        return;
                    }
                    // The parsed number replaces the default of 1, so the parameter must be a
                    // positive integer string.
                    int percent = 1;
                    int.TryParse(obj.ToString(), out percent);
                    // For example, EnableAmount 7 with parameter "2" gives 3, and EnableAmount 1
                    // with parameter "4" gives 0.
                    int toTalAmount = SelectedHoldInfo.EnableAmount / percent;
                    // A zero result with a zero available amount means there is nothing to close,
                    // so the command only warns.
                    if (toTalAmount == 0 && SelectedHoldInfo.EnableAmount == 0)
                    {
                        Log.NLogger.LogBusiWarn(ResourceUtility.LoadString("strNotEnoughPositions"));
                        return;
                    }
                    // A non-zero position whose fraction rounds down to zero still closes one
                    // unit; in the 1 ÷ 4 case above, 1 is sent.
                    if (toTalAmount == 0)
                    {
                        toTalAmount = 1;
                    }

                    UserBase user = null;
                    //是否需要整手
                    RspQryHQSnapshot snapshot = PublicDataService.GetInstance().GetLastHQ(SelectedHoldInfo.EntrustCode, SelectedHoldInfo.ExchangeType);
                    // For the Station product type the amount is raised to at least 100 and then
                    // capped at EnableAmount. For example, 250 with "4" gives 62, which becomes
                    // 100; 50 with "4" gives 12, then 100, then 50.
                    if (snapshot != null && snapshot.ProductType == (char)ProductType.Station)
                    {
                        if (toTalAmount < 100)
                        {
                            toTalAmount = 100;
                        }
                        if (toTalAmount > SelectedHoldInfo.EnableAmount)
                        {
                            toTalAmount = SelectedHoldInfo.EnableAmount;
                        }
                    }

                    // GetCloseReqs also decides which user the orders are sent as; that user is
                    // passed on so that EntrustAction sends under the same identity.
                    List<ReqEntrustField> reqs = GetCloseReqs(toTalAmount, out user);
                    EntrustAction(reqs, user);
                });
            }
        }
        /// <summary>
        /// Closes the whole available amount of the selected position and opens the same volume in
        /// the opposite direction, after any confirmation EntrustAction shows.
        /// </summary>
        public ICommand QuickBackHandCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    if (SelectedHoldInfo == null)
                    {
                        Log.NLogger.LogBusiWarn(ResourceUtility.LoadString("strSelectRecordTip"));
                        return;
                    }
                    // Only EnableAmount is used, so a position whose volume is all frozen is
                    // rejected with the warning below.
                    int toTalAmount = SelectedHoldInfo.EnableAmount;
                    if (toTalAmount == 0)
                    {
                        Log.NLogger.LogBusiWarn(ResourceUtility.LoadString("strNotEnoughPositions"));
                        return;
                    }

                    UserBase user = null;
                    // Passes true twice: GetCloseReqs adds the opening legs, and EntrustAction
                    // adds the reversal warning to the confirmation text.
                    List<ReqEntrustField> reqs = GetCloseReqs(toTalAmount, out user, true);
                    EntrustAction(reqs, user, true);
                });
            }
        }
        /// <summary>
        /// Builds the close orders for the selected position, plus opening legs when bNeedBackHand
        /// is set. It returns an empty list and a null user when nothing is selected. Every order
        /// shares one side and one price, taken from the latest cached quote.
        /// </summary>
        public List<ReqEntrustField> GetCloseReqs(int amount, out UserBase user, bool bNeedBackHand = false)
        {
            List<ReqEntrustField> reqs = new List<ReqEntrustField>();
            user = null;
            if (SelectedHoldInfo == null)
            {
                return reqs;
            }
            // A missing snapshot gives a price of 0 through the null-coalescing fallbacks below.
            RspQryHQSnapshot snapshot = PublicDataService.GetInstance().GetLastHQ(SelectedHoldInfo.EntrustCode, SelectedHoldInfo.ExchangeType);

            // A long position is priced at the snapshot's BuyPx and a short position at its
            // SalePx, so a close order targets the opposite side of the book.
            double price = SelectedHoldInfo.EntrustBs == (char)EntrustBs.Bid ? (snapshot?.BuyPx ?? 0) : (snapshot?.SalePx ?? 0);
            // Both close and reversal legs use this side: a long position is sold and a short
            // position is bought.
            char bs = SelectedHoldInfo.EntrustBs == (char)EntrustBs.Bid ? (char)EntrustBs.Offer : (char)EntrustBs.Bid;
            //自动平仓
            CalcAutoPositionInfo calcautoposi = new CalcAutoPositionInfo
            {
                Direction = bs,
                InstrumentID = SelectedHoldInfo.EntrustCode,
                ExchangeID = SelectedHoldInfo.ExchangeType,
                OffsetFlag = 'A',
                OrderVolume = amount,
                HedgeType = SelectedHoldInfo.HedgeType,
                AutoType = (char)TraderCalcType.SINGLEKIND_ALL
            };
            List<CalcAutoPositionInfo> outcalcautoposi = new List<CalcAutoPositionInfo>();

            ////是否属于指定客户，如果是用操作员身份交易，需要转化为客户。
            user = ClientService.GetInstance().GetOprUsers();
            // When no operator user is present, orders are sent as the position's own UserInfo.
            if (user == null)
            {
                user = SelectedHoldInfo.UserInfo;
            }
            else
            {
                // Under an operator login the order is sent as the user whose AccountID matches
                // the position's FundAccount, falling back to the position's UserInfo if no user
                // matches.
                UserBase tempuser = ClientService.GetInstance().GetAllUsers().FirstOrDefault(p => p.AccountID == SelectedHoldInfo.FundAccount);
                if (tempuser != null)
                {
                    user = tempuser;
                }
                else
                {
                    user = SelectedHoldInfo.UserInfo;
                }
            }
            // Asks ClientService to split the requested volume into close legs, written into
            // outcalcautoposi. A zero return means the split can be used.
            int ret = ClientService.GetInstance().GetAutoClosePosition(calcautoposi, outcalcautoposi, user);
            // On a non-zero return the split is ignored and a single Close order for the whole
            // amount is built instead.
            if (ret != 0)
            {
                char openflag = (char)EntrustKp.Close;
                ReqEntrustField reqEntrustField = new ReqEntrustField
                {
                    RequestID = ReqFlag,
                    OrderCommand = OrderCommand.Entrust,
                    FundAccount = SelectedHoldInfo.FundAccount,
                    EntrustCode = SelectedHoldInfo.EntrustCode,
                    ExchangeType = SelectedHoldInfo.ExchangeType,
                    EntrustAmount = amount,
                    EntrustBs = bs,
                    EntrustKp = openflag,
                    EntrustPrice = price,
                    Hedge = SelectedHoldInfo.HedgeType,
                    EntrustProp = "0"
                };
                reqs.Add(reqEntrustField);
            }
            else
            {
                // One order per leg with positive volume. For example, legs of 4 and 6 produce two
                // close orders of 4 and 6 at the same price.
                foreach (var calcauto in outcalcautoposi)
                {
                    if (calcauto.OrderVolume > 0)
                    {
                        char openflag = (char)EntrustKp.Close;
                        // Flag '1' is mapped to the Close value; any other flag from the
                        // calculation is sent unchanged.
                        openflag = calcauto.OffsetFlag == '1' ? (char)EntrustKp.Close : calcauto.OffsetFlag;
                        ReqEntrustField reqEntrustField = new ReqEntrustField
                        {
                            RequestID = ReqFlag,
                            OrderCommand = OrderCommand.Entrust,
                            FundAccount = SelectedHoldInfo.FundAccount,
                            EntrustCode = SelectedHoldInfo.EntrustCode,
                            ExchangeType = SelectedHoldInfo.ExchangeType,
                            EntrustAmount = calcauto.OrderVolume,
                            EntrustBs = bs,
                            EntrustKp = openflag,
                            EntrustPrice = price,
                            Hedge = SelectedHoldInfo.HedgeType,
                            EntrustProp = "0"
                        };
                        reqs.Add(reqEntrustField);
                    }
                }
            }

            //需要反手的订单  有开和平在做平仓反手，只有开的也需要做下平仓反手                                                                                                    
            if (bNeedBackHand)
            {
                // The reversal legs come only from outcalcautoposi, so their number and volumes
                // depend on what the calculation filled in, even when it returned non-zero.
                foreach (var calcauto in outcalcautoposi)
                {
                    // Each positive leg gets an Open order of the same volume on the same side.
                    // Closing 4 and 6 on a long position therefore sells 20 in total: 10 to close
                    // and 10 to open short.
                    if (calcauto.OrderVolume > 0)
                    {
                        //多方的平昨仓=》空方的开仓
                        ReqEntrustField reqEntrustField = new ReqEntrustField
                        {
                            OrderCommand = OrderCommand.Entrust,
                            FundAccount = SelectedHoldInfo.FundAccount,
                            EntrustCode = SelectedHoldInfo.EntrustCode,
                            ExchangeType = SelectedHoldInfo.ExchangeType,
                            EntrustAmount = calcauto.OrderVolume,
                            EntrustBs = bs,//买 变 卖
                            EntrustKp = (char)EntrustKp.Open,
                            EntrustPrice = price,
                            Hedge = SelectedHoldInfo.HedgeType,
                            EntrustProp = "0"
                        };
                        reqs.Add(reqEntrustField);
                    }
                }
            }
            // Close orders come first and opening orders after them; EntrustAction sends them in
            // this list order.
            return reqs;
        }
        /// <summary>
        /// Attaches the config handler that controls FastCloseVisibility; UnLoad detaches it.
        /// </summary>
        void Load()
        {
            ConfigManager.GetInstance().ConfigChangeNofity += ClientConfigChangeNofity;
        }
        /// <summary>
        /// Also removes this instance from the event aggregator, as the finalizer does.
        /// </summary>
        void UnLoad()
        {
            ConfigManager.GetInstance().ConfigChangeNofity -= ClientConfigChangeNofity;
            UcfContext.EventAggregator.Unsubscribe(this);
        }
        /// <summary>
        /// Reloads positions for currentUserInfo and currentTraderID from ClientService and merges
        /// them into DicHold and Holds. UserChanged calls it after updating both fields.
        /// </summary>
        void GetHold()
        {
            if (currentUserInfo == null || string.IsNullOrEmpty(currentUserInfo.AccountID))
            {
                Holds.Clear();
                return;
            }
            List<RspQryHold> holdinfos;
            // The account id "all" selects holds for every account of the current trader instead
            // of a single user.
            if (currentUserInfo?.AccountID == "all")
            {
                holdinfos = ClientService.GetInstance().GetAllHolds(currentTraderID);
            }
            else
            {
                holdinfos = ClientService.GetInstance().GetHoldByUserBase(currentUserInfo, currentTraderID);
            }
            // The merge, removals and totals all run under LockObj so that quote and hold handlers
            // do not see a half-merged set.
            lock (LockObj)
            {
                //原来持仓里面存在的现在不存在了，就要移除
                foreach (OptionPositionInfo hold in DicHold.Values.ToList().Where(x => x.FundAccount != currentUserInfo.AccountID))
                {
                    // Rows belonging to other accounts are dropped from both collections and their
                    // quote subscriptions are cancelled.
                    Holds.Remove(hold);
                    DicHold.TryRemove(hold.PositionKey, out OptionPositionInfo temp);
                    //取消行情
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, hold.EntrustCode, hold.ExchangeType);
                }
                //获取新的DATASOURCE
                foreach (RspQryHold v in holdinfos)
                {
                    // Positions with no volume are skipped, so closed positions are never added by
                    // a bulk load.
                    if (v.HoldAmount == 0)
                    {
                        continue;
                    }

                    //原来没有合约名，需获取
                    if (string.IsNullOrWhiteSpace(v.CodeName))
                    {
                        // The missing name is filled from the cached quote snapshot when one
                        // exists.
                        RspQryHQSnapshot lastquotedata = PublicDataService.GetInstance().GetLastHQ(v.EntrustCode, v.ExchangeType);
                        if (lastquotedata != null)
                        {
                            v.CodeName = lastquotedata.CodeName;
                        }
                    }

                    // Existing entries are updated in place, so the object the grid is bound to
                    // stays the same and only its fields change.
                    if (DicHold.TryGetValue(RspQryHoldEx.GetHoldKey(v), out OptionPositionInfo existholdinfo))
                    {
                        existholdinfo.UpdateByHold(v);
                        // Re-adds an entry that is still in DicHold but has left the bound list.
                        if (!Holds.Contains(existholdinfo))
                        {
                            Holds.Add(existholdinfo);
                        }
                    }
                    else
                    {
                        // New entries get their underlying code and remaining days from PatchInfo
                        // before they are published, then a quote subscription so that
                        // HQSnapshotRecv can price them.
                        existholdinfo = new OptionPositionInfo(v);
                        //补充字段
                        PatchInfo(existholdinfo);
                        // The dictionary key comes from the new object's PositionKey, while the
                        // lookup above used RspQryHoldEx.GetHoldKey; the two need to produce the
                        // same key for later updates to find this entry.
                        DicHold.TryAdd(existholdinfo.PositionKey, existholdinfo);
                        Holds.Add(existholdinfo);
                        //订阅行情
                        ClientService.GetInstance().ReqSubHq(QuoteSubscriber, existholdinfo.EntrustCode, existholdinfo.ExchangeType);
                    }
                }

                //统计汇总
                SumHoldInfo();
            }
        }
        /// <summary>
        /// Optionally confirms the orders with the user, then sends each one as a limit order
        /// through ClientService.Entrust in list order.
        /// </summary>
        void EntrustAction(List<ReqEntrustField> reqs, UserBase user, bool isNeedBackHand = false)
        {
            // A null user is only logged; execution continues to the prompt and the sends.
            if (user == null)
            {
                Log.NLogger.LogBusiError(ResourceUtility.LoadString("strNotFindAccount"));
            }
            // With FastClosePrompt on, one formatted line per order is shown in a modal dialog;
            // with it off, the orders go straight out.
            if (ConfigManager.GetInstance().BizConfig.FastClosePrompt)
            {
                StringBuilder msg = new StringBuilder();
                string msgtail = "";
                foreach (ReqEntrustField req in reqs)
                {
                    {
                        // Tagging happens here, inside the prompt branch; orders built without a
                        // RequestID keep that state when the prompt is off.
                        req.RequestID = ReqFlag;
                        RspQryHQSnapshot snapshot = PublicDataService.GetInstance().GetLastHQ(req.EntrustCode, req.ExchangeType);
                        string strkp = EntrustConverter.GetKp(req.EntrustKp);
                        string strbs = EntrustConverter.GetBs(req.EntrustBs);
                        string strhedge = EntrustConverter.GetHedge(req.Hedge);

                        msg.Append(string.Format(ResourceUtility.LoadString("strQuickBackHandFmt")
                            , req.EntrustCode, strbs, strkp, req.EntrustAmount, req.EntrustPrice, strhedge));
                        msg.Append("        \r\n\r\n");
                    }
                }
                // The reversal warning goes into the dialog's tail text, separate from the order
                // lines.
                if (isNeedBackHand)
                {
                    msgtail += ResourceUtility.LoadString("strQuickBackHandWaring");
                    msgtail += "      \r\n";
                }

                // The dialog title comes from an application resource, so that resource key must
                // exist.
                MTOrderConfirmDialog d = new MTOrderConfirmDialog(Application.Current.FindResource("strOrderConfirmation").ToString(), msg.ToString(), msgtail);

                msg.Clear(); msg = null;

                // Cancelling the dialog sends none of the orders.
                if (!d.ShowModal())
                {
                    return;
                }
                else
                {
                    // Confirming with the ask-again option cleared switches FastClosePrompt off in
                    // the shared BizConfig, so later closes from any caller skip the dialog.
                    if (!d.promptAgain)
                    {
                        ConfigManager.GetInstance().BizConfig.FastClosePrompt = false;
                    }
                }
            }


            // Every order is forced to a limit price type just before sending, whatever type it
            // was built with.
            foreach (ReqEntrustField req in reqs)
            {
                // Orders priced at 0 because no snapshot was found are still sent as limit orders
                // at that price.
                req.Pt = Prironor.DataModel.Common.PriceType.Limit;

                NLogger.LogBusiBasic(
                    $"{ResourceUtility.LoadString("strOrder")},{ResourceUtility.LoadString("strContract")} {req.EntrustCode} {ResourceUtility.LoadString("strPrice")} {req.EntrustPrice} {ResourceUtility.LoadString("strNumber")} {req.EntrustAmount} {ResourceUtility.LoadString("strBuyingAndSelling")} {EntrustConverter.GetBs(req.EntrustBs)} {ResourceUtility.LoadString("strOpenClose")} {EntrustConverter.GetKp(req.EntrustKp)} {ResourceUtility.LoadString("strSpeculativeHedging")}: {EntrustConverter.GetHedge(req.Hedge)}");

                // Each order is sent with the user resolved in GetCloseReqs and the Normal
                // reference source; responses return through RspEntrustRecv.
                ClientService.GetInstance().Entrust(req, user, OrderRefSource.Normal);
            }
        }
        /// <summary>
        /// Reacts only when the changed object is a BizConfig; other config notifications are
        /// ignored.
        /// </summary>
        void ClientConfigChangeNofity(object obj)
        {
            if (obj is BizConfig config)
            {
                FastCloseVisibility = config.SupportFastClose ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        //用于记录交易结果，部分错误不需要弹窗。
        public void RspEntrustRecv(RspEntrust rsp)
        {
            // Responses to orders not tagged with ReqFlag are ignored, so only this grid's orders
            // are logged here.
            if (rsp == null || rsp.RequestID != ReqFlag)
            {
                return;
            }
            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo("[平仓成功]合约 " + rsp.EntrustCode + "委托号 " + rsp.EntrustNo);
            }
            else
            {
                NLogger.LogBusiError("[平仓失败]合约 " + rsp.EntrustCode + "错误信息 " + rsp.ErrorInfo);
            }
        }
        #region 数据处理
        /// <summary>
        /// Set together with currentUserInfo in UserChanged; a blank value means holds are filtered
        /// by user key instead of by trader.
        /// </summary>
        string currentTraderID { get; set; }
        /// <summary>
        /// Compared by reference in UserChanged; the account id "all" stands for every account of
        /// the trader.
        /// </summary>
        UserBase currentUserInfo { get; set; }
        //当前客户切换
        internal void UserChanged(UserBase userInfo)
        {
            // Passing the same object again does nothing, even if its fields have changed since
            // the last call.
            if (currentUserInfo == userInfo)
            {
                return;
            }
            // A null user or blank account clears the grid and forgets the current user, so
            // RspQryHoldRecv then drops every update.
            if (userInfo == null || string.IsNullOrWhiteSpace(userInfo?.AccountID))
            {
                currentUserInfo = null;
                Holds.Clear();
                return;
            }
            if (string.IsNullOrWhiteSpace(userInfo.TraderID) && currentUserInfo == userInfo)
            {
                return;
            }
            if (!string.IsNullOrWhiteSpace(userInfo.TraderID) && currentUserInfo == userInfo && userInfo.TraderID == currentTraderID)
            {
                return;
            }
            // The trader id is stored before the user and both before GetHold, which reads them.
            currentTraderID = userInfo.TraderID;
            currentUserInfo = userInfo;
            // Runs on the caller's thread and modifies the bound collection directly.
            GetHold();
        }
        /// <summary>
        /// Applies one pushed position update. It filters by the current user and trader, then
        /// merges on the dispatcher under LockObj.
        /// </summary>
        public void RspQryHoldRecv(RspQryHold value)
        {
            if (value == null)
            {
                return;
            }
            if (string.IsNullOrWhiteSpace(value.EntrustCode))
            {
                return;
            }
            // Updates are dropped when no user is selected. With no trader id, a specific account
            // must match by user key, while the account "all" accepts any update.
            if (currentUserInfo == null
                || string.IsNullOrWhiteSpace(currentTraderID) && currentUserInfo.AccountID != "all" && currentUserInfo.GetUserKey() != value.GetUserKey())
            {
                return;
            }
            // With a trader id, the update's TraderId must match, and unless the account is "all"
            // its FundAccount must match as well.
            if (!string.IsNullOrWhiteSpace(currentTraderID))
            {
                if (value.TraderId != currentTraderID)
                {
                    return;
                }
                if (currentUserInfo?.AccountID != "all")
                {
                    if (currentUserInfo?.AccountID != value.FundAccount)
                    {
                        return;
                    }
                }
            }

            // The merge is queued asynchronously to the UI thread because it changes Holds, which
            // the grid is bound to.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                new Action(() =>
                {
                    lock (LockObj)
                    {
                        {
                            // The lookup uses the same hold key as GetHold, so bulk loads and
                            // pushes update the same object.
                            if (DicHold.TryGetValue(value.GetHoldKey(), out OptionPositionInfo existholdinfo))
                            {
                                // A zero-volume update removes the position, refreshes the totals
                                // and cancels its quote subscription.
                                if (value.HoldAmount == 0)
                                {
                                    Holds.Remove(existholdinfo);
                                    DicHold.TryRemove(value.GetHoldKey(), out existholdinfo);
                                    SumHoldInfo();

                                    //取消行情
                                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, existholdinfo.EntrustCode, existholdinfo.ExchangeType);
                                    return;
                                }

                                // Other changes are applied in place to the bound object, and the
                                // totals are recomputed.
                                existholdinfo.UpdateByHold(value);
                                SumHoldInfo();
                            }
                            else
                            {
                                // Unlike GetHold, a new key is added here whatever its volume.
                                existholdinfo = new OptionPositionInfo(value);
                                //补充字段
                                PatchInfo(existholdinfo);
                                DicHold.TryAdd(existholdinfo.PositionKey, existholdinfo);
                                SumHoldInfo();
                                //订阅行情
                                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, existholdinfo.EntrustCode, existholdinfo.ExchangeType);
                                Holds.Add(existholdinfo);
                            }
                        }
                    }
                }));
        }
        /// <summary>
        /// Handles every quote pushed to QuoteSubscriber. Underlying quotes may trigger
        /// in-the-money warnings for tips in SoptRealTip; option quotes reprice the matching
        /// positions and their totals.
        /// </summary>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            // A last price below 1e-06 counts as no price, so neither the warnings nor the
            // revaluation run and zero prices never wipe out market values.
            if (value == null || value.LastPx < 1e-06)
            {
                return;
            }
            // Each match is warned about at most once. The matched item is taken out of the bag
            // and the underlying subscription is cancelled for it. The
            // "10"/"20" check mirrors the one used when subscribing.
            foreach (var item in SoptRealTip.Where(p => p.UnderlyingCode == value.Code))
            {
                //看涨期权标的价格大于行权价格
                if (item.OptionsType == 'C')
                {
                    // A call is warned about only when the underlying is strictly above its
                    // strike; equal prices produce no warning.
                    if (value.LastPx > item.ExePrice)
                    {
                        NLogger.LogBusiWarn($"合约{item.Code},实值期权提醒，行权到期日{item.ExeEndDate}");
                    }
                }
                //看跌期权标的价格小于行权价格
                else if (item.OptionsType == 'P')
                {
                    // A put is warned about only when the underlying is strictly below its strike.
                    if (value.LastPx < item.ExePrice)
                    {
                        NLogger.LogBusiWarn($"合约{item.Code},实值期权提醒，行权到期日{item.ExeEndDate}");
                    }
                }

                RspQryHQSnapshot rsp = item;
                // The tip is removed whether or not a warning was logged, so each exercise-window
                // snapshot is checked against one underlying quote only.
                if (TryRemoveTip(SoptRealTip, rsp))
                {
                    if (!string.IsNullOrWhiteSpace(rsp.UnderlyingCode))
                    {
                        // The cancel passes the first character of the tip's ExchangeType as the
                        // exchange.
                        if (rsp.ExchangeType == "10" || rsp.ExchangeType == "20")
                        {
                            ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, rsp.UnderlyingCode, rsp.ExchangeType.First().ToString());
                        }
                    }
                }
            }

            // The revaluation is queued to the UI thread because the position objects feed bound
            // rows and totals.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                 new Action(() =>
                 {
                     lock (LockObj)
                     {
                         {
                             // Matched by exchange and code. Every matching position is
                             // updated, so when long and short positions in one contract both
                             // exist, both of them are refreshed.
                             var holds = DicHold.Values.ToList().Where(x => x.ExchangeType == value.ExchangeType && x.EntrustCode == value.Code).ToList();
                             // Market value is last price × HoldAmount × ContractUnit, rounded to
                             // the quote's Digits or to 4 places when Digits is 0. For example,
                             // 0.1234 × 10 × 10000 = 12340.
                             foreach (OptionPositionInfo holdinfo in holds)
                             {
                                 // 刷新最新价
                                 holdinfo.LastPrice = value.LastPx;
                                 // 计算 开仓盈亏
                                 double MktValue = Math.Round(value.LastPx * holdinfo.HoldAmount * value.ContractUnit
                                     , value.Digits == 0 ? 4 : value.Digits);
                                 // A long position shows a positive market value and a short
                                 // position a negative one.
                                 if (holdinfo.EntrustBs == (char)EntrustBs.Bid)
                                 {
                                     holdinfo.MarketValue = MktValue;
                                 }
                                 else
                                 {
                                     // The P&L that follows uses the unsigned MktValue; the sign
                                     // flip there makes a short position gain when the price
                                     // falls. For example, cost 0.15 and last 0.1234 on 10 ×
                                     // 10000: (12340 − 15000) × −1 = 2660.
                                     holdinfo.MarketValue = -MktValue;
                                 }
                                 // Floating P&L = market value − cost × quantity × unit, negated for a short position.
                                 // For example, 12340 − 0.1 × 10 × 10000 = 2340.
                                 holdinfo.HoldIncomeFloat = Math.Round((holdinfo.EntrustBs == (char)EntrustBs.Bid ? 1 : -1) * (MktValue - holdinfo.CostPrice * holdinfo.HoldAmount * value.ContractUnit)
                                     , value.Digits == 0 ? 4 : value.Digits);
                                 //希腊值
                                 holdinfo.Delta = value.Delta * holdinfo.HoldAmount;
                                 // The Greeks are scaled by HoldAmount only, not by ContractUnit;
                                 // for example, a delta of 0.5 on 10 lots gives 5.
                                 holdinfo.Gamma = value.Gamma * holdinfo.HoldAmount;
                                 holdinfo.Theta = value.Theta * holdinfo.HoldAmount;
                                 holdinfo.Rho = value.Rho * holdinfo.HoldAmount;
                                 holdinfo.Vega = value.Vega * holdinfo.HoldAmount;

                                 //空头
                                 if (holdinfo.EntrustBs == (char)EntrustBs.Offer)
                                 {
                                     // A short position flips every Greek, so the same 0.5 delta
                                     // on a 10-lot short position gives −5.
                                     holdinfo.Delta = -holdinfo.Delta;
                                     holdinfo.Gamma = -holdinfo.Gamma;
                                     holdinfo.Theta = -holdinfo.Theta;
                                     holdinfo.Rho = -holdinfo.Rho;
                                     holdinfo.Vega = -holdinfo.Vega;

                                 }
                             }
                             // 统计
                             if (holds.Count > 0)
                                 SumHoldInfo();
                         }

                     }
                 }));
        }
        /// <summary>
        /// Removes the first entry that is the same object as target. ConcurrentBag has no removal
        /// by item, so the bag is drained with TryTake and every other entry is put back. Returns
        /// whether the target was found.
        /// </summary>
        internal static bool TryRemoveTip(ConcurrentBag<RspQryHQSnapshot> tips, RspQryHQSnapshot target)
        {
            // Only callers that lock on the same bag are kept out; while the drain runs, the bag
            // is briefly empty or partly refilled.
            lock (tips)
            {
                List<RspQryHQSnapshot> kept = new List<RspQryHQSnapshot>();
                bool removed = false;
                // Drains the bag completely; the entries go back in the order of the kept list,
                // which is fine because a bag has no order.
                while (tips.TryTake(out RspQryHQSnapshot tip))
                {
                    // Matching is by reference, so separate snapshots with equal data stay; the
                    // removed flag ensures only one instance of the target object is taken out.
                    if (!removed && ReferenceEquals(tip, target))
                    {
                        removed = true;
                        continue;
                    }
                    kept.Add(tip);
                }
                // Puts back everything except the removed item.
                foreach (RspQryHQSnapshot tip in kept)
                {
                    tips.Add(tip);
                }
                return removed;
            }
        }
        /// <summary>
        /// Runs after code data is initialised. It fills in missing contract names, logs exercise
        /// and expiry warnings for option positions, queues long positions in their exercise window
        /// into SoptRealTip, and subscribes to their underlying quotes.
        /// </summary>
        public void CodeInfoInfoInitRecv(CodeInfoInit value)
        {
            // Queued to the UI thread and run under LockObj because it writes to bound position
            // objects.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
           new Action(() =>
           {
               lock (LockObj)
               {
                   {
                       //添加期权行权，标的证券订阅，仅实值期权的标的证券订阅
                       foreach (var item in Holds.ToList())
                       {
                           // Positions with no cached snapshot still get a name check, but the
                           // date warnings below are skipped for them.
                           RspQryHQSnapshot rspsnap = PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, item.ExchangeType);
                           if (string.IsNullOrWhiteSpace(item.CodeName))
                           {
                               item.CodeName = rspsnap?.CodeName;
                           }
                           // Only positions whose code type is Option get the date checks.
                           if (PublicDataService.GetInstance().GetCodeType(item.EntrustCode, item.ExchangeType) == BusiType.Option)
                           {
                               string info = "持仓合约" + item.EntrustCode;
                               if (rspsnap != null)
                               {
                                   // TradeDate is an integer in yyyyMMdd form; parsing it to a
                                   // DateTime lets seven calendar days be added correctly across
                                   // month ends.
                                   DateTime date = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                                   // Seven days are added and turned back into a yyyyMMdd integer,
                                   // so it can be compared directly with the snapshot's integer
                                   // dates.
                                   int sevenday = int.Parse(date.AddDays(7).ToString("yyyyMMdd"));

                                   // Near-exercise warning: the exercise start is after today and
                                   // strictly before day +7. A start at day +5 warns; a start at
                                   // exactly day +7 does not.
                                   if (PBoxContext.TradeDate < rspsnap.ExeBeginDate
                                       && sevenday > rspsnap.ExeBeginDate)
                                   {
                                       info += ",临近行权日：" + rspsnap.ExeBeginDate;
                                       NLogger.LogSysWarn(info);
                                   }
                                   else if (PBoxContext.TradeDate >= rspsnap.ExeBeginDate
                                       && PBoxContext.TradeDate <= rspsnap.ExeEndDate)
                                   {
                                       // Within the exercise window, inclusive at both ends, the
                                       // exercise end date is logged.
                                       info += ",行权截至日：" + rspsnap.ExeEndDate;
                                       // Only long (Bid) positions with a known underlying are
                                       // queued for the in-the-money check in HQSnapshotRecv.
                                       if (!string.IsNullOrWhiteSpace(rspsnap.UnderlyingCode)
                                           && item.EntrustBs == (char)EntrustBs.Bid)
                                       {
                                           // The whole option snapshot is stored; HQSnapshotRecv
                                           // later reads its UnderlyingCode, OptionsType,
                                           // ExePrice, ExeEndDate and ExchangeType.
                                           SoptRealTip.Add(rspsnap);
                                       }
                                       NLogger.LogSysWarn(info);
                                   }
                                   else if (PBoxContext.TradeDate < rspsnap.ExeDate && rspsnap.ExeDate <= sevenday)
                                   {
                                       info += ",到期日：" + rspsnap.ExeDate;
                                       NLogger.LogSysWarn(info);
                                   }
                               }
                           }
                       }
                       // Every queued tip with an underlying on exchange "10" or "20" gets an
                       // underlying subscription, passing an empty exchange string.
                       foreach (var item in SoptRealTip.ToList())
                       {
                           if (!string.IsNullOrWhiteSpace(item.UnderlyingCode))
                           {
                               // This exchange test is the same as the one in HQSnapshotRecv that
                               // decides whether the subscription is cancelled.
                               if (item.ExchangeType == "10" || item.ExchangeType == "20")
                               {
                                   //这个证券订阅没有通知解除的操作，所以需要在收到推送的评估，手动解除底层合约订阅
                                   ClientService.GetInstance().ReqSubHq(QuoteSubscriber, item.UnderlyingCode, "");
                               }
                           }
                       }
                   }
               }
           }));
        }
        /// <summary>
        /// Recomputes all totals from DicHold, counting only the entries the grid's current filter
        /// lets through. Rows hidden by the filter therefore add nothing to the sums.
        /// </summary>
        public void SumHoldInfo()
        {
            // The values are copied first so that the sums run over a fixed list even if DicHold
            // changes during the loop.
            List<OptionPositionInfo> ls = DicHold.Values.ToList();
            //统计
            int totalholdamount = ls.Sum(x => viewsource.Contains(x) ? x.HoldAmount : 0);
            // Each sum asks viewsource.Contains again for every entry, so each total costs one
            // filter pass per position.
            int totalEnableAmount = ls.Sum(x => viewsource.Contains(x) ? x.EnableAmount : 0);
            double totalmartketvalue = ls.Sum(x => viewsource.Contains(x) ? x.MarketValue : 0);
            double totalholdincome = ls.Sum(x => viewsource.Contains(x) ? x.HoldIncomeFloat : 0);
            double totalholdmargin = ls.Sum(x => viewsource.Contains(x) ? x.HoldMargin : 0);

            TotalHoldAmount = totalholdamount;
            TotalEnableAmount = totalEnableAmount;
            TotalMarketValue = totalmartketvalue;
            TotalHoldIncomeFloat = totalholdincome;
            TotalHoldMargin = totalholdmargin;

            //希腊值
            TotalDelta = ls.Sum(x => viewsource.Contains(x) ? x.Delta : 0);
            // The position Greeks already carry the short-side sign from HQSnapshotRecv, so these
            // sums give the net exposure of the visible rows.
            TotalGamma = ls.Sum(x => viewsource.Contains(x) ? x.Gamma : 0);
            TotalTheta = ls.Sum(x => viewsource.Contains(x) ? x.Theta : 0);
            TotalRho = ls.Sum(x => viewsource.Contains(x) ? x.Rho : 0);
            TotalVega = ls.Sum(x => viewsource.Contains(x) ? x.Vega : 0);

        }
        /// <summary>
        /// Fills UnderlyingCode and RemainingDays for a new position. It prefers the option month
        /// table and falls back to counting days from the quote's exercise end date; nothing is set
        /// when no snapshot is cached.
        /// </summary>
        void PatchInfo(OptionPositionInfo opthold)
        {
            if (opthold == null)
            {
                return;
            }
            RspQryHQSnapshot jsdata = PublicDataService.GetInstance().GetLastHQ(opthold.EntrustCode, opthold.ExchangeType);
            if (jsdata == null)
            {
                return;
            }
            // A month row must match the exchange after conversion with ExchangeIdToServer, the
            // exercise end date and the underlying code.
            OptionMonth monthinfo = PublicDataService.GetInstance().Month.FirstOrDefault(x => x.ExchangeType==jsdata.ExchangeType.ExchangeIdToServer() && x.ExeEndDate == jsdata.ExeEndDate &&
                  x.SubjectCode == jsdata.UnderlyingCode);
            if (monthinfo != null)
            {
                //获取月表合约代码
                opthold.UnderlyingCode = monthinfo.SubjectCode;
                //获取月表剩余天数
                opthold.RemainingDays = monthinfo.RemainingDays;
            }
            else
            {
                //当月表中没有对应信息的处理情况
                try
                {
                    // Both dates are yyyyMMdd integers parsed as dates; a value that does not
                    // parse throws and is caught below.
                    DateTime bdate = DateTime.ParseExact(PBoxContext.TradeDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    DateTime edate = DateTime.ParseExact(jsdata.ExeEndDate.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);
                    // The remaining days are whole calendar days from the trade date to the
                    // exercise end date; for example, an end date 30 days after the trade date
                    // gives 30, and one in the past gives a negative count.
                    int dtiffvalue = (edate - bdate).Days;
                    opthold.UnderlyingCode = jsdata.UnderlyingCode;
                    opthold.RemainingDays = dtiffvalue;
                }
                catch (Exception ex)
                {
                    // On a parse failure the error is logged and both fields keep their earlier
                    // values.
                    NLogger.LogSysError(ex, nameof(PatchInfo));
                }
            }
        }
        #endregion
        #region 过滤
        /// <summary>
        ///  过滤持仓
        /// </summary>
        internal void FilterHolds()
        {
            // The text is upper-cased once and captured in the lambda; a null filter becomes
            // empty, which shows every row.
            string filterString = FilterString?.ToUpper() ?? "";
            // Assigning Filter makes the view re-evaluate all rows, after which SumHoldInfo sees
            // the new visible set.
            viewsource.Filter = (obj) =>
            {
                OptionPositionInfo userinfo = obj as OptionPositionInfo;
                if (string.IsNullOrWhiteSpace(filterString))
                {
                    return true;
                }
                // The row's own FilterString is matched case-sensitively against the upper-cased
                // text, and objects that are not positions stay visible.
                return userinfo?.FilterString.Contains(filterString) ?? true;
            };
            // Totals depend on which rows are visible, so they are recomputed after every filter
            // change.
            SumHoldInfo();
        }
        #endregion
        #region 右键菜单
        /// <summary>
        /// Context-menu refresh that only sends a hold query to ClientService; this handler does
        /// not process the results.
        /// </summary>
        public ICommand RefreshHoldCommand
        {
            get
            {
                return new RelayCommand<object>((obj) =>
                {
                    // A new query object is built on each execution, with the mode and row limit
                    // set below.
                    ReqQryField reqQryField = new ReqQryField();
                    reqQryField.QueryMode = '1';//强制刷新
                    reqQryField.RequestNum = 500;
                    // The call runs on the command's thread and returns without waiting for any
                    // hold data.
                    ClientService.GetInstance().QryHold(reqQryField);
                });
            }
        }
        #endregion



    }
}
