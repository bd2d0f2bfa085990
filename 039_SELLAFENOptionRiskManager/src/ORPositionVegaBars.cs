/*
 * Builds an OxyPlot chart of held vega for the call and put options at each exercise price of one
 * selected expiration, plus bound properties for series names, visibility check boxes and colors.
 * SetContainer takes the selected option class from the container and passes it to
 * UpdateExpirations, which replaces the expiration list on the UI thread and selects the first
 * entry. OnExpirationChanged then rebuilds the whole PlotModel, tracking MaxY and MinY across both
 * series. ResetYAxis uses those two values to set the vega axis range. OnChartChecked toggles the
 * two series and relies on the call series being added first.
 */
using SELLAFEN.Common;
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace SELLAFEN.OptionRiskManager
{
    public class ORPositionVegaBars : Region
    {
        #region Fields
        /// <summary>
        /// Number of divisions of the vega range that ResetYAxis uses to derive the major step.
        /// </summary>
        int ndpChart = 4;
        /// <summary>
        /// Smallest major step, and the least padding placed above and below the data.
        /// </summary>
        double MIN_STEP = 0.01;
        /// <summary>
        /// Decimal places the derived step is rounded to.
        /// </summary>
        int NDP = 2;
        #endregion

        public string CallVegaName
        {
            get { return GetValue(() => CallVegaName); }
            set { SetValue(() => CallVegaName, value); }
        }

        public string PutVegaName
        {
            get { return GetValue(() => PutVegaName); }
            set { SetValue(() => PutVegaName, value); }
        }

        public double CallVegaData
        {
            get { return GetValue(() => CallVegaData); }
            set { SetValue(() => CallVegaData, value); }
        }

        public double PutVegaData
        {
            get { return GetValue(() => PutVegaData); }
            set { SetValue(() => PutVegaData, value); }
        }

        public bool CallVegaChecked
        {
            get { return GetValue(() => CallVegaChecked); }
            set { SetValue(() => CallVegaChecked, value); }
        }

        public bool PutVegaChecked
        {
            get { return GetValue(() => PutVegaChecked); }
            set { SetValue(() => PutVegaChecked, value); }
        }

        public Color CallVegaColor
        {
            get { return GetValue(() => CallVegaColor); }
            set { SetValue(() => CallVegaColor, value); }
        }

        public Color PutVegaColor
        {
            get { return GetValue(() => PutVegaColor); }
            set { SetValue(() => PutVegaColor, value); }
        }

        /// <summary>
        /// Replaced as a whole by UpdateExpirations rather than edited in place.
        /// </summary>
        public ObservableCollection<OROptionExpiration> OptionExpirations
        {
            get { return GetValue(() => OptionExpirations); }
            set { SetValue(() => OptionExpirations, value); }
        }

        /// <summary>
        /// 各品种合约Vega柱状图展示区域
        /// </summary>
        public PlotModel PositionVegaBars
        {
            get { return GetValue(() => PositionVegaBars); }
            private set { SetValue(() => PositionVegaBars, value); }
        }

        /// <summary>
        /// 当前选定的合约品种月份
        /// </summary>
        public OROptionExpiration CurOptionExpiration
        {
            get { return GetValue(() => CurOptionExpiration); }
            set { SetValue(() => CurOptionExpiration, value); }
        }

        /// <summary>
        /// Largest held vega across both series from the last rebuild; OnExpirationChanged resets
        /// it to negative infinity before scanning.
        /// </summary>
        public double MaxY
        {
            get;
            set;
        }

        /// <summary>
        /// Smallest held vega across both series; reset to positive infinity before each scan, so
        /// with one strike whose call and put vega match it equals MaxY.
        /// </summary>
        public double MinY
        {
            get;
            set;
        }

        [JsonIgnore]
        public ICommand OptionExpirationSelectedCommand
        {
            get
            {
                // A new command is built on every read of the property; it rebuilds the chart for
                // the current CurOptionExpiration.
                return new RelayCommand(() =>
                {
                    OnExpirationChanged();
                });
            }
        }

        public ICommand SelectLineCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    OnChartChecked();
                });
            }
        }

        public void OnChartChecked()
        {
            if (PositionVegaBars != null)
            {
                // Series[0] is the call series and Series[1] the put series, in the order
                // OnExpirationChanged adds them. The change is made under the model's SyncRoot
                // lock so it does not interleave with a render that holds the same lock.
                lock (PositionVegaBars.SyncRoot)
                {
                    (PositionVegaBars.Series[0] as BarSeries).IsVisible = CallVegaChecked;
                    (PositionVegaBars.Series[1] as BarSeries).IsVisible = PutVegaChecked;
                }
                // Passing true makes OxyPlot re-read the series data before redrawing.
                PositionVegaBars.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// 展期月发生变化
        /// </summary>
        public void OnExpirationChanged()
        {
            // With no expirations loaded, the method returns before MaxY and MinY are reset, so
            // the old chart stays.
            if (OptionExpirations == null || OptionExpirations.Count() <= 0)
            {
                return;
            }

            // The reset comes before the selection check, so a null selection leaves the
            // infinities in place while the existing chart is kept.
            MaxY = double.NegativeInfinity;
            MinY = double.PositiveInfinity;

            if (CurOptionExpiration == null || CurOptionExpiration.OptionTCodes == null)
            {
                return;
            }

            Stopwatch watch = new Stopwatch();
            watch.Start();

            // Sets both check boxes back to true, the colors to yellow and green, and the names
            // back to Call and Put on every rebuild. The FillColor values below are read from
            // these colors.
            InitParams();
            // A fresh model with no axes or series is built each time, instead of the old one
            // being edited.
            PositionVegaBars = null;
            if (PositionVegaBars == null)
            {
                PositionVegaBars = new PlotModel
                {
                    IsLegendVisible = false,
                    PlotAreaBackground = OxyColor.Parse("#141416"),
                    PlotAreaBorderColor = OxyColor.Parse("#262529"),
                };
                PositionVegaBars.TextColor = OxyColor.Parse(Colors.White.ToString());
                PositionVegaBars.Background = OxyColor.Parse("#141416");
                PositionVegaBars.TitleColor = OxyColor.Parse(Colors.White.ToString());
                PositionVegaBars.SubtitleColor = OxyColor.Parse(Colors.White.ToString());


                var columnNames = new List<string>();
                var vegaCumnItemsCallBar = new List<BarItem>();
                var vegaCumnItemsPutBar = new List<BarItem>();

                foreach (OROptionTCode tCode in CurOptionExpiration.OptionTCodes)
                {
                    double exercisePrice;
                    // 股指期权执行价要/1000
                    if (tCode.COptionCode.MarketType == "31")
                    {
                        // For example, a stored strike of 4000000 is labeled 4000. Only the call
                        // code's MarketType is checked, and the result applies to the put at the
                        // same strike.
                        exercisePrice = tCode.ExercisePrice / 1000.0;
                    }
                    else
                    {
                        exercisePrice = tCode.ExercisePrice;
                    }

                    // Labels and bar items are added in the same loop, so category i lines up with
                    // item i of each series.
                    columnNames.Add(exercisePrice.ToString());
                    vegaCumnItemsCallBar.Add(new BarItem() { Value = tCode.COptionCode.HoldVega });
                    vegaCumnItemsPutBar.Add(new BarItem() { Value = tCode.POptionCode.HoldVega });

                    // The extremes cover both series. For example, a call vega of 1.2 and a put
                    // vega of -0.2 give MaxY 1.2 and MinY -0.2.
                    if (tCode.COptionCode.HoldVega > MaxY)
                    {
                        MaxY = tCode.COptionCode.HoldVega;
                    }

                    if (tCode.POptionCode.HoldVega > MaxY)
                    {
                        MaxY = tCode.POptionCode.HoldVega;
                    }

                    if (tCode.COptionCode.HoldVega < MinY)
                    {
                        MinY = tCode.COptionCode.HoldVega;
                    }

                    if (tCode.POptionCode.HoldVega < MinY)
                    {
                        MinY = tCode.POptionCode.HoldVega;
                    }
                }

                // This is Axes[0]; the vega LinearAxis added next is Axes[1], the axis that
                // ResetYAxis adjusts.
                PositionVegaBars.Axes.Add(new CategoryAxis
                {
                    Position = AxisPosition.Bottom, Key = "Strike",
                    ItemsSource = columnNames,
                    MajorGridlineStyle = LineStyle.Solid,
                    MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                });

                PositionVegaBars.Axes.Add(new LinearAxis
                {
                    Position = AxisPosition.Left, Key = "Vega",
                    MajorGridlineStyle = LineStyle.Solid,
                    MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                });

                if (PositionVegaBars.Series.Count() != 0)
                {
                    PositionVegaBars.Series.Clear();
                }
                // The series finds its axes through the keys Vega and Strike given to the two axes
                // above.
                PositionVegaBars.Series.Add(new BarSeries
                {
                    Title = "Call", XAxisKey = "Vega", YAxisKey = "Strike",
                    ItemsSource = vegaCumnItemsCallBar,
                    FillColor = OxyColor.FromRgb(CallVegaColor.R, CallVegaColor.G, CallVegaColor.B),
                });

                PositionVegaBars.Series.Add(new BarSeries
                {
                    Title = "Put", XAxisKey = "Vega", YAxisKey = "Strike",
                    ItemsSource = vegaCumnItemsPutBar,
                    FillColor = OxyColor.FromRgb(PutVegaColor.R, PutVegaColor.G, PutVegaColor.B),
                });
            }

            // Runs after the scan, once MaxY and MinY hold the final extremes.
            ResetYAxis();

            PositionVegaBars.InvalidatePlot(true);
        }

        // 根据所选品种的展示月更新Chart横坐标显示名称集合
        public void UpdateExpirations(OROptionClass optionClass)
        {
            if (optionClass == null)
            {
                return;
            }
            // Invoke blocks until the UI thread has swapped the collection and picked the first
            // expiration. Because of that, the rebuild below sees the new CurOptionExpiration.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                OptionExpirations = new ObservableCollection<OROptionExpiration>(optionClass.OptionExpirations);
                CurOptionExpiration = OptionExpirations?.FirstOrDefault();
            }));
            OnExpirationChanged();
        }

        /// <summary>
        /// 初始化各类型Vega柱状图Label属性
        /// </summary>
        public void SetLinesName()
        {
            CallVegaName = "Call";
            PutVegaName = "Put";
        }

        /// <summary>
        /// 初始柱状图横线复选框
        /// </summary>
        public void InitChecks()
        {
            CallVegaChecked = true;
            PutVegaChecked = true;
        }

        /// <summary>
        /// 初始化线条颜色
        /// </summary>
        public void InitColors()
        {
            CallVegaColor = Colors.Yellow;
            PutVegaColor = Colors.Green;
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        public void InitParams()
        {
            InitChecks();
            InitColors();
            SetLinesName();
        }

        private void ResetYAxis()
        {
            // With both extremes equal to 0, the axis spans -0.01 to 0.01 with a step of 0.01.
            // With both equal to 2, the step is 2 and the axis spans 0 to 4. With both equal to
            // 0.005, the step becomes 0.01 and the axis spans -0.005 to 0.015.
            if (MaxY == MinY)
            {
                if (MaxY == 0)
                {
                    PositionVegaBars.Axes[1].MajorStep = MIN_STEP;
                    PositionVegaBars.Axes[1].Maximum = MIN_STEP;
                    PositionVegaBars.Axes[1].Minimum = -MIN_STEP;
                }
                else
                {
                    PositionVegaBars.Axes[1].MajorStep = Math.Max(MIN_STEP, Math.Abs(MaxY));
                    PositionVegaBars.Axes[1].Maximum = MaxY + PositionVegaBars.Axes[1].MajorStep;
                    PositionVegaBars.Axes[1].Minimum = MaxY - PositionVegaBars.Axes[1].MajorStep;
                }
            }
            else
            {
                // The range is split into ndpChart parts. For example, MaxY 1.0 and MinY -0.2 give
                // 1.2 / 4 = 0.3, which stays 0.3 after rounding to 2 places.
                double step = Math.Round(Math.Abs(MaxY - MinY) / ndpChart, NDP, MidpointRounding.AwayFromZero);
                // A range below about 0.02 rounds the step to 0. For example, 0.01 / 4 = 0.0025
                // rounds to 0.00, so the step falls back to MIN_STEP.
                if (step <= 0)
                {
                    PositionVegaBars.Axes[1].MajorStep = MIN_STEP;
                }
                else
                {
                    PositionVegaBars.Axes[1].MajorStep = step;
                }

                // Pads each extreme by one major step. With the example above, the axis runs from
                // -0.5 to 1.3.
                PositionVegaBars.Axes[1].Maximum = Math.Max(MaxY + PositionVegaBars.Axes[1].MajorStep,
                                                                    MaxY + MIN_STEP);
                PositionVegaBars.Axes[1].Minimum = Math.Min(MinY - PositionVegaBars.Axes[1].MajorStep,
                                                                    MinY - MIN_STEP);
            }
        }

        /// <summary>
        /// When the container is not an OptionRiskManager, or no class is selected,
        /// UpdateExpirations returns at once. The following call then rebuilds from whatever
        /// expiration is already current.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            OptionRiskManager orm = Container as OptionRiskManager;
            OROptionClass optionClass = orm?.OptionManager?.SelOptionClass;
            UpdateExpirations(optionClass);
            OnExpirationChanged();
        }
    }
}
