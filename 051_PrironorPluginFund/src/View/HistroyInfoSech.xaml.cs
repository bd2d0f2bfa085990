/*
 * Shows a history query window bound to a HistroyInfoSechVM and exports its grids to CSV files.
 * Three click handlers each choose a grid, either a named one or the one a context menu was opened
 * on, along with a localized default file name. All three pass through exportdata, which asks for
 * a path and writes the grid's CSV text. Two date handlers stop the begin and end pickers from
 * offering an inverted range.
 */
namespace Prironor.Plugin.Fund.View
{
    using HSUCF.WPF.Controls;
    using Microsoft.Win32;
    using Prironor.Common.Utilities;
    using Prironor.CustomControls;
    using Prironor.Plugin.Fund.ViewModel;
    using System.IO;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;

    public partial class HistroyInfoSech : HsWindow
    {
        public HistroyInfoSech()
        {
            this.InitializeComponent();
            this.DataContext = new HistroyInfoSechVM();
        }

        private void exportMenuitemOrder_Click(object sender, RoutedEventArgs e)
        {
            exportdata(HisOrder, ResourceUtility.LoadString("CapitalStock.HistOrder"));
        }

        private void exportMenuitem_Click(object sender, RoutedEventArgs e)
        {
            if (sender is MenuItem)
            {
                MenuItem menuItem = sender as MenuItem;
                // The grid is found through the menu's PlacementTarget, so this one handler can
                // export whichever HsDataGrid the menu was opened on. If there is no ContextMenu
                // ancestor, or the target is not an HsDataGrid, nothing happens.
                ContextMenu parentMenu = TreeHelper.TryFindParent<ContextMenu>(menuItem);
                if (parentMenu != null)
                {
                    HsDataGrid grid = parentMenu.PlacementTarget as HsDataGrid;
                    if (grid != null)
                    {
                        exportdata(grid, ResourceUtility.LoadString("CapitalStock.HistTrade"));
                    }
                }

            }

        }

        private void FundFlowExport_Click(object sender, RoutedEventArgs e)
        {
            exportdata(HisCapitalFlow, ResourceUtility.LoadString("CapitalStock.CapitalFlow"));
        }

        private void exportdata(HsDataGrid grid,string FileName)
        {
            if (grid == null)
                return;

            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog()
            {
                Title = ResourceUtility.LoadString("Common.Title.Export"),
                DefaultExt = "csv",
                Filter = "*.csv (CSV文件)|*.csv" ,
                FilterIndex = 1,
                FileName = FileName
            };

            // ShowDialog returns a nullable bool, so cancelling or closing the dialog skips the
            // export.
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    string fileName = saveFileDialog.FileName;
                    string csvData = DataGridPlus.GetCsvData(grid);
                    // Encoding.UTF8 makes WriteAllText write a byte order mark, and any existing
                    // file at the chosen path is overwritten.
                    File.WriteAllText(fileName, csvData, Encoding.UTF8);
                }
                catch
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("Common.Msg.ExportFiled"));
                    // Returning here keeps the success message from showing after the failure
                    // message.
                    return;
                }

                HsMessageBox.Show(ResourceUtility.LoadString("Common.Msg.ExportSuccess"));
            }
        }
        private void BeginDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null begin date removes the lower limit on the end picker's calendar. Likewise, a
            // null end date removes the upper limit on the begin picker.
            EndDate.DisplayDateStart = BeginDate.SelectedDate;
        }

        private void EndDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            BeginDate.DisplayDateEnd = EndDate.SelectedDate;
        }
    }
}
