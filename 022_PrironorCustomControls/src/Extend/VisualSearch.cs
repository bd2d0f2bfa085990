/*
 * Finds the first descendant of type T below a visual by depth-first search, returning null when
 * none exists.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Prironor.CustomControls.Extend
{
    public class VisualSearch
    {
        public static T GetVisualChild<T>(Visual parent) where T:Visual
        {
            T childer =null;
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count;i++)
            {
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);
                childer = v as T;
                if (childer==null)
                {
                    // The search goes down into a child before trying its next sibling, so a deep
                    // match under an earlier child wins over a later sibling.
                    childer = GetVisualChild<T>(v);
                }
                if (childer!=null)
                {
                    break;
                }
            }
            return childer;
        }
    }
}
