/*
 * WPF value converters for order handicap settings. Three enum converters show a value's ToString
 * and parse edited text back into FutureDirections or FutureHandicap, BuyHandicap, or
 * SellHandicap. HandicapRatioConvert maps a list of doubles to and from colon-joined ratio text.
 * HandicapRatioRightConvert turns ratio text into a Visibility. No state is shared.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Data;
using System.Globalization;
using System.Collections.ObjectModel;

namespace SELLAFEN.Common
{
    public class HandicapConvert:IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // A null value is shown as an empty string.
            if (value == null) return "";
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            // The target type's name chooses the enum. A name containing "FutureDirections" parses
            // as FutureDirections; every other target is parsed as FutureHandicap.
            if (targetType.Name.Contains("FutureDirections"))
            {
                // Enum.Parse throws ArgumentException when the text is neither a member name nor a
                // number.
                return Enum.Parse(typeof(FutureDirections), value.ToString());
            }
            else
                targetType.Name.Contains("FutureHandicap");
            {
                return Enum.Parse(typeof(FutureHandicap), value.ToString());
            }
        }
    }

   
    public class BuyHandicapConvert : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            if (value == null) return "";
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            // Text that is not a BuyHandicap name or number makes Enum.Parse throw.
            return Enum.Parse(typeof(BuyHandicap), value.ToString());
        }
    }
    public class SellHandicapConvert : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            if (value == null) return "";
            return value.ToString();
        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            // The same parsing rule applies here, against SellHandicap.
            return Enum.Parse(typeof(SellHandicap), value.ToString());
        }
    }
    public class HandicapRatioConvert : IValueConverter
    {
        public object Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // The value must be an ObservableCollection<double>, or the cast throws.
            ObservableCollection<double> snapshot = (ObservableCollection<double>)value;
            // An empty list is shown as "1", matching ConvertBack, which maps blank text to {1}.
            if (snapshot.Count == 0) return "1";
            string re = "";
            foreach (var v in snapshot)
            {
                // For example, {1, 0.5} builds "1:0.5:", and TrimEnd then leaves "1:0.5". Numbers
                // are formatted with the current culture.
                re += v + ":";
            }
            re = re.TrimEnd(':');

            return re;

        }

        public object ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            string sVal = (string)value;
            // Blank or whitespace text becomes a one-element list {1}.
            if (string.IsNullOrWhiteSpace(sVal)) return new ObservableCollection<double>() { 1 };
            var sArry = sVal.Split(':');
            ObservableCollection<double> arry = new ObservableCollection<double>();
            try
            {
                foreach (var s2 in sArry)
                {
                    arry.Add(Double.Parse(s2));
                }
            }
            catch (Exception e)
            {
                // If any part fails to parse, the whole result is an empty list and parts already
                // parsed are dropped. For example, "1:x" gives an empty list.
                return new ObservableCollection<double>();
            }

            return arry;
        }
    }


    public class HandicapRatioRightConvert : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType,
                              object parameter, CultureInfo culture)
        {
            // Returns Hidden only when every part parses and none exceeds 1. For example, "0.5:1"
            // gives Hidden, while "2:1", "a", or empty text give Visible.
            String s1= (string)value;
            if (string.IsNullOrEmpty(s1))
            {
                return System.Windows.Visibility.Visible;
            }
            var sArry = s1.Split(':'); 
            try
            {
                foreach (var s2 in sArry)
                {
                    if (Double.Parse(s2) > 1)
                    {
                        // This throw is caught by the catch just below, so a part greater than 1
                        // also leads to Visible.
                        throw new ArgumentOutOfRangeException("数值不能大于1");
                    }
                }
            }
            catch (Exception e)
            { 
                return System.Windows.Visibility.Visible;
            }
            return System.Windows.Visibility.Hidden;
        }

        object IValueConverter.ConvertBack(object value, Type targetType,
                                  object parameter, CultureInfo culture)
        {
            // One-way only; converting back always throws.
            throw new NotSupportedException();
        }
    }
}
