// Stand-in for the native trading and market-data SDK behind the C++/CLI bridges (001, 002, 011): the vendor's native libraries and gateway cannot be had here.
using System.Collections.Generic;

namespace HSInsSDK
{
	public enum GwSide { Buy, Sell }
	public enum GwOffset { Open, Close }
	public enum GwOrderStatus { Queued, Filled, Cancelled, Rejected }

	/// <summary>Kinds of state a query can ask for; None answers with no rows. Underlyings: the long positions of instruments options are written on. Locks: the granted lock and unlock orders. Exercises, Assignments (of the account's short positions) and CoveredShorts (per underlying): SimGateway.Exercise.cs.</summary>
	public enum GwQuery { None, Orders, Trades, Positions, Account, Instruments, Quotes, CombPositions, Underlyings, Locks, Exercises, Assignments, CoveredShorts }

	public sealed class GwQuote
	{
		public string ExchangeID;
		public string InstrumentID;
		public double LastPrice;
		public double PreClosePrice;
		public double PreSettlementPrice;
		public double BidPrice;
		public int BidVolume;
		public double AskPrice;
		public int AskVolume;
		public int Volume;
		public int TradingDay;
		public int UpdateTime;
		/// <summary>The day's price limits (0: none); a limit order outside them is refused.</summary>
		public double UpLimit;
		public double DownLimit;
		/// <summary>The book's five levels, best first (the first is BidPrice/BidVolume and AskPrice/AskVolume).</summary>
		public double[] BidPrices;
		public int[] BidVolumes;
		public double[] AskPrices;
		public int[] AskVolumes;

		internal GwQuote Copy() => (GwQuote)MemberwiseClone();
	}

	public sealed class GwInstrument
	{
		public string ExchangeID;
		public string InstrumentID;
		public string InstrumentName;
		/// <summary>The SDK's product type code (0 for a stock option).</summary>
		public sbyte ProductType;
		public double PriceTick = 0.0001;
		public int VolumeMultiple = 1;
		/// <summary>Smallest order volume (shares a hand).</summary>
		public int LotSize = 1;
		/// <summary>Strike of an option (0: not an option); Put tells a put from a call.</summary>
		public double StrikePrice;
		public bool Put;
		public string UnderlyingID;
		/// <summary>Expiry (yyyymmdd) of an option, 0 for others.</summary>
		public int ExpireDate;
	}

	public sealed class GwOrderRequest
	{
		public string AccountID;
		public string ExchangeID;
		public string InstrumentID;
		public GwSide Side;
		public GwOffset Offset;
		/// <summary>A close of a combined position's leg (the program's offset '6'): the combined position's id.</summary>
		public string CombPositionID;
		public double Price;
		public int Volume;
		/// <summary>True for a market order: it trades at the opposite side of the quote.</summary>
		public bool Market;
		public string OrderRef;
		/// <summary>Covered (hedge '4'): a call written on locked shares of its underlying, or the close of one.</summary>
		public bool Covered;
	}

	public sealed class GwOrder
	{
		public string OrderSysID;
		public string OrderRef;
		public string AccountID;
		public string ExchangeID;
		public string InstrumentID;
		public GwSide Side;
		public GwOffset Offset;
		public string CombPositionID;
		public double Price;
		public bool Market;
		public int Volume;
		public int TradedVolume;
		public GwOrderStatus Status;
		public int FrontID;
		public int SessionID;
		public int InsertDate;
		public int InsertTime;
		public string StatusMsg;
		public bool Covered;

		internal GwOrder Copy() => (GwOrder)MemberwiseClone();
	}

	public sealed class GwTrade
	{
		public string TradeID;
		public string OrderSysID;
		public string OrderRef;
		public int SessionID;
		public string AccountID;
		public string ExchangeID;
		public string InstrumentID;
		public GwSide Side;
		public GwOffset Offset;
		public double Price;
		public int Volume;
		public int TradeDate;
		public int TradeTime;
		public bool Covered;
	}

	public sealed class GwPosition
	{
		public string AccountID;
		public string ExchangeID;
		public string InstrumentID;
		/// <summary>Buy for a long position, Sell for a short one.</summary>
		public GwSide Side;
		public int Volume;
		public int TodayVolume;
		public double OpenCost;
		/// <summary>Volume held in combined positions (not free to close or combine again).</summary>
		public int Combined;
		/// <summary>Shares of an underlying locked for covered calls (not free to sell or lock again).</summary>
		public int Locked;
		/// <summary>Volume held by exercises (or abandons) not yet settled.</summary>
		public int Exercising;
		/// <summary>A covered short (written on locked shares): kept apart from an uncovered short of the same option.</summary>
		public bool Covered;
		/// <summary>Volume neither combined, locked nor exercising.</summary>
		public int Free => Volume - Combined - Locked - Exercising;

		internal GwPosition Copy() => (GwPosition)MemberwiseClone();
	}

	/// <summary>A combined position: the same volume of each leg position, held together under a strategy.</summary>
	public sealed class GwCombPosition
	{
		public string AccountID;
		public string ExchangeID;
		/// <summary>The legs' instruments joined by '&amp;'.</summary>
		public string InstrumentID;
		public string CombStrategyID;
		public string CombPositionID;
		public sbyte HedgeType;
		public sbyte Direction;
		public int Volume;
		public int TotalCombVolume;
		public int TotalSplitVolume;
		internal List<GwPosition> Legs;

		internal GwCombPosition Copy() => (GwCombPosition)MemberwiseClone();
	}

	/// <summary>A granted lock (Unlock false) or unlock of shares of an underlying.</summary>
	public sealed class GwLock
	{
		public string LockOrderSysID;
		public string AccountID;
		public string ExchangeID;
		public string InstrumentID;
		public bool Unlock;
		public int Volume;
		public int InsertDate;
		public int InsertTime;
	}

	/// <summary>A combine (Split false) of the free volume of the legs in InstrumentID, or a split of CombPositionID.</summary>
	public sealed class GwCombRequest
	{
		public string ExchangeID;
		public string InstrumentID;
		public string CombStrategyID;
		public string CombPositionID;
		public bool Split;
		public int Volume;
		public sbyte HedgeType;
		public sbyte Direction;
	}

	public sealed class GwAccount
	{
		public string AccountID;
		public string Password;
		public double PreBalance;
		public double CloseProfit;
		public double PositionCost;
		public double FrozenCash;
		/// <summary>Cash paid in (put) or out (call) by exercises, settled at once.</summary>
		public double ExerciseCash;
		/// <summary>Cash moved in (positive) or out by bank and speed transfers.</summary>
		public double TransferCash;
		public double Available => PreBalance + CloseProfit + ExerciseCash + TransferCash - PositionCost - FrozenCash;
		public double Balance => PreBalance + CloseProfit + ExerciseCash + TransferCash;

		internal GwAccount Copy() => (GwAccount)MemberwiseClone();
	}

	public sealed class GwLoginInfo
	{
		public string AccountID;
		public int TradingDay;
		public int FrontID;
		public int SessionID;
		public string MaxOrderRef;
		/// <summary>The trading day before TradingDay, and whether its bill has been confirmed.</summary>
		public int PreTradingDay;
		public bool BillConfirmed;
	}

	/// <summary>Error codes of the simulated gateway and their texts.</summary>
	public static partial class GwError
	{
		public const int None = 0;
		public const int NotConnected = -1;
		public const int NotLoggedIn = -2;
		public const int BadPassword = 1001;
		public const int OrderNotFound = 1002;
		public const int OrderFinished = 1003;
		public const int BadVolume = 1004;
		public const int BadPrice = 1005;
		public const int NoQuote = 1006;
		public const int NoPosition = 1007;
		public const int NoFunds = 1008;
		public const int NotAnOption = 1009;
		public const int NoAccount = 1010;
		public const int OutOfLimits = 1011;
		public const int NoInstrument = 1012;
		public const int NoLockVolume = 1013;
		public const int NoCoverVolume = 1014;

		static readonly Dictionary<int, string> texts = new Dictionary<int, string>
		{
			{ None, "OK" },
			{ NotConnected, "not connected to the gateway" },
			{ NotLoggedIn, "not logged in" },
			{ BadPassword, "wrong password" },
			{ OrderNotFound, "order not found" },
			{ OrderFinished, "order already finished" },
			{ BadVolume, "volume must be positive" },
			{ BadPrice, "limit price must be positive" },
			{ NoQuote, "no quote for a market order" },
			{ NoPosition, "not enough position to close" },
			{ NoFunds, "not enough available funds" },
			{ NotAnOption, "not an option with a strike" },
			{ NoAccount, "no such account" },
			{ OutOfLimits, "price outside the day's limits" },
			{ NoInstrument, "no such instrument" },
			{ NoLockVolume, "not enough shares to lock or unlock" },
			{ NoCoverVolume, "not enough locked shares to cover" },
		};

		public static string Message(int code) => texts.TryGetValue(code, out var text) ? text : "error " + code;
	}
}
