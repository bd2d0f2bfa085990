/*
 * Hides order panel elements according to the mode. Each element passes a key as its converter
 * parameter. Mode 1 collapses six keys and mode 2 collapses three; every other mode or key stays
 * visible.
 */
namespace Prironor.Plugin.UserComb.ViewModel
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    /// <summary>
    /// 下单模式绑定监听器，控制元素呈现的可见性
    /// </summary>
    public class ModeVisiableConverter : IValueConverter
    {
        //Stop = 1,		   	止损单
        //ProfitLoss = 2,	 	止盈止损单
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value must be a boxed int; unboxing anything else throws.
            int mode = (int)value;
            if (mode == 1)
            {
                // string.Equals(object) returns false for a null or non-string parameter, so such
                // an element is visible in every mode.
                if ("zccs".Equals(parameter))
                {
                    return Visibility.Collapsed;
                }

                if ("jgzd".Equals(parameter))
                {
                    return Visibility.Collapsed;
                }

                if ("rrd".Equals(parameter))
                {
                    return Visibility.Collapsed;
                }

                if ("aqsd".Equals(parameter))
                {
                    return Visibility.Collapsed;
                }

                if ("sjzd".Equals(parameter))
                {
                    return Visibility.Collapsed;
                }
                if ("zjlx".Equals(parameter))
                {
                    return Visibility.Collapsed;
                }
            }
            else if (mode == 2) //止盈止损单
            {
                // The two modes use different keys, e.g. "zccs" is collapsed in mode 1 but visible
                // in mode 2.
                if ("zxyd".Equals(parameter))
                {
                    return Visibility.Collapsed;
                }
                if ("zdqy".Equals(parameter))
                {
                    return Visibility.Collapsed;
                }
                if ("hycscj".Equals(parameter))
                {
                    return Visibility.Collapsed;
                }
            }
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter, since ConvertBack throws.
            throw new NotImplementedException();
        }
    }
}
