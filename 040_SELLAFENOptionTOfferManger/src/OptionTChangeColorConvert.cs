/*
 * Three WPF binding converters turn bound values into display colors or text.
 * OTOptionTBackgroundConvert maps an integer flag to a background Color. OTOptionTForgroundConvert
 * compares two numbers and picks a brush. ZeroConvert replaces a zero value with the converter
 * parameter's text. Each ConvertBack throws NotSupportedException, so these converters suit
 * one-way bindings only.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

namespace SELLAFEN.OptionTOfferManger
{
    public class OTOptionTBackgroundConvert : IMultiValueConverter
    {
        #region IMultiValueConverter 成员
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            int t = 0;
            // Only values[0] is read. A value that does not parse as an int falls back to the same
            // RGB(47,47,47) as a flag of 1, so only a parsed value other than 1 yields black.
            if (!int.TryParse(values[0].ToString(), out t))
            {
                return Color.FromRgb(47, 47, 47);
            }
            else
            {
                if (t == 1)
                {
                    return Color.FromRgb(47, 47, 47);
                }
                else
                {
                    return Color.FromRgb(0, 0, 0);
                }

            }
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }

    public class OTOptionTForgroundConvert : IMultiValueConverter
    {
        #region IMultiValueConverter 成员
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Exactly two values are expected. A wrong count or a null in either slot gives white,
            // while present but unparsable values give black below.
            if (values.Length != 2
                || values[0] == null
                || values[1] == null)
            {
                return Brushes.White;
            }
            try
            {
                decimal j = 0m, b = 0m;
                if (!decimal.TryParse(values[0].ToString(), out j) || !decimal.TryParse(values[1].ToString(), out b))
                {
                    return Brushes.Black;
                }
                // Values 3.5 and 3.2 give RGB(255,38,66), 3.2 and 3.5 give RGB(30,201,119), and
                // equal values give RGB(186,193,207). A new brush is created on every call.
                if (j > b)
                {
                    return new SolidColorBrush(Color.FromRgb(255, 38, 66));
                }
                if (j < b)
                {
                    return new SolidColorBrush(Color.FromRgb(30, 201, 119));
                }
                return new SolidColorBrush(Color.FromRgb(186, 193, 207));
            }
            catch (Exception)
            {
                return Brushes.White;
            }
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }

    public class ZeroConvert : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Without a parameter there is no replacement text, so an empty string is returned
            // even for non-zero values.
            if (value == null || parameter == null)
            {
                return "";
            }

            double a = double.Parse(value.ToString());
            // With parameter "--", a value of 0 or "0.00" displays "--". A value of 1.5 is
            // returned unchanged as the original object, not as the parsed double.
            if (0 == a)
            {
                return parameter.ToString();
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
