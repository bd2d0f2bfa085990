/*
 * Formats a price for display in WPF, using the decimal precision of the latest market snapshot
 * for the held instrument. The binding supplies the numeric value and a RspQryHold, and the
 * parameter chooses "cost" or "holdlast" formatting. Both paths look up the snapshot through
 * PublicDataService by the hold's entrust code and exchange type. Without a code, the parsed
 * number's default ToString is shown.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Prironor.Business.Core.Services;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.OptComb.Model
{
    public class PriceFormatConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = "";
            if (value != null && value.Length == 2)
            {
                // If either binding has not resolved yet, an empty string is returned before any
                // parsing.
                if (value.Contains(DependencyProperty.UnsetValue))
                {
                    return result;
                }
                // A parameter other than "cost" or "holdlast" leaves the result as an empty
                // string.
                if (parameter.ToString().Equals("cost"))
                {
                    double cost = 0;
                    // If parsing fails, cost stays 0, so unparsable input shows "0".
                    double.TryParse(value[0].ToString(), out cost);
                    result = cost.ToString();
                    var hold = value[1] as RspQryHold;
                    var exchangeType = hold?.ExchangeType ?? "";
                    var entrustCode = hold?.EntrustCode ?? "";
                    if (!string.IsNullOrWhiteSpace(entrustCode))
                    {
                        RspQryHQSnapshot hqData = PublicDataService.GetInstance().GetLastHQ(entrustCode, exchangeType);
                        if (hqData != null)
                        {
                            // Cost gets one decimal more than the quote's Digits, or two when
                            // Digits is below 1. For example, Digits 3 gives "F4", so 12.5 shows
                            // as "12.5000".
                            string format = string.Format("F{0}", hqData.Digits < 1 ? 2 : hqData.Digits + 1);
                            result = cost.ToString(format);
                        }
                        else
                        {
                            result = cost.ToString();
                        }
                    }
                }
                else if (parameter.ToString().Equals("holdlast"))
                {
                    double lastp = 0;
                    double.TryParse(value[0].ToString(), out lastp);
                    result = lastp.ToString();
                    var hold = value[1] as RspQryHold;
                    var exchangeType = hold?.ExchangeType ?? "";
                    var entrustCode = hold?.EntrustCode ?? "";
                    if (!string.IsNullOrWhiteSpace(entrustCode))
                    {
                        RspQryHQSnapshot hqData = PublicDataService.GetInstance().GetLastHQ(entrustCode, exchangeType);
                        if (hqData == null)
                        {
                            // Without a snapshot, the unrounded default string is kept.
                            return result;
                        }
                        var digits = 0;
                        if (hqData != null)
                            digits = hqData.Digits;
                        // Digits 2 turns 10.456 into 10.46, which is then shown as "10.46".
                        lastp = Math.Round(lastp, digits);

                        var format = string.Format("F{0}", digits);
                        result = lastp.ToString(format);
                    }
                }
            }
            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Returns a two-element array of nulls, and no reverse parsing is done.
            return new object[2];
        }
    }
}
