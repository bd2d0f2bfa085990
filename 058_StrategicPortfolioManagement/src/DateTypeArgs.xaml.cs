/*
 * Lets the user pick a month count in a numeric up-down bounded by the limit held in a
 * DateArgModel, and publishes each accepted value through the event aggregator. The Loaded handler
 * copies the model's limit and current count into the control. Each value change is clamped to the
 * range from 1 to that limit and then published to the situation-analysis view model.
 */
using StrategicPortfolioTrading;
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel.Composition;
using HSUCF.WPF.Core;
using System.Windows.Media.Animation;
using HSUCF.WPF.Controls.Chart;
using OxyPlot;
using OxyPlot.Series;
using HSUCF.WPF.Controls.Charting;
namespace StrategicPortfolioManagement
{
    /// <summary>
    /// DateTypeArgs.xaml 的交互逻辑
    /// </summary>
    public partial class DateTypeArgs : HsWindow
    {
        /// <summary>
        /// Loaded reads its limit and count, so set them before the window is shown.
        /// </summary>
        public DateArgModel SelectedDateRemainModel;
        public DateTypeArgs()
        {
            InitializeComponent();
            SelectedDateRemainModel = new DateArgModel();
        }

        private void DateArg_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            int minNumber = 1;
            HsNumericUpDown numericUpDown = sender as HsNumericUpDown;
            if (numericUpDown.Value != null)
            {
                // Upper bound is checked before the lower one. With a limit of 12, 15 becomes 12
                // and 0 becomes 1; if the limit is below 1, the value ends at 1.
                if (numericUpDown.Value >= SelectedDateRemainModel.DateAmountLimit)
                {
                    numericUpDown.Value = SelectedDateRemainModel.DateAmountLimit;
                }
                if (numericUpDown.Value <= minNumber)
                {
                    numericUpDown.Value = minNumber;
                }

                Dictionary<string, double>  DateArgModels = new Dictionary<string, double>(); ;
                DateArgModels.Add("DateArg", (double)numericUpDown.Value);
                UcfContext.EventAggregator.Publish(DateArgModels, true, null,
                                               "StrategicPortfolioManagementSituationAnalysisViewModel");

            }
        }

        private void HsWindow_Loaded(object sender, RoutedEventArgs e)
        {
            DateArgHsNumericUpDown.Maximum = SelectedDateRemainModel.DateAmountLimit;
            DateArgHsNumericUpDown.Value = SelectedDateRemainModel.DateAmount;
        }
    }
}
