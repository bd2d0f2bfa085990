/*
 * Converts a direction char to localized text and back: '1' pairs with the buy resource and '2'
 * with the sell resource, and anything else maps to null in either direction.
 */
namespace Prironor.Plugin.UserComb.ViewModel
{
    using Prironor.Common.Utilities;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// 买卖方向名称转换器
    /// </summary>
    public class DirectionNameConverter : IValueConverter
    {
        /// <summary>
        /// 将买卖方向转换为文字说明：买入，卖出
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed char; unboxing any other type throws.
            char v = (char)(value);

            if (v == '1')
            {
                return ResourceUtility.LoadString("strDirectionBuy");
            }

            if (v == '2')
            {
                return ResourceUtility.LoadString("strDirectionSell");
            }
            return null;
        }

        /// <summary>  
        /// 将文字说明转换回买卖方向字符  
        /// </summary>  
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>  
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a string or null, and the comparison is ordinal and
            // case-sensitive, so text that differs only in case is not recognized.
            string v = (string)value;

            if (v == ResourceUtility.LoadString("strDirectionBuy"))
            {
                return '1';
            }

            if (v == ResourceUtility.LoadString("strDirectionSell"))
            {
                return '2';
            }

            return null;
        }
    }
}
