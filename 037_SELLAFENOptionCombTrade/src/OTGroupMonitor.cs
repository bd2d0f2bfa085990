/*
 * Keeps the option and underlying groups being watched, lets the user add, delete, clear and sort
 * the codes of the selected group, and draws a payoff chart plus a set of tick charts for it.
 * Every edit follows the same path: it changes the selected OTGroupItem through GroupManager,
 * rebuilds AllGroupCodeInfos, resets SelectedGroupCode, and queues an event. The event handler
 * then chains cache update → EventClearChart → CheckSwitchGroup → EventUpdateChart →
 * QueryOtChartDatas. A timer also queues EventUpdateChart, every 3 seconds in trading time and
 * every minute otherwise. SetContainer must run first, because it wires the handlers, creates the
 * charts and loads the groups that all the other members use.
 */
using SELLAFEN.CalculateModule;
using SELLAFEN.OptionCombTrade.Themes;
using HSUCF.Log;
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Timers;
using System.Windows.Input;
using System.Windows.Media;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 监控分组区域
    /// </summary>
    public class OTGroupMonitor : Region
    {
        #region 加组添加标的的窗口
        /// <summary>
        /// 添加标的窗口
        /// </summary>
        public class AddSubjectWindow : Editor
        {
            /// <summary>
            /// 标的集合
            /// </summary>
            public ObservableCollection<OTSubjectCode> UnderlyingCodes
            {
                // Filled by InitWindow from the parent's subject monitor region; an empty
                // collection is put in its place when that region has none.
                get { return GetValue<ObservableCollection<OTSubjectCode>>(() => UnderlyingCodes); }
                set { SetValue(() => UnderlyingCodes, value); }
            }

            /// <summary>
            /// 选择的标的
            /// </summary>
            public OTSubjectCode SelectedUnderlying
            {
                // Set by InitWindow to the first underlying, or null when there are none, which
                // Validate then rejects.
                get { return GetValue<OTSubjectCode>(() => SelectedUnderlying); }
                set { SetValue(() => SelectedUnderlying, value); }
            }

            /// <summary>
            /// 是否买入
            /// </summary>
            public bool IsBuy
            {
                get { return GetValue<bool>(() => IsBuy); }
                set { SetValue(() => IsBuy, value); }
            }

            /// <summary>
            /// 是否卖出
            /// </summary>
            public bool IsSell
            {
                get { return GetValue<bool>(() => IsSell); }
                set { SetValue(() => IsSell, value); }
            }

            /// <summary>
            /// 金额
            /// </summary>
            public int Amount
            {
                // Number of lots to add; Validate refuses zero or negative values.
                get { return GetValue<int>(() => Amount); }
                set { SetValue(() => Amount, value); }
            }

            /// <summary>
            /// 初始化
            /// </summary>
            public void InitWindow()
            {
                // InitWindow reads Container, so SetContainer must be called before it, as
                // OnOpenSubjectWindow does; any container that is not an OptionGroupTrade makes
                // the next line fail.
                OptionGroupTrade optionGroupTrade = this.Container as OptionGroupTrade;
                var SubjectMonitor = optionGroupTrade.SubjectMonitorRegion;
                UnderlyingCodes = SubjectMonitor.SubjectCodeInfos;
                // The fallback keeps FirstOrDefault below from running on null.
                if (UnderlyingCodes == null)
                {
                    UnderlyingCodes = new ObservableCollection<OTSubjectCode>();
                }
                SelectedUnderlying = UnderlyingCodes.FirstOrDefault();

                // Starts every dialog as a buy of one lot; IsSell is not set here.
                IsBuy = true;
                Amount = 1;
            }

            /// <summary>
            /// 取消command
            /// </summary>
            public ICommand CancelCommand
            {
                // Reports a negative dialog result without touching any group.
                get { return new RelayCommand(() => this.DialogResult = false); }
            }

            /// <summary>
            /// 校验
            /// </summary>
            /// <returns></returns>
            public override bool Validate()
            {
                // Fails quietly, with no message, when nothing is selected or the amount is not
                // positive.
                if (Amount <= 0 || SelectedUnderlying == null)
                {
                    return false;
                }

                var monitor = (this.Container as OptionGroupTrade).GroupMonitorRegion;
                if (monitor != null)
                {
                    // Scans the codes of every group. A conflict is the same code already present
                    // with a direction opposite to the one chosen. Example: underlying X sits in a
                    // group as Buy and the user adds X as Sell → message, false. Entries with no
                    // direction set never conflict.
                    bool bConflict = false;
                    EntrustBS entrustBs = IsBuy ? EntrustBS.Buy : EntrustBS.Sell;
                    foreach (OTGroupCode item in monitor.AllGroupCodeInfos)
                    {
                        if (item.GroupCode == SelectedUnderlying.SubjectCode)
                        {
                            if (item.BSDirection.HasValue)
                            {
                                if (item.BSDirection.Value != entrustBs)
                                {
                                    bConflict = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (bConflict)
                    {
                        (this.Container as QCControl).MessageBox.Show(string.Format("标的{0}的BS方向与期权已有的BS冲突。", SelectedUnderlying.SubjectCode));
                        return false;
                    }

                    // Validate also commits: on success the underlying goes into the currently
                    // selected group, with the chosen side and amount, before true is returned.
                    monitor.OnAdd(SelectedUnderlying, IsBuy ? EntrustBS.Buy : EntrustBS.Sell, Amount);
                    return true;
                }

                // Without a group monitor region there is nowhere to add, so the dialog stays
                // unconfirmed.
                return false;
            }
        }
        #endregion

        #region 加组持仓输入窗口
        /// <summary>
        /// 加组持仓输入窗口
        /// </summary>
        public class GroupHoldInputWindow : Editor
        {
            /// <summary>
            /// Set by InitHoldInputWindow; GroupSelected and Validate both read the group list
            /// through it.
            /// </summary>
            OTGroupMonitor monitor;
            /// <summary>
            /// The group whose values the dialog is showing. It is null until the first
            /// GroupSelected finishes and is used to write back that group's target and hedging
            /// amounts before another group is loaded.
            /// </summary>
            OTGroupItem SelectedGroupItem;
            /// <summary>
            /// 分组
            /// </summary>
            public OptionGroupID GroupID
            {
                get { return GetValue<OptionGroupID>(() => GroupID); }
                set { SetValue(() => GroupID, value); }
            }
            /// <summary>
            ///目标因子
            /// </summary>
            public int TargetValue
            {
                // Each change recomputes every code's LessAmount as EntrustAmount × target −
                // HoldAmount, floored at 0. Example: entrust 2, target 5, hold 7 → 3. Entrust 2,
                // target 3, hold 7 → −1, stored as 0.
                get { return GetValue<int>(() => TargetValue); }
                set {
                    SetValue(() => TargetValue, value);
                    if (this.GroupCodeInfos != null)
                    {
                        foreach (OTGroupCode groupCode in this.GroupCodeInfos)
                        {
                            groupCode.LessAmount = groupCode.EntrustAmount.GetValueOrDefault() * value - groupCode.HoldAmount;
                            if (groupCode.LessAmount < 0)
                            {
                                groupCode.LessAmount = 0;
                            }
                        }
                    }    
                }
            }
            /// <summary>
            /// The codes of the group being edited. GroupSelected rebuilds the list from the
            /// group's own OTGroupCode objects, so the hold and remaining amounts set here land on
            /// those objects.
            /// </summary>
            public ObservableCollection<OTGroupCode> GroupCodeInfos
            {
                get { return GetValue<ObservableCollection<OTGroupCode>>(() => GroupCodeInfos); }
                set { SetValue(() => GroupCodeInfos, value); }
            }

            /// <summary>
            /// 对冲的标的集合
            /// </summary>
            public ObservableCollection<OTSubjectCode> HedgingCodeInfos
            {
                // One shared set of underlyings for the whole dialog, built on first use from the
                // selected option class. Its amounts are reset and reloaded on each group switch.
                get { return GetValue<ObservableCollection<OTSubjectCode>>(() => HedgingCodeInfos); }
                set { SetValue(() => HedgingCodeInfos, value); }
            }
            /// <summary>
            /// 构造函数
            /// </summary>
            public GroupHoldInputWindow()
            {

            }

            /// <summary>
            /// 初始化
            /// </summary>
            /// <param name="groupMonitor"></param>
            public void InitHoldInputWindow(OTGroupMonitor groupMonitor)
            {
                // GroupID comes from the monitor's selected group, or Group1 when none is
                // selected; the target value is read from that same selected group.
                this.monitor = groupMonitor;

                if (groupMonitor != null && groupMonitor.GroupManager.SelectedGroupItem != null)
                {
                    this.GroupID = groupMonitor.GroupManager.SelectedGroupItem.GroupID;
                }
                else
                {
                    this.GroupID = OptionGroupID.Group1;
                }
                if (groupMonitor != null)
                {
                    this.TargetValue = groupMonitor.GroupManager.SelectedGroupItem.TargetValue;
                }
                else
                {
                    this.TargetValue = 0;
                }

                //将每个分组内的对冲标的复制一份到临时变量中

                foreach (var groupItem in monitor.GroupManager.GroupsList)
                {
                    // Each group's temporary list is cleared and refilled from CopyCode of every
                    // hedging underlying. The dialog then reads and writes these temporary
                    // entries, not UnderlyingCodeInfos. Clearing first keeps entries from piling
                    // up when the dialog is opened again.
                    if (groupItem.TmpUnderlyingCodeInfos == null)
                    {
                        groupItem.TmpUnderlyingCodeInfos = new List<OTHedgingUnderlyingCode>();
                    }
                    groupItem.TmpUnderlyingCodeInfos.Clear();
                    groupItem.UnderlyingCodeInfos?.ForEach(p =>
                    {
                        groupItem.TmpUnderlyingCodeInfos.Add(p.CopyCode());
                    });
                }

                // Loads the group chosen above into the dialog.
                GroupSelected();
            }
            /// <summary>
            /// 取消command
            /// </summary>
            public ICommand CancelCommand
            {
                get { return new RelayCommand(() => this.DialogResult = false); }
            }
            /// <summary>
            /// 组别切换Command
            /// </summary>
            public ICommand GroupSelectedCommand
            {
                // Runs GroupSelected for whatever GroupID is set at the moment the command fires.
                get { return new RelayCommand(GroupSelected); }
            }

            /// <summary>
            /// 期权对冲标的数量变化command
            /// </summary>
            public ICommand OTOptionHedgingAmountChangedCommand
            {
                // Recomputes the remaining amount of one hedging underlying after its amount is
                // edited.
                get { return new RelayCommand<OTSubjectCode>(OTGroupHedgingAmountChanged); }
            }

            /// <summary>
            /// Switches the dialog to the group in GroupID. It saves the old group's target, loads
            /// the new group's target and holdings, saves the old group's hedging amounts, and then
            /// loads the new group's amounts. The old values must be stored before the loop below
            /// overwrites the shared HedgingCodeInfos.
            /// </summary>
            private void GroupSelected()
            {
                // Stays null when no option class is selected, so no group codes are shown in that
                // case.
                this.GroupCodeInfos = null;
                if (this.SelectedGroupItem != null)
                {
                    // Saved before TargetValue is replaced by the new group's value; otherwise an
                    // edit to the old group's target would be lost.
                    this.SelectedGroupItem.TargetValue = this.TargetValue;
                }
                OTGroupItem item = monitor.GroupManager.GroupsList.FirstOrDefault(c => c.GroupID == this.GroupID);

                if (item != null)
                {
                    // GroupCodeInfos is null at this point, so the setter's LessAmount pass does
                    // nothing; the loop below does that work instead.
                    this.TargetValue = item.TargetValue;
                    //初始化期权持仓量
                    OTOptionManager optionManager = ((OptionGroupTrade)monitor.Container).OptionManager;
                    if (optionManager != null && optionManager.SelOptionClass != null)
                    {
                        List<OTSubjectCode> subjectCodeInfos = optionManager.SelOptionClass.UnderlyingCodes;
                        var codeInfos = new ObservableCollection<OTGroupCode>();
                        foreach (var groupCode in item.GroupCodeInfos)
                        {
                            // The hold is reset and then taken from the side matching the code's
                            // direction. Options use the option's buy or sell hold. Underlyings
                            // are looked up by code among the option class's underlyings, and a
                            // code that is not found keeps 0.
                            groupCode.HoldAmount = 0;
                            //初始化期权的持仓量
                            if (groupCode.CodeType == OptionGroupCodeType.Option)
                            {
                                groupCode.HoldAmount = groupCode.BSDirection == EntrustBS.Buy ? groupCode.Option.BuyHoldAmount : groupCode.Option.SellHoldAmount;
                            }
                            else
                            {
                                if (subjectCodeInfos != null)
                                {
                                    var codeInfo = subjectCodeInfos.FirstOrDefault(p => p.SubjectCode == groupCode.GroupCode);
                                    if (codeInfo != null)
                                    {
                                        groupCode.HoldAmount = groupCode.BSDirection == EntrustBS.Buy ? (int)codeInfo.BuyHoldAmount : (int)codeInfo.SellHoldAmount;
                                    }
                                }
                            }

                            // Same rule as the TargetValue setter, using the target just loaded.
                            groupCode.LessAmount = groupCode.EntrustAmount.GetValueOrDefault() * this.TargetValue - groupCode.HoldAmount;
                            if (groupCode.LessAmount < 0)
                            {
                                groupCode.LessAmount = 0;
                            }
                            codeInfos.Add(groupCode);
                        }
                        this.GroupCodeInfos = codeInfos;
                    }

                    if (this.HedgingCodeInfos == null)
                    {
                        this.HedgingCodeInfos = new ObservableCollection<OTSubjectCode>();
                        optionManager?.SelOptionClass?.UnderlyingCodes?.ForEach(c=> HedgingCodeInfos.Add(c));
                    }
                    // SelectedGroupItem is still the previous group here, so its temporary hedging
                    // entries receive the amounts the user typed. On the first load it is null and
                    // nothing is saved.
                    this.ReInitIV_Hedging(this.SelectedGroupItem); //修正对冲手数，保证对冲手数在以往的策略里是正确的
                    foreach (var code in this.HedgingCodeInfos)
                    {
                        // Every underlying is reset first, so an underlying with no entry in the
                        // new group shows zero instead of the previous group's amount.
                        code.SelectCode = false;
                        code.HedgingAmount = 0;
                        code.LessAmount = 0;
                        OTHedgingUnderlyingCode hedgingUnderlyingCode = item.TmpUnderlyingCodeInfos.FirstOrDefault(p => p.SubjectCode == code.SubjectCode);
                        if (hedgingUnderlyingCode != null)
                        {
                            code.HedgingAmount = hedgingUnderlyingCode.GetHedgingAmount();  
                            OTGroupHedgingAmountChanged(code);
                        }
                    }


                    // Only now does the new group become the one that later saves and Validate
                    // write back to.
                    this.SelectedGroupItem = item;
                }



            }


            /// <summary>
            /// 修正iv对冲参数，保证对冲手数在持有期权手数正确的情况下，对冲方向、手数符合策略
            /// </summary>
            /// <param name="item"></param>
            private void ReInitIV_Hedging(OTGroupItem item)
            {
                // Null on the first load, before any group has been shown.
                if (item == null)
                {
                    return;
                }

                // Writes each underlying's dialog amount into the matching temporary entry of the
                // given group. Underlyings with no entry in that group are not written back.
                foreach (var code in this.HedgingCodeInfos)
                {
                    OTHedgingUnderlyingCode hedgingUnderlyingCode = item.TmpUnderlyingCodeInfos.FirstOrDefault(p => p.SubjectCode == code.SubjectCode);
                    if (hedgingUnderlyingCode != null)
                    {
                        hedgingUnderlyingCode.UpdateHold(code.HedgingAmount);
                    }
                }
            }
            /// <summary>
            /// 对冲标的数量变化command
            /// </summary>
            /// <param name="hedingCode"></param>
            private void OTGroupHedgingAmountChanged(OTSubjectCode hedingCode)
            {
                // The sign of HedgingAmount gives the side: positive is buy and negative is sell.
                // The remaining amount is the absolute amount minus the hold on that side, floored
                // at 0. Example: −5 with sell hold 2 → 3. +4 with buy hold 6 → −2, stored as 0.
                if (hedingCode == null)
                    return;

                if (hedingCode.HedgingAmount == 0)
                {
                    hedingCode.LessAmount = 0;
                }
                else if (hedingCode.HedgingAmount < 0)
                {
                    //变化为负数时，还有的对冲量=对冲数 -  当前持仓量
                    hedingCode.LessAmount = -hedingCode.HedgingAmount - (int)hedingCode.SellHoldAmount;
                }
                else
                {
                    //变化为正数时，还有的对冲量=对冲数 -  当前持仓量
                    hedingCode.LessAmount = hedingCode.HedgingAmount - (int)hedingCode.BuyHoldAmount;
                }
                if (hedingCode.LessAmount < 0)
                {
                    hedingCode.LessAmount = 0;
                }

            }
            /// <summary>
            /// 校验
            /// </summary>
            /// <returns></returns>
            public override bool Validate()
            {
                //校验是否有空单对冲
                QCControl container = this.Container as QCControl;
                // Stock and futures underlyings may only be hedged by buying, so any negative
                // amount on them stops the save with a warning.
                if (container != null)
                {
                    foreach (var code in this.HedgingCodeInfos)
                    {
                        if (code.MarketType == OptionCombConstant.MARKETTYPE_STK || code.MarketType == OptionCombConstant.MARKETTYPE_FUT)
                        {
                            if (code.HedgingAmount < 0)
                            {
                                container.MessageBox.Show("iv和跨式-针对标的对冲只能是买入", "提示信息", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                                return false;
                            }
                        }

                    }
                }
                else
                {
                    // Reached only when the dialog's container is not a QCControl.
                    System.Windows.MessageBox.Show("系统内部异常");
                    return false;
                }

                // Commit step. The shown group's hedging amounts and target are stored first, so
                // the loop below also sees the values still on screen.
                ReInitIV_Hedging(this.SelectedGroupItem);
                if (this.SelectedGroupItem != null)
                {
                    this.SelectedGroupItem.TargetValue = this.TargetValue;
                }
                //更新持有量
                foreach (OTGroupItem item in this.monitor.GroupManager.GroupsList)
                {
                    // For every group, each code's hold is set to EntrustAmount × the group's
                    // target. Example: entrust 2, target 3 → hold 6. The group's hedging
                    // underlyings and hedging summary are then updated from the new holds.
                    foreach (OTGroupCode groupCode in item.GroupCodeInfos)
                    {
                        groupCode.UpdateHold(groupCode.EntrustAmount.GetValueOrDefault() * item.TargetValue, true);
                    }

                    item.UpdateHedgingUnderlyingCode();
                    item.UpdateGroupSummaryHedging(item.GroupCodeInfos);
                }

                ((OptionGroupTrade)(monitor.Container)).HedgingUnderlyingMonitorRegion.UpdateHedgingUnderlyingCode();
                // Reached only after every group and the hedging monitor region have been
                // refreshed.
                return true;
            }
        }
        #endregion

        /// <summary>
        /// 事件编号
        /// </summary>
        const int EventUpdateGroupItem = 1;
        /// <summary>
        /// Event numbers handled by OEventQueue_OnEventCallBackEventHandler. 1 refreshes one
        /// group's chart cache and posts 2. 2 rebuilds the charts and posts 3. 3 pulls fresh chart
        /// data. 4 refreshes the cache of every group.
        /// </summary>
        const int EventClearChart = 2;
        const int EventUpdateChart = 3;
        const int EventUpdateData = 4;

        /// <summary>
        /// Stopped while chart work runs and restarted afterwards. QueryOtChartDatas switches its
        /// interval between 3000 and 60000 ms depending on trading time.
        /// </summary>
        System.Timers.Timer timer1;
        void Timer1_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The timer only queues an event; all chart work runs through the event queue handler.
            EventQueue.AddEvent(EventUpdateChart, null);
        }

        /// <summary>
        /// Environment.TickCount at the last payoff change, used to throttle UpdatePayoffData to
        /// one recompute per minute. Setting it to 0 lets the next call through on any machine that
        /// has been up for over a minute.
        /// </summary>
        int lastTime;
       


        /// <summary>
        /// Builds the two tick charts, registers the four events and the queue callback, and
        /// prepares the timer. The timer is not started here; CheckSwitchGroup starts it.
        /// </summary>
        public OTGroupMonitor()
        {
            InputBtnEnable = true;
            lastTime = 0;

            this.IVTickChart = new OTVolatilityTickChart();
            this.PNLTickChart = new OTPNLTickChart();
            this.TickCharts = new List<ITickChart>() { IVTickChart, PNLTickChart };

            this.PayOffName = "损益";
            this.PayOffColor = Colors.White;

            this.EventQueue = new OEventQueue();
            this.EventQueue.RegisterEventOnce(EventUpdateGroupItem);
            this.EventQueue.RegisterEventOnce(EventClearChart);
            this.EventQueue.RegisterEventOnce(EventUpdateChart);
            this.EventQueue.RegisterEventOnce(EventUpdateData);
            // Removing the handler before adding it keeps exactly one subscription.
            this.EventQueue.OnEventCallBack -= OEventQueue_OnEventCallBackEventHandler;
            this.EventQueue.OnEventCallBack += OEventQueue_OnEventCallBackEventHandler;

            timer1 = new System.Timers.Timer();
            timer1.Elapsed += Timer1_Elapsed;
            timer1.Interval = 3000;//3秒

            //清除在分组监控中的占用内存
            GcManager.ForcedFullGc();
       }

        // 各监控的自动状态
        bool _isAutoStatus = false;
        /// <summary>
        /// Four auto-monitor flags, set by AutoMonitorStatusUpdate: Group1 or any other group, each
        /// with GroupTrade or any other trade type.
        /// </summary>
        bool _isLockTStatus = false;
        bool _isRreviousStatus = false;
        bool _isLockTWatchStatus = false;

        // 是否锁定的锁定状态
        private bool IsGroupTradeMonitorLock { get; set; }
        /// <summary>
        /// Derived in AutoMonitorStatusUpdate: the trade lock ORs the two GroupTrade flags, and the
        /// watch lock ORs the other two flags.
        /// </summary>
        private bool IsGroupWatchMonitorLock { get; set; }

        public event OnGroupVolatilityChangedEventHandler GroupVolatilityChanged;
        public event OnGroupPayOffChangedEventHandler GroupPayOffChanged;
        public event Action<bool> OnLockTMonitorUpdate;
        public event Action<bool> OnAutoGroupTradeMonitorStatusUpdate;

        /// <summary>
        /// Fields behind the plain properties below. Unlike the GetValue/SetValue properties, these
        /// raise no change notice when assigned.
        /// </summary>
        OTGroupManager groupManager;
        /// <summary>
        /// Payoff per x value; SortedDictionary keeps the keys ascending, so the series points are
        /// added in order.
        /// </summary>
        SortedDictionary<double, double> payoffPointsDictionary;
        string payoffChartTitle;
        List<ITickChart> tickCharts;
        OEventQueue eventQueue;
        string payOffName;
        Color payOffColor;

        /// <summary>
        /// 自动交易强平监控的状态
        /// </summary>
        /// <param name="status">true自动开启，false关闭</param>
        public void AutoMonitorStatusUpdate(bool status, OptionGroupID groupID, OptioTradeType type)
        {
            // Maps group and type onto one flag. Group1 with GroupTrade sets _isAutoStatus, and
            // Group1 with any other type sets _isRreviousStatus. Another group with GroupTrade
            // sets _isLockTStatus, and with any other type sets _isLockTWatchStatus. Example:
            // Group2 GroupTrade true → the trade lock becomes true and the watch lock is
            // unchanged.
            if (groupID == OptionGroupID.Group1)
            {
                if (type == OptioTradeType.GroupTrade)
                {
                    _isAutoStatus = status; 
                }
                else
                {
                    _isRreviousStatus = status;
                }
            }
            else
            {
                if (type == OptioTradeType.GroupTrade)
                {
                    _isLockTStatus = status;
                }
                else
                {
                    _isLockTWatchStatus = status;
                }
            }

            IsGroupTradeMonitorLock = _isAutoStatus || _isLockTStatus;
            IsGroupWatchMonitorLock = _isRreviousStatus || _isLockTWatchStatus;

            // The trade lock goes to this event. The OR of all four flags goes to
            // OnLockTMonitorUpdate and to the parent's IsAutoStart_SubjectChange.
            OnAutoGroupTradeMonitorStatusUpdate(IsGroupTradeMonitorLock);

            if (OnLockTMonitorUpdate != null)
            {
                OnLockTMonitorUpdate(_isAutoStatus || _isLockTStatus || _isRreviousStatus || _isLockTWatchStatus);
            }

            //界面绑定
            if (this.Container is OptionGroupTrade parent)
            {
                parent.GroupTradeMonitorRegion.IsAutoStart_SubjectChange = _isAutoStatus || _isLockTStatus || _isRreviousStatus || _isLockTWatchStatus;
            }
        }



        /// <summary>
        /// 取消所有自动强平监控
        /// </summary>
        public void StopAllAutoTrade()
        {
            // Calls OnStop on the auto trade monitor of each group, selected or not.
            foreach (var groupItem in this.GroupManager.GroupsList)
            {
                // 停止自动强平监控
                groupItem.AutoTradeMonitorGroup.OnStop();
            }
        }

        /// <summary>
        /// 初始化组的监控
        /// </summary>
        public void InitGroupMonitor()
        {
            // Does nothing unless the container is an OptionGroupTrade.
            if (!(this.Container is OptionGroupTrade parent)) return;


            //注意，切换标的的时候，需要回收、重置该合法标的代码集合
            parent.OptionManager.OnCheckOptionCode -= parent.GroupMonitorRegion.OnModifyOption;
            // The option-check handler is the parent's GroupMonitorRegion, not necessarily this
            // instance. Removing each handler before adding it keeps re-initialisation from
            // subscribing twice.
            parent.OptionManager.OnCheckOptionCode += parent.GroupMonitorRegion.OnModifyOption;

            parent.OptionManager.OnOptionExpirationChange -= OptionExpirationChange;
            parent.OptionManager.OnOptionExpirationChange += OptionExpirationChange;

            // GroupManager is created only once, but InitGroup runs on every call.
            if (GroupManager == null)
            {
                GroupManager = new OTGroupManager();
            }
            GroupManager.InitGroup(this.Container);
            //设置自动交易监控的分组
            this.SelectedAutoTradeMonitor = GroupManager.SelectedGroupItem.AutoTradeMonitorGroup;


            // The property is set to null before the new list, so it always passes through a
            // different value, even if the same collection comes back.
            AllGroupCodeInfos = null;
            AllGroupCodeInfos = GroupManager.GetAllGroupCodeInfos();
            //设置选中的分组
            SelectedGroupCode = GroupManager.GetResetSelectGroupCode();
            // Rebuilds the payoff and tick charts for the selected group and starts the refresh
            // timer.
            CheckSwitchGroup();
        }

        /// <summary>
        /// Codes of all groups in GroupManager's sort order. Every edit rebuilds this list in full.
        /// </summary>
        public ObservableCollection<OTGroupCode> AllGroupCodeInfos
        {
            get { return GetValue<ObservableCollection<OTGroupCode>>(() => AllGroupCodeInfos); }
            set { SetValue(() => AllGroupCodeInfos, value); }
        }

        /// <summary>
        ///管理
        /// </summary>
        public OTGroupManager GroupManager
        {
            // Null until InitGroupMonitor first runs.
            get => groupManager; set => groupManager = value;
        }
        /// <summary>
        /// 选中的分组合约
        /// </summary>
        public OTGroupCode SelectedGroupCode
        {
            // The row last chosen; OnSelectedGroupChanged switches the selected group to this
            // row's GroupID.
            get { return GetValue<OTGroupCode>(() => SelectedGroupCode); }
            set { SetValue(() => SelectedGroupCode, value); }
        }


        [JsonIgnore]
        public OTAutoTradeMonitor SelectedAutoTradeMonitor
        {
            // Auto trade monitor of the selected group; it is set to null and then reassigned
            // whenever the group changes.
            get { return GetValue<OTAutoTradeMonitor>(() => SelectedAutoTradeMonitor); }
            set { SetValue(() => SelectedAutoTradeMonitor, value); }
        }

        public bool InputBtnEnable
        {
            get { return GetValue<bool>(() => InputBtnEnable); }
            set { SetValue(() => InputBtnEnable, value); }
        }


        /// <summary>
        /// Carries no JsonIgnore, unlike the chart members, so the last payoff points are part of
        /// what Save writes.
        /// </summary>
        public SortedDictionary<double, double> PayoffPointsDictionary
        {
            get => payoffPointsDictionary; set => payoffPointsDictionary = value;
        }

        [JsonIgnore]
        /// <summary>
        /// 图标题
        /// </summary>
        public string PayoffChartTitle
        {
            get => payoffChartTitle; set => payoffChartTitle = value;
        }

        [JsonIgnore]
        public OTVolatilityTickChart IVTickChart
        {
            get { return GetValue<OTVolatilityTickChart>(() => IVTickChart); }
            // Created once in the constructor; the setter is private.
            private set { SetValue(() => IVTickChart, value); }
        }

        [JsonIgnore]
        public OTPNLTickChart PNLTickChart
        {
            get { return GetValue<OTPNLTickChart>(() => PNLTickChart); }
            private set { SetValue(() => PNLTickChart, value); }
        }

        [JsonIgnore]
        public List<ITickChart> TickCharts
        {
            // Holds the IV and PNL tick charts; the chart methods walk this list so that both are
            // always handled together.
            get => tickCharts; set => tickCharts = value;
        }

        [JsonIgnore]
        public PlotModel PayOffChart
        {
            get { return GetValue<PlotModel>(() => PayOffChart); }
            // Null until CreateCharts runs; InitializePayoff and UpdateOtChartData return early
            // while it is null.
            private set { SetValue(() => PayOffChart, value); }
        }

        [JsonIgnore]
        public OEventQueue EventQueue
        {
            get => eventQueue; set => eventQueue = value;
        }

        public string PayOffName
        {
            // Used as the title of the payoff series; the constructor sets it.
            get => payOffName; set => payOffName = value;
        }
        public Color PayOffColor
        {
            get => payOffColor; set => payOffColor = value;
        }

        [JsonIgnore]
        /// <summary>
        /// 添加标的的Command
        /// </summary>
        public ICommand AddSubjectCommand
        {
            // Each read of a command property builds a new RelayCommand around the matching
            // method.
            get { return new RelayCommand(OnOpenSubjectWindow); }
        }

        [JsonIgnore]
        /// <summary>
        /// 删除标的的Command
        /// </summary>
        public ICommand DeleteSubjectCommand
        {
            get { return new RelayCommand(OnDelete); }
        }

        [JsonIgnore]
        /// <summary>
        /// 清除的Command
        /// </summary>
        public ICommand ClearCommand
        {
            get { return new RelayCommand(OnClear); }
        }



        [JsonIgnore]
        /// <summary>
        /// 分组里的 期权或标的数量变化
        /// </summary>
        public ICommand OTGroupCodeEntrustAmountChangedCommand
        {
            get { return new RelayCommand(OTGroupCodeEntrustAmountChanged); }
        }
        [JsonIgnore]
        /// <summary>
        /// 分组变化Command
        /// </summary>
        public ICommand SelectedGroupCodeChangeCommand
        {
            get { return new RelayCommand(OnSelectedGroupChanged); }
        }
        [JsonIgnore]
        /// <summary>
        /// 排序Command
        /// </summary>
        public ICommand SortCommand
        {
            get { return new RelayCommand<string>(OnSort); }
        }

        [JsonIgnore]
        /// <summary>
        /// 持仓输入Command
        /// </summary>
        public ICommand OpenGroupHoldInputCommand
        {
            get { return new RelayCommand(OnOpenGroupHoldInputWindow); }
        }

  


        /// <summary>
        /// 加组时添加标的
        /// </summary>
        public void OnOpenSubjectWindow()
        {
            // Opens the add-underlying dialog. The window gets its container before InitWindow,
            // because InitWindow reads it. Adding happens inside the dialog's Validate.
            dynamic parameters = new System.Dynamic.ExpandoObject();
            parameters.ResizeMode = System.Windows.ResizeMode.NoResize;
            parameters.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            parameters.Title = "添加标的";
            OptionGroupTrade parent = this.Container as OptionGroupTrade;
            AddSubjectWindow win = new AddSubjectWindow();
            win.SetContainer(parent);
            win.InitWindow();
            WindowHelper.ShowDialog(parent.WindowType, win, OptionCombTradeThemeKeys.OTGroupAddSubjectRegionTemplateKey, parameters, parent.Owner);
        }

        /// <summary>
        /// 加组添加标的
        /// </summary>
        /// <param name="subjectCode"></param>
        /// <param name="entrustBS"></param>
        /// <param name="amount"></param>
        public void OnAdd(OTSubjectCode subjectCode, EntrustBS entrustBS, int amount)
        {
            // Adds to the selected group and then runs the shared refresh: rebuild the list, reset
            // the selected row, and queue EventUpdateGroupItem for the chart cache.
            GroupManager.SelectedGroupItem.OnAdd(subjectCode, entrustBS, amount);

            AllGroupCodeInfos = null;
            AllGroupCodeInfos = GroupManager.GetAllGroupCodeInfos();
            SelectedGroupCode = GroupManager.GetResetSelectGroupCode();
            EventQueue.AddEvent(EventUpdateGroupItem, GroupManager.SelectedGroupItem);
        }

        /// <summary>
        /// 修改期权的是否存在与监控列表
        /// </summary>
        ///  <param name="optionCode">期权</param>
        ///  <param name="bChecked">true 添加，false 删除</param>
        public void OnModifyOption(OTOptionCode optionCode, EntrustBS entrustBS, bool bChecked, int entrustAmount = 1)
        {
            System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
            stopwatch.Start();


            // A check adds the option to the selected group with entrustAmount lots (default 1),
            // and an uncheck removes it. Each path ends in the same list refresh and cache event,
            // except the rejected case, which returns first.
            if (bChecked)
            {
                //判断查找是否存在同BS反向的期权，如果存在，则不允许添加
                if (CheckExistOption(optionCode, entrustBS))
                {
                    (this.Container as QCControl).MessageBox.Show(string.Format("该合约已存在，不能添加。"));
                    // Unticks the checkbox the user just ticked, so the option list does not show
                    // an option the group refused.
                    if (entrustBS == EntrustBS.Buy)
                    {
                        optionCode.SelectBuy = false;
                    }
                    else
                    {
                        optionCode.SelectSell = false;
                    }
                    return;
                }


                GroupManager.SelectedGroupItem.OnAdd(optionCode, entrustBS, entrustAmount);
            }
            else
            {
                GroupManager.SelectedGroupItem.OnDelete(optionCode);
            }
            AllGroupCodeInfos = null;
            AllGroupCodeInfos = GroupManager.GetAllGroupCodeInfos();
            SelectedGroupCode = GroupManager.GetResetSelectGroupCode();
            EventQueue.AddEvent(EventUpdateGroupItem, GroupManager.SelectedGroupItem);

            stopwatch.Stop();
        }

        /// <summary>
        /// 判断组内某个期权是否存在反向
        /// </summary>
        /// <param name="optionCode">期权</param>
        /// <param name="entrustBS">方向</param>
        /// <returns></returns>
        public bool CheckExistOption(OTOptionCode optionCode, EntrustBS entrustBS)
        {
            // Only groups other than the selected one are searched. A match is the same option
            // code with a direction different from entrustBS. Because BSDirection is nullable, an
            // entry with no direction also differs. Example: option held as Sell in Group2 and
            // added as Buy to Group1 → true. The same direction in another group is allowed.
            foreach (OTGroupItem group in GroupManager.GroupsList)
            {
                if (group == GroupManager.SelectedGroupItem) continue;

                OTGroupCode findOptionCode = group.GroupCodeInfos.FirstOrDefault(q => q.GroupCode == optionCode.OptionCode);
                if (findOptionCode != null)
                {
                    if (findOptionCode.BSDirection != entrustBS)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private void OnDelete()
        {
            // Removal is decided by the selected group's own parameterless OnDelete; the list and
            // charts are then refreshed as for any edit.
            GroupManager.SelectedGroupItem.OnDelete();

            AllGroupCodeInfos = null;
            AllGroupCodeInfos = GroupManager.GetAllGroupCodeInfos();
            SelectedGroupCode = GroupManager.GetResetSelectGroupCode();
            EventQueue.AddEvent(EventUpdateGroupItem, GroupManager.SelectedGroupItem);
        }

        /// <summary>
        /// 清除
        /// </summary>
        public void OnClear()
        {
            // Empties the selected group and the hedging underlying monitor region. The chart
            // clear is queued before the cache update so the old chart is dropped first.
            GroupManager.SelectedGroupItem.OnClear();

            AllGroupCodeInfos = null;
            AllGroupCodeInfos = GroupManager.GetAllGroupCodeInfos();
            SelectedGroupCode = GroupManager.GetResetSelectGroupCode();

            ((OptionGroupTrade)this.Container).HedgingUnderlyingMonitorRegion?.ClearHedgingUnderlying();

            EventQueue.AddEvent(EventClearChart, null);
            EventQueue.AddEvent(EventUpdateGroupItem, GroupManager.SelectedGroupItem);
        }

        /// <summary>
        /// 加组时组内的期权手数或者标的手数变化
        /// </summary>
        void OTGroupCodeEntrustAmountChanged()
        {
            // Recomputes the group's summary amounts before the cache is rebuilt from them.
            this.GroupManager.SelectedGroupItem.UpdateGroupSummaryAmount();
            this.EventQueue.AddEvent(EventUpdateGroupItem, GroupManager.SelectedGroupItem);
        }

        /// <summary>
        /// 切换组
        /// </summary>
        public void OnSelectedGroupChanged()
        {
            // Does nothing when no row is selected.
            if (this.SelectedGroupCode == null) return;

            if (GroupManager.SelectedGroupChanged(SelectedGroupCode.GroupID))
            {
                // The monitor is set to null first so the property changes even if the same object
                // is set again.
                this.SelectedAutoTradeMonitor = null;
                this.SelectedAutoTradeMonitor = GroupManager.SelectedGroupItem.AutoTradeMonitorGroup;
                //改变分组的数据

                ((OptionGroupTrade)Container).HedgingUnderlyingMonitorRegion.GetHedgingUnderlyingCode();
                //刷新折线图
                EventQueue.AddEvent(EventClearChart, null);


                ((OptionGroupTrade)Container).GroupHedgingSettingRegion.SelectHedgingGroup = GroupManager.SelectedGroupItem;
            }
            // Runs whether or not the group changed, so IsAutoComTwoStart always mirrors whether
            // the selected group's auto monitor has started.
            if (((OptionGroupTrade)(this.Container)) != null)
            {
                if (this.GroupManager.SelectedGroupItem.AutoTradeMonitorGroup.IsStart)
                {
                    ((OptionGroupTrade)(this.Container)).GroupTradeMonitorRegion.IsAutoComTwoStart = true;
                }
                else
                {
                    ((OptionGroupTrade)(this.Container)).GroupTradeMonitorRegion.IsAutoComTwoStart = false;
                }
            }
        }

        void OnSort(string c)
        {
            // Choosing the current key again flips the order; a new key is set and the existing
            // order flag is kept. Example: sorting by one column twice sets that key and then
            // reverses it.
            if (c == GroupManager.SortedKey)
            {
                GroupManager.IsSortedByOrder = !GroupManager.IsSortedByOrder;
            }
            else
            {
                GroupManager.SortedKey = c;
            }

            AllGroupCodeInfos = null;
            AllGroupCodeInfos = GroupManager.GetAllGroupCodeInfos();
            SelectedGroupCode = GroupManager.GetResetSelectGroupCode();
        }

        /// <summary>
        /// 输入持仓
        /// </summary>
        public void OnOpenGroupHoldInputWindow()
        {
            // Opens the hold-input dialog. InitHoldInputWindow needs both the container and this
            // monitor. Changes apply in the dialog's Validate.
            dynamic parameters = new System.Dynamic.ExpandoObject();
            parameters.ResizeMode = System.Windows.ResizeMode.NoResize;
            parameters.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            parameters.Title = "持仓输入";
            OptionGroupTrade parent = this.Container as OptionGroupTrade;
            GroupHoldInputWindow win = new GroupHoldInputWindow();
            win.SetContainer(parent);
            win.InitHoldInputWindow(this);
            WindowHelper.ShowDialog(parent.WindowType, win, OptionCombTradeThemeKeys.OTGroupHoldInputRegionTemplateKey, parameters, parent.Owner);
        }

        /// <summary>
        /// 过期权到期时处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="selOptionExpirations"></param>
        void OptionExpirationChange(object sender, List<OptionExpiration> selOptionExpirations)
        {
            // Using |= instead of || makes every group clear its expired options, even after one
            // has already reported a change.
            bool changed = false;
            GroupManager.GroupsList.ForEach(p =>
            {
                changed |= p.ClearExpirationGroup(selOptionExpirations);
            });

            // The list and charts are rebuilt only when at least one group removed something.
            if (changed)
            {
                AllGroupCodeInfos = null;
                AllGroupCodeInfos = GroupManager.GetAllGroupCodeInfos();
                SelectedGroupCode = GroupManager.GetResetSelectGroupCode();

                EventQueue.AddEvent(EventClearChart, null);
            }
        }
        /// <summary>
        /// Handler for the group trade region's hold updates. It finds the group whose numeric ID
        /// matches the trade code and passes that group's UpdateArbitrageHold result to the option
        /// manager under the trade code's GroupCode. Unknown groups and null input are ignored.
        /// </summary>
        void ArbitrageHold_Update(OTGroupTradeCode groupTradeCode, int groupId)
        {
            if (groupTradeCode == null)
            {
                return;
            }

            OTGroupItem findGroupItem = GroupManager.GroupsList.FirstOrDefault(p => groupTradeCode.GroupID == (int)p.GroupID);
            if (findGroupItem == null)
            {
                return;
            }

            (this.Container as OptionGroupTrade).OptionManager.AddArbitrageHoldHandler(groupTradeCode.GroupCode, findGroupItem.UpdateArbitrageHold(findGroupItem.GroupCodeInfos, groupTradeCode, groupId));
        }

        #region 各图表显示数据
        public void CreateCharts()
        {
            // Axes[0] is the bottom x axis and Axes[1] is the left payoff axis; UpdateOtChartData
            // addresses both by index, so this order must not change. Annotations[0] is a vertical
            // marker that starts hidden with thickness 0.
            this.PayOffChart = new PlotModel() { };
            PayOffChart.Axes.Add(new LinearAxis { Position = AxisPosition.Bottom, IsZoomEnabled = false, IsPanEnabled = false, TickStyle = TickStyle.None });
            PayOffChart.Axes.Add(new LinearAxis()
            {
                Position = AxisPosition.Left,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                TickStyle = TickStyle.None
            });
            PayOffChart.Annotations.Add(new OxyPlot.Annotations.LineAnnotation()
            {
                Type = OxyPlot.Annotations.LineAnnotationType.Vertical, Color = OxyColors.YellowGreen,
                X = 0,
                StrokeThickness = 0,
            });
            PayOffChart.IsLegendVisible = false;

            #region 图形样式
            //指定背景色
            PayOffChart.PlotAreaBackground = OxyColor.Parse("#272c30");

            //设置边框宽
            PayOffChart.PlotAreaBorderThickness = new OxyThickness(0, 0, 0, 0);

            //设置文本颜色，主要做全局性设置
            PayOffChart.TextColor = OxyColor.Parse(Colors.White.ToString());//文本颜色

            //设置背景色，主要做全局性设置
            PayOffChart.Background = OxyColor.Parse("#272c30");


            ////分别设置标题、副标题的颜色
            PayOffChart.TitleColor = OxyColor.Parse(Colors.White.ToString());
            PayOffChart.SubtitleColor = OxyColor.Parse(Colors.White.ToString());
            #endregion

            // The tick charts get today's trade periods only when an option class is selected and
            // periods exist; otherwise they are left uninitialised here.
            if (this.Container is OptionGroupTrade parent && parent.OptionManager.SelOptionClass != null)
            {
                TradePeriods tradePeriods = parent.OptionManager.SelOptionClass.GetTradePeriods(DateTime.Now);

                if (tradePeriods == null)
                {
                    return;
                }

                foreach (var item in this.TickCharts)
                {
                    item.InitChart(tradePeriods);
                }
            }

        }

        #endregion

        #region 更新分组内容
        /// <summary>
        /// 查询图表数据
        /// </summary>
        void QueryOtChartDatas()
        {

            // The timer is stopped while this runs, and the finally block restarts it on every
            // exit, including the early returns.
            try
            {
                timer1.Stop();

                OTGroupItem selectedGroupItem = this.GroupManager.SelectedGroupItem;
                if (selectedGroupItem == null)
                {
                    return;
                }
                List<OTGroupCode> groupCodes = selectedGroupItem.GetGroupCodesList();
                if (groupCodes == null || groupCodes.Count == 0)
                {
                    return;
                }

                //更新图标显示的损益数据
                bool bChanged = UpdatePayoffData(groupCodes);

                // 获取分钟级数据时间判断是否在交易时间，不在时间内不做处理
                bool bReadyForTradeChartData = false;
                // A null here means the container is not an OptionGroupTrade or no option class is
                // selected. That null is treated the same as being outside trading time.
                bool? isTradetime = (this.Container as OptionGroupTrade)?.OptionManager.SelOptionClass?.IsTradeTime(DateTime.Now);
                // Inside trading time the interval goes back to 3 seconds. Outside it, the
                // interval becomes one minute and the method returns after computing the payoff,
                // without drawing anything.
                if (isTradetime.HasValue && isTradetime.Value)
                {
                    bReadyForTradeChartData = true;

                    // 交易时间内3秒刷新，否则1分钟刷新
                    if (timer1.Interval == 60000)
                    {
                        timer1.Interval = 3000;
                    }
                }
                else
                {
                    timer1.Interval = 60000;
                    return;
                }

                bool bRealTimeDatas = bChanged || bReadyForTradeChartData;
                if (bRealTimeDatas)
                {
                    // The payoff series is redrawn only when the payoff data changed; the plot is
                    // invalidated either way.
                    UpdateOtChartData(bChanged);

                    if (bReadyForTradeChartData)
                    {
                        //当前分组首先更新
                        foreach (var item in this.TickCharts)
                        {
                            // The selected group is updated first and flagged true; every other
                            // group follows with false.
                            item.UpdateChart(selectedGroupItem, true);
                        }

                        //更新其他分组的数据
                        foreach (OTGroupItem groupItem in this.GroupManager.GroupsList)
                        {
                            if (groupItem == selectedGroupItem)
                            {
                                continue;
                            }
                            foreach (var item in this.TickCharts)
                            {
                                item.UpdateChart(groupItem, false);
                            }
                        }
                    }
                }
            }
            finally
            {
                timer1.Start();
            }

        }

        /// <summary>
        /// Rebuilds all charts for the selected group. An empty group is cleared first. Without
        /// trade periods the method stops before any chart work, but the timer is still restarted.
        /// Any exception is logged and swallowed, and the finally block restarts the timer.
        /// </summary>
        void CheckSwitchGroup()
        {
            try
            {
                timer1.Stop();

                System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();
                stopwatch.Start();

                OTGroupItem selectedGroupItem = GroupManager.SelectedGroupItem;
                if (selectedGroupItem == null)
                {
                    return;
                }

                if (selectedGroupItem.GroupCodeInfos == null || selectedGroupItem.GroupCodeInfos.Count() == 0)
                {
                    selectedGroupItem.OnClear();
                }

                OxyPlot.Axes.TradePeriods tradePeriods = (this.Container as OptionGroupTrade)?.OptionManager.SelOptionClass?.GetTradePeriods(DateTime.Now);
                if (tradePeriods == null)
                {
                    return;
                }

                InitializePayoff(selectedGroupItem);


                foreach (var chart in this.TickCharts)
                {
                    chart.ResetChart(selectedGroupItem, tradePeriods);
                }
                    
                //开始刷新
                timer1.Start();

                return;
            }
            catch (Exception err)
            {
                UcfContext.LogDebug("切换组=>" + err.Message + "source = " + err.Source, null);
            }
            finally
            {
                timer1.Start();
            }
        }

        #region 刷新损益图标数据

        /// <summary>
        /// 初始化损益图标
        /// </summary>
        public void InitializePayoff(OTGroupItem selectedGroupItem)
        {
            // Resetting lastTime lets the next UpdatePayoffData pass its one-minute throttle, so a
            // group switch is drawn at once.
            if (PayOffChart == null)
            {
                return;
            }
            lastTime = 0;

            if (selectedGroupItem == null)
                return;

            if (selectedGroupItem.SummaryCodeInfo == null)
                return;

            // A fresh dictionary is used when none exists or the group is empty, so stale points
            // from another group are not compared against.
            if (PayoffPointsDictionary == null || selectedGroupItem.GroupCodeInfos.Count() == 0)
            {
                PayoffPointsDictionary = new SortedDictionary<double, double>();
            }

            //初始化折线图
            UpdateOtChartData(UpdatePayoffData(selectedGroupItem.GroupCodeInfos));
        }

        /// <summary>
        /// 计算损益
        /// </summary>
        /// <param name="groupCodes"></param>
        /// <returns>返回true表示有变化，false表示没有变化</returns>
        public bool UpdatePayoffData(List<OTGroupCode> groupCodes)
        {
            // Throttle: a new payoff is computed at most once a minute after the last change.
            // Example: lastTime 100000 and TickCount 130000 → a gap of 30000, so false is returned
            // with nothing computed. lastTime moves only when a change is found.
            int iTime = Environment.TickCount;
            if (iTime - lastTime < 60000)//功能需求：一分钟监控一次
            {
                return false;
            }

            bool isChange = false;

            SortedDictionary<double, double> dictionary = GroupManager.GetPayoffs(groupCodes);

            // With the same number of points, the first key that is missing or has a different
            // value makes the new dictionary replace the old one whole. Equal keys and values
            // report no change.
            if (PayoffPointsDictionary != null && PayoffPointsDictionary.Keys != null && dictionary.Keys.Count() == PayoffPointsDictionary.Keys.Count())
            {
                foreach (var key in dictionary.Keys)
                {
                    if (!PayoffPointsDictionary.Keys.Contains(key))
                    {
                        isChange = true;
                        PayoffPointsDictionary = dictionary;
                        break;
                    }
                    else
                    {
                        if (PayoffPointsDictionary[key] != dictionary[key])
                        {
                            isChange = true;
                            PayoffPointsDictionary = dictionary;
                            break;
                        }
                    }
                }
            }
            else
            {
                isChange = true;
                // A different point count always counts as a change, but with no codes the old
                // points are kept.
                if (groupCodes.Count() != 0)
                {
                    PayoffPointsDictionary = dictionary;
                }
            }


            if (isChange)
            {
                lastTime = iTime;
            }
            return isChange;
        }

        /// <summary>
        /// 更新交易损益和监控损益
        /// </summary>
        /// <param name="bChange"></param>
        void UpdateOtChartData(bool bChange)
        {
            if (PayOffChart == null)
            {
                return;
            }
            if (bChange)
            {
                // The series are cleared under the plot's SyncRoot so that a render in progress
                // does not see a half-cleared model.
                lock (PayOffChart.SyncRoot)
                {
                    PayOffChart.Series.Clear();
                }
                ((PayOffChart.Annotations[0] as OxyPlot.Annotations.LineAnnotation)).StrokeThickness = 0;

                if (this.PayoffPointsDictionary != null && this.PayoffPointsDictionary.Count > 0)
                {
                    // With Limit 0, the line and fill are red above zero payoff and light green
                    // below it.
                    TwoColorAreaSeries payoffline = new TwoColorAreaSeries()
                    {
                        Title = PayOffName,
                        LineStyle = LineStyle.Solid,
                        StrokeThickness = 1.0,
                        Limit = 0,
                        Color = OxyColors.Red,
                        MarkerFill = OxyColors.Red,
                        Color2 = OxyColors.LightGreen,
                        MarkerFill2 = OxyColors.LightGreen
                    };

                    foreach (var item in this.PayoffPointsDictionary)
                    {
                        payoffline.Points.Add(new DataPoint(item.Key, item.Value));
                    }
                    PayOffChart.Series.Add(payoffline);

                    // The marker is placed at the last price of the underlying of the code that
                    // matures first.
                    OTGroupCode groupCode = GroupManager.SelectedGroupItem.GroupCodeInfos.OrderBy(q => q.Option.MaturityTime).FirstOrDefault();
                    if (groupCode != null)
                    {

                        ((PayOffChart.Annotations[0] as OxyPlot.Annotations.LineAnnotation)).X = (double)groupCode.Option.Underlying.LastPrice;
                        ((PayOffChart.Annotations[0] as OxyPlot.Annotations.LineAnnotation)).StrokeThickness = 1;

                    }

                    double max, min;
                    int binSize;
                    double minDiff;
                    int round;

                    max = this.PayoffPointsDictionary.Values.Max();
                    min = this.PayoffPointsDictionary.Values.Min();
                    binSize = 2;
                    minDiff = 0.0001;
                    round = 4;


                    // Y-axis scale. A flat zero curve gets ±0.0001. A flat non-zero curve uses a
                    // step of |max| (at least 0.0001), so for example all 50 gives a range of 0 to
                    // 100.
                    if (max == min)
                    {
                        if (max == 0)
                        {
                            PayOffChart.Axes[1].MajorStep = minDiff;
                            PayOffChart.Axes[1].Maximum = minDiff;
                            PayOffChart.Axes[1].Minimum = -minDiff;
                        }
                        else
                        {
                            PayOffChart.Axes[1].MajorStep = Math.Max(minDiff, Math.Abs(max));
                            PayOffChart.Axes[1].Maximum = max + PayOffChart.Axes[1].MajorStep;
                            PayOffChart.Axes[1].Minimum = max - PayOffChart.Axes[1].MajorStep;
                        }
                    }
                    else
                    {
                        // The step is half the range, rounded to 4 places. Max is rounded up and
                        // min rounded down to multiples of the step. Example: max 300, min −100 →
                        // step 200, axis −200 to 400. An edge at exactly zero becomes ±0.0001; for
                        // example max 0 and min −50 give step 25, with the axis from −50 to
                        // 0.0001.
                        var roundNumber = Math.Round(Math.Abs(max - min) / binSize, round, MidpointRounding.AwayFromZero);
                        if (roundNumber <= 0)
                        {
                            PayOffChart.Axes[1].MajorStep = minDiff;
                        }
                        else
                        {
                            PayOffChart.Axes[1].MajorStep = roundNumber;
                        }

                        if (max == 0)
                        {
                            PayOffChart.Axes[1].Maximum = minDiff;
                        }
                        else
                        {
                            PayOffChart.Axes[1].Maximum = Math.Round(Math.Ceiling(max / PayOffChart.Axes[1].MajorStep) * PayOffChart.Axes[1].MajorStep, round);
                        }
                        if (min == 0)
                        {
                            PayOffChart.Axes[1].Minimum = -minDiff;
                        }
                        else
                        {
                            PayOffChart.Axes[1].Minimum = Math.Round(Math.Floor(min / PayOffChart.Axes[1].MajorStep) * PayOffChart.Axes[1].MajorStep, round);
                        }
                    }

                    foreach (var axis in PayOffChart.Axes)
                    {
                        axis.IsAxisVisible = true;
                    }

                }
                else
                {
                    // With no points, both axes are hidden and the series stays empty.
                    foreach (var axis in PayOffChart.Axes)
                    {
                        axis.IsAxisVisible = false;
                    }
                }
            }
            PayOffChart.InvalidatePlot(true);
            return;
        }

        private int GetPayoffStep(SortedDictionary<double, double> dictionary)
        {
            // Returns 500 when the largest or smallest payoff is 0, and otherwise a third of the
            // range as an int. Example: max 900, min 300 → 200.
            if (dictionary.Values.Max() == 0 || dictionary.Values == null)
            {
                return 500;
            }
            if (dictionary.Values.Min() == 0)
            {
                return 500;
            }

            return Convert.ToInt32((dictionary.Values.Max() - dictionary.Values.Min()) / 3);
        }

        #endregion
        #endregion
        /// <summary>
        /// 更新折线图中的内容
        /// </summary>
        /// <param name="eventItem">事件</param>
        public void OEventQueue_OnEventCallBackEventHandler(OEventItem eventItem)
        {
            // Runs the chained chart work for each queued event number.
            switch (eventItem.EventNo)
            {
                case EventUpdateGroupItem:
                    //更新分组内容

                    OTGroupItem groupItem = eventItem.ParamInfo as OTGroupItem;
                    if (groupItem != null)
                    {
                        // Refreshes the cached chart data of the one group given in the event,
                        // then queues a full chart rebuild.
                        groupItem.UpdateChartCache(groupItem.GetGroupCodesList());
                        EventQueue.AddEvent(EventClearChart, null);
                    }

                    break;
                // Rebuilds the charts for the selected group and then queues a data refresh.
                case EventClearChart:
                    //切换组参数+全局参数变化
                    CheckSwitchGroup();
                    EventQueue.AddEvent(EventUpdateChart, null);
                    break;
                case EventUpdateChart:
                    //这里做数据刷新 监控参数
                    QueryOtChartDatas();
                    break;
                case EventUpdateData:

                    //记录图表数据
                    foreach (OTGroupItem tempGroupItem in this.GroupManager.GroupsList)
                    {
                        if (tempGroupItem == null)
                        {
                            continue;
                        }

                        tempGroupItem.UpdateChartCache(tempGroupItem.GetGroupCodesList());
                        EventQueue.AddEvent(EventClearChart, null);
                    }

                    break;
            }

        }

        /// <summary>
        /// 注册消息处理事件
        /// </summary>
        private void RegisterArbitrageHold()
        {
            // Subscribes ArbitrageHold_Update to the group trade region's hold updates, removing
            // it first so repeated calls leave one subscription.
            if (((OptionGroupTrade)(this.Container)).GroupTradeMonitorRegion != null)
            {
                ((OptionGroupTrade)(this.Container)).GroupTradeMonitorRegion.OnGroupHoldUpdate -= ArbitrageHold_Update;
                ((OptionGroupTrade)(this.Container)).GroupTradeMonitorRegion.OnGroupHoldUpdate += ArbitrageHold_Update;
            }
        }

        
        public void Save()
        {
            try
            {
                // The file sits under the root path of the OTMonitor account. Any exception from
                // the account lookup or the write ends the save without a message.
                string account = (Container as QCControl).GetAccount(OptionGroupAccountType.OTMonitor).AccountID;
                var path = System.IO.Path.Combine((Container as QCControl).GetRootPath(account), "OTGroupMonitor.json");
                JsonHelper.Save(this, path);
            }catch(Exception)
            {

            }
           
        }
        /// <summary>
        /// 设置父环境
        /// </summary>
        /// <param name="container">父环境</param>
        public override void SetContainer(IContainer container)
        {
            // The base call sets Container, which everything after it reads. The charts must exist
            // before InitGroupMonitor, because it runs CheckSwitchGroup, which draws into them.
            base.SetContainer(container);

            RegisterArbitrageHold();
            CreateCharts();
            InitGroupMonitor();
        }
    }

}
