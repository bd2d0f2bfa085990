/*
 * A two-way converter between char open/close codes and their display names, delegating both
 * directions to EntrustConverter.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using Prironor.Common.Converters;

namespace Prironor.AlgoOrder.Official.Common
{
    public class KpFlagConverter : IValueConverter
    {
        /// <summary>
        /// 对象类型转换为string
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value must be a boxed char, or the cast throws.
            return EntrustConverter.GetKp((char)value);
        }

        /// <summary>
        /// string转换为对象
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The name must be a string. The lookup itself is EntrustConverter.GetKpFromName.
            return EntrustConverter.GetKpFromName((string)value);
        }
    }
}
