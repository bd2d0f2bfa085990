/*
 * Maps a GroupModeType to one bool per parameter value ("0" for G, "1" for V) and maps it back, so
 * each bound option stands for one enum value.
 */
using Prironor.Log;
using System;
using System.Windows.Controls;
using System.Windows.Data;
using Prironor.DataModel.Common;

namespace Prironor.Plugin.Trade.Converter
{
    public class GroupModeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws unless the value is a GroupModeType.
            GroupModeType t = (GroupModeType)value;
            switch (parameter.ToString())
            {
                case "0": return t == GroupModeType.G;
                case "1": return t == GroupModeType.V;
                default: return false;
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a true value writes back. False returns Binding.DoNothing, which leaves the
            // source unchanged.
            if (value is bool && !(bool)value) return Binding.DoNothing;
            // The parameter text is parsed as the enum's underlying number, so "1" converts back
            // to the GroupModeType whose value is 1.
            return (GroupModeType)int.Parse(parameter.ToString());

        }
    }
}
