/*
 * Turns a single code character into a localized label for one-way WPF bindings. Convert reads the
 * binding parameter to pick one of three lookups, treats an empty value as code '0', and passes it
 * to that lookup, which loads a resource string by key. A code the lookup does not know comes back
 * unchanged, so the raw value is shown instead of a label.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Fund.ViewModel
{
    public class SwapConverter : IValueConverter
    {
        private object GetSwapTypeName(object c)
        {
            
                // Equals here compares against a boxed char, so only a char argument can match; a
                // string such as "2" is not equal to '2' and falls through to the unchanged
                // return.
                if (c.Equals('0'))
                    return ResourceUtility.LoadString("DCS_SWAP_TRANSFER_TYPE_SCRIP_TO_SCRIP");
                else if (c.Equals('1'))
                    return ResourceUtility.LoadString("DCS_SWAP_TRANSFER_TYPE_DIVIDEND_REINVEST");
                else if (c.Equals('2'))
                    return ResourceUtility.LoadString("DCS_SWAP_TRANSFER_TYPE_SWITCH_OUT");
                else if (c.Equals('3'))
                    return ResourceUtility.LoadString("DCS_SWAP_TRANSFER_TYPE_SWITCH_IN");
                else if (c.Equals('4'))
                    return ResourceUtility.LoadString("DCS_SWAP_TRANSFER_TYPE_TRANSFER_OUT");
                else if (c.Equals('5'))
                    return ResourceUtility.LoadString("DCS_SWAP_TRANSFER_TYPE_TRANSFER_IN");
                else if (c.Equals('6'))
                    return ResourceUtility.LoadString("DCS_SWAP_TRANSFER_TYPE_TRANSFER_OUT_WITH_AK");
                else
                    return c;


        }

        private object GetSignName(object c)
        {

            // Only two codes are known: '0' gives the negative interest rate label and '1' the
            // positive one.
            if (c.Equals('0'))
                return ResourceUtility.LoadString("DCS_SWAP_SIGN_NEGATIVE_INTEREST_RATE");
            else if (c.Equals('1'))
                return ResourceUtility.LoadString("DCS_SWAP_SIGN_POSITIVE_INTEREST_RATE");
            else
                return c;
        }

        private object GetInterestTypeName(object c)
        {

            if (c.Equals('0'))
                return ResourceUtility.LoadString("DCS_SWAP_INTEREST_TRANSFER_TYPE_DIRECTSHARE_NORMAL");
            else if (c.Equals('1'))
                return ResourceUtility.LoadString("DCS_SWAP_INTEREST_TRANSFER_TYPE_DIRECTSHARE");
            else if (c.Equals('2'))
                return ResourceUtility.LoadString("DCS_SWAP_INTEREST_TRANSFER_TYPE_CONVERT");
            else if (c.Equals('3'))
                return ResourceUtility.LoadString("DCS_SWAP_INTEREST_TRANSFER_TYPE_LARGE_SUM");
            else
                return c;
        }


        /// <summary>
        /// A null value or parameter, or a parameter other than the three names below, yields an
        /// empty string rather than the value.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
             if (value == null || parameter == null) return "";
             // The parameter "transfer_type" selects the sign labels from GetSignName.
             if ("transfer_type".Equals(parameter.ToString()))
             {
                 // An empty value becomes the char '0', so an empty field shows the first label of
                 // the chosen lookup, here the negative interest rate label.
                 if (value.ToString() == "")
                     value = '0';
                 return GetSignName(value);
             }
             else if ("interest_type".Equals(parameter.ToString()))
             {
                 if (value.ToString() == "")
                     value = '0';
                 return GetInterestTypeName(value);
             }
             else if ("swap_type".Equals(parameter.ToString()))
             {
                 if (value.ToString() == "")
                     value = '0';
                 return GetSwapTypeName(value);
             }
             else
                 return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Labels cannot be turned back into codes, so any binding that uses this converter
            // must be one-way.
            throw new NotSupportedException();
        }
    }
}
