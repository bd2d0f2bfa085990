/*
 * Dialog that turns two percentage controls into volatility multipliers. Each change is published
 * as a one-entry dictionary, "VolatilityDown" or "VolatilityTop", to the subscriber named
 * "SituationAnalysisViewModel".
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
    /// VolatilityArgs.xaml 的交互逻辑
    /// </summary>
    public partial class VolatilityArgs : HsWindow
    {
        public VolatilityArgs()
        {
            InitializeComponent();
            UcfContext.EventAggregator.Subscribe(this, "VolatilityArgs");
        }
        private void VolatilityDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            var hsNumericUpDown = sender as HsNumericUpDown;
            Dictionary<string, double> paras = new Dictionary<string, double>();
            // The percentage becomes a lower factor: 10 gives 1.0 - 0.10 = 0.9.
            paras.Add("VolatilityDown", 1.0 -((double)hsNumericUpDown.Value.Value)*0.01);
            UcfContext.EventAggregator.Publish<Dictionary<string, double>>(
                paras, true, null, new string[] { "SituationAnalysisViewModel" });
        }

        private void VolatilityTop_ValueChanged(object sender, RoutedPropertyChangedEventArgs<decimal?> e)
        {
            var hsNumericUpDown = sender as HsNumericUpDown;
            Dictionary<string, double> paras = new Dictionary<string, double>();
            // The percentage becomes an upper factor: 10 gives 1.0 + 0.10 = 1.1.
            paras.Add("VolatilityTop", 1.0 + ((double)hsNumericUpDown.Value.Value)*0.01);
            UcfContext.EventAggregator.Publish<Dictionary<string, double>>(
                paras, true, null, new string[] { "SituationAnalysisViewModel" });
        }
    }
}
