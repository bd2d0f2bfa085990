/*
 * Reduces a numeric value to its sign, returned as a boxed int -1, 0 or 1.
 */
using System;
using System.Windows.Data;

namespace Prironor.Plugin.Trade.UcExtend
{
    class IsPositiveConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Parses the value's text with the current thread culture, so null or non-numeric
            // input throws. Magnitudes under 0.000001 count as zero, so 0.0000004 gives 0.
            double number = double.Parse(value.ToString());

            if (Math.Abs(number) < 0.000001)
            {
                return 0;
            }
            else if (number > 0)
            {
                return 1;
            }
            else if (number < 0)
            {
                return -1;
            }
            // Reached only for NaN, which fails every comparison above.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
