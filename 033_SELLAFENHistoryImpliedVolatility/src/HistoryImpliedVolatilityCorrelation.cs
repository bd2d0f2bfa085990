/*
 * Hosts the historical implied-volatility correlation view as a plugin control. It exposes three
 * dependency properties for its region, statistics and settings objects, each wrapped by a CLR
 * property that goes through the Dispatcher, so worker threads can read and write them. On Loaded,
 * it sets the plugin title and creates the region object on a worker task, and that assignment is
 * marshalled back to the UI thread. Closing the plugin forces a garbage collection.
 */
using SELLAFEN.Common;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    public class HistoryImpliedVolatilityCorrelation : HSUCF.WPF.Core.PluginBase
    {
        #region 依赖属性
        /// <summary>
        /// 统计记录依赖属性
        /// </summary>
        public static readonly DependencyProperty HistoryImpliedVolatilityCorrelationStatisticalProperty =
            DependencyProperty.Register("HistoryImpliedVolatilityCorrelationStatistical", typeof(HistoryImpliedVolatilityCorrelationStatistical),
            typeof(HistoryImpliedVolatilityCorrelation));
        /// <summary>
        /// 设置依赖属性
        /// </summary>
        public static readonly DependencyProperty HistoryImpliedVolatilityCorrelationSettingProperty =
            DependencyProperty.Register("HistoryImpliedVolatilityCorrelationSetting", typeof(HistoryImpliedVolatilityCorrelationSetting),
            typeof(HistoryImpliedVolatilityCorrelation));
        /// <summary>
        /// 板块记录依赖属性
        /// </summary>
        public static readonly DependencyProperty HistoryImpliedVolatilityCorrelationRegionProperty =
            DependencyProperty.Register("HistoryImpliedVolatilityCorrelationRegion", typeof(HistoryImpliedVolatilityCorrelationRegion),
            typeof(HistoryImpliedVolatilityCorrelation));
        #endregion
        #region 属性
        /// <summary>
        /// 板块记录属性
        /// </summary>
        public HistoryImpliedVolatilityCorrelationRegion HistoryImpliedVolatilityCorrelationRegion
        {
            get
            {
                // Dispatcher.Invoke runs the read synchronously on the control's thread, because
                // GetValue throws on any other thread; the local variable carries the result out
                // of the lambda.
                HistoryImpliedVolatilityCorrelationRegion general = null;
                Dispatcher.Invoke(new Action(() =>
                    {
                        general = (HistoryImpliedVolatilityCorrelationRegion)GetValue(HistoryImpliedVolatilityCorrelationRegionProperty);
                    }), System.Windows.Threading.DispatcherPriority.Send);
                return general;
            }
            set
            {
                // The setter blocks the calling thread until the UI thread has stored the value.
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(HistoryImpliedVolatilityCorrelationRegionProperty, value);
                }));
            }
        }
        /// <summary>
        /// 统计记录属性
        /// </summary>
        public HistoryImpliedVolatilityCorrelationStatistical HistoryImpliedVolatilityCorrelationStatistical
        {
            get
            {
                HistoryImpliedVolatilityCorrelationStatistical monitor = null;
                // This uses the same marshalled pattern as the region property. Statistics and
                // settings are never assigned in this class, so they stay null unless they are set
                // from outside or bound.
                Dispatcher.Invoke(new Action(() =>
                    {
                        monitor = (HistoryImpliedVolatilityCorrelationStatistical)GetValue(HistoryImpliedVolatilityCorrelationStatisticalProperty);
                    }), System.Windows.Threading.DispatcherPriority.Send);
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(HistoryImpliedVolatilityCorrelationStatisticalProperty, value); }));
            }
        }
        /// <summary>
        /// 设置属性
        /// </summary>
        public HistoryImpliedVolatilityCorrelationSetting HistoryImpliedVolatilityCorrelationSetting
        {
            get
            {
                HistoryImpliedVolatilityCorrelationSetting monitor = null;
                Dispatcher.Invoke(new Action(() =>
                    {
                        monitor = (HistoryImpliedVolatilityCorrelationSetting)GetValue(HistoryImpliedVolatilityCorrelationSettingProperty);
                    }), System.Windows.Threading.DispatcherPriority.Send);
                return monitor;
            }
            set
            {
                Dispatcher.Invoke(new Action(() => { SetValue(HistoryImpliedVolatilityCorrelationSettingProperty, value); }));
            }
        }
        #endregion
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public HistoryImpliedVolatilityCorrelation()
        {
        }

        //静态构造函数
        static HistoryImpliedVolatilityCorrelation()
        {
            // Makes the control look up its default style by its own type, so its template comes
            // from a theme style keyed to HistoryImpliedVolatilityCorrelation.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HistoryImpliedVolatilityCorrelation), new FrameworkPropertyMetadata(typeof(HistoryImpliedVolatilityCorrelation)));
        }
        #endregion

        #region 函数
        /// <summary>
        /// 控件加载时执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded runs on the UI thread, so the getter's Invoke executes inline here. A region
            // that is still null means it has not been created yet; once it exists, a repeated
            // Loaded does nothing.
            if (HistoryImpliedVolatilityCorrelationRegion == null)
            {
                PluginTitle = "历史隐波相关性";
                // The region is built on a worker task instead of inside the Loaded handler, which
                // keeps its construction off the UI thread.
                Task.Factory.StartNew(EstablishThread);
            }
        }
        /// <summary>
        /// 重载OnApplyTemplate
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Loaded += UserControl_Loaded;
        }

        /// <summary>
        /// 重写插件关闭方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPluginClosed(RoutedEventArgs e)
        {
            // The base close logic runs first. After that, a full collection and a wait for
            // pending finalizers block until the finalizers queued by that collection have run.
            base.OnPluginClosed(e);
            //强制GC
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        #region private
        /// <summary>
        /// 加载数据线程
        /// </summary>
        private void EstablishThread()
        {
            // This runs on the thread pool. The setter marshals the new region to the UI thread,
            // and after that the Loaded check sees it as non-null.
            HistoryImpliedVolatilityCorrelationRegion = new HistoryImpliedVolatilityCorrelationRegion();
        }
        #endregion
        #endregion
    }
}
