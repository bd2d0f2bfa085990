/*
 * Dialog for choosing a day count for the situational analysis. On load it copies the day count
 * and its upper bound from SelectedDateRemainModel into the numeric control. Each later change is
 * clamped to the range 1..DateAmountLimit and published as a one-entry dictionary under the key
 * "DateArg" to the subscriber named "SituationAnalysisViewModel".
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// DateTypeArgs.xaml 的交互逻辑
    /// </summary>
    public partial class DateTypeArgs : HsWindow
    {
        /// <summary>
        /// Public so the opener can set DateAmount and DateAmountLimit before the window is shown;
        /// only HsWindow_Loaded copies them into the control.
        /// </summary>
        public DateArgModel SelectedDateRemainModel = null;
        public DateTypeArgs()
        {
            InitializeComponent();
            UcfContext.EventAggregator.Subscribe(this, "DateTypeArgs");
            SelectedDateRemainModel = new DateArgModel();
        }

        private void DateArg_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            int dateArgMin = 1;
            var hsNumericUpDown = sender as HsNumericUpDown;
            // A cleared control publishes nothing.
            if (!hsNumericUpDown.Value.HasValue)
            {
                return;
            }
            // The upper bound is applied before the lower bound, so the minimum of 1 wins when the
            // limit is below 1. With limit 30, 45 becomes 30 and 0 becomes 1. With limit 0, 5
            // becomes 0 and then 1.
            if (hsNumericUpDown.Value >= SelectedDateRemainModel.DateAmountLimit)
            {
                hsNumericUpDown.Value = SelectedDateRemainModel.DateAmountLimit;
            }
            if (hsNumericUpDown.Value <= dateArgMin)
            {
                hsNumericUpDown.Value = dateArgMin;
            }

            Dictionary<string, double> paras = new Dictionary<string, double>();
            paras.Add("DateArg", (double)hsNumericUpDown.Value.Value);
            UcfContext.EventAggregator.Publish<Dictionary<string, double>>(
                paras, true, null, new string[] { "SituationAnalysisViewModel" });
        }

        private void HsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Maximum is set before Value so that the initial day count is accepted against the
            // new bound.
            DateArgHsNumericUpDown.Maximum = SelectedDateRemainModel.DateAmountLimit;
            DateArgHsNumericUpDown.Value = SelectedDateRemainModel.DateAmount;
        }
    }

    /// <summary>
    /// 日期参数
    /// </summary>
    public class DateArgModel : ViewModelBase
    {
        /// <summary>
        /// 延长日期数
        /// </summary>
        public int DateAmount
        {
            get
            {
                return GetValue(() => DateAmount);
            }
            set
            {
                SetValue(() => DateAmount, value);
            }
        }

        /// <summary>
        /// 最大延长日期数
        /// </summary>
        public int DateAmountLimit
        {
            get
            {
                return GetValue(() => DateAmountLimit);
            }
            set
            {
                SetValue(() => DateAmountLimit, value);
            }
        }
    }
}
