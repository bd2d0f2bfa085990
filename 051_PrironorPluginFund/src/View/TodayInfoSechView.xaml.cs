/*
 * Shows today's records for an account and lets each grid be saved from its context menu. The
 * constructor creates the view model, and UserChange later pushes a chosen account into it. Each
 * of the four menu handlers climbs from the clicked menu item to its ContextMenu and takes the
 * grid that menu was opened on. It then calls ExportExcel with a localized default file name.
 * ExportExcel asks for a path, writes the grid's rows as comma-separated text and reports success
 * or failure in a message box. A failed cast at any step ends a handler without a message.
 */
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Controls;
using Microsoft.Win32;
using Prironor.CustomControls;
using Prironor.CustomControls.MTControl;
using Prironor.Plugin.Fund.ViewModel;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Fund.View
{
    /// <summary>
    /// TodayInfoSechView.xaml 的交互逻辑
    /// </summary>
    public partial class TodayInfoSechView : HsWindow
    {
        /// <summary>
        /// UserChange depends on DataContext still being this view model instance, because it casts
        /// back to that type.
        /// </summary>
        public TodayInfoSechView()
        {
            InitializeComponent();
            DataContext = new TodayInfoSechViewModel();
        }

        /// <summary>Selects the account in the window.</summary>
        public void UserChange(UserBase userBase)
        {
            (this.DataContext as TodayInfoSechViewModel).BindUserBase = userBase;
        }
        
        #region 成交回报
        /// <summary>
        /// Exports whichever grid the menu was opened on, so the same handler works for any grid
        /// that shares this menu.
        /// </summary>
        private void oncrBtnClick(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            if (menu != null)
            {
                ContextMenu contextMenu = TreeHelper.TryFindParent<ContextMenu>(menu);
                if (contextMenu != null)
                {
                    HsDataGrid dg = contextMenu.PlacementTarget as HsDataGrid;
                    if (dg != null)
                    {
                        ExportExcel(dg, ResourceUtility.LoadString(ResourceKeys.FundDeal));
                    }
                }
            }
        }
        #endregion

        #region 成交汇总
        /// <summary>
        /// Same lookup as the deal handler, but the default file name comes from the summary
        /// resource.
        /// </summary>
        private void onSummaryBtnClick(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            if (menu != null)
            {
                ContextMenu contextMenu = TreeHelper.TryFindParent<ContextMenu>(menu);
                if (contextMenu != null)
                {
                    HsDataGrid dg = contextMenu.PlacementTarget as HsDataGrid;
                    if (dg != null)
                    {
                        ExportExcel(dg, ResourceUtility.LoadString(ResourceKeys.FundDealSummary));
                    }
                }
            }
        }
        #endregion
        #region 行权信息
        /// <summary>
        /// Same lookup again, with the exercise resource supplying the default file name.
        /// </summary>
        private void onExerciseBtnClick(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            if (menu != null)
            {
                ContextMenu contextMenu = TreeHelper.TryFindParent<ContextMenu>(menu);
                if (contextMenu != null)
                {
                    HsDataGrid dg = contextMenu.PlacementTarget as HsDataGrid;
                    if (dg != null)
                    {
                        ExportExcel(dg, ResourceUtility.LoadString(ResourceKeys.FundExercise));
                    }
                }
            }
        }
        #endregion
        #region 委托信息
        /// <summary>
        /// Same lookup again, with the entrust resource supplying the default file name.
        /// </summary>
        private void onEntrustBtnClick(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            if (menu != null)
            {
                ContextMenu contextMenu = TreeHelper.TryFindParent<ContextMenu>(menu);
                if (contextMenu != null)
                {
                    HsDataGrid dg = contextMenu.PlacementTarget as HsDataGrid;
                    if (dg != null)
                    {
                        ExportExcel(dg, ResourceUtility.LoadString(ResourceKeys.FundEntrust));
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// Despite its name, this writes CSV text and not a workbook; the filter and default
        /// extension limit the dialog to .csv files.
        /// </summary>
        private void ExportExcel(HsDataGrid dg, string fileName)
        {
            if(dg == null)
            {
                return;
            }
            SaveFileDialog dlg = new SaveFileDialog
            {
                Title = ResourceUtility.LoadString(ResourceKeys.FundSaveResult),
                DefaultExt = ".csv",
                Filter = "csv file(*.csv)|*.csv",
                FilterIndex = 1,
                FileName = fileName
            };
            // ShowDialog returns a nullable bool, and a null result is treated the same as a
            // cancel, so nothing is written.
            bool? result = dlg.ShowDialog();
            if (result??false)
            {
                try
                {
                    string fileSavePath = dlg.FileName;
                    string csvData = DataGridPlus.GetCsvData(dg);
                    // Encoding.UTF8 writes a byte-order mark at the start of the file, and an
                    // existing file at that path is overwritten.
                    File.WriteAllText(fileSavePath, csvData, Encoding.UTF8);
                }
                catch
                {
                    // Any exception from building or writing the data ends up here, and the return
                    // keeps the success message from also showing.
                    HsMessageBox.Show(ResourceUtility.LoadString(ResourceKeys.FundSaveFail));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString(ResourceKeys.FundSaveSuccess));
            }
        }

    }
}
