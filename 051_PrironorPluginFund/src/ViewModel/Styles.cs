/*
 * WPF value converters used by grid cells that decide color, padding and alignment from a bound
 * value's text. Foregrounds picks a color by the value's sign. FontStyle, PaddStyle and HorStyle
 * branch on whether the text parses as a number, using the thread's current culture rather than
 * the culture argument. DataGridStyleConvert passes the value through, and none of the ConvertBack
 * methods return a usable value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Runtime.CompilerServices;
namespace Prironor.Plugin.Fund.ViewModel
{
    /// <summary>
    /// 盈亏值风格转换
    /// </summary>
    public class Foregrounds : IValueConverter
    {
        /// <summary>
        /// Null gives an empty string. Parsing through TrunValue turns unparsable text into 0, so
        /// "abc" and "0" both get the first color, while "-3.5" gets the second.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            String strValue = value.ToString();
            try
            {
                double dValue = TrunValue.StrToDouble(strValue);
                if (dValue >= 0)
                {
                    return "#FF02A900";
                }
                else
                {
                    return "#FFE20C0C";
                }

            }
            catch
            {
                return "";
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "";
        }

    }

    /// <summary>
    /// 标签风格转换
    /// </summary>
    public class FontStyle : IValueConverter
    {
        /// <summary>
        /// Numeric text gets a color string, and any other text or null gets an empty string.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            double dValue = 0;
            if (double.TryParse(value.ToString(), out dValue))
            {
                return "#FF02A900";
            }
            return "";
        }
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
    /// <summary>
    /// Returns the bound value unchanged.
    /// </summary>
    public class DataGridStyleConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            return "";
        }
    }
    /// <summary>
    /// 左边填充
    /// </summary>
    public class PaddStyle : IValueConverter
    {
        /// <summary>
        /// Returns a Thickness string in left,top,right,bottom order. Numeric text such as "12.5"
        /// gets no right padding ("2,2,0,2"), and other text gets 2 on every side.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            double dValue = 0;
            if (double.TryParse(value.ToString(), out dValue))
            {
                return "2,2,0,2";
            }
            else
            {
                return "2,2,2,2";
            }

        }
        /// <summary>
        /// Throws, so this converter works only in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException ();
        }
    }
    /// <summary>
    /// 数据是否右对齐（数字是）
    /// </summary>
    public class HorStyle : IValueConverter
    {
        /// <summary>
        /// Numbers align right and everything else, null included, aligns left, so numeric columns
        /// line up on their digits.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return HorizontalAlignment.Left;
            }
            double dValue = 0;
            if (double.TryParse (value.ToString (), out dValue))
            {
                return HorizontalAlignment.Right;
            }
            return HorizontalAlignment.Left;
            
        }
        /// <summary>
        /// Throws, so this converter works only in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException ();
        }
    }
}
