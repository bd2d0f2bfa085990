/*
 * A dialog whose OK and Cancel buttons set DialogResult, which closes it when it is shown with
 * ShowDialog. Its filter box passes every text change to the SelectDialogVM's FilterChangedCmd.
 */
using HSUCF.WPF.Controls;
using Prironor.Plugin.Trade.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.View
{
    public partial class SelectDialog : HsWindow
    {
        public SelectDialog()
        {
            InitializeComponent();
        }

        void btnCancel_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;
        }

        void btnOK_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = true;
        }

        private void txtFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // With any other DataContext, or none, typing in the filter does nothing.
            var vm = this.DataContext as SelectDialogVM;
            if (vm != null)
                vm.FilterChangedCmd.Execute(this.txtFilter.Text);
        }
    }
}
