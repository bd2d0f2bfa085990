// Stand-in for DevExpress WPF (grid, editors, bars, MVVM, themes): not served by the package registry here.
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// A check box editor.
    /// </summary>
    public class CheckEdit : CheckBox
    {
    }
}
