/*
 * Centres a DevExpress TableView's horizontal scroll once, on its first Loaded event. The
 * ScrollViewer returned by SELLAFENVisualHelper.FindFirstVisualChild is scrolled, and the handler
 * then unsubscribes even if no ScrollViewer was found.
 */
using DevExpress.Xpf.Grid;
using SELLAFEN.Common;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;
using SELLAFEN.Common.Themes;

namespace SELLAFEN.Common.Themes
{
    /// <summary>
    /// 自动定位到横向滚动条中间
    /// </summary>
    public class SELLAFENAutoHScrollCenterBehavior : Behavior<TableView>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += OnLoaded;
        }

        private void OnLoaded(object o, EventArgs s)
        {
            var sv = SELLAFENVisualHelper.FindFirstVisualChild<ScrollViewer>(AssociatedObject);
            if (sv != null)
            {
                // ScrollableWidth is the content width beyond the viewport, so a ScrollableWidth
                // of 600 gives an offset of 300.
                sv.ScrollToHorizontalOffset(sv.ScrollableWidth / 2);
            }

            if (AssociatedObject != null)
            {
                AssociatedObject.Loaded -= OnLoaded;
            }
        }
    }
}
