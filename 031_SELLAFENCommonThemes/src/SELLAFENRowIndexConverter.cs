/*
 * Turns a zero-based row index into a one-based display number by parsing the value's text and
 * adding one, so 0 becomes 1. A null value throws on ToString, and non-numeric text throws on
 * parsing.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SELLAFEN.Common.Themes;

namespace SELLAFEN.Common.Themes
{
    public class SELLAFENRowIndexConverter : SELLAFENInstanceMarkupExtension<SELLAFENRowIndexConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return int.Parse(value.ToString()) + 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
