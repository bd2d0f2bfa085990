/*
 * Maps a bound value to one of two fixed brushes: color1 when the number it holds is above zero,
 * color2 in every other case. When the text contains a slash, only the part before the first slash
 * is tested, so a pair such as "3/5" is judged by its first number alone.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Windows.Media;
using CommonDataInterfaceCenter;

namespace StrategicPortfolioTrading
{
    public class DataColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Color color1 = (Color)ColorConverter.ConvertFromString("#D05241");
            Color color2 = (Color)ColorConverter.ConvertFromString("#32B582");
            // Null or empty text gets color2, the same brush as zero or a negative number.
            if (value == null || value.ToString() == "")
            {
                return new SolidColorBrush(color2);
            }
            // Example: "2/0" parses "2" and returns color1, while "0/5" parses "0" and falls
            // through to color2.
            if (value.ToString().Contains("/"))
            {
                if (ObvaVelUtils.StringToDouble(value.ToString().Split('/')[0]) > 0)
                {
                    try
                    {
                        return new SolidColorBrush(color1);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            else
            {
                if (ObvaVelUtils.StringToDouble(value.ToString()) > 0)
                {
                    try
                    {
                        return new SolidColorBrush(color1);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            // Reached for zero, for negative values, and for any slash value whose first part is
            // not above zero.
            return new SolidColorBrush(color2);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
