// Stand-in for DevExpress WPF (grid, editors, bars, MVVM, themes): not served by the package registry here.
namespace DevExpress.Xpf.Bars
{
    /// <summary>
    /// An action on a bar or menu (such as a grid's column menu). The callers only collect them.
    /// </summary>
    public interface IBarManagerControllerAction
    {
    }
}
