/*
 * Formats a price for display in a WPF multi-binding. The first value is the price, and the second
 * is the record that decides how many decimals to show. The converter parameter picks the mode:
 * tick-size precision for holding or option rows, the snapshot's Digits for contract lists and
 * quotes, or tick-size precision for orders that have a traded amount. PricePrecisionByTicksize
 * does the shared tick-size rounding. Any other input shape, or an unknown parameter, gives an
 * empty string.
 */
using Prironor.Business.Core.Services;
using Prironor.Common.Extend;
using Prironor.DataModel.Rsponse;
using Prironor.Plugin.RiskMonitor.Model;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.RiskMonitor.Convert
{
    public class PriceFormatConverter : IMultiValueConverter
    {
        public object Convert(object[] value, Type targetType, object parameter, CultureInfo culture)
        {
            String result = "";
            // Anything other than exactly two bound values leaves the result empty.
            if (value != null && value.Length == 2)
            {
                //linq检查数组是否包含unset，远端传真正的unset
                //转换器获得binding源的toString值而不是original源
                if (value.Contains(DependencyProperty.UnsetValue))
                {
                    return result;
                }

                if (parameter.ToString().Equals("priceFormat"))             //非行情窗口使用，精度是由ticksize得到
                {
                    double price = 0;
                    // A failed parse leaves price at 0, so unreadable input shows as zero instead
                    // of throwing.
                    double.TryParse(value[0].ToString(), out price);        //binding源已经去掉了科学计数
                    result = price.ToString();
                    var holdQueryRsp = value[1] as RspQryHold;
                    var optionMonModel = value[1] as OptionRiskMonitorModel;
                    // The holding response is used when present. If the second value is neither
                    // type, market and code fall back to empty strings.
                    string market = holdQueryRsp?.ExchangeType ?? optionMonModel?.MarketNo ?? "";
                    string code = holdQueryRsp?.EntrustCode ?? optionMonModel?.OptionCode ?? "";

                    // Without a code there is no tick size to look up, so the plain price string
                    // from above is kept.
                    if (!string.IsNullOrWhiteSpace(code))
                    {
                        result = PricePrecisionByTicksize(price, market, code);
                    }
                }
                else if (parameter.ToString().Equals("priceFormatByHQ"))    //合约列表使用，精度使用定义的
                {
                    double price = 0;
                    double.TryParse(value[0].ToString(), out price);        //binding源已经去掉了科学计数
                    result = price.ToString();

                    var holdQueryRsp = value[1] as RspQryHold;
                    var optionMonModel = value[1] as OptionRiskMonitorModel;
                    string market = holdQueryRsp?.ExchangeType ?? optionMonModel?.MarketNo ?? "";
                    string code = holdQueryRsp?.EntrustCode ?? optionMonModel?.OptionCode ?? "";
                    if (!string.IsNullOrWhiteSpace(code))
                    {
                        Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot hq = PublicDataService.GetInstance().GetLastHQ(code, market);
                        // If there is no snapshot yet for the contract, the unrounded price string
                        // is returned.
                        if (hq == null) return result;
                        int pricePrecision = 0;
                        if (hq != null)
                        {
                            pricePrecision = hq.Digits;
                        }
                        // Math.Round rounds midpoints to even by default. For example, Digits 2
                        // turns 3.14159 into "3.14" before F2 formatting.
                        price = Math.Round(price, pricePrecision);
                        string format = string.Format("F{0}", pricePrecision);
                        result = price.ToString(format);
                    }
                }
                else if (parameter.ToString().Equals("priceFormatByDigits"))    //行情用，内部已经算好
                {
                    double price = 0;
                    double.TryParse(value[0].ToString(), out price);                     //binding源已经去掉了科学计数

                    var hqQryRsp = value[1] as Prironor.DataModel.Hq.Rsponse.RspQryHQSnapshot;
                    // A missing snapshot means zero decimals, so 3.7 is shown as "4".
                    int priceDigits = hqQryRsp == null ? 0 : hqQryRsp.Digits;

                    string format = string.Format("F{0}", priceDigits);
                    result = price.ToString(format);
                }
                else if (parameter.ToString().Equals("priceFormartOrderByTick"))
                {
                    double price = 0;
                    double.TryParse(value[0].ToString(), out price);
                    var order = value[1] as RspQryOrder;
                    // Orders with no traded amount keep the empty result, which leaves the cell
                    // blank.
                    if (order != null && order.BusinessAmount > 0)
                    {
                        result = PricePrecisionByTicksize(price, order.ExchangeType, order.EntrustCode);
                    }
                }
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return new object[2];
        }

        /// <summary>
        /// 使用tick值得精度最低2位
        /// </summary>
        public static string PricePrecisionByTicksize(double price, string exch, string code)
        {
            // Two decimals is the minimum. It is also what remains when the step price gives no
            // positive digit count.
            int interval = 2;

            int digits = Util.GetNumOfDigits(PublicDataService.GetInstance().GetStepPrice(code, exch));
            if (digits > 0)
            {
                if (digits < 2)
                {
                    interval = 2;
                }
                else
                {
                    // A step price with two or more decimals gets one extra decimal. For example,
                    // 3 digits formats 12.5 as "12.5000", while 1 digit stays at F2.
                    interval = digits + 1;
                }
            }

            return price.ToString(string.Format("F{0}", interval));
        }
    }
}
