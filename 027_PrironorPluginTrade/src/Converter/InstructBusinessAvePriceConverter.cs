/*
 * Shows an instruction's average traded price, with the number of decimals taken from the
 * instrument's tick size, or "-" when there is nothing to show. The first bound value is the price
 * and the second is the RspInstruct that supplies the code and exchange.
 */
using Prironor.Log;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.Trade.Model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Prironor.Business.Core.Services;

namespace Prironor.Plugin.Trade.Converter
{
    class InstructBusinessAvePriceConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = "-";
            // The "-" placeholder stays for a value count other than two, an unparsable price, a
            // missing instruction, a zero business amount, or a code for which IsExchCombCode is
            // true.
            if (values != null && values.Count() == 2)
            {
                double ordPx = 0;
                if (double.TryParse(values[0].ToString(), out ordPx))
                {
                    var instructInfo = values[1] as RspInstruct;
                    if (instructInfo != null && instructInfo.BusinessAmount > 0 && !PublicDataService.GetInstance().IsExchCombCode(instructInfo.EntrustCode, instructInfo.ExchangeType))
                    {
                        // ConvertHelper sets the decimals from the step price and never uses fewer
                        // than two.
                        result = ConvertHelper.PricePrecisionByTicksize(ordPx, instructInfo.ExchangeType, instructInfo.EntrustCode);
                    }
                }
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
