/*
 * Keeps one detail window per command id and links the window's grids to each other.
 * QryDetailsManager holds the windows in a static dictionary keyed by id. Open builds, owns and
 * caches a window the first time an id is seen, then shows the cached one. The window's Closed
 * handler calls Close, which drops the entry so the next Open builds a new window. Inside the
 * window, double-clicks find related rows by matching EntrustNo across the order, pending and fill
 * grids. Four menu handlers each export one grid to a UTF-8 CSV file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using HSUCF.WPF.Controls;
using Prironor.Common;
using Prironor.CustomControls;
using IUV.Common.Keys;
using Prironor.Common.Public;
using Prironor.Business.Cmd;
using Prironor.DataModel.TradeCmd;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Rsponse;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using System.IO;
using Prironor.DataModel;
using System.Windows;
using HSUCF.WPF.Core.Action;
using OrderMonitoring;

namespace Prironor.Plugin.TradeCmd.View
{
    public class QryDetailsManager
    {
        /// <summary>
        /// Static cache shared by every caller. An entry is added only by Open and removed only by
        /// Close.
        /// </summary>
        private static Dictionary<string, QryCombExecuteDetailsWnd> QryDic = new Dictionary<string, QryCombExecuteDetailsWnd>();

        public static void Open(string cmdId)
        {
            // A repeated Open for the same id reuses the cached window instead of creating a
            // second one.
            if (!QryDic.ContainsKey(cmdId))
            {
                var wnd = new QryCombExecuteDetailsWnd(cmdId);
                QryDic.Add(cmdId, wnd);
                // Owned WPF windows stay above the main window and are minimized and closed along
                // with it.
                wnd.Owner = PBoxContext.MainWindow;
            }

            QryDic[cmdId].Show();
        }

        /// <summary>
        /// Removes the cache entry only; it does not close the window. Because a closed WPF window
        /// cannot be shown again, this must run on close so that a later Open creates a new
        /// instance.
        /// </summary>
        public static void Close(string cmdId)
        {
            if (QryDic.ContainsKey(cmdId))
            {
                QryDic.Remove(cmdId);
            }
        }
    }
    /// <summary>
    /// QryCombExecuteDetailsWnd.xaml 的交互逻辑
    /// </summary>
    public partial class QryCombExecuteDetailsWnd : HsWindow
    {
        public string CmdID { get; private set; }

        public QryCombExecuteDetailsWnd(string szCmdID)
        {
            InitializeComponent();
            // Runs after InitializeComponent so the id is put in front of the title loaded from
            // XAML.
            Title = szCmdID + Title;
            // The grids bind to a view model built for this command id.
            DataContext = new OrderMonitorViewModel(szCmdID);
            CmdID = szCmdID;
        }

        /// <summary>
        /// 双击委托成交明细表，定位到委托单
        /// </summary>
        private void dgFillDetails_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Both a scroll viewer and a selected fill row are required; otherwise the handler
            // does nothing.
            var scroll = this.dgEntrustDetails.GetScrollViewer();
            var selectItem = this.dgFillDetails.SelectedItem as RspQryBusiness;
            if (scroll == null || selectItem == null)
            {
                return;
            }

            // Only the first order row whose EntrustNo matches is used, because the loop breaks on
            // the first hit.
            for (int i = 0; i < this.dgEntrustDetails.Items.Count; i++)
            {
                var item = this.dgEntrustDetails.Items[i] as RspQryOrder;
                if (item != null && item.EntrustNo == selectItem.EntrustNo)
                {
                    // Estimates the row's position from its fraction of the list, assuming rows of
                    // equal height, then centres it. Example: 10 rows with a match at index 4 give
                    // per = 0.5. With ExtentHeight 1000 that is height 500, and with
                    // ViewportHeight 200 the offset is 400. The "* 1.0" forces floating-point
                    // division.
                    var per = (i + 1) * 1.0 / this.dgEntrustDetails.Items.Count;
                    var height = scroll.ExtentHeight * per;
                    var line = height - scroll.ViewportHeight / 2;
                    scroll.ScrollToVerticalOffset(line);
                    // Selecting the row also highlights the order the fill belongs to.
                    this.dgEntrustDetails.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// 双击委托表，定位到委托对应的成交记录
        /// </summary>
        private void dgEntrustDetails_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Selects every fill of the double-clicked order and scrolls toward the last one.
            var scroll = this.dgFillDetails.GetScrollViewer();
            var selectItem = this.dgEntrustDetails.SelectedItem as RspQryOrder;
            if (scroll == null || selectItem == null)
            {
                return;
            }

            var selectIndex = -1;
            var selectList = new List<RspQryBusiness>();
            for (int i = 0; i < this.dgFillDetails.Items.Count; i++)
            {
                var item = this.dgFillDetails.Items[i] as RspQryBusiness;
                if (item != null && item.EntrustNo == selectItem.EntrustNo)
                {
                    // Overwritten on each match, so after the loop it holds the index of the last
                    // matching fill, or -1 if none matched.
                    selectIndex = i;
                    selectList.Add(item);
                }
            }

            // Cleared first so fills from an earlier lookup do not stay selected. With no matches
            // the selection ends up empty and no scroll happens.
            dgFillDetails.SelectedItems.Clear();
            if (selectList.Count > 0)
            {
                foreach (RspQryBusiness item in selectList)
                {
                    this.dgFillDetails.SelectedItems.Add(item);
                }
            }

            if (selectIndex >= 0)
            {
                // Uses the same proportional estimate as the fill-to-order lookup, applied to the
                // last matching fill.
                var per = (selectIndex + 1) * 1.0 / this.dgFillDetails.Items.Count;
                var height = scroll.ExtentHeight * per;
                var line = height - scroll.ViewportHeight / 2;
                scroll.ScrollToVerticalOffset(line);
            }
        }

        /// <summary>
        /// 双击挂单表，定位到委托对应的成交记录
        /// </summary>
        private void dgPendingOrders_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Does the same as the order-grid handler but starts from a pending order. All fills
            // with its EntrustNo are selected and the view scrolls toward the last one.
            var scroll = this.dgFillDetails.GetScrollViewer();
            var pendingOrder = this.dgPendingOrders.SelectedItem as RspQryOrder;
            if (scroll == null || pendingOrder == null)
            {
                return;
            }

            var lastIndex = -1;
            var matchedFills = new List<RspQryBusiness>();
            for (int i = 0; i < this.dgFillDetails.Items.Count; i++)
            {
                var fill = this.dgFillDetails.Items[i] as RspQryBusiness;
                if (fill != null && fill.EntrustNo == pendingOrder.EntrustNo)
                {
                    lastIndex = i;
                    matchedFills.Add(fill);
                }
            }

            dgFillDetails.SelectedItems.Clear();
            if (matchedFills.Count > 0)
            {
                foreach (RspQryBusiness fill in matchedFills)
                {
                    this.dgFillDetails.SelectedItems.Add(fill);
                }
            }

            if (lastIndex >= 0)
            {
                var per = (lastIndex + 1) * 1.0 / this.dgFillDetails.Items.Count;
                var height = scroll.ExtentHeight * per;
                var line = height - scroll.ViewportHeight / 2;
                scroll.ScrollToVerticalOffset(line);
            }
        }

        private void HsWindow_Closed(object sender, EventArgs e)
        {
            // Lets QryDetailsManager forget this window so the id can be opened again.
            QryDetailsManager.Close(this.CmdID);
        }

        #region 导出
        /// <summary>
        /// Despite the handler's name, this exports the order (entrust) details grid.
        /// </summary>
        private void csvFillDetail_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "CSV(逗号分隔文件)格式(*.csv)|*.csv",
                FilterIndex = 1,//"CSV(逗号分隔文件)格式(*.csv)|*.csv"的指定筛选器的索引默认为1
                FileName = ResourceUtility.LoadString("ID_STR_COMCMDCONTRACT") + "_" + ResourceUtility.LoadString("ID_STR_ORDERDETAIL")
            };
            // ShowDialog returns a nullable bool, so a cancelled or dismissed dialog (false or
            // null) does nothing.
            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                try
                {
                    string filename = saveFileDialog.FileName;
                    string content = string.Empty;
                    content = DataGridPlus.GetCsvData(this.dgEntrustDetails);
                    // Encoding.UTF8 writes a byte-order mark, and an existing file at the chosen
                    // path is overwritten.
                    File.WriteAllText(filename, content, Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    // An exception from building the CSV or writing the file is reported with its
                    // message. The early return skips the success message.
                    HsMessageBox.Show(ResourceUtility.LoadString("ID_STR_EXPORTFIAL") + "!" + ex.Message);
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("ID_STR_EXPORTSUCCESS"));
            }
        }

        /// <summary>
        /// Exports the fill details grid using the same dialog, write and message flow.
        /// </summary>
        private void miDT_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "CSV(逗号分隔文件)格式(*.csv)|*.csv",
                FilterIndex = 1,
                FileName = ResourceUtility.LoadString("ID_STR_COMCMDCONTRACT") + "_" + ResourceUtility.LoadString("ID_STR_COMCMDFILLDETAIL")
            };
            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                try
                {
                    string filename = saveFileDialog.FileName;
                    string content = string.Empty;
                    content = DataGridPlus.GetCsvData(this.dgFillDetails);
                    File.WriteAllText(filename, content, Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("ID_STR_EXPORTFIAL") + "!" + ex.Message);
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("ID_STR_EXPORTSUCCESS"));
            }
        }

        /// <summary>
        /// Exports the pending orders grid using the same flow.
        /// </summary>
        private void miPendingOrder_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "CSV(逗号分隔文件)格式(*.csv)|*.csv",
                FilterIndex = 1,
                FileName = ResourceUtility.LoadString("ID_STR_COMCMDCONTRACT") + "_" + ResourceUtility.LoadString("ID_STR_HHFILLEDORDER")
            };
            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                try
                {
                    string filename = saveFileDialog.FileName;
                    string content = string.Empty;
                    content = DataGridPlus.GetCsvData(this.dgPendingOrders);
                    File.WriteAllText(filename, content, Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("ID_STR_EXPORTFIAL") + "!" + ex.Message);
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("ID_STR_EXPORTSUCCESS"));
            }
        }

        /// <summary>
        /// Exports the contract summary grid using the same flow.
        /// </summary>
        private void miContractSummary_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                DefaultExt = ".csv",
                Filter = "CSV(逗号分隔文件)格式(*.csv)|*.csv",
                FilterIndex = 1,
                FileName = ResourceUtility.LoadString("ID_STR_COMCMDCONTRACT") + "_" + ResourceUtility.LoadString("ID_STR_CASH_SUMVIEW")
            };
            var result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                try
                {
                    string filename = saveFileDialog.FileName;
                    string content = string.Empty;
                    content = DataGridPlus.GetCsvData(this.dgContractSummary);
                    File.WriteAllText(filename, content, Encoding.UTF8);
                }
                catch (Exception ex)
                {
                    HsMessageBox.Show(ResourceUtility.LoadString("ID_STR_EXPORTFIAL") + "!" + ex.Message);
                    return;
                }
                HsMessageBox.Show(ResourceUtility.LoadString("ID_STR_EXPORTSUCCESS"));
            }
        }
        #endregion
    }
}
