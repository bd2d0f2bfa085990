/*
 * Converts a stop price type char from '1' to '5' to localized text and back. The limit type is
 * the fallback in both directions, so unknown values settle on '1'.
 */
namespace Prironor.Plugin.UserComb.ViewModel
{
    using Prironor.Common.Utilities;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// 价格类型转换器
    /// </summary>
    public class StopPriceTypeConvertre : IValueConverter
    {
        /// <summary>
        /// 将价格类型由字符转换为文字表示
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed char; unboxing anything else throws.
            char v = (char)value;

            if (v == '1')
            {
                return ResourceUtility.LoadString("strSPTypeLimit");
            }

            if (v == '2')
            {
                return ResourceUtility.LoadString("strSPTypeMarket");
            }

            if (v == '3')
            {
                return ResourceUtility.LoadString("strSPTypeMarketTolerance");
            }

            if (v == '4')
            {
                return ResourceUtility.LoadString("strSPTypeQueue");
            }

            if (v == '5')
            {
                return ResourceUtility.LoadString("strSPTypeQueueTolerance");
            }
            // Chars outside '1' to '5' show the limit text; e.g. '9' displays as limit, and
            // ConvertBack then returns '1', so the original char is not kept.
            return ResourceUtility.LoadString("strSPTypeLimit");
        }

        /// <summary>
        /// 将价格类型由文字表示转换为字符
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a string or null; comparisons are ordinal and run in order, so the
            // first matching resource decides.
            string v = (string)value;
            // 0x31 is the char '1', the limit type, so text matching no resource returns the same
            // char the display fallback stands for.
            char result = (char)0x31;

            if (v == ResourceUtility.LoadString("strSPTypeLimit"))
            {
                result = '1';
            }
            else if (v == ResourceUtility.LoadString("strSPTypeMarket"))
            {
                result = '2';
            }
            else if (v == ResourceUtility.LoadString("strSPTypeMarketTolerance"))
            {
                result = '3';
            }
            else if (v == ResourceUtility.LoadString("strSPTypeQueue"))
            {
                result = '4';
            }
            else if (v == ResourceUtility.LoadString("strSPTypeQueueTolerance"))
            {
                result = '5';
            }
            return result;
        }
    }
}
