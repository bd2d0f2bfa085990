/*
 * Provides a WPF plugin control that hosts the composite-build monitor region. The region is
 * exposed as a dependency property whose accessors marshal to the UI thread through
 * Dispatcher.Invoke, so non-UI threads can read or write it synchronously. The static constructor
 * runs once per type: it sets the default style key and registers the quote adapter. After the
 * template is applied, the control subscribes to Loaded, and the Loaded handler sets the title and
 * creates the region only when none exists yet.
 */
using System;
using System.Windows;
using SELLAFEN.OptionBase;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using IUV.Common.Models;
using IUV.Core;

namespace SELLAFEN.OptionCompositeBuildMonitor
{
    /// <summary>
    /// 期权组合监控
    /// </summary>
    public class OptionCompositeBuildMonitor : PluginBase
    {
        public static readonly DependencyProperty OptionCompositeBuildMonitorRegionProperty
                  = DependencyProperty.Register("OptionCompositeBuildMonitorRegion",
                    typeof(OptionCompositeBuildMonitorRegion), typeof(OptionCompositeBuildMonitor));

        public OptionCompositeBuildMonitorRegion OptionCompositeBuildMonitorRegion
        {
            get
            {
                OptionCompositeBuildMonitorRegion general = null;
                // Blocks the caller until the read finishes on the UI thread. Send priority places
                // it ahead of other queued dispatcher work.
                Dispatcher.Invoke(new
                        Action(() =>
                        {
                            general = (OptionCompositeBuildMonitorRegion)GetValue(OptionCompositeBuildMonitorRegionProperty);
                        }),
                    System.Windows.Threading.DispatcherPriority.Send);

                return general;
            }

            set
            {
                // Also blocks until the value has been set on the dispatcher thread.
                Dispatcher.Invoke(new
                   Action(() =>
                   {
                       SetValue(OptionCompositeBuildMonitorRegionProperty, value);
                   }));
            }

        }


        public OptionCompositeBuildMonitor()
        {
        }


        static OptionCompositeBuildMonitor()
        {
            // Makes the control look up the theme style keyed by its own type instead of its base
            // type's.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionCompositeBuildMonitor)
                                                                    , new FrameworkPropertyMetadata(typeof(OptionCompositeBuildMonitor)));
            // The composite K-lines and snapshots this screen asks the platform adapter for come from this source.
            IuvContext.QuoteAdapter.Register(new SELLAFEN.QuoteAdapter.Main());
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The handler is attached here, after the template exists, rather than in the
            // constructor.
            this.Loaded += OptionCompositeBuildMonitor_Loaded;
        }

        /// <summary>
        /// 加载时创建监控区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OptionCompositeBuildMonitor_Loaded(object sender, RoutedEventArgs e)
        {
            // Because of the null check, a repeated Loaded event keeps the existing region and
            // title instead of replacing them.
            if (OptionCompositeBuildMonitorRegion == null)
            {
                PluginTitle = "期权组合监控";
                OptionCompositeBuildMonitorRegion = new OptionCompositeBuildMonitorRegion();

            }
        }

        /// <summary>
        /// 关闭插件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPluginClosed(RoutedEventArgs e)
        {
            // Delegates closing entirely to PluginBase.
            base.OnPluginClosed(e);
        }
    }
}
