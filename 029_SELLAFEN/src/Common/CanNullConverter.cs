/*
 * Passes values to the target unchanged. On the way back it only accepts a value whose runtime
 * type exactly matches the target type, after unwrapping Nullable<T> to T; any other non-null
 * value becomes null.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;

namespace SELLAFEN.Common
{
    public class CanNullConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {          
            return value;
        }        

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return value;
            }

            Type returnType = targetType;

            // For a target of int?, returnType becomes int, so a boxed int 5 is returned as is
            // while a string "5" comes back as null.
            if (targetType.IsGenericType && targetType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                NullableConverter nullableConverter = new NullableConverter(targetType);
                returnType = nullableConverter.UnderlyingType;
            }

            if (!value.GetType().Equals(returnType))
            {
                return null;
            }
            else
            {
                return value;
            }
        }
    }
}
