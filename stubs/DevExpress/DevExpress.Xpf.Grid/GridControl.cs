// Stand-in for DevExpress WPF (grid, editors, bars, MVVM, themes): not served by the package registry here.
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Linq;
using DevExpress.Data;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A data grid: the rows of ItemsSource in the given Columns, shown by its View (a TableView,
    /// one is made when none is given). Sorting is done on the rows' collection view.
    /// </summary>
    public class GridControl : DataControlBase
    {
        private readonly ObservableCollection<GridColumn> columns = new ObservableCollection<GridColumn>();
        private TableView view;

        public GridControl()
        {
            View = new TableView();
        }

        public ObservableCollection<GridColumn> Columns
        {
            get { return columns; }
        }

        public TableView View
        {
            get { return view; }
            set
            {
                if (view != null)
                {
                    view.Detach();
                    RemoveVisualChild(view);
                }
                view = value;
                if (view != null)
                {
                    AddVisualChild(view);
                    view.Attach(this);
                }
                InvalidateMeasure();
            }
        }

        /// <summary>
        /// Sorts the rows by this one column; the other columns lose their sort order.
        /// </summary>
        public void SortBy(GridColumn column, ColumnSortOrder sortOrder)
        {
            foreach (GridColumn other in Columns)
            {
                other.SortOrder = ColumnSortOrder.None;
            }
            column.SortOrder = sortOrder;
            view?.ApplySorting();
        }

        public void ClearSorting()
        {
            foreach (GridColumn column in Columns)
            {
                column.SortOrder = ColumnSortOrder.None;
            }
            view?.ApplySorting();
        }

        /// <summary>
        /// Writes each column's name, field, width, position and sort order to an XML file.
        /// </summary>
        public void SaveLayoutToXml(string path)
        {
            var root = new XElement("GridLayout");
            foreach (GridColumn column in Columns)
            {
                var shown = view?.FindColumn(column);
                root.Add(new XElement("Column",
                    new XAttribute("Name", column.Name ?? ""),
                    new XAttribute("FieldName", column.FieldName ?? ""),
                    new XAttribute("Width", (shown == null ? 0 : shown.ActualWidth).ToString(CultureInfo.InvariantCulture)),
                    new XAttribute("VisibleIndex", shown == null ? -1 : shown.DisplayIndex),
                    new XAttribute("SortOrder", column.SortOrder)));
            }
            new XDocument(root).Save(path);
        }

        /// <summary>
        /// Reads a file written by SaveLayoutToXml and gives each column found in it (by name,
        /// else by field) its width, position and sort order back.
        /// </summary>
        public void RestoreLayoutFromXml(string path)
        {
            XElement root = XDocument.Load(path).Root;
            foreach (XElement saved in root.Elements("Column"))
            {
                string name = (string)saved.Attribute("Name");
                string field = (string)saved.Attribute("FieldName");
                GridColumn column = Columns.FirstOrDefault(c => !string.IsNullOrEmpty(name) && c.Name == name)
                    ?? Columns.FirstOrDefault(c => string.IsNullOrEmpty(name) && c.FieldName == field);
                if (column == null)
                {
                    continue;
                }
                column.SortOrder = (ColumnSortOrder)System.Enum.Parse(typeof(ColumnSortOrder), (string)saved.Attribute("SortOrder"));
                var shown = view?.FindColumn(column);
                if (shown == null)
                {
                    continue;
                }
                double width = double.Parse((string)saved.Attribute("Width"), CultureInfo.InvariantCulture);
                if (width > 0)
                {
                    shown.Width = new System.Windows.Controls.DataGridLength(width);
                }
                int index = (int)saved.Attribute("VisibleIndex");
                if (index >= 0 && index < view.ShownColumnCount)
                {
                    shown.DisplayIndex = index;
                }
            }
            view?.ApplySorting();
        }

        protected override int VisualChildrenCount
        {
            get { return view == null ? 0 : 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return view;
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            if (view == null)
            {
                return new Size();
            }
            view.Measure(availableSize);
            return view.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            view?.Arrange(new Rect(finalSize));
            return finalSize;
        }
    }
}
