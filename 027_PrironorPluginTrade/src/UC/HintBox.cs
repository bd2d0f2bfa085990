/*
 * Shows a one-line notice for a set number of seconds and then collapses it again. Show makes the
 * box visible and starts a dispatcher timer; the timer's first tick stops the timer and hides the
 * box, so each Show gives one timed display.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Prironor.Plugin.Trade.UC
{
    /// <summary>A short notice over a screen (ClickPriceView's "hint"): Show(seconds) shows Message, then hides it.</summary>
    public class HintBox : Border
    {
        private readonly TextBlock text = new TextBlock { Margin = new Thickness(8, 4, 8, 4) };
        private readonly DispatcherTimer timer = new DispatcherTimer();

        public HintBox()
        {
            Child = text;
            Visibility = Visibility.Collapsed;
            // Clicks fall through to the controls beneath the notice.
            IsHitTestVisible = false;
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Visibility = Visibility.Collapsed;
            };
        }

        public string Message
        {
            get { return text.Text; }
            set { text.Text = value; }
        }

        public void Show(int seconds)
        {
            // Stopping first means a Show during a running display restarts the countdown with the
            // new length.
            timer.Stop();
            Visibility = Visibility.Visible;
            timer.Interval = TimeSpan.FromSeconds(seconds);
            timer.Start();
        }
    }
}
