/*
 * Turns a current index (values[0]) and total count (values[1]) into the visibility of an up or
 * down control, chosen by the converter parameter. Example: index 0 of 3 hides "up" and shows
 * "down".
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.Trade.ViewModel
{
    public class UpDownVisibleConvert : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Fewer than two bound values, non-int values, a single item or an unknown parameter
            // all hide the control.
            if (values == null || values.Count() < 2)
            {
                return Visibility.Hidden;
            }
            if (!(values[0] is int) || !(values[1] is int))
            {
                return Visibility.Hidden;
            }
            int nTotalCount = (int)values[1];
            if (nTotalCount <= 1)
            {
                return Visibility.Hidden;
            }
            int nCurIndex = (int)values[0];
            if (parameter.ToString() == "up")
            {
                return nCurIndex <= 0 ? Visibility.Hidden : Visibility.Visible;
            }
            else if (parameter.ToString() == "down")
            {
                return nCurIndex >= nTotalCount - 1 ? Visibility.Hidden : Visibility.Visible;
            }
            else
            {
                return Visibility.Hidden;
            }
        }

        /// <summary>
        /// Conversion is one-way only.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
