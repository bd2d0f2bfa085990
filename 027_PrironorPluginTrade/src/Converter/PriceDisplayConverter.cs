/*
 * Provides two one-way WPF converters for trade views. HoldPriceStepConvert turns a holding into
 * one numeric bound or step for a price or quantity input. The converter parameter picks which
 * value, and it is read from the latest market snapshot. PriceDisplayConverter turns a price-type
 * code and a price into the text shown for an order price.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Rsponse;

namespace Prironor.Plugin.Trade.Converter
{
    public class HoldPriceStepConvert : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double step = 0;
            RspQryHold hold = value as RspQryHold;

            if (hold != null)
            {
                RspQryHQSnapshot lastMarket = PublicDataService.GetInstance().GetLastHQ(hold.EntrustCode, hold.ExchangeType);
                if (lastMarket != null)
                {
                    // parameter must be non-null once a snapshot exists. "max" and "min" give UpPx
                    // and DownPx, "priceTick" gives the instrument's price step and "amountTick"
                    // gives SharesPerHand. Any other parameter, a non-hold value or a missing
                    // snapshot yields 0.
                    switch (parameter.ToString())
                    {
                        case "max":
                            if (lastMarket.UpPx != 0)
                            {
                                step = lastMarket.UpPx;
                            }
                            else
                            {
                                // A zero UpPx is read as no limit, so the bound becomes
                                // double.MaxValue rather than capping prices at 0; a zero DownPx
                                // likewise gives double.MinValue.
                                step = double.MaxValue;
                            }
                            break;
                        case "min":
                            if (lastMarket.DownPx != 0)
                            {
                                step = lastMarket.DownPx;
                            }
                            else
                            {
                                step = double.MinValue;
                            }
                            break;
                        case "priceTick":
                            step = PublicDataService.GetInstance().GetStepPrice(lastMarket.Code, lastMarket.ExchangeType);
                            break;
                        case "amountTick":
                            // Returned directly in its own type, unlike every other case, which
                            // returns a double.
                            return lastMarket.SharesPerHand;
                        default:
                            break;
                    }
                }
            }

            return step;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

    }

    class PriceDisplayConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            // Exactly two values are required: the price-type code first and the price second.
            // values[0] must be non-null.
            if (values == null || values.Count() != 2) return result;
            char type;
            // The code must be a single character: "1" parses, but "10" does not and yields an
            // empty string. '0' shows the price itself, '1' and '3' show fixed labels in place of
            // a price, and other codes show nothing.
            if (char.TryParse(values[0].ToString(), out type))
            {
                switch (type)
                {
                    case '0':
                        result = values[1].ToString();
                        break;
                    case '1':
                        result = "对手价"; break;
                    case '3':
                        result = "市场价";
                        break;
                    default:
                        break;
                }
            }
            return result;

        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
