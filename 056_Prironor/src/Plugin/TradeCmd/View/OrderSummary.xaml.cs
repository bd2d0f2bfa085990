/*
 * Shows a summary window for a given set of orders, backed by a TradeSummaryViewModel built from
 * that collection. Double-clicks on the command grid and clicks on the position grid are forwarded
 * to view model commands, wrapped in an ExCommandParameter that carries the sender, the event args
 * and the row selected at that moment. Export writes the contract summary grid to a CSV file
 * chosen by the user.
 */
namespace Prironor.Plugin.TradeCmd.View
{
    using System.Collections.ObjectModel;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;

    using HSUCF.WPF.Controls;
    using HSUCF.WPF.Core;

    using Microsoft.Win32;

    using Prironor.Business.Core.Services;
    using Prironor.Common.Utilities;
    using Prironor.CustomControls;
    using Prironor.DataModel.Common;
    using Prironor.DataModel.TradeCmd;
    using Prironor.Plugin.TradeCmd.Model;
    using Prironor.Plugin.TradeCmd.ViewModel;

    using TradeSummary;

    public partial class OrderSummary : HsWindow
    {
        public OrderSummary(ObservableCollection<OrderInfo> orders)
        {
            InitializeComponent();
            var vm = new TradeSummaryViewModel(orders);
            this.DataContext = vm;
            // A closed window is never shown again (汇总 opens a new one), so its view model leaves
            // the quote event here; otherwise the singleton would keep it alive.
            this.Closed += (s, e) => ClientService.GetInstance().RspQryHQSnapshotNotify -= vm.OnQuoteSnapshot;
        }

        /// <summary>A double-clicked order is summed up alone (MouseDoubleClickCommand).</summary>
        private void dgCombCmd_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The cast assumes the DataContext is still the view model set in the constructor; any
            // other object would throw here.
            var vm = (TradeSummaryViewModel)this.DataContext;
            vm.MouseDoubleClickCommand.Execute(new ExCommandParameter { Sender = sender, EventArgs = e, Parameter = this.dgCombCmd.SelectedItem });
        }

        /// <summary>A clicked instruction position lists its fills in 组合成交 (CmdPositionClickCommand).</summary>
        private void dgCombHold_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var vm = (TradeSummaryViewModel)this.DataContext;
            vm.CmdPositionClickCommand.Execute(new ExCommandParameter { Sender = sender, EventArgs = e, Parameter = this.dgCombHold.SelectedItem });
        }

        private void Export(object sender, RoutedEventArgs e)
        {
            var saveDlg = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "Excel CSV File (*.csv)|*.csv|All File (*.*)|*.*",
                FilterIndex = 1,
                FileName = "ContractsPosition"
            };

            // ShowDialog returns a nullable bool, so only an explicit confirmation passes; cancel
            // or close gives false and nothing is written.
            if (saveDlg.ShowDialog() == true)
            {
                try
                {
                    var filename = saveDlg.FileName;
                    // Only the contract summary grid is exported, turned into CSV text by
                    // DataGridPlus from what the grid holds.
                    var csv = DataGridPlus.GetCsvData(this.dgContractSummary);
                    // WriteAllText replaces an existing file of the same name rather than
                    // appending to it.
                    System.IO.File.WriteAllText(filename, csv, Encoding.UTF8);
                }
                catch
                {
                    // Any exception from building or writing the CSV ends here, and the return
                    // keeps the success message from also showing.
                    HsMessageBox.Show(ResourceUtility.LoadString("Mt_Plugin_TradeCmd:ViewModel:Common:Fail"));
                    return;
                }

                HsMessageBox.Show(ResourceUtility.LoadString("Mt_Plugin_TradeCmd:ViewModel:Common:Success"));
            }
        }
    }
}
