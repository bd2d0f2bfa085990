/*
 * Picks the brush for a price cell. The RGB(255,166,20) brush is used when values[0], the last
 * price, equals the price of the PriceUnit in values[1] within 0.00001; otherwise the brush is
 * transparent.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

using Prironor.Plugin.Trade.Model;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class LastPriceConverter : IMultiValueConverter
    {


        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values == null || values.Length < 2)
            {
                return new SolidColorBrush(Colors.Transparent);
            }
            try
            {
                double lastPrice;
                // A last price that does not parse, such as empty text, also gets the highlight
                // brush, before values[1] is even checked. A null values[0] throws inside the try
                // and ends up transparent.
                if (!double.TryParse(values[0].ToString(), out lastPrice))
                {
                    return new SolidColorBrush(Color.FromRgb(255, 166, 20));
                }

                var buySellPrice = values[1] as PriceUnit;
                if (buySellPrice == null)
                {
                    return new SolidColorBrush(Colors.Transparent);
                }

                // Example: last 3521.4 against a price of 3521.4 differs by less than 0.00001 and
                // is highlighted, while 3521.2 stays transparent. Any exception from the cast is
                // swallowed and yields transparent.
                double santaPrice = (double)buySellPrice.Price;
                if (Math.Abs(lastPrice - santaPrice) < 0.00001)
                {
                    return new SolidColorBrush(Color.FromRgb(255, 166, 20));
                }
            }
            catch
            {
            }
            return new SolidColorBrush(Colors.Transparent);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
