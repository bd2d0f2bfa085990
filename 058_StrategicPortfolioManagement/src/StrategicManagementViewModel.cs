/*
 * Builds and maintains the strategy portfolio grid for the logged-in trade operator.
 * InitStrategics reads each strategy and its legs from ClientStrategyCRUD and combines them with
 * the cached market, option and security data in TradeUtility. The result is one StrategicModel
 * per strategy, whose OpenInterests hold a row per leg followed by a total row, with blank
 * separator models between strategies. Option quotes arrive through UpdateData and security quotes
 * through UpdateSecTickData, which rewrite figures in place. A one-second timer blanks all figures
 * at most once when the 09:00–09:30 window begins, and after each rebuild it replays cached option
 * quotes; while a rebuild runs, allowUpdateStrategicsTick is false and the quote handlers leave
 * the collection alone.
 */
#region

using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

#endregion

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// Subscribed to the event aggregator under currentHandleId in the constructor; each IHandle
    /// interface is served by one MsgHandle overload below, which filters on the sender id.
    /// </summary>
    public class StrategicManagementViewModel : ViewModelBase, IHandle<string>,
                                                IHandle<Dictionary<string, object>>, IHandle<StrategicModel>
    {
        /// <summary>
        /// Codes in this array are never added to the option quote subscription list built in
        /// InitStrategics, even when a strategy leg holds them. The array is filled once, when the
        /// type is first initialised.
        /// </summary>
        public static readonly string[] STOCK_OPTION_CODE_ARRS = TradeUtility.getInstance().GetOptionType().ToArray();

        /// <summary>
        /// Serves as this view model's subscription id, as the sender id on chart messages it
        /// publishes, and as the id of the option quote filter; the security quote filter uses it
        /// with "_Sec" appended.
        /// </summary>
        public static readonly string currentHandleId = "StrategicManagementViewModel";

        /// <summary>
        /// Owner window for the message shown after a successful delete.
        /// </summary>
        public Window currentHsWindow; //当前活动窗口

        /// <summary>
        /// Maps a handle id to a strategy model. When order feedback for a strategy arrives, the
        /// first entry whose model has the same StrategicNo receives the updated strategy,
        /// published with its key as the target handle id.
        /// </summary>
        public Dictionary<string, StrategicModel> msgDeltaHedgeDic = new Dictionary<string, StrategicModel>();


        /// <summary>
        /// Position in Strategics, blank separator rows included, of the strategy last picked in
        /// the list. The edit, Greek and delete commands index Strategics with it directly, so it
        /// must still point at a strategy row when they run.
        /// </summary>
        public int selectedIndex; //选中的策略组合下标

        /// <summary>
        /// False while InitStrategics clears and rebuilds Strategics. UpdateSecTickData,
        /// UpdateData, the timer's blanking step and the Greek-settings handler all check it and do
        /// nothing while it is false.
        /// </summary>
        private bool allowUpdateStrategicsTick = true;


        /// <summary>
        /// Parsed once per instance from the dFloatTop configuration value through
        /// ObvaVelUtils.StringToDouble.
        /// </summary>
        public double _FloatTop =
            ObvaVelUtils.StringToDouble(CommonFields.ReadConfig("dFloatTop"));

        /// <summary>
        /// Parsed the same way from the dFloatFloor configuration value.
        /// </summary>
        public double _FloatFloor =
            ObvaVelUtils.StringToDouble(CommonFields.ReadConfig("dFloatFloor"));

        /// <summary>
        /// Raised at the end of each rebuild; the next timer tick that does not run the blanking
        /// step clears it and calls DoAfterInitStrategics.
        /// </summary>
        private bool needHelpInitStrategicsFlag;
        /// <summary>
        /// Option codes from the most recent load that found strategies, without the codes in
        /// STOCK_OPTION_CODE_ARRS; DoAfterInitStrategics replays cached quotes for exactly these
        /// codes.
        /// </summary>
        private List<string> optionCodes = new List<string>();
        /// <summary>
        /// Holds the result of the latest timer check of whether the time of day lies in [09:00,
        /// 09:30).
        /// </summary>
        private bool timeFlag;
        /// <summary>
        /// True only when the instance is created inside the 09:00–09:30 window, and only until the
        /// constructor finishes. While set, the row builders, totals and UpdatChart treat live
        /// figures as "--" or skip them.
        /// </summary>
        private bool timeInitFlag;
        /// <summary>
        /// Allows the timer's one-time blanking. It starts true, is cleared when the instance is
        /// created inside the window, and is cleared again after the blanking runs; nothing sets it
        /// back.
        /// </summary>
        private bool updateFlag = true;
        /// <summary>
        /// Both times carry the date on which the instance was created. Checks made after creation
        /// add the current time of day to t1.Date, so the window test compares times of day only
        /// and keeps working on later days.
        /// </summary>
        private readonly DateTime t1 = Convert.ToDateTime("09:00:00");
        private readonly DateTime t2 = Convert.ToDateTime("09:30:00");

        public StrategicManagementViewModel()
        {
            // At creation the date part equals t1's, so comparing full DateTime values here gives
            // the same answer as the time-of-day test used later; 09:00 is inside, 09:30 is not.
            DateTime nowTime = DateTime.Now;
            timeInitFlag = DateTime.Compare(nowTime, t1) >= 0 && DateTime.Compare(nowTime, t2) < 0;
            if (timeInitFlag)
            {
                // Created inside the window, the timer's one-time blanking will never run for this
                // instance.
                updateFlag = false;
            }
            // With one page of 10000 rows, page 1 starts at offset (1 - 1) * 10000 = 0, so up to
            // 10000 strategies load at once.
            HsPaginationMaxPageCount = 0;
            HsPaginationPageSize = 10000;
            HsPaginationCurrentPageIndex = 1;
            // InitStrategics returns before the collection is built; the build runs later on the
            // UI thread.
            InitStrategics(true, -1, (HsPaginationCurrentPageIndex - 1)*HsPaginationPageSize, HsPaginationPageSize);
            // From here on the MsgHandle overloads receive messages addressed to currentHandleId.
            UcfContext.EventAggregator.Subscribe(this, currentHandleId);
            var commonSecOptionMarketFilter = new CommonSecOptionMarketFilter {
                Id = currentHandleId + "_Sec"
            };
            // Removing before adding keeps UpdateSecTickData attached only once to this filter
            // object, which then routes security quotes to it.
            commonSecOptionMarketFilter.EventName -= UpdateSecTickData;
            commonSecOptionMarketFilter.EventName += UpdateSecTickData;
            TradeUtility.getInstance().GetAllSecMarket(commonSecOptionMarketFilter);
            TradeUtility.getInstance().GetEvent(currentHandleId);
            TradeUtility.getStockInstance().GetEvent(currentHandleId);
            // Starts the one-second timer that drives the blanking step and the quote replay.
            SetTimer();
            // Cleared here, so timeInitFlag affects only work done while the constructor is still
            // running.
            timeInitFlag = false;
        }

        /// <summary>
        /// Applies a security quote to every strategy: each leg row whose FuturesContractCode
        /// equals the quote's stock_code gets the last price, parsed and formatted to four
        /// decimals, e.g. "3.2" becomes "3.2000". Only NewPrice changes; profit and loss, Greeks
        /// and total rows keep their values. Total and blank rows are never touched. The method
        /// does nothing during a rebuild or before Strategics holds any rows.
        /// </summary>
        private void UpdateSecTickData(CommonSecMarketInfo value)
        {
            if(allowUpdateStrategicsTick)
            {
                if (Strategics != null && Strategics.Count > 0)
                {
                    foreach (StrategicModel om_model in Strategics)
                    {
                        foreach (var openInterestModel in om_model.OpenInterests)
                        {
                            if (!openInterestModel.IsTotalRow && !openInterestModel.IsBlankRow)
                            {
                                if (value.stock_code.Equals(openInterestModel.FuturesContractCode))
                                {
                                    openInterestModel.NewPrice = ObvaVelUtils.StringToDouble(value.last_price).ToString("0.0000");
                                    continue;
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Creates and starts a one-second System.Timers.Timer whose Elapsed handler is
        /// UpdateStrategics. System.Timers.Timer raises Elapsed on a thread-pool thread, so the
        /// handler runs off the UI thread.
        /// </summary>
        private void SetTimer()
        {
            var timer = new System.Timers.Timer();
            timer.Elapsed += UpdateStrategics;
            timer.Interval = 1000;
            timer.Start();
        }

        /// <summary>
        /// Runs once a second. On the first tick inside [09:00, 09:30) while updateFlag is still
        /// true, every figure in every strategy is set to "--". On every other tick it replays
        /// cached quotes if a rebuild has finished since the last replay.
        /// </summary>
        private void UpdateStrategics(object sender, EventArgs e)
        {
            // Grafts today's time of day onto the creation date: an instance made yesterday,
            // ticking today at 09:10, yields yesterday's date at 09:10, which falls inside the
            // window.
            DateTime nowTime = t1.Date + DateTime.Now.TimeOfDay;
            timeFlag = DateTime.Compare(nowTime, t1) >= 0 && DateTime.Compare(nowTime, t2) < 0;
            if (timeFlag && updateFlag)
            {
                // Cleared before the rows are touched, so the blanking runs at most once per
                // instance even though the window lasts many ticks.
                updateFlag = false;
                if(allowUpdateStrategicsTick)
                {
                    if (Strategics != null && Strategics.Count > 0)
                    {
                        foreach (StrategicModel om_model in Strategics)
                        {
                            foreach (var openInterestModel in om_model.OpenInterests)
                            {
                                // Leg rows lose price, Greeks and profit and loss; their amounts,
                                // cost and margin stay.
                                if (!openInterestModel.IsTotalRow && !openInterestModel.IsBlankRow)
                                {
                                    openInterestModel.NewPrice = "--";
                                    openInterestModel.Delta = "--";
                                    openInterestModel.Gamma = "--";
                                    openInterestModel.Rho = "--";
                                    openInterestModel.Theta = "--";
                                    openInterestModel.Vega = "--";
                                    openInterestModel.FloatingProfitAndLoss = "--";
                                    continue;
                                }
                            }
                            // A second pass blanks the total rows, which carry Greeks and profit
                            // and loss but no price; their margin stays.
                            foreach (var openInterestModel in om_model.OpenInterests)
                            {
                                if (openInterestModel.IsTotalRow && !openInterestModel.IsBlankRow)
                                {
                                    openInterestModel.FloatingProfitAndLoss = "--";
                                    openInterestModel.Delta = "--";
                                    openInterestModel.Gamma = "--";
                                    openInterestModel.Rho = "--";
                                    openInterestModel.Theta = "--";
                                    openInterestModel.Vega = "--";
                                    continue;
                                }
                            }
                        }
                    }
                }
            }
            else if(needHelpInitStrategicsFlag)
            {
                // Reached on any tick where the blanking does not run, including later ticks
                // inside the window, so cached quotes are replayed within about a second of each
                // rebuild.
                DoAfterInitStrategics();
            }
        }


        /// <summary>
        /// Alternates strategy models and blank separator models, e.g. [A, blank, B, blank, C],
        /// with no separator after the last strategy. Null until the first rebuild creates it,
        /// after which the same collection is cleared and refilled.
        /// </summary>
        public ObservableCollection<StrategicModel> Strategics
        {
            get { return GetValue(() => Strategics); }
            set { SetValue(() => Strategics, value); }
        }

        /// <summary>
        /// Turned on by a valid selection and off after reloads, deletes and order-driven
        /// refreshes.
        /// </summary>
        public bool OperateButtonIsEnabled
        {
            get { return GetValue(() => OperateButtonIsEnabled); }
            set { SetValue(() => OperateButtonIsEnabled, value); }
        }

        /// <summary>
        /// 总页数
        /// </summary>
        public Int32 HsPaginationMaxPageCount
        {
            // InitStrategics assigns this the strategy count from LoadStrategyListCount for the
            // operator, or 0 when no trade operator is logged in.
            get { return GetValue(() => HsPaginationMaxPageCount); }
            set { SetValue(() => HsPaginationMaxPageCount, value); }
        }

        /// <summary>
        /// 每页条数
        /// </summary>
        public Int32 HsPaginationPageSize
        {
            // Fixed at 10000 by the constructor; InitStrategics uses it as the page length.
            get { return GetValue(() => HsPaginationPageSize); }
            set { SetValue(() => HsPaginationPageSize, value); }
        }

        /// <summary>
        /// 当前所处页码
        /// </summary>
        public Int32 HsPaginationCurrentPageIndex
        {
            // Reset to 1 by refreshes and logins; the page offset is (index - 1) * page size.
            get { return GetValue(() => HsPaginationCurrentPageIndex); }
            set { SetValue(() => HsPaginationCurrentPageIndex, value); }
        }

        /// <summary>
        /// Publishes false to the MainWndForHorizontalMenus handler when the view loads; each read
        /// of the property returns a new RelayCommand.
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                return new RelayCommand(() => { UcfContext.EventAggregator.Publish(false, true, "", "MainWndForHorizontalMenus"); });
            }
        }

        /// <summary>
        /// Takes the index of the clicked item in Strategics. Clicks on blank separator rows are
        /// ignored, leaving the previous selection and highlight in place.
        /// </summary>
        public ICommand StrategicListSelectionChanged
        {
            get
            {
                return new RelayCommand<int>(selectedIndex =>
                    {
                        // -1 means the list has no selection, and nothing changes.
                        if (selectedIndex != -1)
                        {
                            if (Strategics[selectedIndex].IsBlankRow)
                            {
                                return;
                            }
                            // Clears the highlight and selection marks on every row of every
                            // strategy before marking the new one.
                            foreach (var item in Strategics)
                            {
                                foreach (var item_o in item.OpenInterests)
                                {
                                    item_o.HighLightRow = false;
                                    item_o.SelectedRow = false;
                                }
                            }
                            // The lambda parameter shadows the field, so this.selectedIndex is
                            // needed to store it.
                            this.selectedIndex = selectedIndex;
                            OperateButtonIsEnabled = true;
                            StrategicModel strategicModel = Strategics[this.selectedIndex];
                            // Every row of the chosen strategy, total row included, is marked
                            // selected, and even positions are also highlighted: with two legs and
                            // a total, rows 0 and 2 are highlighted.
                            for (int i = 0; i < strategicModel.OpenInterests.Count; i++)
                            {
                                if (i % 2 == 0)
                                {
                                    strategicModel.OpenInterests[i].HighLightRow = true;
                                }
                                strategicModel.OpenInterests[i].SelectedRow = true;
                            }
                            // Invalid strategies keep the chart as it was; only effective ones are
                            // sent to the situation analysis view.
                            if(strategicModel.IsEffective)
                            {
                                UpdatChart(strategicModel);
                            }
                        }
                    });
            }
        }

        /// <summary>
        /// Opens the add-strategy dialog modally over the main window when a trade operator is
        /// logged in; otherwise the login dialog is shown instead.
        /// </summary>
        public ICommand AddRecord
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        if (IsLogin())
                        {
                            Window addStrategyView = new AddStrategyView(false, null)
                                {
                                    Owner = CommonFields.currentMainWindow()
                                };
                            addStrategyView.ShowDialog();
                        }
                    });
            }
        }

        public ICommand RefreashRecord
        {
            get { return new RelayCommand(() => { freashRecord(); }); }
        }

        /// <summary>
        /// Reloads from page 1, disables the operation buttons and clears the chart. The work is
        /// queued with BeginInvoke on the UI dispatcher, so callers, including the Greek-settings
        /// handler, return before any of it runs.
        /// </summary>
        private void freashRecord()
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (IsLogin())
                    {
                        HsPaginationCurrentPageIndex = 1;
                        InitStrategics(false, -10, (HsPaginationCurrentPageIndex - 1)*HsPaginationPageSize,
                                       HsPaginationPageSize);
                        OperateButtonIsEnabled = false;
                        UpdatChart(null);
                    }
                }), null);
        }

        /// <summary>
        /// Opens the strategy dialog in edit mode for Strategics[selectedIndex]. It first checks
        /// the trade login and that the strategy is still effective. For strategies tied to a
        /// securities account, it also checks that the same account is logged in.
        /// </summary>
        public ICommand EditRecord
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        if (IsLogin())
                        {
                            if (!Strategics[selectedIndex].IsEffective)
                            {
                                HsMessageBox.Show(CommonFields.currentMainWindow(), "当前策略已失效，请删除！");
                                return;
                            }
                            // A strategy with a stock_client_id can be edited only when the
                            // current securities login exists and its OperatorNo equals that id;
                            // both failures show the same error.
                            if(Strategics[selectedIndex].stock_client_id != null)
                            {
                                if(CommonFields.currentSecTradeLoginOperator() == null)
                                {
                                    HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Error);
                                    return;
                                }
                                if(Strategics[selectedIndex].stock_client_id != CommonFields.currentSecTradeLoginOperator().OperatorNo)
                                {
                                    HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Error);
                                    return;
                                }
                            }
                            Window addStrategyView = new AddStrategyView(true, Strategics[selectedIndex])
                                {
                                    Owner = CommonFields.currentMainWindow()
                                };
                            addStrategyView.ShowDialog();
                        }
                    });
            }
        }

        /// <summary>
        /// Opens the Greek parameter dialog for the selected strategy, owned by the window that
        /// contains the clicked button and centred on it. The MsgHandle overload for StrategicModel
        /// accepts Greek parameter updates only from the StrategicPortfolioManagementGreekSetting
        /// sender.
        /// </summary>
        public ICommand EditGreekArgs
        {
            get
            {
                return new RelayCommand<object>(obj =>
                {
                    if (IsLogin())
                    {
                        if(!Strategics[selectedIndex].IsEffective)
                        {
                            HsMessageBox.Show(CommonFields.currentMainWindow(), "当前策略已失效，请删除！");
                            return;
                        }
                        // obj is the command parameter; it is cast to HsButton so Window.GetWindow
                        // can find the window that holds it.
                        Window parentWnd = Window.GetWindow(obj as HsButton);
                        Window greekSetting = new GreekSetting
                        {
                            WindowStartupLocation = WindowStartupLocation.CenterOwner,
                            Owner = parentWnd,
                            selectedStrategicModel = Strategics[selectedIndex]
                        };
                        greekSetting.ShowDialog();
                    }
                });
            }
        }

        /// <summary>
        /// Deletes the selected strategy after the same login and securities-account checks as
        /// editing, plus a confirmation prompt. It edits the local list first, removing the
        /// strategy with one neighbouring blank row. It then deletes the stored strategy and
        /// renumbers the display indexes, without reloading from storage.
        /// </summary>
        public ICommand DeleteRecord
        {
            get
            {
                return new RelayCommand(() =>
                    {
                        if (IsLogin())
                        {
                            if (Strategics[selectedIndex].stock_client_id != null)
                            {
                                if (CommonFields.currentSecTradeLoginOperator() == null)
                                {
                                    HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Error);
                                    return;
                                }
                                if (Strategics[selectedIndex].stock_client_id != CommonFields.currentSecTradeLoginOperator().OperatorNo)
                                {
                                    HsMessage.Show(CommonFields.currentMainWindow(), "操作失败,当前策略关联证券账号未登录！", MessageTypes.Error);
                                    return;
                                }
                            }
                            string tips = Strategics[selectedIndex].StrategicName;
                            if (
                                HsMessageBox.Show(CommonFields.currentMainWindow(), "确定要删除" + tips + "吗?", "提示", MessageBoxButton.OKCancel,
                                                  MessageBoxImage.Exclamation, MessageBoxResult.OK) ==
                                MessageBoxResult.OK)
                            {
                                // Example with [A, blank, B, blank, C]: selecting B (index 2)
                                // removes index 3 then index 2, leaving [A, blank, C]. Selecting C
                                // (index 4) removes index 4 then index 3, leaving [A, blank, B]. A
                                // lone strategy at index 0 is both first and last and is simply
                                // removed.
                                int strategicNo = Strategics[selectedIndex].StrategicNo;
                                // Comparing the strings gives the same result as comparing the
                                // integers, e.g. "0" for the first row.
                                bool isFirstItem = selectedIndex.ToString().Equals("0");
                                bool isListEnd = selectedIndex.ToString().Equals(((Strategics.Count - 1)).ToString());
                                // The separator after the row is removed first, while
                                // selectedIndex still points at the strategy; removing the
                                // strategy first would shift the separator onto selectedIndex.
                                if (!isListEnd)
                                {
                                    Strategics.RemoveAt(selectedIndex + 1);
                                }
                                Strategics.RemoveAt(selectedIndex);
                                // For the last strategy the separator sits before it, at
                                // selectedIndex - 1, which is still valid after the strategy
                                // itself is gone; with nothing else left there is no separator to
                                // remove.
                                if (isListEnd && Strategics.Count > 1)
                                {
                                    Strategics.RemoveAt(selectedIndex - 1);
                                }
                                ClientStrategyCRUD.deleteStrategy(strategicNo);
                                OperateButtonIsEnabled = false;
                                int newStrategicsCount = Strategics.Count;
                                // Renumbering happens only when a row before the end was deleted;
                                // deleting the last strategy leaves the other numbers unchanged.
                                if (!isListEnd)
                                {
                                    if (newStrategicsCount > 0)
                                    {
                                        // A single survivor is simply numbered 1.
                                        if (newStrategicsCount == 1)
                                        {
                                            Strategics[0].OpenInterests[0].StrategicIndex = "1";
                                        }
                                        else
                                        {
                                            // Only the first row of each strategy carries
                                            // StrategicIndex; separator models are recognised by
                                            // their first row's IsBlankRow and skipped.
                                            for (int i = 0; i < newStrategicsCount; i++)
                                            {
                                                if (!Strategics[i].OpenInterests[0].IsBlankRow)
                                                {
                                                    // When the first strategy was deleted, every
                                                    // survivor moves up one, e.g. "2" becomes "1" and
                                                    // "3" becomes "2".
                                                    if (isFirstItem)
                                                    {
                                                        Strategics[i].OpenInterests[0].StrategicIndex =
                                                            (int.Parse(Strategics[i].OpenInterests[0].StrategicIndex) - 1)
                                                                .ToString();
                                                    }
                                                    else
                                                    {
                                                        // Otherwise the first strategy becomes "1", and each
                                                        // later one takes the number of the strategy two
                                                        // rows above, past the separator, plus one. After
                                                        // deleting B from [A, blank, B, blank, C], C at
                                                        // index 2 becomes A's "1" + 1 = "2".
                                                        if (i == 0)
                                                        {
                                                            Strategics[0].OpenInterests[0].StrategicIndex = "1";
                                                        }
                                                        else
                                                        {
                                                            Strategics[i].OpenInterests[0].StrategicIndex =
                                                                (int.Parse(Strategics[i - 2].OpenInterests[0].StrategicIndex) + 1)
                                                                    .ToString();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                HsMessage.Show(currentHsWindow, "删除" + tips + "成功！", MessageTypes.Error);
                                // Clears the chart because the deleted strategy may have been the
                                // one shown.
                                UpdatChart(null);
                            }
                        }
                    });
            }
        }

        /// <summary>
        /// Returns true when a trade operator is logged in. Otherwise it shows the login dialog
        /// modally and returns false even if the user logs in there, so the calling command stops
        /// and must be run again.
        /// </summary>
        private bool IsLogin()
        {
            if (CommonFields.currentTradeLoginOperator() == null)
            {
                var loginOption = new LoginOption(3);
                loginOption.ShowDialog();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the strategy, or null to clear, to the situation analysis view model with
        /// currentHandleId as sender. Nothing is sent while timeInitFlag is set.
        /// </summary>
        private void UpdatChart(StrategicModel strategicModel)
        {
            if (timeInitFlag)
            {
                return;
            }
            UcfContext.EventAggregator.Publish(strategicModel, true, currentHandleId, "StrategicPortfolioManagementSituationAnalysisViewModel");
        }

        /// <summary>
        /// Rebuilds Strategics for the page given by start and count. A pool task waits at least 50
        /// ms, then runs the whole rebuild synchronously on the UI thread, so the method returns
        /// before any rows change. Each call replaces the whole collection. It ends by subscribing
        /// the collected option codes to live quotes and asking the timer to replay cached quotes.
        /// </summary>
        public void InitStrategics(bool isFirstInit, int StrategicNo, int start, int count)
        {
            int tick = Environment.TickCount;
            Task.Factory.StartNew(() => {
            // Spins until Environment.TickCount has advanced at least 50 ms past the call;
            // subtracting the two tick values keeps the test correct when TickCount wraps.
            do
            { }
            while (Environment.TickCount - tick < 50);
            // Invoke blocks the pool thread until the rebuild has run on the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Quote handlers skip Strategics from here until the end of this block.
                allowUpdateStrategicsTick = false;
                if (Strategics == null) {
                    Strategics = new ObservableCollection<StrategicModel>();
                }
                // The existing collection object is kept, so bindings to it stay attached while it
                // is refilled.
                Strategics.Clear();
                List<string> _optionCodes = new List<string>();
                // The count is read before the page itself; with no trade operator logged in, both
                // the count and the list are skipped, leaving an empty grid.
                HsPaginationMaxPageCount = CommonFields.currentTradeLoginOperator() == null
                                               ? 0
                                               : ClientStrategyCRUD.LoadStrategyListCount(
                                                   CommonFields.currentTradeLoginOperator().OperatorNo);
                List<Strategy> strategyLists = CommonFields.currentTradeLoginOperator() == null
                                                   ? null
                                                   : ClientStrategyCRUD.LoadStrategyListByPage(
                                                       CommonFields.currentTradeLoginOperator().OperatorNo, start,
                                                       count);
                if (strategyLists != null && strategyLists.Count > 0)
                {
                    // Snapshots of the option quote, security quote and option definition caches,
                    // read once for all strategies in the page.
                    Dictionary<string, CommonMarketInfo> marketDic =TradeUtility.getInstance().GetMarketData();
                    Dictionary<string, CommonSecMarketInfo> marketDicSec = TradeUtility.getInstance().GetMarketSecData();
                    Dictionary<string, CommonOptionInfo> optionDic = TradeUtility.getInstance().GetOptionData();
                    for (int i = 0; i < strategyLists.Count; i++)
                    {
                        // Accumulators for one strategy; option and security leg amounts are
                        // summed separately, while Greeks, profit and loss and margin are summed
                        // together.
                        bool isGreekTotalFieldsVisble = false;
                        int TheoryHoldAmount = 0;
                        int ChooseHoldAmount = 0;
                        int StockTheoryHoldAmount = 0;
                        int StockChooseHoldAmount = 0;
                        double Total_Delta = 0;
                        double Total_Gamma = 0;
                        double Total_Rho = 0;
                        double Total_Theta = 0;
                        double Total_Vega = 0;
                        double Total_PL = 0;
                        double Total_Margin = 0;
                        // Every strategy starts effective; a leg whose chosen amount turns
                        // negative after hedging marks it invalid below.
                        var strategicModel = new StrategicModel
                        {
                            StrategicNo = strategyLists[i].strategy_id,
                            StrategicName = strategyLists[i].strategy_name,
                            client_id = strategyLists[i].client_id,
                            stock_client_id = strategyLists[i].stock_client_id,
                            d_dividend = strategyLists[i].d_dividend,
                            d_expirationTime = strategyLists[i].d_expirationTime,
                            d_riskFreeRate = strategyLists[i].d_riskFreeRate,
                            volatility_type = strategyLists[i].volatility_type,
                            self_volatility = strategyLists[i].self_volatility,
                            StrategicNameExtra =  "",
                            strategic_expire_date = strategyLists[i].strategic_expire_date,
                            IsEffective = true
                        };
                        var openInterestModels = new ObservableCollection<OpenInterestModel>();
                        // Each strategy costs two storage reads, one for its legs and one for its
                        // hedge records.
                        List<StrategyRecord> strategyRecords = ClientStrategyCRUD.SelectStrategyRecordsByStrategyId(strategicModel.StrategicNo);
                        List<StrategyRecordHedge> strategyRecordsHedge = ClientStrategyCRUD.SelectStrategyRecordsHedgeByStrategyId(strategicModel.StrategicNo);
                        Dictionary<string, StrategyRecordHedge> mapStrategyRecordsHedge = new Dictionary<string, StrategyRecordHedge>();
                        // Keys join strategy id, option code and direction, e.g. strategy 5, code
                        // X, direction 2 gives "5-X-2". Dictionary.Add throws if two hedge records
                        // share all three parts.
                        foreach (var item in strategyRecordsHedge)
                        {
                            mapStrategyRecordsHedge.Add(item.strategy_id.ToString() + "-" + item.option_code + "-" + item.entrust_bs.ToString(), item);
                        }
                        for (int j = 0; j < strategyRecords.Count; j++)
                        {
                            StrategyRecord strategyRecord = strategyRecords[j];
                            OpenInterestModel openInfo = null;
                            // Codes listed in STOCK_OPTION_CODE_ARRS and repeated codes are left
                            // out, so each option code is subscribed once per load.
                            if (!_optionCodes.Contains(strategyRecord.option_code) && !STOCK_OPTION_CODE_ARRS.Contains(strategyRecord.option_code))
                            {
                                _optionCodes.Add(strategyRecord.option_code);
                            }
                            // A leg whose option code equals its category code is a security leg
                            // and needs only a security quote. Any other leg is an option and
                            // needs its quote, its option definition and the quote of its
                            // underlying.
                            if(strategyRecord.option_code.Equals(strategyRecord.category_code))
                            {
                                // A code with no market entry leaves openInfo null, so the leg
                                // is not shown.
                                CommonSecMarketInfo market;
                                if (marketDicSec.TryGetValue(strategyRecord.option_code, out market))
                                {
                                    UpdateStrategics(strategyRecord, market, out openInfo);
                                }
                            }
                            else
                            {
                                CommonMarketInfo market;
                                CommonOptionInfo option;
                                CommonSecMarketInfo stockMarket;
                                // If any of the three lookups fails, openInfo stays null and the
                                // leg gets no row and no share of the totals.
                                if (marketDic.TryGetValue(strategyRecord.option_code, out market)
                                    && optionDic.TryGetValue(strategyRecord.option_code, out option)
                                    && marketDicSec.TryGetValue(strategyRecord.category_code, out stockMarket))
                                {
                                    UpdateStrategics(strategyRecord, market, option, stockMarket, out openInfo);
                                }
                            }
                            if(openInfo != null)
                            {
                                // Hedge records are looked up in the opposite direction: direction
                                // 1 looks for 2, and any other direction looks for 1.
                                int _entrust_bs = 1;
                                if (strategyRecord.entrust_bs == 1)
                                {
                                    _entrust_bs = 2;
                                }
                                if (mapStrategyRecordsHedge.ContainsKey(strategyRecord.strategy_id.ToString() + "-" + strategyRecord.option_code + "-" + _entrust_bs.ToString()))
                                {
                                    // The hedge's chosen amount is subtracted from the leg's, and
                                    // the available amount follows: 10 chosen with a hedge of 4
                                    // leaves 6, and a hedge of 12 leaves -2.
                                    openInfo.ChooseHoldAmount = openInfo.ChooseHoldAmount - mapStrategyRecordsHedge[strategyRecord.strategy_id.ToString() + "-" + strategyRecord.option_code + "-" + _entrust_bs.ToString()].choose_hold_amount;
                                    openInfo.AvailableAmount = openInfo.ChooseHoldAmount.ToString();
                                }
                                openInfo.StrategicNameExtra = "";
                                // A negative result marks the whole strategy invalid; only the
                                // first such leg gets the invalid-strategy suffix, because later
                                // legs find IsEffective already false.
                                if (strategicModel.IsEffective && openInfo.ChooseHoldAmount < 0)
                                {
                                    openInfo.StrategicNameExtra =  "(策略已失效)";
                                    strategicModel.IsEffective = false;
                                }
                                // Becomes true once any security leg appears, since only security
                                // rows have CollapsedTextBlock set; it then stays true for the
                                // strategy.
                                if (!isGreekTotalFieldsVisble)
                                {
                                    isGreekTotalFieldsVisble = openInfo.CollapsedTextBlock;
                                }
                                if (!openInfo.CollapsedTextBlock)
                                {
                                    // The theory amount is raised to at least the chosen amount:
                                    // theory 5 with chosen 8 becomes 8.
                                    if (openInfo.TheoryHoldAmount < openInfo.ChooseHoldAmount)
                                    {
                                        openInfo.TheoryHoldAmount = openInfo.ChooseHoldAmount;
                                    }
                                    // An option leg whose theory and chosen amounts are both zero
                                    // is skipped entirely. It adds nothing to the totals and is not
                                    // added as a row.
                                    if (openInfo.TheoryHoldAmount == openInfo.ChooseHoldAmount && openInfo.TheoryHoldAmount == 0)
                                    {
                                        continue;
                                    }
                                    TheoryHoldAmount += openInfo.TheoryHoldAmount;
                                    ChooseHoldAmount += openInfo.ChooseHoldAmount;
                                }
                                else
                                {
                                    if (openInfo.TheoryHoldAmount < openInfo.ChooseHoldAmount)
                                    {
                                        openInfo.TheoryHoldAmount = openInfo.ChooseHoldAmount;
                                    }
                                    // Security legs are kept even at zero amounts and summed into
                                    // the stock totals.
                                    StockTheoryHoldAmount += openInfo.TheoryHoldAmount;
                                    StockChooseHoldAmount += openInfo.ChooseHoldAmount;
                                }

                                // "--" contributes nothing; otherwise the parsed value is added,
                                // unless timeInitFlag is set. The same rule holds for Gamma, Rho,
                                // Theta and Vega below.
                                if (openInfo.Delta.Equals("--"))
                                {
                                    Total_Delta += 0;
                                }
                                else
                                {
                                    Total_Delta += timeInitFlag ? 0 : ObvaVelUtils.StringToDouble(openInfo.Delta);
                                }

                                if (openInfo.Gamma.Equals("--"))
                                {
                                    Total_Gamma += 0;
                                }
                                else
                                {
                                    Total_Gamma += timeInitFlag ? 0 : ObvaVelUtils.StringToDouble(openInfo.Gamma);
                                }

                                if (openInfo.Rho.Equals("--"))
                                {
                                    Total_Rho += 0;
                                }
                                else
                                {
                                    Total_Rho += timeInitFlag ? 0 : ObvaVelUtils.StringToDouble(openInfo.Rho);
                                }

                                if (openInfo.Theta.Equals("--"))
                                {
                                    Total_Theta += 0;
                                }
                                else
                                {
                                    Total_Theta += timeInitFlag ? 0 : ObvaVelUtils.StringToDouble(openInfo.Theta);
                                }

                                if (openInfo.Vega.Equals("--"))
                                {
                                    Total_Vega += 0;
                                }
                                else
                                {
                                    Total_Vega += timeInitFlag ? 0 : ObvaVelUtils.StringToDouble(openInfo.Vega);
                                }

                                // A null profit and loss is stored as "0", so the row and the sum
                                // show zero.
                                if (openInfo.FloatingProfitAndLoss == null)
                                {
                                    openInfo.FloatingProfitAndLoss = "0";
                                }
                                Total_PL += (timeInitFlag ? 0 : ObvaVelUtils.StringToDouble(openInfo.FloatingProfitAndLoss));
                                // Margin is summed even while timeInitFlag is set; null and "--"
                                // count as zero.
                                Total_Margin += (openInfo.Margin == null || openInfo.Margin == "--") ? 0 : ObvaVelUtils.StringToDouble(openInfo.Margin);

                                // Only the first row added carries the strategy number,
                                // display index and name, so the strategy label appears once, on
                                // its top row. Later rows are marked CollapsedButton instead.
                                if (openInterestModels.Count == 0)
                                {
                                    openInfo.StrategicNo = strategicModel.StrategicNo.ToString();
                                    openInfo.StrategicIndex = (i + 1).ToString();
                                    openInfo.StrategicName = strategicModel.StrategicName.ToString();
                                }
                                else
                                {
                                    openInfo.CollapsedButton = true;
                                }
                                openInfo.NotTotalRow = true;                                
                                openInterestModels.Add(openInfo);
                            }
                        }

                        //添加合计行
                        if (openInterestModels.Count > 0)
                        {
                            // The total row exists only when at least one leg produced a row; a
                            // strategy with none is left out of the list, with no separator. Its
                            // Greeks and profit and loss show "--" while timeInitFlag is set;
                            // margin always shows the sum.
                            var TotalOpenInterestModel = new OpenInterestModel
                            {
                                IsTotalRow = true,
                                DirectionType = isGreekTotalFieldsVisble ? "标的总计:" : "期权总计:",
                                TheoryHoldAmount = TheoryHoldAmount,
                                ChooseHoldAmount = ChooseHoldAmount,
                                CollapsedTextBlock = isGreekTotalFieldsVisble,
                                CollapsedComboBox = !isGreekTotalFieldsVisble,
                                StockTheoryHoldAmount = StockTheoryHoldAmount,
                                StockChooseHoldAmount = StockChooseHoldAmount,
                                FloatingProfitAndLoss = timeInitFlag ? "--" : Total_PL.ToString("0.00"),
                                Delta = timeInitFlag ? "--" : Total_Delta.ToString("0.0000"),
                                Gamma = timeInitFlag ? "--" : Total_Gamma.ToString("0.0000"),
                                Rho = timeInitFlag ? "--" : Total_Rho.ToString("0.0000"),
                                Theta = timeInitFlag ? "--" : Total_Theta.ToString("0.0000"),
                                Vega = timeInitFlag ? "--" : Total_Vega.ToString("0.0000"),
                                Margin = Total_Margin.ToString("0.00"),
                                CollapsedButton = true
                            };
                            // With a security leg present, the total row's main columns hold the
                            // stock amounts, and the option amounts move to another column as
                            // "theory/chosen", e.g. "20/15".
                            if (isGreekTotalFieldsVisble)
                            {
                                TotalOpenInterestModel.AvailableAmount = "期权总计:";
                                TotalOpenInterestModel.OpenPositionAveragePrice = TotalOpenInterestModel.TheoryHoldAmount.ToString() + "/" + TotalOpenInterestModel.ChooseHoldAmount.ToString();
                            }
                            openInterestModels.Add(TotalOpenInterestModel);
                            strategicModel.OpenInterests = openInterestModels;
                            Strategics.Add(strategicModel);
                            // A separator model with one blank row follows each strategy except
                            // the one at the last position of strategyLists.
                            if (!(strategyLists.Count - 1).ToString().Equals(i.ToString()))
                            {
                                Strategics.Add(new StrategicModel()
                                {
                                    IsBlankRow = true,
                                    OpenInterests = new ObservableCollection<OpenInterestModel>()
                                    {
                                        new OpenInterestModel(){CollapsedButton = true,IsBlankRow = true}
                                    }
                                });
                            }
                        }
                    }
                    // optionCodes changes only when the page held strategies; an empty load keeps
                    // the codes from the previous one.
                    optionCodes = _optionCodes;
                    var optionMarketFilter = new CommonOptionMarketFilter
                        {
                            Id = currentHandleId,
                            Optionlist = _optionCodes
                        };
                    // Each rebuild registers a new filter for the current option codes, with
                    // UpdateData as the handler.
                    optionMarketFilter.EventName -= UpdateData;
                    optionMarketFilter.EventName += UpdateData;
                    TradeUtility.getInstance().GetAllOptionMarketByFilter(optionMarketFilter);
                }
                // Quote handlers resume, and the next eligible timer tick replays cached quotes
                // for optionCodes.
                allowUpdateStrategicsTick = true;
                needHelpInitStrategicsFlag = true;
            }), null);
            });
        }

        /// <summary>
        /// 添加策略删除策略后无法立即刷新现价 改为采用延迟处理
        /// </summary>
        private void DoAfterInitStrategics()
        {
            // Clears the flag first, so each rebuild causes one replay. Each code's cached quote
            // is fetched with GetSingleMarketInfo and passed to UpdateData, which recomputes that
            // code's rows and the totals. Codes with no cached quote are skipped.
            needHelpInitStrategicsFlag = false;
            if (optionCodes.Count > 0)
            {
                foreach (var item in optionCodes)
                {
                    var value = TradeUtility.getInstance().GetSingleMarketInfo(item);
                    if (value != null)
                    {
                        UpdateData(value);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the row for an option leg from its stored record, its quote and its option
        /// definition. Greeks start as "--", and the model type is 1 for option type "C" and 2
        /// otherwise.
        /// </summary>
        private void UpdateStrategics(StrategyRecord strategyRecord, CommonMarketInfo marketInfo,
                                      CommonOptionInfo optionInfo, CommonSecMarketInfo secMarket,
                                      out OpenInterestModel openInterestModel)
        {
            double marketLastPrice = marketInfo.LastPrice;
            openInterestModel = new OpenInterestModel
                                    {
                                        RecordId = strategyRecord.record_id,
                                        FuturesContractName =
                                            strategyRecord.option_name,
                                        FuturesContractCode =
                                            strategyRecord.option_code,
                                        DirectionType =
                                            "" +
                                            strategyRecord.entrust_bs,
                                        TheoryHoldAmount =
                                            strategyRecord.theory_hold_amount,
                                        ChooseHoldAmount =
                                            strategyRecord.choose_hold_amount,
                                        AvailableAmount =
                                            "" +
                                            strategyRecord.choose_hold_amount,
                                        OpenPositionAveragePrice =
                                            strategyRecord.opt_cost_price > 0 ? strategyRecord.opt_cost_price.ToString("0.0000") : "0.0000",
                                        NewPrice = timeInitFlag ? "--" : marketLastPrice.ToString("0.0000"),
                                        Delta = "--",
                                        Gamma = "--",
                                        Rho = "--",
                                        Theta = "--",
                                        Vega = "--",
                                        PreSquarePrice = "" +
                                                         marketInfo
                                                             .PreSquarePrice,
                                        SellOnePrice = "" +
                                                       marketInfo.
                                                           SalePrice1,
                                        BuyOnePrice = "" +
                                                      marketInfo.
                                                          BuyPrice1,
                                        StrikePrice =
                                            optionInfo.exercise_price,
                                        OptionType =
                                            optionInfo.option_type,
                                        ModelType =
                                            optionInfo.option_type.
                                            Equals("C")
                                                ? 1
                                                : 2,
                                        OptionMonth =
                                            optionInfo.end_date,
                                        Margin = "0.00",
                                        AmountPerHand =
                                            marketInfo.AmountPerHand,
                                        CategoryName = optionInfo.stock_name,
                                        CategoryCode = optionInfo.stock_code,
                                    };
            // When timeInitFlag is clear, rows start with zero Greeks until UpdateData replaces
            // them, so totals built at load time are zero for option legs.
            if(!timeInitFlag)
            {
                openInterestModel.Delta = "0.0000";
                openInterestModel.Gamma = "0.0000";
                openInterestModel.Theta = "0.0000";
                openInterestModel.Vega = "0.0000";
                openInterestModel.Rho = "0.0000";
            }
            // Direction 1 gains when the price rises: last 0.2500, cost 0.2000, 3 chosen and 10000
            // per hand give (0.25 - 0.20) * 3 * 10000 = "1500.00". Direction 2 reverses the sign,
            // giving "-1500.00". Other directions leave it unset, and InitStrategics stores "0" if
            // it is null.
            switch (strategyRecord.entrust_bs)
            {
                case 1:
                    openInterestModel.FloatingProfitAndLoss = timeInitFlag ? "--" : ((marketLastPrice -
                                                           strategyRecord.
                                                               opt_cost_price) *
                                                          strategyRecord.
                                                              choose_hold_amount *
                                                          openInterestModel.
                                                              AmountPerHand).
                                                              ToString("0.00");
                    break;
                case 2:
                    openInterestModel.Margin = "0.00";
                    openInterestModel.FloatingProfitAndLoss = timeInitFlag ? "--" : ((strategyRecord.opt_cost_price -
                                                           marketLastPrice) *
                                                          strategyRecord.
                                                              choose_hold_amount *
                                                          openInterestModel.
                                                              AmountPerHand).
                                                              ToString("0.00");
                    break;
            }
        }

        /// <summary>
        /// Builds the row for a security leg. Profit and loss has no per-hand factor and ignores
        /// direction: last 3.2, cost 3.0 and 1000 chosen give (3.2 - 3.0) * 1000 = "200.00". Delta
        /// is the chosen amount times 0.0001, so 1000 gives "0.1000", and the other Greeks are
        /// zero. Price and profit and loss show "--" when the quote has no last price or
        /// timeInitFlag is set.
        /// </summary>
        private void UpdateStrategics(StrategyRecord strategyRecord, CommonSecMarketInfo secMarket,
                                      out OpenInterestModel openInterestModel)
        {
            openInterestModel = new OpenInterestModel
            {
                RecordId = strategyRecord.record_id,
                FuturesContractName =
                    strategyRecord.option_name,
                FuturesContractCode =
                    strategyRecord.option_code,
                CategoryCode = strategyRecord.option_code,
                CategoryName = strategyRecord.option_name,
                DirectionType = "" +
                                strategyRecord.entrust_bs,
                TheoryHoldAmount =
                    strategyRecord.theory_hold_amount,
                ChooseHoldAmount =
                    strategyRecord.choose_hold_amount,
                Margin = "0.00",
                AvailableAmount = "" +
                                  strategyRecord.choose_hold_amount,
                OpenPositionAveragePrice = 
                                        strategyRecord.opt_cost_price > 0 ? strategyRecord.opt_cost_price.ToString("0.0000") : "0.0000",
                NewPrice = secMarket.last_price == null || timeInitFlag ? "--" : ObvaVelUtils.StringToDouble(secMarket.last_price).ToString("0.0000"),
                FloatingProfitAndLoss = secMarket.last_price == null || timeInitFlag ? "--" : ((ObvaVelUtils.StringToDouble(secMarket.last_price) - strategyRecord.opt_cost_price) * strategyRecord.choose_hold_amount).ToString("0.00"),
                Volatility = "0.0000",
                Delta = (strategyRecord.choose_hold_amount * 0.0001).ToString("0.0000"),
                Gamma = "0.0000",
                Vega = "0.0000",
                Rho = "0.0000",
                Theta = "0.0000",
                CollapsedTextBlock = true,
            };
        }

        /// <summary>
        /// Applies one option quote. In each strategy holding that code, rows with that code get a
        /// new price, profit and loss, margin and Greeks scaled by the signed held amount. The
        /// total row is then rebuilt from all leg rows, using the fresh values for this code and
        /// the displayed values for every other row.
        /// </summary>
        public void UpdateData(CommonMarketInfo value)
        {
            if (allowUpdateStrategicsTick)
            {
                if (Strategics != null && Strategics.Count > 0)
                {
                    double marketLastPrice = value.LastPrice;
                    DateTime nowTime = t1.Date + DateTime.Now.TimeOfDay;
                    bool inPreOpenWindow = DateTime.Compare(nowTime, t1) >= 0 && DateTime.Compare(nowTime, t2) < 0;
                    // Same time-of-day test as the timer: a quote of exactly zero inside
                    // 09:00–09:30 is treated as not yet valid, and every recomputed figure shows
                    // "--".
                    bool _lastPriceInitFlag = ("0.0000".Equals(marketLastPrice.ToString("0.0000")) && inPreOpenWindow);                    
                    for (int i = 0; i < Strategics.Count; i++)
                    {
                        StrategicModel strategic = Strategics[i];
                        // Separator models carry StrategicNo 0 and are skipped.
                        if (strategic != null && strategic.StrategicNo != 0)
                        {
                            // Strategies without this code are left as they are, totals included.
                            if (strategic.OpenInterests.Any(item => item.FuturesContractCode == value.OptionCode))
                            {
                                double _Total_Delta = 0;
                                double _Total_Gamma = 0;
                                double _Total_Rho = 0;
                                double _Total_Theta = 0;
                                double _Total_Vega = 0;
                                double _Total_PL = 0;
                                double _Total_Margin = 0;
                                bool isPLBlankFlag = false;
                                bool isDeltaBlankFlag = false;
                                bool isGammaBlankFlag = false;
                                bool isRhoBlankFlag = false;
                                bool isThetaBlankFlag = false;
                                bool isVegaBlankFlag = false;
                                foreach (var interest in strategic.OpenInterests)
                                {
                                    if (!interest.IsTotalRow && !interest.IsBlankRow)
                                    {
                                        if (value.OptionCode.Equals(interest.FuturesContractCode))
                                        {
                                            // Rows with nothing chosen get only the new price and
                                            // add nothing to the totals.
                                            if (interest.ChooseHoldAmount > 0)
                                            {
                                                int holdPosition = 0;
                                                interest.Margin = "0.00";
                                                // A cost shown as "--" counts as zero; otherwise the
                                                // displayed string is parsed back.
                                                double openPositionAveragePrice = interest.OpenPositionAveragePrice != null && "--".Equals(interest.OpenPositionAveragePrice) ? 0 : ObvaVelUtils.StringToDouble(interest.OpenPositionAveragePrice);
                                                // DirectionType holds the entrust_bs digit as text,
                                                // as set by the row builders.
                                                switch (interest.DirectionType)
                                                {
                                                    // Long legs count positive and carry no margin.
                                                    case "1":
                                                        holdPosition = interest.ChooseHoldAmount;
                                                        interest.Margin = "0.00";
                                                        interest.FloatingProfitAndLoss = _lastPriceInitFlag ? "--" : ((marketLastPrice - openPositionAveragePrice) *
                                                                                   interest.ChooseHoldAmount *
                                                                                   value.AmountPerHand).ToString("0.00");
                                                        break;
                                                    case "2":
                                                        // Short legs take a share of the account's real
                                                        // margin for the code: 30000 over 10 held, with 4
                                                        // chosen, gives 30000 / 10 * 4 = "12000.00". With no
                                                        // hold record, or zero held, the margin is "0.00".
                                                        var commonHoldTable = TradeUtility.getInstance().GetOptionTradeHoldSingle(value.OptionCode, interest.DirectionType.ToCharArray().FirstOrDefault());
                                                        double Margin = 0D;
                                                        if (commonHoldTable != null && commonHoldTable.HoldAmount != 0)
                                                        {
                                                            Margin = commonHoldTable.RealHoldMargin / commonHoldTable.HoldAmount * interest.ChooseHoldAmount;
                                                        }
                                                        interest.Margin = Margin.ToString("0.00");
                                                        // Short legs count negative, so their Greeks flip
                                                        // sign.
                                                        holdPosition = -interest.ChooseHoldAmount;
                                                        interest.FloatingProfitAndLoss = _lastPriceInitFlag ? "--" : ((openPositionAveragePrice - marketLastPrice) *
                                                                                    interest.ChooseHoldAmount *
                                                                                    value.AmountPerHand).ToString(
                                                                                        "0.00");
                                                        break;
                                                }
                                                interest.NewPrice =
                                                    _lastPriceInitFlag ? "--" : value.LastPrice.ToString("0.0000");
                                                // Greeks use the underlying's last price from the
                                                // security cache.
                                                var stockInfo = TradeUtility.getInstance().GetSingleSecMarketInfo(interest.CategoryCode);
                                                double stockPrice = ObvaVelUtils.StringToDouble(stockInfo.last_price);
                                                int exeEndDate = value.ExeEndDate;
                                                DateTime nowDate = DateTime.Now.Date;
                                                // Years to expiry are the days from today to
                                                // ExeEndDate, minus d_expirationTime, plus one, over
                                                // 365. Expiry 20 days ahead with d_expirationTime 0
                                                // gives 21 / 365 ≈ 0.0575. ExeEndDate must read as
                                                // yyyyMMdd, or ParseExact throws.
                                                double time =
                                                    (((DateTime.ParseExact(exeEndDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture) - nowDate).Days - strategic.d_expirationTime + 1) / 365.0);
                                                double dSigma = stockInfo.HistoryVolatility;
                                                // volatility_type 1 selects the strategy's own
                                                // volatility; any other value uses the underlying's
                                                // historical volatility.
                                                if (strategic.volatility_type == 1)
                                                {
                                                    dSigma = strategic.self_volatility;
                                                }
                                                // Call formulas apply only for option type 'C';
                                                // every other type uses the put formulas. Each
                                                // result is multiplied by the signed hold, e.g. a
                                                // call delta of 0.5 on 4 short gives "-2.0000".
                                                if (value.OptionType == 'C')
                                                {
                                                    interest.Delta = (TradeUtility.getInstance().CalcDeltaCall(stockPrice, value.ExercisePrice,
                                                                                    strategic.d_riskFreeRate, dSigma, time, strategic.d_dividend) * holdPosition)
                                                                    .ToString("f4");

                                                    interest.Gamma = (TradeUtility.getInstance().CalcGamMaCall(stockPrice, value.ExercisePrice,
                                                                                    strategic.d_riskFreeRate, dSigma, time, strategic.d_dividend) * holdPosition)
                                                                    .ToString("f4");

                                                    interest.Theta = (TradeUtility.getInstance().CalcThetaCall(stockPrice, value.ExercisePrice,
                                                                                    strategic.d_riskFreeRate, dSigma, time, strategic.d_dividend) * holdPosition)
                                                                    .ToString("f4");

                                                    interest.Vega = (TradeUtility.getInstance().CalcVegaCall(stockPrice, value.ExercisePrice,
                                                                                    strategic.d_riskFreeRate, dSigma, time, strategic.d_dividend) * holdPosition)
                                                                    .ToString("f4");

                                                    interest.Rho = (TradeUtility.getInstance().CalcRhoCall(stockPrice, value.ExercisePrice,
                                                                                    strategic.d_riskFreeRate, dSigma, time, strategic.d_dividend) * holdPosition)
                                                                    .ToString("f4");
                                                    
                                                }
                                                else
                                                {
                                                    interest.Delta = (TradeUtility.getInstance().CalcDeltaPut(stockPrice, value.ExercisePrice,
                                                                                   strategic.d_riskFreeRate, dSigma, time, strategic.d_dividend) * holdPosition)
                                                                   .ToString("f4");

                                                    interest.Gamma = (TradeUtility.getInstance().CalcGamMaPut(stockPrice, value.ExercisePrice,
                                                                                    strategic.d_riskFreeRate, dSigma, time, strategic.d_dividend) * holdPosition)
                                                                    .ToString("f4");

                                                    interest.Theta = (TradeUtility.getInstance().CalcThetaPut(stockPrice, value.ExercisePrice,
                                                                                    strategic.d_riskFreeRate, dSigma, time, strategic.d_dividend) * holdPosition)
                                                                    .ToString("f4");

                                                    interest.Vega = (TradeUtility.getInstance().CalcVegaPut(stockPrice, value.ExercisePrice,
                                                                                    strategic.d_riskFreeRate, dSigma, time, strategic.d_dividend) * holdPosition)
                                                                    .ToString("f4");

                                                    interest.Rho = (TradeUtility.getInstance().CalcRhoPut(stockPrice, value.ExercisePrice,
                                                                                    strategic.d_riskFreeRate, dSigma, time, strategic.d_dividend) * holdPosition)
                                                                    .ToString("f4");
                                                }
                                                // An invalid zero quote adds nothing to the totals;
                                                // otherwise the row's new strings are parsed back
                                                // and summed.
                                                if(_lastPriceInitFlag)
                                                {
                                                    _Total_Delta += 0;
                                                    _Total_Gamma += 0;
                                                    _Total_PL += 0;
                                                    _Total_Margin += 0;
                                                    _Total_Rho += 0;
                                                    _Total_Theta += 0;
                                                    _Total_Vega += 0;
                                                }
                                                else
                                                {
                                                    _Total_PL += ObvaVelUtils.StringToDouble(interest.FloatingProfitAndLoss);
                                                    _Total_Margin += ObvaVelUtils.StringToDouble(interest.Margin);
                                                    _Total_Delta += ObvaVelUtils.StringToDouble(interest.Delta);
                                                    _Total_Gamma += ObvaVelUtils.StringToDouble(interest.Gamma);
                                                    _Total_Rho += ObvaVelUtils.StringToDouble(interest.Rho);
                                                    _Total_Theta += ObvaVelUtils.StringToDouble(interest.Theta);
                                                    _Total_Vega += ObvaVelUtils.StringToDouble(interest.Vega);
                                                }
                                            }
                                            else
                                            {
                                                interest.NewPrice =
                                                    _lastPriceInitFlag ? "--" : value.LastPrice.ToString("0.0000");
                                            }
                                        }
                                        else
                                        {
                                            // Rows for other codes contribute their displayed
                                            // values, with "--" counting as zero.
                                            _Total_PL += _lastPriceInitFlag || "--".Equals(interest.FloatingProfitAndLoss) ? 0 : ObvaVelUtils.StringToDouble(interest.FloatingProfitAndLoss);
                                            _Total_Margin += _lastPriceInitFlag || "--".Equals(interest.Margin) ? 0 : ObvaVelUtils.StringToDouble(interest.Margin);
                                            _Total_Delta += _lastPriceInitFlag || "--".Equals(interest.Delta) ? 0 : ObvaVelUtils.StringToDouble(interest.Delta);
                                            _Total_Gamma += _lastPriceInitFlag || "--".Equals(interest.Gamma) ? 0 : ObvaVelUtils.StringToDouble(interest.Gamma);
                                            _Total_Rho += _lastPriceInitFlag || "--".Equals(interest.Rho) ? 0 : ObvaVelUtils.StringToDouble(interest.Rho);
                                            _Total_Theta += _lastPriceInitFlag || "--".Equals(interest.Theta) ? 0 : ObvaVelUtils.StringToDouble(interest.Theta);
                                            _Total_Vega += _lastPriceInitFlag || "--".Equals(interest.Vega) ? 0 : ObvaVelUtils.StringToDouble(interest.Vega);
                                        }
                                        // These flags are reassigned for every leg row, so after
                                        // the loop they reflect the last leg row of the strategy.
                                        isPLBlankFlag = "--".Equals(interest.FloatingProfitAndLoss);
                                        isDeltaBlankFlag = "--".Equals(interest.Delta);
                                        isGammaBlankFlag = "--".Equals(interest.Gamma);
                                        isRhoBlankFlag = "--".Equals(interest.Rho);
                                        isThetaBlankFlag = "--".Equals(interest.Theta);
                                        isVegaBlankFlag = "--".Equals(interest.Vega);
                                    }
                                }
                                // Total rows show "--" for a figure when the quote is invalid or
                                // the last leg row showed "--" for it; margin depends only on the
                                // quote.
                                foreach (var interest in strategic.OpenInterests)
                                {
                                    if (interest.IsTotalRow)
                                    {
                                        interest.FloatingProfitAndLoss = _lastPriceInitFlag || isPLBlankFlag ? "--" : _Total_PL.ToString("0.00");
                                        interest.Delta = _lastPriceInitFlag || isDeltaBlankFlag ? "--" : _Total_Delta.ToString("0.0000");
                                        interest.Gamma = _lastPriceInitFlag || isGammaBlankFlag ? "--" : _Total_Gamma.ToString("0.0000");
                                        interest.Rho = _lastPriceInitFlag || isRhoBlankFlag ? "--" : _Total_Rho.ToString("0.0000");
                                        interest.Theta = _lastPriceInitFlag || isThetaBlankFlag ? "--" : _Total_Theta.ToString("0.0000");
                                        interest.Vega = _lastPriceInitFlag || isVegaBlankFlag ? "--" : _Total_Vega.ToString("0.0000");
                                        interest.Margin = _lastPriceInitFlag ? "--" : _Total_Margin.ToString("0.00");
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Implementation of IHandle<in string>

        /// <summary>
        /// Reacts to string messages by sender. Every reload path goes through InitStrategics, so
        /// the grid is rebuilt from storage rather than patched.
        /// </summary>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            if ("StrategyOneKeyOrder".Equals(srcHandleID))
            {
                // After a one-click order the current page is reloaded; value must parse as an
                // integer, or int.Parse throws before the reload.
                InitStrategics(false, int.Parse(value), (HsPaginationCurrentPageIndex - 1) * HsPaginationPageSize, HsPaginationPageSize);
                OperateButtonIsEnabled = false;
                UpdatChart(null);
            }
            else if ("LoginSuccess".Equals(srcHandleID))
            {
                // A new login returns to page 1 before reloading.
                HsPaginationCurrentPageIndex = 1;
                InitStrategics(false, int.Parse(value), (HsPaginationCurrentPageIndex - 1) * HsPaginationPageSize, HsPaginationPageSize);
                OperateButtonIsEnabled = false;
                UpdatChart(null);
            }
            else if ("T2InterFace".Equals(srcHandleID))
            {
                // Any non-null value reloads the current page, whether or not it contains
                // "-hedge"; a null value changes nothing.
                if(value != null)
                {
                    if(!value.Contains("-hedge"))
                    {
                        InitStrategics(false, -1, (HsPaginationCurrentPageIndex - 1) * HsPaginationPageSize, HsPaginationPageSize);
                    }
                    else
                    {
                        InitStrategics(false, -1, (HsPaginationCurrentPageIndex - 1) * HsPaginationPageSize, HsPaginationPageSize);
                    }
                }
            }
            else if ("needUpdateStrategyHold".Equals(srcHandleID))
            {
                // Hold changes reload the current page.
                InitStrategics(false, -1, (HsPaginationCurrentPageIndex - 1) * HsPaginationPageSize, HsPaginationPageSize);
            }
            else if ("UserBase".Equals(value))
            {
                // "UserBase" is matched against the value rather than the sender, and triggers the
                // queued refresh from page 1.
                freashRecord();
            }
        }

        #endregion

        #region Implementation of IHandle<in Dictionary<string,object>>

        /// <summary>
        /// Handles order feedback from the T2InterFace sender. The current page is reloaded. When
        /// the message has strategy_no and option_code, the feedback is copied onto the matching
        /// strategy and forwarded to the handler registered for it in msgDeltaHedgeDic.
        /// </summary>
        public void MsgHandle(Dictionary<string, object> value, string srcHandleID = null)
        {
            if ("T2InterFace".Equals(srcHandleID))
            {
                // InitStrategics returns before rebuilding, so the lookup below normally finds the
                // model currently in the list.
                InitStrategics(false, -1, (HsPaginationCurrentPageIndex - 1) * HsPaginationPageSize, HsPaginationPageSize);
                if (value.ContainsKey("strategy_no") && value.ContainsKey("option_code"))
                {
                    // strategy_no must be a boxed int; unboxing any other type throws
                    // InvalidCastException.
                    int strategy_no = (int)value["strategy_no"];
                    // Only the first matching entry is used; the loop stops after publishing.
                    foreach (var item in msgDeltaHedgeDic)
                    {
                        if (strategy_no.Equals(item.Value.StrategicNo))
                        {
                            StrategicModel strategic = Strategics.ToList().Find(
                                item1 => item1.StrategicNo == strategy_no);
                            // statuNo, entrustReference, BusinessAmount and buy_sale must also be
                            // present, or the indexer throws KeyNotFoundException.
                            strategic.statuNo_back = value["statuNo"].ToString();
                            strategic.entrustReference_back = value["entrustReference"].ToString();
                            strategic.BusinessAmount_back = value["BusinessAmount"].ToString();
                            strategic.option_code_back = value["option_code"].ToString();
                            strategic.buy_sale_back = value["buy_sale"].ToString();
                            // The model is published with the entry's key as target handle id and
                            // no sender id.
                            UcfContext.EventAggregator.Publish(strategic,true,null,item.Key);
                            break;
                        }
                    }
                }
            }
        }

        #endregion

        #region Implementation of IHandle<in StrategicModel>

        /// <summary>
        /// Saves Greek parameters edited in the settings dialog. The matching strategy's dividend,
        /// expiration offset and risk-free rate are updated in memory. All five parameters are
        /// written to the stored strategy, and the list is then refreshed from page 1.
        /// </summary>
        public void MsgHandle(StrategicModel value, string srcHandleID = null)
        {
            // Only the StrategicPortfolioManagementGreekSetting sender is accepted; a null sender
            // is ignored.
            if (srcHandleID == null || !srcHandleID.Equals("StrategicPortfolioManagementGreekSetting"))
            {
                return;
            }
            // Nothing is saved during a rebuild or when no strategy matches.
            if (allowUpdateStrategicsTick && Strategics != null && Strategics.Count > 0)
            {
                foreach (var strategicModel in Strategics)
                {
                    if (strategicModel.StrategicNo == value.StrategicNo)
                    {
                        // Volatility type and own volatility are not copied to the in-memory
                        // model; they reach the grid through the refresh below, which reads them
                        // back from storage.
                        strategicModel.d_dividend = value.d_dividend;
                        strategicModel.d_expirationTime = value.d_expirationTime;
                        strategicModel.d_riskFreeRate = value.d_riskFreeRate;
                        Strategy strategy = ClientStrategyCRUD.SelectStrategyByStrategyId(value.StrategicNo);
                        strategy.d_dividend = value.d_dividend;
                        strategy.d_expirationTime = value.d_expirationTime;
                        strategy.d_riskFreeRate = value.d_riskFreeRate;
                        strategy.volatility_type = value.volatility_type;
                        strategy.self_volatility = value.self_volatility;
                        // Stored as local time text in yyyy-MM-dd HH:mm:ss form.
                        strategy.update_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        ClientStrategyCRUD.updateStrategyGreekByStrategyId(strategy);
                        // Queues the refresh; the loop stops at the first strategy with this
                        // number.
                        freashRecord();
                        break;
                    }
                }
            }
        }

        #endregion
    }
}
