/*
 * Turns a direction value into a display label: null or empty text becomes an empty string, "1"
 * becomes 买 and anything else becomes 卖. ConvertBack throws, so only one-way bindings can use it.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace  StrategicPortfolioTrading
{
    /// <summary>
    /// 买卖转换器(买1、卖-1)
    /// </summary>
    public class BuyAndSellConventer : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value.ToString() == "")
            {
                return "";
            }
            // Matching is on the ToString text, so -1 and the string "1.0" both show 卖.
            if (value.ToString().Equals("1"))
            {
                return "买";
            }
            else
            {
                return "卖";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
