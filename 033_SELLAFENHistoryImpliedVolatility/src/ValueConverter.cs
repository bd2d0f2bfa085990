/*
 * Formats a coefficient for display: NaN becomes the text 停牌, and any other double is rounded to
 * four decimals, so 0.123456 becomes 0.1235. A value that is not a double makes the cast throw.
 */
using System;
using System.Windows.Data;
using System.Globalization;


namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    /// <summary>
    /// 数值转换器
    /// </summary>
    public class ValueConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (Double.IsNaN((double)value))
            {
                return "停牌";
            }
            return Math.Round((double)value, 4);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

    }
}
