/*
 * Maps a direction value to a label in the same way as BuyAndSellConventer: "1" gives 买, null or
 * empty gives an empty string, and any other value gives 卖. There is no conversion back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace StrategicPortfolioTrading
{
    /// <summary>
    /// 交易方向转换(1买-1卖)
    /// </summary>
    public class DirectionValConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || value.ToString() == "")
            {
                return "";
            }
            // So -1, 0 and "1.0" all show 卖.
            if (value.ToString().Equals("1"))
            {
                return "买";
            }
            else
            {
                return "卖";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
