// Stand-in for DevExpress WPF (grid, editors, bars, MVVM, themes): not served by the package registry here.
namespace DevExpress.Xpf.Core
{
    /// <summary>
    /// Holds the name of the application-wide theme. The stand-in has no theme engine: the
    /// controls keep the standard WPF look whatever the name.
    /// </summary>
    public static class ThemeManager
    {
        public static string ApplicationThemeName { get; set; }
    }
}
