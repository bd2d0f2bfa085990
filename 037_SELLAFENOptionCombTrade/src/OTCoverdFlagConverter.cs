/*
 * Converts a one-character cover flag to display text and back, so '1' shows as 备兑 and every other
 * character as 保值, while the reverse maps text to '1' or '0'.
 */
using System;
using System.Windows.Data;

namespace SELLAFEN.OptionCombTrade
{
    public class OTCoverdFlagConverter : IValueConverter
    {
        #region Convert

        /// <summary>
        /// 备兑标志转换为显示文字
        /// </summary>
        /// <param name="value">该参数为 char 类型，0:保值，1:备兑 其他:保值</param>
        /// <param name="targetType">无用</param>
        /// <param name="parameter">无用</param>
        /// <param name="culture">无用</param>
        /// <returns>返回字符串类型，对应的类型：保值,备兑</returns>
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            #region Convert

            //本函数功能: 输出类型代码对应;

            var type = (char)value;
            //输出
            string retValue = string.Empty;
            // The unboxing cast above accepts only a boxed char; a value of another type, or null,
            // throws before this switch is reached.
            switch (type)
            {
                // A blank flag and any unlisted character read the same as '0', so only '1' yields
                // the covered text.
                case ' ':
                    retValue = "保值";
                    break;
                case '0':
                    retValue = "保值";
                    break;
                case '1':
                    retValue = "备兑";
                    break;
                default:
                    retValue = "保值";
                    break;
            }
            return retValue;

            #endregion
        }

        #endregion

        #region ConvertBack

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            #region ConvertBack

            // Any text other than the two labels maps back to '0'; a flag first shown from ' '
            // therefore returns as '0', not as the blank it started from.
            string str = value.ToString();
            char decstr = ' ';
            switch (str)
            {
                case "保值":
                    decstr = '0';
                    break;
                case "备兑":
                    decstr = '1';
                    break;
                default:
                    decstr = '0';
                    break;
            }
            return decstr;

            #endregion
        }

        #endregion
    }
}
