// Native structs of the SDK, with only the members the decompiled glue reads (not the native layout).
namespace TORRENOR
{
	/// <summary>
	/// With the default sequential layout, the six 256-byte text buffers fill offsets 0 to 1535,
	/// the three flags sit at 1536 to 1538, and dOrderVolume is padded out to 1544.
	/// </summary>
	internal unsafe struct CSHSCombActionField
	{
		/// <summary>
		/// A fixed buffer is stored inline, so copying the struct copies all 256 bytes, and it can
		/// be indexed only in unsafe code; no length is kept beside the text.
		/// </summary>
		public fixed sbyte szAccountID[256];
		public fixed sbyte szCombOrderSysID[256];
		public fixed sbyte szCombPositionID[256];
		public fixed sbyte szExchangeID[256];
		public fixed sbyte szInstrumentID[256];
		public fixed sbyte szCombStrategyID[256];
		public sbyte chDirection;
		public sbyte chCombDirection;
		public sbyte chHedgeType;
		public double dOrderVolume;
		public sbyte chOrderStatus;
		public int nTradingDay;
		public int nInsertDate;
		public int nInsertTime;
		public fixed sbyte strErrorMsg[256];
		public sbyte chOrderSource;
	}

	/// <summary>
	/// nSessionID lands at offset 512 after two text buffers, and four more buffers follow it
	/// before the hedge and exercise flags.
	/// </summary>
	internal unsafe struct CSHSExerciseField
	{
		public fixed sbyte szAccountID[256];
		public fixed sbyte szExerciseOrderSysID[256];
		public int nSessionID;
		public fixed sbyte szExerciseRef[256];
		public fixed sbyte szExchangeID[256];
		public fixed sbyte szInstrumentID[256];
		public sbyte chHedgeType;
		public sbyte chExerciseType;
		public double dOrderVolume;
		public sbyte chOrderStatus;
		public int nInsertDate;
		public int nInsertTime;
		public fixed sbyte strErrorMsg[256];
		public fixed sbyte szUnderlyingInstrID[256];
		public sbyte chOrderSource;
		public sbyte chCloseFlag;
		public sbyte chOffsetFlag;
	}

	internal unsafe struct CSHSLockField
	{
		public fixed sbyte szAccountID[256];
		public fixed sbyte szLockOrderSysID[256];
		public fixed sbyte szExchangeID[256];
		public fixed sbyte szUnderlyingInstrID[256];
		public sbyte chLockType;
		public double dOrderVolume;
		public sbyte chOrderStatus;
		public int nTradingDay;
		public int nInsertTime;
		public fixed sbyte strErrorMsg[256];
		public sbyte chOrderSource;
	}

	/// <summary>
	/// Nine 256-byte buffers hold 2304 bytes of text before the scalars are counted, and the wt
	/// hook in Module1 receives this record by pointer.
	/// </summary>
	internal unsafe struct CSHSOrderField
	{
		public fixed sbyte szAccountID[256];
		public fixed sbyte szOrderSysID[256];
		public fixed sbyte szBrokerOrderID[256];
		public int nSessionID;
		public fixed sbyte szOrderRef[256];
		public fixed sbyte szExchangeID[256];
		public fixed sbyte szInstrumentID[256];
		public sbyte chDirection;
		public sbyte chOffsetFlag;
		public sbyte chHedgeType;
		/// <summary>
		/// Prices and volumes are doubles, each aligned to 8 bytes, so a run of sbyte flags before
		/// them leaves padding.
		/// </summary>
		public double dOrderPrice;
		public double dOrderVolume;
		public sbyte chOrderStatus;
		public double dTradeVolume;
		public double dCancelVolume;
		public double dTradePrice;
		public int nTradingDay;
		public int nInsertDate;
		public int nInsertTime;
		public int nReportTime;
		public fixed sbyte szOrderCommand[256];
		public double dMinVolume;
		public double dSpringPrice;
		public sbyte chSwapOrderFlag;
		public sbyte chForceCloseReason;
		public fixed sbyte strErrorMsg[256];
		public fixed sbyte szUnderlyingInstrID[256];
		public sbyte chOrderSource;
	}

	/// <summary>
	/// The four-byte error id sits at offset 0 and the message at 4 to 259, so the struct is 260
	/// bytes with no padding.
	/// </summary>
	internal unsafe struct CSHSRspInfoField
	{
		public int nErrorID;
		public fixed sbyte strErrorMsg[256];
	}

	internal unsafe struct CSHSRspQryCombVolumeField
	{
		public fixed sbyte szAccountID[256];
		public fixed sbyte szCombPositionID[256];
		public fixed sbyte szExchangeID[256];
		public fixed sbyte szInstrumentID[256];
		public fixed sbyte szCombStrategyID[256];
		public sbyte chCombDirection;
		/// <summary>
		/// chCombDirection at 1280 is followed by 7 padding bytes, so this double starts at 1288
		/// and the struct is 1296 bytes.
		/// </summary>
		public double dMaxOrderVolumeUnit;
	}

	internal unsafe struct CSHSRspQryCoveredShortField
	{
		public fixed sbyte szAccountID[256];
		public fixed sbyte szExchangeID[256];
		public fixed sbyte szUnderlyingInstrID[256];
		public double dCoveredLockVolume;
		public double dCoveredShortVolume;
		public double dCoveredEstimateShortVolume;
		public fixed sbyte strMsgContent[256];
	}

	internal unsafe struct CSHSRspQryExerciseAssignField
	{
		public fixed sbyte szAccountID[256];
		public fixed sbyte szExchangeID[256];
		public fixed sbyte szUnderlyingInstrID[256];
		public fixed sbyte szInstrumentID[256];
		public sbyte chPositionType;
		public sbyte chOptionsType;
		public double dExercisePrice;
		public double dExerciseVolume;
		public double dDeliveryVolume;
		public double dExerciseFrozenBalance;
		public double dSettlementBalance;
	}

	internal unsafe struct CSHSRspQryInstrumentField
	{
		public fixed sbyte szExchangeID[256];
		public fixed sbyte szInstrumentID[256];
		public fixed sbyte szInstrumentName[256];
		public fixed sbyte szInstrumentEngName[256];
		public fixed sbyte szProductID[256];
		public sbyte chProductType;
		public double dMaxMarketOrderVolume;
		public double dMinMarketOrderVolume;
		public double dMaxLimitOrderVolume;
		public double dMinLimitOrderVolume;
		public double dVolumeMultiple;
		public double dPriceTick;
		public fixed sbyte szUnderlyingInstrID[256];
		public double dExercisePrice;
		public sbyte chOptionsType;
		public sbyte chTradingFlag;
		/// <summary>
		/// Dates are held as plain ints; the type enforces no format or range on them.
		/// </summary>
		public int nMarketDate;
		public int nExpireDate;
		public int nBeginExerciseDate;
		public int nEndExerciseDate;
		public int nBeginDeliveryDate;
		public int nEndDeliveryDate;
		public sbyte chCurrencyID;
		public sbyte chCombType;
	}

	internal unsafe struct CSHSRspQryPositionCombineDetailField
	{
		public fixed sbyte szAccountID[256];
		public fixed sbyte szCombPositionID[256];
		public fixed sbyte szExchangeID[256];
		public fixed sbyte szInstrumentID[256];
		public fixed sbyte szCombStrategyID[256];
		public sbyte chHedgeType;
		public sbyte chDirection;
		public double dYdPositionVolume;
		public double dAvailablePositionVolume;
		public double dTotalCombVolume;
		public double dTotalSplitVolume;
		public double dPositionMargin;
		public int nOpenDate;
	}

	internal unsafe struct CSHSRspTransferField
	{
		public int nTransferSerialID;
		public fixed sbyte szBankID[256];
		/// <summary>
		/// chTransferType at offset 260 leaves 3 padding bytes, so dOccurBalance starts at 264.
		/// </summary>
		public sbyte chTransferType;
		public double dOccurBalance;
		/// <summary>
		/// The currency is a single signed byte rather than text, unlike the bank id above.
		/// </summary>
		public sbyte chCurrencyID;
		public fixed sbyte szTransferOccasion[256];
	}

	/// <summary>
	/// Holds the same id, session and flag members as the order record but only trade volume and
	/// price, in eight text buffers of 2048 bytes.
	/// </summary>
	internal unsafe struct CSHSTradeField
	{
		public fixed sbyte szAccountID[256];
		public fixed sbyte szTradeID[256];
		public fixed sbyte szOrderSysID[256];
		public fixed sbyte szBrokerOrderID[256];
		public int nSessionID;
		public fixed sbyte szOrderRef[256];
		public fixed sbyte szExchangeID[256];
		public fixed sbyte szInstrumentID[256];
		public sbyte chDirection;
		public sbyte chOffsetFlag;
		public sbyte chHedgeType;
		public double dTradeVolume;
		public double dTradePrice;
		public int nTradingDay;
		public int nTradeTime;
		public fixed sbyte szUnderlyingInstrID[256];
	}

	/// <summary>
	/// Its only member is the callback slot, of the empty type el; GetTradeSpi in Module1 takes an
	/// el pointer, so the slot is handled by its address, not by any declared contents.
	/// </summary>
	internal unsafe struct CTORRENOR
	{
		public el m_cpCallback;
	}

}
