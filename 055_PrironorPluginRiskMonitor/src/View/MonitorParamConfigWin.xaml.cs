/*
 * Shows the monitor parameter editor in its own window and hands itself to the view model. It
 * keeps the alert-sound checkbox in step with the shared StaticModel held by the object locator.
 */
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.CustomControls;
using Prironor.Plugin.RiskMonitor.ViewModel;
using Prironor.Common.Utilities;
using Prironor.Plugin.RiskMonitor.Model;

namespace Prironor.Plugin.RiskMonitor.View
{
    /// <summary>
    /// MonitorParamConfigWin.xaml 的交互逻辑
    /// </summary>
    public partial class MonitorParamConfigWin : HsWindow
    {
        private MonitorParamConfigVm _vm;

        public MonitorParamConfigWin()
        {
            _vm = new MonitorParamConfigVm(this);

            InitializeComponent();


            DataContext = _vm;

            // The checkbox starts from the shared StaticModel value, because the click handler
            // below is the only place that writes it back.
            alertSound.IsChecked = MtObjectLocator.GetOrDefault<StaticModel>().IsAlertSound;
        }

        /// <summary>A rule chosen in the table fills the editor below it (GridMonitorSelectedChangeCmd).</summary>
        private void MonitorsTable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _vm.GridMonitorSelectedChangeCmd.Execute(null);
        }

        private void alertSound_Click(object sender, RoutedEventArgs e)
        {
            // An indeterminate (null) check state counts as off. The setting is saved to XML right
            // away, so every click is persisted.
            MtObjectLocator.GetOrDefault<StaticModel>().IsAlertSound = alertSound.IsChecked ?? false;
            MtObjectLocator.GetOrDefault<StaticModel>().SaveMonitorParams2Xml();
        }
    }
}
