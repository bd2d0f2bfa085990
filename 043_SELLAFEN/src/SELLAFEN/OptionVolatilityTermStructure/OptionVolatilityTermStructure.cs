/*
 * A WPF plugin control creates its region object on a background task the first time it loads and
 * shuts that region down when the plugin closes. Reads and writes of the region dependency
 * property go through the Dispatcher, so a pool thread can set it. CalcTremStruct turns the
 * implied volatilities and expiry dates of two months into either a forward volatility or a signed
 * volatility spread, with day counts measured from today. OptionExpiration holds one expiry
 * month's display and date fields and orders by its Month string.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using HSUCF.WPF.Core;
using IUV.Common.Models;
namespace SELLAFEN.OptionVolatilityTermStructure
{
    /// <summary>main window of plugin
    /// [功能模块说明]期权波动率的期限结构
    /// </summary>
    public class OptionVolatilityTermStructure : PluginBase
    {
        #region Dependency properties

        /// <summary>
        /// OptionVolatilityTermStructureRegion property
        /// </summary>
        public static readonly DependencyProperty OptionVolatilityTermStructureRegionProperty =
            DependencyProperty.Register(
                "OptionVolatilityTermStructureRegion",
                typeof(OptionVolatilityTermStructureRegion),
                typeof(OptionVolatilityTermStructure));

        /// <summary>parameter property</summary>
        public OptionVolatilityTermStructureRegion OptionVolatilityTermStructureRegion
        {
            get
            {
                OptionVolatilityTermStructureRegion general = null;
                // The read runs synchronously at Send priority, so a caller on any thread gets the
                // current value back before the getter returns.
                Dispatcher.Invoke(new Action(() =>
                {
                    general = (OptionVolatilityTermStructureRegion)GetValue(OptionVolatilityTermStructureRegionProperty);
                }), System.Windows.Threading.DispatcherPriority.Send);
                return general;
            }

            set
            {
                // A dependency property can only be set on the thread that owns the control, and
                // the task started in OnLoaded assigns this property from a pool thread.
                Dispatcher.Invoke(new Action(() =>
                {
                    SetValue(OptionVolatilityTermStructureRegionProperty, value);
                }));
            }
        }

        #endregion

        #region Routed events

        #endregion

        #region Constructors

        /// <summary>
        /// Static constructor
        /// </summary>
        static OptionVolatilityTermStructure()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(OptionVolatilityTermStructure),
                new FrameworkPropertyMetadata(typeof(OptionVolatilityTermStructure)));
        }

        #endregion        

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Creating the region is deferred until the control has loaded, not done when the
            // template is applied.
            Loaded += new RoutedEventHandler(OnLoaded);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // The null check keeps an existing region when the control loads again. The catch only
            // covers starting the task; exceptions thrown by the region constructor occur inside
            // the task and are not caught here.
            if (OptionVolatilityTermStructureRegion == null)
            {
                try
                {
                    PluginTitle = "期权波动率的期限结构";
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        OptionVolatilityTermStructureRegion = new OptionVolatilityTermStructureRegion();
                    });
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        protected override void OnPluginClosed(RoutedEventArgs e)
        {
            base.OnPluginClosed(e);
            try
            {
                // If the plugin closes before the task has assigned the region, this call throws
                // and the empty catch swallows the exception.
                OptionVolatilityTermStructureRegion.CancelThread();
            }
            catch { }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    public class CalcTremStruct
    {
        /// <summary>
        /// A 365-day year, used only to annualise the result of CalcDiffCurrentNextVol.
        /// </summary>
        private static int cal_days = 365;
        /// <summary>计算前后月份之间的远期隐含波动率</summary>
        public static double CalcForwardVolatility(double NextMonthVol, double CurrentMonthVol, int NextMonthDay, int CurrentMonthDay)
        {
            DateTime dt = DateTimeHelper.IntToDate(NextMonthDay);
            // t1 and t2 are whole calendar days from today's date to each expiry date.
            int t1 = dt.Subtract(DateTime.Now.Date).Days;
            dt = DateTimeHelper.IntToDate(CurrentMonthDay);
            int t2 = dt.Subtract(DateTime.Now.Date).Days;
            // The forward volatility is the difference in total variance divided by the difference
            // in days. For example, next 0.2 over 60 days and current 0.25 over 30 days give (2.4
            // - 1.875) / 30 = 0.0175, whose square root is about 0.132. Equal day counts make the
            // divisor zero.
            double num = Math.Pow(NextMonthVol, 2) * t1 - Math.Pow(CurrentMonthVol, 2) * t2;
            double den = t1 - t2;
            // When the later month carries less total variance, the root is taken of the magnitude
            // and the result comes back negative, which avoids NaN.
            if (num < 0)
                return -1 * Math.Sqrt(-num / den);
            return Math.Sqrt(num / den);
            
        }
        
        /// <summary>计算当月与次月隐波差</summary>
        public static double CalcDiffCurrentNextVol(double NextMonthVol, double CurrentMonthVol, int NextMonthDay, int CurrentMonthDay)
        {
            DateTime dt = DateTimeHelper.IntToDate(NextMonthDay);
            double t1 = dt.Subtract(DateTime.Now.Date).Days;
            dt = DateTimeHelper.IntToDate(CurrentMonthDay);
            double t2 = dt.Subtract(DateTime.Now.Date).Days;
            // The magnitude of the variance gap is scaled by t1*t2/(t1-t2) and then annualised.
            // For example, current 0.25 at 30 days and next 0.2 at 60 days give 0.0225 * 60 / 365,
            // whose square root is about 0.061.
            double num = Math.Abs(Math.Pow(CurrentMonthVol, 2) - Math.Pow(NextMonthVol, 2));
            double den = t2 * t1 / (t1 - t2);
            // The sign is positive when the current month's volatility exceeds the next month's,
            // and negative otherwise.
            if (CurrentMonthVol < NextMonthVol)
                return -1 * Math.Sqrt(num * den / cal_days);
            return Math.Sqrt(num * den / cal_days);
        }
    }

    /// <summary>顶部月份类/准备做月份列表控件的Model</summary>
    public class OptionExpiration : ViewModelBase
    {
        /// <summary>显示的月份间格式例如：201408</summary>
        public string Month
        {
            get
            {
                return GetValue(() => Month);
            }
            set
            {
                SetValue(() => Month, value);
            }
        }

        /// <summary>显示月份间的最后交易日期</summary>
        public int LastedExpireDate
        {
            get
            {
                return GetValue(() => LastedExpireDate);
            }
            set
            {
                SetValue(() => LastedExpireDate, value);
            }
        }
        /// <summary>图标上一个点代表上一个交易日，true则此点代表显示的月份间的最后交易日期</summary>
        public bool isLastTradeDay
        {
            get
            {
                return GetValue(() => isLastTradeDay);
            }
            set
            {
                SetValue(() => isLastTradeDay, value);
            }
        }
        /// <summary>期权行权价列表</summary>
        public List<double> StrikePrices { get; set; }
        /// <summary>月份内期权的最后行权日期</summary>
        public int ExpireDate { get; set; }
        /// <summary>月份内期权的最后行权日字符串 "(31)"</summary>
        public string ExpireDay { get; set; }

        /// <summary>期权月份内容显示格式 "201408   (31)"</summary>
        public string MonthInfo
        {
            get
            {
                return GetValue(() => MonthInfo);
            }
            set
            {
                SetValue(() => MonthInfo, value);
            }
        }
        /// <summary>是否曲线图需要显示该月份的数据</summary>
        public bool IsCheckDisplay { get; set; }

        /// <summary>方便做排序的辅助方法</summary>
        /// <param name="other">Month</param>
        /// <returns>比较结果</returns>
        public int CompareTo(OptionExpiration other)
        {
            // A null argument sorts before this instance. Month strings of equal length in the
            // yyyyMM form shown in the summary then compare in date order.
            if (other == null) return 1;
            return Month.CompareTo(other.Month);
        }
    }
}
