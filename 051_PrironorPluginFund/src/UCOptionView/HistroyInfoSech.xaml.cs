/*
 * A history query window whose view model is HistroyInfoSechVM. Grid contents can be saved as
 * UTF-8 CSV files from context menus, and the two date pickers restrict each other's calendars.
 * The deliver, history transfer and capital flow tabs start collapsed.
 */
using HSUCF.WPF.Controls;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Plugin.Fund.ViewModel;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using Prironor.CustomControls;

namespace Prironor.Plugin.Fund.UCOptionView
{
    /// <summary>
    /// HistroyInfoSech.xaml 的交互逻辑
    /// </summary>
    public partial class HistroyInfoSech : HsWindow, IUCPlugin
    {
        public HistroyInfoSech()
        {
            InitializeComponent();
            // UserChange later casts DataContext back to HistroyInfoSechVM, so the view model set
            // here must keep that type.
            base.DataContext = new HistroyInfoSechVM();
            tabDeliver.Visibility = System.Windows.Visibility.Collapsed;
            tabHisTransfer.Visibility = System.Windows.Visibility.Collapsed;
            tabCapitalFlow.Visibility = System.Windows.Visibility.Collapsed;
        }


        private void HisOrder_Load_ContextMenu_Click(object sender, RoutedEventArgs e)
        {
            Export(HisOrder, ResourceUtility.LoadString("IDS_OrderAll.csv"));
        }

        private void Load_ContextMenu_Click(object sender, RoutedEventArgs e)
        {
            // This handler is shared among grids: it walks up from the clicked item to its
            // ContextMenu and exports whichever HsDataGrid opened that menu. Any other placement
            // target leads to no export.
            MenuItem mnuView = sender as MenuItem;
            if (mnuView != null)
            {
                ContextMenu mnu = TreeHelper.TryFindParent<ContextMenu>(mnuView);
                if (mnu != null)
                {
                    HsDataGrid dgTemp = mnu.PlacementTarget as HsDataGrid;
                    if (dgTemp != null)
                    {
                        Export(dgTemp, ResourceUtility.LoadString("IDS_Trade.csv"));
                    }
                }
            }
        }

        private void Load_HisCapitalFlow_Click(object sender, RoutedEventArgs e)
        {
            Export(HisCapitalFlow, ResourceUtility.LoadString("IDS_HisCapitalFlow.csv"));
        }

        /// <summary>
        /// The grid's CSV text comes from DataGridPlus.GetCsvData, and fileName is only the default
        /// name suggested in the dialog.
        /// </summary>
        private void Export(HsDataGrid dataGridView, string fileName)
        {
            if (dataGridView == null)
            {
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Title = ResourceUtility.LoadString("IDS_DataorderExportFiles"),
                DefaultExt = ".csv",
                Filter = "csv files(*.csv)|*.csv",
                FilterIndex = 1,
                FileName = fileName     //设置默认文件名
            };

            // ShowDialog returns a nullable bool, and only an explicit true goes on to write; a
            // cancel does nothing.
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    string fName = saveFileDialog.FileName;     // get path+file name
                    string dgsContents = DataGridPlus.GetCsvData(dataGridView);
                    // WriteAllText replaces any existing file, and Encoding.UTF8 writes a byte
                    // order mark at its start.
                    File.WriteAllText(fName, dgsContents, Encoding.UTF8);
                }
                catch
                {
                    // Any exception from building or writing the CSV shows the failure message,
                    // and the return skips the completion message.
                    HsMessageBox.Show(ResourceUtility.LoadString("IDS_InformationExportFails"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("IDS_ExportationComplete"));
            }
        }

        private void BeginDate_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Picking a begin date of the 10th makes the end calendar start at the 10th. Clearing
            // the selection gives null, which removes the limit.
            EndDate.DisplayDateStart = BeginDate.SelectedDate;
        }

        private void EndDate_SelectedDateChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // This mirrors the begin picker's rule: the begin calendar cannot run past the chosen
            // end date.
            BeginDate.DisplayDateEnd = EndDate.SelectedDate;
        }
        /// <summary>
        /// Passes the new user to the view model bound in the constructor.
        /// </summary>
        public void UserChange(UserBase userBase)
        {
            (this.DataContext as HistroyInfoSechVM).BindUserBase = userBase;
        }


    }
}
