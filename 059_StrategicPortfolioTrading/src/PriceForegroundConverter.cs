/*
 * Picks a text brush from the sign of a numeric value: positive values get the application's
 * RedColor resource, negative ones GreenColor, and zero, null or "--" white. Conversion back is
 * not supported.
 */
using CommonDataInterfaceCenter;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace StrategicPortfolioTrading
{
    public class PriceForegroundConverter : IValueConverter
    {
        /// <summary>
        /// Both colours are looked up once, when the converter is constructed, so
        /// Application.Current must already exist and define RedColor and GreenColor as Color;
        /// FindResource throws if a key is missing.
        /// </summary>
        private Color redColor = (Color)Application.Current.FindResource("RedColor");
        private Color greenColor = (Color)Application.Current.FindResource("GreenColor");
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Color returnBrush=Colors.White;
            if (value == null || "--".Equals(value.ToString()))
            {
                return new SolidColorBrush(returnBrush);
            }
            // Any text other than "--", including an empty string, goes through
            // ObvaVelUtils.StringToDouble, and a parsed 0 keeps the white default.
            double val = ObvaVelUtils.StringToDouble(value.ToString());
            if (val > 0)
            {
                returnBrush = this.redColor;
            }
            else if (val < 0)
            {
                returnBrush = this.greenColor;
            }
            return new SolidColorBrush(returnBrush);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
