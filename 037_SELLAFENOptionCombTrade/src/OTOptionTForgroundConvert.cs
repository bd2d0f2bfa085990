/*
 * Picks a text colour by comparing two decimal values, the first named buyCode and the second cur:
 * red when the first is higher, green when lower, light grey when equal.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace SELLAFEN.OptionCombTrade
{
    public class OTOptionTForgroundConvert : IMultiValueConverter
    {
        #region Convert

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            #region Convert

            // A wrong value count or a null gives white, while a non-decimal value gives black in
            // the next check.
            if (values.Length != 2 || values[0] == null || values[1] == null)
                return Brushes.White;
            try
            {
                // Both values must be boxed decimals; an int or double of the same number is not
                // accepted. For example 1.25 against 1.20 gives red, and 1.20 against 1.25 gives
                // green.
                if (values[0].GetType() != typeof(decimal) || values[1].GetType() != typeof(decimal))
                    return Brushes.Black;
                var buyCode = (decimal)values[0];
                var cur = (decimal)values[1];
                if (buyCode > cur)
                {
                    return new SolidColorBrush(Color.FromRgb(255, 38, 66));
                }
                else if (buyCode < cur)
                {
                    return new SolidColorBrush(Color.FromRgb(30, 201, 119));
                }
                else
                {
                    return new SolidColorBrush(Color.FromRgb(186, 193, 207));
                }
            }
            catch (Exception ex)
            {
                return Brushes.White;
            }

            #endregion
        }

        #endregion

        #region ConvertBack

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            #region ConvertBack

            throw new NotSupportedException();
            #endregion
        }

        #endregion
    }
}
