/*
 * Extends a third-party data grid with three-state column sorting and optional row numbers.
 * Sorting replaces the built-in sort: each header click moves the column through ascending,
 * descending and unsorted on the default collection view of ItemsSource. If SupportRowNo is true
 * when the template is applied, loaded rows are tracked and each MTRowBase item gets a number that
 * counts down from the item count. A collection-change handler renumbers the tracked rows, and
 * Loaded and Unloaded attach and detach that handler.
 */
using Prironor.Log;
using System;
using System.Collections.Concurrent;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Prironor.CustomControls
{
    /// <summary>
    /// 可支持排序和行号的DataGrid
    /// </summary>
    public class MTDataGrid : HSUCF.WPF.Controls.HsDataGrid
    {
        /// <summary>
        /// 当前显示行<DataGridRow，行号>
        /// </summary>
        private ConcurrentDictionary<DataGridRow, int> CurrShowRows = new ConcurrentDictionary<DataGridRow, int>();

        /// <summary>
        /// The view and delegate are kept so that Loaded and Unloaded attach and detach the same
        /// handler instance.
        /// </summary>
        private ICollectionView _rowNoView;
        private NotifyCollectionChangedEventHandler _rowNoHandler;

        /// <summary>
        /// 是否显示行号
        /// </summary>
        public bool SupportRowNo
        {
            get { return (bool)GetValue(SupportRowNoProperty); }
            set { SetValue(SupportRowNoProperty, value); }
        }
        public static readonly DependencyProperty SupportRowNoProperty =
        DependencyProperty.Register("SupportRowNo", typeof(bool),
            typeof(MTDataGrid), new PropertyMetadata(false));

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Sorting += DataGrid_Sorting;

            // SupportRowNo is read only here, so changing it after the template is applied does
            // not turn row numbers on or off.
            if (SupportRowNo)
            {
                LoadingRow += HsDataGrid_LoadingRow;
                UnloadingRow += HsDataGrid_UnloadingRow;

                ICollectionView icv = CollectionViewSource.GetDefaultView(ItemsSource);
                if (icv != null)
                {
                    _rowNoView = icv;
                    _rowNoHandler = (sender, e) =>
                    {
                        // An item added at index 0 does not trigger renumbering; every other
                        // change renumbers all tracked rows.
                        if (e.Action == NotifyCollectionChangedAction.Add && e.NewStartingIndex == 0) return;

                        foreach (DataGridRow r in CurrShowRows.Keys)
                        {
                            var rowItem = r.DataContext as MTRowBase;
                            if (rowItem != null)
                                rowItem.RowNo = Items.Count - r.GetIndex();
                        }
                    };
                    icv.CollectionChanged += _rowNoHandler;
                    Loaded -= MTDataGrid_Loaded;
                    Loaded += MTDataGrid_Loaded;
                    Unloaded -= MTDataGrid_Unloaded;
                    Unloaded += MTDataGrid_Unloaded;
                }
            }
        }

        /// <summary>
        /// Gives the next state in the cycle unsorted → ascending → descending → unsorted; for
        /// example, Descending yields null, which clears the sort.
        /// </summary>
        protected ListSortDirection? GetNextSortDirection(ListSortDirection? currSortDircetion)
        {
            if (!currSortDircetion.HasValue) return ListSortDirection.Ascending;

            if (currSortDircetion == ListSortDirection.Ascending)
                return ListSortDirection.Descending;

            return null;
        }

        /// <summary>
        /// Always marks the event handled. For a sortable column with a SortMemberPath, it then
        /// replaces every existing sort description with at most one on that column.
        /// </summary>
        protected virtual void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            //屏蔽原有排序方法
            e.Handled = true;

            //获取列排序的PropertyName 
            DataGridColumn dgc = e.Column;
            if (dgc == null || !dgc.CanUserSort || string.IsNullOrEmpty(dgc.SortMemberPath)) return;

            // 拿到绑定数据
            ICollectionView dataView = CollectionViewSource.GetDefaultView(ItemsSource);

            // 清除原有的排序
            dataView.SortDescriptions.Clear();

            // 获取下一个排序类型
            ListSortDirection? sortDircetion = GetNextSortDirection(dgc.SortDirection);

            if (sortDircetion.HasValue)
                dataView.SortDescriptions.Add(new SortDescription(e.Column.SortMemberPath, sortDircetion.Value));
            // The direction is set even when it is null, so the column shows as unsorted once the
            // sort is cleared.
            e.Column.SortDirection = sortDircetion;
        }

        private void HsDataGrid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            var rowItem = e.Row.DataContext as MTRowBase;
            if (null != rowItem)
            {
                // Rows are numbered from the bottom: with 10 items, index 0 shows 10 and index 9
                // shows 1.
                rowItem.RowNo = Items.Count - e.Row.GetIndex();
                // Only the keys are read; they are the realized rows that the collection handler
                // renumbers.
                CurrShowRows.TryAdd(e.Row, 1);
            }
        }

        private void HsDataGrid_UnloadingRow(object sender, DataGridRowEventArgs e)
        {
            int temp;
            CurrShowRows.TryRemove(e.Row, out temp);
        }

        private void MTDataGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if (_rowNoView == null) return;
            // Remove-then-add keeps a single subscription across repeated loads.
            _rowNoView.CollectionChanged -= _rowNoHandler;
            _rowNoView.CollectionChanged += _rowNoHandler;
        }

        private void MTDataGrid_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_rowNoView != null) _rowNoView.CollectionChanged -= _rowNoHandler;
        }
    }
}
