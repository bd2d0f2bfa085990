/*
 * Builds an OxyPlot chart of implied volatility, in percent, against exercise price for one option
 * expiration, with five series: call bid, call ask, put bid, put ask and theoretical. SetContainer
 * takes the selected option class from the container and passes it to UpdateExpirations, which
 * copies its expirations on the UI dispatcher and selects the first one. OnExpirationChanged then
 * builds a new PlotModel, adds one point per strike to each series and tracks the Y extremes. It
 * then calls SetAxeRange to fit the left axis and OnChartChecked to apply the visibility flags.
 * Every step reaches the series by index 0 to 4, so it relies on the order in which SetLinesName
 * fills Lines.
 */
using SELLAFEN.OptionRiskManager;
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using OxyPlot.Legends;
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
    public class ORVolatilitySmile : Region
    {
        #region Fields

        /// <summary>
        /// Number of intervals the Y span is split into when SetAxeRange derives the major step.
        /// </summary>
        private int ArrayLength = 4;
        /// <summary>
        /// Smallest Y step and smallest margin above and below the data, in IV percentage points.
        /// </summary>
        private double MinRange = 0.01;
        /// <summary>
        /// Decimal places used both for the percentage IV values and for the derived Y step.
        /// </summary>
        private int RoundDecimals = 2;

        #endregion

        #region Properties

        public string CallBIVName { get => GetValue(() => CallBIVName); set => SetValue(() => CallBIVName, value); }
        public string CallAIVName { get => GetValue(() => CallAIVName); set => SetValue(() => CallAIVName, value); }
        public string PutBIVName { get => GetValue(() => PutBIVName); set => SetValue(() => PutBIVName, value); }
        public string PutAIVName { get => GetValue(() => PutAIVName); set => SetValue(() => PutAIVName, value); }
        public string TheoreticalIVName { get => GetValue(() => TheoreticalIVName); set => SetValue(() => TheoreticalIVName, value); }

        public double CallBIVData { get => GetValue(() => CallBIVData); set => SetValue(() => CallBIVData, value); }
        public double CallAIVData { get => GetValue(() => CallAIVData); set => SetValue(() => CallAIVData, value); }
        public double PutBIVData { get => GetValue(() => PutBIVData); set => SetValue(() => PutBIVData, value); }
        public double PutAIVData { get => GetValue(() => PutAIVData); set => SetValue(() => PutAIVData, value); }
        public double TheoreticalIVData { get => GetValue(() => TheoreticalIVData); set => SetValue(() => TheoreticalIVData, value); }

        public bool CallBIVChecked { get => GetValue(() => CallBIVChecked); set => SetValue(() => CallBIVChecked, value); }
        public bool CallAIVChecked { get => GetValue(() => CallAIVChecked); set => SetValue(() => CallAIVChecked, value); }
        public bool PutBIVChecked { get => GetValue(() => PutBIVChecked); set => SetValue(() => PutBIVChecked, value); }
        public bool PutAIVChecked { get => GetValue(() => PutAIVChecked); set => SetValue(() => PutAIVChecked, value); }
        public bool TheoreticalIVChecked { get => GetValue(() => TheoreticalIVChecked); set => SetValue(() => TheoreticalIVChecked, value); }

        public Color CallBIVColor { get => GetValue(() => CallBIVColor); set => SetValue(() => CallBIVColor, value); }
        public Color CallAIVColor { get => GetValue(() => CallAIVColor); set => SetValue(() => CallAIVColor, value); }
        public Color PutBIVColor { get => GetValue(() => PutBIVColor); set => SetValue(() => PutBIVColor, value); }
        public Color PutAIVColor { get => GetValue(() => PutAIVColor); set => SetValue(() => PutAIVColor, value); }
        public Color TheoreticalIVColor { get => GetValue(() => TheoreticalIVColor); set => SetValue(() => TheoreticalIVColor, value); }

        public ObservableCollection<OROptionExpiration> OptionExpirations { get => GetValue(() => OptionExpirations); set => SetValue(() => OptionExpirations, value); }
        public OROptionExpiration CurOptionExpiration { get => GetValue(() => CurOptionExpiration); set => SetValue(() => CurOptionExpiration, value); }
        public PlotModel VolatilitySmile { get => GetValue(() => VolatilitySmile); private set => SetValue(() => VolatilitySmile, value); }
        public List<string> Lines { get => GetValue(() => Lines); private set => SetValue(() => Lines, value); }
        /// <summary>
        /// Running extremes over all five series for the current expiration; OnExpirationChanged
        /// resets them to the infinities before refilling.
        /// </summary>
        public double MaxY { get; set; }
        public double MinY { get; set; }


        #endregion

        #region Commands

        /// <summary>
        /// Each read of these properties creates a new RelayCommand; only this one is excluded from
        /// Json serialization.
        /// </summary>
        [JsonIgnore] public ICommand OptionExpirationSelectedCommand => new RelayCommand(() => OnExpirationChanged());
        public ICommand SelectLineCommand => new RelayCommand(OnChartChecked);


        #endregion

        #region Methods

        /// <summary>
        /// Maps the five checked flags onto series visibility by index, so the model must already
        /// hold at least five series; before the first build the model is null and nothing happens.
        /// </summary>
        public void OnChartChecked()
        {        
            if (VolatilitySmile != null)
            {
                // The lock keeps OxyPlot from rendering while the visibility flags change.
                lock (VolatilitySmile.SyncRoot)
                {
                    (VolatilitySmile.Series[0] as LineSeries).IsVisible = CallBIVChecked;
                    (VolatilitySmile.Series[1] as LineSeries).IsVisible = CallAIVChecked;
                    (VolatilitySmile.Series[2] as LineSeries).IsVisible = PutBIVChecked;
                    (VolatilitySmile.Series[3] as LineSeries).IsVisible = PutAIVChecked;
                    (VolatilitySmile.Series[4] as LineSeries).IsVisible = TheoreticalIVChecked;
                }

                VolatilitySmile.InvalidatePlot(true);
            }
        }


        public void OnExpirationChanged()
        {
            // With no expirations the method stops before the extremes are reset, and the previous
            // chart stays as it is.
            if (OptionExpirations == null || OptionExpirations.Count() <= 0) return;

            MaxY = double.NegativeInfinity;
            MinY = double.PositiveInfinity;

            // With no current expiration or no strike list, the old chart is kept and MaxY/MinY
            // remain at the infinities.
            if (CurOptionExpiration == null || CurOptionExpiration.OptionTCodes == null) return;

            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Restores the default colors and rebuilds Lines before any series are created from
            // it, so colors assigned earlier are replaced on every rebuild.
            InitParams();

            // Clearing the model makes the block below always run, so every expiration change
            // produces a fresh PlotModel with empty series.
            VolatilitySmile = null;
			
            if (VolatilitySmile == null)
            {
                VolatilitySmile = new PlotModel();

                // Axes[0] is the bottom exercise-price axis and Axes[1] the left IV axis;
                // SetAxeRange addresses the IV axis by that index, so the order of these two Add
                // calls matters.
                VolatilitySmile.Axes.Add(new LinearAxis
                {
                    Position = AxisPosition.Bottom,
                    MajorGridlineStyle = LineStyle.Solid,
                    MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                    IsZoomEnabled = false,
                    IsPanEnabled = false,
                    TickStyle = TickStyle.None,
                });
                VolatilitySmile.Axes.Add(new LinearAxis
                {
                    Position = AxisPosition.Left,
                    MajorGridlineStyle = LineStyle.Solid,
                    MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255),
                    MaximumPadding = 0.4,
                    MinimumPadding = 0.4,
                    IsZoomEnabled = false,
                    IsPanEnabled = false,
                    TickStyle = TickStyle.None,
                });

                if (VolatilitySmile.Series.Count() != 0)
                {
                    VolatilitySmile.Series.Clear();
                }

                // One series per entry of Lines, so series i matches Lines[i] and the color and
                // visibility assignments by index depend on this order.
                foreach (var line in Lines)
                {
                    VolatilitySmile.Series.Add(new LineSeries()
                    {
                        Title = line,
                        MarkerType = MarkerType.Star,
                        LineStyle = LineStyle.Solid,
                        StrokeThickness = 1.5,
                    });
                }

                VolatilitySmile.IsLegendVisible = false;
                VolatilitySmile.PlotAreaBackground = OxyColor.Parse("#080023");
                VolatilitySmile.PlotAreaBorderColor = OxyColor.Parse("#160642");
                VolatilitySmile.TextColor = OxyColor.Parse(Colors.White.ToString());
                VolatilitySmile.Background = OxyColor.Parse("#080023");
                VolatilitySmile.TitleColor = OxyColor.Parse(Colors.White.ToString());
                VolatilitySmile.SubtitleColor = OxyColor.Parse(Colors.White.ToString());
                VolatilitySmile.Legends.Add(new Legend { LegendOrientation = LegendOrientation.Horizontal });

                (VolatilitySmile.Series[0] as LineSeries).Color = OxyColor.FromRgb(CallBIVColor.R, CallBIVColor.G, CallBIVColor.B);
                (VolatilitySmile.Series[0] as LineSeries).MarkerStroke = OxyColor.FromRgb(CallBIVColor.R, CallBIVColor.G, CallBIVColor.B);
                (VolatilitySmile.Series[1] as LineSeries).Color = OxyColor.FromRgb(CallAIVColor.R, CallAIVColor.G, CallAIVColor.B);
                (VolatilitySmile.Series[1] as LineSeries).MarkerStroke = OxyColor.FromRgb(CallAIVColor.R, CallAIVColor.G, CallAIVColor.B);
                (VolatilitySmile.Series[2] as LineSeries).Color = OxyColor.FromRgb(PutBIVColor.R, PutBIVColor.G, PutBIVColor.B);
                (VolatilitySmile.Series[2] as LineSeries).MarkerStroke = OxyColor.FromRgb(PutBIVColor.R, PutBIVColor.G, PutBIVColor.B);
                (VolatilitySmile.Series[3] as LineSeries).Color = OxyColor.FromRgb(PutAIVColor.R, PutAIVColor.G, PutAIVColor.B);
                (VolatilitySmile.Series[3] as LineSeries).MarkerStroke = OxyColor.FromRgb(PutAIVColor.R, PutAIVColor.G, PutAIVColor.B);
                (VolatilitySmile.Series[4] as LineSeries).Color = OxyColor.FromRgb(TheoreticalIVColor.R, TheoreticalIVColor.G, TheoreticalIVColor.B);
                (VolatilitySmile.Series[4] as LineSeries).MarkerStroke = OxyColor.FromRgb(TheoreticalIVColor.R, TheoreticalIVColor.G, TheoreticalIVColor.B);
            }

            // Points are added under the model's lock so a render cannot read a series while it is
            // being filled.
            lock (VolatilitySmile.SyncRoot)
            {
                // Each strike adds one point to every series. IVs are scaled to percent and
                // rounded: a BidIV of 0.23456 becomes 23.456 and then 23.46. The theoretical value
                // is taken from the call side only.
                for (int i = 0; i < CurOptionExpiration.OptionTCodes.Count; i++)
                {
                    var exerciseprice = CurOptionExpiration.OptionTCodes[i].ExercisePrice;
                    var callbid = Math.Round(CurOptionExpiration.OptionTCodes[i].COptionCode.BidIV * 100, RoundDecimals, MidpointRounding.AwayFromZero);
                    var callask = Math.Round(CurOptionExpiration.OptionTCodes[i].COptionCode.AskIV * 100, RoundDecimals, MidpointRounding.AwayFromZero);
                    var putbid = Math.Round(CurOptionExpiration.OptionTCodes[i].POptionCode.BidIV * 100, RoundDecimals, MidpointRounding.AwayFromZero);
                    var putask = Math.Round(CurOptionExpiration.OptionTCodes[i].POptionCode.AskIV * 100, RoundDecimals, MidpointRounding.AwayFromZero);
                    var theoretical = Math.Round(CurOptionExpiration.OptionTCodes[i].COptionCode.TheoreticalIV * 100, RoundDecimals, MidpointRounding.AwayFromZero);

                    #region Populate Chart Data

                    (VolatilitySmile.Series[0] as LineSeries).Points.Add(new DataPoint(exerciseprice, callbid));
                    (VolatilitySmile.Series[1] as LineSeries).Points.Add(new DataPoint(exerciseprice, callask));
                    (VolatilitySmile.Series[2] as LineSeries).Points.Add(new DataPoint(exerciseprice, putbid));
                    (VolatilitySmile.Series[3] as LineSeries).Points.Add(new DataPoint(exerciseprice, putask));
                    (VolatilitySmile.Series[4] as LineSeries).Points.Add(new DataPoint(exerciseprice, theoretical));

                    #endregion

                    #region Calculate min max

                    // The extremes cover all five values of the strike, including those of series
                    // that are currently hidden.
                    if (callbid > MaxY) MaxY = callbid;
                    if (callask > MaxY) MaxY = callask;
                    if (putbid > MaxY) MaxY = putbid;
                    if (putask > MaxY) MaxY = putask;
                    if (theoretical > MaxY) MaxY = theoretical;

                    if (callbid < MinY) MinY = callbid;
                    if (callask < MinY) MinY = callask;
                    if (putbid < MinY) MinY = putbid;
                    if (putask < MinY) MinY = putask;
                    if (theoretical < MinY) MinY = theoretical;
                    #endregion
                }
            }

            #region Set Axe Range
            // Runs after the loop because it needs the final MaxY and MinY.
            SetAxeRange();
            #endregion

            // Applies the current checked flags to the newly created series, which are all visible
            // by default.
            OnChartChecked();

            VolatilitySmile.InvalidatePlot(true);
        }

        /// <summary>
        /// A null option class leaves the expirations, the selection and the chart unchanged.
        /// </summary>
        public void UpdateExpirations(OROptionClass optionClass)
        {
            if (optionClass == null) return;

            // Invoke is synchronous, so the collection and the selection are replaced on the UI
            // thread before the chart is rebuilt on the calling thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                OptionExpirations = new ObservableCollection<OROptionExpiration>(optionClass.OptionExpirations);
                // An empty expiration list leaves CurOptionExpiration null, and
                // OnExpirationChanged then returns early.
                CurOptionExpiration = OptionExpirations?.FirstOrDefault();
            }));

            OnExpirationChanged();
        }

        /// <summary>
        /// The order of these Add calls fixes the series indices 0 to 4 that the other methods use.
        /// </summary>
        public void SetLinesName()
        {
            Lines = new List<string>();
            CallBIVName = "Call_Bid_IV";
            CallAIVName = "Call_Ask_IV";
            PutBIVName = "Put_Bid_IV";
            PutAIVName = "Put_Ask_IV";
            TheoreticalIVName = "Theoretical_IV";
            Lines.Add(CallBIVName);
            Lines.Add(CallAIVName);
            Lines.Add(PutBIVName);
            Lines.Add(PutAIVName);
            Lines.Add(TheoreticalIVName);
        }

        /// <summary>
        /// Turns all five series on; SetContainer calls this after the first rebuild, so a second
        /// OnExpirationChanged follows to apply it.
        /// </summary>
        public void InitChecks()
        {
            CallBIVChecked = true;
            CallAIVChecked = true;
            PutBIVChecked = true;
            PutAIVChecked = true;
            TheoreticalIVChecked = true;
        }

        public void InitColors()
        {
            CallBIVColor = Colors.Wheat;
            CallAIVColor = Colors.Yellow;
            PutBIVColor = Colors.Green;
            PutAIVColor = Colors.Blue;
            TheoreticalIVColor = Colors.Red;
        }

        public void InitParams()
        {
            InitColors();
            SetLinesName();
        }

        /// <summary>
        /// Sets the left axis step and bounds from MaxY and MinY, keeping at least MinRange of
        /// margin around the data.
        /// </summary>
        private void SetAxeRange()
        {
            // A flat curve gives no span to divide, so the step is taken from the value itself.
            if (MaxY == MinY)
            {
                // All values are zero: the step is 0.01 and the axis runs from -0.01 to 0.01.
                if (MaxY == 0)
                {
                    VolatilitySmile.Axes[1].MajorStep = MinRange;
                    VolatilitySmile.Axes[1].Maximum = MinRange;
                    VolatilitySmile.Axes[1].Minimum = -MinRange;
                }
                else
                {
                    // For example, a flat curve at 25 gives a step of 25 and an axis from 0 to 50.
                    // A flat curve at 0.005 gives a step of 0.01 and an axis from -0.005 to 0.015.
                    VolatilitySmile.Axes[1].MajorStep = Math.Max(MinRange, Math.Abs(MaxY));
                    VolatilitySmile.Axes[1].Maximum = MaxY + VolatilitySmile.Axes[1].MajorStep;
                    VolatilitySmile.Axes[1].Minimum = MaxY - VolatilitySmile.Axes[1].MajorStep;
                }
                return;
            }

            // For example, with MaxY 30 and MinY 20 the span is 10 and the step is 2.5. A span of
            // 0.01 gives 0.0025, which rounds to 0.
            var divisor = Math.Round(Math.Abs(MaxY - MinY) / ArrayLength, RoundDecimals, MidpointRounding.AwayFromZero);

            // A step that rounds to zero is replaced by MinRange so the axis still has a nonzero
            // step.
            if (divisor <= 0)
            {
                VolatilitySmile.Axes[1].MajorStep = MinRange;
            }
            else
            {
                VolatilitySmile.Axes[1].MajorStep = divisor;
            }

            // With the 30/20 example the axis runs from 17.5 to 32.5; if the step were smaller
            // than MinRange, the MinRange margin would be used instead.
            VolatilitySmile.Axes[1].Maximum = Math.Max(MaxY + VolatilitySmile.Axes[1].MajorStep, MaxY + MinRange);
            VolatilitySmile.Axes[1].Minimum = Math.Min(MinY - VolatilitySmile.Axes[1].MajorStep, MinY - MinRange);
        }

        /// <summary>
        /// If the container is not an OptionRiskManager, or it has no option manager or selected
        /// class, UpdateExpirations does nothing. The chart is then built only when expirations
        /// were already set.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);

            OROptionClass optionClass = (Container as OptionRiskManager)?.OptionManager?.SelOptionClass;
            UpdateExpirations(optionClass);
            InitChecks();
            OnExpirationChanged();
        }

        #endregion
    }
}
