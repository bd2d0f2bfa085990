/*
 * Turns a trade direction value into a brush: "1" gives the buy colour, and every other value,
 * including null and an empty string, gives the sell colour. Conversion back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// 交易方向颜色转换(红买绿卖)
    /// </summary>
    public class DirectionColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both colours are parsed from hex strings, and a new brush is built on every call.
            Color buyColor = (Color)ColorConverter.ConvertFromString("#D05241");
            Color sellColor = (Color)ColorConverter.ConvertFromString("#32B582");
            if (value == null || value.ToString() == "")
            {
                return new SolidColorBrush(sellColor);
            }
            // A value of -1 or 0 falls to the else branch and gets the sell brush.
            if (value.ToString().Equals("1"))
            {
                return new SolidColorBrush(buyColor);
            }
            else
            {
                return new SolidColorBrush(sellColor);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
