// Stand-in for the HSUCF host framework: not served by any package registry.
using System.Windows;
using System.Windows.Media;

namespace HSUCF.WPF.Controls
{
    public static class TreeHelper
    {
        /// <summary>The nearest ancestor of type T (visual tree, else logical tree), or null.</summary>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = GetParentObject(child);
            while (parent != null)
            {
                if (parent is T found)
                    return found;
                parent = GetParentObject(parent);
            }
            return null;
        }

        /// <summary>The first descendant of type T named childName (any T when the name is empty), or null.</summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null)
                return null;
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T typed && (string.IsNullOrEmpty(childName) || (child is FrameworkElement fe && fe.Name == childName)))
                    return typed;
                T found = FindChild<T>(child, childName);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The first visual descendant of type T (depth first), or null.</summary>
        public static T GetVisualChild<T>(this Visual parent) where T : Visual
        {
            return FindChild<T>(parent, null);
        }

        private static DependencyObject GetParentObject(DependencyObject child)
        {
            if (child == null)
                return null;
            if (child is ContentElement contentElement)
            {
                DependencyObject parent = ContentOperations.GetParent(contentElement);
                if (parent != null)
                    return parent;
                return (contentElement as FrameworkContentElement)?.Parent;
            }
            if (child is Visual || child is System.Windows.Media.Media3D.Visual3D)
            {
                DependencyObject visualParent = VisualTreeHelper.GetParent(child);
                if (visualParent != null)
                    return visualParent;
            }
            return (child as FrameworkElement)?.Parent;
        }
    }
}
