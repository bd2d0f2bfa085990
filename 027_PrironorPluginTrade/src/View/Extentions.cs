/*
 * Walks up from an element to the nearest ancestor whose type is T or derives from T. It uses the
 * visual parent and falls back to the logical Parent when there is no visual parent. It returns
 * null for a null element or when the top is reached without a match.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Prironor.Plugin.Trade.View
{
    public static class Extentions
    {
        public static T GetParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            Type type = typeof(T);

            if (element == null)
                return null;

            DependencyObject parent = VisualTreeHelper.GetParent(element);

            if (parent == null && ((FrameworkElement)element).Parent != null)
                parent = ((FrameworkElement)element).Parent;

            if (parent == null)
            {
                return null;
            }
            else if (parent.GetType() == type || parent.GetType().IsSubclassOf(type))
            {
                return parent as T;
            }
            else
            {
                return GetParentOfType<T>(parent);
            }
        }
    }
}
