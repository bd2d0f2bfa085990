// Stand-in for DevExpress WPF (grid, editors, bars, MVVM, themes): not served by the package registry here.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using DevExpress.Data;
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Shows the rows of its GridControl as a table (a read-only WPF DataGrid inside): one
    /// column per GridColumn, a RowControl per row and a LightweightCellEditor per cell. A
    /// column header's DataContext is its GridColumn. There is no group panel and no column
    /// menu; ShowGroupPanel and ColumnMenuCustomizations are only kept.
    /// </summary>
    public class TableView : FrameworkElement
    {
        private readonly Rows rows = new Rows();
        private bool autoWidth;

        public TableView()
        {
            ColumnMenuCustomizations = new ObservableCollection<IBarManagerControllerAction>();
            rows.AutoGenerateColumns = false;
            rows.IsReadOnly = true;
            rows.CanUserSortColumns = false;
            rows.SelectionMode = DataGridSelectionMode.Single;
            rows.HeadersVisibility = DataGridHeadersVisibility.Column;
            AddVisualChild(rows);
        }

        public GridControl Grid { get; private set; }

        /// <summary>
        /// When set, the columns share the view's width instead of sizing to their content.
        /// </summary>
        public bool AutoWidth
        {
            get { return autoWidth; }
            set
            {
                autoWidth = value;
                foreach (DataGridColumn column in rows.Columns)
                {
                    column.Width = ColumnWidth();
                }
            }
        }

        public bool ShowGroupPanel { get; set; }

        public ObservableCollection<IBarManagerControllerAction> ColumnMenuCustomizations { get; private set; }

        /// <summary>
        /// Sizes every column to its content again (auto-width views keep filling the width).
        /// </summary>
        public void BestFitColumns()
        {
            foreach (DataGridColumn column in rows.Columns)
            {
                column.Width = new DataGridLength(0);
                column.Width = ColumnWidth();
            }
        }

        internal int ShownColumnCount
        {
            get { return rows.Columns.Count; }
        }

        internal void Attach(GridControl grid)
        {
            Grid = grid;
            rows.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("ItemsSource") { Source = grid });
            rows.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedItem") { Source = grid, Mode = BindingMode.TwoWay });
            grid.Columns.CollectionChanged += Columns_CollectionChanged;
            BuildColumns();
        }

        internal void Detach()
        {
            BindingOperations.ClearAllBindings(rows);
            Grid.Columns.CollectionChanged -= Columns_CollectionChanged;
            rows.Columns.Clear();
            Grid = null;
        }

        internal DataGridColumn FindColumn(GridColumn column)
        {
            return rows.Columns.OfType<CellColumn>().FirstOrDefault(c => c.Source == column);
        }

        /// <summary>
        /// Puts the columns' sort orders on the rows' view, in column order, and shows them in
        /// the headers.
        /// </summary>
        internal void ApplySorting()
        {
            rows.Items.SortDescriptions.Clear();
            foreach (CellColumn column in rows.Columns.OfType<CellColumn>())
            {
                ColumnSortOrder order = column.Source.SortOrder;
                if (order == ColumnSortOrder.None)
                {
                    column.SortDirection = null;
                    continue;
                }
                var direction = order == ColumnSortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending;
                rows.Items.SortDescriptions.Add(new SortDescription(column.Source.FieldName ?? "", direction));
                column.SortDirection = direction;
            }
        }

        private void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            BuildColumns();
        }

        private void BuildColumns()
        {
            rows.Columns.Clear();
            foreach (GridColumn column in Grid.Columns)
            {
                rows.Columns.Add(new CellColumn(column) { Width = ColumnWidth() });
            }
            ApplySorting();
        }

        private DataGridLength ColumnWidth()
        {
            return autoWidth ? new DataGridLength(1, DataGridLengthUnitType.Star) : DataGridLength.Auto;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return rows;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            rows.Measure(availableSize);
            return rows.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            rows.Arrange(new Rect(finalSize));
            return finalSize;
        }

        /// <summary>
        /// The table: rows are RowControls.
        /// </summary>
        private sealed class Rows : DataGrid
        {
            protected override DependencyObject GetContainerForItemOverride()
            {
                return new RowControl();
            }
        }

        /// <summary>
        /// The table column of one GridColumn: its cells are LightweightCellEditors, its header
        /// shows the field name and has the GridColumn as DataContext.
        /// </summary>
        private sealed class CellColumn : DataGridColumn
        {
            public CellColumn(GridColumn source)
            {
                Source = source;
                Header = source.FieldName;
                SortMemberPath = source.FieldName;
                var headerStyle = new Style(typeof(System.Windows.Controls.Primitives.DataGridColumnHeader));
                headerStyle.Setters.Add(new Setter(FrameworkElement.DataContextProperty, source));
                HeaderStyle = headerStyle;
            }

            public GridColumn Source { get; private set; }

            protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
            {
                return new LightweightCellEditor(Source);
            }

            protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
            {
                return new LightweightCellEditor(Source);
            }
        }
    }
}
