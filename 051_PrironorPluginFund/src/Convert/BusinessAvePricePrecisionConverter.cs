/*
 * Formats an average price as text for a multi-binding. It uses one more decimal place than the
 * digit count Util.GetNumOfDigits reports for the product's step price on its exchange, and falls
 * back to two places when that count is not positive.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;

namespace Prironor.Plugin.Fund.Convert
{
    /// <summary>
    /// 均价转换类
    /// </summary>
    public class BusinessAvePricePrecisionConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Values are read by position as price, product code and exchange code, so fewer than
            // three gives empty text.
            if (values.Count() < 3)
            {
                return string.Empty;
            }
            // A price that is not a boxed double, including null, also gives empty text rather
            // than an exception.
            if (!(values[0] is double))
            {
                return string.Empty;
            }
            int digits = 2;
            double avPrice = (double)values[0];
            string productCode = values[1] as string;
            string exchangeCode = values[2] as string;
            // The product and exchange codes may be null here, since the 'as' casts yield null for
            // non-string values.
            int scale = Util.GetNumOfDigits(PublicDataService.GetInstance().GetStepPrice(exchangeCode, productCode));
            if (scale > 0)
            {
                digits = scale + 1;
            }
            // Example: a scale of 2 gives format "F3", so 12.5 is shown as "12.500".
            return ((double)avPrice).ToString(string.Format("F{0}", digits));
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
