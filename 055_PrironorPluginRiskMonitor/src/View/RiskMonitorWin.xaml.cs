/*
 * Main risk monitor window. It builds its view model with itself as the argument, becomes owned by
 * the main window and sizes itself from the screen work area. The maximize button's tooltip and
 * icon change with the window state. On close it removes the shared StaticModel from the locator
 * and disposes the view model before closing.
 */
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Prironor.Plugin.RiskMonitor.ViewModel;
using Prironor.Common.Utilities;
using Prironor.Common.Public;

namespace Prironor.Plugin.RiskMonitor.View
{
    /// <summary>
    /// RiskMonitorWin.xaml 的交互逻辑
    /// </summary>
    public partial class RiskMonitorWin : HsWindow
    {
        private RiskMonitorWinVm _vm;

        public RiskMonitorWin()
        {
            _vm = new RiskMonitorWinVm(this);

            InitializeComponent();
            DataContext = _vm;

            Load();
        }

        private void Load()
        {
            Owner = PBoxContext.MainWindow;

            // Example: a 1920x1040 work area gives 1440x780, while a 1024x768 area gives 768x576,
            // which the lower bounds below raise to 800x600.
            double width = SystemParameters.WorkArea.Width * 0.75;
            double height = SystemParameters.WorkArea.Height * 0.75;

            this.Width = width < 800 ? 800 : width;
            this.Height = height < 600 ? 600 : height;
        }

        private void MaxBtn_Click(object sender, RoutedEventArgs e)
        {
            // A minimized window matches neither branch, so the click then does nothing.
            if (this.WindowState == WindowState.Maximized)
            {
                this.WindowState = WindowState.Normal;
                MaxBtn.ToolTip = ResourceUtility.LoadString("MaximizeBtn");
                MaxBtn.IconData = ResourceUtility.LoadResource<System.Windows.Media.Geometry>("Png_Max");
            }
            else if (this.WindowState == WindowState.Normal)
            {
                this.WindowState = WindowState.Maximized;
                MaxBtn.ToolTip = ResourceUtility.LoadString("ResumeBtn");
                MaxBtn.IconData = ResourceUtility.LoadResource<System.Windows.Media.Geometry>("Png_Normal");
            }
        }

        /// <summary>Another account drops the positions shown, and the next refresh loads the new account's (ChangeFundAccountCommand).</summary>
        private void FundAccounts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _vm.ChangeFundAccountCommand.Execute(null);
        }

        private void MinBtn_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {            
            // This drops the shared StaticModel instance that MonitorParamConfigWin reads and
            // writes.
            MtObjectLocator.Delete<Model.StaticModel>();
            _vm.Dispose();
            this.Close();
        }
    }
}
