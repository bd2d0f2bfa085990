/*
 * Stress-tests the held option portfolio for one expiration month or all months. It builds two
 * grids of percentage moves, one for the underlying price and one for implied volatility, from the
 * saved parameter settings. For every pair of moves it sums the resulting profit-or-loss change
 * and draws the results as an OxyPlot heat map. When the container is attached, the flow is
 * `SetContainer` → `Init` (load settings, build grids) → `UpdateExpirations` (copy months, add the
 * all-months summary, collect held positions) → `OnStartTest`. `OnStartTest` fills the chart by
 * calling `CalcChange` per cell, which in turn uses `CalcInnerValue`, the option's calculator and
 * `ProcessPrice`.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using OxyPlot.Legends;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using SELLAFEN;
using System.Windows.Documents;
using HSUCF.WPF.Core;
using SELLAFEN.OptionRiskManager.Themes;
using HSUCF.WPF.Core.View;
using System.IO;
using System.Windows.Media;
using System.Diagnostics.Contracts;
using IUVData.Calculators.Option;
using System.Dynamic;

namespace SELLAFEN.OptionRiskManager
{
    /// <summary>
    /// Region that owns the pressure-test chart, its grid parameters and the option and underlying
    /// positions being tested.
    /// </summary>
    public class ORPressureTest : Region
    {
        protected double _daysOfYear = 245;
        /// <summary>
        /// Held options (non-zero buy or sell amount) gathered by ObtainHoldingOptions; CalcChange
        /// locks and iterates this list for every grid cell.
        /// </summary>
        public List<OROptionCode> Options
        {
            get { return GetValue(() => Options); }
            set { SetValue(() => Options, value); }
        }


        /// <summary>
        /// Underlying positions tested alongside the options; each is added at most once, taken
        /// from the ATM call of each relevant expiration.
        /// </summary>
        public List<ORSubjectCode> Underlyingcodes
        {
            get { return GetValue(() => Underlyingcodes); }
            set { SetValue(() => Underlyingcodes, value); }
        }


        /// <summary>
        /// Expiration currently selected; its Month equal to OptionConst.TOTAL_MONTH means all
        /// months are combined.
        /// </summary>
        public OROptionExpiration CurOptionExpiration
        {
            get { return GetValue(() => CurOptionExpiration); }
            set { SetValue(() => CurOptionExpiration, value); }
        }


        /// <summary>
        /// Copy of the option class's expirations plus, at index 0, the summary entry inserted by
        /// UpdateSummary when none exists.
        /// </summary>
        public ObservableCollection<OROptionExpiration> OptionExpirations
        {
            get { return GetValue(() => OptionExpirations); }
            set { SetValue(() => OptionExpirations, value); }
        }


        /// <summary>
        /// Get the pressure set object .plot Model
        /// </summary>
        public PlotModel PressureTest
        {
            // Set to null by UpdateExpirations so that the next OnStartTest builds a fresh model
            // with its styling.
            get { return GetValue(() => PressureTest); }
            private set { SetValue(() => PressureTest, value); }
        }

        /// <summary>
        /// Get the pressure set value .On all parameter settings
        /// </summary>
        public ORPressureTestParaSetting ParaSetting
        {
            // Persisted settings; edited through a clone in OnOpenParamSetting and copied into the
            // range and step properties by InitParams.
            get { return GetValue(() => ParaSetting); }
            set { SetValue(() => ParaSetting, value); }
        }

        /// <summary>
        /// volatility from
        /// </summary>
        public double VolMinRange
        {
            // Lowest volatility change in percent; InitTwoLists stops adding values once it has
            // added one at or below this bound.
            get { return GetValue(() => VolMinRange); }
            set { SetValue(() => VolMinRange, value); }
        }

        /// <summary>
        /// volatility to
        /// </summary>
        public double VolMaxRange
        {
            // Highest volatility change in percent and the first value InitTwoLists adds before
            // stepping down.
            get { return GetValue(() => VolMaxRange); }
            set { SetValue(() => VolMaxRange, value); }
        }

        /// <summary>
        /// The underlying price range is from
        /// </summary>
        public double UnderlyingPriceMinRange
        {
            // Lowest underlying price change in percent; used as the stopping bound by
            // InitTwoLists.
            get { return GetValue(() => UnderlyingPriceMinRange); }
            set { SetValue(() => UnderlyingPriceMinRange, value); }
        }

        /// <summary>
        /// The underlying price range is to
        /// </summary>
        public double UnderlyingPriceMaxRange
        {
            // Highest underlying price change in percent and the starting value of the price grid.
            get { return GetValue(() => UnderlyingPriceMaxRange); }
            set { SetValue(() => UnderlyingPriceMaxRange, value); }
        }

        /// <summary>
        /// Volatility step size
        /// </summary>
        public double VolStep
        {
            // Distance between volatility grid values; it must be positive for the grid loop to
            // end.
            get { return GetValue(() => VolStep); }
            set { SetValue(() => VolStep, value); }
        }

        /// <summary>
        /// Underlying price step size
        /// </summary>
        public double UnderlyingPriceStep
        {
            // Distance between price grid values; it must be positive for the grid loop to end.
            get { return GetValue(() => UnderlyingPriceStep); }
            set { SetValue(() => UnderlyingPriceStep, value); }
        }

        /// <summary>
        /// volatility list
        /// </summary>
        private List<double> VolList
        {
            // Ascending volatility changes in percent, used as the heat map's Y categories and as
            // the ivChange argument of CalcChange.
            get { return GetValue(() => VolList); }
            set { SetValue(() => VolList, value); }
        }

        /// <summary>
        /// The list of underlying price changes
        /// </summary>
        private List<double> UnderlyingPriceList
        {
            // Ascending underlying price changes in percent, used as the X categories and as the
            // priceChange argument of CalcChange.
            get { return GetValue(() => UnderlyingPriceList); }
            set { SetValue(() => UnderlyingPriceList, value); }
        }

        /// <summary>
        /// The name of the X-axis
        /// </summary>
        private string XAxesName
        {
            // Key shared by the bottom category axis and the heat map series, so the series binds
            // to that axis.
            get { return GetValue(() => XAxesName); }
            set { SetValue(() => XAxesName, value); }
        }

        /// <summary>
        /// The name of the Y-axis
        /// </summary>
        private string YAxesName
        {
            // Key shared by the left category axis and the heat map series.
            get { return GetValue(() => YAxesName); }
            set { SetValue(() => YAxesName, value); }
        }
        /// <summary>
        /// All the combined options in the selected month
        /// </summary>
        private OROptionExpiration OptionClassSummary
        {
            // Single summary entry reused across calls to UpdateSummary, so repeated updates do
            // not create several all-months entries.
            get { return GetValue(() => OptionClassSummary); }
            set { SetValue(() => OptionClassSummary, value); }
        }

        /// <summary>
        /// Kept out of JSON serialization; each read of the getter returns a new RelayCommand.
        /// </summary>
        [Newtonsoft.Json.JsonIgnoreAttribute]
        public ICommand StartTestCommand
        {
            get { return new RelayCommand(() =>
            {
                OnStartTest();
            }); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        public ICommand ParamSettingCommand
        {
            get { return new RelayCommand(() =>
            {
                OnOpenParamSetting();
            }); }
        }

        [Newtonsoft.Json.JsonIgnoreAttribute]
        public ICommand OptionExpirationSelectedCommand
        {
            get {return new RelayCommand(() =>
                {
                    OnExpirationChanged();
                });}
        }

        /// <summary>
        /// Opens a modal dialog on a copy of the settings, so cancelling leaves ParaSetting
        /// unchanged.
        /// </summary>
        public void OnOpenParamSetting()
        {
            // Window features are passed as a dynamic object to WindowHelper.ShowDialog.
            dynamic features = new ExpandoObject();
            features.ResizeMode = ResizeMode.NoResize;
            features.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            features.Title = "期权风控参数设置";
            // Edits go to the clone; the original is overwritten only after the dialog returns
            // true.
            ORPressureTestParaSetting clonedSetting = new ORPressureTestParaSetting();
            clonedSetting.CopyFrom(this.ParaSetting);

            // Assumes the container is an OptionRiskManager; any other container makes this cast
            // throw.
            OptionRiskManager orm = (OptionRiskManager)this.Container;

            this.ParaSetting.SetContainer(orm);
            clonedSetting.SetContainer(orm);

            // Shows the clone using the settings region template, owned by the manager's window.
            var ReVal = WindowHelper.ShowDialog(orm.WindowType, clonedSetting, OptionRiskManagerThemeKeys.ORPressureTestParaSettingRegionTemplateKey, features, orm.Owner);

            // On confirm the settings are copied back and the grids rebuilt; the chart is not
            // recomputed until the test runs again.
            if (ReVal)
            {
                this.ParaSetting.CopyFrom(clonedSetting);
                this.InitParams(ParaSetting);
            }
        }


        /// <summary>
        /// Rebuilds the whole heat map: it styles or clears the model, adds two category axes and a
        /// color axis, fills a price-by-volatility matrix through CalcChange, and redraws.
        /// </summary>
        public void OnStartTest()
        {
            try
            {
                // No expirations means nothing to test, and the existing chart is left as it is.
                if (this.OptionExpirations == null || this.OptionExpirations.Count() <= 0)
                {
                    return;
                }
                Stopwatch st = new Stopwatch();

                st.Start();

                // The chart is cleared only when there are neither held options nor underlyings;
                // either one alone is enough to run the test.
                if (this.Options == null || this.Options.Count == 0)
                {
                    if (this.Underlyingcodes == null || Underlyingcodes.Count == 0)
                    {
                        if (PressureTest != null)
                        {
                            ClearChart();
                        }
                        return;
                    }

                }

                //Initialize the pressure test control
                if (PressureTest == null)
                {
                    // First run (or after UpdateExpirations reset it): create the model with its
                    // legend and color styling.
                    PressureTest = new PlotModel()
                    {
                        Legends = { new Legend { LegendPlacement = LegendPlacement.Outside,
                        LegendPosition = LegendPosition.TopLeft,
                        LegendOrientation = LegendOrientation.Horizontal,
                        LegendBorderThickness = 0.0,

                        // Background color
                        LegendBackground = OxyColor.Parse("#FF102238"),

                        LegendBorder = OxyColor.Parse(Colors.White.ToString()),

                        // Label font color
                        LegendTextColor = OxyColor.Parse(Colors.White.ToString()),

                        // Title color
                        LegendTitleColor = OxyColor.Parse(Colors.White.ToString()), LegendLineSpacing = 99999 } },

                        PlotAreaBackground = OxyColor.Parse("#FF102238"),
                        PlotAreaBorderColor = OxyColor.Parse("#FF102238"),

                        //Base color
                        TextColor = OxyColor.Parse(Colors.White.ToString()),

                        //Overall background color
                        Background = OxyColor.Parse("#FF102238"),

                        //Overall chart title color
                        TitleColor = OxyColor.Parse(Colors.White.ToString()),
                        SubtitleColor = OxyColor.Parse(Colors.White.ToString()),
                        IsLegendVisible = true
                    };
                }
                else
                {
                    // An existing model is reused, but its old axes and series must be removed
                    // before new ones are added below.
                    ClearChart();
                }

                // OxyPlot renders under the model's SyncRoot, so holding it keeps a render from
                // seeing half-added axes or series.
                lock (PressureTest.SyncRoot)
                {
                    // Category labels are the grid values with a percent sign, e.g. -10 becomes
                    // "-10%".
                    string[] underlyingPriceValue = new string[UnderlyingPriceList.Count];
                    string[] volValue = new string[VolList.Count];

                    for (var i = 0; i < this.UnderlyingPriceList.Count; i++)
                    {
                        underlyingPriceValue[i] = UnderlyingPriceList[i].ToString() + "%";
                    }

                    for (var i = 0; i < this.VolList.Count; i++)
                    {
                        volValue[i] = VolList[i].ToString() + "%";
                    }

                    //Add X axis
                    PressureTest.Axes.Add(new CategoryAxis
                    {
                        Position = AxisPosition.Bottom,
                        Key = XAxesName,
                        ItemsSource = underlyingPriceValue,
                        IsZoomEnabled = false,
                        IsPanEnabled = false,
                        TickStyle = TickStyle.None

                    });

                    //Add Y axis
                    PressureTest.Axes.Add(new CategoryAxis
                    {
                        Position = AxisPosition.Left,
                        Key = YAxesName,
                        ItemsSource = volValue,
                        IsZoomEnabled = false,
                        IsPanEnabled = false,
                        TickStyle = TickStyle.None

                    });

                    // These colors and the dictionary below group the results by sign (1 negative,
                    // 2 positive, 3 zero); the heat map itself is colored by the Jet palette.
                    var red = OxyColor.FromRgb(255, 38, 66);
                    var green = OxyColor.FromRgb(30, 201, 119);
                    var gray = OxyColor.FromRgb(186, 193, 207);
                    OxyColor[] colors = { green, red, gray };

                    var rangedictionary = new Dictionary<double, int>();

                    // Calculate data
                    var priceData = new double[this.UnderlyingPriceList.Count, this.VolList.Count];

                    // Outer loop over volatility and inner loop over price, but the matrix is
                    // indexed [price, volatility] to match the heat map's X and Y.
                    for (var i = 0; i < VolList.Count; i++)
                    {
                        for (var j = 0; j < UnderlyingPriceList.Count; j++)
                        {
                            // One full revaluation of every underlying and option position per
                            // cell, so the cost grows with grid size times position count.
                            var PC = CalcChange(UnderlyingPriceList[j], VolList[i]);
                            priceData[j, i] = PC;

                            // Each distinct result is recorded once with its sign class; repeated
                            // values keep their first entry.
                            if (PC > 0)
                            {
                                if (!rangedictionary.ContainsKey(PC))
                                {
                                    rangedictionary.Add(PC, 2);
                                }
                            }
                            else if (PC < 0)
                            {
                                if (!rangedictionary.ContainsKey(PC))
                                {
                                    rangedictionary.Add(PC, 1);
                                }
                            }
                            else
                            {
                                if (!rangedictionary.ContainsKey(PC))
                                {
                                    rangedictionary.Add(PC, 3);
                                }
                            }
                        }
                    }

                    //Add color axis
                    PressureTest.Axes.Add(new LinearColorAxis()
                    {
                        Palette = OxyPalettes.Jet(500),
                        IsZoomEnabled = false,
                        IsPanEnabled = false,
                        TickStyle = TickStyle.None
                    });
                    //Put the price data into the chart
                    var hmSeries1 = new HeatMapSeries
                    {
                        X0 = 0,
                        X1 = UnderlyingPriceList.Count - 1,
                        Y0 = 0,
                        Y1 = VolList.Count - 1,
                        XAxisKey = XAxesName,
                        YAxisKey = YAxesName,
                        RenderMethod = HeatMapRenderMethod.Rectangles,
                        LabelFontSize = 0.5,
                        TextColor = OxyColor.FromRgb(0, 0, 0),
                        FontSize = 1.0,
                        Data = priceData

                    };
                    // Without interpolation each cell is a flat rectangle at its category position
                    // (X0..X1 and Y0..Y1 span the category indexes 0 to count-1).
                    hmSeries1.Interpolate = false;
                    PressureTest.Series.Add(hmSeries1);
                }

                // Passing true makes OxyPlot recompute data as well as redraw.
                PressureTest.InvalidatePlot(true);
            }
            catch (Exception exc)
            {

            }
        }

        /// <summary>
        /// Click the contract month to change the event
        /// </summary>
        public void OnExpirationChanged()
        {
            // With a selection, the held positions are recollected for it; with none, the first
            // expiration is picked and the previously collected positions are kept.
            if (CurOptionExpiration != null)
            {
                ObtainHoldingOptions();
            }
            else
            {
                CurOptionExpiration = OptionExpirations?.FirstOrDefault();
            }
            // The chart is always recomputed after a selection change.
            OnStartTest();
        }

        /// <summary>
        /// Generate colors
        /// </summary>
        public OxyPalette Interpolate(int paletteSize, List<OxyColor> colors)
        {
            // Builds a palette of paletteSize colors evenly blended across the given list.
            var result = new OxyColor[paletteSize];
            for (int i = 0; i < paletteSize; i++)
            {
                // Maps palette index i onto the color list; e.g. 5 entries over 3 colors gives k =
                // 0, 0.5, 1, 1.5, 2.
                double k = (double)i / (paletteSize - 1) * (colors.Count - 1);
                int j = (int)k;  // index of first color
                // At the last index k equals colors.Count - 1, so the second index is clamped to
                // stay inside the list.
                int j1 = j + 1 < colors.Count ? j + 1 : j; // index of the second color
                // Blends by the fractional part; e.g. k = 1.5 mixes colors[1] and colors[2] half
                // and half.
                result[i] = OxyColor.Interpolate(colors[j], colors[j1], k - j);
            }
            return new OxyPalette(result);
        }

        /// <summary>
        /// Returns the AccountID of the main stock option margin account, or an empty string when
        /// the container has none.
        /// </summary>
        private string GetHoldingAccount()
        {
            string account = "";
            if (
                ((QCControl)this.Container).GetAccount(OptionGroupAccountType.Main_STOCK_OPTION_MARGIN_ACCOUNT) !=
                null)
            {
                account =
                    ((QCControl)this.Container).GetAccount(
                        OptionGroupAccountType.Main_STOCK_OPTION_MARGIN_ACCOUNT).AccountID;
            }

            return account;
        }

        /// <summary>
        /// Loads the settings for the current account, builds the grids and sets the axis keys; it
        /// needs the container to be set first.
        /// </summary>
        public void Init()
        {
            string account = GetHoldingAccount();

            // The settings file lives under the account-specific root folder of the container.
            var settingpath = Path.Combine(((QCControl)Container).GetRootPath(account), OptionConst.PRESSURE_TEST_SETTING_PARAM_FILE);
            this.ParaSetting = JsonHelper.Read<ORPressureTestParaSetting>(settingpath);

            // A missing or unreadable file yields null here, so default settings are used instead.
            if (this.ParaSetting == null)
            {
                this.ParaSetting = new ORPressureTestParaSetting();
            }

            this.ParaSetting.SetContainer(this.Container);

            InitParams(this.ParaSetting);


            // The axis keys come from the AxisPosition descriptions and must be set before
            // OnStartTest adds axes and the series.
            this.XAxesName = AxisPosition.Bottom.GetDescription();
            this.YAxesName = AxisPosition.Left.GetDescription();
        }

        /// <summary>
        /// Builds both grids by counting down from the maximum in fixed steps and then reversing
        /// into ascending order.
        /// </summary>
        public void InitTwoLists()
        {
            // New lists are created, so callers holding the old lists keep the old values.
            this.UnderlyingPriceList = new List<double>();
            this.VolList = new List<double>();

            //Generate a fluctuating price list
            double temp = UnderlyingPriceMaxRange;
            // The loop runs while the value just added is above the minimum, so the minimum is
            // included when hit exactly; e.g. max 10, min -10, step 5 gives -10, -5, 0, 5, 10. At
            // least one value is always added, even when max is below min.
            do
            {
                this.UnderlyingPriceList.Add(temp);
                temp -= UnderlyingPriceStep;
            } while (temp + UnderlyingPriceStep > UnderlyingPriceMinRange);
            this.UnderlyingPriceList.Reverse();

            //Generate implied fluctuation volatility list
            double temp1 = VolMaxRange;
            do
            {
                this.VolList.Add(temp1);
                temp1 -= VolStep;
            } while (temp1 + VolStep > VolMinRange);
            this.VolList.Reverse();
        }

        /// <summary>
        /// Copies the ranges and steps from the given settings and rebuilds both grids; a null
        /// setting changes nothing.
        /// </summary>
        public void InitParams(ORPressureTestParaSetting Param)
        {
            if (Param != null)
            {
                //initialize data
                VolMinRange = Param.VolMinRange;
                VolMaxRange = Param.VolMaxRange;
                VolStep = Param.VolStep;

                UnderlyingPriceMaxRange = Param.UnderlyingPriceMaxRange;
                UnderlyingPriceMinRange = Param.UnderlyingPriceMinRange;
                UnderlyingPriceStep = Param.UnderlyingPriceStep;
                //Generate a list
                InitTwoLists();
            }
        }

        /// <summary>
        /// Removes all axes and series and redraws, leaving an empty chart; the model itself is
        /// kept.
        /// </summary>
        public void ClearChart()
        {
            if (PressureTest != null)
            {
                PressureTest.Axes.Clear();
                PressureTest.Series.Clear();
                PressureTest.InvalidatePlot(true);
            }
        }

        /// <summary>
        /// Get all holding options
        /// </summary>
        public void ObtainHoldingOptions()
        {
            // Lists are cleared in place when they exist, so the same instances are reused across
            // selections.
            if (this.Options == null)
            {
                this.Options = new List<OROptionCode>();
            }
            else
            {
                this.Options.Clear();
            }
            if (Underlyingcodes == null)
            {
                Underlyingcodes = new List<ORSubjectCode>();
            }
            else
            {
                Underlyingcodes.Clear();
            }
            // With no current expiration both lists stay empty and only the grids are rebuilt.
            if (CurOptionExpiration!=null)
            {
                
                //If you are currently selecting options
                if (CurOptionExpiration.Month != OptionConst.TOTAL_MONTH)
                {
                    // For a single month, every call and put with a non-zero buy or sell amount is
                    // added.
                    foreach (OROptionTCode optionTCode in CurOptionExpiration.OptionTCodes)
                    {
                        if (optionTCode.COptionCode.BuyHoldAmount != 0 || optionTCode.COptionCode.SellHoldAmount != 0)
                        {
                            this.Options.Add(optionTCode.COptionCode);
                        }
                        if (optionTCode.POptionCode.BuyHoldAmount != 0 || optionTCode.POptionCode.SellHoldAmount != 0)
                        {
                            this.Options.Add(optionTCode.POptionCode);
                        }
                    }

                    // The underlying is taken from the month's ATM call and added only once.
                    if (Underlyingcodes != null && !Underlyingcodes.Contains(CurOptionExpiration.ATMOptionTCode.COptionCode.Underlying))
                    {
                        Underlyingcodes.Add(CurOptionExpiration.ATMOptionTCode.COptionCode.Underlying);
                    }
                }
                else //If you select all options
                {
                    // For the all-months entry, every real month is visited and the summary entry
                    // itself is skipped.
                    foreach (OROptionExpiration optionExpiration in OptionExpirations)
                    {
                        if (optionExpiration.Month != OptionConst.TOTAL_MONTH)
                        {
                            foreach (OROptionTCode optionTCode in optionExpiration.OptionTCodes)
                            {
                                if (optionTCode.COptionCode.BuyHoldAmount != 0 ||
                                    optionTCode.COptionCode.SellHoldAmount != 0)
                                {
                                    this.Options.Add(optionTCode.COptionCode);
                                }
                                if (optionTCode.POptionCode.BuyHoldAmount != 0 ||
                                    optionTCode.POptionCode.SellHoldAmount != 0)
                                {
                                    this.Options.Add(optionTCode.POptionCode);
                                }
                            }

                            //Find this subject is not exist
                            if (optionExpiration.UnderlyingCode.BuyHoldAmount >= 0||optionExpiration.UnderlyingCode.SellHoldAmount>=0)
                            {
                                // As for a single month, each month's underlying comes from its
                                // ATM call and duplicates are skipped.
                                if (Underlyingcodes != null)
                                {
                                    if (
                                        !Underlyingcodes.Contains(
                                            optionExpiration.ATMOptionTCode.COptionCode.Underlying))
                                    {
                                        Underlyingcodes.Add(optionExpiration.ATMOptionTCode.COptionCode.Underlying);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //update parameters
            this.InitParams(this.ParaSetting);
        }

        /// <summary>
        /// Returns the total profit-or-loss change for a price move of priceChange percent and a
        /// volatility move of ivChange percent. It adds the linear change of the underlying
        /// positions to the revalued change of every held option.
        /// </summary>
        public double CalcChange(double priceChange, double ivChange)
        {
            double PC = 0;

            double change1 = 0;
            double change2 = 0;

            //首先是对标的价格每天的变化金额
            if (Underlyingcodes != null)
            {
                // Underlying positions move linearly; e.g. mid 100 with +5% gives 105, so 2 long
                // at multiplier 10 gain 100 and 1 short loses 50, adding 50.
                foreach (var Underlyingcode in Underlyingcodes)
                {
                    double underlyingprice = Underlyingcode.LastPrice;
                    // Uses the bid-ask mid when both sides are positive, otherwise the last price.
                    if (Underlyingcode.BuyPrice > 0 && Underlyingcode.SellPrice > 0)
                        underlyingprice = (Underlyingcode.BuyPrice + Underlyingcode.SellPrice) / 2;
                    else
                        underlyingprice = Underlyingcode.LastPrice;

                    //计算收盘后期货价格
                    double CloseFuturePrice = underlyingprice * (1 + priceChange / 100);

                    //计算每天的变化
                    double buy_change = (CloseFuturePrice - underlyingprice) * Underlyingcode.BuyHoldAmount * Underlyingcode.Multiplier;
                    // Short positions gain when the price falls, hence the reversed difference.
                    double sell_change = (underlyingprice - CloseFuturePrice) * Underlyingcode.SellHoldAmount * Underlyingcode.Multiplier;

                    //累计的变化
                    double Inscrease = buy_change + sell_change;

                    change1 += Inscrease;
                }
            }

            //Then, calculate the change of the value of each option day by day (whether the market price can be obtained or not, the API implied volatility needs to be used to calculate the estimated price of the option)
            if (Options != null)
            {
                // Locks the same list that ObtainHoldingOptions clears and refills.
                lock (Options)
                {
                    foreach (var option in Options)
                    {
                        // Options without holdings contribute nothing and skip the pricing work.
                        if (option.BuyHoldAmount != 0 || option.SellHoldAmount != 0)
                        {
                            // A negative or NaN implied volatility gives no usable price, so the
                            // option adds zero.
                            if (option.LastIV < 0 || double.IsNaN(option.LastIV))
                            {
                                change2 += 0;
                            }
                            else
                            {
                                //Calculate the implied volatility of the day
                                double day_ImpliedVolatility = (option.LastIV) * (1 + ivChange / 100);


                                //下一天的对标的价格
                                //Get the current subject price
                                double underlyingprice = (double)option.Underlying.LastPrice;
                                // Same mid-or-last rule as for the underlyings, applied to the
                                // option's own underlying.
                                if (option.Underlying.BuyPrice > 0 && option.Underlying.SellPrice > 0)
                                    underlyingprice = ((double)option.Underlying.BuyPrice + (double)option.Underlying.SellPrice) / 2;
                                else
                                    underlyingprice = (double)option.Underlying.LastPrice;


                                //Current price
                                double camp = underlyingprice;

                                //Temporarily save the initial subject price
                                double Tempprice = camp;

                                //The subject price when calculating the option
                                underlyingprice = underlyingprice * (1 + priceChange / 100);

                                //Option intrinsic value at closing
                                double camp_value = CalcInnerValue(option, camp);

                                //Option intrinsic value upon closing
                                double underlying_value = CalcInnerValue(option, underlyingprice);
                                // The shocked option price is found one of two ways, depending on
                                // how the current intrinsic value compares with the market price.
                                double last_price = 0.0;
                                // When intrinsic value exceeds the market price, the price is
                                // scaled by the ratio of market to intrinsic; e.g. strike 100
                                // call, underlying 110, last 9: intrinsic 10, and at +5% (115.5)
                                // intrinsic 15.5 gives 9 / 10 × 15.5 = 13.95.
                                if (camp_value > (double)((double)option.LastPrice))
                                {

                                    // Otherwise the option calculator prices it at the shocked
                                    // underlying and shocked volatility; e.g. LastIV 0.2 with +10%
                                    // gives 0.22.
                                    last_price = ((double)(double)((double)option.LastPrice) / camp_value) * underlying_value;
                                }
                                else
                                {
                                    //Calculate the next day's price
                                    last_price = option.ItemCalculator.GetTheroeticalPrice(underlyingprice, option.StrikePrice, 0.05, option.ImpliedDividend,
                                                          day_ImpliedVolatility, option.MaturityTime, option.Type, option.TickSize / option._accFactor);
                                }

                                // The unrounded price is kept only for the debug log.
                                double saveprice = last_price;

                                // Rounds the new price to the grid that ProcessPrice applies for
                                // this subject code before it is compared with the last price.
                                last_price = ProcessPrice(last_price, option.Underlying.SubjectCode);

                                //Calculate the change amount of long positions
                                double buy_change = ((last_price - (double)((double)option.LastPrice)) * option.BuyHoldAmount * option.Multiplier);

                                //Calculate the change amount of the short position
                                double sell_change = ((double)((double)option.LastPrice - last_price) * option.SellHoldAmount * option.Multiplier);
                                //cumulative change
                                double Inscrease = buy_change + sell_change;
                                // Each option's change is logged with its inputs, so single-cell
                                // results can be traced.
                                change2 += Inscrease;
                                UcfContext.LogDebug("合约:" + option.OptionCode
                                    + ",类型:"
                                     + option.Type + ",vega.:"
                                     + option.Vega.ToString() + ",HoldVega:"
                                     + option.HoldVega.ToString() + ",lastprice:"
                                     + option.LastPrice.ToString() + ",LastIV:"
                                     + option.LastIV.ToString() + ",UnderlyingPrice(之前):"
                                     + camp.ToString() + ",UnderlyingPrice(之后):"
                                     + underlyingprice.ToString() + ",StrikePrice:"
                                     + option.StrikePrice.ToString() + ",Impdividend:"
                                     + option.ImpliedDividend.ToString() + ",vol:"
                                     + day_ImpliedVolatility.ToString() + ",MaturityTime:"
                                     + option.MaturityTime.ToString() + ",theoretiProcessPrice:"
                                     + saveprice.ToString() + ",theoretiprice:"
                                     + last_price.ToString() + ",BuyHoldAmt:"
                                     + option.BuyHoldAmount.ToString() + ",SellHoldAmt:"
                                     + option.SellHoldAmount.ToString() + ",buy_change:"
                                     + buy_change.ToString() + ",sell_change:"
                                     + sell_change.ToString() + ",总盈亏:"
                                     + Inscrease.ToString() + ",total:"
                                     + change2.ToString() + ",txsquprice:"
                                     + priceChange.ToString() + ",ivchanage:"
                                     + ivChange.ToString(), null);
                            }
                        }
                    }
                }
            }

            //Total change
            PC = PC + change1 + change2;
            // The total is signed: positive is a gain and negative a loss.
            return PC;

        }

        /// <summary>
        /// Intrinsic value at the given underlying price: max(S − K, 0) for calls and max(K − S, 0)
        /// otherwise; e.g. a put with K 100 at S 90 gives 10.
        /// </summary>
        public double CalcInnerValue(OROptionCode option, double finalprice)
        {
            double value = 0;
            //It is a call option
            if (option.Type == OptionType.Call)
            {
                value = Math.Max(finalprice - option.StrikePrice, 0);
            }
            else//It is a put option
            {
                value = Math.Max(option.StrikePrice - finalprice, 0);
            }
            return value;
        }

        /// <summary>
        /// Resets the region for a new option class: it copies its expirations, ensures the summary
        /// entry, selects a month, collects positions and rebuilds the chart from a fresh model.
        /// </summary>
        public void UpdateExpirations(OROptionClass optionClass)
        {
            try
            {
                // A null class or expiration list leaves the current state untouched.
                if (optionClass == null) return;
                if (optionClass.OptionExpirations == null) return;

                // A new collection is created, so inserting the summary entry does not modify the
                // option class's own list.
                OptionExpirations = new ObservableCollection<OROptionExpiration>(optionClass.OptionExpirations);
                UpdateSummary(OptionExpirations);
                // The all-months entry is preferred as the initial selection, with the first entry
                // as fallback.
                CurOptionExpiration =
                    OptionExpirations.Where(x => x.Month == OptionConst.TOTAL_MONTH)
                        .FirstOrDefault();
                if (CurOptionExpiration == null)
                {
                    CurOptionExpiration = OptionExpirations.FirstOrDefault();
                }
                ObtainHoldingOptions();

                // Dropping the model makes OnStartTest build a newly styled one instead of
                // clearing the old one.
                this.PressureTest = null;
                OnStartTest();
            }
            catch (Exception exc)
            {
                UcfContext.LogDebug("UpdateExpirations 异常:" + exc.Message, null);
            }
        }

        /// <summary>
        /// Rounds a theoretical option price: to the nearest 0.5 with a floor of 0.5 for most
        /// subjects, and to 4 decimals for SubjectCode.GZ_IF. Negative prices are returned
        /// unchanged.
        /// </summary>
        public double ProcessPrice(double optionPrice, string subjectcode)
        {
            if (optionPrice < 0)
            {
                return optionPrice;
            }
            double final = 0;
            if (subjectcode != SubjectCode.GZ_IF)
            {
                // The whole part and the first decimal are found by truncation, then the second
                // decimal rounds the first one up.
                int right = 0;
                int left1 = 0;
                right = (int)optionPrice;
                left1 = (int)(optionPrice * 10) % 10;
                // E.g. 12.36: whole 12, first decimal 3, second 6 ≥ 5 makes it 4.
                if ((int)(optionPrice * 100) % 10 >= 5)
                    left1 += 1;

                // A first decimal above 7 rounds up to the next whole number; e.g. 12.78 becomes 8
                // and gives 13, and 12.96 becomes 10 and also gives 13.
                if (left1 > 7)
                {
                    right += 1;
                    final = final + right + 0;
                }
                else if (left1 > 2 && left1 <= 7)
                {
                    // First decimals 3 to 7 give the half; e.g. 12.36 → 12.5.
                    final = final + right + 0.5;
                }
                else
                {
                    final = final + right + 0;
                }

                // Small prices are raised to 0.5; e.g. 0.12 would round to 0 and becomes 0.5.
                if (final < 0.5)
                {
                    final = 0.5;
                }
            }
            else
            {
                // GZ_IF prices keep four decimals, with midpoints rounded away from zero.
                final = Math.Round(optionPrice, 4, MidpointRounding.AwayFromZero);
            }


            return final;
        }

        /// <summary>
        /// Ensures the given collection has an all-months entry, inserting the shared summary at
        /// index 0 when none is present.
        /// </summary>
        public void UpdateSummary(ObservableCollection<OROptionExpiration> expertionlist)
        {
            if (OptionClassSummary == null)
            {
                OptionClassSummary = new OROptionExpiration();
            }
            // The Month is reassigned every call, so the summary always carries the total-month
            // marker.
            OptionClassSummary.Month = OptionConst.TOTAL_MONTH;

            OROptionExpiration oROptionExpiration = expertionlist.Where(x => x.Month == OptionConst.TOTAL_MONTH)
                .FirstOrDefault();
            if (oROptionExpiration == null)
            {
                expertionlist.Insert(0, OptionClassSummary);
            }
        }

        /// <summary>
        /// Attaching a container triggers the whole setup: settings are loaded and the chart is
        /// built for the manager's selected option class.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            // The base call must come first, because Init and the cast below read this.Container.
            base.SetContainer(container);

            // A container that is not an OptionRiskManager, or one with no manager or selection,
            // yields null here, and UpdateExpirations then returns without changes.
            var option = (this.Container as OptionRiskManager)?.OptionManager?.SelOptionClass;
            // Init must run before UpdateExpirations, because the grids and axis keys it sets are
            // needed by OnStartTest.
            this.Init();
            this.UpdateExpirations(option);
        }
    }
}
