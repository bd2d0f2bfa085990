/*
 * Builds and refreshes a chart of three volatility lines for one option expiry: the underlying's
 * realized volatility, a holdings-weighted volatility of the held options, and the ATM call's
 * implied volatility. SetContainer passes the selected option class to UpdateExpirations, which
 * picks the first expiry, sets TradeDate and the display defaults, and then runs
 * OnExpirationChanged. That method runs a fixed chain of steps, each reading the properties the
 * previous step filled: collect held legs, fetch daily K-lines, compute maturity, implied
 * volatilities and vegas, combine them per time, rebuild the PlotModel, plot the points and fit
 * the axes. A one-minute timer then calls UpdateChartSpinOnce, which appends one live point per
 * line from current quotes. Chart points are changed under the PlotModel's SyncRoot, because both
 * the timer thread and the loading thread write them.
 */
using SELLAFEN;
using SELLAFEN.CalculateModule;
using HSUCF.Log;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using Newtonsoft.Json;
using OxyPlot.Legends;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using OxyPlot.Annotations;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// All chart inputs and results live in properties stored through the base Region's GetValue
    /// and SetValue. The calculation steps share state by reading and replacing these properties
    /// rather than by passing arguments. The minute timer reads and writes the same properties from
    /// a thread-pool thread.
    /// </summary>
    public class ORPositionVolatility : Region
    {
        /// <summary>
        /// FixAxis divides the span between the running maximum and minimum by this count to get
        /// the major step, so a span of 2.0 gives a step of 0.5.
        /// </summary>
        private int volAxisMaxTickNum = 4;
        /// <summary>
        /// Smallest major step and smallest padding FixAxis allows on either value axis. When every
        /// value is zero, the axis spans from minus to plus this width, -0.01 to 0.01.
        /// </summary>
        private double volAxisOtherMinWidth = 0.01;
        /// <summary>
        /// Decimal places used when rounding plotted percentages and the axis step. With 2, a
        /// volatility of 0.23456 is plotted as 23.46.
        /// </summary>
        private int DigCompNumber = 2;
        /// <summary>
        /// Passed unchanged as the third argument of the RealizedVolCalculator built in CalcData,
        /// after the list of closes and the window of 5.
        /// </summary>
        private int HisVolDays = 11760;

        /// <summary>
        /// Drives UpdateChartSpinOnce every 60 seconds. OnExpirationChanged creates, replaces or
        /// disposes it depending on whether the current time lies inside a trade session.
        /// </summary>
        private Timer AtmVolTimer = null;

        /// <summary>
        /// Built in CalcData from the loaded underlying closes and kept so that UpdateChart can ask
        /// it for the realized volatility including the live price. While it is null, UpdateChart's
        /// realized value stays NaN and the live update returns early.
        /// </summary>
        private RealizedVolCalculator _calculator;


        /// <summary>
        /// Divisor that turns a trading-day count into years in CalcMaturity; 24 trading days give
        /// (24 + 1) / 245 = 0.1020 after rounding.
        /// </summary>
        protected double _daysOfYear = 245d;

        /// <summary>
        /// Every GetIV call passes the option's TickSize divided by this factor as its last
        /// argument, so a TickSize of 1 becomes 0.001.
        /// </summary>
        protected int _accFactor = 1000;

        #region 属性

        #region 字符串属性
        /// <summary>
        /// 历史波动率列名，固定不变
        /// </summary>
        public string HisVolName
        {
            // Set by InitParams and used by InitChart as the title of series 0, the
            // realized-volatility line.
            get { return GetValue(() => HisVolName); }
            set { SetValue(() => HisVolName, value); }
        }
        /// <summary>
        /// 折算波动率列名，随期限变化
        /// </summary>
        public string PositionVolName
        {
            // Set by InitParams to the same text as PositionVolAxisKey and used as the title of
            // series 1.
            get { return GetValue(() => PositionVolName); }
            set { SetValue(() => PositionVolName, value); }
        }
        /// <summary>
        /// 平值波动率列名，随期限变化
        /// </summary>
        public string AtmVolName
        {
            // Title of series 2, the ATM implied-volatility line, set by InitParams.
            get { return GetValue(() => AtmVolName); }
            set { SetValue(() => AtmVolName, value); }
        }

        #endregion

        #region 数值属性

        /// <summary>
        /// 历史波动率值
        /// </summary>
        public double HisVolValue
        {
            // Latest realized volatility in percent. It is cleared to NaN when the expiry changes,
            // set from the newest historical point by AddOldPoints, and then set from the live
            // value on each UpdateChart pass that gets past its checks.
            get { return GetValue(() => HisVolValue); }
            set { SetValue(() => HisVolValue, value); }
        }

        /// <summary>
        /// 折算波动率值
        /// </summary>
        public double PositionVolValue
        {
            // Latest holdings-weighted volatility in percent. When the live figure is NaN or
            // infinite, UpdateChart falls back to the last plotted point of series 1.
            get { return GetValue(() => PositionVolValue); }
            set { SetValue(() => PositionVolValue, value); }
        }
        /// <summary>
        /// 平值波动率值
        /// </summary>
        public double AtmVolValue
        {
            // Latest ATM implied volatility in percent. It is set from the newest AtmVolDic point
            // on load, and then from the ATM call's LastIV on live updates.
            get { return GetValue(() => AtmVolValue); }
            set { SetValue(() => AtmVolValue, value); }
        }
        #endregion

        #region 是否显示

        /// <summary>
        /// 历史波动率是否显示
        /// </summary>
        public bool HisVolChecked
        {
            // OnChartChecked copies this flag onto series 0. InitParams starts it false, and
            // AddOldPoints turns all three flags on once the historical points are loaded.
            get { return GetValue(() => HisVolChecked); }
            set { SetValue(() => HisVolChecked, value); }
        }


        /// <summary>
        /// 折算波动率是否显示
        /// </summary>
        public bool PositionVolChecked
        {
            // Controls series 1 through OnChartChecked; it is the only one of the three flags that
            // InitParams starts as true.
            get { return GetValue(() => PositionVolChecked); }
            set { SetValue(() => PositionVolChecked, value); }
        }

        /// <summary>
        /// 平值波动率是否显示
        /// </summary>
        public bool AtmVolChecked
        {
            // Controls series 2 through OnChartChecked.
            get { return GetValue(() => AtmVolChecked); }
            set { SetValue(() => AtmVolChecked, value); }
        }

        #endregion

        #region 颜色
        /// <summary>
        /// 历史波动率颜色
        /// </summary>
        public Color HisVolColor
        {
            // Read only when InitChart builds the series, so a change takes effect on the next
            // chart rebuild, not on the line already drawn.
            get { return GetValue(() => HisVolColor); }
            set { SetValue(() => HisVolColor, value); }
        }


        /// <summary>
        /// 折算波动率颜色
        /// </summary>
        public Color PositionVolColor
        {
            // Copied into an OxyColor from its R, G and B channels only, so any alpha in the
            // colour is not carried over.
            get { return GetValue(() => PositionVolColor); }
            set { SetValue(() => PositionVolColor, value); }
        }

        /// <summary>
        /// 平值波动率颜色
        /// </summary>
        public Color AtmVolColor
        {
            // Colour of series 2, read by InitChart in the same way as the other two colours.
            get { return GetValue(() => AtmVolColor); }
            set { SetValue(() => AtmVolColor, value); }
        }


        #endregion

        /// <summary>
        /// 合约月份
        /// </summary>
        public ObservableCollection<OROptionExpiration> OptionExpirations
        {
            // Replaced on the UI dispatcher by UpdateExpirations with a copy of the option class's
            // expiries. When it is null or empty, OnExpirationChanged returns right after blanking
            // the readouts.
            get { return GetValue(() => OptionExpirations); }
            set { SetValue(() => OptionExpirations, value); }
        }

        public PlotModel PositionVolatility
        {
            // Rebuilt from scratch by InitChart on each expiry load. Code throughout indexes it by
            // position, so the series order (0 realized, 1 holdings-weighted, 2 ATM) and the axis
            // order (0 time, 1 left, 2 right) must stay as InitChart creates them.
            get { return GetValue(() => PositionVolatility); }
            private set { SetValue(() => PositionVolatility, value); }
        }
        /// <summary>
        /// 合约月份
        /// </summary>
        public OROptionExpiration CurOptionExpiration
        {
            // Defaults to the first expiry in UpdateExpirations. When it is null,
            // OnExpirationChanged only clears the chart points, and skips loading and the timer.
            get { return GetValue(() => CurOptionExpiration); }
            set { SetValue(() => CurOptionExpiration, value); }
        }
        /// <summary>
        /// 持仓的输入
        /// </summary>
        public List<OROptionCode> PositionOptions
        {
            // Rebuilt by InitOptions from the legs of the current expiry that have any buy or sell
            // holding. It decides which option K-lines are fetched and which options enter the
            // weighted volatility.
            get { return GetValue(() => PositionOptions); }
            set { SetValue(() => PositionOptions, value); }
        }
        /// <summary>
        /// 正股历史价格
        /// </summary>
        public List<double> HisUnderPrices
        {
            // Daily underlying closes from the last ObtainHisData; UpdateChart appends the live
            // underlying price each time it draws.
            get { return GetValue(() => HisUnderPrices); }
            set { SetValue(() => HisUnderPrices, value); }
        }

        /// <summary>
        /// 当月分的期权K线数据
        /// </summary>
        public ConcurrentDictionary<OROptionCode, ConcurrentDictionary<DateTime, KLineInfo>> CurExpirationKlinesDic
        {
            // Per held option, its K-lines keyed by bar time. ObtainHisData replaces the whole
            // dictionary on each load, so a holding that has gone leaves no stale bars.
            get { return GetValue(() => CurExpirationKlinesDic); }
            set { SetValue(() => CurExpirationKlinesDic, value); }
        }
        /// <summary>
        /// 标的的K线
        /// </summary>
        public ConcurrentDictionary<DateTime, KLineInfo> UnderlyingKlinesDic
        {
            // Underlying K-lines keyed by bar time. It is rebuilt together with Xvalue, whose
            // entries are the same bar times, and every calculation looks up the underlying close
            // here by those times.
            get { return GetValue(() => UnderlyingKlinesDic); }
            set { SetValue(() => UnderlyingKlinesDic, value); }
        }


        /// <summary>
        /// 真正的平值期权的k线
        /// </summary>
        public ConcurrentDictionary<DateTime, KLineInfo> AtmcodeCallKlines
        {
            // K-lines of the call leg of the expiry's ATM pair for TradeDate, keyed by bar time.
            // It is empty when the fetch fails or returns nothing.
            get { return GetValue(() => AtmcodeCallKlines); }
            set { SetValue(() => AtmcodeCallKlines, value); }
        }


        /// <summary>
        /// 每日的Vega数据
        /// </summary>
        public ConcurrentDictionary<DateTime, double> AtmcodeCallVega
        {
            // Per underlying bar time, the vega of the ATM call. CalcData divides each held
            // option's vega by this value to scale its weight.
            get { return GetValue(() => AtmcodeCallVega); }
            set { SetValue(() => AtmcodeCallVega, value); }
        }


        /// <summary>
        /// X轴时间轴
        /// </summary>
        public PeriodsDateTimeAxis TimeAxis
        {
            // Created by InitChart with the current trade sessions. Every point is made through
            // its CreateDataPoint, so X values follow this axis's mapping of times.
            get { return GetValue(() => TimeAxis); }
            set { SetValue(() => TimeAxis, value); }
        }

        /// <summary>
        /// 按照不同合约计算的iv
        /// </summary>
        public ConcurrentDictionary<OROptionCode, ConcurrentDictionary<DateTime, double>> PositionHisImpliedVolatilityDic
        {
            // Per held option, its implied volatility at each time where both the option and the
            // underlying have a bar. Built by CalcHisIVDic and read by CalcHisVegaDic and
            // CalcData.
            get { return GetValue(() => PositionHisImpliedVolatilityDic); }
            set { SetValue(() => PositionHisImpliedVolatilityDic, value); }
        }
        /// <summary>
        /// vega
        /// </summary>
        public ConcurrentDictionary<OROptionCode, ConcurrentDictionary<DateTime, double>> PositionHisVegaDic
        {
            // Per held option, its vega at each Xvalue time, built by CalcHisVegaDic from the
            // implied volatilities.
            get { return GetValue(() => PositionHisVegaDic); }
            set { SetValue(() => PositionHisVegaDic, value); }
        }
        /// <summary>
        /// 剩余年限
        /// </summary>
        private double Maturity
        {
            // Years to expiry for the ATM call, from CalcMaturity. The vega calculations use it,
            // while the implied-volatility calls take each option's own MaturityTime.
            get { return GetValue(() => Maturity); }
            set { SetValue(() => Maturity, value); }
        }

        public OROptionCode AtmOptionCode
        {
            get { return GetValue(() => AtmOptionCode); }
            set { SetValue(() => AtmOptionCode, value); }
        }

        /// <summary>
        /// 当日的时间，定时刷新
        /// </summary>
        public DateTime TradeDate
        {
            // Day whose daily bars are requested. Only its yyyyMMdd date part is sent to the quote
            // adapter, so the time of day set by InitTradeDate does not change what is fetched.
            get { return GetValue(() => this.TradeDate); }
            set { SetValue(() => this.TradeDate, value); }
        }

        /// <summary>
        /// Xvalue索引，键是时间，value是日内的资金
        /// </summary>
        public Dictionary<DateTime, Dictionary<OROptionCode, double>> TradeAmountDic
        {
            // For each Xvalue time, each option's share of the summed traded amount, filled by
            // CalcTradeAmount.
            get { return GetValue(() => TradeAmountDic); }
            set { SetValue(() => TradeAmountDic, value); }
        }

        /// <summary>
        /// X轴的时间点
        /// </summary>
        public List<DateTime> Xvalue
        {
            // Underlying bar times in the order the quote adapter returned them. They are the X
            // points of the historical lines, and the first one sets the start date for Maturity.
            // CalcHisIVDic and CalcHisVegaDic lock this list while they walk it.
            get { return GetValue(() => Xvalue); }
            set { SetValue(() => Xvalue, value); }
        }
        /// <summary>
        /// 历史波动率
        /// </summary>
        private ConcurrentDictionary<DateTime, double> HisVolDic
        {
            // Realized volatility per time as a fraction; AddOldPoints multiplies by 100 when
            // plotting. It is replaced with an empty dictionary on each expiry load, and
            // UpdateChart adds live entries to it.
            get { return GetValue(() => HisVolDic); }
            set { SetValue(() => HisVolDic, value); }
        }

        /// <summary>
        /// 折算波动率
        /// </summary>
        private ConcurrentDictionary<DateTime, double> PositionVolDic
        {
            // Holdings-weighted volatility per Xvalue time from CalcData, plus live values from
            // UpdateChart whenever they are not NaN.
            get { return GetValue(() => PositionVolDic); }
            set { SetValue(() => PositionVolDic, value); }
        }
        /// <summary>
        /// 市场波动率
        /// </summary>
        private ConcurrentDictionary<DateTime, double> MarketVolDic
        {
            get { return GetValue(() => MarketVolDic); }
            set { SetValue(() => MarketVolDic, value); }
        }

        /// <summary>
        /// 平值波动率
        /// </summary>
        private ConcurrentDictionary<DateTime, double> AtmVolDic
        {
            // ATM call implied volatility per underlying bar time, filled by CalcAtmVega and
            // extended by UpdateChart.
            get { return GetValue(() => AtmVolDic); }
            set { SetValue(() => AtmVolDic, value); }
        }

        public ConcurrentDictionary<DateTime, double> TestVolDic
        {
            get { return GetValue(() => TestVolDic); }
            set { SetValue(() => TestVolDic, value); }
        }

        /// <summary>
        /// 交易时间
        /// </summary>
        public TradePeriods TradeSections
        {
            // Trade sessions of the selected option class for today, set by DrawChart. The timer
            // setup and UpdateChart cast it to List<TradePeriod> and test whether the current time
            // falls inside one of them.
            get { return GetValue(() => TradeSections); }
            set { SetValue(() => TradeSections, value); }
        }

        /// <summary>
        /// 其他波动率坐标轴的键
        /// </summary>
        public string OtherAxisKey
        {
            // Key of the right value axis. Series 0 and 2 attach to it through YAxisKey, so it
            // must differ from PositionVolAxisKey.
            get { return GetValue(() => OtherAxisKey); }
            set { SetValue(() => OtherAxisKey, value); }
        }

        /// <summary>
        /// 折算波动率坐标轴的键
        /// </summary>
        public string PositionVolAxisKey
        {
            // Key of the left value axis, which carries series 1.
            get { return GetValue(() => PositionVolAxisKey); }
            set { SetValue(() => PositionVolAxisKey, value); }
        }

        /// <summary>
        /// 折算波动图表中的最前端的最大值
        /// </summary>
        public double MaxY_PositionVol { get; set; }

        /// <summary>
        /// 其他波动率的最大值
        /// </summary>
        public double MaxY_OtherVol { get; set; }
        /// <summary>
        /// 折算波动图表中的最前端的最小值
        /// </summary>
        public double MinY_PositionVol { get; set; }
        /// <summary>
        /// 其他波动率的最小值
        /// </summary>
        public double MinY_OtherVol { get; set; }


        /// <summary>
        /// 合约月份选择命令
        /// </summary>
        [JsonIgnore]
        public ICommand OptionExpirationSelectedCommand
        {
            // Each read returns a new RelayCommand; executing it reruns the whole expiry load on
            // the calling thread.
            get
            {
                return new RelayCommand(() =>
                {
                    OnExpirationChanged();
                });
            }
        }
        /// <summary>
        /// 作图选项变化事件处理
        /// </summary>
        public ICommand SelectLineCommand
        {
            // Each read returns a new RelayCommand that applies the three check flags to the
            // series.
            get
            {
                return new RelayCommand(() =>
                {
                    OnChartChecked();
                });
            }
        }



        #endregion

        #region 图表功能
        /// <summary>
        /// 图表选择类型，显示或隐藏指定的一类期权
        /// </summary>
        public void OnChartChecked()
        {
            // Does nothing until the first chart exists.
            if (this.PositionVolatility == null)
            {
                return;
            }
            lock(PositionVolatility.SyncRoot)
            {
                // The three series exist only after InitChart has run, so a count below three
                // means there is nothing to toggle yet.
                if (PositionVolatility.Series.Count >= 3)
                {
                    (PositionVolatility.Series[0] as LineSeries).IsVisible = this.HisVolChecked;
                    (PositionVolatility.Series[1] as LineSeries).IsVisible = this.PositionVolChecked;
                    (PositionVolatility.Series[2] as LineSeries).IsVisible = this.AtmVolChecked;
                }
            }
            // Passing true makes OxyPlot update its data from the series before redrawing, so the
            // new visibility is picked up.
            PositionVolatility.InvalidatePlot(true);
        }

        public void OnIncreaseTradeDate()
        {

        }
        public void OnDecreaseTradeDate()
        {

        }
        //图表清空
        public void OnExpirationChanged()
        {
            // The readouts are blanked first, so they stay NaN if any later step returns early or
            // throws.
            AtmVolValue = double.NaN;
            PositionVolValue = double.NaN;
            HisVolValue = double.NaN;

            try
            {
                // With no expiries there is nothing to select, and the chart is left as it is.
                if (OptionExpirations == null || OptionExpirations.Count() == 0)
                {
                    return;
                }
                //重设最大值最小值
                MaxY_PositionVol = Double.NegativeInfinity;
                MinY_PositionVol = Double.PositiveInfinity;
                MaxY_OtherVol = Double.NegativeInfinity;
                MinY_OtherVol = Double.PositiveInfinity;
                // A cleared selection only empties the existing lines. No data is fetched and the
                // timer is left untouched.
                if (this.CurOptionExpiration == null)
                {
                    InitChartASync();
                    return;
                }

                //x轴
                if (this.Xvalue == null)
                {
                    // Kept across selections; ProcessUnderlyingKline clears and refills it.
                    Xvalue = new List<DateTime>();
                }

                //选择月份后，对各个字典的初始化。
                HisVolDic = new ConcurrentDictionary<DateTime, double>();
                PositionVolDic = new ConcurrentDictionary<DateTime, double>();
                MarketVolDic = new ConcurrentDictionary<DateTime, double>();
                AtmVolDic = new ConcurrentDictionary<DateTime, double>();

                #region 处理内部上次选择月份后，留下的字典的值
                // Must run before ObtainHisData, which fetches one K-line set for each entry in
                // PositionOptions.
                InitOptions();
                #endregion
                #region  处理图表中上次选择月份后，留下的线的值
                // Clears the old model's points at once; DrawChart replaces the model entirely
                // afterwards.
                InitChartASync();
                #endregion
                #region 获取数据
                // Each stage passes a success flag to the next. A false flag makes ProcessData
                // clear the chart and CalcData do nothing, but drawing and point loading still run
                // on whatever the dictionaries hold.
                bool is_process_data = ObtainHisData();
                #endregion
                #region 处理数据
                bool is_calc_data = ProcessData(is_process_data);
                #endregion
                #region 计算波动率
                CalcData(is_calc_data);
                #endregion
                #region 绘图

                // DrawChart builds a brand-new PlotModel with empty series, so points can only be
                // added after it.
                DrawChart();
                #endregion
                #region 添加旧数据的点
                // Fills the new series from HisVolDic, PositionVolDic and AtmVolDic, and records
                // the running maxima and minima that FixAxis needs.
                AddOldPoints();
                #endregion
                #region 修正平值（最左侧）
                // Replaces the newest ATM point with the current quote's implied volatility.
                FixAtmWhenStart();
                #endregion
                #region 修正坐标轴
                // Uses the maxima and minima gathered by AddOldPoints, so it must come after it.
                FixAxis();
                #endregion
                #region 界面重新绘制

                PositionVolatility.InvalidatePlot(true);
                #endregion
                #region 开启定时器刷新
                //只有在交易时间才会开始计时器
                DateTime dt = DateTime.Now;
                bool isenable = false;
                // TradeSections was just set by DrawChart. If it is null here, the foreach throws,
                // and the catch below logs the error and skips the immediate refresh.
                foreach (var s in (List<TradePeriod>)this.TradeSections)
                {
                    if (dt > s.StartTime && dt < s.EndTime)
                    {
                        isenable = true;
                        break;
                    }
                }

                if (isenable)
                {
                    // The old timer is disposed before the new one is created, so two timers do
                    // not fire side by side.
                    AtmVolTimer?.Dispose();
                    // The first callback comes after 60 000 ms and then every 60 000 ms, on a
                    // thread-pool thread.
                    AtmVolTimer = new Timer(UpdateChartSpinOnce, null, 60000, 60000);
                }
                else if (AtmVolTimer == null)
                {
                    // A due time of Timeout.Infinite creates the timer without ever firing it
                    // until Change is called.
                    AtmVolTimer = new Timer(UpdateChartSpinOnce, null, System.Threading.Timeout.Infinite, 60000);
                }
                else
                {
                    // Outside trading hours an existing timer is disposed, so no minute updates
                    // run.
                    AtmVolTimer.Dispose();
                }
                #endregion
            }
            catch (Exception e)
            {
                // Any failure in the load is logged and ends the method, so the immediate refresh
                // below does not run.
                UcfContext.LogDebug(e.ToString());
                return;
            }

            // One refresh runs straight away once setup has completed.
            object oo = new object();
            // UpdateChartSpinOnce ignores its state argument; the object only fills the
            // TimerCallback parameter.
            UpdateChartSpinOnce(oo);
  
        }



        /// <summary>
        /// Lists the legs of the current expiry that have an open holding. Both the call and the
        /// put of one strike can be added, and a leg whose buy and sell holdings are both non-zero
        /// is included. UpdateChartSpinOnce repeats the same selection into its own list.
        /// </summary>
        private void InitOptions()
        {
            PositionOptions = new List<OROptionCode>();
            //OptionTCodes为各个期权合约持仓变化的数据，选择的时候，要挨个指定对应的合约
            if (this.CurOptionExpiration.OptionTCodes.Count > 0)
            {
                // Locks the expiry object, the same lock UpdateChartSpinOnce takes while scanning
                // OptionTCodes.
                lock (this.CurOptionExpiration)
                {
                    for (int i = 0; i < this.CurOptionExpiration.OptionTCodes.Count(); i++)
                    {
                        //这个包含了总资金为0，但是买卖持仓不为0的情况（期权卖卖平）
                        if (this.CurOptionExpiration.OptionTCodes[i].COptionCode.BuyHoldAmount != 0 ||
                            this.CurOptionExpiration.OptionTCodes[i].COptionCode.SellHoldAmount != 0)
                        {
                            PositionOptions.Add(this.CurOptionExpiration.OptionTCodes[i].COptionCode);
                        }

                        //记录的是认沽合约
                        if (this.CurOptionExpiration.OptionTCodes[i].POptionCode.BuyHoldAmount != 0 ||
                           this.CurOptionExpiration.OptionTCodes[i].POptionCode.SellHoldAmount != 0)
                        {
                            PositionOptions.Add(this.CurOptionExpiration.OptionTCodes[i].POptionCode);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 期权月份变化的事件处理，更新备选的月份
        /// </summary>
        /// <param name="optionClass">期权品种</param>
        public void UpdateExpirations(OROptionClass optionClass)
        {
            // Loads a new option class: it publishes the class's expiries and selects the first,
            // then resets the trade date and display settings before the full reload.
            try
            {
                if (optionClass == null)
                {
                    return;
                }

                //绑定到框架中的月份
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // This runs inside Dispatcher.Invoke, which blocks until the UI thread has
                    // executed it. The bound collection is therefore replaced on the UI thread,
                    // and the check below already sees it.
                    this.OptionExpirations = new ObservableCollection<OROptionExpiration>(optionClass.OptionExpirations);
                    this.CurOptionExpiration = OptionExpirations?.FirstOrDefault();
                }));

                if (OptionExpirations == null || OptionExpirations.Count == 0)
                {
                    return;
                }
                // TradeDate must be set before OnExpirationChanged, since every K-line request
                // uses it.
                InitTradeDate();
                // Sets the names, colours and axis keys that InitChart reads, and resets the check
                // flags.
                InitParams();
                OnExpirationChanged();
            }
            catch (Exception ex)
            {
                UcfContext.LogDebug(ex.ToString());
            }
        }
        /// <summary>
        /// 清空图表的点的数据
        /// </summary>
        private void InitChartASync()
        {
            // Runs synchronously on the calling thread. It empties every line under the model's
            // lock and hides both value axes until AddOldPoints shows them again.
            if(this.PositionVolatility!=null)
            {
                lock(PositionVolatility.SyncRoot)
                {
                    foreach (var s in PositionVolatility.Series)
                    {
                        (s as LineSeries).Points.Clear();
                    }
                }
               
                if(PositionVolatility.Axes.Count()>=2)
                {
                    // InitChart always adds three axes, so indexes 1 and 2 are the left and right
                    // value axes.
                    this.PositionVolatility.Axes[1].IsAxisVisible = false;
                    this.PositionVolatility.Axes[2].IsAxisVisible = false;
                }
                PositionVolatility.InvalidatePlot(true);
            }
        }
        /// <summary>
        /// 更新交易日,首先获取当前时间，与周期时间做比较,按时间区段获取
        /// </summary>
        public void InitTradeDate()
        {
            // Starts from now and moves to any session end that is later. With sessions ending at
            // 11:30 and 15:00 and a current time of 10:00, TradeDate becomes 15:00 today.
            TradeDate = DateTime.Now;
            if (TradeSections != null)
            {
                foreach (var item in (List<TradePeriod>)TradeSections)
                {
                    if (item.EndTime > TradeDate)
                        TradeDate = item.EndTime;
                }
            }
        }

        /// <summary>
        /// With ISIncrease true, the date moves to the nearest earlier day that has a daily
        /// underlying bar. Otherwise it moves to the nearest later such day, but never past today.
        /// </summary>
        public void UpdateTradeDate(bool ISIncrease)
        {
            if (ISIncrease)
            {
                var newTime = this.TradeDate.AddDays(-1);
                var klines = IuvContext.QuoteAdapter.GetKLineByRange(this.CurOptionExpiration.UnderlyingCode.SubjectCode.ToUpper(), this.CurOptionExpiration
                    .UnderlyingCode.MarketCode, long.Parse(newTime.ToString("yyyyMMdd")), long.Parse(newTime.ToString("yyyyMMdd")), KLinePeriod.DayK, RightRecoveryMode.NorecoveR, null);
                int MaxRollBackDate = 180;//最大向回找180个交易日
                // Probes one calendar day at a time, for at most 180 further days, until the
                // adapter returns at least one bar.
                for (var i = 0; i < MaxRollBackDate; i++)
                {
                    if (null != klines && klines.Count() > 0)
                        break;
                    newTime = newTime.AddDays(-1);
                    klines = IuvContext.QuoteAdapter.GetKLineByRange(this.CurOptionExpiration.UnderlyingCode.SubjectCode.ToUpper(), this.CurOptionExpiration
                        .UnderlyingCode.MarketCode, long.Parse(newTime.ToString("yyyyMMdd")), long.Parse(newTime.ToString("yyyyMMdd")), KLinePeriod.DayK,  RightRecoveryMode.NorecoveR, null);
                }

                // Whole days between the old and new dates. Stepping back from a Monday to the
                // Friday that has a bar gives 3, so TradeDate keeps its time of day and moves
                // three days back.
                double addDays = (this.TradeDate - newTime).TotalDays;
                this.TradeDate = this.TradeDate.AddDays(-(int)addDays);
            }
            else
            {
                // Today is the latest date allowed, so there is nothing later to move to.
                if (this.TradeDate.Date == DateTime.Now.Date)
                {
                    return;
                }
                var newTime = this.TradeDate.AddDays(1);
                var klines = IuvContext.QuoteAdapter.GetKLineByRange(this.CurOptionExpiration.UnderlyingCode.SubjectCode.ToUpper(), this.CurOptionExpiration
                    .UnderlyingCode.MarketCode, long.Parse(newTime.ToString("yyyyMMdd")), long.Parse(newTime.ToString("yyyyMMdd")), KLinePeriod.DayK, RightRecoveryMode.NorecoveR, null);
                int MaxRollBackDate = 180;//最大向回找180个交易日
                for (var i = 0; i < MaxRollBackDate; i++)
                {
                    // Stops at today even if today has no bar yet.
                    if (newTime.Date >= DateTime.Now.Date || (null != klines && klines.Count() > 0))
                        break;
                    newTime = newTime.AddDays(1);
                    klines = IuvContext.QuoteAdapter.GetKLineByRange(this.CurOptionExpiration.UnderlyingCode.SubjectCode.ToUpper(), this.CurOptionExpiration
                        .UnderlyingCode.MarketCode, long.Parse(newTime.ToString("yyyyMMdd")), long.Parse(newTime.ToString("yyyyMMdd")), KLinePeriod.DayK, RightRecoveryMode.NorecoveR, null);
                }
                // Set even when no bar was found within the probe limit.
                this.TradeDate = newTime;
            }
        }
        #endregion

        #region 计算相关

        /// <summary>
        /// 将代码和K线转化为Dic
        /// </summary>
        /// <param name="e"></param>
        /// <param name="code_KLineInfo"></param>
        private void ProcessExpirationCodeKLine(OROptionCode e, IList<KLineInfo> code_KLineInfo)
        {
            // An option already present only gets the bars beyond the count it holds, taken from
            // the end of the incoming list. With 3 bars stored and 5 incoming, indexes 3 and 4 are
            // added.
            if (CurExpirationKlinesDic.ContainsKey(e))
            {
                int PloatDataCount = code_KLineInfo.Count() - CurExpirationKlinesDic[e].Count();
                PloatDataCount = (PloatDataCount > 0) ? PloatDataCount : 0;
                if (PloatDataCount > 0)
                {
                    for (int i = code_KLineInfo.Count() - PloatDataCount; i < code_KLineInfo.Count(); i++)
                    {
                        // The update function returns the existing value, so a bar whose time is
                        // already stored keeps the stored bar.
                        CurExpirationKlinesDic[e].AddOrUpdate(code_KLineInfo[i].DateTime, code_KLineInfo[i], (time, KLineInfo) => KLineInfo);
                    }
                }
            }
            else
            {
                ConcurrentDictionary<DateTime, KLineInfo> Temp_Dic = new ConcurrentDictionary<DateTime, KLineInfo>();
                foreach (var kline in code_KLineInfo)
                {
                    Temp_Dic.AddOrUpdate(kline.DateTime, kline, (time, KLineInfo) => KLineInfo);
                }
                // A first load builds the option's whole dictionary. ObtainHisData always starts
                // from a new outer dictionary, so every option there takes this branch.
                CurExpirationKlinesDic.AddOrUpdate(e, Temp_Dic, (option, dic) => dic);
            }
        }

        /// <summary>
        /// Rebuilds the underlying dictionary and Xvalue from the same bars. Xvalue must already
        /// exist, which OnExpirationChanged ensures.
        /// </summary>
        private void ProcessUnderlyingKline(IList<KLineInfo> KLineInfo)
        {
            if (this.UnderlyingKlinesDic == null)
            {
                this.UnderlyingKlinesDic = new ConcurrentDictionary<DateTime, KLineInfo>();
            }
            this.UnderlyingKlinesDic.Clear();
            this.Xvalue.Clear();

            // When two bars share a time, the dictionary keeps the first, but both times appear in
            // Xvalue.
            foreach (var kline in KLineInfo)
            {
                this.UnderlyingKlinesDic.AddOrUpdate(kline.DateTime, kline, (time, kl) => kl);
            }
            foreach (var kline in KLineInfo)
            {
                this.Xvalue.Add(kline.DateTime);
            }
        }

        /// <summary>
        /// 计算历史IV dic
        /// </summary>
        /// <param name="option"></param>
        /// <returns></returns>
        public double calcHisIV(OROptionCode option, DateTime dt)
        {
            // Implied volatility of one option at one bar time. The option price is its close at
            // that time, or the last entry of its cached bars, or the result of a single-day
            // fetch. The underlying close must exist at that time, or the indexer throws.
            double C = 1;
            double S = 100;
            double t = 0.1;
            //C期权的昨结算价
            if (this.CurExpirationKlinesDic.ContainsKey(option))
            {
                if (this.CurExpirationKlinesDic[option].ContainsKey(dt))
                {
                    C = (double)this.CurExpirationKlinesDic[option][dt].ClosePrice;
                }
                else
                {
                    C = (double)this.CurExpirationKlinesDic[option].LastOrDefault().Value.ClosePrice;
                }
            }
            else
            {

                IList<KLineInfo> klines = null;
                try
                {
                    // A failed fetch is swallowed, and the option price keeps its starting value
                    // of 1.
                    klines = IuvContext.QuoteAdapter.GetKLineByRange(option.OptionCode.ToUpper(), option.MarketCode, long.Parse(dt.ToString("yyyyMMdd")), long.Parse(dt.ToString("yyyyMMdd")), KLinePeriod.DayK, RightRecoveryMode.NorecoveR, null);
                }
                catch (Exception e)
                {
                }
                if (klines != null && klines.Count >= 1)
                    C = (double)klines.Where(x=> { return x.DateTime == dt;}).FirstOrDefault().ClosePrice;
            }

            //当前标的合约的收盘价
            S = (double)UnderlyingKlinesDic[dt].ClosePrice;


            //T期限
            DateTime termDate = Convert.ToDateTime(dt.ToShortDateString());
            //该标的合约的交割结算日
            DateTime settDate = new DateTime(option.ExpireDate / 10000, (option.ExpireDate / 100) % 100, (option.ExpireDate % 100));
            // ExpireDate is a yyyyMMdd integer, split into the year by / 10000, the month by / 100
            // % 100 and the day by % 100.
            DateTime expDate = Convert.ToDateTime(settDate.ToShortDateString());
            TimeSpan termSpan = expDate.Subtract(termDate);

            //按年，Option 的MaturityTime 折算年限
            t = option.MaturityTime;

            // GetIV gets the fixed constants 0.05 and 0.0 in its fourth and fifth positions, and
            // the option's MaturityTime as the time argument.
            double iv = option.ItemCalculator.GetIV(C, S, option.StrikePrice, 0.05, 0.0, t, option.Type, option.TickSize / _accFactor);

            return iv;
        }

        /// <summary>
        /// 计算维加
        /// </summary>
        /// <param name="option"></param>
        /// <returns></returns>
        public double calcHisVega(OROptionCode option, DateTime dt, double iv)
        {

            // Vega of one option at a bar time for a given implied volatility, using the
            // underlying close at that time.
            double S = 100;
            double t = 0.1;
            //当前标的合约的收盘价
            S = (double)UnderlyingKlinesDic[dt].ClosePrice;


            //T期限
            DateTime termDate = Convert.ToDateTime(dt.ToShortDateString());
            //该标的合约的交割结算日
            DateTime settDate = new DateTime(option.ExpireDate / 10000, (option.ExpireDate / 100) % 100, (option.ExpireDate % 100));
            DateTime expDate = Convert.ToDateTime(settDate.ToShortDateString());
            TimeSpan termSpan = expDate.Subtract(termDate);

            t = option.MaturityTime;

            // UpdateGreeks computes into the option's ItemCalculator, and the Vega property is
            // read straight after. The two calls must stay paired, with no other use of that
            // calculator in between.
            double vega = option.ItemCalculator.UpdateGreeks(S, option.StrikePrice, 0.05, 0.0, iv, t, option.Type);
            vega = option.ItemCalculator.Vega;

            return vega;
        }

        public void CalcAtmKlineDic()
        {
            // Loads the ATM call's daily bars for TradeDate into AtmcodeCallKlines, clearing any
            // previous contents first.
            if(AtmcodeCallKlines==null)
            {
                AtmcodeCallKlines = new ConcurrentDictionary<DateTime, KLineInfo>();
            }else
            {
                AtmcodeCallKlines.Clear();
            }
            //真正的平值期权 
            OROptionCode AtmOption = this.CurOptionExpiration.ATMOptionTCode.COptionCode;

            IList<KLineInfo> klines = null;
            try
            {
                // Uses the call leg of the ATM pair. A failed fetch is swallowed and leaves the
                // dictionary empty.
                klines = IuvContext.QuoteAdapter.GetKLineByRange(AtmOption.OptionCode.ToUpper(), AtmOption.MarketCode, long.Parse(this.TradeDate.ToString("yyyyMMdd")), long.Parse(this.TradeDate.ToString("yyyyMMdd")), KLinePeriod.DayK, RightRecoveryMode.NorecoveR, null);
            }
            catch (Exception e)
            {
            }

            if (klines == null || klines.Count < 1)
            {
                return;
            }

            // When two bars share a time, the one added first is kept.
            Parallel.ForEach(klines, (e) =>
            {

                AtmcodeCallKlines.AddOrUpdate(e.DateTime, e, (time, kl) => kl);
            });
        }

        /// <summary>
        /// 计算平值期权的每日收盘价vega信息
        /// </summary>
        public void CalcAtmVega()
        {
            //初始化
            if (AtmcodeCallVega == null)
            {
                AtmcodeCallVega = new ConcurrentDictionary<DateTime, double>();
            }
            else
            {
                AtmcodeCallVega.Clear();
            }

            // Runs once per underlying bar, in parallel. Each bar's ATM implied volatility comes
            // from the ATM call's close at that time, or from its last stored entry, and is
            // written to AtmVolDic. With no ATM bars at all the volatility is 0 and AtmVolDic gets
            // nothing, so the historical ATM line stays empty.
            Parallel.ForEach(this.UnderlyingKlinesDic, (e) =>
            {
                DateTime time = e.Key;
                OROptionCode AtmOption = this.CurOptionExpiration.ATMOptionTCode.COptionCode;

                double vega = double.NaN;
                double iv = double.NaN;
                if (this.AtmcodeCallKlines.Count() == 0)
                {
                    iv = 0;
                }
                else
                {
                    if (AtmcodeCallKlines.ContainsKey(time))
                    {
                        iv = this.AtmcodeCallKlines.Count() == 0 ? 0 : AtmOption.ItemCalculator.GetIV((double)AtmcodeCallKlines[time].ClosePrice, (double)e.Value.ClosePrice, AtmOption.StrikePrice,
                                            0.05, 0.0, AtmOption.MaturityTime, AtmOption.Type, AtmOption.TickSize / _accFactor);

                    }
                    else
                    {
                        iv = this.AtmcodeCallKlines.Count() == 0 ? 0 : AtmOption.ItemCalculator.GetIV((double)AtmcodeCallKlines.LastOrDefault().Value.ClosePrice, (double)e.Value.ClosePrice, AtmOption.StrikePrice,
                                            0.05, 0.0, AtmOption.MaturityTime, AtmOption.Type, AtmOption.TickSize / _accFactor);

                    }
                    AtmVolDic.AddOrUpdate(e.Key, iv, (time1, vola) => vola);
                }

                // All parallel iterations share the ATM option's calculator, so UpdateGreeks and
                // the Vega read happen under one lock on the option. The vega uses Maturity rather
                // than the option's MaturityTime.
                lock (AtmOption)
                {
                    vega = AtmOption.ItemCalculator.UpdateGreeks((double)e.Value.ClosePrice, AtmOption.StrikePrice, 0.05, 0.0, iv, Maturity, AtmOption.Type);
                    vega = AtmOption.ItemCalculator.Vega;
                }
                // The update function keeps an existing value, so each bar time is stored once.
                AtmcodeCallVega.AddOrUpdate(e.Key, vega, (time1, vega1) => vega1);
            });

        }

        /// <summary>
        /// Turns each option's traded amount into a share of the total at every Xvalue time. With
        /// amounts of 300 and 100 at one time the shares are 0.75 and 0.25. With a total of 0, each
        /// of n options gets 1/n.
        /// </summary>
        public void CalcTradeAmount()
        {
            //初始化
            if (this.TradeAmountDic == null)
            {
                TradeAmountDic = new Dictionary<DateTime, Dictionary<OROptionCode, double>>();
            }
            else
            {
                TradeAmountDic.Clear();
            }

            foreach (var xvalue in Xvalue)
            {
                double TotalAmountValue = 0;
                foreach (var option in CurExpirationKlinesDic)
                {
                    if (option.Value.ContainsKey(xvalue))
                    {
                        TotalAmountValue += option.Value[xvalue].Amount;
                    }
                    else if (option.Value.Count() > 0)
                    {
                        // An option without a bar at this time adds its last stored amount to the
                        // total, while its own share below is 0.
                        TotalAmountValue += option.Value.LastOrDefault().Value.Amount;
                    }
                }
                Dictionary<OROptionCode, double> TMP_TradeAmountDic = new Dictionary<OROptionCode, double>();
                foreach (var option in CurExpirationKlinesDic)
                {
                    // The same for every option: one divided by the number of options.
                    double defaultAmountValue = 1.0 / CurExpirationKlinesDic.Count();
                    if (TotalAmountValue == 0)
                    {
                        TMP_TradeAmountDic.Add(option.Key, defaultAmountValue);
                    }
                    else if (option.Value.ContainsKey(xvalue))
                    {
                        TMP_TradeAmountDic.Add(option.Key, option.Value[xvalue].Amount / TotalAmountValue);
                    }
                    else
                    {
                        TMP_TradeAmountDic.Add(option.Key, 0);
                    }
                }
                TradeAmountDic.Add(xvalue, TMP_TradeAmountDic);
            }
        }

        /// <summary>
        /// 默认用平值看涨的时间维度&正股的时间维度
        /// 目前细节到了分钟，收盘的缺失数据都在计算iv、希腊值的时候补充了
        /// </summary>
        public void CorrectDicsTimePeriod()
        {
            // Compares the underlying's bar count with the first option's; equal counts leave
            // everything alone. Needs at least one option in CurExpirationKlinesDic.
            int UnderlyingKlinesDicLength = UnderlyingKlinesDic.Count();
            int RefmonthKlinesDicLength = CurExpirationKlinesDic.FirstOrDefault().Value.Count();
            //都获取到的分钟数据一样
            if (UnderlyingKlinesDicLength == RefmonthKlinesDicLength)
            {
                return;
            }

            if (UnderlyingKlinesDicLength > RefmonthKlinesDicLength)
            {


                // When the underlying has more bars, surplus times that the first option lacks are
                // removed from Xvalue only, up to the count difference. UnderlyingKlinesDic keeps
                // those bars. With 10 underlying bars and 8 option bars, at most 2 times are
                // dropped.
                int RemoveRedundantNumber = UnderlyingKlinesDicLength - RefmonthKlinesDicLength;
                lock (this.UnderlyingKlinesDic)
                {
                    // Walks a snapshot array of the underlying bars while entries are removed from
                    // Xvalue.
                    KeyValuePair<DateTime, KLineInfo>[] UnderlyingKlinesArray = this.UnderlyingKlinesDic.ToArray();
                    foreach (var UnderlyingKline in UnderlyingKlinesArray)
                    {
                        if (RemoveRedundantNumber <= 0)
                        {
                            return;
                        }
                        if (!this.CurExpirationKlinesDic.FirstOrDefault().Value.ContainsKey((UnderlyingKline.Key)))
                        {
                            Xvalue.Remove(UnderlyingKline.Key);
                            RemoveRedundantNumber--;
                        }
                    }
                }
            }
        }
        #endregion
        public void InitParams()
        {
            // Resets names, colours and visibility flags; only the holdings-weighted line starts
            // checked.
            this.HisVolName = "历史波动率";
            this.PositionVolName = "折算波动率";
            this.AtmVolName = "平值波动率";
            // Series find their axis by matching YAxisKey to the axis Key, so the two keys must
            // differ. This key has the same text as PositionVolName.
            this.PositionVolAxisKey = "折算波动率";//左侧，主
            this.OtherAxisKey = "其他波动率";//右侧
            this.HisVolColor = Colors.Yellow;
            this.PositionVolColor = Colors.Red;
            this.AtmVolColor = Colors.Green;
            this.HisVolChecked = false;
            this.PositionVolChecked = true;
            this.AtmVolChecked = false;
        }
        /// <summary>
        /// 方向键盘运控制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnKeyDownEventHandler(object sender, OxyKeyEventArgs e)
        {
            if (e.Key == OxyKey.Up)
            {
                OnIncreaseTradeDate();
            }

            if (e.Key == OxyKey.Up)
            {
                OnDecreaseTradeDate();
            }
        }

        /// <summary>
        /// Loads one day of data for TradeDate: first the underlying's daily bars, then each held
        /// option's bars in parallel, then the ATM call's bars and the list of underlying closes.
        /// Returns false when the underlying has no bars or any held option has none. With no held
        /// options it returns true once the underlying has loaded.
        /// </summary>
        public bool ObtainHisData()
        {
            bool is_process_data = false;
            IList<KLineInfo> code_KLineInfo = null;
            try
            {
                // A failed fetch is swallowed and treated the same as an empty result.
                code_KLineInfo = IuvContext.QuoteAdapter.GetKLineByRange(this.CurOptionExpiration.UnderlyingCode.SubjectCode.ToUpper(), this.CurOptionExpiration.UnderlyingCode.MarketCode, long.Parse(TradeDate.ToString("yyyyMMdd")), long.Parse(TradeDate.ToString("yyyyMMdd")), KLinePeriod.DayK, RightRecoveryMode.NorecoveR, null);
            }
            catch (Exception e)
            {
            }

            #region 处理detail是假的情况
            // When the newest bar is stamped later than now, the last two bars are dropped, or all
            // of them if there are fewer than two. Three bars become one; one bar becomes none.
            if (code_KLineInfo != null && code_KLineInfo.Count > 0 && code_KLineInfo.LastOrDefault().DateTime > DateTime.Now)
            {
                if (code_KLineInfo.Count() >= 2)
                {
                    code_KLineInfo.RemoveAt(code_KLineInfo.Count() - 1);
                    code_KLineInfo.RemoveAt(code_KLineInfo.Count() - 1);
                }
                else
                {
                    code_KLineInfo.Clear();
                }
            }
            #endregion
            // No bars, or none left after the trim, leaves the chart empty.
            if (code_KLineInfo == null || code_KLineInfo.Count < 1)
            {
                is_process_data = false;
                InitChartASync();
                return is_process_data;
            }
            //处理内部数据
            ProcessUnderlyingKline(code_KLineInfo);


            //处理Dic数据
            bool option_missing = false;
            // A new outer dictionary on each load, so bars from the previous holdings never carry
            // over.
            CurExpirationKlinesDic = new ConcurrentDictionary<OROptionCode, ConcurrentDictionary<DateTime, KLineInfo>>();
            if (PositionOptions != null && PositionOptions.Count() > 0)
            {
                // Parallel.ForEach returns only after every option has been handled, and the other
                // options keep loading after one comes back empty.
                Parallel.ForEach(PositionOptions, (option) =>
                {
                    IList<KLineInfo> option_KLineInfo = null;
                    try
                    {
                        option_KLineInfo = IuvContext.QuoteAdapter.GetKLineByRange(option.OptionCode.ToUpper(), option.MarketCode, long.Parse(TradeDate.ToString("yyyyMMdd")), long.Parse(TradeDate.ToString("yyyyMMdd")), KLinePeriod.DayK, RightRecoveryMode.NorecoveR, null);
                    }
                    catch (Exception e)
                    {
                    }
                    // A missing option sets a flag that makes is_process_data false after the loop.
                    if (option_KLineInfo == null || option_KLineInfo.Count() < 1)
                    {
                        // Several threads may write this flag, but they only ever set it to true,
                        // so the result does not depend on their order.
                        option_missing = true;
                        InitChartASync();
                        return;
                    }
                    ProcessExpirationCodeKLine(option, option_KLineInfo);
                });
            }
            // These two steps run even when an option was missing.
            CalcAtmKlineDic();
            CalcHisUnderPrices(code_KLineInfo);
            is_process_data = !option_missing;
            return is_process_data;
        }

        //处理数值的内容
        public bool ProcessData(bool Is_Process_Data)
        {
            // Runs the per-day calculations in the order they depend on each other. Maturity comes
            // first because both vega steps use it, and implied volatilities come before vegas
            // because CalcHisVegaDic reads them. A false input only clears the chart.
            bool Is_Calc_Data = false;
            if (!Is_Process_Data)
            {
                InitChartASync();
                Is_Calc_Data = false;
            }
            else
            {
                #region 计算剩余年限
                CalcMaturity();
                #endregion

                #region 计算每日的iv
                CalcHisIVDic();
                #endregion

                #region 计算每日的vega
                CalcHisVegaDic();
                #endregion

                #region 平值期权的vega计算
                CalcAtmVega();
                #endregion

                Is_Calc_Data = true;
            }
            return Is_Calc_Data;
        }

        //波动率计算
        public void CalcData(bool Is_Calc_Data)
        {
            // Fills HisVolDic from the underlying closes and PositionVolDic from the
            // holdings-weighted average, both keyed by Xvalue times.
            if (Is_Calc_Data)
            {
                #region
                var itemWatch = new Stopwatch();
                itemWatch.Start();
                #endregion
                #region 波动率计算
                //需要快速计算Xvalue的历史波动率
                List<double> underPrices = new List<double>();

                // Closes are taken in time order, and the newest close is then removed, so the
                // calculator sees every close but the last. ObtainHisData only reaches this point
                // with at least one bar, so there is always a close to remove.
                foreach (var KLineInfo in UnderlyingKlinesDic.OrderBy(k => k.Key).Select(k => k.Value))
                {
                    underPrices.Add((double)KLineInfo.ClosePrice);
                }
                underPrices.RemoveAt(underPrices.Count - 1);
                // Uses a window of 5, and only the first result series is used.
                _calculator = new RealizedVolCalculator(underPrices, 5, HisVolDays);
                var hisVols = _calculator.Vols.FirstOrDefault();
                if (hisVols != null && hisVols.Count() > 0)
                {
                    int i = 0;
                    // Results are matched to Xvalue by position, and times past the end of the
                    // results reuse the last value. With three times and two results, the third
                    // time gets the second result.
                    foreach (var time in this.Xvalue)
                    {
                        double hisvol = 0.0;

                        if (i < hisVols.Count())
                        {
                            hisvol = hisVols[i];
                        }
                        else
                        {
                            hisvol = hisVols.LastOrDefault();
                        }
                      
                        // TryAdd keeps the first value when two Xvalue entries share a time.
                        HisVolDic.TryAdd(time, hisvol);
                        i++;
                    }
                }



                // Each time is computed independently, in parallel, and writes only its own key of
                // PositionVolDic.
                Parallel.ForEach(Xvalue, (time) =>
                {
                    var vols1 = UnderlyingKlinesDic.Where(c => c.Key <= time);
                    KeyValuePair<DateTime, KLineInfo>[] vols2 = vols1.ToArray();
                    vols2.OrderBy(c => c.Key);


                    //计算折算波动率的画线的点
                    double _vol = Double.NaN;
                    //平值期权的vega
                    double AtmVega = 0.0;

                    // Takes the ATM vega at this time, or else the latest one at or before it.
                    // When there is none, the default of 0 excludes every option below.
                    if (AtmcodeCallVega.ContainsKey(time))
                    {
                        AtmVega = AtmcodeCallVega[time];
                    }
                    else
                    {
                        KeyValuePair<DateTime, double>[] atms1 = AtmcodeCallVega.Where(atm => atm.Key <= time).ToArray();
                        atms1 = atms1.OrderBy(e => e.Key).ToArray();
                        AtmVega = atms1.LastOrDefault().Value;
                    }


                    //vol_num分子部分,vega_total分母部分
                    double vol_num = 0.0;
                    double vega_total_sum = 0.0;
                    double totalTradeXvalue = 0.0;
                    int TradeOptionCount = 0;

                    #region 明细字符串

                    StringBuilder sbcode = new StringBuilder();
                    StringBuilder sbiv = new StringBuilder();
                    StringBuilder sbvega = new StringBuilder();
                    StringBuilder sbAtmVega = new StringBuilder();
                    StringBuilder sbBuyHolds = new StringBuilder();
                    StringBuilder sbSellHolds = new StringBuilder();

                    #endregion


                    if (PositionOptions != null && PositionOptions.Count() > 0)
                    {
                        foreach (var option in PositionOptions)
                        {
                            // Options without an implied-volatility entry are skipped. An option
                            // whose inner dictionary lacks this time uses its last entry; an empty
                            // inner dictionary yields a default pair, so iv is 0.
                            if (PositionHisImpliedVolatilityDic.ContainsKey(option))
                            {
                                ConcurrentDictionary<DateTime, double> TempTradeAmountHisIV = this.PositionHisImpliedVolatilityDic[option];
                                //iv 就是ImpliedVol值
                                double iv = double.NaN;
                                //vega是Vega值
                                double vega = 0.0;
                                if (TempTradeAmountHisIV.ContainsKey(time))
                                {
                                    iv = this.PositionHisImpliedVolatilityDic[option][time];
                                }
                                else
                                {
                                    iv = this.PositionHisImpliedVolatilityDic[option].LastOrDefault().Value;
                                }

                                // Vega stays 0 when the option has no vega dictionary.
                                if (PositionHisVegaDic.ContainsKey(option))
                                {
                                    if (PositionHisVegaDic[option].ContainsKey(time))
                                    {
                                        vega = this.PositionHisVegaDic[option][time];
                                    }
                                    else
                                    {
                                        vega = this.PositionHisVegaDic[option].LastOrDefault().Value;
                                    }
                                }



                                // The net position is the buy holding minus the sell holding.
                                double numAmount = option.BuyHoldAmount;
                                double denAmount = -option.SellHoldAmount;
                                double _merge = numAmount + denAmount;
                                //严谨的数值应该是TradeAmountDic[time][option]
                                if (!double.IsNaN(iv) && !double.IsNaN(vega) && !double.IsNaN(AtmVega) && AtmVega != 0)
                                {
                                    // Each option contributes vega / ATM vega × net × iv. Example:
                                    // A buys 2 with iv 0.20 and vega 0.5, B sells 1 with iv 0.30
                                    // and vega 0.25, and the ATM vega is 0.5. The contributions
                                    // are 0.40 and −0.15, their sum is 0.25, the net total is 1,
                                    // and the result is 0.25.
                                    double num = vega / AtmVega * _merge * (iv);
                                    vol_num = vol_num + num;
                                    vega_total_sum = vega_total_sum + _merge;
                                    // Buy holdings are summed separately to serve as the fallback
                                    // divisor.
                                    totalTradeXvalue += numAmount;
                                    TradeOptionCount++;

                                    #region 明细
                                    sbcode.Append("," + option.OptionCode.ToString());
                                    sbiv.Append("," + iv);
                                    sbvega.Append("," + vega);
                                    //平值期权的vega
                                    sbAtmVega.Append(',' + AtmVega.ToString());
                                    sbBuyHolds.Append("," + numAmount);
                                    sbSellHolds.Append("," + denAmount);
                                    #endregion
                                }
                            }
                        }
                    }

                    //计算折算波动率
                    vega_total_sum = Math.Abs(vega_total_sum);
                    // The divisor is the absolute net total, or the buy total when the nets
                    // cancel. A buying 1 and B selling 1, both with vega equal to the ATM vega and
                    // with iv 0.20 and 0.30, give −0.10 / 1 = −0.10.
                    if (TradeOptionCount > 0)
                    {
                        if (vega_total_sum == 0.0)
                        {
                            _vol = vol_num / totalTradeXvalue;
                        }
                        else
                        {
                            _vol = vol_num / vega_total_sum;
                        }
                    }
                    else
                    {
                        // When no option qualifies the value is NaN, which AddOldPoints keeps off
                        // the line.
                        _vol = Double.NaN;
                    }

                    // The update function keeps an existing value.
                    PositionVolDic.AddOrUpdate(time, _vol, (time1, iv) => iv);
                });
                #endregion
                #region
                itemWatch.Stop();
                #endregion
            }
        }

        //绘图区域
        public void DrawChart()
        {
            // Takes the selected option class's trade sessions for today from the container. If
            // any link in that chain is missing, no chart is built, and later steps see the
            // previous model, or null on the first load.
            TradeSections = (Container as OptionRiskManager)?.OptionManager?.SelOptionClass?.GetTradePeriods(DateTime.Now);
            if (TradeSections == null)
            {
                return;
            }
            InitChart(TradeSections);
        }

        #region 图部分
        //图像X轴
        public void InitChart(TradePeriods tradePeriods)
        {
            // Creates a new PlotModel on each call, replacing the old one together with its
            // points, its axes and its KeyDown subscription.
            List<string> Lines = new List<string>
            {
                this.HisVolName,
                this.PositionVolName,
                this.AtmVolName
            };
            #region 模型基础
            //图
            this.PositionVolatility = new PlotModel
            {
                Legends = { new Legend { LegendPlacement = LegendPlacement.Outside,
                LegendPosition = LegendPosition.TopLeft,
                LegendOrientation = LegendOrientation.Horizontal,
                LegendBorderThickness = 0,
                LegendBackground = OxyColor.Parse("#202020"),
                LegendBorder = OxyColor.Parse(Colors.White.ToString()),
                LegendTextColor = OxyColor.Parse(Colors.White.ToString()),
                LegendTitleColor = OxyColor.Parse(Colors.White.ToString()) } },
                PlotAreaBackground = OxyColor.Parse("#202020"),
                PlotAreaBorderColor = OxyColor.Parse("#353535"),
                TextColor = OxyColor.Parse(Colors.White.ToString()),
                Background = OxyColor.Parse("#202020"),
                TitleColor = OxyColor.Parse(Colors.White.ToString()),
                SubtitleColor = OxyColor.Parse(Colors.White.ToString()),

            };
            // Key presses on this model go to OnKeyDownEventHandler.
            this.PositionVolatility.KeyDown += this.OnKeyDownEventHandler;
            #endregion
            #region 坐标轴
            // Bottom axis built from the trade sessions, labelled month/day hour:minute, with zoom
            // and pan disabled. Points are placed on it through CreateDataPoint.
            this.TimeAxis = new PeriodsDateTimeAxis
            {
                Position = AxisPosition.Bottom,
                MajorStep = 1,
                IntervalLength = 1,
                IntervalType = DateTimeIntervalType.Minutes,
                IsPanEnabled = false,
                StringFormat = "MM/dd HH:mm",
                TradePeriods = tradePeriods,
                IsZoomEnabled = false,
            };
            // The time axis is added first, so the left and right value axes land at indexes 1 and
            // 2.
            this.PositionVolatility.Axes.Add(this.TimeAxis);


            //左侧坐标轴，折算波动率
            this.PositionVolatility.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Left,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                Key = this.PositionVolAxisKey,
                TickStyle = TickStyle.None

            });
            //右侧坐标轴，历史波动率、平值波动率
            this.PositionVolatility.Axes.Add(new LinearAxis
            {
                Position = AxisPosition.Right,
                IsZoomEnabled = false,
                IsPanEnabled = false,
                Key = this.OtherAxisKey,
                TickStyle = TickStyle.None
            });
            #endregion
            #region 格式
            //线
            //历史波动率，右侧坐标轴

            this.PositionVolatility.Series.Add(new LineSeries
            {
                Title = Lines[0],
                Color = OxyColor.FromRgb(this.HisVolColor.R, this.HisVolColor.G, this.HisVolColor.B),
                LineStyle = LineStyle.Solid,
                StrokeThickness = 1,
                YAxisKey = this.OtherAxisKey
            });
            //折算波动率，左侧坐标轴
            this.PositionVolatility.Series.Add(new LineSeries { Title = Lines[1], Color = OxyColor.FromRgb(this.PositionVolColor.R, this.PositionVolColor.G, this.PositionVolColor.B), LineStyle = LineStyle.Solid, StrokeThickness = 1, YAxisKey = this.PositionVolAxisKey });
            // Third series, at index 2, shares the right axis with the realized line.
            // OnChartChecked, AddOldPoints, FixAtmWhenStart and UpdateChart all rely on this
            // order.
            this.PositionVolatility.Series.Add(new LineSeries
            {
                Title = Lines[2],
                Color = OxyColor.FromRgb(this.AtmVolColor.R, this.AtmVolColor.G, this.AtmVolColor.B),
                LineStyle = LineStyle.Solid,
                StrokeThickness = 1,
                YAxisKey = this.OtherAxisKey
            });

            // The legend configured in the initializer is hidden.
            this.PositionVolatility.IsLegendVisible = false;
            //背景色
            this.PositionVolatility.PlotAreaBackground = OxyColor.Parse("#202020");
            //边距消除
            this.PositionVolatility.PlotAreaBorderThickness =
         new OxyThickness(0.0, 0.0, 0.0, 0.0);

            this.PositionVolatility.TextColor = OxyColor.Parse(Colors.White.ToString());
            //图像背景色
            this.PositionVolatility.Background = OxyColor.Parse("#202020");
            this.PositionVolatility.TitleColor = OxyColor.Parse(Colors.White.ToString());
            this.PositionVolatility.SubtitleColor = OxyColor.Parse(Colors.White.ToString());


            #endregion
        }

       

        /// <summary>
        /// 计算历史隐含波动率的字典
        /// </summary>
        public void CalcHisIVDic()
        {
            #region 计算历史波动率
            // The dictionary is always replaced first, so it ends empty when there are no held
            // options.
            PositionHisImpliedVolatilityDic = new ConcurrentDictionary<OROptionCode, ConcurrentDictionary<DateTime, double>>();
            if (PositionOptions == null || PositionOptions.Count() == 0)
            {
                return;
            }
            //到期日、内在价值、合约价格
            if (Xvalue.Count > 0)
            {
                // The calling thread holds the Xvalue lock while the parallel workers read the
                // list, so other code that locks Xvalue waits until every option is done.
                lock (Xvalue)
                {
                    Parallel.ForEach(PositionOptions, (option) =>
                    {
                        ConcurrentDictionary<DateTime, double> TempHisOptionDic = new ConcurrentDictionary<DateTime, double>();

                        foreach (var time in Xvalue)
                        {
                            // A time is used only when both the option and the underlying have a
                            // bar then; other times get no entry.
                            if (CurExpirationKlinesDic.ContainsKey(option) && CurExpirationKlinesDic[option].ContainsKey(time) && this.UnderlyingKlinesDic.ContainsKey(time))
                            {
                                //当日期权iv值，隐含值
                                double iv = Double.NaN;
                                //C
                                double C = 1;
                                //S标的
                                double S = 100;

                                #region 计算Impiled Vol
                                C = (double)CurExpirationKlinesDic[option][time].ClosePrice;
                                S = (double)UnderlyingKlinesDic[time].ClosePrice;
                                // Unlike the other GetIV calls here, this one passes the option's
                                // ImpliedDividend in the fifth position. The result is stored even
                                // when it is NaN.
                                iv = option.ItemCalculator.GetIV(C, S, option.StrikePrice, 0.05, option.ImpliedDividend, option.MaturityTime, option.Type, option.TickSize / _accFactor);

                                #endregion

                                TempHisOptionDic.AddOrUpdate(time, iv, (dt, impvol) => impvol);
                            }
                        }
                        PositionHisImpliedVolatilityDic.AddOrUpdate(option, TempHisOptionDic, (option_item, dic) => dic);
                    });
                }
            }
            #endregion
        }

        /// <summary>
        /// 计算历史的Vega
        /// </summary>
        public void CalcHisVegaDic()
        {
            // Computes, for each held option and Xvalue time, a vega from the underlying close and
            // the option's implied volatility at that time, using Maturity as the time to expiry.
            PositionHisVegaDic = new ConcurrentDictionary<OROptionCode, ConcurrentDictionary<DateTime, double>>();
            if (PositionOptions != null && PositionOptions.Count() > 0)
            {
                // Any exception from the parallel loop is discarded, leaving PositionHisVegaDic
                // with the options that completed. CalcData treats the remaining options as having
                // a vega of 0.
                try
                {
                    Parallel.ForEach(PositionOptions, (option) =>
                     {
                         ConcurrentDictionary<DateTime, double> TempHisVegaDic = new ConcurrentDictionary<DateTime, double>();
                         // Each option's body takes the Xvalue lock, so the option bodies run one
                         // after another rather than at the same time.
                         lock (this.Xvalue)
                         {
                             foreach (var time in Xvalue)
                             {
                                 double vega = Double.NaN;
                                 double S = 100;

                                 #region 计算Underlying
                                 // Xvalue is filled from the underlying's bar times, so the
                                 // exact-time branch is the usual one.
                                 if (this.UnderlyingKlinesDic.ContainsKey(time))
                                 {
                                     S = (double)this.UnderlyingKlinesDic[time].ClosePrice;

                                 }
                                 else
                                 {
                                     var kp = this.UnderlyingKlinesDic.Where(x => x.Key <= time).ToList();
                                     kp.Sort();
                                     S = (double)kp.LastOrDefault().Value.ClosePrice;
                                 }
                                 #endregion
                                 #region 计算Vega的情况
                                 if (PositionHisImpliedVolatilityDic.ContainsKey(option))
                                 {
                                     #region 有含隐波的数据 且里面包含了该月的数据
                                     // An option with no implied volatility stored for this time
                                     // uses its last stored one; a stored NaN skips the
                                     // UpdateGreeks call.
                                     if (PositionHisImpliedVolatilityDic[option].ContainsKey(time))
                                     {
                                         if (!Double.IsNaN(PositionHisImpliedVolatilityDic[option][time]))
                                         {
                                             vega = option.ItemCalculator.UpdateGreeks(S, option.StrikePrice, 0.05, 0.0, PositionHisImpliedVolatilityDic[option][time], this.Maturity, option.Type);
                                         }
                                     }
                                     #endregion
                                     #region 含隐波的数据 且里面不包含该月数据
                                     else
                                     {
                                         vega = option.ItemCalculator.UpdateGreeks(S, option.StrikePrice, 0.05, 0.0, PositionHisImpliedVolatilityDic[option].LastOrDefault().Value, this.Maturity, option.Type);
                                     }
                                     #endregion
                                 }

                                 // Vega is read from the calculator's state after UpdateGreeks.
                                 vega = option.ItemCalculator.Vega;

                                 #endregion

                                 TempHisVegaDic.AddOrUpdate(time, vega, (dt, impvol) => impvol);
                             }
                         }
                         // Only the first dictionary stored for each option is kept.
                         if (!PositionHisVegaDic.ContainsKey(option))
                         {
                             PositionHisVegaDic.AddOrUpdate(option, TempHisVegaDic, (option_item, dic) => dic);
                         }
                     });
                }
                catch (Exception e)
                { }

            }

        }


        /// <summary>
        /// 计算剩余年限
        /// </summary>
        public void CalcMaturity()
        {
            // Time to expiry in years for the ATM call. It counts the trading days from the first
            // loaded bar's date to ExpireDate, adds one and divides by _daysOfYear; a count of 0
            // or less gives 1/245. For example, 24 days give 25 / 245 = 0.10204, rounded to
            // 0.1020.
            DateTime termDate = Convert.ToDateTime(Xvalue?.FirstOrDefault().ToShortDateString());
            //该标的合约的交割结算日
            DateTime settDate = new DateTime(CurOptionExpiration.ATMOptionTCode.COptionCode.ExpireDate / 10000, (CurOptionExpiration.ATMOptionTCode.COptionCode.ExpireDate / 100) % 100, (CurOptionExpiration.ATMOptionTCode.COptionCode.ExpireDate % 100));
            DateTime expDate = Convert.ToDateTime(settDate.ToShortDateString());
            TimeSpan termSpan = expDate.Subtract(termDate);
            int yyyyMMddofstart = Convert.ToInt32(termDate.ToString("yyyyMMdd"));
            int yyyyMMddofend = Convert.ToInt32(settDate.ToString("yyyyMMdd"));
            // GetTradeDateNum belongs to the SELLAFEN TradeDate type, not to this class's
            // TradeDate property, and takes both dates as yyyyMMdd integers.
            int HuaShuanDays = SELLAFEN.TradeDate.GetTradeDateNum(yyyyMMddofstart, yyyyMMddofend);
            if (HuaShuanDays > 0)
                Maturity = (HuaShuanDays + 1) / (this._daysOfYear);
            else
            {
                Maturity = 1 / (this._daysOfYear);
            }

            // Rounded to four decimals, with halves rounded away from zero.
            Maturity = Math.Round(Maturity, 4, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 添加历史点
        /// </summary>
        public void AddOldPoints()
        {

            #region 有数据的情况下进行画线
            // The newest time marks the point whose values become the readouts. Max throws on an
            // empty Xvalue, and OnExpirationChanged's catch logs that.
            DateTime latest_x = Xvalue.Max();
            if (this.PositionVolatility != null)
            {
                lock (this.PositionVolatility.SyncRoot)
                {


                    // Walks every time point once and appends up to three points per time, under
                    // the model lock.
                    foreach (var xvalue in Xvalue)
                    {
                        // 画历史波动率线
                        if (HisVolDic.ContainsKey(xvalue))
                        {
                            // Values are stored as fractions and plotted as percentages rounded to
                            // DigCompNumber places, so 0.23456 becomes 23.46.
                            double yyvalue1 = Math.Round(HisVolDic[xvalue] * 100, DigCompNumber, MidpointRounding.AwayFromZero);
                            var p1 = TimeAxis.CreateDataPoint(xvalue, yyvalue1);
                            // A NaN compares false both ways, so it leaves the running max and min
                            // unchanged, and the check below keeps it off the line.
                            if (yyvalue1 > this.MaxY_OtherVol)
                            {
                                MaxY_OtherVol = yyvalue1;
                            }
                            if (yyvalue1 < this.MinY_OtherVol)
                            {
                                MinY_OtherVol = yyvalue1;
                            }
                            if (!Double.IsNaN(p1.Y) && !Double.IsInfinity(p1.Y))
                            {
                                (this.PositionVolatility.Series[0] as LineSeries).Points.Add(p1);
                            }
                            //获取此刻历史波动率
                            if (xvalue == latest_x)
                            {
                                // Only the point at latest_x sets the readout.
                                HisVolValue = Math.Round(yyvalue1, 4, MidpointRounding.AwayFromZero);
                            }

                            //历史波动率为第一个。展示
                            PositionVolatility.Series[0].IsVisible = true;
                        }

                        //画折算波动率线
                        if (PositionOptions != null && PositionOptions.Count() > 0 && PositionVolDic.ContainsKey(xvalue))
                        {
                            // Series 1 is drawn only when there are held options. Its running
                            // range goes to the left axis, while the other two series feed the
                            // right axis.
                            double yyvalue2 = Math.Round(PositionVolDic[xvalue] * 100, DigCompNumber, MidpointRounding.AwayFromZero);
                            var p2 = TimeAxis.CreateDataPoint(xvalue, yyvalue2);
                            if (yyvalue2 > this.MaxY_PositionVol)
                            {
                                MaxY_PositionVol = yyvalue2;
                            }
                            if (yyvalue2 < this.MinY_PositionVol)
                            {
                                MinY_PositionVol = yyvalue2;
                            }
                            if (!Double.IsNaN(p2.Y) && !Double.IsInfinity(p2.Y))
                            {
                                (this.PositionVolatility.Series[1] as LineSeries).Points.Add(p2);

                            }
                            PositionVolatility.Series[1].IsVisible = true;
                            if (xvalue == latest_x)
                            {
                                PositionVolValue = yyvalue2;
                            }
                        }
                        // The ATM line feeds the same right-axis range as the realized line.
                        if (AtmVolDic.ContainsKey(xvalue))
                        {
                            double yyvalue3 = Math.Round(AtmVolDic[xvalue] * 100, DigCompNumber, MidpointRounding.AwayFromZero);
                            var p3 = TimeAxis.CreateDataPoint(xvalue, yyvalue3);
                            if (yyvalue3 > this.MaxY_OtherVol)
                            {
                                MaxY_OtherVol = yyvalue3;
                            }
                            if (yyvalue3 < this.MinY_OtherVol)
                            {
                                MinY_OtherVol = yyvalue3;
                            }
                            if (!Double.IsNaN(p3.Y) && !Double.IsInfinity(p3.Y))
                            {
                                (this.PositionVolatility.Series[2] as LineSeries).Points.Add(p3);
                            }
                            this.PositionVolatility.Series[2].IsVisible = true;
                            if (xvalue == latest_x)
                            {
                                AtmVolValue = yyvalue3;
                            }
                        }
                    }
                }
            }




            #endregion
            // Shows the value axes hidden by InitChartASync; a missing model or axis is logged
            // rather than thrown.
            try
            {
                this.PositionVolatility.Axes[1].IsAxisVisible = true;
                this.PositionVolatility.Axes[2].IsAxisVisible = true;
            }
            catch (Exception e)
            {
                UcfContext.LogDebug(e.ToString());
            }

            // 显示所有波动率
            HisVolChecked = true;
            // Together with the HisVolChecked assignment above, the check flags now match the
            // three series just made visible.
            PositionVolChecked = true;
            AtmVolChecked = true;
        }



        /// <summary>
        /// 平值波动率最后一个点，是ATM组合最新IV值
        /// </summary>
        void FixAtmWhenStart()
        {

            // Sets the newest ATM point to the ATM call's current LastIV in percent, without
            // rounding, at the last Xvalue time. Nothing changes when the ATM line has no points.
            double AtmIv = this.CurOptionExpiration.ATMOptionTCode.COptionCode.LastIV * 100;
            if ((this.PositionVolatility.Series[2] as LineSeries).Points.Count() > 0 && Xvalue.Count() > 0)
            {
                var newPoint = TimeAxis.CreateDataPoint(Xvalue.LastOrDefault(), AtmIv);
                lock (PositionVolatility.SyncRoot)
                {
                    (this.PositionVolatility.Series[2] as LineSeries).Points.RemoveAt((this.PositionVolatility.Series[2] as LineSeries).Points.Count() - 1);//移除
                    (this.PositionVolatility.Series[2] as LineSeries).Points.Add(newPoint);
                }

            }
        }

        /// <summary>
        /// 添加新的点
        /// </summary>
        /// <param name="options"></param>
        /// <param name="draw"></param>
        public void UpdateChart(List<OROptionCode> options, bool draw)
        {
            // Computes one live point per line from current quotes and appends it when drawing is
            // allowed. Once the hour and finiteness checks pass, the three dictionaries and the
            // readouts are updated even when nothing is drawn.
            if (options == null || this.PositionVolatility == null)
            {
                return;
            }
            DateTime time = DateTime.Now;

            // The draw argument is recomputed here: it is true only when the current time lies
            // within a trade session, ends included.
            draw = false;
            foreach (var period in (List<TradePeriod>)this.TradeSections)
            {
                if (time <= period.EndTime && time >= period.StartTime)
                {
                    draw = true;
                }
            }




            double HisVolNum = Double.NaN;
            double _vol = Double.NaN;
            double tmpVol = Double.NaN;

            // 正股的最新价格
            ORSubjectCode _Underlying = this.CurOptionExpiration.ATMOptionTCode.COptionCode.Underlying;


            #region 正股的历史波动率
            if (_calculator != null)
            {
                // Asks the stored calculator for the realized series, passing the live underlying
                // price; the last value, in percent, is the live realized volatility.
                var Vols = _calculator.GetVols(_Underlying.LastPrice);
                if (Vols != null && Vols.FirstOrDefault() != null && Vols.FirstOrDefault().Count() > 0)
                {
                    HisVolNum = Vols.FirstOrDefault().Last() * 100;
                }
            }
            #endregion


            // The ATM implied volatility comes from the ATM call's current LastIV.
            tmpVol = Math.Round(this.CurOptionExpiration.ATMOptionTCode.COptionCode.LastIV * 100, DigCompNumber, MidpointRounding.AwayFromZero);


            var _atmOption = _Underlying.OptionQuotations.FirstOrDefault().ATMOptionTCode.COptionCode.OptionProperty;


            //计算折算波动率的画线的点
            double vol_num = 0.0;


            #region 持仓加权
            double vega_total_sum = 0.0;
            double totalTradeXvalue = 0.0;
            //平值期权的vega
            double atmVega = this.CurOptionExpiration.ATMOptionTCode.COptionCode.Vega;
            int TradeOptionCount = 0;
            // Uses the same weighting as CalcData, but with each held option's current LastIV and
            // Vega and the ATM call's current Vega. The sum of vega / ATM vega × net × iv is
            // divided by the absolute net total, or by the buy total when the nets cancel.
            foreach (var option in options)
            {
                double iv = option.LastIV;
                double vega = option.Vega;
                double numAmount = option.BuyHoldAmount;
                double denAmount = -option.SellHoldAmount;
                double _merge = numAmount + denAmount;
                if (!Double.IsNaN(vega) && !Double.IsNaN(iv) && !Double.IsNaN(atmVega))
                {
                    var num = vega / atmVega * _merge * (iv);
                    vol_num = vol_num + num;
                    vega_total_sum = vega_total_sum + _merge;
                    totalTradeXvalue += numAmount;
                    TradeOptionCount++;
                }
            }
            #endregion


            vega_total_sum = Math.Abs(vega_total_sum);
            //计算折算波动率
            if (TradeOptionCount > 0 && options.Count() > 0)
            {
                // When both divisors are 0, _vol stays NaN.
                if (totalTradeXvalue != 0.0 || vega_total_sum != 0.0)
                {
                    _vol = vega_total_sum == 0.0 ? vol_num / totalTradeXvalue : vol_num / vega_total_sum;
                }
            }
            else
            {
                _vol = Double.NaN;
            }




            // Converted to percent and rounded, so 0.25 becomes 25.00; NaN stays NaN.
            _vol = Math.Round(_vol * 100, DigCompNumber, MidpointRounding.AwayFromZero);

            //收盘后不再更新
            if (time.Hour >= 15 && time.Hour < 21)
            {
                // From 15:00 up to 21:00 the method stops before it touches the readouts, the
                // lines or the dictionaries.
                return;
            }

            // Nothing is updated without a finite realized value and a finite ATM value, which is
            // the case while _calculator is null.
            if (Double.IsNaN(HisVolNum) || Double.IsInfinity(HisVolNum) || Double.IsNaN(tmpVol) || Double.IsInfinity(tmpVol))
            {
                return;
            }

            HisVolValue = Math.Round(HisVolNum, 4, MidpointRounding.AwayFromZero);
            AtmVolValue = tmpVol;
            // A non-finite weighted value falls back to the last point already on series 1, or
            // stays NaN if that line is empty.
            if (Double.IsNaN(_vol) || Double.IsInfinity(_vol))
            {
                if (((LineSeries)this.PositionVolatility.Series[1]).Points.Count() > 0)
                {
                    _vol = ((LineSeries)this.PositionVolatility.Series[1]).Points.LastOrDefault().Y;
                }

            }
            PositionVolValue = _vol;
            // All three points share the current time as their X value.
            List<DataPoint> p = new List<DataPoint>
            {
                TimeAxis.CreateDataPoint(time,HisVolNum),
                TimeAxis.CreateDataPoint(time,_vol),
                TimeAxis.CreateDataPoint(time,tmpVol)
            };

            #region 有数据
            // Points are appended under the model lock, and the holdings-weighted point is skipped
            // while it is NaN.
            if (draw)
            {
                lock (this.PositionVolatility.SyncRoot)
                {
                    //历史波动率
                    ((LineSeries)this.PositionVolatility.Series[0]).Points.Add(p[0]);
                    //折算波动率
                    if (!Double.IsNaN(p[1].Y))
                    {
                        ((LineSeries)this.PositionVolatility.Series[1]).Points.Add(p[1]);
                    }
                    //平值波动率
                    ((LineSeries)this.PositionVolatility.Series[2]).Points.Add(p[2]);

                }
              
                // The running ranges only grow, so FixAxis keeps covering every point plotted
                // since the expiry was loaded.
                if (p[0].Y > this.MaxY_OtherVol)
                {
                    MaxY_OtherVol = p[0].Y;
                }
                if (p[0].Y < this.MinY_OtherVol)
                {
                    MinY_OtherVol = p[0].Y;
                }
                if (p[2].Y > this.MaxY_OtherVol)
                {
                    MaxY_OtherVol = p[2].Y;
                }
                if (p[2].Y < this.MinY_OtherVol)
                {
                    MinY_OtherVol = p[2].Y;
                }
                if (!Double.IsNaN(p[1].Y))
                {
                    if (p[1].Y > this.MaxY_PositionVol)
                    {
                        MaxY_PositionVol = p[1].Y;
                    }
                    if (p[1].Y < this.MinY_PositionVol)
                    {
                        MinY_PositionVol = p[1].Y;
                    }
                }
                // Each drawn update adds the live price to the list of historical closes.
                if (HisUnderPrices != null)
                {
                    HisUnderPrices.Add(_Underlying.LastPrice);
                }

                this.PositionVolatility.Axes[1].IsAxisVisible = true;
                this.PositionVolatility.Axes[2].IsAxisVisible = true;
                // The axes are refit and the plot redrawn after each drawn update.
                FixAxis();
                this.PositionVolatility.InvalidatePlot(true);
            }
            #endregion

            #region 重置平值隐含波率字典
            // Live values are keyed by wall-clock time, so each minute adds a new key rather than
            // replacing a bar time.
            HisVolDic.AddOrUpdate(time, HisVolNum, (time1, vola) => vola);
            AtmVolDic.AddOrUpdate(time, tmpVol, (time1, vola) => vola);
            if (!Double.IsNaN(_vol))
            {
                PositionVolDic.AddOrUpdate(time, _vol, (time1, iv) => iv);
            }
            #endregion
        }

        /// <summary>
        /// 1分钟画一次刷新
        /// </summary>
        /// <param name="e"></param>
        private void UpdateChartSpinOnce(Object e)
        {
            // Timer callback, run on a thread-pool thread. It gathers the held legs of the current
            // expiry into a fresh list and passes them to UpdateChart, so holding changes are
            // picked up each minute without rebuilding PositionOptions. Exceptions are logged, so
            // the timer keeps running.
            List<OROptionCode> options = new List<OROptionCode>();
            try
            {
                if (this.CurOptionExpiration != null)
                {
                    if (this.CurOptionExpiration.OptionTCodes.Count > 0)
                    {
                        lock (this.CurOptionExpiration)
                        {
                            for (int i = 0; i < this.CurOptionExpiration.OptionTCodes.Count(); i++)
                            {
                                if (this.CurOptionExpiration.OptionTCodes[i].COptionCode.BuyHoldAmount != 0 ||
                                    this.CurOptionExpiration.OptionTCodes[i].COptionCode.SellHoldAmount != 0)
                                {
                                    options.Add(this.CurOptionExpiration.OptionTCodes[i].COptionCode);
                                }

                                if (this.CurOptionExpiration.OptionTCodes[i].POptionCode.BuyHoldAmount != 0 ||
                                  this.CurOptionExpiration.OptionTCodes[i].POptionCode.SellHoldAmount != 0)
                                {
                                    options.Add(this.CurOptionExpiration.OptionTCodes[i].POptionCode);
                                }
                            }
                        }
                    }
                    // Called whenever an expiry is selected, even with an empty list. In that case
                    // the weighted value is NaN, and UpdateChart falls back to the last plotted
                    // one.
                    UpdateChart(options, true);
                }
            }
            catch (Exception ex)
            {
                UcfContext.LogDebug(ex.ToString());
            }




        }


        /// <summary>
        /// 计算标的资产历史价格
        /// </summary>
        /// <param name="code_kline"></param>
        public void CalcHisUnderPrices(IList<KLineInfo> code_kline)
        {
            // Replaced with the daily closes, in the order the adapter returned them.
            HisUnderPrices = new List<double>();
            HisUnderPrices = code_kline.Select(kline => (double)kline.ClosePrice).ToList();
        }
        /// <summary>
        /// 设定坐标轴
        /// </summary>
        private void FixAxis()
        {
            // Sets each value axis from its running max and min. Left-axis examples: max = min = 0
            // gives a step of 0.01 and a range of −0.01 to 0.01. Max = min = 20 gives a step of 20
            // and a range of 0 to 40. Max 25 and min 20 give a step of round(5 / 4, 2) = 1.25 and
            // a range of 18.75 to 26.25.
            try
            {
                //折算波动率
                if (MaxY_PositionVol == MinY_PositionVol)
                {
                    //当前最大值与最小值相等，中值为0时，使用最小度量值
                    if (MaxY_PositionVol == 0)
                    {
                        this.PositionVolatility.Axes[1].MajorStep = this.volAxisOtherMinWidth;
                        this.PositionVolatility.Axes[1].Maximum = this.volAxisOtherMinWidth;
                        this.PositionVolatility.Axes[1].Minimum = -this.volAxisOtherMinWidth;
                    }
                    else//相等，中值不为0，以此中值为中心设置最大最小
                    {
                        // A single non-zero value centres the axis on itself, with a step equal to
                        // its absolute value and never below 0.01.
                        this.PositionVolatility.Axes[1].MajorStep = Math.Max(this.volAxisOtherMinWidth, Math.Abs(MaxY_PositionVol));
                        this.PositionVolatility.Axes[1].Maximum = MaxY_PositionVol + PositionVolatility.Axes[1].MajorStep;
                        this.PositionVolatility.Axes[1].Minimum = MaxY_PositionVol - PositionVolatility.Axes[1].MajorStep;
                    }
                }
                else
                {
                    //最大值与最小值的差，除以4，并取二位小数，并且最小度量值始终存在,且最大最小度量值始终包含原始最大最小值
                    double _width = Math.Round(Math.Abs(MaxY_PositionVol - MinY_PositionVol) / volAxisMaxTickNum, DigCompNumber, MidpointRounding.AwayFromZero);

                    // A span too small to survive rounding falls back to a step of 0.01. For
                    // example, 20.00 to 20.01 gives 0.0025, which rounds to 0.
                    if (_width <= 0)
                    {
                        this.PositionVolatility.Axes[1].MajorStep = this.volAxisOtherMinWidth;
                    }
                    else
                    {
                        this.PositionVolatility.Axes[1].MajorStep = _width;
                    }
                    // Each side is padded by the larger of one step and 0.01, so the extreme
                    // points never sit on the axis edge. A range of 20.00 to 20.01 becomes 19.99
                    // to 20.02.
                    this.PositionVolatility.Axes[1].Maximum = Math.Max(MaxY_PositionVol + PositionVolatility.Axes[1].MajorStep, MaxY_PositionVol + this.volAxisOtherMinWidth);
                    this.PositionVolatility.Axes[1].Minimum = Math.Min(MinY_PositionVol - PositionVolatility.Axes[1].MajorStep, MinY_PositionVol - this.volAxisOtherMinWidth);
                }

                //其他波动率类型
                if (MaxY_OtherVol == MinY_OtherVol)
                {
                    //当前最大值与最小值相等，中值为0时，使用最小度量值
                    if (MaxY_OtherVol == 0)
                    {
                        // The right axis follows the same rules, using the range of the realized
                        // and ATM lines.
                        this.PositionVolatility.Axes[2].MajorStep = this.volAxisOtherMinWidth;
                        this.PositionVolatility.Axes[2].Maximum = this.volAxisOtherMinWidth;
                        this.PositionVolatility.Axes[2].Minimum = -this.volAxisOtherMinWidth;
                    }
                    else//不为0，则按当前值设置最大最小
                    {
                        this.PositionVolatility.Axes[2].MajorStep = Math.Max(this.volAxisOtherMinWidth, Math.Abs(MaxY_OtherVol));
                        this.PositionVolatility.Axes[2].Maximum = MaxY_OtherVol + PositionVolatility.Axes[2].MajorStep;
                        this.PositionVolatility.Axes[2].Minimum = MaxY_OtherVol - PositionVolatility.Axes[2].MajorStep;
                    }
                }
                else//不相等
                {
                    //最大值与最小值的差，除以4，并取二位小数，并且最小度量值始终存在,且最大最小度量值始终包含原始最大最小值
                    double _width = Math.Round(Math.Abs(MaxY_OtherVol - MinY_OtherVol) / volAxisMaxTickNum, DigCompNumber, MidpointRounding.AwayFromZero);

                    if (_width <= 0)
                    {
                        this.PositionVolatility.Axes[2].MajorStep = this.volAxisOtherMinWidth;
                    }
                    else
                    {
                        this.PositionVolatility.Axes[2].MajorStep = _width;
                    }
                    this.PositionVolatility.Axes[2].Maximum = Math.Max(MaxY_OtherVol + PositionVolatility.Axes[2].MajorStep, MaxY_OtherVol + this.volAxisOtherMinWidth);
                    this.PositionVolatility.Axes[2].Minimum = Math.Min(MinY_OtherVol - PositionVolatility.Axes[2].MajorStep, MinY_OtherVol - this.volAxisOtherMinWidth);
                }
            }
            catch (Exception e)
            {
                // A missing model or axis is logged, and the axes are left as they were.
                UcfContext.LogDebug(e.ToString());
            }

        }
        #endregion
        /// <summary>
        /// Called when the region is attached. Once the base has stored the container, the selected
        /// option class is loaded; a missing class leaves everything unchanged.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            var opclass = (Container as OptionRiskManager)?.OptionManager?.SelOptionClass;
            UpdateExpirations(opclass);
        }
    }
}
