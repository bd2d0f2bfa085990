// Stand-in for the HSUCF host framework: not served by any package registry.
namespace HSUCF.WPF.Core.Dock.Layout
{
    /// <summary>A dock pane (tab) that holds a plugin; IsSelected tells whether its tab is the one shown.</summary>
    public class LayoutAnchorable
    {
        public bool IsSelected { get; set; }
    }
}
