/*
 * Formats a numeric time of day, given as four, six or more digits, as an HH:mm:ss string. The
 * value's string form is normalised to six digits and parsed with the HHmmss pattern. Text that
 * does not parse is returned unchanged. ProvideValue returns the instance so it can serve as a
 * XAML markup extension.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace SELLAFEN.Common
{
    /// <summary>
    /// 四个和六个数字时间转换器。   
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class TimeConverter : InstanceMarkupExtension<TimeConverter>, IValueConverter
    {
        /// <summary>
        /// 将数字时间转换为 HH:mm:ss 格式的字符串。
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value parses the fixed "000000" and so shows 00:00:00.
            if (value == null)
            {
                string s = "000000";
                DateTime dtime;
                if (!DateTime.TryParseExact(s, "HHmmss", null, System.Globalization.DateTimeStyles.None, out dtime))
                {
                    return s;
                }
                return string.Format("{0:HH:mm:ss}", dtime).PadLeft(8, '0');
            }

            string str = value.ToString();

            // With SecondIsZero, "0930" becomes "093000" and three or fewer digits become
            // "000000". Values over six digits lose their last three, so "93015500" becomes
            // "93015".
            if (parameter != null && parameter.ToString() == "SecondIsZero")
            {
                if (str.Length <= 3)
                {
                    str = "000000";
                }
                else if (str.Length == 4)
                {
                    str = str + "00";
                }
                else if (str.Length > 6)
                {
                    str = str.Remove(str.Length - 3, 3);
                }
            }
            // Left padding restores a dropped leading zero, so 93015 becomes "093015" and shows as
            // 09:30:15. Without SecondIsZero, "0930" pads to "000930" and shows as 00:09:30.
            str = str.PadLeft(6, '0');

            DateTime dt;
            // Out-of-range parts fail the parse, so 250000 is returned as "250000".
            if (!DateTime.TryParseExact(str, "HHmmss", null, System.Globalization.DateTimeStyles.None, out dt))
            {
                return value.ToString();
            }

            return string.Format("{0:HH:mm:ss}", dt).PadLeft(8, '0');
        }

        /// <summary>
        /// This does the opposite conversion, but we don't need it here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Provides a reference to this object instance
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
