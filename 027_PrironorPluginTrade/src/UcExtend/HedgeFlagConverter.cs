/*
 * Converts a hedge flag character to its display text with EntrustConverter.GetSpecFlagStr, and
 * converts the text back again.
 */
using System;
using System.Windows.Data;

using Prironor.Common.Converters;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class HedgeFlagConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return EntrustConverter.GetSpecFlagStr((char)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Reverses Convert by comparing the text against GetSpecFlagStr for '0', '1' and '2',
            // with the first match winning. Text that matches none of them, such as an empty
            // string, maps to '0'.
            string str = (string)value;
            char hf = '0';
            if (str == EntrustConverter.GetSpecFlagStr('0'))
            {
                hf = '0';
            }
            else if (str == EntrustConverter.GetSpecFlagStr('1'))
            {
                hf = '1';
            }
            else if (str == EntrustConverter.GetSpecFlagStr('2'))
            {
                hf = '2';
            }
            return hf;
        }
    }
}
