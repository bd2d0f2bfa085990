/*
 * Attached to an HsWindow, this behavior reacts when the window closes by activating and focusing
 * the window's owner, so focus goes back to the owner.
 */
using System.Windows;
using System.Windows.Interactivity;
using HSUCF.WPF.Controls;

namespace Prironor.CustomControls.Extend
{
    public class ActveWindowOwnerBehavior:Behavior<HsWindow>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            if (AssociatedObject != null)
            {
                AssociatedObject.Closed += HsWindow_Closed;
            }
        }

        private void HsWindow_Closed(object sender, System.EventArgs e)
        {
            var win = sender as HsWindow;
            // A window with no owner is left alone.
            if (win != null && win.Owner != null)
            {
                win.Owner.Activate();
                win.Owner.Focus();
            }
        }

        /// <summary>
        /// Unsubscribing here keeps a detached behavior from still reacting to the window's close.
        /// </summary>
        protected override void OnDetaching()
        {
            base.OnDetaching();
            if (AssociatedObject != null)
            {
                AssociatedObject.Closed -= HsWindow_Closed;
            }
        }
    }
}
