/*
 * A one-way binding converter that turns a char buy/sell code into its display string through
 * EntrustConverter.GetStrBS.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;
using Prironor.Common.Converters;

namespace Prironor.AlgoOrder.Official.Common
{
    public class CombLegEntrustBSConvert : IValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object values, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxing requires a boxed char, so any other bound value type makes this cast throw.
            return EntrustConverter.GetStrBS((char)values);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            // The binding is display-only, so writing back is rejected.
            throw new NotSupportedException();
        }
    }
}
