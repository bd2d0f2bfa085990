/*
 * Static helpers that turn the single-character codes and numbers of a conditional or stop order
 * into localized display text. Each mapping method switches on one code character and returns a
 * resource string. Codes they don't match yield an empty string, the input unchanged, or "--",
 * depending on the method. TickToFloat converts a tick count into a price offset using the latest
 * market snapshot. GetOrderTypeName and GetLossProfitInfo combine these pieces into summary
 * strings.
 */
using Prironor.Business.Cmd.Services.Proto;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Rsponse;

namespace Prironor.Plugin.TradeCmd.Commands
{
	public class ConditionComm
	{
		/// <summary>
		/// These constants name the stop-condition codes '0' to '7' that GetConditionTypeName and
		/// GetLossProfitInfo switch on.
		/// </summary>
		public const char None = '0';

		public const char LimitProfitAndLoss = '1';

		public const char LimitProfit = '2';

		public const char LimitLoss = '3';

		public const char SpecifiedProfitAndLoss = '4';

		public const char SpecifiedProfit = '5';

		public const char SpecifiedLoss = '6';

		public const char FloatStopLoss = '7';

		/// <summary>
		/// Multiplies the ticks by the price step of the latest snapshot, so 3 ticks with a step of
		/// 0.5 give 1.5; with no snapshot the tick count is returned unchanged, in ticks rather
		/// than price.
		/// </summary>
		public static double TickToFloat(double PirceFloatTicks, string code)
		{
			RspQryHQSnapshot lastHQ = PublicDataService.GetInstance().GetLastHQ(code);
			if (lastHQ != null)
			{
				return PirceFloatTicks * lastHQ.PriceStep;
			}
			return PirceFloatTicks;
		}

		/// <summary>
		/// Price type '0' shows the entrust price as given, '1' a market-price label, and '2' to
		/// '4' a label followed by an offset.
		/// </summary>
		public static string GetOrderTypeName(char FutuEntrustPriceType, string EntrustPrice, char entrustBs, double PirceFloatTicks, string code)
		{
			string result = "";
			if (FutuEntrustPriceType == '0')
			{
				result = EntrustPrice;
			}
			else if (FutuEntrustPriceType == '1')
			{
				result = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_TYPE_MARKETPRICE");
			}
			else if (FutuEntrustPriceType == '2')
			{
				result = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_ADD") + ResourceUtility.LoadString("LOC_TRADERIGHTORDER_TYPE_DETAIL");
			}
			else if (FutuEntrustPriceType == '3')
			{
				result = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_SUB") + ResourceUtility.LoadString("LOC_TRADERIGHTORDER_TYPE_DETAIL");
			}
			else if (FutuEntrustPriceType == '4')
			{
				result = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_BASE") + ResourceUtility.LoadString("LOC_TRADERIGHTORDER_TYPE_DETAIL");
			}
			// The offset is appended for every code except '0' and '1', including unmatched codes
			// whose text is empty. A buy/sell flag of '1' uses "(" as separator and any other flag
			// uses "+", so type '2', flag '2', 3 ticks at step 0.5 gives the label then "+1.5".
			if (FutuEntrustPriceType != '0' && FutuEntrustPriceType != '1')
			{
				if (entrustBs == '1')
				{
					result = result + "(" + TickToFloat(PirceFloatTicks, code).ToString();
				}
				else
				{
					result = result + "+" + TickToFloat(PirceFloatTicks, code).ToString();
				}
			}
			return result;
		}

		public static string GetPriceTypeName(string sType)
		{
			// Only the first character is checked; null or empty maps to '\0', matches no case,
			// and is returned as passed in, like any other unmatched code.
			switch (string.IsNullOrEmpty(sType) ? '\0' : sType[0])
			{
			case '0':
				sType = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_ADD");
				break;
			case '1':
				sType = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_SUB");
				break;
			case '2':
				sType = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_BASE");
				break;
			}
			return sType;
		}

		/// <summary>
		/// Unknown codes give an empty string, and code '7' returns its text as written, with no
		/// resource lookup.
		/// </summary>
		public static string GetConditionTypeName(char sType)
		{
			string result = "";
			switch (sType)
			{
			case '0':
				result = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_CONDITION_SELECT_NONE");
				break;
			case '1':
				result = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_CONDITION_SELECT_BOTHLIMITPROFIT");
				break;
			case '2':
				result = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_CONDITION_SELECT_LIMITPROFIT");
				break;
			case '3':
				result = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_CONDITION_SELECT_LIMITLOSS");
				break;
			case '4':
				result = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_CONDITION_SELECT_BOTHFIXEDPROFIT");
				break;
			case '5':
				result = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_CONDITION_SELECT_FIXEDPROFIT");
				break;
			case '6':
				result = ResourceUtility.LoadString("LOC_TRADERIGHTORDER_PRICE_CONDITION_SELECT_FIXEDLOSS");
				break;
			case '7':
				result = "ESTOP_LOSS_TYPE_TIP_FLOAT_LOSS";
				break;
			}
			return result;
		}

		/// <summary>
		/// Only codes '0' and '1' are mapped; any other code gives an empty string.
		/// </summary>
		public static string GetbaseTypeName(char sType)
		{
			string result = "";
			switch (sType)
			{
			case '0':
				result = ResourceUtility.LoadString("LOC_CONDTIONORDER_ORIGIN_STOPLOSS");
				break;
			case '1':
				result = ResourceUtility.LoadString("LOC_CONDTIONORDER_YGAP");
				break;
			}
			return result;
		}

		/// <summary>
		/// Maps the four comparison operators to fixed key strings without a resource lookup; any
		/// other text is returned unchanged.
		/// </summary>
		public static string ConvertExpress(string ex)
		{
			switch (ex)
			{
			case ">=":
				ex = "ES_type_value_large_or_equal";
				break;
			case ">":
				ex = "ES_type_value_large";
				break;
			case "<=":
				ex = "ES_type_value_small_or_equal";
				break;
			case "<":
				ex = "ES_type_value_small";
				break;
			}
			return ex;
		}

		public static string GetLossProfitInfo(CommContidionModel contractProto, string Code, char bs)
		{
			// Switches on the first character of StopEntrustFlag decoded as UTF-8; an empty flag
			// becomes '\0' and falls to the "--" default.
			switch (string.IsNullOrEmpty(contractProto.StopEntrustFlag.ToStringUtf8()) ? '\0' : contractProto.StopEntrustFlag.ToStringUtf8()[0])
			{
			case '1':
				return ResourceUtility.LoadString("LOC_STOP_LOSS_POINT_CARD_INFO_TIP_START_LOSS_POINT") + "\n" + contractProto.StopLossPrice.ToString() + "(" + ResourceUtility.LoadString("LOC_STOP_LOSS_POINT_CARD_INFO_TIP_START_OFFPOINT") + "\n" + contractProto.StopProfitPrice.ToString();
			case '2':
				// Cases '2' and '3' pair these labels with the same price fields as case '1'.
				return ResourceUtility.LoadString("LOC_STOP_LOSS_POINT_CARD_INFO_TIP_START_OFFPOINT") + "\n" + contractProto.StopProfitPrice.ToString();
			case '3':
				return ResourceUtility.LoadString("LOC_STOP_LOSS_POINT_CARD_INFO_TIP_START_LOSS_POINT") + "\n" + contractProto.StopLossPrice.ToString();
			case '4':
				// For codes '4' to '6', a buy/sell flag of '1' versus any other value swaps which
				// price gets a newline and which gets the fixed separator string.
				if (bs == '1')
				{
					return ResourceUtility.LoadString("LOC_STOP_PRICE_CARD_INFO_TIP_START_STOP") + "\u9365\u3127\u7d1d" + contractProto.StopLossPrice.ToString() + "(" + ResourceUtility.LoadString("LOC_STOP_PRICE_CARD_INFO_TIP_START_AVAIL") + "\n" + contractProto.StopProfitPrice.ToString();
				}
				return ResourceUtility.LoadString("LOC_STOP_PRICE_CARD_INFO_TIP_START_STOP") + "\n" + contractProto.StopLossPrice.ToString() + "(" + ResourceUtility.LoadString("LOC_STOP_PRICE_CARD_INFO_TIP_START_AVAIL") + "\u9365\u3127\u7d1d" + contractProto.StopProfitPrice.ToString();
			case '5':
				if (bs == '1')
				{
					return ResourceUtility.LoadString("LOC_STOP_PRICE_CARD_INFO_TIP_START_AVAIL") + "\n" + contractProto.StopProfitPrice.ToString();
				}
				return ResourceUtility.LoadString("LOC_STOP_PRICE_CARD_INFO_TIP_START_AVAIL") + "\u9365\u3127\u7d1d" + contractProto.StopProfitPrice.ToString();
			case '6':
				if (bs == '1')
				{
					return ResourceUtility.LoadString("LOC_STOP_PRICE_CARD_INFO_TIP_START_STOP") + "\u9365\u3127\u7d1d" + contractProto.StopLossPrice.ToString();
				}
				return ResourceUtility.LoadString("LOC_STOP_PRICE_CARD_INFO_TIP_START_STOP") + "\n" + contractProto.StopLossPrice.ToString();
			case '7':
			{
				// LossBaseType's first character, or '\0' when it is empty, picks the base label,
				// and LossPriceFloat is appended as stored, with no tick conversion.
				char c = ((!string.IsNullOrEmpty(contractProto.LossBaseType.ToStringUtf8())) ? contractProto.LossBaseType.ToStringUtf8()[0] : '\0');
				return ResourceUtility.LoadString("LOC_STOPLOSS_TIP_FLOAT_LOSS_GAP") + "\uff1a" + GetbaseTypeName(c) + "(" + ResourceUtility.LoadString("LOC_TRADERIGHTORDER_TYPE_DETAIL") + contractProto.LossPriceFloat;
			}
			default:
				return "--";
			}
		}
	}
}
