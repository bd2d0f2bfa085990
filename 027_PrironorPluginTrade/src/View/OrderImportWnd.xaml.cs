using HSUCF.WPF.Controls;
using Prironor.Plugin.Trade.Model;
using Prironor.Plugin.Trade.ViewModel;
using System.Collections.Generic;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// Orders read from a sheet, shown for choosing before OrderImportVM sends the chosen ones.
    /// </summary>
    public partial class OrderImportWnd : HsWindow
    {
        public OrderImportWnd(List<OrderImportInfo> orders)
        {
            InitializeComponent();
            var vm = new OrderImportVM(orders, Close);
            DataContext = vm;
            Loaded += (s, e) => vm.LoadedCommand.Execute(null);
        }
    }
}
