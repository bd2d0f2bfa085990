/*
 * Turns a mouse-button event from the correlation grid into a command argument. A left click on
 * the SceneName column header cycles that column's sort. A left click on a data cell yields a
 * two-element list holding a day count and the grid's selected item. Every header click, and every
 * click outside a row, returns null.
 */
using SELLAFEN.Common;
using DevExpress.Data;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Windows.Input;


namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    public class CorrelationClickConvert :
        InstanceMarkupExtension<SELLAFEN.Common.OptionTEventArgsToCellConverter>, IEventArgsConverter
    {
        #region 函数
        public object Convert(object sender, object args)
        {
            // This is an unboxing cast, so it throws for any other event-args type; it must be
            // wired to a mouse-button event.
            var e = (MouseButtonEventArgs)args;

            //必须为左键
            if (e.ChangedButton != MouseButton.Left)
            {
                return null;
            }

            // e.Source is cast to GridControl, so the event must be raised on the grid itself,
            // while OriginalSource is the visual element actually hit.
            GridControl grid = (GridControl)e.Source;
            RowControl row = VisualHelper.FindVisualParent<RowControl>(e.OriginalSource as System.Windows.DependencyObject);
            //点击行情字段列时操作
            if (row == null)
            {
                // With no enclosing RowControl, the hit was outside the data rows, such as a
                // column header whose DataContext is a GridColumn.
                GridColumn gcTempColumn = (e.OriginalSource as System.Windows.FrameworkElement)?.DataContext as GridColumn;
                if (gcTempColumn != null)
                {
                    if (gcTempColumn.Name == "SceneName")
                    {
                        // Successive clicks cycle None, then Descending, then Ascending, then
                        // cleared; ClearSorting removes sorting from every column, not only this
                        // one.
                        if (gcTempColumn.SortOrder == ColumnSortOrder.None)
                        {
                            grid.SortBy(gcTempColumn, ColumnSortOrder.Descending);
                        }
                        else if (ColumnSortOrder.Descending == gcTempColumn.SortOrder)
                        {
                            grid.SortBy(gcTempColumn, ColumnSortOrder.Ascending);
                        }
                        else
                        {
                            grid.ClearSorting();
                        }
                    }
                }
                return null;
            }

            LightweightCellEditor celleditor = VisualHelper.FindVisualParent<LightweightCellEditor>(e.OriginalSource as System.Windows.DependencyObject);
            if (celleditor == null || celleditor.Column == null)
            {
                return null;
            }

            ColumnBase column = celleditor.Column as ColumnBase;
            List<object> list = null;
            int day = 0;
            // Cell column names are matched against the CorrelationField property names; for
            // example, a click in TwentyTwoDay gives [22, selectedItem]. An unmatched name sets
            // day to 0, which still passes the check below, so the caller receives [0,
            // selectedItem].
            switch (column.Name)
            {
                case "FiveDay": day = 5; break;
                case "TenDay": day = 10; break;
                case "FifteenDay": day = 15; break;
                case "TwentyTwoDay": day = 22; break;
                case "ThirtyDay": day = 30; break;
                case "FortyDay": day = 40; break;
                case "OneHundredAndtwentyDay": day = 120; break;
                case "SixtyDay": day = 60; break;
                case "NinetyDay": day = 90; break;
                case "FiftyDay": day = 50; break;
                default: day = 0; break;
            }
            if (day >= 0)
            {
                list = new List<object>();
                list.Add(day);
                list.Add(grid.SelectedItem);
            }
            return list;
        }
        #endregion
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
