/*
 * Turns bound values into display text for WPF bindings. Anything that is not a double, and any
 * NaN, becomes an empty string, so cleared or uncomputed numbers show as blank fields; other
 * doubles pass through unchanged.
 */
namespace SELLAFEN.OptionAnalysisControl
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class DoubleValueConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || !(value is double))
            {
                return "";
            }

            if (double.IsNaN((double) value))
            {
                return "";
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
