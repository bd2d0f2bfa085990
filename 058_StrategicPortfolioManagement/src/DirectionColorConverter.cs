/*
 * One-way WPF converter that maps a bound value to a brush. Null, empty text or exactly "1" gets
 * the first fixed color, and any other text gets the second. Brushes are built new on each call,
 * and ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;


namespace StrategicPortfolioManagement
{
    public class DirectionColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Color color = (Color)ColorConverter.ConvertFromString("#D05241");
            Color color1 = (Color)ColorConverter.ConvertFromString("#32B582");

            if (value == null || value.ToString() == "")
            {
                return new SolidColorBrush(color);
            }
            // The comparison uses ToString, so an int 1 and the string "1" both match.
            if (value.ToString().Equals("1"))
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
