/*
 * Static conversion helpers shared by both proxies. RspInfo turns a session error code into a
 * reply-info record, Echo copies a request into a reply by reflection, and ToGateway builds the
 * session's order request. The To* methods map session records to API fields through the Status,
 * Direction and Offset code helpers. Several targets derive values instead of copying them, such
 * as yesterday's volume, average price and cancelled volume.
 */
using HSInsSDK;

namespace OBVITIX
{
	/// <summary>
	/// Conversions between the SDK session's records and this API's field classes, shared by the
	/// market-data and trader proxies. Codes are the program's: direction 1 buy / 2 sell, offset
	/// 1 open / else close, order status 2 reported, 6 cancelled, 8 filled, 9 rejected.
	/// </summary>
	internal static class GatewayFields
	{
		/// <summary>
		/// Buy and Open share '1', and Sell and Close share '2'. Which field a char lands in
		/// decides what it means.
		/// </summary>
		internal const char Buy = '1', Sell = '2', Open = '1', Close = '2';
		internal const char Reported = '2', Cancelled = '6', Filled = '8', Rejected = '9';

		/// <summary>
		/// Error None gives an empty message; any other code takes its text from GwError.Message.
		/// </summary>
		internal static CSHSRspInfoField RspInfo(int error)
			=> new CSHSRspInfoField { ErrorID = error, ErrorMsg = error == GwError.None ? "" : GwError.Message(error) };

		/// <summary>A reply record carrying the request's values (members of the same name and type).</summary>
		internal static T Echo<T>(object req) where T : new()
		{
			// A null request still yields a default-constructed T, so callers always get a record.
			var rsp = new T();
			if (req == null) return rsp;
			foreach (var p in typeof(T).GetProperties())
			{
				var src = req.GetType().GetProperty(p.Name);
				// Properties with no same-named source, a different type, or no setter keep their
				// defaults. For example, an int on the request and a long of the same name on the
				// reply are not copied.
				if (src != null && src.PropertyType == p.PropertyType && p.CanWrite) p.SetValue(rsp, src.GetValue(req));
			}
			return rsp;
		}

		/// <summary>Market orders by the order-command codes the trade API sends (any price, best, five levels, market).</summary>
		internal static bool IsMarket(string orderCommand)
			=> orderCommand == "6" || orderCommand == "9" || orderCommand == "10" || orderCommand == "11" || orderCommand == "15" || orderCommand == "23";

		/// <summary>
		/// Any direction other than Sell becomes Buy, and any offset other than Open becomes Close.
		/// The int cast truncates the volume, so 2.9 becomes 2.
		/// </summary>
		internal static GwOrderRequest ToGateway(string exchangeId, string instrumentId, char direction, char offset, string orderCommand, double price, double volume) => new GwOrderRequest
		{
			ExchangeID = exchangeId,
			InstrumentID = instrumentId,
			Side = direction == Sell ? GwSide.Sell : GwSide.Buy,
			Offset = offset == Open ? GwOffset.Open : GwOffset.Close,
			Market = IsMarket(orderCommand),
			Price = price,
			Volume = (int)volume,
		};

		/// <summary>
		/// Every state other than filled, cancelled and rejected maps to Reported, including states
		/// that are still pending.
		/// </summary>
		internal static char Status(GwOrderStatus s) => s == GwOrderStatus.Filled ? Filled : s == GwOrderStatus.Cancelled ? Cancelled : s == GwOrderStatus.Rejected ? Rejected : Reported;
		/// <summary>
		/// Any side other than Buy reads as Sell, and below any offset other than Open reads as
		/// Close.
		/// </summary>
		static char Direction(GwSide s) => s == GwSide.Buy ? Buy : Sell;
		static char Offset(GwOffset o) => o == GwOffset.Open ? Open : Close;

		internal static CSHSDepthMarketDataField ToDepthMarketData(GwQuote q) => new CSHSDepthMarketDataField
		{
			TradingDay = q.TradingDay,
			ExchangeID = q.ExchangeID,
			InstrumentID = q.InstrumentID,
			LastPrice = q.LastPrice,
			PreClosePrice = q.PreClosePrice,
			BidPrice1 = q.BidPrice,
			BidVolume1 = q.BidVolume,
			AskPrice1 = q.AskPrice,
			AskVolume1 = q.AskVolume,
			TradeVolume = q.Volume,
			UpdateTime = q.UpdateTime,
		};

		/// <summary>
		/// TradingDay repeats InsertDate. CancelVolume is the untraded rest only for cancelled
		/// orders: an order of 10 with 4 traded gets 6, and any other status gets 0.
		/// </summary>
		internal static CSHSOrderField ToOrder(GwOrder o) => new CSHSOrderField
		{
			AccountID = o.AccountID,
			OrderSysID = o.OrderSysID,
			SessionID = o.SessionID,
			OrderRef = o.OrderRef,
			ExchangeID = o.ExchangeID,
			InstrumentID = o.InstrumentID,
			Direction = Direction(o.Side),
			OffsetFlag = Offset(o.Offset),
			OrderPrice = o.Price,
			OrderVolume = o.Volume,
			OrderStatus = Status(o.Status),
			TradeVolume = o.TradedVolume,
			CancelVolume = o.Status == GwOrderStatus.Cancelled ? o.Volume - o.TradedVolume : 0,
			TradingDay = o.InsertDate,
			InsertDate = o.InsertDate,
			InsertTime = o.InsertTime,
			ErrorMsg = o.StatusMsg,
		};

		internal static CSHSTradeField ToTrade(GwTrade t) => new CSHSTradeField
		{
			AccountID = t.AccountID,
			TradeID = t.TradeID,
			OrderSysID = t.OrderSysID,
			SessionID = t.SessionID,
			OrderRef = t.OrderRef,
			ExchangeID = t.ExchangeID,
			InstrumentID = t.InstrumentID,
			Direction = Direction(t.Side),
			OffsetFlag = Offset(t.Offset),
			TradeVolume = t.Volume,
			TradePrice = t.Price,
			TradingDay = t.TradeDate,
			TradeTime = t.TradeTime,
		};

		/// <summary>
		/// Yesterday's volume is total minus today's, and all of the volume counts as available.
		/// Average price is open cost over volume: a cost of 3000 over 10 gives 300, and zero
		/// volume gives 0 instead of dividing.
		/// </summary>
		internal static CSHSRspQryPositionField ToPosition(GwPosition p) => new CSHSRspQryPositionField
		{
			AccountID = p.AccountID,
			ExchangeID = p.ExchangeID,
			InstrumentID = p.InstrumentID,
			Direction = Direction(p.Side),
			PositionVolume = p.Volume,
			TodayPositionVolume = p.TodayVolume,
			YdPositionVolume = p.Volume - p.TodayVolume,
			AvailablePositionVolume = p.Volume,
			TodayAvailablePositionVolume = p.TodayVolume,
			OpenCost = p.OpenCost,
			PositionCost = p.OpenCost,
			PositionAveragePrice = p.Volume == 0 ? 0 : p.OpenCost / p.Volume,
		};

		/// <summary>
		/// One detail record per position. Its price is open cost over volume, with the same
		/// zero-volume guard as ToPosition.
		/// </summary>
		internal static CSHSRspQryPositionDetailField ToPositionDetail(GwPosition p) => new CSHSRspQryPositionDetailField
		{
			AccountID = p.AccountID,
			ExchangeID = p.ExchangeID,
			InstrumentID = p.InstrumentID,
			Direction = Direction(p.Side),
			TradeVolume = p.Volume,
			PositionPrice = p.Volume == 0 ? 0 : p.OpenCost / p.Volume,
		};

		/// <summary>
		/// Both AvailableBalance and WithdrawBalance take Available.
		/// </summary>
		internal static CSHSRspQryTradingAccountField ToTradingAccount(GwAccount a) => new CSHSRspQryTradingAccountField
		{
			AccountID = a.AccountID,
			YdBalance = a.PreBalance,
			Equity = a.Balance,
			AvailableBalance = a.Available,
			WithdrawBalance = a.Available,
			FrozenBalance = a.FrozenCash,
			CloseProfit = a.CloseProfit,
		};

		internal static CSHSRspQryInstrumentField ToInstrument(GwInstrument i) => new CSHSRspQryInstrumentField
		{
			ExchangeID = i.ExchangeID,
			InstrumentID = i.InstrumentID,
			InstrumentName = i.InstrumentName,
			PriceTick = i.PriceTick,
			VolumeMultiple = i.VolumeMultiple,
		};
	}
}
