/*
 * Shows a list of business query results in a grid window. The user can save the grid's contents
 * as a UTF-8 CSV file chosen in a save dialog, or copy a row or a single cell from a context menu.
 * A right-button press on the grid records the row and column under the pointer, and the copy
 * handlers act only on those recorded values. The close handler hides the window rather than
 * closing it, so the same instance can be refilled through RefreshDatas.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using HSUCF.WPF.Controls;
using Microsoft.Win32;
using Prironor.CustomControls;
using Prironor.Plugin.Trade.ViewModel;
using Prironor.DataModel.Rsponse;
using Prironor.Common.Utilities;
using System.IO;
using System.Text;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// Interaction logic for BusinessSummaryView.xaml
    /// </summary>
    public partial class BusinessSummaryView : HsWindow
    {
        /// <summary>
        /// Column of the cell last hit by a right-button press; it is left unchanged when a press
        /// misses a cell, so it can refer to an earlier column.
        /// </summary>
        private DataGridColumn _menuActiveColumn;
        /// <summary>
        /// Row under the pointer at the last right-button press, reassigned on every press; the
        /// copy handlers do nothing while it is null.
        /// </summary>
        private DataGridRow _menuActiveRow;

        public BusinessSummaryView(List<RspQryBusiness> summaryBusinesses)
        {
            InitializeComponent();
            BusinessData1.ItemsSource = summaryBusinesses;
        }

        private void Export_OnClick(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveDialog = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = ResourceUtility.LoadString("strTransactionData")
            };

            // ShowDialog returns a nullable bool, and only an explicit true (a file was confirmed)
            // leads to the export.
            if (saveDialog.ShowDialog() == true)
            {
                try
                {
                    string fileName = saveDialog.FileName;
                    string strCSVData = string.Empty;

                    // The CSV text is built from the grid control rather than from the source
                    // list.
                    strCSVData = DataGridPlus.GetCsvData(BusinessData1);

                    File.WriteAllText(fileName, strCSVData, Encoding.UTF8);
                }
                catch
                {
                    // A failure while building or writing reports the error and returns, so the
                    // success message below appears only after the write completed.
                    HsMessageBox.Show(ResourceUtility.LoadString("strExportDataFailed"));
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("strExportDataSucceed"));
            }
        }

        #region Public Methods

        public void RefreshDatas(List<RspQryBusiness> summaryBusinesses)
        {
            BusinessData1.ItemsSource = summaryBusinesses;
        }

        #endregion

        private void Close_OnClick_OnClick(object sender, RoutedEventArgs e)
        {
            // Hiding keeps this instance and its grid alive, so RefreshDatas can later show new
            // data in the same window.
            Hide();
        }

        private void Copy_OnClick(object sender, RoutedEventArgs e)
        {
            if (_menuActiveRow != null)
            {
                DataGridPlus.CopyCurrentRowValue(BusinessData1, _menuActiveRow);
            }
        }

        private void CopyData_OnClick(object sender, RoutedEventArgs e)
        {
            if (_menuActiveColumn != null && _menuActiveRow != null)
            {
                DataGridPlus.CopyCurrentCellValue(_menuActiveColumn, _menuActiveRow);
            }
        }

        private void BusinessData1_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The row is taken on every press, but the column is updated only when a cell was hit.
            _menuActiveRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(e);
            var gridCell = DataGridPlus.GetDataGridCellByRoutedEventArgs(e);
            if (gridCell != null)
            {
                _menuActiveColumn = gridCell.Column;
            }
        }
    }
}
