/*
 * Shows a window whose bindings read from one LockViewModel, created in the constructor and shared
 * by both handlers. Leaving a stock code box with non-empty text asks the view model for lock
 * volumes for that code, and the button opens a CoveredShort window given the view model's bound
 * user.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.Exercise.View;
using Prironor.CustomControls;
using Prironor.Common.Public;
using HSUCF.WPF.Controls;
using Trading.LockVolume;

namespace Prironor.Plugin.Exercise
{
    /// <summary>
    /// CoveredView.xaml 的交互逻辑
    /// </summary>
    public partial class CoveredView : HsWindow
    {
        private LockViewModel vm;

        public CoveredView()
        {
            InitializeComponent();
            vm = new LockViewModel();
            this.DataContext = vm;
        }

        /// <summary>
        /// 界面跳转
        /// </summary>
        private void Covered_Click(object sender, RoutedEventArgs e)
        {
            CoveredShort cs = new CoveredShort(vm.BindUserBase);
            cs.Owner = PBoxContext.MainWindow;
            cs.Show();
            // Each click subscribes one more handler, so the child window closes together with the
            // main window, and any error from Close is ignored.
            PBoxContext.MainWindow.Closing += (wobj, args) =>
            {
                try
                {
                    cs.Close();
                }
                catch
                {
                }

            };
        }
        private void StockCode_LostFocus(object sender, RoutedEventArgs e)
        {
            var txb = sender as HsTextBox;
            if (txb == null ||txb.Text == null || txb.Text == "")
            {
                return;
            }

            vm.RequestLockVolumes(txb.Text);
           
        }
    }
}
