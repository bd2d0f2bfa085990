/*
 * Hosts a condition-import window whose view model gets the orders and a callback that closes this
 * window, and executes the view model's LoadedCommand once the window has loaded.
 */
using HSUCF.WPF.Controls;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel;
using System.Collections.Generic;
using System.Windows;

namespace Prironor.Plugin.Trade.View
{
    public partial class ConditionImportWnd : HsWindow
    {
        private ConditionImportVM vm;
        public ConditionImportWnd(List<ConditionImportInfo> orders)
        {
            InitializeComponent();
            vm = new ConditionImportVM(orders, closeWnd);
            this.DataContext = vm;
            Loaded += (s, e) => vm.LoadedCommand.Execute(null);
        }

        void closeWnd()
        {
            this.Close();
        }
    }
}
