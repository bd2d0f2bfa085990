/*
 * A left mouse click on a DevExpress GridControl is turned into a command parameter for an
 * event-to-command binding. A click outside any row counts as a header click, and only the column
 * named SortColumn reacts, by cycling its sort order. A click inside a row is resolved to its cell
 * editor's column. A cell in a column that GetColumnIndex does not map yields a two-item list of a
 * side marker and the grid's selected item; every other case yields null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;
using SELLAFEN.Common;
using DevExpress.Data;

namespace SELLAFEN.OptionTOfferManger
{
    public class OptionTEventArgsToCellConverter : InstanceMarkupExtension<OptionTEventArgsToCellConverter>, IEventArgsConverter
    {
        public object Convert(object sender, object args)
        {
            // The casts assume a mouse button event raised with the GridControl as Source; other
            // argument or source types throw InvalidCastException.
            var e = (MouseButtonEventArgs)args;
            if (e.ChangedButton != MouseButton.Left)
            {
                return null;
            }

            var control = (GridControl)e.Source;
            var row = VisualHelper.FindVisualParent<RowControl>(e.OriginalSource as DependencyObject);
            if (row == null)
            {
                var headerColumn = (e.OriginalSource as FrameworkElement)?.DataContext as GridColumn;
                if (headerColumn != null && "SortColumn" == headerColumn.Name)
                {
                    // Each header click advances the cycle: none, then descending, then ascending,
                    // then cleared back to none.
                    if (headerColumn.SortOrder == ColumnSortOrder.None)
                    {
                        control.SortBy(headerColumn, ColumnSortOrder.Descending);
                    }
                    else if (headerColumn.SortOrder == ColumnSortOrder.Descending)
                    {
                        control.SortBy(headerColumn, ColumnSortOrder.Ascending);
                    }
                    else
                    {
                        control.ClearSorting();
                    }
                }
                return null;
            }

            var editor = VisualHelper.FindVisualParent<LightweightCellEditor>(e.OriginalSource as DependencyObject);
            if (editor == null || editor.Column == null)
            {
                return null;
            }

            ColumnBase column = editor.Column;
            List<object> result = null;
            int side = -1;
            // The first letter of the column name picks the side: names starting with C give 100,
            // all others give -100.
            if (column.Name.Substring(0, 1) == "C")
            {
                side = 100;
            }
            else
            {
                side = -100;
            }

            // A mapped name overwrites the marker with a value from 0 to 7, so only unmapped
            // columns keep ±100 and produce a result. A column named CBid gives [100, selected
            // item], while Column3 gives null.
            side = GetColumnIndex(column, side);
            if (side == 100 || side == -100)
            {
                result = new List<object>();
                result.Add(side);
                result.Add(control.SelectedItem);
            }
            return result;
        }

        private static int GetColumnIndex(ColumnBase column, int defaultValue)
        {
            switch (column.Name)
            {
                case "Column0":
                    return 0;
                case "Column1":
                    return 1;
                case "Column2":
                    return 2;
                case "Column3":
                    return 3;
                case "Column4":
                    return 4;
                case "Column5":
                    return 5;
                case "SortColumn":
                    return 6;
                case "Column7":
                    return 7;
                default:
                    return defaultValue;
            }
        }

        /// <summary>
        /// Returns this instance, so the XAML markup extension supplies the converter object
        /// itself.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

    }
}
