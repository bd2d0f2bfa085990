using System.Windows;
using System.Windows.Media;

namespace Prironor.Common.Utilities
{
    public static class VisualTreeUtility
    {
        /// <summary>The nearest ancestor of type T in the visual tree; null when there is none.</summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = child == null ? null : VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
                parent = VisualTreeHelper.GetParent(parent);
            return parent as T;
        }
    }
}
