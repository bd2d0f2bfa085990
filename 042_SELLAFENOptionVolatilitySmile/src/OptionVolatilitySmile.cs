/*
 * Hosts the volatility smile region as a plugin control. On the first Loaded it sets the title,
 * creates the region and runs its Init on a thread-pool task. On close it stops the region's
 * thread and forces a garbage collection. The region lives in a dependency property whose
 * accessors marshal through the Dispatcher, so the background Init and the UI thread can both
 * reach it.
 */
using HSUCF.WPF.Core;
using System;
using System.Windows;

namespace SELLAFEN.OptionVolatilitySmile
{
    public class OptionVolatilitySmile : PluginBase
    {
        public static readonly DependencyProperty OptionVolatilitySmileRegionProperty = DependencyProperty.Register("OptionVolatilitySmileRegion", typeof(OptionVolatilitySmileRegion), typeof(OptionVolatilitySmile));

        public OptionVolatilitySmileRegion OptionVolatilitySmileRegion
        {
            get
            {
                OptionVolatilitySmileRegion general = null;
                Dispatcher.Invoke(() => general = (OptionVolatilitySmileRegion)GetValue(OptionVolatilitySmileRegionProperty), System.Windows.Threading.DispatcherPriority.Send);
                return general;
            }
            set
            {
                Dispatcher.Invoke(() => SetValue(OptionVolatilitySmileRegionProperty, value));
            }
        }

        static OptionVolatilitySmile()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionVolatilitySmile), new FrameworkPropertyMetadata(typeof(OptionVolatilitySmile)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Subscribed on each template application; the null check in OnLoaded keeps the region
            // from being created twice.
            this.Loaded += OnLoaded;

        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (OptionVolatilitySmileRegion == null)
            {
                PluginTitle = "波动率微笑 ";
                OptionVolatilitySmileRegion = new OptionVolatilitySmileRegion();
                System.Threading.Tasks.Task.Factory.StartNew(new Action(this.InitRegion));
            }
        }

        protected override void OnPluginClosed(RoutedEventArgs e)
        {
            base.OnPluginClosed(e);
            // Any exception from StopThread, including a null region if Loaded never ran, is
            // swallowed so closing continues.
            try
            {
                OptionVolatilitySmileRegion.StopThread();
            }
            catch
            {
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        private void InitRegion()
        {
            OptionVolatilitySmileRegion.Init();
        }
    }
}
