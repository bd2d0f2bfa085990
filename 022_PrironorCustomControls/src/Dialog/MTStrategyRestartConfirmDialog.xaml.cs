/*
 * Confirmation window that hosts a view supplied by the caller in paramsDisplay. OK sets
 * DialogResult to true, and Cancel or the close button set it to false, which closes the window
 * when it was opened with ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using System.Windows.Interactivity;
using Prironor.Common;
using Prironor.Common.Config;

namespace Prironor.CustomControls.Dialog
{
    public partial class MTStrategyRestartConfirmDialog : HsWindow
    {
        public MTStrategyRestartConfirmDialog(UserControl restartView)
        {
            InitializeComponent();
            this.paramsDisplay.Content = restartView;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void CloseBtn_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

    }
}
