/*
 * Keeps a live list of securities positions for the selected account and trader, and sends sell
 * orders that close them. UserChanged records the user and calls GetHold to load a snapshot.
 * RspQryHoldRecv then applies per-position pushes, and HQSnapshotRecv reprices positions from
 * quote snapshots. Positions live in two places: DicHold is the lookup used for totals and quote
 * matching, and Holds is the collection bound to the UI. When a position is added to DicHold, a
 * quote subscription is requested for its code and exchange. Where the code removes a position or
 * clears the view, that subscription is cancelled. Changes that must reach the UI are marshalled
 * through the WPF Dispatcher, and SumHoldInfo recomputes the four totals after each change.
 */
namespace Prironor.Plugin.Trade.ViewModel
{
    using HSUCF.WPF.Core;
    using Prironor.Common.Config;
    using Prironor.Common.Converters;
    using Prironor.Common.Utilities;
    using Prironor.CustomControls;
    using Prironor.CustomControls.Dialog;
    using Prironor.DataModel.Combine;
    using Prironor.DataModel.Common;
    using Prironor.DataModel.Hq;
    using Prironor.DataModel.Hq.Rsponse;
    using Prironor.DataModel.Request;
    using Prironor.DataModel.Rsponse;
    using Prironor.Log;
    using Prironor.Plugin.Trade.Model;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Threading;
    using Prironor.Business.Core.Services;

    /// <summary>
    /// View model behind the holdings grid. It receives hold, quote, entrust and code-info events,
    /// and publishes or sends close orders built from the selected or clicked row.
    /// </summary>
    public class SecuQryHoldVM : ViewModelBase, DataModel.Hq.IQuoteSubscriber
    {
        /// <summary>
        /// Changed under LockObj in GetHold and UserChanged, and through queued Dispatcher actions
        /// in RspQryHoldRecv, so it can briefly lag behind DicHold.
        /// </summary>
        public ObservableCollection<SecuPositionInfo> Holds { get; set; }
        /// <summary>
        /// Keyed by PositionKey, which is the same key that RspQryHoldRecv and GetHold look up
        /// through RspQryHoldEx.GetSecuHoldKey. Readers take a Values.ToList snapshot so they can
        /// run off the UI thread.
        /// </summary>
        ConcurrentDictionary<string, SecuPositionInfo> DicHold { get; set; }
        public SecuPositionInfo SelectedHoldInfo { get { return GetValue(() => SelectedHoldInfo); } set { SetValue(() => SelectedHoldInfo, value); } }

        /// <summary>
        /// 快捷平仓显示状态
        /// </summary>
        private Visibility _FastCloseVisibility;
        /// <summary>
        /// Set from BizConfig.SupportFastClose in ClientConfigChangeNofity. The setter raises the
        /// change notification on every assignment, even when the value is unchanged.
        /// </summary>
        public Visibility FastCloseVisibility
        {
            get { return _FastCloseVisibility; }
            set
            {
                this._FastCloseVisibility = value;
                base.OnPropertyChanged("FastCloseVisibility");
            }
        }
        /// <summary>
        /// 行情接收器
        /// </summary>
        public QuoteSubscriber QuoteSubscriber { get; set; }

        /// <summary>
        /// Stamped as RequestID on every close order built here, so that RspEntrustRecv can ignore
        /// entrust responses that belong to other requests.
        /// </summary>
        private int ReqFlag = -11002;

        /// <summary>
        /// Guards the multi-step edits of Holds and DicHold in GetHold, UserChanged and
        /// CloseCommand. GetDataLock hands the same object to outside callers.
        /// </summary>
        private object LockObj = new object();

        private ConcurrentBag<RspQryHQSnapshot> SoptRealTip = new ConcurrentBag<RspQryHQSnapshot>();

        /// <summary>
        /// The ClientService handlers stay attached for the object's lifetime. The config-change
        /// handler is attached only between Load and UnLoad.
        /// </summary>
        public SecuQryHoldVM()
        {
            Holds = new ObservableCollection<SecuPositionInfo>();
            DicHold = new ConcurrentDictionary<string, SecuPositionInfo>();
            this.QuoteSubscriber = new QuoteSubscriber() {Subscriber = "SecuQryHoldVM"};
            QuoteSubscriber.QuotePushReceived += this.HQSnapshotRecv;

            ClientService.GetInstance().RspEntrustNotice += this.RspEntrustRecv;

            ClientService.GetInstance().CodeInfoInitNotify += CodeInfoInfoInitRecv;

            ClientService.GetInstance().RspQryHoldNotify += this.RspQryHoldRecv;
        }

        /// <summary>
        /// Detaches the same handlers the constructor attached, and removes this instance from the
        /// event aggregator.
        /// </summary>
        ~SecuQryHoldVM()
        {
            QuoteSubscriber.QuotePushReceived -= this.HQSnapshotRecv;

            ClientService.GetInstance().RspEntrustNotice -= this.RspEntrustRecv;

            ClientService.GetInstance().RspQryHoldNotify -= this.RspQryHoldRecv;

            ClientService.GetInstance().CodeInfoInitNotify -= CodeInfoInfoInitRecv;

            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// Lets callers lock on the same object that this class uses around its collection edits.
        /// </summary>
        public object GetDataLock()
        {
            return LockObj;
        }

        /// <summary>
        /// Each read of the property builds a new RelayCommand around the same method.
        /// </summary>
        public ICommand LoadCommand
        {
            get { return new RelayCommand(this.Load); }
        }
        public ICommand UnLoadCommand
        {
            get { return new RelayCommand(this.UnLoad); }
        }

        /// <summary>
        /// Closes the position in a clicked grid row. The command parameter must be an
        /// ExCommandParameter whose routed event args resolve to a DataGridRow. The command does
        /// nothing unless BizConfig.IsClickHoldClose is set. The order covers the whole
        /// EnableAmount at the row's LastPrice.
        /// </summary>
        public ICommand CloseCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    ExCommandParameter exObj = obj as ExCommandParameter;
                    if (null == exObj)
                    {
                        return;
                    }
                    RoutedEventArgs eventArgs = (RoutedEventArgs)exObj.EventArgs;
                    DataGridRow dataGridRow = null;
                    if (eventArgs != null)
                    {
                        dataGridRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(eventArgs);
                    }

                    if (dataGridRow == null)
                    {
                        return;
                    }

                    // Checked after the row has been resolved, so clicks are silently ignored
                    // while the setting is off.
                    if (!ConfigManager.GetInstance().BizConfig.IsClickHoldClose)
                    {
                        return;
                    }

                    lock (LockObj)
                    {
                        var dataContext = dataGridRow.DataContext as SecuPositionInfo;
                        if (dataContext == null)
                        {
                            NLogger.LogBusiInfo("账户或者持仓信息不正确", "");
                            return;
                        }

                        // Same EntrustBs value that PercentCloseCommand uses for its orders.
                        char entrustBs = '2';

                        var req = new ReqEntrustField
                        {
                            RequestID = ReqFlag,
                            FundAccount = dataContext.FundAccount,
                            EntrustCode = dataContext.EntrustCode,

                            EntrustBs = entrustBs,
                            EntrustPrice = dataContext.LastPrice,
                            ExchangeType = dataContext.ExchangeType,
                            EntrustProp = "0",
                        };

                        // EntrustKp stays '\0' only when a last quote exists and HQIsKpEnable
                        // rejects it. With no quote, or with kp enabled, it is set to '2'. The
                        // amount is EnableAmount either way.
                        var last = PublicDataService.GetInstance().GetLastHQ(dataContext.EntrustCode, dataContext.ExchangeType);
                        if (last != null && !BusinessUtility.HQIsKpEnable(last))
                        {
                            req.EntrustKp = '\0';
                            req.EntrustAmount = dataContext.EnableAmount;
                        }
                        else
                        {
                            req.EntrustAmount = dataContext.EnableAmount;
                            req.EntrustKp = '2';
                        }

                        // The order is not sent from here. An OpenPlugined message is published
                        // first, then the request, so that a subscriber to the event aggregator
                        // receives both in that order.
                        OpenPlugined model = new OpenPlugined(20010);
                        UcfContext.EventAggregator.Publish(model);
                        UcfContext.EventAggregator.Publish(req);
                    }
                });
            }
        }

        /// <summary>
        /// Closes part or all of the selected position. A parameter of "1", "2" or "3" takes 30%,
        /// 50% or 70% of EnableAmount through GetEntrustAmount. Any other value keeps the full
        /// EnableAmount. The order itself goes through EntrustAction.
        /// </summary>
        public ICommand PercentCloseCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    if (SelectedHoldInfo == null)
                    {
                        NLogger.LogBusiWarn(ResourceUtility.LoadString("strSelectRecordTip"));
                        return;
                    }

                    string percentageBytes = obj.ToString();
                    var realEnableAmount = SelectedHoldInfo.EnableAmount;
                    if (percentageBytes == "1")
                    {
                        realEnableAmount = GetEntrustAmount(0.3, SelectedHoldInfo.EnableAmount);
                    }
                    else if (percentageBytes == "2")
                    {
                        realEnableAmount = GetEntrustAmount(0.5, SelectedHoldInfo.EnableAmount);
                    }
                    else if (percentageBytes == "3")
                    {
                        realEnableAmount = GetEntrustAmount(0.7, SelectedHoldInfo.EnableAmount);
                    }

                    // The command stops only when nothing at all is available. A fraction that
                    // rounded down to zero while shares remain is raised to 1 below.
                    if (realEnableAmount == 0 && SelectedHoldInfo.EnableAmount == 0)
                    {
                        NLogger.LogBusiWarn(ResourceUtility.LoadString("strNotEnoughPositions"));
                        return;
                    }

                    // For example, EnableAmount 150 at 30% gives 45, which rounds to 0 and is then
                    // set to 1.
                    if (realEnableAmount == 0)
                    {
                        realEnableAmount = 1;
                    }

                    var user = currentUserInfo;

                    var last = PublicDataService.GetInstance().GetLastHQ(SelectedHoldInfo.EntrustCode, SelectedHoldInfo.ExchangeType);
                    // For ProductType '6' the amount is first raised to at least 100 and then
                    // capped at EnableAmount. With EnableAmount 60, for instance, the result is
                    // 60.
                    if (last != null && last.ProductType == '6')
                    {
                        if (realEnableAmount < 100)
                        {
                            realEnableAmount = 100;
                        }

                        if (realEnableAmount > SelectedHoldInfo.EnableAmount)
                        {
                            realEnableAmount = SelectedHoldInfo.EnableAmount;
                        }
                    }

                    // The price is the latest quote's BuyPx when a quote exists, otherwise the
                    // row's LastPrice. EntrustKp is left at its default here.
                    var reqEntrustList = new List<ReqEntrustField>();
                    reqEntrustList.Add(new ReqEntrustField
                    {
                        RequestID = ReqFlag,
                        EntrustAmount = realEnableAmount,
                        ExchangeType = SelectedHoldInfo.ExchangeType,
                        EntrustCode = SelectedHoldInfo.EntrustCode,
                        EntrustPrice = last != null ? last.BuyPx : SelectedHoldInfo.LastPrice,
                        EntrustBs = '2',
                        EntrustProp = "0",
                    });

                    EntrustAction(reqEntrustList, user);
                });
            }
        }

        /// <summary>
        /// Truncates enableAmount*pc to an int and rounds it to a multiple of 100. Remainders above
        /// 50 round up; remainders of 50 or less round down. For example, 850*0.3 gives 255,
        /// remainder 55, result 300. 1000*0.5 gives 500, remainder 0, result 500. 150*0.3 gives 45,
        /// result 0.
        /// </summary>
        private int GetEntrustAmount(double pc, int enableAmount)
        {
            int realAmount = (int)(enableAmount * pc);
            int remainder = realAmount % 100;
            return realAmount + (remainder > 50 ? 100 - remainder : (-remainder));
        }

        /// <summary>
        /// Only sends a hold query with QueryMode '1' and RequestNum 500. Holds is not touched
        /// here.
        /// </summary>
        public ICommand RefreshHoldCommand
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    ReqQryField req = new ReqQryField();
                    req.QueryMode = '1';
                    req.RequestNum = 500;
                    ClientService.GetInstance().QryHold(req);
                });
            }
        }

        /// <summary>
        /// Load and UnLoad tie the config-change handler to the view's lifetime. UnLoad also drops
        /// this instance's event-aggregator subscriptions.
        /// </summary>
        private void Load()
        {
            ConfigManager.GetInstance().ConfigChangeNofity += ClientConfigChangeNofity;
        }

        private void UnLoad()
        {
            ConfigManager.GetInstance().ConfigChangeNofity -= ClientConfigChangeNofity;
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// Rebuilds the list for currentUserInfo. When there is no account, only Holds is cleared;
        /// DicHold keeps its entries. The account id "all" fetches every hold for the current
        /// trader instead of one user's holds.
        /// </summary>
        private void GetHold()
        {
            if (currentUserInfo == null || string.IsNullOrEmpty(currentUserInfo.AccountID))
            {
                Holds.Clear();
                return;
            }

            List<RspQryHold> rsps;

            if (currentUserInfo?.AccountID == "all")
            {
                rsps = ClientService.GetInstance().GetAllHolds(currentTraderID);
            }
            else
            {
                rsps = ClientService.GetInstance().GetHoldByUserBase(currentUserInfo, currentTraderID);
            }

            // Rows whose FundAccount differs from the current AccountID are dropped from both
            // collections first, and their quote subscriptions are cancelled. When AccountID is
            // "all", this drops every row whose FundAccount is not literally "all", and the list
            // is then refilled from rsps.
            lock (LockObj)
            {
                foreach (var item in Holds.Where(x => x.FundAccount != currentUserInfo.AccountID).ToList())
                {
                    Holds.Remove(item);
                    SecuPositionInfo tmpValue;
                    DicHold.TryRemove(item.PositionKey, out tmpValue);
                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, item.EntrustCode, item.ExchangeType);
                }

                foreach (var item in rsps)
                {
                    // Zero-amount holds are skipped. They are neither added nor removed here.
                    if (item.HoldAmount == 0)
                    {
                        continue;
                    }

                    // Fills a missing name from the last quote when one is cached.
                    if (string.IsNullOrWhiteSpace(item.CodeName))
                    {
                        var hq = PublicDataService.GetInstance().GetLastHQ(item.EntrustCode, item.ExchangeType);
                        if (hq != null)
                        {
                            item.CodeName = hq.CodeName;
                        }
                    }

                    SecuPositionInfo info;
                    // An existing entry is updated in place and re-added to Holds if it was
                    // missing there. A new entry goes into both collections and gets a quote
                    // subscription, so each key is subscribed once when it enters DicHold.
                    if (DicHold.TryGetValue(RspQryHoldEx.GetSecuHoldKey(item), out info))
                    {
                        info.UpdateByHold(item);
                        if (!Holds.Contains(info))
                        {
                            Holds.Add(info);
                        }
                    }
                    else
                    {
                        info = new SecuPositionInfo(item);
                        DicHold.TryAdd(info.PositionKey, info);
                        Holds.Add(info);

                        ClientService.GetInstance().ReqSubHq(QuoteSubscriber, info.EntrustCode, info.ExchangeType);
                    }
                }

                // Passes true, so the totals are assigned on the calling thread instead of being
                // queued.
                SumHoldInfo(true);
            }
        }

        /// <summary>
        /// Sends the given orders for user. When BizConfig.FastClosePrompt is on, a modal
        /// confirmation dialog first lists every order. Cancelling the dialog sends nothing.
        /// Clearing promptAgain in the dialog turns the prompt off in the config for later orders.
        /// </summary>
        private void EntrustAction(List<ReqEntrustField> reqs, UserBase user, bool isNeedBackHand = false)
        {
            if (user == null)
            {
                NLogger.LogBusiError(ResourceUtility.LoadString("strNotFindAccount"));
            }

            // 如果需要快捷平仓
            if (ConfigManager.GetInstance().BizConfig.FastClosePrompt)
            {
                StringBuilder tempStr = new StringBuilder();
                var str = "";

                foreach (ReqEntrustField reqfield in reqs)
                {
                    // Restamps the id, so that responses to these orders pass the filter in
                    // RspEntrustRecv.
                    reqfield.RequestID = ReqFlag;

                    var last = PublicDataService.GetInstance()
                        .GetLastHQ(reqfield.EntrustCode, reqfield.ExchangeType);

                    var op = EntrustConverter.GetKp(reqfield.EntrustKp);
                    var bs = EntrustConverter.GetBs(reqfield.EntrustBs);
                    var hg = EntrustConverter.GetHedge(reqfield.Hedge);

                    tempStr.Append(string.Format(ResourceUtility.LoadString("strQuickBackHandFmt"), reqfield.EntrustCode,
                        bs, op, reqfield.EntrustAmount, reqfield.EntrustPrice, hg));
                    tempStr.Append("        \r\n\r\n");
                }

                // 需要反手时，提示
                if (isNeedBackHand)
                {
                    str += ResourceUtility.LoadString("strQuickBackHandWaring");
                    str += "      \r\n";
                }

                MTOrderConfirmDialog dialog = new MTOrderConfirmDialog(
                    Application.Current.FindResource("strOrderConfirmation").ToString(), tempStr.ToString(), str);

                tempStr.Clear();
                tempStr = null;

                var ret = dialog.ShowModal();
                if (!ret)
                {
                    return; //保证原有逻辑
                }

                if (!dialog.promptAgain)
                {
                    ConfigManager.GetInstance().BizConfig.FastClosePrompt = false;
                }
            }

            foreach (ReqEntrustField reqfield in reqs)
            {
                // Every order sent from here is forced to the five-level price type, whatever
                // price type it had before, and then logged before ClientService.Entrust is
                // called.
                reqfield.Pt = DataModel.Common.PriceType.FIVE_LEVEL_PRICE;
                NLogger.LogBusiBasic(
                    String.Format("{0},{1} {2} {3} {4} {5} {6} {7} {8} {9} {10} {11}: {12}",
                        ResourceUtility.LoadString("strOrder"),
                        ResourceUtility.LoadString("strContract"),
                        reqfield.EntrustCode,
                        ResourceUtility.LoadString("strPrice"),
                        reqfield.EntrustPrice,
                        ResourceUtility.LoadString("strNumber"),
                        reqfield.EntrustAmount,
                        ResourceUtility.LoadString("strBuyingAndSelling"),
                        EntrustConverter.GetBs(reqfield.EntrustBs),
                        ResourceUtility.LoadString("strOpenClose"),
                        EntrustConverter.GetKp(reqfield.EntrustKp),
                        ResourceUtility.LoadString("strSpeculativeHedging"),
                        EntrustConverter.GetHedge(reqfield.Hedge)), "");
                ClientService.GetInstance().Entrust(reqfield, user);
            }
        }

        /// <summary>
        /// Config payloads that are not a BizConfig leave FastCloseVisibility unchanged.
        /// </summary>
        private void ClientConfigChangeNofity(object obj)
        {
            var clientConfig = obj as BizConfig;
            if (clientConfig != null)
            {
                FastCloseVisibility = clientConfig.SupportFastClose ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Logs success or failure only for responses carrying ReqFlag. All other entrust responses
        /// are ignored.
        /// </summary>
        public void RspEntrustRecv(DataModel.Rsponse.RspEntrust rsp)
        {
            if (rsp == null || rsp.RequestID != ReqFlag)
            {
                return;
            }

            if (rsp.ErrorNo == 0)
            {
                NLogger.LogBusiInfo("[平仓成功]合约 " + rsp.EntrustCode + "委托号 " + rsp.EntrustNo, "");
            }
            else
            {
                NLogger.LogBusiError("[平仓失败]合约 " + rsp.EntrustCode + "错误信息 " + rsp.ErrorInfo, "");
            }
        }

        private UserBase currentUserInfo;
        private string currentTraderID;
        /// <summary>
        /// Switches the view to another user. An identical reference returns at once. A non-empty
        /// account replaces both the user and the trader id and reloads the list through GetHold.
        /// </summary>
        internal void UserChanged(UserBase userInfo)
        {
            if (currentUserInfo == userInfo)
            {
                return;
            }

            // An empty or missing account clears the view and forgets the previous user, so
            // choosing that same user again reloads it.
            if (userInfo == null || string.IsNullOrWhiteSpace(userInfo?.AccountID))
            {
                // Quote subscriptions are cancelled for every cached position before both
                // collections are emptied. Otherwise the entries would keep receiving quote pushes
                // after they leave the view.
                lock (LockObj)
                {
                    foreach (var item in DicHold.Values.ToList())
                    {
                        ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, item.EntrustCode, item.ExchangeType);
                    }
                    DicHold.Clear();
                    Holds.Clear();
                }
                currentUserInfo = null;
                currentTraderID = null;
                SumHoldInfo(true);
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

            currentTraderID = userInfo.TraderID;
            currentUserInfo = userInfo;

            GetHold();
        }

        /// <summary>
        /// Applies one pushed hold. With no trader id, the hold's user key must match the current
        /// user unless the account is "all". With a trader id, the hold's TraderId must match, and
        /// its FundAccount must also match unless the account is "all".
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

            if (currentUserInfo == null || ((string.IsNullOrWhiteSpace(currentTraderID)) && currentUserInfo.AccountID != "all" && UserBaseEx.GetUserKey(currentUserInfo) != RspQryHoldEx.GetUserKey(value)))
            {
                return;
            }

            if (!string.IsNullOrWhiteSpace(currentTraderID) && (value.TraderId != currentTraderID || (currentUserInfo?.AccountID != "all" && currentUserInfo?.AccountID != value.FundAccount)))
            {
                return;
            }

            SecuPositionInfo opthold;
            if (DicHold.TryGetValue(RspQryHoldEx.GetSecuHoldKey(value), out opthold))
            {
                // A zero amount removes the position. The Holds removal is queued on the
                // Dispatcher, while the DicHold removal happens immediately, so the totals from
                // SumHoldInfo already exclude the position.
                if (value.HoldAmount == 0)
                {
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                        new Action(() => { Holds.Remove(opthold); }));

                    DicHold.TryRemove(RspQryHoldEx.GetSecuHoldKey(value), out opthold);
                    SumHoldInfo();

                    ClientService.GetInstance().ReqCancelSubHq(QuoteSubscriber, opthold.EntrustCode, opthold.ExchangeType);
                    return;
                }

                // The update and the totals both run on the UI thread, which is why SumHoldInfo is
                // called with true.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(() =>
                {
                    opthold.UpdateByHold(value);
                    SumHoldInfo(true);
                }));
            }
            else
            {
                // DicHold and the quote subscription are updated immediately; only the Holds.Add
                // is queued for the UI thread.
                opthold = new SecuPositionInfo(value);
                DicHold.TryAdd(opthold.PositionKey, opthold);
                SumHoldInfo();

                ClientService.GetInstance().ReqSubHq(QuoteSubscriber, opthold.EntrustCode, opthold.ExchangeType);

                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                    new Action(() => { Holds.Add(opthold); }));
            }
        }

        /// <summary>
        /// Reprices every cached position with the snapshot's code and exchange; several accounts
        /// can share one code. Snapshots with a LastPx below 1E-06 are ignored. For example, LastPx
        /// 10.5, HoldAmount 200, ContractUnit 1 and AveragePrice 10 give a MarketValue of 2100 and
        /// a HoldIncomeFloat of 100.
        /// </summary>
        public void HQSnapshotRecv(RspQryHQSnapshot value, bool isPush)
        {
            if (value == null || value.LastPx < 1E-06)
            {
                return;
            }

            var dics = DicHold.Values.ToList();
            var source = dics;
            var matched = source.Where(x => x.ExchangeType == value.ExchangeType && x.EntrustCode == value.Code).ToList();
            if (matched.Count == 0)
            {
                return;
            }
            UiUpdata(() =>
            {
                foreach (var opt in matched)
                {
                    opt.LastPrice = value.LastPx;
                    // A Digits value of 0 falls back to rounding to 4 decimal places.
                    var mv = Math.Round(value.LastPx*opt.HoldAmount*value.ContractUnit,
                        value.Digits == 0 ? 4 : value.Digits);
                    opt.MarketValue = mv;
                    opt.HoldIncomeFloat = Math.Round(opt.MarketValue - opt.AveragePrice*opt.HoldAmount*value.ContractUnit,
                        value.Digits == 0 ? 4 : value.Digits);
                }

                SumHoldInfo(true);
            });
        }

        /// <summary>
        /// Fills in names that were still blank once code info is initialised. When no quote is
        /// cached, the name becomes null.
        /// </summary>
        public void CodeInfoInfoInitRecv(DataModel.Common.CodeInfoInit value)
        {
            UiUpdata(() =>
            {
                var dics = DicHold.Values.ToList();
                foreach (var opt in dics)
                {
                    var hq = PublicDataService.GetInstance().GetLastHQ(opt.EntrustCode, opt.ExchangeType);
                    if (string.IsNullOrWhiteSpace(opt.CodeName))
                    {
                        opt.CodeName = hq?.CodeName;
                    }
                }
            });
        }

        private int _TotalHoldAmount;
        /// <summary>
        /// This property and the three totals below raise change notifications only when the value
        /// actually changes.
        /// </summary>
        public int TotalHoldAmount
        {
            get
            {
                return _TotalHoldAmount;
            }
            set
            {
                if (_TotalHoldAmount != value)
                {
                    _TotalHoldAmount = value;
                    OnPropertyChanged("TotalHoldAmount");
                }
            }
        }

        private int _TotalEnableAmount;
        public int TotalEnableAmount
        {
            get
            {
                return _TotalEnableAmount;
            }
            set
            {
                if (_TotalEnableAmount != value)
                {
                    _TotalEnableAmount = value;
                    OnPropertyChanged("TotalEnableAmount");
                }
            }
        }

        private double _TotalMarketValue;
        public double TotalMarketValue
        {
            get
            {
                return _TotalMarketValue;
            }
            set
            {
                if (_TotalMarketValue != value)
                {
                    _TotalMarketValue = value;
                    OnPropertyChanged("TotalMarketValue");
                }
            }
        }

        private double _TotalHoldIncomeFloat;
        public double TotalHoldIncomeFloat
        {
            get
            {
                return _TotalHoldIncomeFloat;
            }
            set
            {
                if (_TotalHoldIncomeFloat != value)
                {
                    _TotalHoldIncomeFloat = value;
                    OnPropertyChanged("TotalHoldIncomeFloat");
                }
            }
        }

        /// <summary>
        /// Sums the four totals from a snapshot of DicHold on the calling thread. The results are
        /// assigned directly when bUiThread is true. Otherwise the assignment is queued on the
        /// Dispatcher.
        /// </summary>
        public void SumHoldInfo(bool bUiThread = false)
        {
            var dics = DicHold.Values.ToList();
            var source = dics;
            var totalHoldAmount = source.Sum(x => x.HoldAmount);
            var totalEnableAmount = source.Sum(x => x.EnableAmount);
            var totalMarketValue = source.Sum(x => x.MarketValue);
            var totalHoldIncomeFloat = source.Sum(x => x.HoldIncomeFloat);

            if (bUiThread)
            {
                TotalHoldAmount = totalHoldAmount;
                TotalEnableAmount = totalEnableAmount;
                TotalMarketValue = totalMarketValue;
                TotalHoldIncomeFloat = totalHoldIncomeFloat;
            }
            else
            {
                UiUpdata(() =>
                {
                    TotalHoldAmount = totalHoldAmount;
                    TotalEnableAmount = totalEnableAmount;
                    TotalMarketValue = totalMarketValue;
                    TotalHoldIncomeFloat = totalHoldIncomeFloat;
                });
            }
        }

        /// <summary>
        /// BeginInvoke queues the action and returns at once, so callers cannot rely on the action
        /// having run yet.
        /// </summary>
        private void UiUpdata(Action action)
        {
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new Action(action));
        }
    }
}
