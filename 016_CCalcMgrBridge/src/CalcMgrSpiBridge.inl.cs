/*
 * Declares the managed record for one depth-market-data update and the managed request interface
 * of the calculation adapter. CSCalDepthMarketDataField is the type passed to
 * CSTradeCalcSpi.OnRtnDepthMarketData. It combines price and volume statistics, five levels of bid
 * and ask quotes, and per-instrument trading parameters in one flat object.
 * CCLRTradeCalcAdapterApi is how managed code registers a CCLRTradeCalcAdapterSpi and submits
 * CSCalcReqQueryMaxOrderVolumeField requests tagged with a caller-chosen request id. As with the
 * other record classes, every property is a bare field accessor with no validation, so unset
 * members read as null or zero.
 */
using System;

namespace CCalcMgrBridge
{
    #region 交易相关
    /// <summary>
    /// Each instance is a single snapshot and nothing accumulates across updates. A consumer that
    /// needs history or change detection has to keep earlier instances itself.
    /// </summary>
    public class CSCalDepthMarketDataField
    {
        /// <summary>
        /// Signed byte with range -128 to 127; its codes are not interpreted by this class.
        /// </summary>
        public sbyte DataType
        {
            get
            {
                return this._DataType;
            }
            set
            {
                this._DataType = value;
            }
        }
        private sbyte _DataType;

        /// <summary>
        /// Held as a 32-bit integer rather than a date type, so no calendar validation happens on
        /// assignment. A value of 0 reads the same whether the field was never set or was sent as
        /// zero.
        /// </summary>
        public Int32 TradingDay
        {
            get
            {
                return this._TradingDay;
            }
            set
            {
                this._TradingDay = value;
            }
        }
        private Int32 _TradingDay;

        public string InstrumentID
        {
            get
            {
                return this._InstrumentID;
            }
            set
            {
                this._InstrumentID = value;
            }
        }
        private string _InstrumentID;

        public string ExchangeID
        {
            get
            {
                return this._ExchangeID;
            }
            set
            {
                this._ExchangeID = value;
            }
        }
        private string _ExchangeID;

        /// <summary>
        /// Every price in this class is a double whose default is 0, so a zero price cannot be told
        /// apart from a missing one without other context.
        /// </summary>
        public double LastPrice
        {
            get
            {
                return this._LastPrice;
            }
            set
            {
                this._LastPrice = value;
            }
        }
        private double _LastPrice;

        public double PreSettlementPrice
        {
            get
            {
                return this._PreSettlementPrice;
            }
            set
            {
                this._PreSettlementPrice = value;
            }
        }
        private double _PreSettlementPrice;

        public double PreClosePrice
        {
            get
            {
                return this._PreClosePrice;
            }
            set
            {
                this._PreClosePrice = value;
            }
        }
        private double _PreClosePrice;

        /// <summary>
        /// Open interest and volume fields are Int32, so their range tops out at 2,147,483,647.
        /// </summary>
        public Int32 PreOpenInterest
        {
            get
            {
                return this._PreOpenInterest;
            }
            set
            {
                this._PreOpenInterest = value;
            }
        }
        private Int32 _PreOpenInterest;

        public double OpenPrice
        {
            get
            {
                return this._OpenPrice;
            }
            set
            {
                this._OpenPrice = value;
            }
        }
        private double _OpenPrice;


        public double HighestPrice
        {
            get
            {
                return this._HighestPrice;
            }
            set
            {
                this._HighestPrice = value;
            }
        }
        private double _HighestPrice;

        public double LowestPrice
        {
            get
            {
                return this._LowestPrice;
            }
            set
            {
                this._LowestPrice = value;
            }
        }
        private double _LowestPrice;

        public Int32 Volume
        {
            get
            {
                return this._Volume;
            }
            set
            {
                this._Volume = value;
            }
        }
        private Int32 _Volume;

        /// <summary>
        /// Turnover is a double, while Volume is an Int32.
        /// </summary>
        public double Turnover
        {
            get
            {
                return this._Turnover;
            }
            set
            {
                this._Turnover = value;
            }
        }
        private double _Turnover;

        public Int32 OpenInterest
        {
            get
            {
                return this._OpenInterest;
            }
            set
            {
                this._OpenInterest = value;
            }
        }
        private Int32 _OpenInterest;

        public double ClosePrice
        {
            get
            {
                return this._ClosePrice;
            }
            set
            {
                this._ClosePrice = value;
            }
        }
        private double _ClosePrice;

        public double SettlementPrice
        {
            get
            {
                return this._SettlementPrice;
            }
            set
            {
                this._SettlementPrice = value;
            }
        }
        private double _SettlementPrice;

        public double UpperLimitPrice
        {
            get
            {
                return this._UpperLimitPrice;
            }
            set
            {
                this._UpperLimitPrice = value;
            }
        }
        private double _UpperLimitPrice;

        public double LowerLimitPrice
        {
            get
            {
                return this._LowerLimitPrice;
            }
            set
            {
                this._LowerLimitPrice = value;
            }
        }
        private double _LowerLimitPrice;

        public double PreDelta
        {
            get
            {
                return this._PreDelta;
            }
            set
            {
                this._PreDelta = value;
            }
        }
        private double _PreDelta;

        public double CurrDelta
        {
            get
            {
                return this._CurrDelta;
            }
            set
            {
                this._CurrDelta = value;
            }
        }
        private double _CurrDelta;

        /// <summary>
        /// Time of day held in an Int32 rather than a string or DateTime; its encoding is set by
        /// the producer and is not decoded here.
        /// </summary>
        public Int32 UpdateTime
        {
            get
            {
                return this._UpdateTime;
            }
            set
            {
                this._UpdateTime = value;
            }
        }
        private Int32 _UpdateTime;

        /// <summary>
        /// Level 1 of a five-level book. Each BidPriceN pairs with BidVolumeN, and each AskPriceN
        /// with AskVolumeN of the same N, for example BidPrice2 with BidVolume2. The levels are
        /// separate properties rather than an array, so code that walks the depth must address each
        /// one by name.
        /// </summary>
        public double BidPrice1
        {
            get
            {
                return this._BidPrice1;
            }
            set
            {
                this._BidPrice1 = value;
            }
        }
        private double _BidPrice1;

        public Int32 BidVolume1
        {
            get
            {
                return this._BidVolume1;
            }
            set
            {
                this._BidVolume1 = value;
            }
        }
        private Int32 _BidVolume1;

        public double AskPrice1
        {
            get
            {
                return this._AskPrice1;
            }
            set
            {
                this._AskPrice1 = value;
            }
        }
        private double _AskPrice1;

        public Int32 AskVolume1
        {
            get
            {
                return this._AskVolume1;
            }
            set
            {
                this._AskVolume1 = value;
            }
        }
        private Int32 _AskVolume1;

        public double BidPrice2
        {
            get
            {
                return this._BidPrice2;
            }
            set
            {
                this._BidPrice2 = value;
            }
        }
        private double _BidPrice2;

        public Int32 BidVolume2
        {
            get
            {
                return this._BidVolume2;
            }
            set
            {
                this._BidVolume2 = value;
            }
        }
        private Int32 _BidVolume2;

        public double AskPrice2
        {
            get
            {
                return this._AskPrice2;
            }
            set
            {
                this._AskPrice2 = value;
            }
        }
        private double _AskPrice2;

        public Int32 AskVolume2
        {
            get
            {
                return this._AskVolume2;
            }
            set
            {
                this._AskVolume2 = value;
            }
        }
        private Int32 _AskVolume2;

        public double BidPrice3
        {
            get
            {
                return this._BidPrice3;
            }
            set
            {
                this._BidPrice3 = value;
            }
        }
        private double _BidPrice3;

        public Int32 BidVolume3
        {
            get
            {
                return this._BidVolume3;
            }
            set
            {
                this._BidVolume3 = value;
            }
        }
        private Int32 _BidVolume3;

        public double AskPrice3
        {
            get
            {
                return this._AskPrice3;
            }
            set
            {
                this._AskPrice3 = value;
            }
        }
        private double _AskPrice3;

        public Int32 AskVolume3
        {
            get
            {
                return this._AskVolume3;
            }
            set
            {
                this._AskVolume3 = value;
            }
        }
        private Int32 _AskVolume3;

        public double BidPrice4
        {
            get
            {
                return this._BidPrice4;
            }
            set
            {
                this._BidPrice4 = value;
            }
        }
        private double _BidPrice4;

        public Int32 BidVolume4
        {
            get
            {
                return this._BidVolume4;
            }
            set
            {
                this._BidVolume4 = value;
            }
        }
        private Int32 _BidVolume4;

        public double AskPrice4
        {
            get
            {
                return this._AskPrice4;
            }
            set
            {
                this._AskPrice4 = value;
            }
        }
        private double _AskPrice4;

        public Int32 AskVolume4
        {
            get
            {
                return this._AskVolume4;
            }
            set
            {
                this._AskVolume4 = value;
            }
        }
        private Int32 _AskVolume4;

        /// <summary>
        /// Level 5 is the deepest; there are no properties for a sixth level.
        /// </summary>
        public double BidPrice5
        {
            get
            {
                return this._BidPrice5;
            }
            set
            {
                this._BidPrice5 = value;
            }
        }
        private double _BidPrice5;

        public Int32 BidVolume5
        {
            get
            {
                return this._BidVolume5;
            }
            set
            {
                this._BidVolume5 = value;
            }
        }
        private Int32 _BidVolume5;

        public double AskPrice5
        {
            get
            {
                return this._AskPrice5;
            }
            set
            {
                this._AskPrice5 = value;
            }
        }
        private double _AskPrice5;

        public Int32 AskVolume5
        {
            get
            {
                return this._AskVolume5;
            }
            set
            {
                this._AskVolume5 = value;
            }
        }
        private Int32 _AskVolume5;

        /// <summary>
        /// Declared with Double, the same type as the double used by the other prices.
        /// </summary>
        public Double AveragePrice
        {
            get
            {
                return this._AveragePrice;
            }
            set
            {
                this._AveragePrice = value;
            }
        }
        private Double _AveragePrice;


        /// <summary>
        /// Signed byte like DataType, with no set of codes defined or checked here.
        /// </summary>
        public sbyte InstrumentTradeStatus
        {
            get
            {
                return this._InstrumentTradeStatus;
            }
            set
            {
                this._InstrumentTradeStatus = value;
            }
        }
        private sbyte _InstrumentTradeStatus;

        /// <summary>
        /// A string rather than a flag char, and null when never set.
        /// </summary>
        public string OpenRestriction
        {
            get
            {
                return this._OpenRestriction;
            }
            set
            {
                this._OpenRestriction = value;
            }
        }
        private string _OpenRestriction;

        public string ProductID
        {

            get
            {
                return this._ProductID;
            }
            set
            {
                this._ProductID = value;
            }
        }
        private string _ProductID;

        /// <summary>
        /// MinMarketOrderVolume and MinLimitOrderVolume are separate minimums for the two order
        /// kinds. Nothing in this class checks an order volume against them.
        /// </summary>
        public Int32 MinMarketOrderVolume
        {
            get
            {
                return this._MinMarketOrderVolume;
            }
            set
            {
                this._MinMarketOrderVolume = value;
            }
        }
        private Int32 _MinMarketOrderVolume;

        public Int32 MinLimitOrderVolume
        {
            get
            {
                return this._MinLimitOrderVolume;
            }
            set
            {
                this._MinLimitOrderVolume = value;
            }
        }
        private Int32 _MinLimitOrderVolume;

        /// <summary>
        /// Int32 multiplier with no zero check. Code that divides by it must handle 0, which is the
        /// value on an instance where it was never set.
        /// </summary>
        public Int32 VolumeMultiple
        {
            get
            {
                return this._VolumeMultiple;
            }
            set
            {
                this._VolumeMultiple = value;
            }
        }
        private Int32 _VolumeMultiple;

        /// <summary>
        /// Double tick size, so arithmetic with it is inexact: as a double, 0.1 + 0.2 is not
        /// exactly 0.3. Prices derived from ticks need a tolerance when compared.
        /// </summary>
        public double PriceTick
        {
            get
            {
                return this._PriceTick;
            }
            set
            {
                this._PriceTick = value;
            }
        }
        private double _PriceTick;
    }
    /// <summary>
    /// Managed request surface. It shares its name with NativeRuntime.CCLRTradeCalcAdapterApi, the
    /// pointer type held by CSTradeCalcApi, so the two must be told apart by namespace.
    /// </summary>
    public interface CCLRTradeCalcAdapterApi
    {
        /// <summary>
        /// Takes the disposable CCLRTradeCalcAdapterSpi wrapper. The interface says nothing about
        /// how many may be registered or whether a later call replaces an earlier one.
        /// </summary>
        void RegisterSpi(CCLRTradeCalcAdapterSpi pSpi);
        /// <summary>
        /// Returns an int status and takes nRequestID from the caller. The interface neither
        /// generates nor checks request ids, so reusing one across calls is not prevented here.
        /// </summary>
        int ReqQueryMaxOrderVolume(CSCalcReqQueryMaxOrderVolumeField pReqQueryMaxOrderVolume, int nRequestID);
    }
    #endregion
}
