/*
 * Walks a WPF visual tree with VisualTreeHelper to find elements by type or by name, either up
 * through ancestors or depth-first down through descendants, and also scans the application's open
 * windows. Each search is recursive and keeps no state between calls, so results reflect the tree
 * as it stands at the call. A null starting element yields null.
 */
namespace SELLAFEN.Common.Themes
{
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Controls;
    using System.Runtime.CompilerServices;

    public static class SELLAFENVisualHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T FindVisualParent<T>(this DependencyObject child) where T : DependencyObject
        {
            // A null start returns null before VisualTreeHelper is ever called.
            if (child == null)
                return null;

            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            // A null parent means the root was reached with no match, which ends the climb.
            if (parentObject == null)
                return null;

            // The nearest ancestor wins: for a Button inside a Grid inside a Window, asking for
            // Panel returns the Grid and stops there.
            if (parentObject is T)
                return parentObject as T;
            else
                return parentObject.FindVisualParent<T>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T FindVisualChild<T>(this DependencyObject parent, string name) where T : DependencyObject
        {
            if (parent == null) return null;

            int count = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);

                string child_name = child.GetValue(FrameworkElement.NameProperty) as string;

                // The first element in depth-first order whose Name matches ends the search; if
                // that element is not a T, the as-cast gives null, and that null is returned
                // without checking later elements.
                if (child_name == name)
                    return child as T;

                // Each child's whole subtree is searched before the next sibling is looked at.
                T region = child.FindVisualChild<T>(name);

                if (region != null)
                    return region;
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T FindFirstVisualChild<T>(Visual parent) where T : Visual
        {
            if (parent == null)
                return null;

            T childElement = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);

            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                // A child is tested before its own subtree, and each subtree is finished before
                // the next sibling, so a match deep under child 0 wins over a match at child 1.
                childElement = v as T;

                if (childElement != null)
                    break;
                
                childElement = FindFirstVisualChild<T>(v);
                
                if (childElement != null)
                    break;
            }
            
            // Stays default(T), which is null because T is a class, when there are no children or
            // no descendant matches.
            return childElement;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static T FindWindow<T>() where T : Window
        {
            // Returns the first open window of type T in the order of Application.Current.Windows,
            // or null if there is none.
            foreach (var win in Application.Current.Windows)
                if (win is T)
                    return (T)win;

            return null;
        }
    }
}
