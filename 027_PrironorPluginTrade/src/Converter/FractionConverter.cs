/*
 * Formats two bound numbers as a whole-number fraction "x/total", where the converter parameter
 * picks x: either the first value itself or what remains of the total after it. ConvertBack is not
 * supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Prironor.Plugin.Trade.Converter
{
    class FractionConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;

            // Anything other than exactly two values gives an empty string rather than a partial
            // fraction.
            if (values == null || values.Count() != 2)
            {
                return result;
            }

            double val, total;

            var mode = (parameter != null) ? parameter.ToString() : null;

            // A null or non-numeric input makes TryParse fail, and the empty string is returned.
            bool valParsed = double.TryParse(values[0]?.ToString(), out val);
            bool totalParsed = double.TryParse(values[1]?.ToString(), out total);

            if (valParsed && totalParsed)
            {
                //符合情况
                val = mode == "1" ? val : total - val;
                // With values 3 and 10, parameter "1" gives "3/10" and any other parameter gives
                // "7/10". The int casts truncate, so 2.7 shows as 2.
                result = $"{(int)val}/{(int)total}";
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion IMultiValueConverter Members
    }
}
