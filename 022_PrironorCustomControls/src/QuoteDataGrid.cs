/*
 * Swallows the Enter key, and turns the Left and Right arrows into horizontal paging by one
 * viewport width, clamped to the scrollable range.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prironor.CustomControls
{
    public class QuoteDataGrid : SettingDataGrid
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            PreviewKeyDown += SettingDataGrid_KeyDown;
        }

        private void SettingDataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Marking Return handled keeps the grid's own Enter handling from running.
            if (e.Key == Key.Return)
            {
                e.Handled = true;
            }
            else if (e.Key == Key.Left)
            {
                var scrollViewer = GetScrollViewer();
                if (scrollViewer != null)
                {
                    var fullWidth = scrollViewer.ExtentWidth;
                    var viewWidth = scrollViewer.ViewportWidth;
                    var offsetX = scrollViewer.ContentHorizontalOffset;
                    // Example: offset 200 and viewport 300 give -100, so the view snaps to 0
                    // instead.
                    if (offsetX - viewWidth > 0)
                    {
                        scrollViewer.ScrollToHorizontalOffset(offsetX - viewWidth);
                    }
                    else
                    {
                        scrollViewer.ScrollToHorizontalOffset(0);
                    }
                    // The arrows are handled only when a scroll viewer is found; otherwise the key
                    // passes on to the grid.
                    e.Handled = true;
                }
            }
            else if (e.Key == Key.Right)
            {
                var scrollViewer = GetScrollViewer();
                if (scrollViewer != null)
                {
                    var fullWidth = scrollViewer.ExtentWidth;
                    var viewWidth = scrollViewer.ViewportWidth;
                    var offsetX = scrollViewer.ContentHorizontalOffset;
                    // Example: with extent 1000, viewport 300 and offset 800, the sum 1100 is past
                    // the end, so the offset becomes 700, the last full page.
                    if (offsetX + viewWidth < fullWidth)
                    {
                        scrollViewer.ScrollToHorizontalOffset(offsetX + viewWidth);
                    }
                    else
                    {
                        scrollViewer.ScrollToHorizontalOffset(fullWidth - viewWidth);
                    }
                    e.Handled = true;
                }
            }
        }
    }
}
