/*
 * Turns a left-button mouse event on an option entrust grid into a command parameter. A click
 * outside any data row counts as a header click: on the column named "callOrderNo" it steps the
 * sort order, and it returns null. A click inside a cell editor of a known column returns a
 * two-item list holding a column index from 0 to 8 and the grid's SelectedItem. Other columns, or
 * clicks outside a cell editor, give null. ProvideValue returns this instance, not the shared
 * static one from the base class.
 */
using System;
using DevExpress.Data;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;
using System.Windows.Input;
using System.Windows;
using System.Collections.Generic;

namespace SELLAFEN.Common
{
    public class OptionTEventArgsToCellConverter : InstanceMarkupExtension<OptionTEventArgsToCellConverter>, IEventArgsConverter
    {
        public object Convert(object sender, object args)
        {
            // args must be a MouseButtonEventArgs; otherwise the cast gives null and the next line
            // throws.
            var mouseArgs = args as MouseButtonEventArgs;

            // Non-left buttons return before any sorting is done.
            if (mouseArgs.ChangedButton != MouseButton.Left)
            {
                return null;
            }

            var sourceGridControl = mouseArgs.Source as GridControl;

            //由于表格的头也是当作数据表格链接的行，所以必须要用找到LineControl,也就是数据行的区域才是正确的行
            //这样可以防止列有哪个列头的时候不会产生双击响应事件
            RowControl rowControl = VisualHelper.FindVisualParent<RowControl>((mouseArgs.OriginalSource as DependencyObject));//实现了该泛型的该效果

            if (rowControl == null)
            {
                // 点击了列头
                GridColumn header = (mouseArgs.OriginalSource as FrameworkElement)?.DataContext as GridColumn;

                if (header != null && header.Name == "callOrderNo")
                {
                    // Each click steps the order: unsorted, then descending, then ascending, then
                    // cleared. Three clicks from unsorted end with no sorting.
                    if (header.SortOrder == ColumnSortOrder.None)
                    {
                        sourceGridControl.SortBy(header, ColumnSortOrder.Descending);
                    }
                    else if (ColumnSortOrder.Descending == header.SortOrder)
                    {
                        sourceGridControl.SortBy(header, ColumnSortOrder.Ascending);
                    }
                    else
                    {
                        // ClearSorting removes sorting from the whole grid, not only from this
                        // column.
                        sourceGridControl.ClearSorting();
                    }
                }

                return null;
            }

            // The clicked cell is found by walking up the visual tree from the original source to
            // its LightweightCellEditor.
            var lce = VisualHelper.FindVisualParent<LightweightCellEditor>((mouseArgs.OriginalSource as DependencyObject));
            if (lce != null)
            {
                if (lce.Column == null)
                {
                    return null;
                }
                var column = lce.Column;
                List<object> tmp = null;
                // Consumers read item 0 as the column index, from BUYSELLDIR = 0 to ENTRUST_STATE
                // = 8, and item 1 as the selected row.
                switch (column.Name)
                {
                    case OptionTEntrustColumn.BUYSELLDIR : { tmp = new List<object>(); tmp.Add(0); tmp.Add(sourceGridControl.SelectedItem);} break;
                    case OptionTEntrustColumn.OFFSETFLAG: { tmp = new List<object>(); tmp.Add(1); tmp.Add(sourceGridControl.SelectedItem); } break;
                    case OptionTEntrustColumn.INSTRUMENT_ID: { tmp = new List<object>(); tmp.Add(2); tmp.Add(sourceGridControl.SelectedItem); } break;
                    case OptionTEntrustColumn.ENTRUST_PRICE: { tmp = new List<object>(); tmp.Add(3); tmp.Add(sourceGridControl.SelectedItem); } break;
                    case OptionTEntrustColumn.ENTRUST_VOL: { tmp = new List<object>(); tmp.Add(4); tmp.Add(sourceGridControl.SelectedItem); } break;
                    case OptionTEntrustColumn.ENTRUST_USEWAY: { tmp = new List<object>(); tmp.Add(5); tmp.Add(sourceGridControl.SelectedItem); } break;
                    case OptionTEntrustColumn.COVERED_FLAG: { tmp = new List<object>(); tmp.Add(6); tmp.Add(sourceGridControl.SelectedItem); } break;
                    case OptionTEntrustColumn.TRADE_MODE: { tmp = new List<object>(); tmp.Add(7); tmp.Add(sourceGridControl.SelectedItem); } break;
                    case OptionTEntrustColumn.ENTRUST_STATE: { tmp = new List<object>(); tmp.Add(8); tmp.Add(sourceGridControl.SelectedItem); } break;
                    // An unlisted column leaves tmp null, so null is returned.
                    default: break;
                }

                return tmp;
            }
            return null;
        }


        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
