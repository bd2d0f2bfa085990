// Stand-in for DevExpress WPF (grid, editors, bars, MVVM, themes): not served by the package registry here.
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// The element of one data row; column headers are not inside one.
    /// </summary>
    public class RowControl : DataGridRow
    {
    }
}
