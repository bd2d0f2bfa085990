/*
 * A window that lists hold-query results in the HoldData grid. RefreshDatas swaps in a new list.
 * The export button writes the grid's CSV text, built by DataGridPlus, to a file the user picks. A
 * right mouse press records the row and column under the pointer, and the context-menu copy
 * commands later use those recorded targets. The close button only hides the window, so the same
 * instance can be refreshed and shown again.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;
using System.IO;
using System.Text;
using Prironor.Common.Utilities;
using Prironor.CustomControls;
using Prironor.DataModel;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Trade.View
{
    /// <summary>
    /// 持仓汇总界面
    /// </summary>
    public partial class HoldSummaryView : HSUCF.WPF.Controls.HsWindow
    {
        /// <summary>
        /// Both fields are written only by the right-button handler and read by the copy handlers.
        /// They are null until the first right-click and otherwise keep the last recorded target.
        /// </summary>
        private DataGridColumn _menuActiveColumn;
        private DataGridRow _menuActiveRow;

        public HoldSummaryView(List<RspQryHold> summaryHold)
        {
            InitializeComponent();
            HoldData.ItemsSource = summaryHold;
        }
        /// <summary>
        /// 当导出按钮被点击时执行
        /// </summary>
        /// <param name="sender">事件发送对象</param>
        /// <param name="e">事件参数</param>
        private void Export_OnClick(object sender, RoutedEventArgs e)
        {
            // The dialog offers only CSV files, and its suggested file name comes from a localized
            // resource string.
            SaveFileDialog sfd = new SaveFileDialog
            {
                DefaultExt = "csv",
                Filter = "CSV Files (*.csv)|*.csv",
                FilterIndex = 1,
                FileName = ResourceUtility.LoadString("strPositionData"),
            };

            if (sfd.ShowDialog() == true)
            {
                try
                {
                    string fileName = sfd.FileName;
                    string content = string.Empty;
                    content = DataGridPlus.GetCsvData(HoldData);
                    // File.WriteAllText with Encoding.UTF8 writes a UTF-8 byte-order mark before
                    // the text. Any exception from building or writing the data shows the failure
                    // message and returns before the success message.
                    System.IO.File.WriteAllText(fileName, content, Encoding.UTF8);
                }
                catch
                {
                    HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString("strExportDataFailed"));
                    return;
                }
                HSUCF.WPF.Controls.HsMessageBox.Show(ResourceUtility.LoadString("strExportDataSucceed"));
            }
        }
        /// <summary>
        /// 刷新持仓数据函数
        /// </summary>
        /// <param name="summaryHold">持仓数据</param>
        public void RefreshDatas(List<RspQryHold> summaryHold)
        {
            // Replacing ItemsSource makes the grid rebind to the new list object instead of
            // merging rows into the old one.
            HoldData.ItemsSource = summaryHold;
        }

        /// <summary>
        /// 当关闭按钮被点击时执行
        /// </summary>
        /// <param name="sender">事件发送对象</param>
        /// <param name="e">事件参数</param>
        private void Close_OnClick_OnClick(object sender, RoutedEventArgs e)
        {
            // Hiding instead of closing keeps this instance alive for later RefreshDatas calls.
            this.Hide();
        }

        /// <summary>
        /// 当复制行按钮被点击时执行
        /// </summary>
        /// <param name="sender">事件发送对象</param>
        /// <param name="e">事件参数</param>
        private void Copy_OnClick(object sender, RoutedEventArgs e)
        {
            // The copy runs only when a row was recorded by an earlier right-click.
            if (_menuActiveRow != null) DataGridPlus.CopyCurrentRowValue(HoldData, _menuActiveRow);
        }


        /// <summary>
        /// 当复制单元格按钮被点击时执行
        /// </summary>
        /// <param name="sender">事件发送对象</param>
        /// <param name="e">事件参数</param>
        private void CopyData_OnClick(object sender, RoutedEventArgs e)
        {
            if (_menuActiveColumn != null && _menuActiveRow != null)
                DataGridPlus.CopyCurrentCellValue(_menuActiveColumn, _menuActiveRow);
        }

        /// <summary>
        /// 持仓数据窗口鼠标右键按下时执行
        /// </summary>
        /// <param name="sender">事件发送对象</param>
        /// <param name="e">事件参数</param>
        private void BusinessData1_OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The row may be null if the press was not on a row. The column is updated only when a
            // cell was found, so after a press outside any cell it keeps the value from the
            // previous click.
            _menuActiveRow = DataGridPlus.GetDataGridRowByRoutedEventArgs(e);
            var dataGridCell = DataGridPlus.GetDataGridCellByRoutedEventArgs(e);
            if (dataGridCell != null) _menuActiveColumn = dataGridCell.Column;
        }
    }
}
