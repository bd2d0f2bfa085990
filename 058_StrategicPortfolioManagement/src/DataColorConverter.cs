/*
 * Two one-way WPF value converters that turn a bound value into one of two solid brushes built
 * from fixed hex colors. DataColorConverter reads the text, or the part before the first '/', as a
 * number through StringToDouble, and picks the first color when that number is above zero.
 * EntrustOColorConverter picks the first color for null, empty or exactly "O". Both build a new
 * brush on every call, and ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Linq;


namespace StrategicPortfolioManagement
{
    public class DataColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Color color = (Color)ColorConverter.ConvertFromString("#D05241");
            Color color1 = (Color)ColorConverter.ConvertFromString("#32B582");

            // Null or empty input gets the second color, the same result as any value that is not
            // above zero.
            if (value == null || value.ToString() == "")
            {
                return new SolidColorBrush(color1);
            }

            // For text like "3/5", only "3", the part before the first slash, is tested, so it
            // gets the first color. "0/5" or "-1/5" falls through to the second color.
            if (value.ToString().Contains("/"))
            {
                if (CommonDataInterfaceCenter.ObvaVelUtils.StringToDouble(value.ToString().Split('/')[0]) > 0)
                {
                    try
                    {
                        return new SolidColorBrush(color);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            else
            {
                if (CommonDataInterfaceCenter.ObvaVelUtils.StringToDouble(value.ToString()) > 0)
                {
                    try
                    {
                        return new SolidColorBrush(color);
                    }
                    catch
                    {
                        throw;
                    }
                }
            }
            return new SolidColorBrush(color1);

        }

        public object ConvertBack(object value, Type targetType,
         object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }

    public class EntrustOColorConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Color color = (Color)ColorConverter.ConvertFromString("#D05241");
            Color color1 = (Color)ColorConverter.ConvertFromString("#32B582");

            // Unlike DataColorConverter, null or empty input here gets the first color, the same
            // as "O". The match is exact and case-sensitive, so "o" gets the second color.
            if (value == null || value.ToString() == "")
            {
                return new SolidColorBrush(color);
            }
            if (value.ToString().Equals("O"))
            {
                return new SolidColorBrush(color);
            }
            else
            {
                return new SolidColorBrush(color1);
            }


        }

        public object ConvertBack(object value, Type targetType,
         object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
