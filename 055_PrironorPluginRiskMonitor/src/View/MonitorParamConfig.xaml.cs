/*
 * Hosts the monitor parameter editor as an embeddable control. It builds its own view model with
 * no window argument and binds it as the data context once the XAML is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.CustomControls;
using Prironor.Plugin.RiskMonitor.Model;
using Prironor.Common.Utilities;
using Prironor.Plugin.RiskMonitor.ViewModel;


namespace Prironor.Plugin.RiskMonitor.View
{
    /// <summary>
    /// Interaction logic for MonitorParamConfig.xaml
    /// </summary>
    public partial class MonitorParamConfig : UserControl
    {
        private MonitorParamConfigVm _vm;

        public MonitorParamConfig()
        {
            _vm = new MonitorParamConfigVm(null);

            InitializeComponent();


            DataContext = _vm;
        }

    }
}
