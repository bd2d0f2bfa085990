/*
 * Creates a TQuotesVm, hands it the up, middle and down grids once InitializeComponent has created
 * them, and then binds it as the DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Prironor.Plugin.HQ.ViewModel;
using HSUCF.WPF.Controls;

namespace Prironor.Plugin.HQ.View
{
    /// <summary>
    /// TQuotes.xaml 的交互逻辑
    /// </summary>
    public partial class TQuotes : UserControl
    {
        public TQuotes()
        {
            InitializeComponent();
            TQuotesVm vm = new TQuotesVm();
            vm.InitUpDownDatagrid(this.upOptionQuoteGrid, this.midQuoteGrid, this.downOptionQuoteGrid);
            this.DataContext = vm;
        }
    }
}
