// Stand-in for DevExpress WPF (grid, editors, bars, MVVM, themes): not served by the package registry here.
namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// Grid data settings. The stand-in grid makes no threading checks, so the switch is only kept.
    /// </summary>
    public static class DXGridDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }
}
