using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.CustomControls.Extend
{
    /// <summary>
    /// Wheel and key scrolling of a ScrollViewer in steps of its own: the handlers are hooked to a
    /// ScrollViewer's PreviewMouseWheel/PreviewKeyDown, and unhooked while a child (an open drop-down,
    /// a focused code box) should get the wheel and keys instead.
    /// </summary>
    public static class ScrollAnimationBehavior
    {
        /// <summary>Pixels scrolled per wheel notch (a notch is a Delta of 120).</summary>
        private const double WheelStep = 48;

        /// <summary>Pixels scrolled per Up/Down key.</summary>
        private const double KeyStep = 16;

        public static void DelOnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var sv = sender as ScrollViewer;
            if (sv == null)
                return;
            sv.ScrollToVerticalOffset(sv.VerticalOffset - e.Delta / 120.0 * WheelStep);
            e.Handled = true;
        }

        public static void DelOnKeyDown(object sender, KeyEventArgs e)
        {
            var sv = sender as ScrollViewer;
            if (sv == null)
                return;
            switch (e.Key)
            {
                case Key.Down:
                    sv.ScrollToVerticalOffset(sv.VerticalOffset + KeyStep);
                    break;
                case Key.Up:
                    sv.ScrollToVerticalOffset(sv.VerticalOffset - KeyStep);
                    break;
                case Key.PageDown:
                    sv.ScrollToVerticalOffset(sv.VerticalOffset + sv.ViewportHeight);
                    break;
                case Key.PageUp:
                    sv.ScrollToVerticalOffset(sv.VerticalOffset - sv.ViewportHeight);
                    break;
                default:
                    return;
            }
            e.Handled = true;
        }
    }
}
