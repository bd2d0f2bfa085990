/*
 * Draws a chart of volatility series computed from the daily open, high, low and close prices of
 * the underlying of the selected option expiration, one line per rolling window of 5, 10, 20, 45,
 * 90, 120, 252 and 300 bars. SetContainer sets a default date range and estimator, then hands the
 * container's selected option class to UpdateExpirations, which fills the expiration list on the
 * UI thread and calls OnExpirationChanged. OnExpirationChanged fetches daily K-lines, rebuilds the
 * PlotModel with eight series, fills each series from RealizedVolCalculator, tracks MaxY and MinY,
 * and lets UpdateAxisY scale the left axis. OnChartChecked shows or hides series by index from the
 * checkbox flags. The periods array, Lines, the colors and the checked flags are matched to series
 * purely by position, so their order must stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using OxyPlot.Legends;
using OxyPlot;
using OxyPlot.Series;
using OxyPlot.Axes;
using System.Windows.Media;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using IUV.Core;
using SELLAFEN.CalculateModule;
 

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// Bindable properties are stored through the base class's GetValue and SetValue accessors,
    /// keyed by the property expression.
    /// </summary>
    public class ORSubjectHistoryVolatility : Region
    {
        #region Prop.
        /// <summary>
        /// Line names are assigned in SetLinesName; the same strings are copied into Lines and
        /// become the series titles.
        /// </summary>
        public string RealizedVolFiveName
        {
            get { return GetValue<string>(() => RealizedVolFiveName); }
            set { SetValue(() => RealizedVolFiveName, value); }
        }
        public string RealizedVolTenName
        {
            get { return GetValue<string>(() => RealizedVolTenName); }
            set { SetValue(() => RealizedVolTenName, value); }
        }
        public string RealizedVolTwentyName
        {
            get { return GetValue<string>(() => RealizedVolTwentyName); }
            set { SetValue(() => RealizedVolTwentyName, value); }
        }
        public string RealizedVolFortyFiveName
        {
            get { return GetValue<string>(() => RealizedVolFortyFiveName); }
            set { SetValue(() => RealizedVolFortyFiveName, value); }
        }
        public string RealizedVolNintyName
        {
            get { return GetValue<string>(() => RealizedVolNintyName); }
            set { SetValue(() => RealizedVolNintyName, value); }
        }
        public string RealizedVolOneTwentyName
        {
            get { return GetValue<string>(() => RealizedVolOneTwentyName); }
            set { SetValue(() => RealizedVolOneTwentyName, value); }
        }
        public string RealizedVolTwoTwentyFiveName
        {
            get { return GetValue<string>(() => RealizedVolTwoTwentyFiveName); }
            set { SetValue(() => RealizedVolTwoTwentyFiveName, value); }
        }
        public string RealizedVolThreeHundredName
        {
            get { return GetValue<string>(() => RealizedVolThreeHundredName); }
            set { SetValue(() => RealizedVolThreeHundredName, value); }
        }

        public double RealizedVolFiveData
        {
            get { return GetValue<double>(() => RealizedVolFiveData); }
            set { SetValue(() => RealizedVolFiveData, value); }
        }
        public double RealizedVolTenData
        {
            get { return GetValue<double>(() => RealizedVolTenData); }
            set { SetValue(() => RealizedVolTenData, value); }
        }
        public double RealizedVolTwentyData
        {
            get { return GetValue<double>(() => RealizedVolTwentyData); }
            set { SetValue(() => RealizedVolTwentyData, value); }
        }
        public double RealizedVolFortyFiveData
        {
            get { return GetValue<double>(() => RealizedVolFortyFiveData); }
            set { SetValue(() => RealizedVolFortyFiveData, value); }
        }
        public double RealizedVolNintyData
        {
            get { return GetValue<double>(() => RealizedVolNintyData); }
            set { SetValue(() => RealizedVolNintyData, value); }
        }
        public double RealizedVolOneTwentyData
        {
            get { return GetValue<double>(() => RealizedVolOneTwentyData); }
            set { SetValue(() => RealizedVolOneTwentyData, value); }
        }
        public double RealizedVolTwoTwentyFiveData
        {
            get { return GetValue<double>(() => RealizedVolTwoTwentyFiveData); }
            set { SetValue(() => RealizedVolTwoTwentyFiveData, value); }
        }
        public double RealizedVolThreeHundredData
        {
            get { return GetValue<double>(() => RealizedVolThreeHundredData); }
            set { SetValue(() => RealizedVolThreeHundredData, value); }
        }

        /// <summary>
        /// Each flag drives the visibility of the series at the same position, but only when
        /// OnChartChecked runs. InitChecks sets every flag to true on each chart rebuild.
        /// </summary>
        public bool RealizedVolFiveChecked
        {
            get { return GetValue<bool>(() => RealizedVolFiveChecked); }
            set { SetValue(() => RealizedVolFiveChecked, value); }
        }
        public bool RealizedVolTenChecked
        {
            get { return GetValue<bool>(() => RealizedVolTenChecked); }
            set { SetValue(() => RealizedVolTenChecked, value); }
        }
        public bool RealizedVolTwentyChecked
        {
            get { return GetValue<bool>(() => RealizedVolTwentyChecked); }
            set { SetValue(() => RealizedVolTwentyChecked, value); }
        }
        public bool RealizedVolFortyFiveChecked
        {
            get { return GetValue<bool>(() => RealizedVolFortyFiveChecked); }
            set { SetValue(() => RealizedVolFortyFiveChecked, value); }
        }
        public bool RealizedVolNintyChecked
        {
            get { return GetValue<bool>(() => RealizedVolNintyChecked); }
            set { SetValue(() => RealizedVolNintyChecked, value); }
        }
        public bool RealizedVolOneTwentyChecked
        {
            get { return GetValue<bool>(() => RealizedVolOneTwentyChecked); }
            set { SetValue(() => RealizedVolOneTwentyChecked, value); }
        }
        public bool RealizedVolTwoTwentyFiveChecked
        {
            get { return GetValue<bool>(() => RealizedVolTwoTwentyFiveChecked); }
            set { SetValue(() => RealizedVolTwoTwentyFiveChecked, value); }
        }
        public bool RealizedVolThreeHundredChecked
        {
            get { return GetValue<bool>(() => RealizedVolThreeHundredChecked); }
            set { SetValue(() => RealizedVolThreeHundredChecked, value); }
        }

        /// <summary>
        /// Applied to the series only while the chart is being rebuilt. Just the R, G and B
        /// channels are copied, so any alpha is dropped, and InitColors restores these defaults on
        /// every rebuild.
        /// </summary>
        public Color RealizedVolFiveColor
        {
            get { return GetValue<Color>(() => RealizedVolFiveColor); }
            set { SetValue(() => RealizedVolFiveColor, value); }
        }
        public Color RealizedVolTenColor
        {
            get { return GetValue<Color>(() => RealizedVolTenColor); }
            set { SetValue(() => RealizedVolTenColor, value); }
        }
        public Color RealizedVolTwentyColor
        {
            get { return GetValue<Color>(() => RealizedVolTwentyColor); }
            set { SetValue(() => RealizedVolTwentyColor, value); }
        }
        public Color RealizedVolFortyFiveColor
        {
            get { return GetValue<Color>(() => RealizedVolFortyFiveColor); }
            set { SetValue(() => RealizedVolFortyFiveColor, value); }
        }
        public Color RealizedVolNintyColor
        {
            get { return GetValue<Color>(() => RealizedVolNintyColor); }
            set { SetValue(() => RealizedVolNintyColor, value); }
        }
        public Color RealizedVolOneTwentyColor
        {
            get { return GetValue<Color>(() => RealizedVolOneTwentyColor); }
            set { SetValue(() => RealizedVolOneTwentyColor, value); }
        }
        public Color RealizedVolTwoTwentyFiveColor
        {
            get { return GetValue<Color>(() => RealizedVolTwoTwentyFiveColor); }
            set { SetValue(() => RealizedVolTwoTwentyFiveColor, value); }
        }
        public Color RealizedVolThreeHundredColor
        {
            get { return GetValue<Color>(() => RealizedVolThreeHundredColor); }
            set { SetValue(() => RealizedVolThreeHundredColor, value); }
        }

        /// <summary>
        /// Filled by SetLinesName, with one series created per entry in list order. The code
        /// addresses Series[0] through Series[7] directly, so this list needs at least eight
        /// entries.
        /// </summary>
        public List<string> Lines
        {
            get { return GetValue<List<string>>(() => Lines); }
            private set { SetValue(() => Lines, value); }
        }
        /// <summary>
        /// Replaced on the dispatcher thread by UpdateExpirations. CurOptionExpiration defaults to
        /// its first element.
        /// </summary>
        public ObservableCollection<OROptionExpiration> OptionExpirations
        {
            get { return GetValue<ObservableCollection<OROptionExpiration>>(() => OptionExpirations); }
            set { SetValue(() => OptionExpirations, value); }
        }
        /// <summary>
        /// Its UnderlyingCode supplies the subject code and market code for the quote request. If
        /// it is null, or has null OptionTCodes, the chart is left as it was.
        /// </summary>
        public OROptionExpiration CurOptionExpiration
        {
            get { return GetValue<OROptionExpiration>(() => CurOptionExpiration); }
            set { SetValue(() => CurOptionExpiration, value); }
        }
        /// <summary>
        /// StartDate and EndDate bound the K-line request. Each is formatted as yyyyMMdd digits and
        /// parsed to a long. If either has a year before 1990, as an unset DateTime does, both are
        /// reset to the span from 150 days ago to yesterday.
        /// </summary>
        public DateTime StartDate
        {
            get { return GetValue<DateTime>(() => StartDate); }
            set { SetValue(() => StartDate, value); }
        }
        public DateTime EndDate
        {
            get { return GetValue<DateTime>(() => EndDate); }
            set { SetValue(() => EndDate, value); }
        }
        /// <summary>
        /// Passed to RealizedVolCalculator as the estimator choice; SetContainer sets it to
        /// ClosePriceSigma.
        /// </summary>
        public LFHVEstimator CalcType
        {
            get { return GetValue<LFHVEstimator>(() => CalcType); }
            set { SetValue(() => CalcType, value); }
        }
        public int RlzNum
        {
            get { return GetValue<int>(() => RlzNum); }
            set { SetValue(() => RlzNum, value); }
        }
					
        /// <summary>
        /// A new model is built on each successful OnExpirationChanged call. Axes[0] is the date
        /// axis and Axes[1] the value axis, and UpdateAxisY depends on that order.
        /// </summary>
        public PlotModel SubjectHistoryVolatility
        {
            get { return GetValue<PlotModel>(() => SubjectHistoryVolatility); }
            private set { SetValue(() => SubjectHistoryVolatility, value); }
        }        
        /// <summary>
        /// MaxY and MinY live in plain fields rather than the GetValue store. OnExpirationChanged
        /// resets them to infinities and widens them as points are added; UpdateAxisY reads them.
        /// </summary>
        public double MaxY
        {
            get { return _maximumY; }
            set { _maximumY = value; }
        }
        public double MinY
        {
            get { return _minimumY; }
            set { _minimumY = value; }
        }
        /// <summary>
        /// Set by UpdateExpirations, which compares the UnderlyingMonth of the first two
        /// expirations.
        /// </summary>
        public bool isCommodity
        {
            get { return GetValue<bool>(() => isCommodity); }
            set { SetValue(() => isCommodity, value); }
        }
        #endregion
        #region Command
        /// <summary>
        /// Each get builds a new RelayCommand around the handler.
        /// </summary>
        [JsonIgnore]
        public ICommand OptionExpirationSelectedCommand
        {
            get { return new RelayCommand(new Action(OnOptionExpirationSelected)); }
        }
        public ICommand SelectLineCommand
        {
            get { return new RelayCommand(new Action(OnChartChecked)); }
        }
        #endregion
        
        #region Method		
		/// <summary>
		/// Rebuilds the whole chart for CurOptionExpiration. It fetches daily bars, builds a fresh
		/// PlotModel, and computes one volatility series per window in periods. Early returns leave
		/// the previous chart untouched.
		/// </summary>
		public void OnExpirationChanged()
        {            
            // With no expirations loaded, it returns before MaxY and MinY are reset.
            if (OptionExpirations == null || OptionExpirations.Count() <= 0) 
                return;

            // The infinity sentinels let the first plotted value set both bounds.
            MaxY = double.NegativeInfinity;
            MinY = double.PositiveInfinity;

            if (CurOptionExpiration == null || CurOptionExpiration.OptionTCodes == null)
                return;            

            Stopwatch sw = new Stopwatch();
            sw.Start();

            IList<KLineInfo> listLine = null;
            // Catches an unset range, so the first load always has a window to query.
            if (StartDate.Year < 1990 || EndDate.Year < 1990)
            {
                StartDate = DateTime.Now.AddDays(-150);
                EndDate = DateTime.Now.AddDays(-1);
            }
            try
            {
                // Any exception from the quote adapter is swallowed, leaving listLine null. The
                // null check below then returns without changing the chart.
                listLine = IuvContext.QuoteAdapter.GetKLineByRange(CurOptionExpiration.UnderlyingCode.SubjectCode.ToUpper(), CurOptionExpiration.UnderlyingCode.MarketCode, long.Parse(StartDate.ToString("yyyyMMdd")), long.Parse(EndDate.ToString("yyyyMMdd")), KLinePeriod.Daily);
            }
            catch (System.Exception)
            {
            }
            if (listLine == null || listLine.Count < 1)
                return;

            StringBuilder clspri = new StringBuilder();
            StringBuilder dt = new StringBuilder();
            StringBuilder oppri = new StringBuilder();
            StringBuilder hipri = new StringBuilder();
            StringBuilder lopri = new StringBuilder();
            foreach (KLineInfo kLineInfo in listLine)
            {
                clspri.Append(kLineInfo.ClosePrice + ";");
                dt.Append(kLineInfo.DateTime + ";");
                oppri.Append(kLineInfo.OpenPrice + ";");
                hipri.Append(kLineInfo.HighPrice + ";");
                lopri.Append(kLineInfo.LowPrice + ";");
            }
            
            // The window lengths in bars. The position of each period in this array is the index
            // of the series it fills.
            int[] periods = { 5, 10, 20, 45, 90, 120, 252, 300 };
            // Resets checks, colors and names before the series are created. Any earlier changes
            // to these properties are overwritten on every rebuild.
            InitParams();
            SubjectHistoryVolatility = null;
            if (SubjectHistoryVolatility == null)
            {
				// A fresh model means the new series start with no points, so data from a previous
				// expiration is never appended to.
				SubjectHistoryVolatility = new PlotModel();
                // The date axis spans exactly the first to the last bar date returned.
                double min = DateTimeAxis.ToDouble(listLine.Min(x => x.DateTime));
                double max = DateTimeAxis.ToDouble(listLine.Max(x => x.DateTime));
                // Zoom and pan are disabled on both axes. The value axis range is instead set
                // explicitly by UpdateAxisY.
                var axis2 = new DateTimeAxis { Position = AxisPosition.Bottom, Minimum = min, Maximum = max, StringFormat = "yyyyMMdd", MajorGridlineStyle = LineStyle.Solid, MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255), IsZoomEnabled = false, IsPanEnabled = false, TickStyle = TickStyle.None };
                SubjectHistoryVolatility.Axes.Add(axis2);
                var axis3 = new LinearAxis { Position = AxisPosition.Left, MajorGridlineStyle = LineStyle.Solid, MajorGridlineColor = OxyColor.FromArgb(40, 255, 255, 255), MaximumPadding = 0.3, MinimumPadding = 0.3, IsZoomEnabled = false, IsPanEnabled = false, TickStyle = TickStyle.None };
                SubjectHistoryVolatility.Axes.Add(axis3);
                // The series are created in Lines order, which the color assignments below and the
                // periods loop rely on.
                foreach (var Line in Lines)
                {
                    SubjectHistoryVolatility.Series.Add(new LineSeries
                    {
                        Title = Line,
                        MarkerType = MarkerType.None,
                        LineStyle = LineStyle.Solid,
                        StrokeThickness = 1.5
                    });
                }
                SubjectHistoryVolatility.IsLegendVisible = false;
                SubjectHistoryVolatility.PlotAreaBackground = OxyColor.Parse("#383838");
                SubjectHistoryVolatility.PlotAreaBorderColor = OxyColor.Parse("#383838");
                SubjectHistoryVolatility.TextColor = OxyColor.Parse(Colors.White.ToString());
                SubjectHistoryVolatility.Background = OxyColor.Parse("#383838");
                SubjectHistoryVolatility.TitleColor = OxyColor.Parse(Colors.White.ToString());
                SubjectHistoryVolatility.SubtitleColor = OxyColor.Parse(Colors.White.ToString());
                // The legend is configured here but hidden by IsLegendVisible above.
                SubjectHistoryVolatility.Legends.Add(new Legend { LegendOrientation = LegendOrientation.Horizontal });
                (SubjectHistoryVolatility.Series[0] as LineSeries).Color = OxyColor.FromRgb(RealizedVolFiveColor.R, RealizedVolFiveColor.G, RealizedVolFiveColor.B);
                (SubjectHistoryVolatility.Series[1] as LineSeries).Color = OxyColor.FromRgb(RealizedVolTenColor.R, RealizedVolTenColor.G, RealizedVolTenColor.B);
                (SubjectHistoryVolatility.Series[2] as LineSeries).Color = OxyColor.FromRgb(RealizedVolTwentyColor.R, RealizedVolTwentyColor.G, RealizedVolTwentyColor.B);
                (SubjectHistoryVolatility.Series[3] as LineSeries).Color = OxyColor.FromRgb(RealizedVolFortyFiveColor.R, RealizedVolFortyFiveColor.G, RealizedVolFortyFiveColor.B);
                (SubjectHistoryVolatility.Series[4] as LineSeries).Color = OxyColor.FromRgb(RealizedVolNintyColor.R, RealizedVolNintyColor.G, RealizedVolNintyColor.B);
                (SubjectHistoryVolatility.Series[5] as LineSeries).Color = OxyColor.FromRgb(RealizedVolOneTwentyColor.R, RealizedVolOneTwentyColor.G, RealizedVolOneTwentyColor.B);
                (SubjectHistoryVolatility.Series[6] as LineSeries).Color = OxyColor.FromRgb(RealizedVolTwoTwentyFiveColor.R, RealizedVolTwoTwentyFiveColor.G, RealizedVolTwoTwentyFiveColor.B);
                (SubjectHistoryVolatility.Series[7] as LineSeries).Color = OxyColor.FromRgb(RealizedVolThreeHundredColor.R, RealizedVolThreeHundredColor.G, RealizedVolThreeHundredColor.B);
            }
            // The date axis bounds are reapplied from the bar dates. A failure is logged rather
            // than thrown, so the series still get filled.
            var fromDateCalc = DateTimeAxis.ToDouble(listLine.Min(x => x.DateTime));
            var toDateCalc = DateTimeAxis.ToDouble(listLine.Max(x => x.DateTime));
            try
            {
                SubjectHistoryVolatility.Axes[0].Minimum = fromDateCalc;
                SubjectHistoryVolatility.Axes[0].Maximum = toDateCalc;
            }
            catch (Exception e)
            {
                UcfContext.LogDebug("Update dateTimeAxis error:" + e.ToString(), null);
            }

            // Advanced once per period, so the period at position k fills Series[k].
            int seriesIndex = 0;
            foreach (var pd in periods)
            {
                List<double> volcalc = new List<double>();
                // Open, close, high and low prices are passed as four parallel lists in bar order,
                // together with the window length, the chosen estimator and the constant 245.
                volcalc = RealizedVolCalculator.GetLowFreqHisVol(listLine.Select(x => (double)x.OpenPrice).ToList(), listLine.Select(x => (double)x.ClosePrice).ToList(), listLine.Select(x => (double)x.HighPrice).ToList(), listLine.Select(x => (double)x.LowPrice).ToList(), pd, CalcType, 245);
                StringBuilder vol = new StringBuilder();
                foreach (var v in volcalc)
                {
                    vol.Append(v + ";");
                }
                List<DateTime> dateList = new List<DateTime>();
                for (int i = 0; i < volcalc.Count; i++)
                {
                    // The returned values are aligned to the end of the bar list. For example,
                    // with 100 bars and 81 values the offset is 19, so volcalc[0] is dated at
                    // listLine[19] and the last value at the last bar. A negative offset is
                    // clamped to zero.
                    int index = listLine.Count - volcalc.Count;
                    if (index < 0) index = 0;
                    dateList.Add(listLine[i + index].DateTime);
                }
                // Points are added while holding the model's SyncRoot, the same lock
                // OnChartChecked takes when changing visibility.
                lock (this.SubjectHistoryVolatility.SyncRoot)
                {
                    for (int i = 0; i < volcalc.Count; i++)
                    {
                        // Values are scaled by 100 and rounded to two decimals, half away from
                        // zero. For example, 0.23456 becomes 23.46, and that value also updates
                        // MaxY and MinY.
                        double vv = Math.Round(volcalc[i]*100, _numOfDecimalDigits, MidpointRounding.AwayFromZero);
                        ((LineSeries)SubjectHistoryVolatility.Series[seriesIndex]).Points.Add(new DataPoint(DateTimeAxis.ToDouble(dateList[i]), vv));
                        if (MaxY < vv) MaxY = vv;
                        if (MinY > vv) MinY = vv;
                    }
                }
                seriesIndex++;
            }         
            // The value axis is scaled only after all eight series are filled, so the range covers
            // every window.
            UpdateAxisY();
            SubjectHistoryVolatility.InvalidatePlot(true);
        }
        /// <summary>
        /// Copies the eight checked flags onto the series at the same positions and redraws. It
        /// does nothing before a chart exists.
        /// </summary>
        public void OnChartChecked()
        {
            if (SubjectHistoryVolatility != null)
            {
                lock (this.SubjectHistoryVolatility.SyncRoot)
                {
                    (SubjectHistoryVolatility.Series[0] as LineSeries).IsVisible = RealizedVolFiveChecked;                
				    (SubjectHistoryVolatility.Series[1] as LineSeries).IsVisible = RealizedVolTenChecked;
				    (SubjectHistoryVolatility.Series[2] as LineSeries).IsVisible = RealizedVolTwentyChecked;
				    (SubjectHistoryVolatility.Series[3] as LineSeries).IsVisible = RealizedVolFortyFiveChecked;
				    (SubjectHistoryVolatility.Series[4] as LineSeries).IsVisible = RealizedVolNintyChecked;
			 	    (SubjectHistoryVolatility.Series[5] as LineSeries).IsVisible = RealizedVolOneTwentyChecked;				    
	                (SubjectHistoryVolatility.Series[6] as LineSeries).IsVisible = RealizedVolTwoTwentyFiveChecked;
                    (SubjectHistoryVolatility.Series[7] as LineSeries).IsVisible = RealizedVolThreeHundredChecked;
                }                        
                SubjectHistoryVolatility.InvalidatePlot(true);
            }			
        }
        #endregion
        #region Private Method
        /// <summary>
        /// Loads the expirations of an option class and selects the first one. Dispatcher.Invoke
        /// runs synchronously, so the collection and selection are in place before
        /// OnExpirationChanged reads them. A null class leaves everything unchanged.
        /// </summary>
        public void UpdateExpirations(OROptionClass optionClass)
        {            
            if (optionClass == null) return;
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                this.OptionExpirations = new ObservableCollection<OROptionExpiration>(optionClass.OptionExpirations);
                this.CurOptionExpiration = this.OptionExpirations?.FirstOrDefault();
            }));
            OnExpirationChanged();
            // isCommodity is true only when there are at least two expirations and the first two
            // have different UnderlyingMonth values. One or zero expirations give false.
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
            else {
                isCommodity = false;
            }
        }
        /// <summary>
        /// Turns every line on; InitParams calls it on each chart rebuild.
        /// </summary>
        public void InitChecks()
        {
            RealizedVolFiveChecked = true;
            RealizedVolTenChecked = true;
            RealizedVolTwentyChecked = true;
            RealizedVolFortyFiveChecked = true;
            RealizedVolNintyChecked = true;
            RealizedVolOneTwentyChecked = true;
            RealizedVolTwoTwentyFiveChecked = true;
            RealizedVolThreeHundredChecked = true;
        }
        /// <summary>
        /// The default per-window colors, listed in the same order as periods.
        /// </summary>
        public void InitColors()
        {
            RealizedVolFiveColor = Colors.Yellow;
            RealizedVolTenColor = Colors.Red;
            RealizedVolTwentyColor = Colors.Green;
            RealizedVolFortyFiveColor = Colors.Purple;
            RealizedVolNintyColor = Colors.Orange;
            RealizedVolOneTwentyColor = Colors.Wheat;
            RealizedVolTwoTwentyFiveColor = Colors.Blue;
            RealizedVolThreeHundredColor = Colors.Brown;
        }
        /// <summary>
        /// Rebuilds Lines from scratch with the eight names in window order. That order is the
        /// order in which series are created.
        /// </summary>
        public void SetLinesName()
        {
            Lines = new List<string>();
            RealizedVolFiveName = "Subject_HV_5";
            RealizedVolTenName = "Subject_HV_10";
            RealizedVolTwentyName = "Subject_HV_20";
            RealizedVolFortyFiveName = "Subject_HV_45";
            RealizedVolNintyName = "Subject_HV_90";
            RealizedVolOneTwentyName = "Subject_HV_120";
            RealizedVolTwoTwentyFiveName = "Subject_HV_252";
            RealizedVolThreeHundredName = "Subject_HV_300";
            Lines.Add(RealizedVolFiveName);
            Lines.Add(RealizedVolTenName);
            Lines.Add(RealizedVolTwentyName);
            Lines.Add(RealizedVolFortyFiveName);
            Lines.Add(RealizedVolNintyName);
            Lines.Add(RealizedVolOneTwentyName);
            Lines.Add(RealizedVolTwoTwentyFiveName);
            Lines.Add(RealizedVolThreeHundredName);
        }
        /// <summary>
        /// Checks, colors and names are reset together, and names last, because Lines must exist
        /// before the series loop runs.
        /// </summary>
        public void InitParams()
        {
            InitChecks();
            InitColors();
            SetLinesName();
        }		
        /// <summary>
        /// Bound through OptionExpirationSelectedCommand, so choosing an expiration redraws the
        /// chart for the current CurOptionExpiration.
        /// </summary>
        private void OnOptionExpirationSelected()
        {
            OnExpirationChanged();
        }
        #endregion
        #region Overrides of UcfView
        /// <summary>
        /// Sets defaults before loading data: a 150-day range ending yesterday and the
        /// ClosePriceSigma estimator. The option class is read through null-conditional access, so
        /// a container of another type yields null and UpdateExpirations returns at once.
        /// OnExpirationChanged then runs again and returns early if no expirations were loaded.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
            StartDate = DateTime.Now.AddDays(-150);
            EndDate = DateTime.Now.AddDays(-1);
            CalcType = LFHVEstimator.ClosePriceSigma;
            var optionClass = (this.Container as OptionRiskManager)?.OptionManager?.SelOptionClass;
            UpdateExpirations(optionClass);
            OnExpirationChanged();
        }
        #endregion
        
        #region Private Attr.
        /// <summary>
        /// The value-axis span is divided into this many major steps.
        /// </summary>
        private int _majorStepDivideValue = 4;
        /// <summary>
        /// Decimal places used both for plotted values and for the computed major step.
        /// </summary>
        private int _numOfDecimalDigits = 2;
        /// <summary>
        /// The smallest major step and padding allowed on the value axis, in the same units as the
        /// plotted values.
        /// </summary>
        private double _minimumYPadding = 0.01;
        private double _maximumY;
        private double _minimumY;
        #endregion

        /// <summary>
        /// Sets Axes[1] from MaxY and MinY, padding by one major step on each side. Example: MaxY
        /// 30 and MinY 10 give a step of 20/4 = 5, so the axis runs from 5 to 35. A single nonzero
        /// value such as 20 gives a step of 20 and a range of 0 to 40. All zeros give ±0.01 with
        /// step 0.01.
        /// </summary>
        private void UpdateAxisY()
        {
            if (this.MaxY == this.MinY)
            {
                if (this.MaxY == 0)
                {
                    SubjectHistoryVolatility.Axes[1].MajorStep = _minimumYPadding;
                    SubjectHistoryVolatility.Axes[1].Maximum = _minimumYPadding;
                    SubjectHistoryVolatility.Axes[1].Minimum = -_minimumYPadding;
                }
                else
                {
                    this.SubjectHistoryVolatility.Axes[1].MajorStep = Math.Max(_minimumYPadding, Math.Abs(MaxY));
                    SubjectHistoryVolatility.Axes[1].Maximum = MaxY + SubjectHistoryVolatility.Axes[1].MajorStep;
                    SubjectHistoryVolatility.Axes[1].Minimum = MaxY - SubjectHistoryVolatility.Axes[1].MajorStep;
                }
            }
            else
            {
                // Rounding can make the step zero when the spread is tiny. A spread of 0.01 gives
                // 0.0025, which rounds to 0 and falls back to _minimumYPadding.
                double majorStep = Math.Round(Math.Abs(MaxY - MinY) / _majorStepDivideValue, _numOfDecimalDigits, MidpointRounding.AwayFromZero);
                if (majorStep <= 0)
                {
                    this.SubjectHistoryVolatility.Axes[1].MajorStep = _minimumYPadding;
                }
                else
                {
                    this.SubjectHistoryVolatility.Axes[1].MajorStep = majorStep;
                }
                // The chosen step is positive and rounded to two decimals, so it is at least 0.01.
                // The Math.Max and Math.Min therefore pick the step-based bounds.
                this.SubjectHistoryVolatility.Axes[1].Maximum = Math.Max(MaxY + SubjectHistoryVolatility.Axes[1].MajorStep, MaxY + _minimumYPadding);
                this.SubjectHistoryVolatility.Axes[1].Minimum = Math.Min(MinY - SubjectHistoryVolatility.Axes[1].MajorStep, MinY - _minimumYPadding);
            }
        }
    }
}
