/*
 * Hosts the 3D volatility smile region as a plugin control. On the first Loaded it sets the title
 * and creates the region, without starting any initialisation. On close it stops the region's
 * timer and forces a garbage collection. The region sits in a dependency property whose accessors
 * marshal every read and write through the Dispatcher, with reads at Send priority.
 */
using HSUCF.WPF.Core;
using System;
using System.Windows;

namespace SELLAFEN.OptionVolatilitySmile
{
    public class OptionVolatilitySmile3D : PluginBase
    {
        public static readonly DependencyProperty OptionVolatilitySmile3DRegionProperty = DependencyProperty.Register("OptionVolatilitySmile3DRegion", typeof(OptionVolatilitySmile3DRegion), typeof(OptionVolatilitySmile3D));

        public OptionVolatilitySmile3DRegion OptionVolatilitySmile3DRegion
        {
            get
            {
                OptionVolatilitySmile3DRegion general = null;
                Dispatcher.Invoke(() => general = (OptionVolatilitySmile3DRegion)GetValue(OptionVolatilitySmile3DRegionProperty), System.Windows.Threading.DispatcherPriority.Send); 
                return general;
            }
            set {
                Dispatcher.Invoke(() => SetValue(OptionVolatilitySmile3DRegionProperty, value));
            }
        }

        static OptionVolatilitySmile3D()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionVolatilitySmile3D), new FrameworkPropertyMetadata(typeof(OptionVolatilitySmile3D)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // May be added again if the template is reapplied; the null check in OnLoaded stops a
            // second region from being created.
            this.Loaded += OnLoaded;
           
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (OptionVolatilitySmile3DRegion == null)
            {
                PluginTitle = "波动率微笑3D";
                OptionVolatilitySmile3DRegion = new OptionVolatilitySmile3DRegion();
            }
        }

        protected override void OnPluginClosed(RoutedEventArgs e)
        {
            base.OnPluginClosed(e);
            // Exceptions from StopTimer, including a null region, are swallowed so the GC calls
            // after it still run.
            try
            {
                OptionVolatilitySmile3DRegion.StopTimer();
            }
            catch
            {
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

    }
}
