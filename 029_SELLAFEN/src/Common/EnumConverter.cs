/*
 * Shows an enum by the description EnumHelper.GetDescription gives for it. Any other value,
 * including null, passes through unchanged, and converting back is not supported.
 */
using System;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Markup;

namespace SELLAFEN.Common
{
    /// <summary>
    /// 枚举类型转成描述
    /// </summary>
    [ValueConversion(typeof(System.Enum), typeof(string))]
    public class EnumConverter : InstanceMarkupExtension<EnumConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The is test also filters out null, so no description lookup runs for it.
            if (value is Enum)
            {
                return EnumHelper.GetDescription(value as Enum);
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
