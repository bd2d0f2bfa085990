/*
 * Value converter that inverts booleans and passes every other value through unchanged.
 */
namespace SELLAFEN
{
    using System;
    using System.Text;
    using System.Windows;
    using System.Windows.Data;

    public class NegateConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (!(value is bool))
            {
                // Non-bool input, including null, is returned as it is.
                return value;
            }

            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Negation is its own inverse, so converting back just reuses Convert.
            return this.Convert(value, targetType, parameter, culture);
        }

        #endregion
    }
}
