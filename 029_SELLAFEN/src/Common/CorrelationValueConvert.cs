/*
 * Maps a number to a brush in ten colour bands, from dark red at 0.9 and above through orange and
 * yellow near zero to dark blue below -0.9. The value is read through ToString and parsed, so
 * numbers and numeric strings both work, while null or unparsable input gives Transparent.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace SELLAFEN.Common
{
    public class CorrelationValueConvert:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double res = 0.0;

            // TryParse on the string uses the current culture's number format.
            if (value == null || !double.TryParse(value.ToString(), out res))
            {
                return Brushes.Transparent;
            }
            double v= double.Parse(value.ToString());

            // Each band includes its lower bound. For example, 0.5 falls in [0.4, 0.7) and gives
            // FF6600, and -0.2 falls in [-0.2, 0) and gives CCCCFF. Values below -0.9 reach the
            // final dark blue, and so does NaN, because every comparison with it is false. A new
            // brush is created on every call.
            return v >= 0.9 ? new SolidColorBrush(Color.FromRgb(0x99,0,0)):
                v < 0.9 && v >= 0.7 ? new SolidColorBrush(Color.FromRgb(0xFF, 0, 0)) :
                v < 0.7 && v >= 0.4 ? new SolidColorBrush(Color.FromRgb(0xFF, 0x66, 0)) :
                v < 0.4 && v >= 0.2 ? new SolidColorBrush(Color.FromRgb(0xEA, 0x6A, 0x23)) :
                v < 0.2 && v >= 0 ? new SolidColorBrush(Color.FromRgb(0xFF, 0xCC, 0x66)) :
                 v < 0 && v >= -0.2 ? new SolidColorBrush(Color.FromRgb(0xCC, 0xCC, 0xFF)) :
                 v< -0.2 && v >= -0.4 ? new SolidColorBrush(Color.FromRgb(0x99, 0xCC, 0xFF)) :
                 v < -0.4 && v >= -0.7 ? new SolidColorBrush(Color.FromRgb(0x33, 0x99, 0xFF)) :
                 v < -0.7 && v >= -0.9 ? new SolidColorBrush(Color.FromRgb(0x33, 0x33, 0xFF)) :
                 new SolidColorBrush(Color.FromRgb(0, 0, 0x99));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only.
            throw new NotSupportedException();
        }
    }
}
