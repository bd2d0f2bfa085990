/*
 * Centers a DevExpress grid view horizontally, once: on the view's first Loaded event it scrolls
 * the PART_HViewScroller to the middle of its range, then unsubscribes.
 */
using System;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace SELLAFEN.Common
{
    public class AutoHScrollCenterBehavior : Behavior<DevExpress.Xpf.Grid.TableView>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.Loaded += AssociatedObject_Loaded;
        }
        void AssociatedObject_Loaded(object sender, EventArgs e)
        {
            ScrollViewer scroll = VisualHelper.FindVisualChild<ScrollViewer>(this.AssociatedObject, "PART_HViewScroller");
            if (scroll != null)
            {
                // Half of ScrollableWidth is the midpoint, so 600 scrollable pixels give an offset
                // of 300.
                scroll.ScrollToHorizontalOffset(scroll.ScrollableWidth / 2);
            }
            if (this.AssociatedObject != null)
            {
                this.AssociatedObject.Loaded -= AssociatedObject_Loaded;
            }
        }
    }
}
