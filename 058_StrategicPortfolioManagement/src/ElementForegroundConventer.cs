/*
 * Picks a foreground brush from a bound value. "1" gets the application's RedColor resource, "2"
 * gets its GreenColor resource, and null or anything else gets a fixed default color.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace StrategicPortfolioManagement
{
    public class ElementForegroundConventer : IValueConverter
    {
        /// <summary>
        /// Both resources are looked up once, when the converter is constructed.
        /// Application.Current must therefore exist with both keys loaded by then, since
        /// FindResource throws on a missing key, and later changes to the resources are not seen.
        /// </summary>
        private Color redColor = (Color)Application.Current.FindResource("RedColor");
        private Color greenColor = (Color)Application.Current.FindResource("GreenColor");

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            Color color1 = (Color)ColorConverter.ConvertFromString("#76A7E8");

            if (value == null)
            {
                return new SolidColorBrush(color1);
            }
            // Matching uses ToString, so an int 2 and the string "2" both select the green
            // resource.
            if (value.ToString().Equals("1"))
            {
                color1 = redColor;
                return new SolidColorBrush(color1);
            }
            else if (value.ToString().Equals("2"))
            {
                color1 = greenColor;
                return new SolidColorBrush(color1);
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
