// Native structs of the SDK, with only the members the decompiled glue reads (not the native layout).

internal unsafe struct CHSInsClientNoticeField
{
	/// <summary>
	/// Each fixed sbyte[256] member is an inline 256-byte character buffer, not a reference: the
	/// struct carries the text itself, and reading it needs an unsafe context, with a fixed
	/// statement when the struct sits on the heap.
	/// </summary>
	public fixed sbyte AccountID[256];
	public fixed sbyte MsgBody[256];
	/// <summary>
	/// Date and time come as separate int members, not one DateTime, so a caller combines them
	/// itself.
	/// </summary>
	public int MsgDate;
	public int MsgTime;
	public fixed sbyte MsgTitle[256];
	/// <summary>
	/// One byte, so it holds a single character code such as (sbyte)'0', not text.
	/// </summary>
	public sbyte MsgType;
}

/// <summary>
/// Members run in alphabetical order, so the five price levels are split: ask prices and volumes
/// first, bid ones further down. The three 256-byte buffers alone make the struct at least 768
/// bytes, so passing it by value copies all of that, while a pointer does not.
/// </summary>
internal unsafe struct CHSInsDepthMarketDataField
{
	public double AskPrice1;
	public double AskPrice2;
	public double AskPrice3;
	public double AskPrice4;
	public double AskPrice5;
	public int AskVolume1;
	public int AskVolume2;
	public int AskVolume3;
	public int AskVolume4;
	public int AskVolume5;
	public double AuctionPrice;
	public double AveragePrice;
	public double BidPrice1;
	public double BidPrice2;
	public double BidPrice3;
	public double BidPrice4;
	public double BidPrice5;
	public int BidVolume1;
	public int BidVolume2;
	public int BidVolume3;
	public int BidVolume4;
	public int BidVolume5;
	public double ClosePrice;
	public double CurrDelta;
	public fixed sbyte ExchangeID[256];
	public double HighestPrice;
	public double IOPV;
	public fixed sbyte InstrumentID[256];
	public sbyte InstrumentTradeStatus;
	public double LastPrice;
	public double LowerLimitPrice;
	public double LowestPrice;
	/// <summary>
	/// Volumes and open interest are int, so counts above 2,147,483,647 cannot be held; prices and
	/// TradeBalance are double.
	/// </summary>
	public int OpenInterest;
	public double OpenPrice;
	public fixed sbyte OpenRestriction[256];
	public double PreClosePrice;
	public double PreDelta;
	public int PreOpenInterest;
	public double PreSettlementPrice;
	public int SendingTime;
	public double SettlementPrice;
	public double TradeBalance;
	public int TradeVolume;
	public int TradingDay;
	public int UpdateTime;
	public double UpperLimitPrice;
}

/// <summary>
/// Two one-byte codes sit beside three 256-byte identifiers.
/// </summary>
internal unsafe struct CHSInsInstrumentStatusField
{
	public fixed sbyte ExchangeID[256];
	public fixed sbyte InstrumentID[256];
	public sbyte InstrumentTradeStatus;
	public fixed sbyte ProductID[256];
	public sbyte TradingFlag;
}

/// <summary>
/// Every member is a scalar: identifiers such as AccountID and InstrumentID are one sbyte each
/// here, so nothing needs pinning. Each Ask member has a Bid member of the same type.
/// </summary>
internal unsafe struct CHSInsOptQuoteField
{
	public sbyte AccountID;
	public sbyte AskBrokerOrderID;
	public int AskCancelVolume;
	public sbyte AskOffsetFlag;
	public double AskOrderPrice;
	public sbyte AskOrderStatus;
	public int AskOrderVolume;
	public double AskTradePrice;
	public int AskTradeVolume;
	public sbyte BidBrokerOrderID;
	public int BidCancelVolume;
	public sbyte BidOffsetFlag;
	public double BidOrderPrice;
	public sbyte BidOrderStatus;
	public int BidOrderVolume;
	public double BidTradePrice;
	public int BidTradeVolume;
	public sbyte ErrorMsg;
	public sbyte ExchangeID;
	public sbyte ForQuoteSysID;
	public int InsertDate;
	public int InsertTime;
	public sbyte InstrumentID;
	public sbyte OrderStatus;
	public sbyte QuoteBrokerID;
	public sbyte QuoteRef;
	public int ReportTime;
	public int SessionID;
	public int TradingDay;
	public sbyte UnderlyingInstrID;
}

internal unsafe struct CHSInsOptionSelfCloseField
{
	public sbyte AccountID;
	public sbyte BrokerOrderID;
	public sbyte ErrorMsg;
	public sbyte ExchangeID;
	public sbyte InstrumentID;
	public sbyte OrderStatus;
	public int OrderVolume;
	public sbyte SelfCloseType;
	public sbyte SetSelfCloseType;
}

/// <summary>
/// Like the struct above, all members are scalars, and Ask and Bid members pair up by name and
/// type.
/// </summary>
internal unsafe struct CHSInsQuoteField
{
	public sbyte AccountID;
	public sbyte AskBrokerOrderID;
	public sbyte AskHedgeType;
	public sbyte AskOffsetFlag;
	public double AskOrderPrice;
	public sbyte AskOrderRef;
	public sbyte AskOrderSysID;
	public int AskOrderVolume;
	public sbyte BidBrokerOrderID;
	public sbyte BidHedgeType;
	public sbyte BidOffsetFlag;
	public double BidOrderPrice;
	public sbyte BidOrderRef;
	public sbyte BidOrderSysID;
	public int BidOrderVolume;
	public sbyte ErrorMsg;
	public sbyte ExchangeID;
	public sbyte ForQuoteSysID;
	public int InsertDate;
	public int InsertTime;
	public sbyte InstrumentID;
	public sbyte OrderStatus;
	public sbyte QuoteBrokerID;
	public sbyte QuoteRef;
	public sbyte QuoteSysID;
	public int ReportTime;
	public int SessionID;
	public sbyte TopOrderType;
	public int TradingDay;
}

/// <summary>
/// Only the serial is kept; FundTrans builds the managed counterpart from the serial the speed
/// transfer hands back.
/// </summary>
internal unsafe struct CHSInsRspFundTransField
{
	public int FundTransSerialID;
}

/// <summary>
/// CSolsaRio.RspInfo builds a managed record with these same two members, ErrorID and ErrorMsg.
/// </summary>
internal unsafe struct CHSInsRspInfoField
{
	public int ErrorID;
	public fixed sbyte ErrorMsg[256];
}

/// <summary>
/// Holds two one-byte direction codes, Direction and SecondDirection, alongside four 256-byte
/// identifiers.
/// </summary>
internal unsafe struct CHSInsRspQryCombActionInstrumentField
{
	public fixed sbyte AccountID[256];
	public int CombMarginCoeff;
	public fixed sbyte CombStrategyID[256];
	public sbyte Direction;
	public fixed sbyte ExchangeID[256];
	public fixed sbyte InstrumentID[256];
	public int PriorityLevel;
	public sbyte SecondDirection;
}

/// <summary>
/// Each charge comes as an amount and a matching Ratio member of type double.
/// </summary>
internal unsafe struct CHSInsRspQryCommissionField
{
	public sbyte AccountID;
	public sbyte ExchangeID;
	public double ExerciseCommission;
	public double ExerciseCommissionRatio;
	public sbyte InstrumentID;
	public double LongCloseCommission;
	public double LongCloseCommissionRatio;
	public double LongCloseTodayCommission;
	public double LongCloseTodayCommissionRatio;
	public double LongOpenCommission;
	public double LongOpenCommissionRatio;
	public sbyte ProductType;
	public double ShortCloseCommission;
	public double ShortCloseCommissionRatio;
	public double ShortCloseTodayCommission;
	public double ShortCloseTodayCommissionRatio;
	public double ShortOpenCommission;
	public double ShortOpenCommissionRatio;
	public double StockValue;
	public double TradeValueRatio;
	public sbyte UnderlyingInstrID;
}

/// <summary>
/// ToCoveredShort fills the managed record's estimate as locked minus covering: 1000 locked and 600
/// covering give 400.
/// </summary>
internal unsafe struct CHSInsRspQryCoveredShortField
{
	public sbyte AccountID;
	public int CoveredEstimateShortVolume;
	public int CoveredLockVolume;
	public int CoveredShortVolume;
	public sbyte ExchangeID;
	public sbyte MsgContent;
	public sbyte UnderlyingInstrID;
}

/// <summary>
/// Two 256-byte buffers, so 512 bytes of text.
/// </summary>
internal unsafe struct CHSInsRspQryExchangeField
{
	public fixed sbyte ExchangeID[256];
	public fixed sbyte ExchangeName[256];
}

internal unsafe struct CHSInsRspQryExchangeRateField
{
	public sbyte AccountID;
	public double ExchangeRate;
	public sbyte FromCurrencyID;
	public int FromCurrencyUnit;
	public sbyte ToCurrencyID;
}

internal unsafe struct CHSInsRspQryExchangeTimeField
{
	public int CurrTime;
	public int DiffTime;
	public fixed sbyte ExchangeID[256];
}

/// <summary>
/// ToAssignments sums SettlementBalance as strike times delivery per row: strike 2.5 with
/// deliveries of 10000 and 5000 gives 37,500.
/// </summary>
internal unsafe struct CHSInsRspQryExerciseAssignField
{
	public sbyte AccountID;
	public int DeliveryVolume;
	public sbyte ExchangeID;
	public double ExerciseFrozenBalance;
	public double ExercisePrice;
	public int ExerciseVolume;
	public sbyte InstrumentID;
	public sbyte OptionsType;
	public sbyte PositionType;
	public double SettlementBalance;
	public sbyte UnderlyingInstrID;
}

/// <summary>
/// ToFundFlow fills the managed counterpart with outgoing money negated: a 500 withdrawal reads
/// -500.
/// </summary>
internal unsafe struct CHSInsRspQryFundFlowField
{
	public fixed sbyte AccountID[256];
	public fixed sbyte BusinessName[256];
	public int CurrDate;
	public int CurrTime;
	public sbyte CurrencyID;
	public int FundSerialID;
	public double OccurBalance;
	public double PostBalance;
	public fixed sbyte Remarks[256];
	public int TradingDay;
}

/// <summary>
/// Volume limits and VolumeMultiple are int, PriceTick is double, and the identifiers are single
/// sbyte values.
/// </summary>
internal unsafe struct CHSInsRspQryInstrumentField
{
	public int BeginDeliveryDate;
	public int BeginExerciseDate;
	public sbyte CombType;
	public sbyte CurrencyID;
	public int EndDeliveryDate;
	public int EndExerciseDate;
	public sbyte ExchangeID;
	public double ExercisePrice;
	public int ExpireDate;
	public sbyte InstrumentEngName;
	public sbyte InstrumentID;
	public sbyte InstrumentName;
	public int MarketDate;
	public int MaxLimitOrderVolume;
	public int MaxMarketOrderVolume;
	public int MinLimitOrderVolume;
	public int MinMarketOrderVolume;
	public sbyte OptionsType;
	public double PriceTick;
	public sbyte ProductID;
	public sbyte ProductType;
	public sbyte TradingFlag;
	public sbyte UnderlyingInstrID;
	public int VolumeMultiple;
}

/// <summary>
/// Every member is one sbyte.
/// </summary>
internal unsafe struct CHSInsRspQryInvestorInfoField
{
	public sbyte AccountID;
	public sbyte Address;
	public sbyte IdentifiedCardNo;
	public sbyte IdentifiedCardType;
	public sbyte Telephone;
	public sbyte UserName;
}

internal unsafe struct CHSInsRspQryInvestorPositionCombineField
{
	public sbyte AccountID;
	public sbyte Direction;
	public sbyte ExchangeID;
	public sbyte HedgeType;
	public sbyte InstrumentID;
	public double PositionMargin;
	public int PositionVolume;
}

internal unsafe struct CHSInsRspQryMarginField
{
	public sbyte AccountID;
	public sbyte ExchangeID;
	public sbyte HedgeType;
	public sbyte InstrumentID;
	public double LongMargin;
	public double LongMarginRatio;
	public double ShortMargin;
	public double ShortMarginRatio;
	public sbyte UnderlyingInstrID;
}

internal unsafe struct CHSInsRspQryOptOffsetResultField
{
	public sbyte AccountID;
	public sbyte ExchangeID;
	public sbyte InstrumentID;
	public int OrderVolume;
	public sbyte SelfCloseType;
}

/// <summary>
/// Four 256-byte buffers sit among the numeric limits, units and dates.
/// </summary>
internal unsafe struct CHSInsRspQryOptUnderlyField
{
	public int BuyUnit;
	public sbyte CurrencyID;
	public int DelistDate;
	public fixed sbyte ExchangeID[256];
	public double LowerLimitPrice;
	public int MarketBuyUnit;
	public int MarketDate;
	public int MarketSellUnit;
	public double PriceTick;
	public int SellUnit;
	public int UnderlyingHighAmount;
	public fixed sbyte UnderlyingInstrID[256];
	public int UnderlyingLowAmount;
	public int UnderlyingMarketHighAmount;
	public int UnderlyingMarketLowAmount;
	public fixed sbyte UnderlyingName[256];
	public sbyte UnderlyingStatus;
	public fixed sbyte UnderlyingType[256];
	public int UnderlyingValidDate;
	public int UpdateType;
	public double UpperLimitPrice;
	public int VolumeMultiple;
}

/// <summary>
/// Levels are split alphabetically as in the depth struct, with three 256-byte buffers.
/// </summary>
internal unsafe struct CHSInsRspQrySecuDepthMarketField
{
	public double AskPrice1;
	public double AskPrice2;
	public double AskPrice3;
	public double AskPrice4;
	public double AskPrice5;
	public int AskVolume1;
	public int AskVolume2;
	public int AskVolume3;
	public int AskVolume4;
	public int AskVolume5;
	public double BidPrice1;
	public double BidPrice2;
	public double BidPrice3;
	public double BidPrice4;
	public double BidPrice5;
	public int BidVolume1;
	public int BidVolume2;
	public int BidVolume3;
	public int BidVolume4;
	public int BidVolume5;
	public fixed sbyte ExchangeID[256];
	public double HighestPrice;
	public double LastPrice;
	public double LowestPrice;
	public double OpenPrice;
	public double TradeBalance;
	public int TradeVolume;
	public fixed sbyte UnderlyingInstrID[256];
	public fixed sbyte UnderlyingName[256];
	public double UnderlyingPreClosePrice;
}

/// <summary>
/// Four 256-byte buffers make 1024 bytes; ToBankAccount sets the managed record's currency to Rmb.
/// </summary>
internal unsafe struct CHSInsRspQueryBankAccountField
{
	public fixed sbyte AccountID[256];
	public fixed sbyte BankAccountID[256];
	public fixed sbyte BankID[256];
	public fixed sbyte BankName[256];
	public sbyte CurrencyID;
}

internal unsafe struct CHSInsRspQueryBankBalanceField
{
	public fixed sbyte AccountID[256];
	public int TransferSerialID;
}

/// <summary>
/// In Transfer, a request's TransferType of '1' means bank to account.
/// </summary>
internal unsafe struct CHSInsRspTransferField
{
	public fixed sbyte AccountID[256];
	public fixed sbyte BankID[256];
	public sbyte CurrencyID;
	public double OccurBalance;
	public fixed sbyte TransferOccasion[256];
	public int TransferSerialID;
	public sbyte TransferType;
}

/// <summary>
/// Six 256-byte buffers make at least 1536 bytes.
/// </summary>
internal unsafe struct CHSInsTradingAccountRiskField
{
	public fixed sbyte AccountID[256];
	public fixed sbyte ExchangeID[256];
	public fixed sbyte InstrumentID[256];
	public fixed sbyte ProductID[256];
	public fixed sbyte RiskContent[256];
	public sbyte RiskFlag;
	public fixed sbyte TradingRiskID[256];
	public sbyte TradingRiskType;
}

/// <summary>
/// ToTransfer fills the managed counterpart's status with '2' and its source with '0'.
/// </summary>
internal unsafe struct CHSInsTransferField
{
	public fixed sbyte AccountID[256];
	public fixed sbyte BankID[256];
	public fixed sbyte BankName[256];
	public fixed sbyte BusinessName[256];
	public sbyte CurrencyID;
	public double OccurBalance;
	public int OrderSourceDate;
	public double PostBalance;
	public fixed sbyte Remarks[256];
	public int TradingDay;
	public fixed sbyte TransferOccasion[256];
	public int TransferSerialID;
	public sbyte TransferSource;
	public sbyte TransferStatus;
	public int TransferTime;
}
