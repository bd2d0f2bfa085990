/*
 * Shows a confirmation dialog for a group order: the constructor builds an MtOrderConfirmVM from
 * the GroupEntrust and binds it, OK and Cancel set DialogResult, and OK also stores the checkbox
 * choice in IsPrompt.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prironor.Common.Public;
using Prironor.DataModel.Common;
using  HSUCF.WPF.Controls;

namespace Prironor.CustomControls.Dialog
{
    public partial class MTGroupOrderConfirmDialog : HsWindow
    {
        public bool IsPrompt { get; set; }

        public MTGroupOrderConfirmDialog(GroupEntrust groupEntrust)
        {
            InitializeComponent();

            Owner=PBoxContext.MainWindow;
            var vm = new MtOrderConfirmVM();
            DataContext = vm;
            vm.SetOrder(groupEntrust);
            Owner=PBoxContext.MainWindow;
            btnOK.Focus();
        }

        private void HsWindow_Closed(object sender, System.EventArgs e)
        {
        }

        private void btnOK_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // IsPrompt is the inverse of the checkbox, so a checked box gives false; reading Value
            // assumes the checkbox state is never null.
            IsPrompt = !chkPrompt.IsChecked.Value;
            // Setting DialogResult closes a window opened with ShowDialog and makes ShowDialog
            // return this value.
            DialogResult = true;
        }

        private void btnCancel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DialogResult = false;
        }

        /// <summary>
        /// A click on the window clears the selection in both grids.
        /// </summary>
        private void mouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            dgOrders.UnselectAll();
            dgSummary.UnselectAll();
        }
  
    }
}
