/*
 * Reports true when a bound value is null or its text is empty, and false for anything else; it
 * cannot convert back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace StrategicPortfolioTrading
{
    public class HiddenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value whose ToString is whitespace, such as " ", is not empty and so yields false.
            if (value == null || value.ToString() == "")
            {
                return true;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
