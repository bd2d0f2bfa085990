/*
 * Maps order command enum values to the names GFD, FOK and FAK and back, with GFD as the fallback
 * in both directions.
 */
namespace Prironor.Plugin.UserComb.ViewModel
{
    using Prironor.DataModel.Common;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class OrderCommandNameListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any enum value other than the three named cases displays as "GFD".
            OrderCommand command = (OrderCommand)value;
            switch (command)
            {
                case OrderCommand.GFD:
                    return "GFD";
                case OrderCommand.FOK:
                    return "FOK";
                case OrderCommand.FAK:
                    return "FAK";
                default:
                    return "GFD";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null becomes empty text, and the comparisons below are ordinal and case-sensitive,
            // so empty or unknown text such as "fok" stays GFD.
            var str = value == null ? string.Empty : value.ToString();
            OrderCommand command = OrderCommand.GFD;

            if (str.Equals("GFD"))
            {
                command = OrderCommand.GFD;
            }
            else if (str.Equals("FOK"))
            {
                command = OrderCommand.FOK;
            }
            else if (str.Equals("FAK"))
            {
                command = OrderCommand.FAK;
            }
            return command;
        }
    }
}
