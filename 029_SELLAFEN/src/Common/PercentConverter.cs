/*
 * Scales numbers by Divisor: Convert multiplies and ConvertBack divides. With the default of 100,
 * a bound 0.25 shows as 25 and 25 converts back to 0.25. Null passes through as null. ProvideValue
 * returns this instance, so a Divisor set in XAML applies to it.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace SELLAFEN.Common
{
    public class PercentConverter : InstanceMarkupExtension<PercentConverter>, IValueConverter
    {
        /// <summary>
        /// Settable from XAML. A zero Divisor makes ConvertBack give infinity or NaN, because this
        /// is double division.
        /// </summary>
        public double Divisor { get; set; }

        public PercentConverter()
        {
            this.Divisor = 100.00;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // The value goes through ToString and double.Parse, so it is parsed with the
                // current culture and non-numeric text throws FormatException.
                return double.Parse(value.ToString()) * this.Divisor;
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                return double.Parse(value.ToString()) / this.Divisor;
            }
            return null;
        }


        public override object ProvideValue(System.IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
