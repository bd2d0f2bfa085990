/*
 * Builds a volatility cone chart for an option's underlying: it fetches daily bars from 500
 * calendar days ago up to yesterday, computes Parkinson historical volatility over seventeen
 * look-back windows, and plots the maximum, minimum, mean, first quartile, third quartile and
 * median of each window as six OxyPlot line series. SetContainer takes the selected option class
 * from the containing OptionRiskManager and passes it to UpdateExpirations, which fills the
 * expiration list, selects the first entry and calls OnExpirationChanged. OnExpirationChanged
 * rebuilds the whole PlotModel on every call, first resetting line names, colors and visibility
 * flags, and then sets the Y axis range through SetAxisMajorStep. The series order fixed by
 * SetLinesName is the index order every other method relies on, and all series edits happen under
 * the plot's SyncRoot lock.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SELLAFEN.CalculateModule;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// 波动锥
    /// </summary>
    public class ORVolatilityCone : Region
    {
        #region 页面变量

        /// <summary>
        /// 最大值
        /// </summary>
        public String MaxValueName
        {
            // Like the other bound properties here, the value lives in the base class store and is
            // reached through GetValue and SetValue with a lambda naming the property, rather than
            // in a backing field.
            get { return GetValue(() => MaxValueName); }
            set { SetValue(() => MaxValueName, value); }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public String MinValueName
        {
            get { return GetValue(() => MinValueName); }
            set { SetValue(() => MinValueName, value); }
        }

        /// <summary>
        /// 均值
        /// </summary>
        public String AVGValueName
        {
            get { return GetValue(() => AVGValueName); }
            set { SetValue(() => AVGValueName, value); }
        }

        /// <summary>
        /// 第一四分位数
        /// </summary>
        public String FirstQuartileName
        {
            get { return GetValue(() => FirstQuartileName); }
            set { SetValue(() => FirstQuartileName, value); }
        }

        /// <summary>
        /// 第三四分位数
        /// </summary>
        public String ThirdQuartileName
        {
            get { return GetValue(() => ThirdQuartileName); }
            set { SetValue(() => ThirdQuartileName, value); }
        }

        /// <summary>
        /// 中值
        /// </summary>
        public String MedianName
        {
            get { return GetValue(() => MedianName); }
            set { SetValue(() => MedianName, value); }
        }

        /// <summary>
        /// 最大值线数据
        /// </summary>
        public double MaxValueData
        {
            get { return GetValue(() => MaxValueData); }
            set { SetValue(() => MaxValueData, value); }
        }

        /// <summary>
        /// 最小值线数据
        /// </summary>
        public double MinValueData
        {
            get { return GetValue(() => MinValueData); }
            set { SetValue(() => MinValueData, value); }
        }

        /// <summary>
        /// 均值线数据
        /// </summary>
        public double AVGValueData
        {
            get { return GetValue(() => AVGValueData); }
            set { SetValue(() => AVGValueData, value); }
        }

        /// <summary>
        /// 第一四分位数线数据
        /// </summary>
        public double FirstQuartileData
        {
            get { return GetValue(() => FirstQuartileData); }
            set { SetValue(() => FirstQuartileData, value); }
        }

        /// <summary>
        /// 第三四分位数线数据
        /// </summary>
        public double ThirdQuartileData
        {
            get { return GetValue(() => ThirdQuartileData); }
            set { SetValue(() => ThirdQuartileData, value); }
        }

        /// <summary>
        /// 中值线数据
        /// </summary>
        public double MedianData
        {
            get { return GetValue(() => MedianData); }
            set { SetValue(() => MedianData, value); }
        }

        /// <summary>
        /// 最大值线是否显示
        /// </summary>
        public bool MaxValueChecked
        {
            // The six visibility flags are copied onto the series by OnChartChecked. InitChecks
            // sets all of them back to true each time the chart is rebuilt.
            get { return GetValue(() => MaxValueChecked); }
            set { SetValue(() => MaxValueChecked, value); }
        }

        /// <summary>
        /// 最小值线是否显示
        /// </summary>
        public bool MinValueChecked
        {
            get { return GetValue(() => MinValueChecked); }
            set { SetValue(() => MinValueChecked, value); }
        }

        /// <summary>
        /// 均值线是否显示
        /// </summary>
        public bool AVGValueChecked
        {
            get { return GetValue(() => AVGValueChecked); }
            set { SetValue(() => AVGValueChecked, value); }
        }

        /// <summary>
        /// 第一四分位数线是否显示
        /// </summary>
        public bool FirstQuartileChecked
        {
            get { return GetValue(() => FirstQuartileChecked); }
            set { SetValue(() => FirstQuartileChecked, value); }
        }

        /// <summary>
        /// 第三四分位数线是否显示
        /// </summary>
        public bool ThirdQuartileChecked
        {
            get { return GetValue(() => ThirdQuartileChecked); }
            set { SetValue(() => ThirdQuartileChecked, value); }
        }

        /// <summary>
        /// 中值线是否显示
        /// </summary>
        public bool MedianChecked
        {
            get { return GetValue(() => MedianChecked); }
            set { SetValue(() => MedianChecked, value); }
        }

        /// <summary>
        /// 最大值线颜色
        /// </summary>
        public Color MaxValueColor
        {
            // The six colors are read only while OnExpirationChanged builds the series. Because
            // that method calls InitParams just before reading them, the chart always gets the
            // InitColors defaults, and a color changed later has no effect until the next rebuild.
            get { return GetValue(() => MaxValueColor); }
            set { SetValue(() => MaxValueColor, value); }
        }

        /// <summary>
        /// 最小值线颜色
        /// </summary>
        public Color MinValueColor
        {
            get { return GetValue(() => MinValueColor); }
            set { SetValue(() => MinValueColor, value); }
        }

        /// <summary>
        /// 均值线颜色
        /// </summary>
        public Color AVGValueColor
        {
            get { return GetValue(() => AVGValueColor); }
            set { SetValue(() => AVGValueColor, value); }
        }

        /// <summary>
        /// 第一四分位数线颜色
        /// </summary>
        public Color FirstQuartileColor
        {
            get { return GetValue(() => FirstQuartileColor); }
            set { SetValue(() => FirstQuartileColor, value); }
        }

        /// <summary>
        /// 第三四分位数线颜色
        /// </summary>
        public Color ThirdQuartileColor
        {
            get { return GetValue(() => ThirdQuartileColor); }
            set { SetValue(() => ThirdQuartileColor, value); }
        }

        /// <summary>
        /// 中值线颜色
        /// </summary>
        public Color MedianColor
        {
            get { return GetValue(() => MedianColor); }
            set { SetValue(() => MedianColor, value); }
        }

        /// <summary>
        /// Replaced as a whole by UpdateExpirations on the UI dispatcher. OnExpirationChanged
        /// returns early when this is null or empty.
        /// </summary>
        public ObservableCollection<OROptionExpiration> OptionExpirations
        {
            get { return GetValue(() => OptionExpirations); }
            set { SetValue(() => OptionExpirations, value); }
        }

        /// <summary>
        /// The expiration whose underlying code and market code select the bars to fetch. It is
        /// null when the list is empty, and OnExpirationChanged then does nothing more.
        /// </summary>
        public OROptionExpiration CurOptionExpiration
        {
            get { return GetValue(() => CurOptionExpiration); }
            set { SetValue(() => CurOptionExpiration, value); }
        }

        /// <summary>
        /// Set to a new PlotModel on each rebuild, so the setter's notification is what makes a
        /// bound view pick up the new chart.
        /// </summary>
        public PlotModel VolatilityCone
        {
            get { return GetValue(() => VolatilityCone); }
            private set { SetValue(() => VolatilityCone, value); }
        }

        /// <summary>
        /// Series titles in a fixed order: index 0 is the maximum, then the minimum, mean, first
        /// quartile, third quartile and median. The color, point and visibility code all assume
        /// exactly this order.
        /// </summary>
        public List<string> Lines
        {
            get { return GetValue(() => Lines); }
            private set { SetValue(() => Lines, value); }
        }

        /// <summary>
        /// Number of intervals the Y range is split into when SetAxisMajorStep derives the major
        /// step.
        /// </summary>
        private int FragmentNumber = 4;
        /// <summary>
        /// Smallest Y step and margin, used when the range is flat or rounds down to zero.
        /// </summary>
        private double fragmentThreshold = 0.01;
        /// <summary>
        /// Decimal places kept when rounding volatility percentages and the derived axis step.
        /// </summary>
        private int amountScale = 2;

        /// <summary>
        /// Running Y extremes across all windows. This is a plain field with no change
        /// notification, and OnExpirationChanged resets it to negative infinity before each rebuild
        /// so that the first value it sees replaces it.
        /// </summary>
        private double _maxY;
        public double MaxY
        {
            get { return _maxY; }
            set { _maxY = value; }
        }

        /// <summary>
        /// Running minimum partner of MaxY, reset to positive infinity before each rebuild.
        /// </summary>
        private double _minY;
        public double MinY
        {
            get { return _minY; }
            set { _minY = value; }
        }

        /// <summary>
        /// Set by UpdateExpirations to true only when the first two expirations have different
        /// underlying months.
        /// </summary>
        public bool isCommodity
        {
            get { return GetValue(() => isCommodity); }
            set { SetValue(() => isCommodity, value); }
        }

        #endregion

        #region 命令

        /// <summary>
        /// 下拉框选项改变命令
        /// </summary>
        [JsonIgnore]
        public ICommand OptionExpirationSelectedCommand => new RelayCommand(() => OnExpirationChanged());

        /// <summary>
        /// Reapplies the six visibility flags to the existing chart without recomputing any data.
        /// </summary>
        public ICommand SelectLineCommand => new RelayCommand(OnChartChecked);

        #endregion

        #region 方法

        /// <summary>
        /// 期权到期日改变
        /// </summary>
        public void OnExpirationChanged()
        {
            // The extremes are reset here, before the remaining guards, so a call that stops early
            // still leaves them at the infinities.
            if (OptionExpirations == null || OptionExpirations.Count() <= 0) return;
            MaxY = double.NegativeInfinity;
            MinY = double.PositiveInfinity;
            if (CurOptionExpiration == null || CurOptionExpiration.OptionTCodes == null)
                return;

            Stopwatch sw = new Stopwatch();
            sw.Start();

            #region 添加波动锥的数据源

            // Stays null when the quote call throws, because the exception is swallowed. The guard
            // below then ends the rebuild, and the previous chart stays in place.
            IList<KLineInfo> kLineList = null;
            try
            {
                // Daily bars with no price adjustment, fetched for the upper-cased subject code.
                // The date bounds are passed as yyyyMMdd numbers, for example a date of the 3rd of
                // March in year 2024 becomes 20240303.
                kLineList = IuvContext.QuoteAdapter.GetKLineByRange(
                    CurOptionExpiration.UnderlyingCode.SubjectCode.ToUpper(),
                    CurOptionExpiration.UnderlyingCode.MarketCode,
                    long.Parse(DateTime.Now.AddDays(-500).ToString("yyyyMMdd")),
                    long.Parse(DateTime.Now.AddDays(-1).ToString("yyyyMMdd")),
                    KLinePeriod.KLINE_PERIOD_1DAY,
                    RightRecoveryMode.KLINE_RIGHT_RECOVERY_NONE, null);
            }
            catch (Exception)
            {
            }

            if (kLineList == null || kLineList.Count < 1)
            {
                return;
            }

            var sb = new StringBuilder();
            foreach (var item in kLineList)
            {
                sb.Append("\n");
                sb.Append(item.ClosePrice + ",");
            }

            #endregion

            // Resets flags, colors and names before the chart is built, so that Lines holds six
            // entries in the order the Series[0..5] indexing below expects.
            InitParams();

            // Look-back windows in bars. Each one becomes one X position of every line, so the X
            // axis runs from 10 to 270.
            int[] step = new int[] {10,20,30,40,50,60,70,80,90,100,110,120,140,160,180,200,270};
            // Clearing the model first means the block below always builds a fresh PlotModel.
            VolatilityCone = null;

            #region Init Chart control

            if (VolatilityCone == null)
            {
                VolatilityCone = new PlotModel();
                // The X axis holds the window lengths. Zoom and pan are turned off on both axes.
                VolatilityCone.Axes.Add(new LinearAxis
                {
                    Position = AxisPosition.Bottom,
                    MajorGridlineStyle = LineStyle.Solid,
                    MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                    IsZoomEnabled = false,
                    IsPanEnabled = false,
                    TickStyle = TickStyle.None
                });
                // Axes[1] is this left axis, which SetAxisMajorStep later fills with explicit
                // bounds and a major step.
                VolatilityCone.Axes.Add(new LinearAxis
                {
                    Position = AxisPosition.Left,
                    MajorGridlineStyle = LineStyle.Solid,
                    MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                    MaximumPadding = 0.3,
                    MinimumPadding = 0.3,
                    IsZoomEnabled = false,
                    IsPanEnabled = false,
                    TickStyle = TickStyle.None
                });

                if (VolatilityCone.Series.Count() != 0)
                    VolatilityCone.Series.Clear();
                // One series per name in Lines. The color assignments below index up to Series[5],
                // so Lines needs at least six entries.
                foreach (var line in Lines)
                {
                    VolatilityCone.Series.Add(new LineSeries
                    {
                        Title = line,
                        MarkerType = MarkerType.Diamond,
                        LineStyle = LineStyle.Solid,
                        StrokeThickness = 1.5
                    });
                }

                // The legend is hidden, so line names are not shown on the plot itself. Visibility
                // is driven through the Checked flags instead.
                VolatilityCone.IsLegendVisible = false;
                VolatilityCone.PlotAreaBackground = OxyColor.Parse("#FF181A21");
                VolatilityCone.PlotAreaBorderColor = OxyColor.Parse("#FF555555");
                VolatilityCone.TextColor = OxyColor.Parse(Colors.White.ToString());
                VolatilityCone.Background = OxyColor.Parse("#FF181A21");
                VolatilityCone.TitleColor = OxyColor.Parse(Colors.White.ToString());
                VolatilityCone.SubtitleColor = OxyColor.Parse(Colors.White.ToString());


                (VolatilityCone.Series[0] as LineSeries).Color = OxyColor.FromRgb(MaxValueColor.R, MaxValueColor.G, MaxValueColor.B);
                (VolatilityCone.Series[0] as LineSeries).MarkerStroke = OxyColor.FromRgb(MaxValueColor.R, MaxValueColor.G, MaxValueColor.B);
                (VolatilityCone.Series[1] as LineSeries).Color = OxyColor.FromRgb(MinValueColor.R, MinValueColor.G, MinValueColor.B);
                (VolatilityCone.Series[1] as LineSeries).MarkerStroke = OxyColor.FromRgb(MinValueColor.R, MinValueColor.G, MinValueColor.B);
                (VolatilityCone.Series[2] as LineSeries).Color = OxyColor.FromRgb(AVGValueColor.R, AVGValueColor.G, AVGValueColor.B);
                (VolatilityCone.Series[2] as LineSeries).MarkerStroke = OxyColor.FromRgb(AVGValueColor.R, AVGValueColor.G, AVGValueColor.B);
                (VolatilityCone.Series[3] as LineSeries).Color = OxyColor.FromRgb(FirstQuartileColor.R, FirstQuartileColor.G, FirstQuartileColor.B);
                (VolatilityCone.Series[3] as LineSeries).MarkerStroke = OxyColor.FromRgb(FirstQuartileColor.R, FirstQuartileColor.G, FirstQuartileColor.B);
                (VolatilityCone.Series[4] as LineSeries).Color = OxyColor.FromRgb(ThirdQuartileColor.R, ThirdQuartileColor.G, ThirdQuartileColor.B);
                (VolatilityCone.Series[4] as LineSeries).MarkerStroke = OxyColor.FromRgb(ThirdQuartileColor.R, ThirdQuartileColor.G, ThirdQuartileColor.B);
                (VolatilityCone.Series[5] as LineSeries).Color = OxyColor.FromRgb(MedianColor.R, MedianColor.G, MedianColor.B);
                (VolatilityCone.Series[5] as LineSeries).MarkerStroke = OxyColor.FromRgb(MedianColor.R, MedianColor.G, MedianColor.B);
            }

            #endregion

            // The bar prices are converted to double lists, one list per price field, kept in bar
            // order for the volatility calculator.
            List<double> openPriceList = new List<double>();
            List<double> closePriceList = new List<double>();
            List<double> highPriceList = new List<double>();
            List<double> lowPriceList = new List<double>();
            var openList = (from l in kLineList select l.OpenPrice).ToList();
            foreach (var item in openList)
            {
                openPriceList.Add((double) item);
            }

            var closeList = (from l in kLineList select l.ClosePrice).ToList();
            foreach (var item in closeList)
            {
                closePriceList.Add((double) item);
            }

            var highList = (from l in kLineList select l.HighPrice).ToList();
            foreach (var item in highList)
            {
                highPriceList.Add((double) item);
            }

            var lowList = (from l in kLineList select l.LowPrice).ToList();
            foreach (var item in lowList)
            {
                lowPriceList.Add((double) item);
            }

            // Each window adds exactly one point to every series, provided the calculator returns
            // at least one value for it.
            foreach (var item in step)
            {
                // Parkinson estimator over the open, close, high and low lists for this window
                // length, with 245 passed as the last argument. The result is a list of volatility
                // values.
                var retList = RealizedVolCalculator.GetLowFreqHisVol(openPriceList, closePriceList,
                    highPriceList, lowPriceList, item, LFHVEstimator.Parkinson, 245);
                var sb1 = new StringBuilder();
                foreach (var i in retList)
                {
                    sb1.Append("\n");
                    sb1.Append(i + ",");
                }

                // An empty result, for example when there are fewer bars than the window, skips
                // the window. That leaves a gap in X and no effect on MaxY or MinY.
                if (retList.Count < 1)
                    continue;
                // Sorting ascending lets the statistics below be taken by index. Each value is
                // then turned into a percentage and rounded to 2 places, so 0.23456 becomes 23.46.
                retList.Sort();
                retList = retList.Select(o => Math.Round(100.0 * o, amountScale, MidpointRounding.AwayFromZero))
                    .ToList();
                // Points are added under the model's SyncRoot lock so that a render happening at
                // the same time does not read a series that is half-filled.
                lock (VolatilityCone.SyncRoot)
                {
                    (VolatilityCone.Series[0] as LineSeries).Points.Add(new DataPoint(item, retList[retList.Count - 1]
                        ));
                    (VolatilityCone.Series[1] as LineSeries).Points.Add(new DataPoint(item, retList[0]));
                    (VolatilityCone.Series[2] as LineSeries).Points.Add(new DataPoint(item, retList.Average()));
                    (VolatilityCone.Series[3] as LineSeries).Points.Add(new DataPoint(item,
                        retList[(int) (retList.Count * 0.25)]));
                    (VolatilityCone.Series[4] as LineSeries).Points.Add(new DataPoint(item,
                        retList[(int) (retList.Count * 0.75)]));
                    (VolatilityCone.Series[5] as LineSeries).Points.Add(new DataPoint(item, retList[retList.Count / 2]
                        ));
                }

                {
                    // Since the list is sorted, the first and last entries are the window's
                    // minimum and maximum. Quartiles come from floor(count×0.25) and
                    // floor(count×0.75), and the median from count/2. For 10 values those are
                    // indices 2, 7 and 5, and for one value all of them are index 0.
                    if (retList[retList.Count - 1] > MaxY)
                        MaxY = retList[retList.Count - 1];
                    if (retList[0] > MaxY)
                        MaxY = retList[0];

                    if (retList[retList.Count - 1] < MinY)
                        MinY = retList[retList.Count - 1];
                    if (retList[0] < MinY)
                        MinY = retList[0];
                }
            }

            // The Y bounds are computed only after every window has updated MaxY and MinY.
            // InvalidatePlot(true) then makes OxyPlot re-read the newly added points.
            SetAxisMajorStep();
            VolatilityCone.InvalidatePlot(true);
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        public void OnChartChecked()
        {
            // Does nothing before the first successful rebuild, when there is no model yet.
            if (VolatilityCone != null)
            {
                // Series indices follow the Lines order set by SetLinesName.
                lock (VolatilityCone.SyncRoot)
                {
                    (VolatilityCone.Series[0] as LineSeries).IsVisible = MaxValueChecked;
                    (VolatilityCone.Series[1] as LineSeries).IsVisible = MinValueChecked;
                    (VolatilityCone.Series[2] as LineSeries).IsVisible = AVGValueChecked;
                    (VolatilityCone.Series[3] as LineSeries).IsVisible = FirstQuartileChecked;
                    (VolatilityCone.Series[4] as LineSeries).IsVisible = ThirdQuartileChecked;
                    (VolatilityCone.Series[5] as LineSeries).IsVisible = MedianChecked;
                }

                VolatilityCone.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// 合约月份更新
        /// </summary>
        /// <param name="optionClass"></param>
        public void UpdateExpirations(OROptionClass optionClass)
        {
            // A null class leaves the current expirations, the selection and isCommodity
            // unchanged.
            if (optionClass == null) return;
            // Invoke is synchronous, so the collection and the selection are already replaced on
            // the UI thread when OnExpirationChanged runs below, on the caller's thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                OptionExpirations = new ObservableCollection<OROptionExpiration>(optionClass.OptionExpirations);
                CurOptionExpiration = OptionExpirations?.FirstOrDefault();
            }));
            OnExpirationChanged();
            // With fewer than two expirations, isCommodity is always false. Otherwise it depends
            // only on whether the first two differ in UnderlyingMonth.
            if (OptionExpirations.Count > 1)
            {
                if (OptionExpirations[0].UnderlyingMonth != OptionExpirations[1].UnderlyingMonth)
                {
                    isCommodity = true;
                }
                else
                {
                    isCommodity = false;
                }
            }
            else
            {
                isCommodity = false;
            }
        }

        /// <summary>
        /// 清除折线数据
        /// </summary>
        public void ChartClear()
        {
            // Empties every series but keeps the axes, the series and their settings, so a later
            // redraw shows an empty chart until points are added again.
            if (VolatilityCone != null)
            {
                lock (VolatilityCone.SyncRoot)
                {
                    // Each series is cast to LineSeries, which holds for models built by
                    // OnExpirationChanged.
                    foreach (var item in VolatilityCone.Series)
                    {
                        ((LineSeries) item).Points.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// 初始化Lines
        /// </summary>
        public void SetLinesName()
        {
            // A new list is created on each call, so names never pile up across rebuilds.
            Lines = new List<string>();
            MaxValueName = "最大类";
            MinValueName = "最小值";
            AVGValueName = "均值";
            FirstQuartileName = "第一四分位数";
            ThirdQuartileName = "第三四分位数";
            MedianName = "中值";
            // The order of these adds fixes the series indices: 0 maximum, 1 minimum, 2 mean, 3
            // first quartile, 4 third quartile, 5 median.
            Lines.Add(MaxValueName);
            Lines.Add(MinValueName);
            Lines.Add(AVGValueName);
            Lines.Add(FirstQuartileName);
            Lines.Add(ThirdQuartileName);
            Lines.Add(MedianName);
        }

        /// <summary>
        /// 初始化折线是否显示
        /// </summary>
        public void InitChecks()
        {
            // All six lines start visible, which matches the default visibility of the freshly
            // built series.
            MaxValueChecked = true;
            MinValueChecked = true;
            AVGValueChecked = true;
            FirstQuartileChecked = true;
            ThirdQuartileChecked = true;
            MedianChecked = true;
        }

        /// <summary>
        /// 初始化折线颜色
        /// </summary>
        public void InitColors()
        {
            // Default line colors. The chart-building code copies only the R, G and B channels, so
            // alpha is dropped.
            MaxValueColor = Colors.Yellow;
            MinValueColor = Colors.Red;
            AVGValueColor = Colors.Green;
            FirstQuartileColor = Colors.Purple;
            ThirdQuartileColor = Colors.Orange;
            MedianColor = Colors.Wheat;
        }

        /// <summary>
        /// The order does not matter among the three calls, but the whole call has to come before
        /// the series are created and colored.
        /// </summary>
        public void InitParams()
        {
            InitChecks();
            InitColors();
            SetLinesName();
        }

        /// <summary>
        /// Sets the major step and explicit bounds of the Y axis (Axes[1]) from MaxY and MinY,
        /// always leaving at least fragmentThreshold of margin around the data.
        /// </summary>
        private void SetAxisMajorStep()
        {
            int fn = FragmentNumber;
            double ft = fragmentThreshold;
            if (MaxY == MinY)
            {
                // Every point is zero: the step is 0.01 and the range is -0.01 to 0.01.
                if (MaxY == 0)
                {
                    VolatilityCone.Axes[1].MajorStep = ft;
                    VolatilityCone.Axes[1].Maximum = ft;
                    VolatilityCone.Axes[1].Minimum = -ft;
                    return;
                }
                // A flat nonzero value: the step is the larger of 0.01 and |MaxY|. For example,
                // MaxY = 25 gives a step of 25 and a range of 0 to 50.
                VolatilityCone.Axes[1].MajorStep = Math.Max(ft, Math.Abs(MaxY));
                VolatilityCone.Axes[1].Maximum = MaxY + VolatilityCone.Axes[1].MajorStep;
                VolatilityCone.Axes[1].Minimum = MaxY - VolatilityCone.Axes[1].MajorStep;
                return;
            }
            // The span is split into FragmentNumber parts and rounded to 2 places. For example,
            // MaxY 40 and MinY 12 give 28/4 = 7, so the range is 5 to 47.
            var majorStep = Math.Round(Math.Abs(MaxY - MinY) / fn, amountScale, MidpointRounding.AwayFromZero);
            // A tiny span can round to zero, for example 0.01/4 = 0.0025 becomes 0.00. The step
            // then falls back to 0.01 so that the axis always has a positive step.
            if (majorStep <= 0)
            {
                VolatilityCone.Axes[1].MajorStep = ft;
            }
            else
            {
                VolatilityCone.Axes[1].MajorStep = majorStep;
            }
            // The bounds extend one step beyond the data, and never less than 0.01 beyond it, so
            // the extreme points are not drawn on the plot border.
            VolatilityCone.Axes[1].Maximum = Math.Max(MaxY + VolatilityCone.Axes[1].MajorStep, MaxY + ft);
            VolatilityCone.Axes[1].Minimum = Math.Min(MinY - VolatilityCone.Axes[1].MajorStep, MinY - ft);
        }

        #endregion

        #region 容器更新

        /// <summary>
        /// 设置容器
        /// </summary>
        /// <param name="container"></param>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            // The container is expected to be an OptionRiskManager. If it is not, the
            // null-conditional chain gives a null option class.
            var risk = Container as OptionRiskManager;
            var optionManager = risk?.OptionManager;
            var optionClass = optionManager?.SelOptionClass;
            // With a null class, this call returns at once and leaves the expirations unchanged.
            UpdateExpirations(optionClass);
            // This rebuilds the chart again from whatever expirations are currently held. It runs
            // even when UpdateExpirations returned early, and then returns early itself if the
            // list is null or empty.
            OnExpirationChanged();
        }

        #endregion
    }
}
