/*
 * Passes the bound values through as a shallow copy of the array, so the target gets its own
 * object[] holding all of them; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Prironor.Plugin.Fund.Convert
{
    public class MultiParamterConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.Clone();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
