/*
 * Converts replies to account queries (positions, funds, orders, trades, position details,
 * exercises, locks, combination actions and combination positions) from native records into
 * managed objects and passes them to a managed handler. Each static method receives a pointer to
 * the native SPI object, a pointer to the reply record, a pointer to the error record, the request
 * number and a one-byte last-reply flag. It copies the error record into a new info object and
 * copies the reply record field by field, reading each field at a fixed byte offset. It then finds
 * the managed handler 4 bytes into the native SPI object and calls that handler's matching method.
 * The request number and flag are passed on unchanged. No state is kept between calls, and each
 * non-null pointer yields a newly built object.
 */
using System.Runtime.InteropServices;
using CLRHSInsTraderApi;

#region 回调接口实现
internal partial class Module1
{
	/// <summary>
	/// Handles one position reply. All values are copied into managed objects before the handler
	/// runs, so the handler receives only managed copies and never a native pointer.
	/// </summary>
	unsafe internal static void OnRspQryInvestorPositionNative(CCLRHSInsTraderSpi_impl* p ,CHSInsRspQryInvestorPositionField* pRspQryInvestorPosition,CHSInsRspInfoField* pRspInfo,int nRequestID,[MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		// Stays null when no error record is passed, so the handler receives null rather than an
		// empty info object.
		CSHSInsRspInfoField _CSHSInsRspInfo = null;
		if (pRspInfo != null)
		{
			_CSHSInsRspInfo = new CSHSInsRspInfoField();
			// The error code is the first 4 bytes of the record, read as an int. The message text
			// begins right after it, at offset 4.
			_CSHSInsRspInfo.ErrorID = *(int*)pRspInfo;
			_CSHSInsRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
		}
		// Also stays null when the reply pointer is null. The handler is still called in that
		// case, with null data, so it must check before using the data.
		CSHSInsRspQryInvestorPositionField _CSHSInsRspQryInvestorPosition = null;
		if (pRspQryInvestorPosition != null)
		{
			// Byte pointer over the native record. Every field below is read at a fixed offset
			// that must match the native struct layout exactly. Nothing checks sizes, so a wrong
			// offset silently reads another field's bytes.
			sbyte* src = (sbyte*)pRspQryInvestorPosition;
			_CSHSInsRspQryInvestorPosition = new CSHSInsRspQryInvestorPositionField();
			// Each string field passes the address of its first byte to CCLRTools.PtrCharToString.
			// The exchange ID starts at 19 and the instrument ID at 24, which leaves 5 bytes for
			// the exchange ID.
			_CSHSInsRspQryInvestorPosition.AccountID = CCLRTools.PtrCharToString(src);
			_CSHSInsRspQryInvestorPosition.ExchangeID = CCLRTools.PtrCharToString(src + 19);
			_CSHSInsRspQryInvestorPosition.InstrumentID = CCLRTools.PtrCharToString(src + 24);
			// Single-character flags are read as one signed byte each, at 105 and 106, with no
			// conversion.
			_CSHSInsRspQryInvestorPosition.Direction = src[105];
			_CSHSInsRspQryInvestorPosition.HedgeType = src[106];
			// Byte 107 is not read, so this int starts at 108, a multiple of 4. The ints that
			// follow step by 4 bytes, up to 124.
			_CSHSInsRspQryInvestorPosition.YdPositionVolume = *(int*)(src + 108);
			_CSHSInsRspQryInvestorPosition.PositionVolume = *(int*)(src + 112);
			_CSHSInsRspQryInvestorPosition.TodayPositionVolume = *(int*)(src + 116);
			_CSHSInsRspQryInvestorPosition.AvailablePositionVolume = *(int*)(src + 120);
			_CSHSInsRspQryInvestorPosition.TodayAvailablePositionVolume = *(int*)(src + 124);
			// Doubles take 8 bytes each and start at 128, a multiple of 8, stepping 128, 136, 144.
			_CSHSInsRspQryInvestorPosition.PositionMargin = *(double*)(src + 128);
			_CSHSInsRspQryInvestorPosition.Premium = *(double*)(src + 136);
			_CSHSInsRspQryInvestorPosition.Commission = *(double*)(src + 144);
			_CSHSInsRspQryInvestorPosition.OpenFrozenVolume = *(int*)(src + 152);
			_CSHSInsRspQryInvestorPosition.CloseFrozenVolume = *(int*)(src + 156);
			_CSHSInsRspQryInvestorPosition.CombVolume = *(int*)(src + 160);
			_CSHSInsRspQryInvestorPosition.ExerciseFrozenVolume = *(int*)(src + 164);
			_CSHSInsRspQryInvestorPosition.FrozenMargin = *(double*)(src + 168);
			_CSHSInsRspQryInvestorPosition.ExerciseFrozenMargin = *(double*)(src + 176);
			_CSHSInsRspQryInvestorPosition.FrozenPremium = *(double*)(src + 184);
			_CSHSInsRspQryInvestorPosition.FrozenCommission = *(double*)(src + 192);
			_CSHSInsRspQryInvestorPosition.OpenVolume = *(int*)(src + 200);
			_CSHSInsRspQryInvestorPosition.CloseVolume = *(int*)(src + 204);
			_CSHSInsRspQryInvestorPosition.OpenBalance = *(double*)(src + 208);
			_CSHSInsRspQryInvestorPosition.CloseBalance = *(double*)(src + 216);
			_CSHSInsRspQryInvestorPosition.OpenCost = *(double*)(src + 224);
			_CSHSInsRspQryInvestorPosition.PositionCost = *(double*)(src + 232);
			_CSHSInsRspQryInvestorPosition.PositionProfit = *(double*)(src + 240);
			_CSHSInsRspQryInvestorPosition.CloseProfit = *(double*)(src + 248);
			_CSHSInsRspQryInvestorPosition.PositionProfitByDate = *(double*)(src + 256);
			_CSHSInsRspQryInvestorPosition.CloseProfitByDate = *(double*)(src + 264);
			_CSHSInsRspQryInvestorPosition.OptionsMarketValue = *(double*)(src + 272);
			// The next read after this string is the one byte at 361, so the text can span at most
			// the 81 bytes from 280 to 360.
			_CSHSInsRspQryInvestorPosition.UnderlyingInstrID = CCLRTools.PtrCharToString(src + 280);
			_CSHSInsRspQryInvestorPosition.CurrencyID = src[361];
			// Bytes 362 and 363 are skipped, so this int lands at 364 and the double after it at
			// 368.
			_CSHSInsRspQryInvestorPosition.TASPositionVolume = *(int*)(src + 364);
			_CSHSInsRspQryInvestorPosition.TASPositionCost = *(double*)(src + 368);
			// The three trailing strings start 32 bytes apart, at 376, 408 and 440. Nothing past
			// the start of the last one is read here.
			_CSHSInsRspQryInvestorPosition.ExchangeAccountID = CCLRTools.PtrCharToString(src + 376);
			_CSHSInsRspQryInvestorPosition.ProductAccountID = CCLRTools.PtrCharToString(src + 408);
			_CSHSInsRspQryInvestorPosition.ProductCombiID = CCLRTools.PtrCharToString(src + 440);
		}
		// The handler root is taken from byte 4 of the native SPI object and resolved through
		// GetManagedSpi. Passing the request number and last-reply flag unchanged lets the handler
		// group replies by request and see the final one.
		GetManagedSpi((ManagedSpiRoot*)((byte*)p + 4)).OnRspQryInvestorPosition(_CSHSInsRspQryInvestorPosition,_CSHSInsRspInfo,nRequestID,bIsLast);
	}

	/// <summary>
	/// Follows the same pattern as the position reply: error info first, then fund fields, then the
	/// call to the handler's trading-account method.
	/// </summary>
	unsafe internal static void OnRspQryTradingAccountNative(CCLRHSInsTraderSpi_impl* p ,CHSInsRspQryTradingAccountField* pRspQryTradingAccount,CHSInsRspInfoField* pRspInfo,int nRequestID,[MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField _CSHSInsRspInfo = null;
		if (pRspInfo != null)
		{
			_CSHSInsRspInfo = new CSHSInsRspInfoField();
			_CSHSInsRspInfo.ErrorID = *(int*)pRspInfo;
			_CSHSInsRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
		}
		CSHSInsRspQryTradingAccountField _CSHSInsRspQryTradingAccount = null;
		if (pRspQryTradingAccount != null)
		{
			// This record has only one string, at offset 0. Every money field is a double from 24
			// up to 232, 8 bytes apart, for example YdBalance at 24 and YdPositionMargin at 32.
			sbyte* src = (sbyte*)pRspQryTradingAccount;
			_CSHSInsRspQryTradingAccount = new CSHSInsRspQryTradingAccountField();
			_CSHSInsRspQryTradingAccount.AccountID = CCLRTools.PtrCharToString(src);
			_CSHSInsRspQryTradingAccount.YdBalance = *(double*)(src + 24);
			_CSHSInsRspQryTradingAccount.YdPositionMargin = *(double*)(src + 32);
			_CSHSInsRspQryTradingAccount.YdFundEquity = *(double*)(src + 40);
			_CSHSInsRspQryTradingAccount.YdWarrantMortgage = *(double*)(src + 48);
			_CSHSInsRspQryTradingAccount.FundEquity = *(double*)(src + 56);
			_CSHSInsRspQryTradingAccount.OptionsMarketValue = *(double*)(src + 64);
			_CSHSInsRspQryTradingAccount.Equity = *(double*)(src + 72);
			_CSHSInsRspQryTradingAccount.AvailableBalance = *(double*)(src + 80);
			_CSHSInsRspQryTradingAccount.WithdrawBalance = *(double*)(src + 88);
			_CSHSInsRspQryTradingAccount.Margin = *(double*)(src + 96);
			_CSHSInsRspQryTradingAccount.FrozenMargin = *(double*)(src + 104);
			_CSHSInsRspQryTradingAccount.ExerciseFrozenMargin = *(double*)(src + 112);
			_CSHSInsRspQryTradingAccount.RiskDegree = *(double*)(src + 120);
			_CSHSInsRspQryTradingAccount.Premium = *(double*)(src + 128);
			_CSHSInsRspQryTradingAccount.FrozenPremium = *(double*)(src + 136);
			_CSHSInsRspQryTradingAccount.Commission = *(double*)(src + 144);
			_CSHSInsRspQryTradingAccount.FrozenCommission = *(double*)(src + 152);
			_CSHSInsRspQryTradingAccount.CloseProfit = *(double*)(src + 160);
			_CSHSInsRspQryTradingAccount.PositionProfit = *(double*)(src + 168);
			_CSHSInsRspQryTradingAccount.CloseProfitByDate = *(double*)(src + 176);
			_CSHSInsRspQryTradingAccount.PositionProfitByDate = *(double*)(src + 184);
			_CSHSInsRspQryTradingAccount.Deposit = *(double*)(src + 192);
			_CSHSInsRspQryTradingAccount.Withdraw = *(double*)(src + 200);
			_CSHSInsRspQryTradingAccount.FundMortgage = *(double*)(src + 208);
			_CSHSInsRspQryTradingAccount.WarrantMortgage = *(double*)(src + 216);
			_CSHSInsRspQryTradingAccount.FrozenBalance = *(double*)(src + 224);
			_CSHSInsRspQryTradingAccount.UnFrozenBalance = *(double*)(src + 232);
			// The currency flag is one byte at 240. The next double starts at 248, the following
			// multiple of 8, so bytes 241 to 247 are not read.
			_CSHSInsRspQryTradingAccount.CurrencyID = src[240];
			_CSHSInsRspQryTradingAccount.HedgeRiskDegree = *(double*)(src + 248);
			_CSHSInsRspQryTradingAccount.ShUsedBuyQuota = *(double*)(src + 256);
			_CSHSInsRspQryTradingAccount.SzUsedBuyQuota = *(double*)(src + 264);
			_CSHSInsRspQryTradingAccount.ShAvailableBuyQuota = *(double*)(src + 272);
			_CSHSInsRspQryTradingAccount.SzAvailableBuyQuota = *(double*)(src + 280);
			_CSHSInsRspQryTradingAccount.AvailableSwapQuota = *(double*)(src + 288);
		}
		// The handler's trading-account method gets the copy, or null, along with the unchanged
		// request number and flag.
		GetManagedSpi((ManagedSpiRoot*)((byte*)p + 4)).OnRspQryTradingAccount(_CSHSInsRspQryTradingAccount,_CSHSInsRspInfo,nRequestID,bIsLast);
	}

	/// <summary>
	/// Copies one order record. Its many strings and flags make its offsets the longest chain in
	/// this group, so any layout change must shift every later offset to match.
	/// </summary>
	unsafe internal static void OnRspQryOrderNative(CCLRHSInsTraderSpi_impl* p ,CHSInsOrderField* pOrder,CHSInsRspInfoField* pRspInfo,int nRequestID,[MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField _CSHSInsRspInfo = null;
		if (pRspInfo != null)
		{
			_CSHSInsRspInfo = new CSHSInsRspInfoField();
			_CSHSInsRspInfo.ErrorID = *(int*)pRspInfo;
			_CSHSInsRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
		}
		CSHSInsOrderField _CSHSInsOrder = null;
		if (pOrder != null)
		{
			sbyte* src = (sbyte*)pOrder;
			_CSHSInsOrder = new CSHSInsOrderField();
			_CSHSInsOrder.AccountID = CCLRTools.PtrCharToString(src);
			// The system ID starts at 19 and the broker ID at 51, 32 bytes apart.
			_CSHSInsOrder.OrderSysID = CCLRTools.PtrCharToString(src + 19);
			_CSHSInsOrder.BrokerOrderID = CCLRTools.PtrCharToString(src + 51);
			// SessionID is an int at 84, and the order reference string begins right after it, at
			// 88.
			_CSHSInsOrder.SessionID = *(int*)(src + 84);
			_CSHSInsOrder.OrderRef = CCLRTools.PtrCharToString(src + 88);
			_CSHSInsOrder.ExchangeID = CCLRTools.PtrCharToString(src + 121);
			_CSHSInsOrder.InstrumentID = CCLRTools.PtrCharToString(src + 126);
			// The direction, offset and hedge flags occupy consecutive bytes 207 to 209. The order
			// price then starts at 216.
			_CSHSInsOrder.Direction = src[207];
			_CSHSInsOrder.OffsetFlag = src[208];
			_CSHSInsOrder.HedgeType = src[209];
			_CSHSInsOrder.OrderPrice = *(double*)(src + 216);
			_CSHSInsOrder.OrderVolume = *(int*)(src + 224);
			_CSHSInsOrder.OrderStatus = src[228];
			_CSHSInsOrder.TradeVolume = *(int*)(src + 232);
			_CSHSInsOrder.CancelVolume = *(int*)(src + 236);
			_CSHSInsOrder.TradePrice = *(double*)(src + 240);
			// Day and time fields are plain ints, stored as read with no conversion to date types.
			_CSHSInsOrder.TradingDay = *(int*)(src + 248);
			_CSHSInsOrder.InsertDate = *(int*)(src + 252);
			_CSHSInsOrder.InsertTime = *(int*)(src + 256);
			_CSHSInsOrder.ReportTime = *(int*)(src + 260);
			_CSHSInsOrder.CancelTime = *(int*)(src + 264);
			_CSHSInsOrder.OrderCommand = *(int*)(src + 268);
			_CSHSInsOrder.MinVolume = *(int*)(src + 272);
			_CSHSInsOrder.SpringPrice = *(double*)(src + 280);
			_CSHSInsOrder.SwapOrderFlag = src[288];
			_CSHSInsOrder.ForceCloseReason = src[289];
			// The error text starts at 290 and the next string at 546, which gives it 256 bytes.
			_CSHSInsOrder.ErrorMsg = CCLRTools.PtrCharToString(src + 290);
			_CSHSInsOrder.UnderlyingInstrID = CCLRTools.PtrCharToString(src + 546);
			// The one-byte order source at 627 sits between the underlying instrument at 546 and
			// the combination position ID at 628.
			_CSHSInsOrder.OrderSource = src[627];
			_CSHSInsOrder.CombPositionID = CCLRTools.PtrCharToString(src + 628);
			_CSHSInsOrder.ExchangeAccountID = CCLRTools.PtrCharToString(src + 661);
			_CSHSInsOrder.UserApplicationInfo = CCLRTools.PtrCharToString(src + 693);
			_CSHSInsOrder.ProductAccountID = CCLRTools.PtrCharToString(src + 725);
			_CSHSInsOrder.ProductCombiID = CCLRTools.PtrCharToString(src + 757);
		}
		// The handler's order-query method receives the copy, or null, with the request number and
		// flag.
		GetManagedSpi((ManagedSpiRoot*)((byte*)p + 4)).OnRspQryOrder(_CSHSInsOrder,_CSHSInsRspInfo,nRequestID,bIsLast);
	}

	/// <summary>
	/// Copies one trade record. After TradeID at 19, the order-related fields sit 32 bytes later
	/// than in the order record, for example SessionID at 116 instead of 84 and InstrumentID at 158
	/// instead of 126.
	/// </summary>
	unsafe internal static void OnRspQryTradeNative(CCLRHSInsTraderSpi_impl* p ,CHSInsTradeField* pTrade,CHSInsRspInfoField* pRspInfo,int nRequestID,[MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField _CSHSInsRspInfo = null;
		if (pRspInfo != null)
		{
			_CSHSInsRspInfo = new CSHSInsRspInfoField();
			_CSHSInsRspInfo.ErrorID = *(int*)pRspInfo;
			_CSHSInsRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
		}
		CSHSInsTradeField _CSHSInsTrade = null;
		if (pTrade != null)
		{
			sbyte* src = (sbyte*)pTrade;
			_CSHSInsTrade = new CSHSInsTradeField();
			_CSHSInsTrade.AccountID = CCLRTools.PtrCharToString(src);
			_CSHSInsTrade.TradeID = CCLRTools.PtrCharToString(src + 19);
			_CSHSInsTrade.OrderSysID = CCLRTools.PtrCharToString(src + 51);
			_CSHSInsTrade.BrokerOrderID = CCLRTools.PtrCharToString(src + 83);
			_CSHSInsTrade.SessionID = *(int*)(src + 116);
			_CSHSInsTrade.OrderRef = CCLRTools.PtrCharToString(src + 120);
			_CSHSInsTrade.ExchangeID = CCLRTools.PtrCharToString(src + 153);
			_CSHSInsTrade.InstrumentID = CCLRTools.PtrCharToString(src + 158);
			_CSHSInsTrade.Direction = src[239];
			_CSHSInsTrade.OffsetFlag = src[240];
			_CSHSInsTrade.HedgeType = src[241];
			// The volume at 244 is an int, and the price at 248 is a double starting on the next
			// multiple of 8.
			_CSHSInsTrade.TradeVolume = *(int*)(src + 244);
			_CSHSInsTrade.TradePrice = *(double*)(src + 248);
			_CSHSInsTrade.TradingDay = *(int*)(src + 256);
			_CSHSInsTrade.TotalTradeVolume = *(int*)(src + 260);
			_CSHSInsTrade.OrderPrice = *(double*)(src + 264);
			_CSHSInsTrade.OrderVolume = *(int*)(src + 272);
			_CSHSInsTrade.OrderStatus = src[276];
			// TradeDate and TradeTime are ints at 280 and 284. The commission double follows at
			// 288.
			_CSHSInsTrade.TradeDate = *(int*)(src + 280);
			_CSHSInsTrade.TradeTime = *(int*)(src + 284);
			_CSHSInsTrade.Commission = *(double*)(src + 288);
			_CSHSInsTrade.UnderlyingInstrID = CCLRTools.PtrCharToString(src + 296);
			_CSHSInsTrade.CombPositionID = CCLRTools.PtrCharToString(src + 377);
			_CSHSInsTrade.ExchangeAccountID = CCLRTools.PtrCharToString(src + 410);
			_CSHSInsTrade.CloseProfit = *(double*)(src + 448);
			_CSHSInsTrade.CloseProfitByDate = *(double*)(src + 456);
			_CSHSInsTrade.ProductAccountID = CCLRTools.PtrCharToString(src + 464);
			// ProductCombiID at 496 is 32 bytes after ProductAccountID at 464.
			_CSHSInsTrade.ProductCombiID = CCLRTools.PtrCharToString(src + 496);
		}
		// The handler's trade-query method receives the copy, or null, with the request number and
		// flag.
		GetManagedSpi((ManagedSpiRoot*)((byte*)p + 4)).OnRspQryTrade(_CSHSInsTrade,_CSHSInsRspInfo,nRequestID,bIsLast);
	}

	/// <summary>
	/// Copies one position detail record, which carries a serial number and a trade ID ahead of the
	/// instrument fields.
	/// </summary>
	unsafe internal static void OnRspQryInvestorPositionDetailNative(CCLRHSInsTraderSpi_impl* p ,CHSInsRspQryInvestorPositionDetailField* pRspQryInvestorPositionDetail,CHSInsRspInfoField* pRspInfo,int nRequestID,[MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField _CSHSInsRspInfo = null;
		if (pRspInfo != null)
		{
			_CSHSInsRspInfo = new CSHSInsRspInfoField();
			_CSHSInsRspInfo.ErrorID = *(int*)pRspInfo;
			_CSHSInsRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
		}
		CSHSInsRspQryInvestorPositionDetailField _CSHSInsRspQryInvestorPositionDetail = null;
		if (pRspQryInvestorPositionDetail != null)
		{
			sbyte* src = (sbyte*)pRspQryInvestorPositionDetail;
			_CSHSInsRspQryInvestorPositionDetail = new CSHSInsRspQryInvestorPositionDetailField();
			_CSHSInsRspQryInvestorPositionDetail.AccountID = CCLRTools.PtrCharToString(src);
			// Here an int follows the account ID directly at 20, right after account bytes 0 to
			// 19.
			_CSHSInsRspQryInvestorPositionDetail.SerialID = *(int*)(src + 20);
			_CSHSInsRspQryInvestorPositionDetail.TradeID = CCLRTools.PtrCharToString(src + 24);
			_CSHSInsRspQryInvestorPositionDetail.OpenDate = *(int*)(src + 56);
			_CSHSInsRspQryInvestorPositionDetail.ExchangeID = CCLRTools.PtrCharToString(src + 60);
			_CSHSInsRspQryInvestorPositionDetail.InstrumentID = CCLRTools.PtrCharToString(src + 65);
			// The direction and hedge bytes at 146 and 147 are followed by ints from 148, a
			// multiple of 4.
			_CSHSInsRspQryInvestorPositionDetail.Direction = src[146];
			_CSHSInsRspQryInvestorPositionDetail.HedgeType = src[147];
			_CSHSInsRspQryInvestorPositionDetail.YdPositionVolume = *(int*)(src + 148);
			_CSHSInsRspQryInvestorPositionDetail.CurrentPositionVolume = *(int*)(src + 152);
			_CSHSInsRspQryInvestorPositionDetail.TradeVolume = *(int*)(src + 156);
			_CSHSInsRspQryInvestorPositionDetail.PositionPrice = *(double*)(src + 160);
			_CSHSInsRspQryInvestorPositionDetail.Margin = *(double*)(src + 168);
			_CSHSInsRspQryInvestorPositionDetail.CloseProfitByDate = *(double*)(src + 176);
			_CSHSInsRspQryInvestorPositionDetail.TodayCloseVolume = *(int*)(src + 184);
			_CSHSInsRspQryInvestorPositionDetail.ArbitPositionID = CCLRTools.PtrCharToString(src + 188);
			_CSHSInsRspQryInvestorPositionDetail.LegID = *(double*)(src + 224);
			_CSHSInsRspQryInvestorPositionDetail.CombStrategyID = CCLRTools.PtrCharToString(src + 232);
			// The double at 248 follows the strategy string at 232, and the three trailing strings
			// start 32 bytes apart, at 256, 288 and 320.
			_CSHSInsRspQryInvestorPositionDetail.PreSettlementPrice = *(double*)(src + 248);
			_CSHSInsRspQryInvestorPositionDetail.ExchangeAccountID = CCLRTools.PtrCharToString(src + 256);
			_CSHSInsRspQryInvestorPositionDetail.ProductAccountID = CCLRTools.PtrCharToString(src + 288);
			_CSHSInsRspQryInvestorPositionDetail.ProductCombiID = CCLRTools.PtrCharToString(src + 320);
		}
		// The handler's position-detail method receives the copy, or null, with the request number
		// and flag.
		GetManagedSpi((ManagedSpiRoot*)((byte*)p + 4)).OnRspQryInvestorPositionDetail(_CSHSInsRspQryInvestorPositionDetail,_CSHSInsRspInfo,nRequestID,bIsLast);
	}

	/// <summary>
	/// Copies one exercise record. Its leading offsets match the order record: IDs at 19 and 51,
	/// session at 84, reference at 88, exchange at 121 and instrument at 126.
	/// </summary>
	unsafe internal static void OnRspQryExerciseNative(CCLRHSInsTraderSpi_impl* p ,CHSInsExerciseField* pExercise,CHSInsRspInfoField* pRspInfo,int nRequestID,[MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField _CSHSInsRspInfo = null;
		if (pRspInfo != null)
		{
			_CSHSInsRspInfo = new CSHSInsRspInfoField();
			_CSHSInsRspInfo.ErrorID = *(int*)pRspInfo;
			_CSHSInsRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
		}
		CSHSInsExerciseField _CSHSInsExercise = null;
		if (pExercise != null)
		{
			sbyte* src = (sbyte*)pExercise;
			_CSHSInsExercise = new CSHSInsExerciseField();
			_CSHSInsExercise.AccountID = CCLRTools.PtrCharToString(src);
			_CSHSInsExercise.ExerciseOrderSysID = CCLRTools.PtrCharToString(src + 19);
			_CSHSInsExercise.BrokerOrderID = CCLRTools.PtrCharToString(src + 51);
			_CSHSInsExercise.SessionID = *(int*)(src + 84);
			_CSHSInsExercise.ExerciseRef = CCLRTools.PtrCharToString(src + 88);
			_CSHSInsExercise.ExchangeID = CCLRTools.PtrCharToString(src + 121);
			_CSHSInsExercise.InstrumentID = CCLRTools.PtrCharToString(src + 126);
			// Hedge and exercise type are single bytes at 207 and 208. The volume int starts at
			// 212, the next multiple of 4.
			_CSHSInsExercise.HedgeType = src[207];
			_CSHSInsExercise.ExerciseType = src[208];
			_CSHSInsExercise.OrderVolume = *(int*)(src + 212);
			_CSHSInsExercise.OrderStatus = src[216];
			_CSHSInsExercise.InsertDate = *(int*)(src + 220);
			_CSHSInsExercise.InsertTime = *(int*)(src + 224);
			// The error text spans 228 to 483, 256 bytes, before the underlying instrument at 484.
			_CSHSInsExercise.ErrorMsg = CCLRTools.PtrCharToString(src + 228);
			_CSHSInsExercise.UnderlyingInstrID = CCLRTools.PtrCharToString(src + 484);
			_CSHSInsExercise.OrderSource = src[565];
			_CSHSInsExercise.CloseFlag = src[566];
			_CSHSInsExercise.OffsetFlag = src[567];
			// The two pre-frozen amounts are doubles at 568 and 576. They follow three one-byte
			// flags at 565 to 567.
			_CSHSInsExercise.ExercisePreFrozenMargin = *(double*)(src + 568);
			_CSHSInsExercise.ExercisePreFrozenCommission = *(double*)(src + 576);
		}
		// The handler's exercise-query method receives the copy, or null, with the request number
		// and flag.
		GetManagedSpi((ManagedSpiRoot*)((byte*)p + 4)).OnRspQryExercise(_CSHSInsExercise,_CSHSInsRspInfo,nRequestID,bIsLast);
	}

	/// <summary>
	/// Copies one lock record. It has no instrument ID, only the underlying instrument at 94.
	/// </summary>
	unsafe internal static void OnRspQryLockNative(CCLRHSInsTraderSpi_impl* p ,CHSInsLockField* pLock,CHSInsRspInfoField* pRspInfo,int nRequestID,[MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField _CSHSInsRspInfo = null;
		if (pRspInfo != null)
		{
			_CSHSInsRspInfo = new CSHSInsRspInfoField();
			_CSHSInsRspInfo.ErrorID = *(int*)pRspInfo;
			_CSHSInsRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
		}
		CSHSInsLockField _CSHSInsLock = null;
		if (pLock != null)
		{
			sbyte* src = (sbyte*)pLock;
			_CSHSInsLock = new CSHSInsLockField();
			_CSHSInsLock.AccountID = CCLRTools.PtrCharToString(src);
			_CSHSInsLock.LockOrderSysID = CCLRTools.PtrCharToString(src + 19);
			// SessionID sits at 52 here rather than 84, because only one ID string, spanning 19 to
			// 51, precedes it.
			_CSHSInsLock.SessionID = *(int*)(src + 52);
			_CSHSInsLock.LockRef = CCLRTools.PtrCharToString(src + 56);
			_CSHSInsLock.ExchangeID = CCLRTools.PtrCharToString(src + 89);
			_CSHSInsLock.UnderlyingInstrID = CCLRTools.PtrCharToString(src + 94);
			_CSHSInsLock.LockType = src[175];
			_CSHSInsLock.OrderVolume = *(int*)(src + 176);
			_CSHSInsLock.OrderStatus = src[180];
			_CSHSInsLock.TradingDay = *(int*)(src + 184);
			_CSHSInsLock.InsertTime = *(int*)(src + 188);
			// The error text starts at 192, and the order source byte is read 256 bytes later, at
			// 448.
			_CSHSInsLock.ErrorMsg = CCLRTools.PtrCharToString(src + 192);
			_CSHSInsLock.OrderSource = src[448];
		}
		// The handler's lock-query method receives the copy, or null, with the request number and
		// flag.
		GetManagedSpi((ManagedSpiRoot*)((byte*)p + 4)).OnRspQryLock(_CSHSInsLock,_CSHSInsRspInfo,nRequestID,bIsLast);
	}

	/// <summary>
	/// Copies one combination action record. Here the session int comes right after the account ID
	/// at 20, ahead of the reference and ID strings.
	/// </summary>
	unsafe internal static void OnRspQryCombActionNative(CCLRHSInsTraderSpi_impl* p ,CHSInsCombActionField* pCombAction,CHSInsRspInfoField* pRspInfo,int nRequestID,[MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField _CSHSInsRspInfo = null;
		if (pRspInfo != null)
		{
			_CSHSInsRspInfo = new CSHSInsRspInfoField();
			_CSHSInsRspInfo.ErrorID = *(int*)pRspInfo;
			_CSHSInsRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
		}
		CSHSInsCombActionField _CSHSInsCombAction = null;
		if (pCombAction != null)
		{
			sbyte* src = (sbyte*)pCombAction;
			_CSHSInsCombAction = new CSHSInsCombActionField();
			_CSHSInsCombAction.AccountID = CCLRTools.PtrCharToString(src);
			_CSHSInsCombAction.SessionID = *(int*)(src + 20);
			// ComOrderRef at 24 and CombOrderSysID at 57 give the reference 33 bytes.
			_CSHSInsCombAction.ComOrderRef = CCLRTools.PtrCharToString(src + 24);
			_CSHSInsCombAction.CombOrderSysID = CCLRTools.PtrCharToString(src + 57);
			_CSHSInsCombAction.CombPositionID = CCLRTools.PtrCharToString(src + 89);
			_CSHSInsCombAction.ExchangeID = CCLRTools.PtrCharToString(src + 122);
			_CSHSInsCombAction.InstrumentID = CCLRTools.PtrCharToString(src + 127);
			// The strategy ID starts at 208 and the direction byte at 217, which leaves 9 bytes
			// for the strategy ID.
			_CSHSInsCombAction.CombStrategyID = CCLRTools.PtrCharToString(src + 208);
			_CSHSInsCombAction.Direction = src[217];
			_CSHSInsCombAction.CombDirection = src[218];
			_CSHSInsCombAction.HedgeType = src[219];
			_CSHSInsCombAction.OrderVolume = *(int*)(src + 220);
			// The margin double is at 224, a multiple of 8, after the volume int at 220.
			_CSHSInsCombAction.PositionMargin = *(double*)(src + 224);
			_CSHSInsCombAction.OrderStatus = src[232];
			_CSHSInsCombAction.TradingDay = *(int*)(src + 236);
			_CSHSInsCombAction.InsertDate = *(int*)(src + 240);
			_CSHSInsCombAction.InsertTime = *(int*)(src + 244);
			_CSHSInsCombAction.ErrorMsg = CCLRTools.PtrCharToString(src + 248);
			_CSHSInsCombAction.OrderSource = src[504];
			// This record carries two hedge type bytes: HedgeType at 219 and SecondHedgeType at
			// 505.
			_CSHSInsCombAction.SecondHedgeType = src[505];
		}
		// The handler's combination-action method receives the copy, or null, with the request
		// number and flag.
		GetManagedSpi((ManagedSpiRoot*)((byte*)p + 4)).OnRspQryCombAction(_CSHSInsCombAction,_CSHSInsRspInfo,nRequestID,bIsLast);
	}

	/// <summary>
	/// Copies one combination position record. Its strings are followed by hedge and direction
	/// bytes, volume ints, a margin double and a second hedge byte.
	/// </summary>
	unsafe internal static void OnRspQryCombActionPositionNative(CCLRHSInsTraderSpi_impl* p ,CHSInsRspQryCombActionPositionField* pRspQryCombActionPosition,CHSInsRspInfoField* pRspInfo,int nRequestID,[MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField _CSHSInsRspInfo = null;
		if (pRspInfo != null)
		{
			_CSHSInsRspInfo = new CSHSInsRspInfoField();
			_CSHSInsRspInfo.ErrorID = *(int*)pRspInfo;
			_CSHSInsRspInfo.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)pRspInfo + 4);
		}
		CSHSInsRspQryCombActionPositionField _CSHSInsRspQryCombActionPosition = null;
		if (pRspQryCombActionPosition != null)
		{
			sbyte* src = (sbyte*)pRspQryCombActionPosition;
			_CSHSInsRspQryCombActionPosition = new CSHSInsRspQryCombActionPositionField();
			_CSHSInsRspQryCombActionPosition.AccountID = CCLRTools.PtrCharToString(src);
			_CSHSInsRspQryCombActionPosition.CombPositionID = CCLRTools.PtrCharToString(src + 19);
			_CSHSInsRspQryCombActionPosition.ExchangeID = CCLRTools.PtrCharToString(src + 52);
			_CSHSInsRspQryCombActionPosition.InstrumentID = CCLRTools.PtrCharToString(src + 57);
			_CSHSInsRspQryCombActionPosition.CombStrategyID = CCLRTools.PtrCharToString(src + 138);
			// In this record the hedge byte at 147 comes before the direction byte at 148, the
			// reverse of the other records.
			_CSHSInsRspQryCombActionPosition.HedgeType = src[147];
			_CSHSInsRspQryCombActionPosition.Direction = src[148];
			_CSHSInsRspQryCombActionPosition.YdPositionVolume = *(int*)(src + 152);
			_CSHSInsRspQryCombActionPosition.AvailablePositionVolume = *(int*)(src + 156);
			_CSHSInsRspQryCombActionPosition.TotalCombVolume = *(int*)(src + 160);
			_CSHSInsRspQryCombActionPosition.TotalSplitVolume = *(int*)(src + 164);
			_CSHSInsRspQryCombActionPosition.PositionMargin = *(double*)(src + 168);
			_CSHSInsRspQryCombActionPosition.OpenDate = *(int*)(src + 176);
			// SecondHedgeType is the single byte at 180, right after the open-date int at 176 to
			// 179.
			_CSHSInsRspQryCombActionPosition.SecondHedgeType = src[180];
		}
		// The handler's combination-position method receives the copy, or null, with the request
		// number and flag.
		GetManagedSpi((ManagedSpiRoot*)((byte*)p + 4)).OnRspQryCombActionPosition(_CSHSInsRspQryCombActionPosition,_CSHSInsRspInfo,nRequestID,bIsLast);
	}
}
#endregion
