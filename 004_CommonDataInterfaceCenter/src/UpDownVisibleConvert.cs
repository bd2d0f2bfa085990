/*
 * Multi-value converter for the message window's previous and next arrows. values[0] is the
 * current index, values[1] the total count, and the parameter is "up" or "down". The arrow is
 * Hidden with fewer than two values, a non-int value, or one message or fewer. With a total of 3,
 * "up" shows at index 1 or 2 and "down" at 0 or 1.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace CommonDataInterfaceCenter
{
    public class UpDownVisibleConvert : System.Windows.Data.IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Count() < 2) return Visibility.Hidden;
            if (!(values[1] is int) || !(values[0] is int)) return Visibility.Hidden;
            var totalCount = (int)values[1];
            if (totalCount <= 1) return Visibility.Hidden;
            var currIndex = (int)values[0];
            if(parameter.ToString()=="up")
            {
                return currIndex <= 0 ? Visibility.Hidden : Visibility.Visible;
            }
            else if(parameter.ToString()=="down")
            {
                return currIndex >= (totalCount-1) ? Visibility.Hidden : Visibility.Visible;
            }
           
            // Any parameter other than "up" or "down" hides the arrow.
            return Visibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter is one-way; binding back is not supported.
            throw new NotSupportedException();
        }
    }
}
