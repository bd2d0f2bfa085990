using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using static CommonDataInterfaceCenter.CommonFields;
using CommonDataInterfaceCenter;
using GALRONOR.DBAccess;
using OptionsCommonLibs;
using OptionInfo = OptionsCommonLibs.OptionInfo;
using System.Windows.Threading;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// DeltaHedge.xaml 的交互逻辑
    /// </summary>
    public partial class DeltaHedge : HsWindow, IHandle<OptionInfo>, IHandle<string>, IHandle<int>, IHandle<LogModel>, IHandle<StrategicModel>, IHandle<Dictionary<string, object>>
    {
        /// <summary>
        /// Static, so one lock is shared by every DeltaHedge window: UpdateData and the fill-report
        /// handler of all open hedges run one at a time, and a push cannot recompute totals while a
        /// fill report is replacing CurrentStrategicModel.
        /// </summary>
        private static readonly object Lock = new object();//线程锁
        #region 字段属性
        /// <summary>
        /// Created in the constructor and set as DataContext; every handler below reads and writes
        /// hedge state (CurrentStatu, allowHedge, the pending-fill counters, CurrentGreekDataModel)
        /// through it, so it must exist before any other member runs.
        /// </summary>
        private DeltaHedgeViewModel deltaHedgeViewModel = null;//
        private string currentHandleId = null;
        /// <summary>
        /// Handle id that ties this window to the event aggregator and the market feed. The setter
        /// relies on the view model built in the constructor, copies the id into it, and subscribes
        /// this window under that id so the MsgHandle overloads receive messages addressed to it.
        /// loadData and MsgHandle(OptionInfo) put the same id on their market filters and Stop
        /// passes it to CloseUnDealCmdByPageId, so it should be set before the window loads.
        /// </summary>
        public string CurrentHandleId
        {
            get { return currentHandleId; }
            set
            {
                this.currentHandleId = value;
                this.deltaHedgeViewModel.deltaHedgeCsId = value;
                UcfContext.EventAggregator.Subscribe(this, this.currentHandleId);
            }
        }
        /// <summary>
        /// Assigned only by Mini_Click; the logout branch of MsgHandle(string) closes it when it is
        /// non-null.
        /// </summary>
        private DeltaHedgeMini deltaHedgeMini = null;
        /// <summary>
        /// Filled once, when the type is first used, from TradeUtility's option type list turned
        /// into a new array.
        /// </summary>
        public static readonly string[] STOCK_OPTION_CODE_ARRS = TradeUtility.getInstance().GetOptionType().ToArray<string>();
        /// <summary>
        /// Session boundaries compared by time of day only: each check rebuilds the current moment
        /// as t1.Date plus DateTime.Now.TimeOfDay. run and CloseRun accept 09:30 to 11:30 (t2 to
        /// t3) and 13:00 to 18:00 (t4 to t5); UpdateData treats 09:00 to 09:30 (t1 to t2) as the
        /// pre-open window.
        /// </summary>
        private readonly DateTime t1 = Convert.ToDateTime("09:00:00");
        private readonly DateTime t2 = Convert.ToDateTime("09:30:00");
        private readonly DateTime t3 = Convert.ToDateTime("11:30:00");
        private readonly DateTime t4 = Convert.ToDateTime("13:00:00");
        private readonly DateTime t5 = Convert.ToDateTime("18:00:00");
        /// <summary>
        /// Gate on UpdateData: cleared right after a hedge order is sent and while a fill report is
        /// processed, so pushes do not recompute totals or send a second order on positions that
        /// have not caught up; Stop, the start path and the end of fill handling set it back to
        /// true.
        /// </summary>
        private bool allowUpdateData = true;
        /// <summary>
        /// When false, UpdateData still refreshes row Greeks but returns before writing the totals
        /// or testing the hedge band. EnableOrDisableControl(true) clears it so pushes cannot trade
        /// while run performs its own immediate check; run sets it back after that check, and
        /// EnableOrDisableControl(false) also restores it.
        /// </summary>
        private bool firstAllowHedge = true;
        /// <summary>
        /// Started by run and stopped by Stop, or by itself when a tick falls outside trading
        /// hours; each 1-second tick calls CloseRun.
        /// </summary>
        private DispatcherTimer dispatcherTimer = new DispatcherTimer();
        /// <summary>
        /// Runs from load until the window closes, calling UpdateStockItemOrOptionItem every
        /// second.
        /// </summary>
        private DispatcherTimer dispatcherTimerItem = new DispatcherTimer();
        #region 数据加载和UI交互状态类型
        #endregion
        #endregion

        /// <summary>
        /// Codes sent as the market filter's Optionlist: each position's non-empty
        /// FuturesContractCode plus the option chosen as hedge contract.
        /// </summary>
        public List<string> optionCodes = new List<string>();
        /// <summary>
        /// Only the view model is built here; config defaults, the timers and the first loadData
        /// run in DeltaHedge_Loaded.
        /// </summary>
        public DeltaHedge(StrategicModel strategicModel)
        {
            InitializeComponent();
            deltaHedgeViewModel = new DeltaHedgeViewModel();
            this.DataContext = deltaHedgeViewModel;
            // CurrentStrategicModel holds the OpenInterests rows that loadData and UpdateData
            // price; the fill-report handler later replaces it with the strategy carried by each
            // report.
            deltaHedgeViewModel.CurrentStrategicModel = strategicModel;
            Loaded += DeltaHedge_Loaded;
        }
        /// <summary>
        /// Runs once the window is loaded: gives the view model a back reference, titles the window
        /// with the strategy name, installs a blank hedge contract with defaults, then starts the
        /// timers and calls loadData(true). The order matters because loadData writes into the
        /// CurrentGreekDataModel created here.
        /// </summary>
        private void DeltaHedge_Loaded(object sender, RoutedEventArgs e)
        {
            //Delta对冲对象
            deltaHedgeViewModel.csWindow = this;
            //对冲窗口root
            this.Title = "策略" + deltaHedgeViewModel.CurrentStrategicModel.StrategicName + "-Delta对冲";

            //对冲界面
            deltaHedgeViewModel.CurrentGreekDataModel = new GreekDataModel();
            deltaHedgeViewModel.CurrentGreekDataModel.IsEnableTrace = false;
            // Tolerance and the price and time chase settings come from config; the band starts at
            // HedgeGoal 0 with both boundaries 1, so a running hedge triggers once net Delta goes
            // above 1 or below -1.
            deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel = new DeltaHedgeModel()
            {
                Tolerability = CommonFields.ReadConfig("Tolerability"),
                PriceIndex = CommonFields.ReadConfig("PriceIndex"),
                TimeIndex = CommonFields.ReadConfig("TimeIndex"),
                IsEnablePriceIndex = CommonFields.ReadConfig("IsEnablePriceIndex") == "1",
                IsEnableTimeIndex = CommonFields.ReadConfig("IsEnableTimeIndex") == "1",
                OptionCode = "",
                OptionName = "",
                Theta = "0.0000",
                Gamma = "0.0000",
                Vega = "0.0000",
                Delta = "0.0000",
                HedgeGoal = 0.0000,
                ForwardTolerateBoundary = 1.0000,
                ReverseTolerateBoundary = 1.0000
            };
            //设定定时器
            SetTimer();
            //初始化界面
            loadData(true);
        }

        #region 数据加载方法
        /// <summary>
        /// 加载界面数据
        /// </summary>
        /// <param name="init">是否初始化界面：策略的控制界面</param>
        private void loadData(bool init)
        {
            //计算策略UI列表的总和
            double totalDeltaValue = 0;
            // First pass: recompute each real position's Delta into item.Delta and add it to a
            // running sum; total and blank rows are skipped.
            foreach (OpenInterestModel item in deltaHedgeViewModel.CurrentStrategicModel.OpenInterests)
            {
                if (item.IsTotalRow || item.IsBlankRow)
                {
                    continue;
                }
                // A row whose CategoryCode equals its FuturesContractCode is a stock position,
                // counted at 0.0001 Delta per share with the sign taken from the direction; e.g.
                // 300 shares in direction "2" give -0.0300. The same equality test on the hedge
                // contract marks a stock hedge elsewhere in this file.
                if (item.CategoryCode.Equals(item.FuturesContractCode))
                {
                    //股票合约
                    int hold = 0;
                    // Direction "1" counts the chosen holding as positive and "2" as negative; any
                    // other value leaves hold at 0, so the row contributes zero.
                    switch (item.DirectionType)
                    {
                        case "1":
                            hold = item.ChooseHoldAmount;
                            break;
                        case "2":
                            hold = -item.ChooseHoldAmount;
                            break;
                    }
                    // Formatting to four decimals and parsing back means the sum is built from the
                    // rounded strings shown in the grid, not from full-precision values.
                    item.Delta = (hold * 0.0001).ToString("f4");
                    totalDeltaValue += ObvaVelUtils.StringToDouble(item.Delta);
                }
                else
                {
                    // Option position: the contract's market info gives expiry, strike and
                    // call/put type, and the underlying's quote gives the spot price and
                    // historical volatility passed to TradeUtility's Delta functions.
                    CommonMarketInfo mi = TradeUtility.getInstance().GetSingleMarketInfo(item.FuturesContractCode);
                    CommonSecMarketInfo secInfo = TradeUtility.getInstance().GetSingleSecMarketInfo(item.CategoryCode);
                    double res = ObvaVelUtils.StringToDouble(secInfo.last_price);
                    int exeEndDate = mi.ExeEndDate;
                    DateTime nowTime = DateTime.Now.Date;
                    // Time to expiry in years: calendar days from today to the yyyyMMdd expiry,
                    // minus the strategy's d_expirationTime, plus one, divided by 365. For an
                    // expiry 30 days away and d_expirationTime 0 this is 31/365, about 0.0849.
                    double tim = ((DateTime.ParseExact(exeEndDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture) - nowTime).Days - deltaHedgeViewModel.CurrentStrategicModel.d_expirationTime + 1) / 365.0D;
                    double d = secInfo.HistoryVolatility;//历史波动率
                    // volatility_type 1 swaps in the strategy's own volatility; any other value
                    // keeps the underlying's historical one.
                    if (deltaHedgeViewModel.CurrentStrategicModel.volatility_type == 1)
                    {
                        d = deltaHedgeViewModel.CurrentStrategicModel.self_volatility;//自定义波动率
                    }

                    int hold = 0;
                    switch (item.DirectionType)
                    {
                        case "1":
                            hold = item.ChooseHoldAmount;
                            break;
                        case "2":
                            hold = -item.ChooseHoldAmount;
                            break;
                    }
                    // 'C' selects the call formula and every other type code is priced as a put;
                    // the per-contract Delta is then multiplied by the signed holding.
                    if (mi.OptionType == 'C')
                    {
                        item.Delta = (TradeUtility.getInstance().CalcDeltaCall(res, mi.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend) * hold).ToString("f4");
                    }
                    else
                    {
                        item.Delta = (TradeUtility.getInstance().CalcDeltaPut(res, mi.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend) * hold).ToString("f4");
                    }
                    totalDeltaValue += ObvaVelUtils.StringToDouble(item.Delta);
                }

            }
            // Second pass writes the recomputed sum to DeltaTotal once the total row is found.
            foreach (OpenInterestModel item in deltaHedgeViewModel.CurrentStrategicModel.OpenInterests)
            {
                if (item.IsTotalRow)
                {
                    deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal = totalDeltaValue.ToString("0.0000");
                }
            }
            // Third pass collects each non-empty position code for the market subscription. With
            // init true, the total row's own stored Delta, not the sum above, becomes DeltaTotal,
            // the log is cleared and restarted with that value, and the row's stored Gamma, Vega
            // and Theta fill the other totals.
            foreach (OpenInterestModel item in deltaHedgeViewModel.CurrentStrategicModel.OpenInterests)
            {
                if (!string.IsNullOrEmpty(item.FuturesContractCode))
                {
                    optionCodes.Add(item.FuturesContractCode);
                }
                if (init && item.IsTotalRow)
                {
                    deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal = item.Delta;
                    this.textBoxLog.Clear();
                    deltaHedgeViewModel.addLog("Current风险值：策略Delta "+ item.Delta, false);
                    deltaHedgeViewModel.CurrentGreekDataModel.GammaTotal = item.Gamma;
                    deltaHedgeViewModel.CurrentGreekDataModel.VegaTotal = item.Vega;
                    deltaHedgeViewModel.CurrentGreekDataModel.ThetaTotal = item.Theta;
                }
            }
            //请求行情数据
            CommonOptionMarketFilter cof = new CommonOptionMarketFilter();
            // A fresh filter carries this window's id and the code list; UpdateData is attached to
            // it and TradeUtility is asked to push market data for those codes.
            cof.Id = this.currentHandleId;
            cof.Optionlist = optionCodes;
            // Removing before adding keeps UpdateData from being attached twice to this filter's
            // event.
            cof.EventName -= UpdateData;
            cof.EventName += UpdateData;
            TradeUtility.getInstance().GetAllOptionMarketByFilter(cof); //注册通达信推送
        }
        #endregion

        /// <summary>
        /// 行情推送处理
        /// </summary>
        /// <param name="value"></param>
        public void UpdateData(CommonMarketInfo value)
        {
            // Called for each market push of one contract; returns at once while an order is
            // pending or a fill report is being processed, the two paths that clear
            // allowUpdateData.
            if(!allowUpdateData)
                {
                return;
                }
            // Everything below runs under the static lock shared with the fill-report handler, so
            // a push and a fill never modify the rows at the same time.
            lock (Lock)
            {
                //显示当前推送行情
                if (!string.IsNullOrEmpty(value.OptionCode) && deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode == value.OptionCode)
                {
                    //计算Greek值
                    CommonSecMarketInfo cui = TradeUtility.getInstance().GetSingleSecMarketInfo(deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryCode);
                    // Hedge-contract branch: when the pushed code is the selected hedge contract,
                    // its per-contract Greeks, not scaled by any holding, are refreshed on the
                    // page model from the underlying's last price, with the same expiry and
                    // volatility rules as loadData.
                    double res = ObvaVelUtils.StringToDouble(cui.last_price);
                    int exeEndDate = value.ExeEndDate;
                    DateTime nowTime = DateTime.Now.Date;
                    double tim = ((DateTime.ParseExact(exeEndDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture) - nowTime).Days - deltaHedgeViewModel.CurrentStrategicModel.d_expirationTime + 1) / 365.0D;
                    double d = cui.HistoryVolatility;//历史波动率
                    if (deltaHedgeViewModel.CurrentStrategicModel.volatility_type == 1)
                    {
                        d = deltaHedgeViewModel.CurrentStrategicModel.self_volatility;//自定义波动率
                    }
                    // Call formulas for 'C', put formulas otherwise; run refuses to start when the
                    // Delta written here parses to 0.
                    if (value.OptionType == 'C')
                    {
                        deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Delta = TradeUtility.getInstance().CalcDeltaCall(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                        deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Gamma = TradeUtility.getInstance().CalcGamMaCall(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                        deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Theta = TradeUtility.getInstance().CalcThetaCall(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                        deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Vega = TradeUtility.getInstance().CalcVegaCall(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                    }
                    else
                    {
                        deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Delta = TradeUtility.getInstance().CalcDeltaPut(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                        deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Gamma = TradeUtility.getInstance().CalcGamMaPut(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                        deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Theta = TradeUtility.getInstance().CalcThetaPut(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                        deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Vega = TradeUtility.getInstance().CalcVegaPut(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                    }
                }
                //计算策略Delta
                DateTime nt = this.t1.Date + DateTime.Now.TimeOfDay;
                // Pre-open test: time of day from 09:00 up to but not including 09:30. Together
                // with a pushed LastPrice that formats as 0.0000, every row then adds zero and the
                // totals show "--"; e.g. a 09:15 push before any trade.
                bool isMorning = DateTime.Compare(nt, this.t1) >= 0 && DateTime.Compare(nt, this.t2) < 0;
                bool isDeltaMorning = (value.LastPrice.ToString("0.0000").Equals("0.0000")) && isMorning;
                // Running sums of the four position Greeks across all real rows.
                double totalDeltaValue = 0;
                double totalGammaValue = 0;
                double totalThetaValue = 0;
                double totalVegaValue = 0;
                // Each flag is set from the stored text of the row being visited; when it is true
                // after the loop, the matching total is displayed as "--".
                bool isDeltaHedgeEnter = false;
                bool isGammaHedgeEnter = false;
                bool isVegaHedgeEnter = false;
                bool isThetaHedgeEnter = false;
                // Only the row whose code matches the push is recomputed; all other rows keep
                // their previous strings and are just summed.
                foreach (OpenInterestModel item in deltaHedgeViewModel.CurrentStrategicModel.OpenInterests)
                {
                    if (item.IsTotalRow || item.IsBlankRow)
                    {
                        continue;
                    }
                    // The push supplies call/put type, strike and expiry, the row's CategoryCode
                    // supplies spot price and volatility, and each Greek is scaled by the signed
                    // holding, as in loadData.
                    if (value.OptionCode.Equals(item.FuturesContractCode))
                    {
                        //计算Delta，gamma，theta，vega
                        int hold = 0;
                        switch (item.DirectionType)
                        {
                            case "1":
                                hold = item.ChooseHoldAmount;
                                break;
                            case "2":
                                hold = -item.ChooseHoldAmount;
                                break;
                        }
                        CommonSecMarketInfo cui = TradeUtility.getInstance().GetSingleSecMarketInfo(item.CategoryCode);
                        double res = ObvaVelUtils.StringToDouble(cui.last_price);
                        int exeEndDate = value.ExeEndDate;
                        DateTime nowTime = DateTime.Now.Date;
                        double tim = ((DateTime.ParseExact(exeEndDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture) - nowTime).Days - deltaHedgeViewModel.CurrentStrategicModel.d_expirationTime + 1) / 365.0D;
                        double d = cui.HistoryVolatility;//历史波动率
                        if (deltaHedgeViewModel.CurrentStrategicModel.volatility_type == 1)
                        {
                            d = deltaHedgeViewModel.CurrentStrategicModel.self_volatility;//自定义波动率
                        }
                        if (value.OptionType == 'C')
                        {
                            item.Delta = (TradeUtility.getInstance().CalcDeltaCall(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend) * hold).ToString("f4");
                            item.Gamma = (TradeUtility.getInstance().CalcGamMaCall(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend) * hold).ToString("f4");
                            item.Theta = (TradeUtility.getInstance().CalcThetaCall(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend) * hold).ToString("f4");
                            item.Vega = (TradeUtility.getInstance().CalcVegaCall(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend) * hold).ToString("f4");
                        } 
                        else
                        {
                            item.Delta = (TradeUtility.getInstance().CalcDeltaPut(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend) * hold).ToString("f4");
                            item.Gamma = (TradeUtility.getInstance().CalcGamMaPut(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend) * hold).ToString("f4");
                            item.Theta = (TradeUtility.getInstance().CalcThetaPut(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend) * hold).ToString("f4");
                            item.Vega = (TradeUtility.getInstance().CalcVegaPut(res, value.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend) * hold).ToString("f4");

                        }
                            // In the pre-open case the row still receives fresh strings but adds
                            // zero to every sum.
                            totalDeltaValue += ObvaVelUtils.StringToDouble(isDeltaMorning ? "0" : item.Delta);
                            totalGammaValue += ObvaVelUtils.StringToDouble(isDeltaMorning ? "0" : item.Gamma);
                            totalThetaValue += ObvaVelUtils.StringToDouble(isDeltaMorning ? "0" : item.Theta);
                            totalVegaValue += ObvaVelUtils.StringToDouble(isDeltaMorning ? "0" : item.Vega);
                    }
                    else
                    {
                        // Rows not in this push add their stored values; a "--" placeholder counts
                        // as 0, so one row without a quote does not block the sums.
                        totalDeltaValue += ObvaVelUtils.StringToDouble(isDeltaMorning || "--".Equals(item.Delta) ? "0" : item.Delta);
                        totalGammaValue += ObvaVelUtils.StringToDouble(isDeltaMorning || "--".Equals(item.Gamma) ? "0" : item.Gamma);
                        totalThetaValue += ObvaVelUtils.StringToDouble(isDeltaMorning || "--".Equals(item.Theta) ? "0" : item.Theta);
                        totalVegaValue += ObvaVelUtils.StringToDouble(isDeltaMorning || "--".Equals(item.Vega) ? "0" : item.Vega);
                    }
                    isDeltaHedgeEnter = "--".Equals(item.Delta);
                    isGammaHedgeEnter = "--".Equals(item.Gamma);
                    isThetaHedgeEnter = "--".Equals(item.Theta);
                    isVegaHedgeEnter = "--".Equals(item.Vega);
                }
                // Returns while run's immediate band check is in progress, leaving the totals and
                // any hedge decision to run.
                if (!firstAllowHedge)
                {
                    return;
                }
                // Totals, the hedge test and the publish to the compact window all hang off the
                // total row; with no total row, no totals are written and no hedge is tested.
                foreach (OpenInterestModel item in deltaHedgeViewModel.CurrentStrategicModel.OpenInterests)
                {
                    if (item.IsTotalRow)
                    {
                        //给界面Delta，Gamma，Theta，Vega赋值
                        deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal = (isDeltaMorning || isDeltaHedgeEnter) ? "--" : totalDeltaValue.ToString("0.0000");

                        // Only a running hedge (CurrentStatu 1) trades; paused (0) or stopped (-1)
                        // windows still refresh their totals.
                        if (deltaHedgeViewModel.CurrentStatu == 1)
                        {
                            //如果策略开启，执行监控操作
                            //如果当前Delta大于对冲目标与容忍上限值之和，那么触发对冲 
                            if (totalDeltaValue > (deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.ForwardTolerateBoundary) && deltaHedgeViewModel.allowHedge)
                            {
                                // Upper breach: with HedgeGoal 0 and ForwardTolerateBoundary 1, a
                                // net Delta of 1.2 lands here and sends direction 1 with the lot
                                // size from CaculateAmountToHedge.
                                deltaHedgeViewModel.addLog("Current风险值：策略Delta " + deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal, false);
                                deltaHedgeViewModel.addLog("超出容忍上限值,开始执行对冲", false);
                                // A stock hedge needs a securities login; without one the hedge is
                                // stopped and continue skips the rest of this row, including the
                                // order, the other totals and the publish.
                                if ((CommonFields.currentSecTradeLoginOperator() == null) && deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode == deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryCode)
                                {
                                    deltaHedgeViewModel.addLog("==============================对冲失败,未登录证券账户=====================================", false);
                                    Stop();
                                    continue;
                                }
                                // The lot size is always a positive count and the direction
                                // argument carries the side. After sending, allowHedge stays off
                                // until the fill handler sees every pending counter at zero, and
                                // allowUpdateData until that handler finishes or the hedge is
                                // stopped.
                                deltaHedgeViewModel.SaleOrBuyToRepairCurrentDelta(1, CaculateAmountToHedge());
                                deltaHedgeViewModel.allowHedge = false;
                                allowUpdateData = false;
                            }

                            //如果当前Delta小于对冲目标与容忍下限值之差，那么触发对冲  
                            if (totalDeltaValue < (deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.ReverseTolerateBoundary) && deltaHedgeViewModel.allowHedge)
                            {
                                // Lower breach mirrors the upper one with direction 2: goal 0 and
                                // ReverseTolerateBoundary 1 trigger below -1. Because the upper
                                // branch already cleared allowHedge, one push sends at most one
                                // order.
                                deltaHedgeViewModel.addLog("Current风险值：策略Delta " + deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal, false);
                                deltaHedgeViewModel.addLog("超出容忍下限值,开始执行对冲", false);
                                // Same securities-login guard as the upper branch.
                                if ((CommonFields.currentSecTradeLoginOperator() == null) && deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode == deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryCode)
                                {
                                    deltaHedgeViewModel.addLog("==============================对冲失败,未登录证券账户=====================================", false);
                                    Stop();
                                    continue;
                                }
                                deltaHedgeViewModel.SaleOrBuyToRepairCurrentDelta(2, CaculateAmountToHedge());
                                deltaHedgeViewModel.allowHedge = false;
                                allowUpdateData = false;
                            }
                        }

                        // The other totals are written after the hedge test, so a push that hits
                        // the login guard leaves them at their previous values.
                        deltaHedgeViewModel.CurrentGreekDataModel.GammaTotal = (isDeltaMorning || isGammaHedgeEnter) ? "--" : totalGammaValue.ToString("0.0000");
                        deltaHedgeViewModel.CurrentGreekDataModel.VegaTotal = (isDeltaMorning || isVegaHedgeEnter) ? "--" : totalVegaValue.ToString("0.0000");
                        deltaHedgeViewModel.CurrentGreekDataModel.ThetaTotal = (isDeltaMorning || isThetaHedgeEnter) ? "--" : totalThetaValue.ToString("0.0000");
                        //通知最小化界面数据刷新
                        PublishMsg(deltaHedgeViewModel.CurrentStatu);
                    }
                }

            }//lock
        }

        /// <summary>
        /// 重新选取对冲合约
        /// </summary>
        /// <param name="value"></param>
        public void MsgHandle(OptionInfo value, string srcHandleID = null)
        {
            // Handles a contract pick addressed to this window; empty codes and re-picks of the
            // current hedge contract are ignored.
            if (!string.IsNullOrEmpty(value.PrimaryCode) && !value.PrimaryCode.Equals(deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode))//合约号非空且合约号发生变化
            {
                // OptionlLevel 1 is a stock pick: OptionCode and CategoryCode both become the
                // stock code, which is how run, UpdateData and CaculateAmountToHedge recognise a
                // stock hedge. Delta is fixed at 0.01, which is 100 shares at the 0.0001 per share
                // used in loadData, and no market subscription is added.
                if (value.OptionlLevel == 1)
                {
                    //证券选择进来的
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode = value.PrimaryCode;
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryCode = value.PrimaryCode;
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryName = value.StockName;
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Theta = "0.0000";
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Gamma = "0.0000";
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Vega = "0.0000";
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Delta = "0.01";
                    return;
                }
                // For an option pick, the previous hedge contract is dropped from the subscription
                // list first; List.Remove takes out only its first occurrence.
                if (optionCodes.Contains(deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode))
                {
                    optionCodes.Remove(deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode);
                }
                // The contract's market info supplies code, expiry, strike and type; the message
                // supplies the display name and the underlying code, whose quote gives spot and
                // volatility.
                CommonMarketInfo cmi = TradeUtility.getInstance().GetSingleMarketInfo(value.PrimaryCode);
                cmi.OptionName = value.DisplayPath;
                deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode = cmi.OptionCode;
                deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionName = cmi.OptionName;
                deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryCode = value.StockCode;
                deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryName = value.StockName;
                //计算Greek值
                CommonSecMarketInfo cui = TradeUtility.getInstance().GetSingleSecMarketInfo(deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryCode);
                double res = ObvaVelUtils.StringToDouble(cui.last_price);
                int exeEndDate = cmi.ExeEndDate;
                DateTime nowTime = DateTime.Now.Date;
                double tim = ((DateTime.ParseExact(exeEndDate.ToString(), "yyyyMMdd", CultureInfo.CurrentCulture) - nowTime).Days - deltaHedgeViewModel.CurrentStrategicModel.d_expirationTime + 1) / 365.0D;
                double d = cui.HistoryVolatility;//历史波动率
                if (deltaHedgeViewModel.CurrentStrategicModel.volatility_type == 1)
                {
                    d = deltaHedgeViewModel.CurrentStrategicModel.self_volatility;//自定义波动率
                }
                // Per-contract Greeks for the page model, unscaled by any holding; a Delta of 0
                // here makes run refuse to start.
                if (cmi.OptionType == 'C')
                {
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Delta = TradeUtility.getInstance().CalcDeltaCall(res, cmi.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Gamma = TradeUtility.getInstance().CalcGamMaCall(res, cmi.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Theta = TradeUtility.getInstance().CalcThetaCall(res, cmi.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Vega = TradeUtility.getInstance().CalcVegaCall(res, cmi.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                }
                else
                {
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Delta = TradeUtility.getInstance().CalcDeltaPut(res, cmi.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Gamma = TradeUtility.getInstance().CalcGamMaPut(res, cmi.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Theta = TradeUtility.getInstance().CalcThetaPut(res, cmi.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                    deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Vega = TradeUtility.getInstance().CalcVegaPut(res, cmi.ExercisePrice, deltaHedgeViewModel.CurrentStrategicModel.d_riskFreeRate, d, tim, deltaHedgeViewModel.CurrentStrategicModel.d_dividend).ToString("f4");
                }
                // Only a code not yet in the list triggers a fresh filter with the updated list,
                // so UpdateData starts receiving pushes for it.
                if (!optionCodes.Contains(value.PrimaryCode))
                {
                    optionCodes.Add(value.PrimaryCode);
                    CommonOptionMarketFilter cof = new CommonOptionMarketFilter();
                    cof.Id = this.currentHandleId;
                    cof.Optionlist = optionCodes;
                    cof.EventName -= UpdateData;
                    cof.EventName += UpdateData;
                    TradeUtility.getInstance().GetAllOptionMarketByFilter(cof); //注册通达信推送
                }
            
            }
        }
        #region UI交互方法

        /// <summary>
        /// OptionDropdownUserControl 加载
        /// </summary>
        private void OptionDropdownUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as OptionDropdownUserControl).MsgHandId = currentHandleId;
            (sender as OptionDropdownUserControl).RemoveRrepeatability = false;
        }

        /// <summary>
        /// StockDropdownUserControl 加载
        /// </summary>
        private void StockDropdownUserControl_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as StockDropdownUserControl).MsgHandId = currentHandleId;
            (sender as StockDropdownUserControl).RemoveRrepeatability = false;
        }

        /// <summary>
        /// 窗口已关闭
        /// </summary>
        private void HsWindow_Closed(object sender, EventArgs e)
        {
            // Stops the selection timer and removes this handle through RemoveDeltaHedge;
            // dispatcherTimer is stopped by Stop, which the closing path calls when the hedge is
            // running.
            dispatcherTimerItem.Stop();
            CommonFields.RemoveDeltaHedge(this.currentHandleId);
        }

        /// <summary>
        /// 界面关闭
        /// </summary>
        private void HsWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing a running hedge asks for confirmation: No cancels the close and Yes stops
            // first. thisCloseThis is false only on the logout path, which has already called
            // Stop, so that close skips the question.
            if (deltaHedgeViewModel.CurrentStatu == 1 && thisCloseThis)
            {
                if (HsMessageBox.Show(CommonFields.currentMainWindow(), "Delta对冲正在运行，确定退出?", "提示", MessageBoxButton.YesNo, true) == MessageBoxResult.No)
                {
                    e.Cancel = true;
                    return;
                }
                else
                {
                    Stop();
                }
            }
        }

        /// <summary>
        /// 启用、禁用控件(启动、停止)
        /// </summary>
        /// <param name="start">是否启动</param>
        private void EnableOrDisableControl(bool start)
        {
            if (start) //启动
            {
                // Start locks the hedge type, contract choice, settings checkbox and the three
                // band inputs so they cannot change while orders may be placed.
                this.TypeBorder.IsReadOnly = true;
                this.OptionBorder.IsEnabled = false;
                this.SetCheckBox.IsEnabled = false;
                this.HedgeGoalHsNumericUpDown.IsReadOnly = true;
                this.ForwardTolerateBoundaryHsNumericUpDown.IsReadOnly = true;
                this.ReverseTolerateBoundaryHsNumericUpDown.IsReadOnly = true;

                // Marks the hedge as running; UpdateData and run test CurrentStatu == 1 before
                // trading.
                deltaHedgeViewModel.CurrentStatu = 1;
                // Only a lot still waiting for its fill leaves both flags to the fill report; a
                // fill reported after Stop() has cleared the counters leaves one below zero.
                if (deltaHedgeViewModel.waitBuyCallNum <= 0 && deltaHedgeViewModel.waitBuyPutNum <= 0 && deltaHedgeViewModel.waitSaleCallNum <= 0 && deltaHedgeViewModel.waitSalePutNum <= 0)
                {
                    deltaHedgeViewModel.allowHedge = true;
                    allowUpdateData = true;
                }
                // Keeps UpdateData from totalling or trading until run finishes its own immediate
                // band check and sets this back.
                firstAllowHedge = false;

                //启动按钮不可见
                this.beginButton.Visibility = Visibility.Hidden;
                //停止按钮可见
                this.cancelButton.Visibility = Visibility.Visible;
            }
            else //停止
            {
                // Stop unlocks the inputs, sets status -1, blocks hedging, and reopens both
                // UpdateData gates so totals keep refreshing while stopped.
                this.TypeBorder.IsReadOnly = false;
                this.OptionBorder.IsEnabled = true;
                this.SetCheckBox.IsEnabled = true;
                this.HedgeGoalHsNumericUpDown.IsReadOnly = false;
                this.ForwardTolerateBoundaryHsNumericUpDown.IsReadOnly = false;
                this.ReverseTolerateBoundaryHsNumericUpDown.IsReadOnly = false;

                deltaHedgeViewModel.CurrentStatu = -1;
                deltaHedgeViewModel.allowHedge = false;
                allowUpdateData = true;
                firstAllowHedge = true;

                //启动按钮可见
                this.beginButton.Visibility = Visibility.Visible;
                //停止按钮不可见
                this.cancelButton.Visibility = Visibility.Hidden;
            }
        }
        #region 启动+暂停+停止操作
        /// <summary>
        /// 九宫格启动按钮事件
        /// </summary>
        private void beginButton_Click(object sender, RoutedEventArgs e)
        {
            // The start button, the run text and MsgHandle(int) with 1 all go through run.
            run();
        }
        /// <summary>
        /// 运行文本框点中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RunTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            run();
        }

        /// <summary>
        /// 启动
        /// </summary>
        private void run()
        {
            //判断是否在交易时间内
            DateTime nt = t1.Date + DateTime.Now.TimeOfDay;
            // Start is refused outside 09:30 to 11:30 and 13:00 to 18:00 by time of day; e.g.
            // 12:15 or 09:10 logs a failure and shows a warning.
            bool isMorning = DateTime.Compare(nt, t2) >= 0 && DateTime.Compare(nt, t3) < 0;
            bool isAfternoon = DateTime.Compare(nt, t4) >= 0 && DateTime.Compare(nt, t5) < 0;
            if (!isMorning && !isAfternoon)
            {
                //非交易时间启动
                deltaHedgeViewModel.addLog("==============================启动失败,当前不在交易时间内=====================================", false);
                HsMessage.Show(this, "启动失败,当前不在交易时间内！", MessageTypes.Warning);
                return;
            }
            //未选择对冲合约
            if (string.IsNullOrEmpty(deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode))
            {
                // Checks run in order and each failure returns before any state changes: a
                // contract must be chosen, its Delta must not be zero, a stock hedge needs a
                // securities login, and JudgeLimitResult must accept the band against that Delta.
                deltaHedgeViewModel.addLog("==============================启动失败,请选择对冲合约=====================================", false);
                HsMessage.Show(this, "启动失败,请选择对冲合约！", MessageTypes.Warning);
                return;
            }
            //选择了Delta为0的合约
            if (ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Delta) == 0.0)
            {
                deltaHedgeViewModel.addLog("==============================启动失败,不能选择Delta为0对冲合约=====================================", false);
                HsMessage.Show(this, "启动失败,不能选择Delta为0对冲合约！", MessageTypes.Warning);
                return;
            }
            if ((CommonFields.currentSecTradeLoginOperator() == null) && deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode == deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryCode)
            {
                deltaHedgeViewModel.addLog("==============================启动失败,未登录证券账户=====================================", false);
                HsMessage.Show(this, "请登录证券账户!", MessageTypes.Warning);
                return;
            }
            if (!deltaHedgeViewModel.JudgeLimitResult())
            {
                HsMessageBox.Show(this, "启动失败,所选对冲合约Delta值不符合容忍上下限值要求!");
                return;
            }
            // A second start while already running does nothing; from pause (0) or stop (-1) the
            // whole start sequence runs.
            if (deltaHedgeViewModel.CurrentStatu != 1)
            {
                //将Delta对冲句柄放置到Common变量中
                if (!CommonFields.runDeltaHedgeList.Contains(this.currentHandleId))
                {
                    // runDeltaHedgeList holds the handles of running hedges; Stop removes this
                    // one.
                    CommonFields.runDeltaHedgeList.Add(this.currentHandleId);
                }
                if (deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode == deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryCode)
                {
                    deltaHedgeViewModel.addLog("对冲类型：证券", false);
                }
                else
                {
                    deltaHedgeViewModel.addLog("对冲类型：期权", false);
                }
                deltaHedgeViewModel.addLog("对冲合约：" + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode + " " + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionName, false);
                // The log records the configuration in force when monitoring starts: type,
                // contract, order type with tick tolerance, optional price and time chasing, goal
                // and band.
                string orderType = deltaHedgeViewModel.SelectedOrderTypeModel.OrderTypeName + "+容忍度 ";
                deltaHedgeViewModel.addLog("追单类型：" + orderType + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.Tolerability + " tick ", false);
                if (deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.IsEnablePriceIndex)
                {
                    string priceIndex = "启用价格追单 " + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.PriceIndex + " tick";
                    deltaHedgeViewModel.addLog(priceIndex, false);
                }
                if (deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.IsEnableTimeIndex)
                {
                    string timeIndex = "启用时间追单 " + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.TimeIndex + " 秒";
                    deltaHedgeViewModel.addLog(timeIndex, false);
                }
                deltaHedgeViewModel.addLog("对冲目标为 " + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal.ToString(), false);
                deltaHedgeViewModel.addLog("容忍上限：+" + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.ForwardTolerateBoundary.ToString() + " 容忍下限：-" + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.ReverseTolerateBoundary.ToString(), false);
                deltaHedgeViewModel.addLog("==============================启动成功,正在监测=====================================", false);

                // EnableOrDisableControl runs before the band check below because it sets
                // CurrentStatu to 1 and allowHedge, which that check needs.
                EnableOrDisableControl(true);
                this.runStackPanel.Visibility = Visibility.Visible;
                this.pauseStackPanel.Visibility = Visibility.Hidden;
                this.stopStackPanel.Visibility = Visibility.Hidden;
                // Begins the 1-second CloseRun checks on trading hours and band validity.
                this.dispatcherTimer.Start();
                // Immediate check against the stored DeltaTotal, so a position already outside the
                // band is handled at start instead of on the next push.
                foreach (OpenInterestModel item in deltaHedgeViewModel.CurrentStrategicModel.OpenInterests)
                {
                    if (item.IsTotalRow)
                    {
                        //计算策略Delta
                        double totalDeltaValue = ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal);
                        if (deltaHedgeViewModel.CurrentStatu == 1)
                        {
                            //启动后立马检测
                            //启动后如果当前Delta大于对冲目标与容忍上限值之和，那么触发对冲 
                            if (totalDeltaValue > (deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.ForwardTolerateBoundary) && deltaHedgeViewModel.allowHedge)
                            {
                                // Unlike the automatic hedge in UpdateData, a start-time hedge is
                                // confirmed by the user with the expected lot count; answering No
                                // stops the hedge and leaves run.
                                deltaHedgeViewModel.addLog("Current风险值：策略Delta " + deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal, false);
                                int tolBuySaleAmo = CaculateAmountToHedge();
                                string text = "本次启动后将立即执行对冲操作:" + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode + " " + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionName + ",预计 " + tolBuySaleAmo.ToString() + "手";
                                if (HsMessageBox.Show(this, text, "策略Delta下单提示", MessageBoxButton.YesNo, true) == MessageBoxResult.Yes)
                                {
                                    deltaHedgeViewModel.addLog("超出容忍上限值,开始执行对冲", false);
                                    if ((CommonFields.currentSecTradeLoginOperator() == null) && deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode == deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryCode)
                                    {
                                        deltaHedgeViewModel.addLog("==============================对冲失败,未登录证券账户=====================================", false);
                                        Stop();
                                        // continue skips PublishMsg and the reset of
                                        // firstAllowHedge for this row; the work Stop queues sets
                                        // that flag back later.
                                        continue;
                                    }
                                    // Same gate closing as the automatic hedge in UpdateData.
                                    deltaHedgeViewModel.SaleOrBuyToRepairCurrentDelta(1, tolBuySaleAmo);
                                    deltaHedgeViewModel.allowHedge = false;
                                    allowUpdateData = false;
                                }
                                else
                                {
                                    Stop();
                                    return;
                                }
                            }

                            //如果当前Delta小于对冲目标与容忍下限值之差，那么触发对冲  
                            if (totalDeltaValue < (deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.ReverseTolerateBoundary) && deltaHedgeViewModel.allowHedge)
                            {
                                // Lower-band counterpart of the start-time check, sending
                                // direction 2 after confirmation.
                                deltaHedgeViewModel.addLog("Current风险值：策略Delta " + deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal, false);
                                int tolBuySaleAmo = CaculateAmountToHedge();
                                string text = "本次启动后将立即执行对冲操作:" + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode + " " + deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionName + ",预计 " + tolBuySaleAmo.ToString() + "手";
                                if (HsMessageBox.Show(this, text, "策略Delta下单提示", MessageBoxButton.YesNo, true) == MessageBoxResult.Yes)
                                {
                                    deltaHedgeViewModel.addLog("超出容忍下限值,开始执行对冲", false);
                                    if ((CommonFields.currentSecTradeLoginOperator() == null) && deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode == deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryCode)
                                    {
                                        deltaHedgeViewModel.addLog("==============================对冲失败,未登录证券账户=====================================", false);
                                        Stop();
                                        continue;
                                    }
                                    deltaHedgeViewModel.SaleOrBuyToRepairCurrentDelta(2, tolBuySaleAmo);
                                    deltaHedgeViewModel.allowHedge = false;
                                    allowUpdateData = false;
                                }
                                else
                                {
                                    Stop();
                                    return;
                                }
                            }
                        }
                        //把计算后的Delta、Gamma、Theta、Vega价格等发消息通知最小化界面
                        PublishMsg(deltaHedgeViewModel.CurrentStatu);
                        // Reopens the total and hedge section of UpdateData now that the immediate
                        // check is done.
                        firstAllowHedge = true;
                    }
                }
            }
        }

        /// <summary>
        /// 计算每次对冲需要买卖的合约数量
        /// </summary>
        /// <returns></returns>
        private int CaculateAmountToHedge()
        {
            // Returns a positive lot size whose Delta best matches the gap between DeltaTotal and
            // HedgeGoal; the caller supplies the direction.
            int amount = 0;

            //如果对冲合约是股票合约
            if (deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode == deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.CategoryCode)
            {
                //判断Delta差值是否不足一张合约
                int dif = (int)Math.Ceiling(Math.Abs(ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal) - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal) * 10000);
                // Stock hedge: the gap is converted to shares at 0.0001 Delta per share and
                // rounded up; any gap up to 100 shares still trades one 100-share lot.
                if (dif <= 100)
                {
                    amount = 100;
                }
                else
                {
                    // Otherwise the nearer multiple of 100 wins. E.g. DeltaTotal 0.0372 and goal 0
                    // give about 372 shares, first 300 and second 400; sf is 0.0072 and ss is
                    // 0.0028, so 400 shares are returned.
                    int first = (dif / 100) * 100;
                    int second = ((dif / 100) + 1) * 100;
                    //实际差和second相近，返回second，离first近返回first
                    double sf = Math.Abs(Math.Abs(ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal) - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal) - 0.0001 * first);
                    double ss = Math.Abs(Math.Abs(ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal) - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal) - 0.0001 * second);
                    if (sf < ss)
                    {
                        amount = first;
                    }
                    if (ss < sf)
                    {
                        amount = second;
                    }
                }
            }
            else //如果对冲合约是期权合约
            {
                // Option hedge: the contract's option_type picks the call or put rule and its
                // market info supplies the per-contract delta.
                CommonOptionInfo coi = TradeUtility.getInstance().GetSingleOptionInfo(deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode);
                CommonMarketInfo cmi = TradeUtility.getInstance().GetSingleMarketInfo(deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode);

                if ("C".Equals(coi.option_type))
                {
                    //计算当前缺口与期权合约delta的商
                    int dif = (int)Math.Ceiling(Math.Abs(ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal) - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal) / ObvaVelUtils.StringToDouble(cmi.delta));
                    // The gap divided by the contract delta and rounded up gives dif; a result of
                    // 1 or less, as for a gap smaller than one contract's delta, trades one
                    // contract.
                    if (dif <= 1)
                    {
                        amount = 1;
                    }
                    else
                    {
                        // Candidates dif-1, dif and dif+1 are compared by how far their combined
                        // delta lies from the gap. E.g. gap 2.3 and delta 0.5: dif is ceil(4.6) =
                        // 5, sf 0.2, sb 0.3, sa 0.7, so 5 contracts.
                        int before = dif - 1;
                        int after = dif + 1;
                        //实际差与dif、before、after对应的delta哪个最近，返回哪个
                        double sf = Math.Abs(Math.Abs(ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal) - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal) - ObvaVelUtils.StringToDouble(cmi.delta) * dif);
                        double sb = Math.Abs(Math.Abs(ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal) - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal) - ObvaVelUtils.StringToDouble(cmi.delta) * before);
                        double sa = Math.Abs(Math.Abs(ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal) - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal) - ObvaVelUtils.StringToDouble(cmi.delta) * after);
                        if (sf < sb && sf < sa)
                        {
                            amount = dif;
                        }
                        if (sb < sf && sb < sa)
                        {
                            amount = before;
                        }
                        if (sa < sf && sa < sb)
                        {
                            amount = after;
                        }
                    }
                }
                else
                {
                    // A put's delta is negative, so it is negated to make the divisor positive;
                    // e.g. gap 1.1 and delta -0.4 give dif = ceil(2.75) = 3.
                    int dif = (int)Math.Ceiling(Math.Abs(ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal) - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal) / -ObvaVelUtils.StringToDouble(cmi.delta));
                    if (dif <= 1)
                    {
                        amount = 1;
                    }
                    else
                    {
                        int before = dif - 1;
                        int after = dif + 1;
                        //实际差和前后两个值的delta最近，返回dif
                        double sf = Math.Abs(Math.Abs(ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal) - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal) + ObvaVelUtils.StringToDouble(cmi.delta) * dif);
                        double sb = Math.Abs(Math.Abs(ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal) - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal) + ObvaVelUtils.StringToDouble(cmi.delta) * before);
                        double sa = Math.Abs(Math.Abs(ObvaVelUtils.StringToDouble(deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal) - deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.HedgeGoal) + ObvaVelUtils.StringToDouble(cmi.delta) * after);
                        if (sf < sb && sf < sa)
                        {
                            amount = dif;
                        }
                        if (sb < sf && sb < sa)
                        {
                            amount = before;
                        }
                        if (sa < sf && sa < sb)
                        {
                            amount = after;
                        }
                    }
                }
            }

            return amount;
        }

        /// <summary>
        /// Wires both 1-second timers; only dispatcherTimerItem starts here, while dispatcherTimer
        /// waits for run.
        /// </summary>
        private void SetTimer()
        {
            //交易时间判断定时器
            this.dispatcherTimer.Tick += new EventHandler(CloseRun);
            this.dispatcherTimer.Interval = new TimeSpan(0, 0, 1);

            this.dispatcherTimerItem.Tick += new EventHandler(UpdateStockItemOrOptionItem);
            this.dispatcherTimerItem.Interval = new TimeSpan(0, 0, 1);
            this.dispatcherTimerItem.Start();
        }
        /// <summary>
        /// 1 while the option item is chosen, 2 while the stock item is; the stock item refuses the
        /// switch without a securities login.
        /// </summary>
        private int currentStockItemOrOptionItem = 1;
        private void UpdateStockItemOrOptionItem(object sender, EventArgs e)
        {
            // Each second, while option mode is current, OptionComboBoxItem is set as selected
            // again.
            if (currentStockItemOrOptionItem == 1)//选中的是期权
            {
                OptionComboBoxItem.IsSelected = true;
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        private void CloseRun(object sender, EventArgs e)
        {
            // Each second after start: outside 09:30 to 11:30 and 13:00 to 18:00 with status 1,
            // the timer stops itself and calls Stop.
            DateTime nt = t1.Date + DateTime.Now.TimeOfDay;
            bool isMorning = DateTime.Compare(nt, t2) >= 0 && DateTime.Compare(nt, t3) < 0;
            bool isAfternoon = DateTime.Compare(nt, t4) >= 0 && DateTime.Compare(nt, t5) < 0;
            if (!isMorning && !isAfternoon && deltaHedgeViewModel.CurrentStatu == 1)
            {
                dispatcherTimer.Stop();
                deltaHedgeViewModel.addLog("==============================监测即将停止,当前不在交易时间内=====================================", false);
                Stop();
                return;
            }
            //非交易时间防止出现计算线程比关闭线程需要等待时间较长，需要再次判断容忍度
            if (!deltaHedgeViewModel.JudgeLimitResult())
            {
                // The band is validated again on every tick, paused or not, so monitoring stops as
                // soon as JudgeLimitResult rejects the current settings.
                deltaHedgeViewModel.addLog("==============================所选对冲合约Delta值不符合要求，监测即将停止=====================================", false);
                Stop();
                return;
            }
        }

        /// <summary>
        /// 九宫格暂停按钮事件
        /// </summary>
        private void pauseButton_Click(object sender, RoutedEventArgs e)
        {
            // Pause applies only to a running hedge: status 0 keeps UpdateData refreshing totals
            // but blocks its hedge test, and the timers and the runDeltaHedgeList entry stay as
            // they are.
            if (deltaHedgeViewModel.CurrentStatu == 1)
            {
                deltaHedgeViewModel.CurrentStatu = 0;
                this.runStackPanel.Visibility = Visibility.Hidden;
                this.pauseStackPanel.Visibility = Visibility.Visible;
                this.stopStackPanel.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// 停止TextBlock点击事件
        /// </summary>
        private void StopTextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Stop();
        }
        /// <summary>
        /// 九宫格停止按钮事件
        /// </summary>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            Stop();
        }
        public void Stop()
        {
            // Queued on the UI dispatcher with BeginInvoke so callers on any thread can use it,
            // including UpdateData while it holds the lock; its effects land after the caller
            // returns, not immediately.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                //结束一些listener此处添加
                TradeUtility.getInstance().CloseUnDealCmdByPageId(this.currentHandleId);
                deltaHedgeViewModel.waitBuyCallNum = 0;
                deltaHedgeViewModel.waitBuyPutNum = 0;
                deltaHedgeViewModel.waitSaleCallNum = 0;
                deltaHedgeViewModel.waitSalePutNum = 0;
                if (CommonFields.runDeltaHedgeList.Contains(this.currentHandleId))
                {
                    CommonFields.runDeltaHedgeList.Remove(this.currentHandleId);
                }
                deltaHedgeViewModel.addLog("==============================停止成功=====================================", false);
                deltaHedgeViewModel.addLog("Current风险值：策略Delta " + deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal, false);
                // Resets the controls and flags (status -1, allowHedge off, both UpdateData gates
                // open) and shows the stopped panel.
                EnableOrDisableControl(false);
                this.runStackPanel.Visibility = Visibility.Hidden;
                this.pauseStackPanel.Visibility = Visibility.Hidden;
                this.stopStackPanel.Visibility = Visibility.Visible;
                this.dispatcherTimer.Stop();
                
            }));
        }
        #endregion

        /// <summary>
        /// 最小化按钮事件
        /// </summary>
        private void Mini_Click(object sender, RoutedEventArgs e)
        {
            // The compact window needs a chosen hedge contract.
            if (string.IsNullOrEmpty(deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode))
            {
                HsMessage.Show(this, "未选择对冲合约,无法缩放！", MessageTypes.Warning);
                return;
            }
            this.Hide();
            // The compact window receives the current status, this handle and the live
            // CurrentGreekDataModel; its id, the handle plus "_DeltaHedgeMini", is also stored on
            // the view model so PublishMsg addresses it. Each click builds a new one and keeps
            // only the latest in deltaHedgeMini.
            deltaHedgeMini = new DeltaHedgeMini(this.deltaHedgeViewModel.CurrentStrategicModel.StrategicName, deltaHedgeViewModel.CurrentStatu, currentHandleId, deltaHedgeViewModel.CurrentGreekDataModel);

            deltaHedgeMini.CurrentId = this.currentHandleId + "_DeltaHedgeMini";
            deltaHedgeViewModel.deltaHedgeMiniId = this.currentHandleId + "_DeltaHedgeMini";
            deltaHedgeMini.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            deltaHedgeMini.Topmost = true;
            deltaHedgeMini.Show();
        }
        /// <summary>
        /// False only when logout closes the window, so HsWindow_Closing skips its confirmation.
        /// </summary>
        private bool thisCloseThis = true;
        /// <summary>
        /// 消息传递
        /// </summary>
        /// <param name="value">显示,退出账户</param>
        public void MsgHandle(string value, string srcHandleID = null)
        {
            // The value "Max" shows this hidden window again.
            if (!string.IsNullOrEmpty(value) && value.Equals("Max"))//最小化界面发消息过来显示
            {
                this.Show();
            }
            // Logout arrives as srcHandleID "LoginOutSuccess" with any non-empty value: the hedge
            // is stopped so no more orders go out, the compact window is closed, and this window
            // closes without the running-hedge question.
            if (!string.IsNullOrEmpty(value) && "LoginOutSuccess".Equals(srcHandleID))//退出账户，关闭对冲
            {
                Stop();//停止监控，避免仍然下单，退出账户后关闭界面
                if (deltaHedgeMini != null)
                {
                    deltaHedgeMini.Close();
                }
                thisCloseThis = false;
                this.Close();
            }
        }

        /// <summary>
        /// 发消息给最小化界面
        /// </summary>
        /// <param name="statu"></param>
        private void PublishMsg(int statu)
        {
            //发送消息给最小化界面
            HSUCF.WPF.Core.UcfContext.EventAggregator.Publish<int>(statu, true, null, this.deltaHedgeViewModel.deltaHedgeMiniId);
            // Sends the status first and then the whole GreekDataModel to the aggregator id held
            // in deltaHedgeMiniId.
            HSUCF.WPF.Core.UcfContext.EventAggregator.Publish<GreekDataModel>(deltaHedgeViewModel.CurrentGreekDataModel, true, null, this.deltaHedgeViewModel.deltaHedgeMiniId);
        }

        /// <summary>
        /// 启动、停止消息处理
        /// </summary>
        public void MsgHandle(int value, string srcHandleID = null)
        {
            //点击开始
            if (value == 1)
            {
                // 1 starts through the same checks as the button and -1 stops; any other value is
                // ignored.
                run();
            }

            //点击停止
            if (value == -1)
            {
                Stop();
            }
        }

        /// <summary>
        /// 导出日志
        /// </summary>
        private void ExportLog_Click(object sender, RoutedEventArgs e)
        {
            // Export needs a trading login; the operator number and 1 are passed to
            // ExportGreekLog, and only success is reported.
            if (CommonFields.currentTradeLoginOperator() != null)
            {
                if (CommonFields.ExportGreekLog(CommonFields.currentTradeLoginOperator().OperatorNo, 1))
                {
                    HsMessage.Show(this, "日志导出成功", MessageTypes.Warning);
                }
            }
        }

        /// <summary>
        /// 收到信息显示日志
        /// </summary>
        /// <param name="log"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(LogModel log, string srcHandleID = null)
        {
            // Log lines arrive through the aggregator; the append and the scroll to the end are
            // marshalled to the UI dispatcher.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.textBoxLog.AppendText(log.LogTime + ": " + log.LogContent + "\n");
                    //自动滚动至最底端
                    ScorllViewerTop.ScrollToEnd();
                }));
        }
        /// <summary>
        /// 清除日志
        /// </summary>
        private void ClearLog_click(object sender, RoutedEventArgs e)
        {
            // After clearing, the current net Delta is logged again so the log always starts with
            // it.
            this.textBoxLog.Clear();
            //初始化对冲值
            deltaHedgeViewModel.addLog("Current风险值：策略Delta " + deltaHedgeViewModel.CurrentGreekDataModel.DeltaTotal, false);
        }
        /// <summary>
        /// 对冲成交回报处理
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(StrategicModel value, string srcHandleID = null)
        {
            //如果是自动开启对冲，不执行
            if (deltaHedgeViewModel.allowHedge)
            {
                // Fill report for a hedge order; while allowHedge is true no order is pending, so
                // the report is ignored.
                return;
            }
            lock (Lock)
            {
                // Holds the lock and blocks UpdateData while the positions are replaced and
                // recomputed.
                allowUpdateData = false;
                //重启监测
                if (value.statuNo_back == "2")
                {
                    // statuNo_back "2" reduces waitBuyCallNum or waitSaleCallNum, any other value
                    // waitBuyPutNum or waitSalePutNum; buy_sale_back "1" picks the buy counter.
                    // BusinessAmount_back goes through int.Parse, so non-numeric text throws a
                    // FormatException.
                    if (value.buy_sale_back == "1")
                    {
                        deltaHedgeViewModel.waitBuyCallNum = deltaHedgeViewModel.waitBuyCallNum - int.Parse(value.BusinessAmount_back);
                        deltaHedgeViewModel.addLog("===============" + value.option_code_back + ",买入开仓" + value.BusinessAmount_back + "手对冲成功=====================================", false);
                    }
                    else
                    {
                        deltaHedgeViewModel.waitSaleCallNum = deltaHedgeViewModel.waitSaleCallNum - int.Parse(value.BusinessAmount_back);
                        deltaHedgeViewModel.addLog("===============" + value.option_code_back + ",卖出开仓" + value.BusinessAmount_back + "手对冲成功=====================================", false);
                    }
                }
                else
                {
                    if (value.buy_sale_back == "1")
                    {
                        deltaHedgeViewModel.waitBuyPutNum = deltaHedgeViewModel.waitBuyPutNum - int.Parse(value.BusinessAmount_back);
                        deltaHedgeViewModel.addLog("===============" + value.option_code_back + ",买入平仓" + value.BusinessAmount_back + "手对冲成功=====================================", false);
                    }
                    else
                    {
                        deltaHedgeViewModel.waitSalePutNum = deltaHedgeViewModel.waitSalePutNum - int.Parse(value.BusinessAmount_back);
                        deltaHedgeViewModel.addLog("===============" + value.option_code_back + ",卖出平仓" + value.BusinessAmount_back + "手对冲成功=====================================", false);
                    }
                }
                // The report carries the updated strategy, which replaces the current positions;
                // loadData(false) then recomputes row Deltas and DeltaTotal and registers the
                // market filter again, without clearing the log.
                deltaHedgeViewModel.CurrentStrategicModel = value;
                loadData(false);
                // Hedging reopens only when every counter is exactly zero; e.g. a counter at 5
                // reported as 3 and then 2 stays at 2 after the first report, keeping allowHedge
                // off until the second.
                if (deltaHedgeViewModel.waitBuyCallNum == 0 && deltaHedgeViewModel.waitBuyPutNum == 0 && deltaHedgeViewModel.waitSaleCallNum == 0 && deltaHedgeViewModel.waitSalePutNum == 0)
                {
                    deltaHedgeViewModel.allowHedge = true;
                }
                // Pushes resume whether or not fills are still pending.
                allowUpdateData = true;
            }//lock
        }

        private void OptionItem_Selected(object sender, RoutedEventArgs e)
        {
            // Option mode swaps the visible panels, clears both dropdowns and replaces the page
            // model with fresh config defaults, discarding any chosen hedge contract and band; the
            // null check covers the event firing before those named elements exist.
            currentStockItemOrOptionItem = 1;
            if (this.OptionBorder != null && this.stockBorder != null)
            {
                this.OptionBorder.Visibility = Visibility.Visible;
                this.stockBorder.Visibility = Visibility.Hidden;
                this.TraceCheck.Visibility = Visibility.Visible;
                this.StockPriceSet.Visibility = Visibility.Hidden;
                this.OptionName.Visibility = Visibility.Visible;
                this.OptionDropdownUserControlName.clear();
                this.StockDropdownUserControlName.clear();
                deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel = new DeltaHedgeModel()
                {
                    Tolerability = CommonFields.ReadConfig("Tolerability"),
                    PriceIndex = CommonFields.ReadConfig("PriceIndex"),
                    TimeIndex = CommonFields.ReadConfig("TimeIndex"),
                    IsEnablePriceIndex = CommonFields.ReadConfig("IsEnablePriceIndex") == "1",
                    IsEnableTimeIndex = CommonFields.ReadConfig("IsEnableTimeIndex") == "1",
                    OptionCode = "",
                    OptionName = "",
                    Theta = "0.0000",
                    Gamma = "0.0000",
                    Vega = "0.0000",
                    Delta = "0.0000",
                    HedgeGoal = 0.0000,
                    ForwardTolerateBoundary = 1.0000,
                    ReverseTolerateBoundary = 1.0000
                };
            }
        }

        private void StockItem_Selected(object sender, RoutedEventArgs e)
        {
            // Stock mode requires a securities login; without one the event is marked handled, a
            // warning is shown, and currentStockItemOrOptionItem keeps its value.
            if (CommonFields.currentSecTradeLoginOperator() == null)
            {
                e.Handled = true;
                HsMessage.Show(this, "请登录证券账户!", MessageTypes.Warning);
                return;
            }
            // Same reset as option mode, with the stock panel and price settings shown instead.
            currentStockItemOrOptionItem = 2;
            if (this.OptionBorder != null && this.stockBorder != null)
            {
                this.OptionBorder.Visibility = Visibility.Hidden;
                this.stockBorder.Visibility = Visibility.Visible;
                this.TraceCheck.Visibility = Visibility.Hidden;
                this.StockPriceSet.Visibility = Visibility.Visible;
                this.OptionName.Visibility = Visibility.Hidden;
                this.OptionDropdownUserControlName.clear();
                this.StockDropdownUserControlName.clear();                deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel = new DeltaHedgeModel()
                {
                    Tolerability = CommonFields.ReadConfig("Tolerability"),
                    PriceIndex = CommonFields.ReadConfig("PriceIndex"),
                    TimeIndex = CommonFields.ReadConfig("TimeIndex"),
                    IsEnablePriceIndex = CommonFields.ReadConfig("IsEnablePriceIndex") == "1",
                    IsEnableTimeIndex = CommonFields.ReadConfig("IsEnableTimeIndex") == "1",
                    OptionCode = "",
                    OptionName = "",
                    Theta = "0.0000",
                    Gamma = "0.0000",
                    Vega = "0.0000",
                    Delta = "0.0000",
                    HedgeGoal = 0.0000,
                    ForwardTolerateBoundary = 1.0000,
                    ReverseTolerateBoundary = 1.0000
                };
            }
        }


        #endregion



        /// <summary>
        /// 处理合约禁止错误单
        /// </summary>
        /// <param name="value"></param>
        /// <param name="srcHandleID"></param>
        public void MsgHandle(Dictionary<string, object> value, string srcHandleID = null)
        {
            // Order error reports are handled only when src_page_id matches this window's handle.
            if (!value.ContainsKey("src_page_id") || !value["src_page_id"].ToString().Equals(this.currentHandleId))
            {
                return;
            }
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // A report carrying cmdEntrustRel logs its message and stops the hedge on the UI
                // dispatcher.
                if (value.ContainsKey("cmdEntrustRel"))
                {
                    CmdEntrustRel cer = (CmdEntrustRel)value["cmdEntrustRel"];
                    deltaHedgeViewModel.addLog("对冲失败：" + value["message"], false);
                    Stop();
                    return;
                }
            }));
        }
        //判断如果修改的值许满足合约的容忍度要求，否则弹窗报错
        private void ForwardTolerateBoundaryHsNumericUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            // Editing the upper boundary re-runs JudgeLimitResult once a contract is chosen; the
            // warning does not undo the edit, but run and CloseRun refuse the same setting.
            if (!string.IsNullOrEmpty(deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode)&&(!deltaHedgeViewModel.JudgeLimitResult()))
            {
                HsMessageBox.Show(this, "净Delta容忍上限值与对冲合约Delta值不符合要求！");
            }
        }

        private void ReverseTolerateBoundaryHsNumericUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            // Lower-boundary counterpart of the upper-boundary check, shown only once a hedge
            // contract is chosen.
            if (!string.IsNullOrEmpty(deltaHedgeViewModel.CurrentGreekDataModel.CurrentPageModel.OptionCode) && (!deltaHedgeViewModel.JudgeLimitResult()))
            {
                HsMessageBox.Show(this, "净Delta容忍下限值与对冲合约Delta值不符合要求！");
            }
        }
    }
}
