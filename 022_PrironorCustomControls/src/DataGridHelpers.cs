using System.Collections;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Prironor.CustomControls
{
    /// <summary>
    /// A column sorter for <see cref="DataGridHelpers"/>: compares two rows for the direction it is given.
    /// </summary>
    public interface ICustomSorter : IComparer
    {
        ListSortDirection SortDirection { get; set; }
    }

    /// <summary>
    /// Custom column sorting for a DataGrid: with UseCustomSort on the grid, a click on a column that has a
    /// CustomSorter sorts the rows with that sorter instead of by the sort member path.
    /// </summary>
    public static class DataGridHelpers
    {
        public static readonly DependencyProperty UseCustomSortProperty = DependencyProperty.RegisterAttached(
            "UseCustomSort", typeof(bool), typeof(DataGridHelpers), new PropertyMetadata(false, OnUseCustomSortChanged));

        public static readonly DependencyProperty CustomSorterProperty = DependencyProperty.RegisterAttached(
            "CustomSorter", typeof(ICustomSorter), typeof(DataGridHelpers), new PropertyMetadata(null));

        public static bool GetUseCustomSort(DependencyObject obj) { return (bool)obj.GetValue(UseCustomSortProperty); }
        public static void SetUseCustomSort(DependencyObject obj, bool value) { obj.SetValue(UseCustomSortProperty, value); }

        public static ICustomSorter GetCustomSorter(DependencyObject obj) { return (ICustomSorter)obj.GetValue(CustomSorterProperty); }
        public static void SetCustomSorter(DependencyObject obj, ICustomSorter value) { obj.SetValue(CustomSorterProperty, value); }

        private static void OnUseCustomSortChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is DataGrid dg)
            {
                dg.Sorting -= DataGrid_Sorting;
                if ((bool)e.NewValue)
                    dg.Sorting += DataGrid_Sorting;
            }
        }

        private static void DataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            HandleCustomSorting((DataGrid)sender, e);
        }

        /// <summary>
        /// Advances the column's sort direction (none/descending → ascending → descending) and sorts the
        /// grid's view with the column's sorter. Does nothing for a column without a sorter.
        /// </summary>
        public static void HandleCustomSorting(DataGrid dg, DataGridSortingEventArgs e)
        {
            var sorter = GetCustomSorter(e.Column);
            if (sorter == null)
                return;
            if (!(CollectionViewSource.GetDefaultView(dg.ItemsSource) is ListCollectionView view))
                return;

            e.Handled = true;
            var direction = e.Column.SortDirection == ListSortDirection.Ascending
                ? ListSortDirection.Descending : ListSortDirection.Ascending;
            foreach (var col in dg.Columns)
            {
                if (col != e.Column)
                    col.SortDirection = null;
            }
            e.Column.SortDirection = direction;
            sorter.SortDirection = direction;
            view.CustomSort = sorter;
        }
    }
}
