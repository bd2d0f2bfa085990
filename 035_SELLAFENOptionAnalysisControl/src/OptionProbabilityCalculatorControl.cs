/*
 * Calculates option-price probabilities for a WPF plugin control. The current price, volatility in
 * percent and days to expiry are dependency properties that the view edits. The calculate command
 * turns these into a price for each of ±1, ±2 and ±3 standard deviations, and into above and below
 * probabilities for up to two user-chosen prices. The results are plain properties that raise
 * PropertyChanged. The loaded command must run first, because it builds the deviation rows; the
 * clear command and the calculate command's missing-input path reset the results to NaN, which the
 * display converter shows as blank.
 */
namespace SELLAFEN.OptionAnalysisControl
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    using HSUCF.WPF.Core;

    public class OptionProbabilityCalculatorControl : PluginBase, System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// This is the only input whose default is NaN; Volatility, ExpireDays and both points
        /// default to zero until ClearData resets them.
        /// </summary>
        public static readonly DependencyProperty CurrentPriceProperty =
            DependencyProperty.Register(
                "CurrentPrice",
                typeof(double?),
                typeof(OptionProbabilityCalculatorControl),
                new PropertyMetadata(double.NaN));

        /// <summary> 波动率 </summary>
        public static readonly DependencyProperty VolatilityProperty =
            DependencyProperty.Register(
                "Volatility",
                typeof(double?),
                typeof(OptionProbabilityCalculatorControl),
                new PropertyMetadata(0d));

        /// <summary> 到期天数 </summary>
        public static readonly DependencyProperty ExpireDaysProperty =
            DependencyProperty.Register(
                "ExpireDays",
                typeof(int?),
                typeof(OptionProbabilityCalculatorControl),
                new PropertyMetadata(0));

        /// <summary>
        /// There is no default value, so this stays null until Init fills it; ClearData checks for
        /// that.
        /// </summary>
        public static readonly DependencyProperty StandarDeviationsProperty =
            DependencyProperty.Register(
                "StandarDeviations",
                typeof(ObservableCollection<StandardDeviationShows>),
                typeof(OptionProbabilityCalculatorControl));

        public static readonly DependencyProperty FirstPointProperty =
            DependencyProperty.Register(
                "FirstPoint",
                typeof(double?),
                typeof(OptionProbabilityCalculatorControl),
                new PropertyMetadata(0d));

        public static readonly DependencyProperty SecondPointProperty =
            DependencyProperty.Register(
                "SecondPoint",
                typeof(double?),
                typeof(OptionProbabilityCalculatorControl),
                new PropertyMetadata(0d));

        /// <summary>
        /// Points the default style key at this type, so WPF looks up the control's template in the
        /// theme resources by this type.
        /// </summary>
        static OptionProbabilityCalculatorControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(OptionProbabilityCalculatorControl), 
                new FrameworkPropertyMetadata(typeof(OptionProbabilityCalculatorControl)));
        }

        /// <summary> 当前价格 </summary>
        public double? CurrentPrice
        {
            get
            {
                return (double?)this.GetValue(OptionProbabilityCalculatorControl.CurrentPriceProperty);
            }

            set
            {
                this.SetValue(OptionProbabilityCalculatorControl.CurrentPriceProperty, value);
            }
        }

        /// <summary> 波动率 </summary>
        public double? Volatility
        {
            get
            {
                return (double?)this.GetValue(OptionProbabilityCalculatorControl.VolatilityProperty);
            }

            set
            {
                this.SetValue(OptionProbabilityCalculatorControl.VolatilityProperty, value);
            }
        }

        /// <summary> 到期天数 </summary>
        public int? ExpireDays
        {
            get
            {
                return (int?)this.GetValue(OptionProbabilityCalculatorControl.ExpireDaysProperty);
            }

            set
            {
                this.SetValue(OptionProbabilityCalculatorControl.ExpireDaysProperty, value);
            }
        }

        public ObservableCollection<StandardDeviationShows> StandarDeviations
        {
            get
            {
                return (ObservableCollection<StandardDeviationShows>)this.GetValue(OptionProbabilityCalculatorControl.StandarDeviationsProperty);
            }

            set
            {
                this.SetValue(OptionProbabilityCalculatorControl.StandarDeviationsProperty, value);
            }
        }

        public double? FirstPoint
        {
            get
            {
                return (double?)this.GetValue(OptionProbabilityCalculatorControl.FirstPointProperty);
            }

            set
            {
                this.SetValue(OptionProbabilityCalculatorControl.FirstPointProperty, value);
            }
        }

        public double? SecondPoint
        {
            get
            {
                return (double?)this.GetValue(OptionProbabilityCalculatorControl.SecondPointProperty);
            }

            set
            {
                this.SetValue(OptionProbabilityCalculatorControl.SecondPointProperty, value);
            }
        }

        /// <summary>
        /// Serves the plain CLR result properties below; the dependency properties notify through
        /// WPF's own mechanism.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #region 概率
        private double _LessX1;
        private double _LessX2;
        private double _BigX1;
        private double _BigX2;
        private double _X1ToX2;
        public double LessX1
        {
            get { return _LessX1; }
            set
            {
                // NaN never equals NaN, so assigning NaN over NaN still raises a notification;
                // other repeated values are skipped.
                if (_LessX1 == value) return;
                _LessX1 = value;
                Notify("LessX1");
            }
        }

        public double LessX2
        {
            get { return _LessX2; }
            set
            {
                if (_LessX2 == value) return;
                _LessX2 = value;
                Notify("LessX2");
            }
        }

        public double BigX1
        {
            get { return _BigX1; }
            set
            {
                if (_BigX1 == value) return;
                _BigX1 = value;
                Notify("BigX1");
            }
        }

        public double BigX2
        {
            get { return _BigX2; }
            set
            {
                if (_BigX2 == value) return;
                _BigX2 = value;
                Notify("BigX2");
            }
        }

        public double X1ToX2
        {
            get { return _X1ToX2; }
            set
            {
                if (_X1ToX2 == value) return;
                _X1ToX2 = value;
                Notify("X1ToX2");
            }
        }

        /// <summary>
        /// Runs through LoadedCommand. It replaces the deviation collection and then blanks every
        /// input and result.
        /// </summary>
        private void Init()
        {
            this.PluginTitle = "期权标准差概率计算";

            this.StandarDeviations = new ObservableCollection<StandardDeviationShows>();
            // Six rows, for -3 to 3 deviations with no zero row, each later priced by
            // GetStandardDeviationPrice.
            this.StandarDeviations.Add(new StandardDeviationShows() { Deviations = -3 });
            this.StandarDeviations.Add(new StandardDeviationShows() { Deviations = -2 });
            this.StandarDeviations.Add(new StandardDeviationShows() { Deviations = -1 });
            this.StandarDeviations.Add(new StandardDeviationShows() { Deviations = 1 });
            this.StandarDeviations.Add(new StandardDeviationShows() { Deviations = 2 });
            this.StandarDeviations.Add(new StandardDeviationShows() { Deviations = 3 });

            this.ClearData();
        }
        #endregion

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached; the name must match a property
        /// for bindings to refresh.
        /// </summary>
        public void Notify(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public ICommand CalcCommand
        {
            // Each read builds a new RelayCommand around the method, so the three commands keep no
            // state of their own.
            get { return new RelayCommand(OnCalcCommand); }
        }

        public ICommand LoadedCommand
        {
            get { return new RelayCommand(Init); }
        }

        public ICommand ClearCommand
        {
            get { return new RelayCommand(ClearData); }
        }

        /// <summary>
        /// Blanks all inputs and outputs: results become NaN and DotValue on every row becomes NaN.
        /// ExpireDays is an int? and has no NaN, so it becomes null instead.
        /// </summary>
        private void ClearData()
        {
            LessX1 = double.NaN;
            LessX2 = double.NaN;
            BigX1 = double.NaN;
            BigX2 = double.NaN;
            X1ToX2 = double.NaN;
            FirstPoint = double.NaN;
            SecondPoint = double.NaN;
            ExpireDays = null;
            CurrentPrice = double.NaN;
            Volatility = double.NaN;

            if (StandarDeviations != null)
            {
                foreach (StandardDeviationShows item in this.StandarDeviations)
                {
                    item.DotValue = double.NaN;
                }
            }
        }

        private void OnCalcCommand()
        {
            // If any of the three inputs is null, the results are blanked but the user's inputs
            // are kept. A NaN price or volatility still counts as a value and is calculated,
            // giving NaN results.
            if (!ExpireDays.HasValue || !CurrentPrice.HasValue || !Volatility.HasValue)
            {
                var tpexpireDays = this.ExpireDays;
                var tpcurrentPrice = this.CurrentPrice;
                var tpVolatility = this.Volatility;
                // ClearData also resets the inputs, which is why they are saved beforehand and
                // written back afterwards.
                ClearData();
                this.ExpireDays = tpexpireDays;
                this.CurrentPrice = tpcurrentPrice;
                this.Volatility = tpVolatility;
                return;
            }

			// Raises zero or negative volatility to 0.000001 percent, so theta times the square
			// root of the year fraction is never zero in the probability divisor. NaN fails the
			// comparison and is left as it is.
			if (this.Volatility < 0.000001)
			{
				this.Volatility = 0.000001;
			}

            // Any exception stops the calculation without a message. Values already assigned stay,
            // and the rest keep their old values.
            try
            {
                foreach (StandardDeviationShows item in StandarDeviations)
                {
                    // Volatility is entered in percent and divided by 100 to get theta; for
                    // example, 20 becomes 0.2.
                    item.DotValue = GetStandardDeviationPrice(
                        item.Deviations,
                        this.CurrentPrice.Value,
                        this.Volatility.Value / 100,
                        this.ExpireDays.Value);
                }

                if (this.FirstPoint.HasValue)
                {
                    // BigX1 takes the value returned by the interval probability for FirstPoint,
                    // and LessX1 is its complement, so the pair sum to 1 unless the value is NaN.
                    BigX1 = GetLessThanIntervalProbability(this.FirstPoint.Value, this.CurrentPrice.Value, this.Volatility.Value / 100, this.ExpireDays.Value);
                    LessX1 = 1 - BigX1;
                }
                else
                {
                    BigX1 = double.NaN;
                    LessX1 = double.NaN;
                }

                if (this.SecondPoint.HasValue)
                {
                    BigX2 = GetLessThanIntervalProbability(this.SecondPoint.Value, this.CurrentPrice.Value, this.Volatility.Value / 100, this.ExpireDays.Value);
                    LessX2 = 1 - BigX2;
                }
                else
                {
                    BigX2 = double.NaN;
                    LessX2 = double.NaN;
                }
                // The gap between the two "Less" values is taken as an absolute value, so the
                // points can be entered in either order.
                if (this.FirstPoint.HasValue && this.SecondPoint.HasValue)
                {
                    X1ToX2 = Math.Abs(LessX1 - LessX2);
                }
                else
                {
                    X1ToX2 = double.NaN;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary> 正态分布标准差概率 </summary>
        /// <param name="deviations">和均值的差的个数</param>
        /// <param name="S">现价</param>
        /// <param name="theta">年化波动率</param>
        /// <param name="T">到期天数</param>
        /// <param name="R">无风险收益率</param>
        public static double GetStandardDeviationPrice(
            double deviations,
            double S,
            double theta,
            double T,
            double R = 0.035)
        {
            // Zero or negative days give NaN. Days become a year fraction by dividing by 245, and
            // the price is S·exp((R−θ²/2)e + deviations·θ·√e). Example: S=100, θ=0.2, T=245 gives
            // e=1, and one deviation gives 100·exp(0.015+0.2) ≈ 123.99.
            if (T <= 0) return double.NaN;
            //得到年化后的到期日
            double e = T / 245.0;
            //E = S*@Exp((R-Theta*Theta/2)*E+StdGauss*Theta*@Sqrt(E));
            return Math.Exp(Math.Log(S) + (R - theta * theta / 2) * e + deviations * theta * Math.Sqrt(e));
        }

        /// <summary> 正态分布一阶标准差区间概率 </summary>
        /// <param name="objectvlaue">目标值∞+-ONth标准差的区间值</param>
        /// <param name="S">现价</param>
        /// <param name="theta">年化波动率</param>
        /// <param name="T">到期天数</param>
        /// <param name="R">无风险收益率</param>
        public static double GetLessThanIntervalProbability(
            double objectvlaue,
            double S,
            double theta,
            double T,
            double R = 0.035)
        {
            // Zero or negative days give NaN rather than letting the divisor θ√e become zero.
            if (T <= 0) return double.NaN;

            //得到年化后的到期日
            double e = T / 245.0;
            // The argument is (ln(S/K) + (R−θ²/2)e) / (θ√e), the Black–Scholes d2 term with K as
            // the target price. Example: S=100, K=100, θ=0.2, e=1 gives 0.015/0.2 = 0.075.
            return CalcHelper.CDF((Math.Log(S / objectvlaue) + (R - theta * theta / 2) * e) / (theta * Math.Sqrt(e)));
        }

    }
}
