/*
 * Converts single-char flags to localized display text and back, using the same seven resource
 * keys in both directions so that each handled flag round-trips. Convert picks the text by switch.
 * ConvertBack finds the flag by comparing the text against each resource in turn.
 */
namespace Prironor.Plugin.UserComb.Convert
{
    using Prironor.Common.Utilities;
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// 开平状态转换器
    /// </summary>
    public class OCFlagNameConverter : IValueConverter
    {
        /// <summary>
        /// 将开平状态转换为文字说明：开，平...
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed char; unboxing a null or any other type throws here.
            char v = (char)value;

            switch (v)
            {
                case '1':
                    {
                        return ResourceUtility.LoadString("strOpenPositions");
                    }
                case '2':
                    {
                        return ResourceUtility.LoadString("strClosePposition");
                    }
                case '4':
                    {
                        return ResourceUtility.LoadString("strArbCloseToday");
                    }
                case 'A':
                    {
                        return ResourceUtility.LoadString("strAutoPriorityCloseToday");
                    }
                case 'B':
                    {
                        return ResourceUtility.LoadString("strAutoPriorityClose");
                    }
                case 'C':
                    {
                        return ResourceUtility.LoadString("strAutoForbidCloseToday");
                    }
                case 'D':
                    {
                        return ResourceUtility.LoadString("strAutoForbidClose");
                    }
                default:
                    return "";
                    
            }
        }

        /// <summary>
        /// 将开平状态由文字表示转换为字符
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value is treated as empty text, so the comparisons below never run on null.
            string v = value == null ? string.Empty : value.ToString();

            // Text that matches none of the resources leaves this space char as the result.
            char ocFlag = ' ';

            // Comparisons are ordinal and case-sensitive and run in this order, so if two
            // resources ever loaded the same text, the earlier flag would win; e.g. the text
            // loaded for strAutoPriorityClose gives 'B'.
            if (v.Equals(ResourceUtility.LoadString("strOpenPositions")))
            {
                ocFlag = '1';
            }
            else if (v.Equals(ResourceUtility.LoadString("strClosePposition")))
            {
                ocFlag = '2';
            }
            else if (v.Equals(ResourceUtility.LoadString("strArbCloseToday")))
            {
                ocFlag = '4';
            }
            else if (v.Equals(ResourceUtility.LoadString("strAutoPriorityCloseToday")))
            {
                ocFlag = 'A';
            }
            else if (v.Equals(ResourceUtility.LoadString("strAutoPriorityClose")))
            {
                ocFlag = 'B';
            }
            else if (v.Equals(ResourceUtility.LoadString("strAutoForbidCloseToday")))
            {
                ocFlag = 'C';
            }
            else if (v.Equals(ResourceUtility.LoadString("strAutoForbidClose")))
            {
                ocFlag = 'D';
            }
            // The flag is returned as a boxed char, the type Convert unboxes, so the two
            // directions compose.
            return ocFlag;
        }
    }
}
