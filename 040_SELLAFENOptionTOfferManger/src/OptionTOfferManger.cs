/*
 * A plugin control owns two region objects, a quote monitor region and a setting region, held in
 * dependency properties. Their CLR wrappers marshal every get and set onto the control's
 * Dispatcher. This lets the Loaded handler create both regions on a background task and store
 * them. On close, the monitor region's subscription is cancelled and a garbage collection is
 * forced.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionTOfferManger
{
    public class OptionTOfferManger : PluginBase
    {

        public static readonly DependencyProperty OptionTOfferQuoteMonitorRegionProperty =
                  DependencyProperty.Register("OptionTOfferMonitorRegion", typeof(OptionTOfferQuoteMonitorRegion), typeof(OptionTOfferManger));
        public OptionTOfferQuoteMonitorRegion OptionTOfferQuoteMonitorRegion
        {
            get
            {
                // Dispatcher.Invoke runs synchronously at Send priority, so the local is filled
                // before it is returned. When called from the UI thread, the delegate runs
                // directly.
                OptionTOfferQuoteMonitorRegion general = null;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    general = (OptionTOfferQuoteMonitorRegion)this.GetValue(OptionTOfferQuoteMonitorRegionProperty);
                }), System.Windows.Threading.DispatcherPriority.Send);
                return general;
            }
            set
            {
                // The setter uses the default priority and blocks until the value has been stored.
                this.Dispatcher.Invoke(new Action(() => { this.SetValue(OptionTOfferQuoteMonitorRegionProperty, value); }));
            }
        }

        public static readonly DependencyProperty OptionTOfferSettingRegionProperty =
                  DependencyProperty.Register("OptionTOfferSettingRegion", typeof(OptionTOfferSettingRegion), typeof(OptionTOfferManger));
        public OptionTOfferSettingRegion OptionTOfferSettingRegion
        {
            get
            {
                OptionTOfferSettingRegion monitor = null;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    monitor = (OptionTOfferSettingRegion)this.GetValue(OptionTOfferSettingRegionProperty);
                }), System.Windows.Threading.DispatcherPriority.Send);
                return monitor;
            }
            set
            {
                this.Dispatcher.Invoke(new Action(() => { this.SetValue(OptionTOfferSettingRegionProperty, value); }));
            }
        }
        static OptionTOfferManger()
        {
            // The default style key points at this type, so the theme's style for
            // OptionTOfferManger supplies its template.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionTOfferManger), new FrameworkPropertyMetadata(typeof(OptionTOfferManger)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            this.Loaded += new RoutedEventHandler((object sender, RoutedEventArgs args) =>
            {
                // The region stays null until the background task stores it, and only then do
                // later Loaded events skip creating a new pair of regions.
                if (OptionTOfferQuoteMonitorRegion == null)
                {
                    this.PluginTitle = "期权做市";
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        this.OptionTOfferQuoteMonitorRegion = new OptionTOfferQuoteMonitorRegion();
                        this.OptionTOfferSettingRegion = new OptionTOfferSettingRegion();
                    });
                }
                
            });
        }

        protected override void OnPluginClosed(RoutedEventArgs e)
        {
            base.OnPluginClosed(e);
            try
            {
                // Any exception from the cancel call is discarded so closing continues, including
                // the one raised when the region was never created.
                OptionTOfferQuoteMonitorRegion.CancelSubcrib();
            }catch (Exception)
            {
            
            }
            // A full collection is forced, and the call blocks until pending finalizers have run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
