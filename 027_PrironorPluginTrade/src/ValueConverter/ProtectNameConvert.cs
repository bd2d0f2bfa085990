/*
 * Picks the label text for a price field from a quote snapshot in values[0] and an order command
 * in values[1]. It returns the protect-price resource only when the exchange type is "1" and the
 * order needs no entrust price; every other case, including a missing or wrongly typed value,
 * gives the plain price label. Conversion is one-way.
 */
using Prironor.DataModel.Hq.Rsponse;
using System;

namespace Prironor.Plugin.Trade.ValueConverter
{
	public class ProtectNameConvert : System.Windows.Data.IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var hqData = values[0] as RspQryHQSnapshot;
			var orderInfo = values[1] as Model.OrderCommandInfo;

			if (null == hqData || orderInfo == null)
				return Prironor.Common.Utilities.ResourceUtility.LoadString("strPrice");

			if (hqData.ExchangeType == "1")
			{
				if (orderInfo.NeedEntrustPrice)
				{
					return Prironor.Common.Utilities.ResourceUtility.LoadString("strPrice");
				}
				else
				{
					return Prironor.Common.Utilities.ResourceUtility.LoadString("strProtectPrice");
				}
			}
			else
			{
				return Prironor.Common.Utilities.ResourceUtility.LoadString("strPrice");
			}
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
