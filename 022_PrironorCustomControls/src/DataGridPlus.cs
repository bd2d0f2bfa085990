/*
 * Helpers for WPF DataGrid: they reach row and cell containers that virtualization may not have
 * created yet, export the visible columns as CSV text, and copy a cell or row to the clipboard.
 * GetRow brings an unrealized row into being by scrolling to it and forcing a layout pass.
 * GetCsvData calls it for every row, so it scrolls through the whole grid and afterwards restores
 * the saved vertical offset. GetElementTxt is the single text extractor used by the CSV export and
 * both copy methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using HSUCF.WPF.Controls;
using Prironor.CustomControls.Extend;

namespace Prironor.CustomControls
{
    public static class DataGridPlus
    {
        /// <summary>
        /// 获取指定行
        /// </summary>
        /// <param name="rowIndex">从零开始的行索引</param>
        public static DataGridRow GetRow(this DataGrid dataGrid, int rowIndex)
        {
            // ContainerFromIndex returns null for a row that has not been generated, such as one
            // virtualized out of view.
            DataGridRow rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            if (rowContainer == null)
            {
                // rowIndex must be inside Items, or the indexer throws. Scrolling plus
                // UpdateLayout makes the generator create the row container before the second
                // lookup.
                dataGrid.ScrollIntoView(dataGrid.Items[rowIndex]);
                dataGrid.UpdateLayout();
                rowContainer = (DataGridRow)dataGrid.ItemContainerGenerator.ContainerFromIndex(rowIndex);
            }
            return rowContainer;
        }

        /// <summary>
        /// 获取Cell
        /// </summary>
        /// <param name="rowIndex">从零开始的行索引</param>
        /// <param name="columnIndex">从零开始的列索引</param>
        public static DataGridCell GetCell(this DataGrid dataGrid, int rowIndex, int columnIndex)
        {
            var rowContainer = dataGrid.GetRow(rowIndex);
            if (rowContainer != null)
            {
                // The cells presenter inside the row generates one container per column.
                DataGridCellsPresenter presenter = rowContainer.GetVisualChild<DataGridCellsPresenter>();

                // try to get the cell but it may possibly be virtualized
                DataGridCell cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                if (cell == null)
                {
                    // now try to bring into view and retreive the cell
                    dataGrid.ScrollIntoView(rowContainer, dataGrid.Columns[columnIndex]);
                    cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                }
                // This can still be null if the cell has not been generated.
                return cell;
            }
            return null;
        }

        /// <summary>
        /// 得到DataGrid的CSV格式数据
        /// </summary>
        public static string GetCsvData(this HsDataGrid dataGrid)
        {
            var scrollViewer = dataGrid.GetScrollViewer();
            // Calling GetRow on each row scrolls the grid, so the current offset is saved and
            // restored at the end.
            var offset = scrollViewer?.VerticalOffset;

            // Sorting by DisplayIndex makes the export follow the order the user sees rather than
            // the declaration order. The sorted sequence is re-evaluated on each pass.
            IOrderedEnumerable<DataGridColumn> columns = dataGrid.Columns.OrderBy(p => p.DisplayIndex);

            StringBuilder csvData = new StringBuilder();
            foreach (var column in columns)
            {
                if (column.Visibility == Visibility.Visible)
                {
                    // Every header and field is followed by a comma, so each line ends with a
                    // trailing comma. A null Header throws here.
                    csvData.Append(column.Header.ToString());
                    csvData.Append(',');
                }
            }
            csvData.Append("\r\n");
            int i = 0;
            int count = dataGrid.Items.Count;
            for (i = 0; i < count; i++)
            {
                var row = dataGrid.GetRow(i);
                foreach (var column in columns)
                {
                    if (column.Visibility == Visibility.Visible)
                    {
                        string text = string.Empty;
                        var content = column.GetCellContent(row);
                        // A cell with null or hidden content adds an empty field, so every row has
                        // as many fields as the header.
                        if (content != null && content.Visibility == Visibility.Visible)
                        {
                            text = GetElementTxt(content);
                            csvData.Append(text??string.Empty);
                        }
                        csvData.Append(',');
                    }
                }
                csvData.Append("\r\n");
            }

            // With no scroll viewer the offset is null and the call is skipped.
            scrollViewer?.ScrollToVerticalOffset(offset.GetValueOrDefault());

            return csvData.ToString();
        }

        /// <summary>
        /// 得到元素里的hsTextBlock
        /// </summary>
        /// <param name="ele"></param>
        private static string GetElementTxt(FrameworkElement ele)
        {
            // A TextBlock, ComboBox or TextBox is read directly. Any other element is searched for
            // a TextBlock, then a TextBox, then a ComboBox, and the first kind found is used. If
            // none is found, the text stays empty.
            string text = string.Empty;

            if (ele is TextBlock)
            {
                text = (ele as TextBlock).Text.Trim();
            }
            else if (ele is ComboBox)
            {
                text = (ele as ComboBox).Text.Trim();
            }
            else if (ele is TextBox)
            {
                text = (ele as TextBox).Text.Trim();
            }
            else
            {
                TextBlock textBlock = ele.GetVisualChild<TextBlock>();
                if (textBlock != null)
                {
                    text = textBlock?.Text?.Trim();
                }
                else
                {
                    var txtBox = ele.GetVisualChild<TextBox>();
                    if (txtBox != null)
                    {
                        text = txtBox?.Text?.Trim();
                    }
                    else
                    {
                        var cobox = ele.GetVisualChild<ComboBox>();
                        if (cobox != null)
                        {
                            text = cobox?.Text?.Trim();
                        }
                    }
                }
            }
            // Commas are removed so one value cannot split into several CSV fields. Every result
            // also gets a leading space, so "1,200" becomes " 1200".
            text = text?.Replace(",", string.Empty);
            text= text.Insert(0, " ");
            return text;
        }

        /// <summary>
        /// 根据子类找到父类
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static DataGridRow GetDataGridRowByRoutedEventArgs(RoutedEventArgs e)
        {
            if (e != null)
            {
                // OriginalSource is the element that raised the event. The search climbs from it
                // to the enclosing row and returns null when there is none.
                var row = TreeHelper.TryFindParent<DataGridRow>(e.OriginalSource as FrameworkElement);
                if (row != null)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// 根据子类及列位置找到父类DataGridCell
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static DataGridCell GetDataGridCellByRoutedEventArgs(RoutedEventArgs e)
        {
            if (e != null)
            {
                var clickedcell = TreeHelper.TryFindParent<DataGridCell>(e.OriginalSource as FrameworkElement);
                if (clickedcell != null)
                {
                    return clickedcell;
                }
            }
            return null;
        }

        /// <summary>
        /// 复制但前单元格值
        /// </summary>
        /// <returns></returns>
        public static bool CopyCurrentCellValue(DataGridColumn currentColumn, DataGridRow currentRow)
        {
            if (currentColumn != null && currentRow != null && currentColumn != null)
            {
                // GetCellContent returns null when this column's content for the row is not
                // generated, and then nothing is copied.
                var cell = currentColumn.GetCellContent(currentRow);
                if (cell != null)
                {
                    Clipboard.SetText(GetElementTxt(cell));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 复制但前行值
        /// </summary>
        /// <returns></returns>
        public static bool CopyCurrentRowValue(this DataGrid datagrid, DataGridRow currentRow)
        {
            if (currentRow != null)
            {
                string text = string.Empty;
                // Fields follow Columns collection order, not DisplayIndex, and are separated by
                // two spaces. Content that is null or not Visible is skipped, and the method
                // returns true even if nothing was appended.
                foreach (var column in datagrid.Columns)
                {
                    var cell = column.GetCellContent(currentRow);
                    if (cell != null && cell.Visibility == Visibility.Visible)
                    {
                        text += GetElementTxt(cell);
                        text += "  ";
                    }
                }
                Clipboard.SetText(text);
                return true;
            }
            return false;
        }
    }
}
