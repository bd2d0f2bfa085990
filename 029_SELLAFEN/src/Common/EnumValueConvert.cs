/*
 * Holds two converters that display an enum member by the text of its DescriptionAttribute and map
 * a selection back to that member. Both share the same forward logic and differ only in what
 * ConvertBack expects. The first expects a KeyValuePair<string, string> whose Key is the member
 * name. The second takes any object whose string form Enum.Parse accepts as a name or number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Data;

namespace SELLAFEN.Common
{
    [ValueConversion(typeof(System.Enum), typeof(string))]
    public class EnumValueConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {                
                Type type = value.GetType();
                // Any failure here is caught and shown as an empty string. Examples are a null
                // value, a number with no defined member (GetName returns null) or a member
                // lacking the attribute.
                DescriptionAttribute attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(type.GetField(Enum.GetName(type, value)), typeof(DescriptionAttribute));
                return attribute.Description;
            }
            catch
            {
                return "";
            }
        }       

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {            
            // For a pair whose Key is "Buy", this returns the target enum's member named Buy. A
            // value that is not such a pair throws an InvalidCastException.
            return Enum.Parse(targetType, ((System.Collections.Generic.KeyValuePair<string, string>)value).Key.ToString());           
        }
    }

    public class EnumSelectionValueConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {              
                Type type = value.GetType();
                DescriptionAttribute attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(type.GetField(Enum.GetName(type, value)), typeof(DescriptionAttribute));
                return attribute.Description;
            }
            catch 
            {
                return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unlike the pair-based version above, this parses the value's string form directly,
            // e.g. a member name or its numeric text.
            return Enum.Parse(targetType, value.ToString());
        }
    }
}
