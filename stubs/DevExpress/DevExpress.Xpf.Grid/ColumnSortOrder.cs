// Stand-in for DevExpress WPF (grid, editors, bars, MVVM, themes): not served by the package registry here.
namespace DevExpress.Data
{
    /// <summary>
    /// The sort direction of a grid column.
    /// </summary>
    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }
}
