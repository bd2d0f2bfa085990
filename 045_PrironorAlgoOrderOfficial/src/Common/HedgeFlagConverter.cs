/*
 * A two-way converter between char speculation/hedge flags and their display strings.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using Prironor.Common.Converters;

namespace Prironor.AlgoOrder.Official.Common
{
    /// <summary>
    /// 投机套保标志转换
    /// </summary>
    public class HedgeFlagConverter : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value must be a boxed char, or the cast throws.
            return EntrustConverter.GetSpecFlagStr((char)value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The display string is matched against the strings for '0', '1' and '2'.
            var item = (string)value;
            // '0' is the fallback, so a null string or any unmatched string maps back to '0'.
            var result = '0';
            if (item == EntrustConverter.GetSpecFlagStr('0'))
            {
                result = '0';
            }
            else if (item == EntrustConverter.GetSpecFlagStr('1'))
            {
                result = '1';
            }
            else if (item == EntrustConverter.GetSpecFlagStr('2'))
            {
                result = '2';
            }
            return result;
        }
    }
}
