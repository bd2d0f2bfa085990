/*
 * Builds and refreshes an OxyPlot line chart of at-the-money implied volatility across option
 * expirations, with one point per expiration. UpdateExpirations or SetContainer copies the
 * expirations and calls OnUpdateVolatilityTermStructure. That method labels the bottom axis
 * through InitBottomAxis, builds a new PlotModel, adds points, and tracks MaxY and MinY.
 * SetAxisVisibleRegion then uses MaxY and MinY to fit the left axis. The model's SyncRoot is
 * locked whenever series data or visibility changes.
 */
using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using OxyPlot.Legends;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace SELLAFEN.OptionRiskManager
{
    public class ORVolatilityTermStructure: Region
    {
        /// <summary>
        /// Set to the first series title on every rebuild; nothing in this class reads it back.
        /// </summary>
        public string CallAtmIVName { get => GetValue(() => CallAtmIVName); set => SetValue(() => CallAtmIVName, value); }

        public string PutAtmIVName { get => GetValue(() => PutAtmIVName); set => SetValue(() => PutAtmIVName, value); }

        public double CallAtmIVData { get => GetValue(() => CallAtmIVData); set => SetValue(() => CallAtmIVData, value); }

        public double PutAtmIVData { get => GetValue(() => PutAtmIVData); set => SetValue(() => PutAtmIVData, value); }

        public bool CallAtmIVChecked { get => GetValue(() => CallAtmIVChecked); set => SetValue(() => CallAtmIVChecked, value); }

        public bool PutAtmIVChecked { get => GetValue(() => PutAtmIVChecked); set => SetValue(() => PutAtmIVChecked, value); }

        public Color CallAtmIVColor { get => GetValue(() => CallAtmIVColor); set => SetValue(() => CallAtmIVColor, value); }

        public Color PutAtmIVColor { get => GetValue(() => PutAtmIVColor); set => SetValue(() => PutAtmIVColor, value); }

        public ObservableCollection<OROptionExpiration> OptionExpirations { get => GetValue(() => OptionExpirations); set => SetValue(() => OptionExpirations, value); }
        /// <summary>
        /// Replaced by a brand-new PlotModel on each rebuild, so a bound view receives a new model
        /// rather than an edited one.
        /// </summary>
        public PlotModel VolatilityTermStructure { get => GetValue(() => VolatilityTermStructure); private set => SetValue(() => VolatilityTermStructure, value); }

        /// <summary>
        /// Maps bottom-axis tick positions to labels: 0 and Count+1 are blank, and 1..Count hold
        /// each expiration's Month in collection order.
        /// </summary>
        public Dictionary<double, string> BottomAxisDic { get => GetValue(() => BottomAxisDic); private set => SetValue(() => BottomAxisDic, value); }

        /// <summary>
        /// MaxY and MinY are kept in plain fields, outside the GetValue/SetValue store. They are
        /// reset and refilled on each rebuild, and SetAxisVisibleRegion reads them.
        /// </summary>
        public double MaxY { get => maxY; set => maxY = value; }
        public double MinY { get => minY; set => minY = value; }

        [JsonIgnore]
        public ICommand LoadedCommand { get => new RelayCommand(OnUpdateVolatilityTermStructure); }
        /// <summary>
        /// Toggles only the call line's visibility from CallAtmIVChecked.
        /// </summary>
        public ICommand SelectLineCommand { get => new RelayCommand(OnChartChecked); }
        /// <summary>
        /// Number of grid intervals the left axis range is divided into when the values differ.
        /// </summary>
        int gridCount = 4;
        /// <summary>
        /// Smallest left-axis step; it is used when all values are equal and zero, or when the
        /// rounded step comes out as zero.
        /// </summary>
        double minGridStep = 0.01;
        /// <summary>
        /// Decimal places used both for IV percentages and for the computed grid step.
        /// </summary>
        int decDigit = 2;
        double maxY = 0;
        double minY = 0;

        public void OnChartChecked()
        {
            // Before the first rebuild there is no model to update.
            if (VolatilityTermStructure != null)
            {
                // Visibility is changed under SyncRoot so it does not interleave with OxyPlot's
                // rendering of the same series.
                lock (VolatilityTermStructure.SyncRoot)
                {
                    (VolatilityTermStructure.Series[0] as LineSeries).IsVisible = CallAtmIVChecked;
                }
                // The argument true makes OxyPlot re-read series data before redrawing.
                VolatilityTermStructure.InvalidatePlot(true);
            }
        }

        public void OnUpdateVolatilityTermStructure()
        {
            // With no expirations, the existing chart and axis labels stay as they are.
            if (OptionExpirations == null || OptionExpirations.Count() <= 0)
                return;

            //标记边界位置，for坐标轴重新定义
            InitBottomAxis();
            // The extremes start at opposite infinities, so the first point sets both MaxY and
            // MinY.
            MaxY = double.NegativeInfinity;
            MinY = double.PositiveInfinity;

            var plotSeries = new List<string>() { "20" };

            CallAtmIVName = plotSeries[0];
            CallAtmIVChecked = true;
            PutAtmIVChecked = true;
            CallAtmIVColor = Colors.Red;
            PutAtmIVColor = Colors.Green;

            #region 清空表数据
            VolatilityTermStructure = null;
            #endregion
            // The new model is built in a fixed order: bottom axis first (Axes[0]), then left axis
            // (Axes[1]). SetAxisVisibleRegion addresses the left axis by index 1.
            if (VolatilityTermStructure == null)
            {
                VolatilityTermStructure = new PlotModel();
                if (OptionExpirations != null)
                {
                    // With n expirations, InitBottomAxis yields n+2 entries. For example, 3
                    // expirations give keys 0,1,2,3,4 and an axis from 0 to 4.
                    if (BottomAxisDic.Count == OptionExpirations.Count + 2)//头尾补充右侧坐标轴项
                    {
                        VolatilityTermStructure.Axes.Add(
                                            new LinearAxis
                                            {
                                                Position = AxisPosition.Bottom,
                                                Minimum = 0,
                                                Maximum = OptionExpirations.Count + 1,
                                                MajorStep = 1,
                                                MinorStep = 1,
                                                MaximumPadding = 0.5,
                                                MinimumPadding = 0.5,
                                                IsZoomEnabled = false,
                                                IsPanEnabled = false,
                                                TickStyle = TickStyle.None,

                                                MajorGridlineStyle = LineStyle.Solid,

                                                LabelFormatter = (value) =>
                                                {
                                                    // Tick values are whole numbers between Minimum and
                                                    // Maximum because MajorStep is 1, and each one is a
                                                    // key added by InitBottomAxis.
                                                    return BottomAxisDic[value];
                                                }
                                            });
                    }
                    else
                        return;
                }
                else
                    return;

                // Its range and step are left unset here and are filled in after the points are
                // added.
                VolatilityTermStructure.Axes.Add(
                                            new LinearAxis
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

                if (VolatilityTermStructure.Series.Count() != 0)
                    VolatilityTermStructure.Series.Clear();

                foreach (var s in plotSeries)
                {
                    // One LineSeries per entry in plotSeries; only one entry exists, so Series[0]
                    // is the sole line.
                    VolatilityTermStructure.Series.Add(new LineSeries { Title = s, MarkerType = MarkerType.Square, LineStyle = LineStyle.Solid, StrokeThickness = 2 });
                }

                // Dark chart theme with white text; the legend is added but hidden by
                // IsLegendVisible.
                VolatilityTermStructure.PlotAreaBackground = OxyColor.Parse("#333333");
                VolatilityTermStructure.IsLegendVisible = false;
                VolatilityTermStructure.PlotAreaBorderColor = OxyColor.Parse("#666666");

                VolatilityTermStructure.TextColor = OxyColor.Parse(Colors.White.ToString());
                VolatilityTermStructure.Background = OxyColor.Parse("#333333");
                VolatilityTermStructure.TitleColor = OxyColor.Parse(Colors.White.ToString());
                VolatilityTermStructure.SubtitleColor = OxyColor.Parse(Colors.White.ToString());
                VolatilityTermStructure.Legends.Add(new Legend { LegendOrientation = LegendOrientation.Horizontal });

                (VolatilityTermStructure.Series[0] as LineSeries).Color = OxyColor.FromRgb(CallAtmIVColor.R, CallAtmIVColor.G, CallAtmIVColor.B);
                (VolatilityTermStructure.Series[0] as LineSeries).MarkerStroke = OxyColor.FromRgb(CallAtmIVColor.R, CallAtmIVColor.G, CallAtmIVColor.B);
            }

            // Points are added under SyncRoot so rendering never sees a half-filled series.
            lock (VolatilityTermStructure.SyncRoot) //update point
            {
                if (OptionExpirations != null)
                {
                    // Starting at 1 aligns each point with its Month label and leaves the blank
                    // labels at 0 and n+1 as padding.
                    int i = 1; //数据点从索引=1开始
                    foreach (var OptionExpiration in OptionExpirations)
                    {
                        DateTimeAxis.ToDouble(DateTime.ParseExact(OptionExpiration.ExpireDate.ToString(), "yyyyMMdd", null));
                        // IV is scaled to percent and rounded to 2 places, away from zero on a
                        // midpoint. For example, 0.23456 becomes 23.456 and then 23.46.
                        var callIV = Math.Round(OptionExpiration.ATMOptionTCode.COptionCode.TheoreticalIV * 100, decDigit, MidpointRounding.AwayFromZero);
                        // The put IV is not plotted; it only widens MaxY and MinY, so the axis
                        // range covers both call and put values.
                        var putIV = Math.Round(OptionExpiration.ATMOptionTCode.POptionCode.LastIV * 100, decDigit, MidpointRounding.AwayFromZero);

                        (VolatilityTermStructure.Series[0] as LineSeries).Points.Add(new DataPoint(i, callIV));

                            if (callIV > MaxY)
                                MaxY = callIV;
                            if(putIV > MaxY)
                                MaxY = putIV;
                        

                            if (callIV < MinY)
                                MinY = callIV;
                            if(putIV < MinY)
                                MinY = putIV;

                        i++;
                    }
                }
                else
                    return;
            }

            // Runs after the loop, once MaxY and MinY hold the final extremes.
            SetAxisVisibleRegion();

            VolatilityTermStructure.InvalidatePlot(true);
        }

        /// <summary>
        /// A null option class leaves the current expirations and chart untouched.
        /// </summary>
        public void UpdateExpirations(OROptionClass optionClass)
        {
            if (optionClass == null)
                return;

            // The collection is replaced on the UI dispatcher, which Invoke waits for. The rebuild
            // below then runs on the calling thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                OptionExpirations = new ObservableCollection<OROptionExpiration>(optionClass.OptionExpirations);
            });
            OnUpdateVolatilityTermStructure();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetAxisVisibleRegion()
        {
            // All points share one value, so a span-based step would be zero.
            if (MaxY == MinY)
            {
                if (MaxY == 0)
                {
                    // Example: every IV is 0, which gives step 0.01 and a range from -0.01 to
                    // 0.01.
                    VolatilityTermStructure.Axes[1].MajorStep = minGridStep;
                    VolatilityTermStructure.Axes[1].Maximum = (minGridStep);
                    VolatilityTermStructure.Axes[1].Minimum = (-minGridStep);
                }
                else
                {
                    // The step equals the value's magnitude, at least 0.01. For example, every IV
                    // at 20 gives step 20 and a range from 0 to 40.
                    VolatilityTermStructure.Axes[1].MajorStep = Math.Max(minGridStep, Math.Abs(MaxY));
                    VolatilityTermStructure.Axes[1].Maximum = MaxY + VolatilityTermStructure.Axes[1].MajorStep;
                    VolatilityTermStructure.Axes[1].Minimum = MaxY - VolatilityTermStructure.Axes[1].MajorStep;
                }
            }
            else
            {
                //网格数量固定的值！！
                double curveMaxStep = Math.Round(Math.Abs(MaxY - MinY) / gridCount, decDigit, MidpointRounding.AwayFromZero);

                // A very small span rounds to 0, for example 0.01/4 = 0.0025 becomes 0.00, and
                // then the 0.01 minimum step is used instead.
                if (curveMaxStep <= 0)
                    VolatilityTermStructure.Axes[1].MajorStep = minGridStep;
                else
                    VolatilityTermStructure.Axes[1].MajorStep = curveMaxStep;

                // Each bound keeps at least minGridStep of margin beyond the extreme values.
                VolatilityTermStructure.Axes[1].Maximum = Math.Max(MaxY + VolatilityTermStructure.Axes[1].MajorStep, MaxY + minGridStep);
                VolatilityTermStructure.Axes[1].Minimum = Math.Min(MinY - VolatilityTermStructure.Axes[1].MajorStep, MinY - minGridStep);
            }
        }

        public void InitBottomAxis()
        {
            // Rebuilt from scratch each call, so labels from a previous expiration list never
            // carry over.
            BottomAxisDic = new Dictionary<double, string>();

            // Key 0 is a blank label for the left padding position.
            BottomAxisDic.Add(0, "");
            var i = 1;
            if (OptionExpirations != null)
            {
                foreach (var OptionExpiration in OptionExpirations)
                {
                    BottomAxisDic.Add(i, OptionExpiration.Month);
                    i++;
                }

                // The trailing blank label is added only when the loop produced exactly one entry
                // per expiration.
                if (BottomAxisDic.Count == OptionExpirations.Count + 1)
                    BottomAxisDic.Add((OptionExpirations.Count + 1), "");
            }
        }

        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);

            // This yields null if the container is not an OptionRiskManager, or if either link in
            // the chain is null; UpdateExpirations then returns at once.
            var optionClass = (Container as SELLAFEN.OptionRiskManager.OptionRiskManager)?.OptionManager?.SelOptionClass;
            UpdateExpirations(optionClass);

            // Rebuilds from the current OptionExpirations. When UpdateExpirations returned early,
            // this is the only rebuild that runs here.
            OnUpdateVolatilityTermStructure();
        }
    }
}
