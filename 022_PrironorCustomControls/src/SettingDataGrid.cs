/*
 * Saves each grid's column layout and sort in a shared configuration list, and restores them on
 * load. Loaded identifies the grid by its DataContext type and ItemsSource binding path, then
 * picks or creates the matching DataGridInfo. It then either resets the columns to auto width or
 * applies the saved widths, order, visibility and sort. That DataGridInfo is rewritten from the
 * live columns on Unloaded and when the enclosing plugin saves its layout, and its sort fields are
 * updated after each sort. Two static commands find a grid from its header presenter: one
 * stretches the visible columns to fill spare width, the other opens a dialog to edit the columns.
 */
using HSUCF.WPF.Core;
using HSUCF.WPF.Controls;
using Prironor.Common.Config;
using Prironor.Common.Public;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Prironor.Log;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Prironor.CustomControls
{
    public class SettingDataGrid : MTDataGrid
    {
        /// <summary>
        /// This same object sits in the configuration's DataGridInfos list, so changing its fields
        /// changes the stored entry.
        /// </summary>
        private DataGridInfo _dataGridInfo;
        #region 可绑定属性
        public static readonly DependencyProperty RowContextMenuVisibilityProperty;
        /// <summary>
        /// Registers the two properties and sets the default style key to this type, so the control
        /// uses the style keyed by SettingDataGrid.
        /// </summary>
        static SettingDataGrid()
        {
            RowContextMenuVisibilityProperty = DependencyProperty.Register("RowContextMenuVisibility",
                                                            typeof(Visibility),
                                                            typeof(SettingDataGrid),
                                                            new PropertyMetadata(Visibility.Visible));
            HasMenuColumnWidthProperty = DependencyProperty.Register("HasMenuColumnWidth",
                                                            typeof(bool),
                                                            typeof(SettingDataGrid),
                                                            new PropertyMetadata(true));

            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SettingDataGrid),
                    new FrameworkPropertyMetadata(typeof(SettingDataGrid)));
        }

        /// <summary>
        /// 是否显示行菜单栏
        /// </summary>
        public Visibility RowContextMenuVisibility
        {
            get
            {
                return (Visibility)GetValue(RowContextMenuVisibilityProperty);
            }
            set
            {
                SetValue(RowContextMenuVisibilityProperty, value);
            }
        }

        /// <summary>
        /// 菜单栏列表示否有宽度
        /// </summary>
        public bool HasMenuColumnWidth
        {
            get
            {
                return (bool)GetValue(HasMenuColumnWidthProperty);
            }
            set
            {
                SetValue(HasMenuColumnWidthProperty, value);
            }
        }
        public static readonly DependencyProperty HasMenuColumnWidthProperty;

        //命令
        public static ICommand AdaptiveColumnWidthCommand
        {
            get
            {
                // Each read creates a new command; its parameter is a header presenter, from which
                // the owning grid is found by walking up the visual tree.
                return new RelayCommand<DataGridColumnHeadersPresenter>(AdaptiveColumnWidth);
            }
        }
        public static ICommand CustomColumnCommand
        {
            get
            {
                return new RelayCommand<DataGridColumnHeadersPresenter>(CustomColumn);
            }
        }
        #endregion
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Loaded += SettingDataGrid_Loaded;
            Unloaded += SettingDataGrid_Unloaded;

            ContextMenuOpening += SettingDataGrid_ContextMenuOpening;
        }

        private void SettingDataGrid_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // The choice is made again each time the menu opens: Visible when the event came from
            // a row, Collapsed for headers or empty space.
            if (DataGridPlus.GetDataGridRowByRoutedEventArgs(e) != null)
            {
                RowContextMenuVisibility = Visibility.Visible;
            }
            else
            {
                RowContextMenuVisibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 自定义的排序方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            //当该列表启用了自定义排序；而该列未定义排序方法
            //则使用原有逻辑排序
            if (!e.Handled)
            {
                // While the event is still unhandled, MTDataGrid's cycle does the sort; in either
                // case, the column's resulting direction is recorded below.
                base.DataGrid_Sorting(sender, e);
            }
            //记录排序后的项
            DataGridColumn col = e.Column;
            if (col != null && _dataGridInfo != null)
            {
                _dataGridInfo.SortColumn = col.Header?.ToString();
                // Unsorted is stored as -1, and Ascending and Descending as 0 and 1. Loaded
                // restores only values that Enum.IsDefined accepts, so -1 restores no sort.
                _dataGridInfo.SortDirection = (int)(!e.Column.SortDirection.HasValue ? (ListSortDirection)(-1) : e.Column.SortDirection.Value);
            }

        }

        private void SettingDataGrid_Unloaded(object sender, RoutedEventArgs e)
        {
            var dg = sender as SettingDataGrid;
            // Rebuilds the stored list from the live columns, recording each column's actual
            // width, display order and whether it is visible.
            if (dg != null && null != _dataGridInfo)
            {

                if (null == _dataGridInfo.Columns)
                {
                    NLogger.LogSysError(_dataGridInfo.OwnerClass + "  表格" + _dataGridInfo.SourceName + " 列为空");
                    // A missing list is logged and replaced with an empty one, so the rebuild
                    // below can go on.
                    _dataGridInfo.Columns = new List<ColumnInfo>();
                }

                _dataGridInfo.Columns.Clear();
                foreach (var col in dg.Columns)
                {
                    ColumnInfo info = new ColumnInfo
                    {
                        ColumnName = col.Header.ToString(),
                        ColumnWidth = col.ActualWidth,
                        DisplayIndex = col.DisplayIndex,
                        IsShow = col.Visibility == Visibility.Visible
                    };
                    _dataGridInfo.Columns.Add(info);
                }
            }
        }

        private void SettingDataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            HsDataGrid dg = sender as HsDataGrid;
            if (null == dg) return;

            // Listening to the plugin's layout-saved event lets the layout be captured while the
            // grid stays loaded; remove-then-add keeps one subscription across repeated loads.
            PluginBase plugin = HSUCF.WPF.Controls.TreeHelper.TryFindParent<PluginBase>(dg);
            if (null != plugin)
            {
                plugin.PluginLayoutSaved -= Plugin_PluginLayoutSaved;
                plugin.PluginLayoutSaved += Plugin_PluginLayoutSaved;
            }

            // The source name is the ItemsSource binding path when bound, and the grid's Name
            // otherwise. The owner is the DataContext's full type name, or the source name again
            // when there is none; for example, a grid bound to Orders under view model A.B.VM gets
            // the key ("A.B.VM", "Orders").
            string sourceName = dg.Name; ;
            if (null != dg.GetBindingExpression(ItemsControl.ItemsSourceProperty))
            {
                sourceName = dg.GetBindingExpression(ItemsControl.ItemsSourceProperty).ParentBinding.Path.Path;
            }
            string ownerClass = (null == dg.DataContext) ? sourceName : dg.DataContext.GetType().FullName;


            List<DataGridInfo> infos = ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.Where(
             di => di.OwnerClass == ownerClass && di.SourceName == sourceName).ToList();
            if (null != infos && infos.Count > 0)
            {
                // The last matching entry wins; when there are several, every other match is
                // removed from the configuration list, leaving exactly one.
                _dataGridInfo = ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.LastOrDefault(
                    di => di.OwnerClass == ownerClass && di.SourceName == sourceName);
                //排除意外（与 当前“当前列信息”外，其余相同的删除）
                if (infos.Count > 1)
                {
                    foreach (var info in infos)
                    {
                        if (info != _dataGridInfo)
                        {
                            ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.Remove(info);
                        }
                    }
                }
            }

            // With no stored layout, every column is made visible, given a header-based minimum
            // width and Auto width, and recorded in a new entry added to the configuration.
            if (null == _dataGridInfo)
            {
                _dataGridInfo = new DataGridInfo { OwnerClass = ownerClass, SourceName = sourceName };
                _dataGridInfo.Columns = new List<ColumnInfo>();

                foreach (var col in dg.Columns)
                {
                    col.Visibility = Visibility.Visible;
                    col.MinWidth = GetHeaderMinWidth(col);
                    col.Width = DataGridLength.Auto;

                    ColumnInfo info = new ColumnInfo
                    {
                        ColumnName = col.Header.ToString(),
                        ColumnWidth = col.ActualWidth,
                        DisplayIndex = col.DisplayIndex,
                        IsShow = true
                    };
                    col.Visibility = Visibility.Visible;

                    _dataGridInfo.Columns.Add(info);
                }
                ConfigManager.GetInstance().SettingDataGridConfig.DataGridInfos.Add(_dataGridInfo);
            }
            else
            {
                if (null == _dataGridInfo.Columns)
                {
                    NLogger.LogSysError(_dataGridInfo.OwnerClass + "  表格" + _dataGridInfo.SourceName + " 列为空");
                    _dataGridInfo.Columns = new List<ColumnInfo>();
                }

                // A column count that differs from the stored one means the saved layout no longer
                // fits, so it is dropped and rebuilt as for a new grid.
                if (_dataGridInfo.Columns.Count != dg.Columns.Count)
                {
                    _dataGridInfo.Columns.Clear();
                    foreach (var col in dg.Columns)
                    {
                        col.Visibility = Visibility.Visible;
                        col.MinWidth = GetHeaderMinWidth(col);
                        col.Width = DataGridLength.Auto;

                        ColumnInfo info = new ColumnInfo
                        {
                            ColumnName = col.Header.ToString(),
                            ColumnWidth = col.ActualWidth,
                            DisplayIndex = col.DisplayIndex,
                            IsShow = true
                        };
                        col.Visibility = Visibility.Visible;

                        _dataGridInfo.Columns.Add(info);
                    }
                }
                else
                {
                    foreach (var col in dg.Columns)
                    {
                        col.MinWidth = GetHeaderMinWidth(col);

                        // Saved settings are matched to columns by header text, not by position. A
                        // column with no match keeps its current width, order and visibility, and
                        // hidden columns get Hidden, not Collapsed.
                        foreach (var info in _dataGridInfo.Columns)
                        {
                            if (col.Header.ToString() == info.ColumnName)
                            {
                                col.Width = info.ColumnWidth;
                                col.DisplayIndex = info.DisplayIndex;
                                col.Visibility = info.IsShow ? Visibility.Visible : Visibility.Hidden;
                                break;
                            }
                        }

                        //还原之前的排序
                        if (col.Header.ToString() == _dataGridInfo.SortColumn && Enum.IsDefined(typeof(ListSortDirection), _dataGridInfo.SortDirection))
                        {
                            // Reached only for the column whose header equals SortColumn and whose
                            // stored direction is 0 or 1.
                            col.SortDirection = (ListSortDirection)_dataGridInfo.SortDirection;

                            if (col.SortDirection != null
                                && col.CanUserSort && !string.IsNullOrEmpty(col.SortMemberPath))
                            {
                                // When custom sorting is on and this column has a custom sorter,
                                // the direction is moved back one step in the cycle before
                                // HandleCustomSorting gets sorting args for the column. Otherwise
                                // the items view is sorted directly by SortMemberPath in the saved
                                // direction.
                                if (DataGridHelpers.GetUseCustomSort(dg)
                                    && DataGridHelpers.GetCustomSorter(col) != null)
                                {
                                    col.SortDirection = GetLastSortDirection((ListSortDirection)_dataGridInfo.SortDirection);
                                    DataGridHelpers.HandleCustomSorting(dg, new DataGridSortingEventArgs(col));
                                }
                                else
                                {
                                    dg.Items.SortDescriptions.Clear();
                                    dg.Items.SortDescriptions.Add(new SortDescription(col.SortMemberPath, col.SortDirection.Value));
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The reverse of MTDataGrid.GetNextSortDirection: Descending → Ascending, Ascending →
        /// null, and null → Descending.
        /// </summary>
        private ListSortDirection? GetLastSortDirection(ListSortDirection? currSortDircetion)
        {
            if (!currSortDircetion.HasValue) return ListSortDirection.Descending;

            if (currSortDircetion == ListSortDirection.Ascending)
                return null;

            return ListSortDirection.Ascending;
        }

        /// <summary>
        /// Writes the live columns into the stored layout whenever the enclosing plugin saves, in
        /// the same way as on unload.
        /// </summary>
        private void Plugin_PluginLayoutSaved(object sender, EventArgs e)
        {
            if (null != this && null != _dataGridInfo)
            {
                if (null == _dataGridInfo.Columns)
                {
                    NLogger.LogSysError(_dataGridInfo.OwnerClass + "  表格" + _dataGridInfo.SourceName + " 列为空");
                    _dataGridInfo.Columns = new List<ColumnInfo>();
                }

                _dataGridInfo.Columns.Clear();
                foreach (var col in Columns)
                {
                    ColumnInfo info = new ColumnInfo
                     {
                         ColumnName = col.Header.ToString(),
                         ColumnWidth = col.ActualWidth,
                         DisplayIndex = col.DisplayIndex,
                         IsShow = col.Visibility == Visibility.Visible
                     };
                    _dataGridInfo.Columns.Add(info);
                }
            }
        }

        private static void AdaptiveColumnWidth(DataGridColumnHeadersPresenter sender)
        {
            if (null != sender)
            {
                // Start time for the 60 ms wait in the background task below.
                int parentTick = System.Environment.TickCount;
                SettingDataGrid sdg = HSUCF.WPF.Controls.TreeHelper.TryFindParent<SettingDataGrid>(sender);
                if (null != sdg)
                {
                    foreach (var col in sdg.Columns)
                    {
                        // Setting every width to Auto lets each column size to its content before
                        // the spare width is shared out.
                        col.Width = DataGridLength.Auto;
                    }

                    // The task spins until the tick count is 60 past the start, then posts the
                    // width pass to the UI dispatcher, where the columns can be read and changed.
                    Task.Factory.StartNew(() =>
                    {
                        while (System.Environment.TickCount - parentTick < 60) { }
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            double totalWidth = 0;
                            foreach (var col in sdg.Columns)
                            {
                                if (col.Visibility == Visibility.Visible)
                                {
                                    totalWidth += col.ActualWidth;
                                }
                            }
                            // Spare width is split evenly among visible columns, keeping 16 units
                            // free. Example: a grid 816 wide whose visible columns total 500, with
                            // 4 visible, gives (816 - 500 - 16) / 4 = 75 added to each. When the
                            // columns already fill the grid, nothing changes.
                            if ((totalWidth + 16) < sdg.ActualWidth)
                            {
                                var supplyWidth = (sdg.ActualWidth - totalWidth - 16) / sdg.Columns.Count(col => col.Visibility == Visibility.Visible);
                                foreach (var col in sdg.Columns)
                                {
                                    if (col.Visibility == Visibility.Visible)
                                    {
                                        double preWidth = col.ActualWidth;
                                        col.Width = new DataGridLength(preWidth + supplyWidth);
                                    }
                                }
                            }

                        }));
                    });

                }
            }
        }

        /// <summary>
        /// Only columns whose header is a string are offered in the dialog, ordered by display
        /// index.
        /// </summary>
        private static void CustomColumn(DataGridColumnHeadersPresenter sender)
        {
            if (null != sender)
            {
                SettingDataGrid sdg = HSUCF.WPF.Controls.TreeHelper.TryFindParent<SettingDataGrid>(sender);
                if (null != sdg)
                {
                    List<ColumnInfo> cis = new List<ColumnInfo>();
                    foreach (var col in sdg.Columns)
                    {
                        if (col.Header is string)
                        {

                            ColumnInfo info = new ColumnInfo
                            {
                                ColumnName = col.Header.ToString(),
                                ColumnWidth = col.ActualWidth,
                                DisplayIndex = col.DisplayIndex,
                                IsShow = col.Visibility == Visibility.Visible
                            };
                            cis.Add(info);
                        }
                    }

                    DataGridColumnSettingView dgcsv =
                        new DataGridColumnSettingView(cis.OrderBy(c => c.DisplayIndex).ToList());
                    dgcsv.Owner = PBoxContext.MainWindow;

                    bool? result = dgcsv.ShowDialog();
                    // On confirmation, each column takes the width, order and visibility of the
                    // dialog entry with the same header text; columns with no matching entry are
                    // left as they are.
                    if (result.Value)
                    {
                        var infos = dgcsv.ColumnInfos;
                        foreach (var col in sdg.Columns)
                        {
                            foreach (var info in infos)
                            {
                                if (col.Header.ToString() == info.ColumnName)
                                {
                                    col.Width = info.ColumnWidth;
                                    col.DisplayIndex = info.DisplayIndex;
                                    col.Visibility = info.IsShow ? Visibility.Visible : Visibility.Hidden;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取指定列的表头最小宽度
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        private double GetHeaderMinWidth(DataGridColumn col)
        {
            // Defaults used when the header style sets none: size 12, a fixed font family,
            // left-to-right flow, and default style, weight and stretch.
            FlowDirection flow = FlowDirection.LeftToRight;
            double fontSize = 12.0;
            FontFamily fontFamily = new FontFamily("微软雅黑");
            FontStyle fontStyle = default(FontStyle);
            FontWeight fontWeight = default(FontWeight);
            FontStretch fontStretch = default(FontStretch);
            var style = col.HeaderStyle;
            if (null != style)
            {
                // The BasedOn style's setters are read first and the style's own setters second,
                // so the style's own values win. Only one BasedOn level is read, and only plain
                // Setters are read, not triggers.
                var ebs = style.BasedOn;
                if (null != ebs)
                {
                    foreach (SetterBase theSetter in ebs.Setters)
                    {
                        var aSetter = theSetter as Setter;
                        if (null != aSetter)
                        {
                            switch (aSetter.Property.Name)
                            {
                                case "FontFamily":
                                    if (aSetter.Value is FontFamily)
                                        fontFamily = (FontFamily)aSetter.Value;
                                    break;
                                case "FontSize":
                                    if (aSetter.Value is double)
                                        fontSize = (double)aSetter.Value;
                                    break;
                                case "FontStyle":
                                    if (aSetter.Value is FontStyle)
                                        fontStyle = (FontStyle)aSetter.Value;
                                    break;
                                case "FontWeight":
                                    if (aSetter.Value is FontWeight)
                                        fontWeight = (FontWeight)aSetter.Value;
                                    break;
                                case "FontStretch":
                                    if (aSetter.Value is FontStretch)
                                        fontStretch = (FontStretch)aSetter.Value;
                                    break;
                                case "FlowDirection":
                                    if (aSetter.Value is FlowDirection)
                                        flow = (FlowDirection)aSetter.Value;
                                    break;
                            }
                        }
                    }
                }

                foreach (SetterBase theSetter in style.Setters)
                {
                    var aSetter = theSetter as Setter;
                    if (null != aSetter)
                    {
                        switch (aSetter.Property.Name)
                        {
                            case "FontFamily":
                                if (aSetter.Value is FontFamily)
                                    fontFamily = (FontFamily)aSetter.Value;
                                break;
                            case "FontSize":
                                if (aSetter.Value is double)
                                    fontSize = (double)aSetter.Value;
                                break;
                            case "FontStyle":
                                if (aSetter.Value is FontStyle)
                                    fontStyle = (FontStyle)aSetter.Value;
                                break;
                            case "FontWeight":
                                if (aSetter.Value is FontWeight)
                                    fontWeight = (FontWeight)aSetter.Value;
                                break;
                            case "FontStretch":
                                if (aSetter.Value is FontStretch)
                                    fontStretch = (FontStretch)aSetter.Value;
                                break;
                            case "FlowDirection":
                                if (aSetter.Value is FlowDirection)
                                    flow = (FlowDirection)aSetter.Value;
                                break;
                        }
                    }
                }
            }

            Typeface tf = new Typeface(fontFamily, fontStyle, fontWeight, fontStretch);
            FormattedText text = new FormattedText(col.Header.ToString(), Thread.CurrentThread.CurrentCulture, flow, tf, fontSize, Brushes.White);
            // Short headers get a flat 60, and longer ones their text width plus 22: text 30 wide
            // gives 60, and text 70 wide gives 92. The column's current MinWidth acts as a floor.
            var width = text.Width < 48 ? 60 : text.Width + 22;
            if (width < col.MinWidth)
            {
                width = col.MinWidth;
            }
            return width;
        }
    }
}
