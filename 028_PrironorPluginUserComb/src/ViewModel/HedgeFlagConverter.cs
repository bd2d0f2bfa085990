/*
 * Converts a hedge flag char to text through the shared entrust converter, and back through three
 * local resource comparisons that give '0', '1' or '2'.
 */
namespace Prironor.Plugin.UserComb.ViewModel
{
    using Prironor.Common.Converters;
    using Prironor.Common.Utilities;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    public class HedgeFlagConverter : IValueConverter
    {
        /// <summary>
        /// 投保标志由字符转换为文字表示
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed char; unboxing any other type throws.
            return EntrustConverter.ConstDefineGetSpecFlagStr((char)value);
        }

        /// <summary>
        /// 投保标志由文字转换为字符
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string v = (string)value;
            // Starts as '0', the same char as the first branch, so text matching none of the three
            // resources also returns '0'.
            char result = (char)0x30;

            if (v == ResourceUtility.LoadString("strSpeculation"))//投机
            {
                result = (char)0x30; ;
            }
            else if (v == ResourceUtility.LoadString("strHedging"))//套保
            {
                result = (char)0x31;
            }
            else if (ResourceUtility.LoadString("strTradeArbitrage") == v)//套利
            {
                result = (char)0x32;
            }
            return result;

        }
    }
}
