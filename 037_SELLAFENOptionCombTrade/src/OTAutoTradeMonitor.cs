/*
 * Holds one option group's automatic-trading settings and runs its start, check, entrust and stop
 * cycle. OnStart validates the thresholds for the chosen mode, takes a fresh AutoTradeOrderID,
 * sets IsStart and schedules a recurring withdraw callback. DoCheck packs the latest IV, payoff
 * and spread values into a CheckParam and queues it on the group trade monitor's queue. The
 * callback, OnCheckAutoTrade, compares those values with OpenValue, CloseValue and StopLossValue.
 * A hit sends the Call/Put legs through DoGroupEntrust and adds the amount to the open or close
 * entrusted counter, a stop-loss hit calls OnStop, and CheckExprosure stops the run once this
 * run's summed exposure reaches the configured maximum. Container is cast to OptionGroupTrade or
 * QCControl throughout, so it must be set to an object of those types before any of this runs.
 */
using SELLAFEN;
using HSUCF.WPF.Core;
using IUV.Core;
using IUV.Quote.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 期权组合自动交易监控项
    /// </summary>
    public class OTAutoTradeMonitor : Region
    {
        #region 事件队列
        /// <summary>
        /// 更新事件
        /// </summary>
        public event OnGroupThresholdUpdateEventHandler OnGroupThresholdUpdate;

        /// <summary>
        /// 事件队列
        /// </summary>
        [JsonIgnore]
        public OEventQueue EventQueue { get; set; }
        #endregion

        #region 配置参数
        /// <summary>
        /// 当前组组ID
        /// </summary>
        public OptionGroupID GroupID { get; set; }

        /// <summary>
        /// 是否以到期汇率为准
        /// </summary>
        public bool IsExpireRate
        {
            // Nothing here keeps the three mode flags exclusive. OnStart tests IsExpireRate, then
            // IsPriceSpread, then IsGroupIV, while OnCheckAutoTrade tests IsGroupIV, then
            // IsExpireRate, and otherwise falls back to spread mode.
            get { return GetValue(() => IsExpireRate); }
            set { SetValue(() => IsExpireRate, value); }
        }

        /// <summary>
        /// 是否以IV为准
        /// </summary>
        public bool IsGroupIV
        {
            get { return GetValue(() => IsGroupIV); }
            set { SetValue(() => IsGroupIV, value); }
        }

        /// <summary>
        /// 是否以价差为准
        /// </summary>
        public bool IsPriceSpread
        {
            get { return GetValue(() => IsPriceSpread); }
            set { SetValue(() => IsPriceSpread, value); }
        }

        /// <summary>
        /// 开仓阈值
        /// </summary>
        public double? OpenValue
        {
            get { return GetValue(() => OpenValue); }
            set
            {
                // The event is raised on every set, including null or unchanged values. When
                // InitDef runs inside the constructor there are no subscribers yet, so no handler
                // runs then.
                SetValue(() => OpenValue, value);
                OnGroupThresholdUpdate?.Invoke(this);
            }
        }
        /// <summary>
        /// 平仓阈值
        /// </summary>
        public double? CloseValue
        {
            get { return GetValue(() => CloseValue); }
            set
            {
                // Same as OpenValue: every set raises OnGroupThresholdUpdate after storing the
                // value.
                SetValue(() => CloseValue, value);
                OnGroupThresholdUpdate?.Invoke(this);
            }
        }

        /// <summary>
        /// 开仓目标量
        /// </summary>
        public int? OpenTargetAmount
        {
            get { return GetValue(() => OpenTargetAmount); }
            set { SetValue(() => OpenTargetAmount, value); }
        }

        /// <summary>
        /// 开仓已委托量
        /// </summary>
        public int OpenEntrustedAmount
        {
            // Raised only by OnCheckAutoTrade after a successful entrust and reset to 0 only by
            // InitDef. OnStart does not reset it, so a restarted run continues from the earlier
            // count toward OpenTargetAmount.
            get { return GetValue(() => OpenEntrustedAmount); }
            set { SetValue(() => OpenEntrustedAmount, value); }
        }

        /// <summary>
        /// 开仓单量
        /// </summary>
        public int? OpenUnitAmount
        {
            get { return GetValue(() => OpenUnitAmount); }
            set { SetValue(() => OpenUnitAmount, value); }
        }

        /// <summary>
        /// 平仓目标量
        /// </summary>
        public int? CloseTargetAmount
        {
            get { return GetValue(() => CloseTargetAmount); }
            set { SetValue(() => CloseTargetAmount, value); }
        }

        /// <summary>
        /// 平仓已委托量
        /// </summary>
        public int CloseEntrustedAmount
        {
            get { return GetValue(() => CloseEntrustedAmount); }
            set { SetValue(() => CloseEntrustedAmount, value); }
        }

        /// <summary>
        /// 平仓单量
        /// </summary>
        public int CloseUnitAmount
        {
            get { return GetValue(() => CloseUnitAmount); }
            set { SetValue(() => CloseUnitAmount, value); }
        }


        /// <summary>
        /// 止损阈值
        /// </summary>
        public double? StopLossValue
        {
            get { return GetValue(() => StopLossValue); }
            set { SetValue(() => StopLossValue, value); }
        }

        /// <summary>
        /// 撤单重挂时间
        /// </summary>
        public int WithDrawAndRetrustTime
        {
            get { return GetValue(() => WithDrawAndRetrustTime); }
            set { SetValue(() => WithDrawAndRetrustTime, value); }
        }

        /// <summary>
        /// 多空轧差
        /// </summary>
        public int NetExprosure
        {
            // Written by CheckExprosure from CalcNetExposure and compared there with
            // commonParam.MaxNetExposure.
            get { return GetValue(() => NetExprosure); }
            set { SetValue(() => NetExprosure, value); }
        }

        /// <summary>
        /// 自动交易唯一ID
        /// </summary>
        public int AutoTradeOrderID
        {
            // Replaced on every OnStart call, even when validation then rejects the start.
            // IsAutoTradeSum uses it to count only the current run's sums, and DoGroupEntrust
            // receives it with each order.
            get { return GetValue(() => AutoTradeOrderID); }
            set { SetValue(() => AutoTradeOrderID, value); }
        }
        #endregion

        #region 成员变量
        /// <summary>
        /// 是否开始监控
        /// </summary>
        [JsonIgnore]
        public bool IsStart
        {
            // Gates OnStart, OnStop, CheckExprosure and OnCheckAutoTrade. Besides OnStop, a failed
            // entrust in OnCheckAutoTrade also clears it.
            get { return GetValue(() => IsStart); }
            set { SetValue(() => IsStart, value); }
        }

        /// <summary>
        /// Environment.TickCount value, in milliseconds, taken after the last entrust attempt. It
        /// is 0 after InitDef and drives the throttle in OnCheckAutoTrade.
        /// </summary>
        [JsonIgnore]
        int lastAutoCheckTime = 0;
        #endregion

        #region 构造函数
        public OTAutoTradeMonitor()
        {
            // Each monitor gets its own queue. Because the queue is JsonIgnore, it comes from this
            // constructor rather than from saved settings.
            EventQueue = new OEventQueue();
            EventQueue.RegisterEventOnce((int)OQEvent.OE_Timer);
            EventQueue.RegisterEventOnce((int)OQEvent.OE_Idle);
            IsStart = false;
            // InitDef runs after IsStart is cleared and sets the default mode and amounts.
            InitDef();
        }
        #endregion

        #region 绑定方法
        /// <summary>
        /// 开始
        /// </summary>
        [JsonIgnore]
        public ICommand StartCommand => new RelayCommand(OnStart);

        /// <summary>
        /// 停止
        /// </summary>
        [JsonIgnore]
        public ICommand StopCommand => new RelayCommand(OnStop);
        #endregion

        #region 方法
        /// <summary>
        /// 开始
        /// </summary>
        private void OnStart()
        {
            // A repeated start while running returns here, so the interval event below is not
            // added again for the same run.
            if (IsStart)
                return;

            WithDrawAndRetrustTime = 0;
            // The ID is fetched before validation, so it changes even when a check below rejects
            // the start and returns with IsStart still false.
            AutoTradeOrderID = (Container as OptionGroupTrade).commonParam.GetAutoTradeOrderID();

            //检测数据
            if (IsExpireRate)//到期汇率
            {
                //开仓数据
                if (OpenValue != null && CloseValue != null && OpenValue <= CloseValue)
                {
                    (Container as QCControl).MessageBox.Show($@"开仓阈值应该小于平仓阈值", "数据检测", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Payoff mode needs OpenValue above CloseValue. For example, open 5 with close
                    // 3 passes, while open 3 with close 5 returns here. A null on either side
                    // skips the check, because lifted comparisons with null are false.
                    return;
                }

                //止损值
                if (StopLossValue != null && OpenValue != null && StopLossValue <= OpenValue)
                {
                    (Container as QCControl).MessageBox.Show($@"止损阈值应该小于开仓阈值", "数据检测", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // In this mode StopLossValue must lie above OpenValue. This matches
                    // OnCheckAutoTrade, which stops the run when the latest payoff rises to the
                    // stop-loss.
                    return;
                }
            }
            else if (IsPriceSpread)//价差
            {
                //开仓数据
                if (OpenValue != null && CloseValue != null && CloseValue <= OpenValue)
                {
                    (Container as QCControl).MessageBox.Show($@"开仓阈值应该大于平仓阈值", "数据检测", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // Spread mode needs CloseValue above OpenValue. For example, open 0.5 with
                    // close 0.8 passes, while open 0.8 with close 0.5 returns here.
                    return;
                }

                //止损值
                if (StopLossValue != null && OpenValue != null && StopLossValue >= OpenValue)
                {
                    (Container as QCControl).MessageBox.Show($@"止损阈值应该大于开仓阈值", "数据检测", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // In spread mode StopLossValue must lie below OpenValue, since the stop fires
                    // when the latest spread falls to it.
                    return;
                }
            }
            else if (IsGroupIV)//IV
            {
                //开仓数据
                if (OpenValue != null && CloseValue != null && CloseValue <= OpenValue)
                {
                    (Container as QCControl).MessageBox.Show($@"开仓阈值应该小于平仓阈值", "数据检测", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // IV mode uses the same ordering as spread mode: CloseValue must be above
                    // OpenValue. The values are in the ×100 IV scale built by DoCheck.
                    return;
                }

                //止损值
                if (StopLossValue != null && OpenValue != null && StopLossValue >= OpenValue)
                {
                    (Container as QCControl).MessageBox.Show($@"止损阈值应该小于开仓阈值", "数据检测", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // The IV stop-loss must lie below OpenValue, because OnCheckAutoTrade stops
                    // the run when the latest scaled IV falls to it.
                    return;
                }
            }


            IsStart = true;
            // Each successful start adds this interval event with a 1000 interval. OnStop leaves
            // it in place, and the callback runs AutoWithDraw without looking at IsStart.
            EventQueue.AddIntervalEvent((int)OQEvent.OE_AutoWithDraw, null, 1000, (eventItem) => { OnWithDrawTimer(); });
            // Called after IsStart is set, so the group home region receives the new running
            // state.
            UpdateToGroupMonitoring();
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void OnStop()
        {
            if (!IsStart)
                return;

            // Only the flag changes. Counters and thresholds keep their values, and checks already
            // queued return at their IsStart test.
            IsStart = false;

            UpdateToGroupMonitoring();
        }

        /// <summary>
        /// 更新到组首页
        /// </summary>
        void UpdateToGroupMonitoring()
        {
            (Container as OptionGroupTrade).GroupMonitorRegion?.AutoMonitorStatusUpdate(IsStart, GroupID, OptioTradeType.GroupTrade);
        }

        /// <summary>
        /// 核对
        /// </summary>
        /// <param name="openIV">开仓IV</param>
        /// <param name="closeIV">平仓IV</param>
        /// <param name="lastIV">最近iV</param>
        /// <param name="openPayoffs">开仓到期汇率</param>
        /// <param name="closePayoffs">平仓到期汇率</param>
        /// <param name="lastPayoffs">最近到期汇率</param>
        /// <param name="openPriceSpread">开仓价差</param>
        /// <param name="closePriceSpread">平仓价差</param>
        /// <param name="lastPriceSpread">最近价差</param>
        /// <param name="groupCodes">组合合约</param>
        public void DoCheck(double openIV, double closeIV, double lastIV, double openPayoffs, double closePayoffs,
            double lastPayoffs, double openPriceSpread, double closePriceSpread,
            double lastPriceSpread, List<OTGroupCode> groupCodes)
        {
            // IV inputs are multiplied by 100, so in IV mode OpenValue, CloseValue and
            // StopLossValue are compared on that scale; for example, 0.2534 becomes 25.34. Payoffs
            // and spreads pass through unchanged. ToList copies the codes, so the queued event
            // keeps its own list.
            CheckParam param = new CheckParam()
            {
                OpenIV = openIV * 100,
                CloseIV = closeIV * 100,
                LastIV = lastIV * 100,
                OpenPayoffs = openPayoffs,
                ClosePayoffs = closePayoffs,
                LastPayoffs = lastPayoffs,
                OpenPriceSpread = openPriceSpread,
                ClosePriceSpread = closePriceSpread,
                LastPriceSpread = lastPriceSpread,
                GroupCodes = groupCodes.ToList()
            };
            //发起检测事件
            (Container as OptionGroupTrade).GroupTradeMonitorRegion?.EventQueue.AddEvent((int)OQEvent.OE_CheckAutoTrade, param, (OEventItem eventItem) =>
            {
                // The check runs later on the group trade monitor's queue, not on this monitor's
                // EventQueue. If GroupTradeMonitorRegion is null, no check is queued at all.
                OnCheckAutoTrade(eventItem);
            });
        }

        /// <summary>
        /// Recomputes each matching sum's Exprosure from its codes and writes it back into that sum
        /// before adding it to the total. With no matching sums the result is 0. For example, one
        /// sum with code exposures 2 and -1 and another with 3 give 1 and 3, for a total of 4.
        /// </summary>
        int CalcNetExposure(OptionGroupTrade optContainer)
        {
            int totalN = 0;
            var sums = optContainer.GroupTradeMonitorRegion.GroupSumInfos.Where(a => IsAutoTradeSum(a)).ToList();
            if (sums.Count > 0)
            {
                foreach (OTGroupTradeSum g in sums)
                {
                    // The reset is needed because the loop adds into the stored value. Without it,
                    // the sum would grow on every call.
                    g.Exprosure = 0;
                    foreach (OTGroupTradeCode c in g.OTGroupTradeCodes)
                    {
                        g.Exprosure += c.Exprosure;
                    }
                    totalN += g.Exprosure;
                }
            }

            return totalN;
        }

        void AddLog(string message, HSUCF.Log.HSLogLevel level)
        {
            (Container as QCControl).LogRegion.AddLog(message, level);
        }

        /// <summary>
        /// 设置代理
        /// </summary>
        /// <param name="container"></param>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
        }
        #endregion

        #region 初始化
        /// <summary>
        /// 初始化默认
        /// </summary>
        public void InitDef()
        {
            lastAutoCheckTime = 0;
            IsExpireRate = true;
            IsGroupIV = false;
            IsPriceSpread = false;
            OpenValue = null;//开仓阈值
            StopLossValue = null;//止损值
            CloseValue = null;//平仓阈值
            OpenTargetAmount = null;//开仓目标量
            OpenEntrustedAmount = 0;//开仓已处理量量
            OpenUnitAmount = 1;//开仓单量
            CloseTargetAmount = null;//平仓目标量
            CloseEntrustedAmount = 0;//平仓已处理量量
            CloseUnitAmount = 1;//平仓单量
            WithDrawAndRetrustTime = 0;//撤单重挂时间
            NetExprosure = 0;//多空轧差
        }
        #endregion

        #region 交易处理
        private void AutoWithDraw()
        {
            // Withdraws are requested only inside the selected option class's trading time,
            // checked against local DateTime.Now.
            if ((Container as OptionGroupTrade).OptionManager.SelOptionClass.IsTradeTime(DateTime.Now))
            {
                (Container as OptionGroupTrade).GroupTradeMonitorRegion?.DoAutoWithDraw((int)GroupID);
            }
        }

        /// <summary>
        /// 检测交易额度
        /// </summary>
        public void CheckExprosure()
        {
            if (IsStart)
            {
                NetExprosure = CalcNetExposure(Container as OptionGroupTrade);

                // Reaching the maximum is enough to stop. For example, with MaxNetExposure 10, a
                // net of exactly 10 stops the run and logs a warning.
                if (NetExprosure >= (Container as OptionGroupTrade).commonParam.MaxNetExposure)
                {
                    OnStop();
                    AddLog($"{ (int)GroupID}组多空总量{NetExprosure}>设定值，强制暂停自动交易", HSUCF.Log.HSLogLevel.Warn);
                }
            }
        }

        private void OnWithDrawTimer()
        {
            AutoWithDraw();
        }

        bool IsAutoTradeSum(OTGroupTradeSum p)
        {
            // Matches sums flagged AutoReEntrust that belong to this group and carry the current
            // AutoTradeOrderID, so sums from runs under another ID are not counted.
            return p.AutoReEntrust && p.GroupID == (int)GroupID && p.AutoTradeOrderID == AutoTradeOrderID;
        }
        #endregion
        #region 自动交易检测

        private void OnCheckAutoTrade(OEventItem eventItem)
        {
            // A check queued by DoCheck can arrive after OnStop, so this test drops it.
            if (!IsStart)
            {
                return;
            }
            int nowTick = Environment.TickCount;
            int entrustTime = (Container as OptionGroupTrade).commonParam.GroupReEntrustTime;
            entrustTime = entrustTime > 2000 ? entrustTime : 2000;
            // Allows at most one entrust attempt per interval, with a floor of 2000 ms. For
            // example, GroupReEntrustTime 1500 becomes 2000; with the last attempt at tick 10000
            // and now 11500, the difference of 1500 is under 2000, so this check is dropped.
            if (nowTick - lastAutoCheckTime < entrustTime)
            {
                return;
            }
            OptionGroupOCDirection direction = OptionGroupOCDirection.Open;
            int operateAmount = 1;
            double triggerValue = 0;
            string desc = string.Empty;
            // ParamInfo carries the CheckParam built by DoCheck. Every branch that reaches the
            // entrust overwrites the defaults above.
            CheckParam param = eventItem.ParamInfo as CheckParam;
            // IV mode is tested first, so it wins when several flags are set. With no flag set,
            // the final else runs spread mode.
            if (IsGroupIV)
            {
                // Opening fires when the scaled OpenIV is at or below OpenValue. Closing is only
                // considered when opening does not fire. A null threshold makes its comparison
                // false, which disables that side.
                desc = "IV";
                //开仓检测
                if (!double.IsNaN(param.OpenIV) && param.OpenIV <= OpenValue && OpenValue != null)
                {
                    //如果小于等于亏损值,强制停止
                    if (OpenValue != null && StopLossValue != null && param.LastIV <= StopLossValue)
                    {
                        // The stop-loss is tested before the target check, so it stops the run
                        // even when the open target has already been reached.
                        OnStop();
                        (Container as QCControl).LogRegion.AddLog(string.Format(@"组合{0}触发开仓IV{1}，最近IV<=设置的亏损值{2}，强制停止其自动交易！", IUV.Core.Ex.EnumToDesc(GroupID), param.OpenIV.ToString("0.0000"), StopLossValue), HSUCF.Log.HSLogLevel.Error);
                        return;
                    }

                    // A null OpenTargetAmount counts as 0 here, so the check returns, as in the
                    // other two modes.
                    if (OpenEntrustedAmount >= (OpenTargetAmount ?? 0))//开仓已委托量已经达到开仓目标量了
                    {
                        return;
                    }

                    direction = OptionGroupOCDirection.Open;
                    // For example, a unit of 3, a target of 10 and 8 already entrusted give min(3,
                    // 2) = 2. A null unit amount gives 0.
                    operateAmount = Math.Min(OpenUnitAmount ?? 0, (OpenTargetAmount ?? 0) - OpenEntrustedAmount);
                    triggerValue = param.OpenIV;
                    (Container as QCControl).LogRegion.AddLog(string.Format(@"组合{0}触发开仓IV{1}<=设置的开仓值{2}，开始自动交易！", IUV.Core.Ex.EnumToDesc(GroupID), param.OpenIV.ToString("0.0000"), OpenValue), HSUCF.Log.HSLogLevel.Error);
                }
                //平仓检测
                else if (!double.IsNaN(param.CloseIV) && param.CloseIV >= CloseValue && CloseValue != null)
                {
                    //平仓已委托量已经平仓目标量了
                    if (CloseEntrustedAmount >= (CloseTargetAmount ?? 0))
                    {
                        // A null CloseTargetAmount counts as 0, so closing never proceeds without
                        // a target.
                        return;
                    }

                    direction = OptionGroupOCDirection.Close;
                    // Capped the same way as opening, using CloseUnitAmount. For example, a unit
                    // of 1 caps each attempt at one.
                    operateAmount = Math.Min(CloseUnitAmount, (CloseTargetAmount ?? 0) - CloseEntrustedAmount);
                    triggerValue = param.CloseIV;
                    (Container as QCControl).LogRegion.AddLog(string.Format(@"组合{0}触发平仓IV{1}>=设置的平仓值{2}，开始自动交易", IUV.Core.Ex.EnumToDesc(GroupID), param.CloseIV.ToString("0.0000"), CloseValue), HSUCF.Log.HSLogLevel.Error);
                }
                else
                {
                    return;
                }
            }
            else if (IsExpireRate)
            {
                // Payoff mode reverses the IV directions. It opens when OpenPayoffs rises to
                // OpenValue, stops when LastPayoffs rises to StopLossValue, and closes when
                // ClosePayoffs falls to CloseValue.
                desc = "到期汇率";
                //开仓检测
                if (param.OpenPayoffs >= OpenValue && OpenValue != null && !double.IsNaN(param.OpenPayoffs))
                {
                    //如果大于等于亏损值,强制停止
                    if (OpenValue != null && StopLossValue != null && param.LastPayoffs >= StopLossValue)
                    {
                        OnStop();
                        (Container as QCControl).LogRegion.AddLog(string.Format(@"组合{0}触发开仓到期汇率{1}，最近到期汇率>=设置的亏损值{2}，强制停止其自动交易！", IUV.Core.Ex.EnumToDesc(GroupID), param.OpenPayoffs.ToString("0.0000"), StopLossValue), HSUCF.Log.HSLogLevel.Error);
                        return;
                    }

                    //开仓已委托量已经达到开仓目标量了
                    if (OpenEntrustedAmount >= (OpenTargetAmount ?? 0))
                    {
                        return;
                    }

                    direction = OptionGroupOCDirection.Open;
                    operateAmount = Math.Min(OpenUnitAmount ?? 0, (OpenTargetAmount ?? 0) - OpenEntrustedAmount);
                    triggerValue = param.OpenPayoffs;
                    (Container as QCControl).LogRegion.AddLog(string.Format(@"组合{0}触发开仓到期汇率{1}>=设置的开仓值{2}，开始自动交易！", IUV.Core.Ex.EnumToDesc(GroupID), param.OpenPayoffs.ToString("0.0000"), OpenValue), HSUCF.Log.HSLogLevel.Error);
                }
                //平仓检测
                else if (param.ClosePayoffs <= CloseValue && CloseValue != null && !double.IsNaN(param.ClosePayoffs))
                {
                    //平仓已委托量已经平仓目标量了
                    if (CloseEntrustedAmount >= (CloseTargetAmount ?? 0))
                    {
                        return;
                    }

                    direction = OptionGroupOCDirection.Close;
                    operateAmount = Math.Min(CloseUnitAmount, (CloseTargetAmount ?? 0) - CloseEntrustedAmount);
                    triggerValue = param.ClosePayoffs;
                    (Container as QCControl).LogRegion.AddLog(string.Format(@"组合{0}触发平仓到期汇率{1}<=设置的平仓值{2}，开始自动交易", IUV.Core.Ex.EnumToDesc(GroupID), param.ClosePayoffs.ToString("0.0000"), CloseValue), HSUCF.Log.HSLogLevel.Error);
                }
                else
                {
                    return;
                }
            }
            else
            {
                // Spread mode uses the IV directions but has no NaN tests. A NaN spread still
                // fails every comparison, so it triggers nothing.
                desc = "价差";
                //开仓检测
                if (param.OpenPriceSpread <= OpenValue && OpenValue != null)
                {
                    //如果小于等于亏损值,强制停止
                    if (OpenValue != null && StopLossValue != null && param.LastPriceSpread <= StopLossValue)
                    {
                        OnStop();
                        (Container as QCControl).LogRegion.AddLog(string.Format(@"组合{0}触发开仓价差{1}，最近价差<=设置的亏损值{2}，强制停止其自动交易！", IUV.Core.Ex.EnumToDesc(GroupID), param.OpenPriceSpread.ToString("0.0000"), StopLossValue), HSUCF.Log.HSLogLevel.Error);
                        return;
                    }

                    //开仓已委托量已经达到开仓目标量了
                    if (OpenEntrustedAmount >= (OpenTargetAmount ?? 0))
                    {
                        return;
                    }

                    direction = OptionGroupOCDirection.Open;
                    operateAmount = Math.Min(OpenUnitAmount ?? 0, (OpenTargetAmount ?? 0) - OpenEntrustedAmount);
                    triggerValue = param.OpenPriceSpread;
                    (Container as QCControl).LogRegion.AddLog(string.Format(@"组合{0}触发开仓价差{1}<=设置的开仓值{2}，开始自动交易！", IUV.Core.Ex.EnumToDesc(GroupID), param.OpenPriceSpread.ToString("0.0000"), OpenValue), HSUCF.Log.HSLogLevel.Error);
                }
                //平仓检测
                else if (param.ClosePriceSpread >= CloseValue && CloseValue != null)
                {
                    //平仓已委托量已经平仓目标量了
                    if (CloseEntrustedAmount >= (CloseTargetAmount ?? 0))
                    {
                        return;
                    }

                    direction = OptionGroupOCDirection.Close;
                    operateAmount = Math.Min(CloseUnitAmount, (CloseTargetAmount ?? 0) - CloseEntrustedAmount);
                    triggerValue = param.ClosePriceSpread;
                    (Container as QCControl).LogRegion.AddLog(string.Format(@"组合{0}触发平仓价差{1}>=设置的平仓值{2}，开始自动交易", IUV.Core.Ex.EnumToDesc(GroupID), param.ClosePriceSpread.ToString("0.0000"), CloseValue), HSUCF.Log.HSLogLevel.Error);
                }
                else
                {
                    return;
                }
            }
            // Only Call and Put legs are sent. With none, nothing is entrusted and
            // lastAutoCheckTime keeps its old value, so the next check is not throttled.
            var groudCodes = param.GroupCodes.Where(p => p.CodeType == OptionGroupCodeType.Call || p.CodeType == OptionGroupCodeType.Put).ToList();
            if (groudCodes.Count > 0)
            {
                // Counters grow only when DoGroupEntrust reports success, so a rejected order does
                // not count toward the target.
                if ((Container as OptionGroupTrade).GroupTradeMonitorRegion.DoGroupEntrust(groudCodes, OptionGroupTradeType.Auto, direction, operateAmount, AutoTradeOrderID, triggerValue, desc))
                {
                    if (OptionGroupOCDirection.Open == direction)
                    {
                        OpenEntrustedAmount += operateAmount;
                    }
                    else
                    {
                        CloseEntrustedAmount += operateAmount;
                    }
                }
                else
                {
                    // A failed entrust ends the run by clearing IsStart. Unlike OnStop, this path
                    // does not call UpdateToGroupMonitoring.
                    IsStart = false;
                }
                // The throttle restarts from the time after the entrust call, whether it succeeded
                // or failed.
                lastAutoCheckTime = Environment.TickCount;
            }
        }

        #endregion
    }
}
