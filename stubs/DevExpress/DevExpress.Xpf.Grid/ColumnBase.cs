// Stand-in for DevExpress WPF (grid, editors, bars, MVVM, themes): not served by the package registry here.
using System.Windows.Markup;
using DevExpress.Data;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A grid column: Name (x:Name in XAML) identifies it, FieldName is the property of the row
    /// object that its cells show.
    /// </summary>
    [RuntimeNameProperty("Name")]
    public abstract class ColumnBase
    {
        public string Name { get; set; }

        public string FieldName { get; set; }
    }

    /// <summary>
    /// A column of a GridControl. SortOrder is set through GridControl.SortBy/ClearSorting.
    /// </summary>
    public class GridColumn : ColumnBase
    {
        public ColumnSortOrder SortOrder { get; internal set; }
    }
}
