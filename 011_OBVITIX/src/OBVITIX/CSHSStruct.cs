/*
 * Defines plain mutable carrier classes for combination orders, volume and rate queries, position
 * and instrument details, underlying locks, covered positions, exercise details, bank and fund
 * transfers, bills and margin queries. Each class is only private backing fields behind public
 * get/set properties, with no validation, conversion or methods. No class refers to another. They
 * share one convention: character-coded fields are `char` with `MarshalAs(UnmanagedType.U2)` on
 * both accessors, amounts and volumes are `double`, and days, times and serial numbers are `int`.
 * A new instance has null strings, `'\0'` chars and zero numbers until each property is set, and
 * no call order is required.
 */
using System;
using System.Runtime.InteropServices;
namespace OBVITIX
{
    /*=== 查询组合委托请求 ===*/
    public class CSHSReqQryCombActionField
    {
        /// <summary>
        /// Backing field for one of the three query keys. A new request holds null here, and
        /// nothing in the class turns null into an empty string, so whatever reads the request sees
        /// null unless the caller assigns a value.
        /// </summary>
        private string CombOrderSysID_;
        public string CombOrderSysID
        {
            get { return CombOrderSysID_; }
            set { CombOrderSysID_ = value; }
        }
        private string ExchangeID_;
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
        private string InstrumentID_;
        public string InstrumentID
        {
            get { return InstrumentID_; }
            set { InstrumentID_ = value; }
        }
    }

    /*=== 组合委托 ===*/
    public class CSHSCombActionField
    {
        /// <summary>
        /// First of the combination-record fields. Each member is stored independently and nothing
        /// cross-checks them, so an instance can carry a `CombPositionID` with no `ExchangeID` or
        /// `InstrumentID` set at all.
        /// </summary>
        private string AccountID_;
        public string AccountID
        {
            get { return AccountID_; }
            set { AccountID_ = value; }
        }
        private string CombOrderSysID_;
        public string CombOrderSysID
        {
            get { return CombOrderSysID_; }
            set { CombOrderSysID_ = value; }
        }
        private string CombPositionID_;
        public string CombPositionID
        {
            get { return CombPositionID_; }
            set { CombPositionID_ = value; }
        }
        private string ExchangeID_;
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
        private string InstrumentID_;
        public string InstrumentID
        {
            get { return InstrumentID_; }
            set { InstrumentID_ = value; }
        }
        private string CombStrategyID_;
        public string CombStrategyID
        {
            get { return CombStrategyID_; }
            set { CombStrategyID_ = value; }
        }
        /// <summary>
        /// `new Char()` gives the same value as `default(char)`, code point 0 (`'\0'`). An unset
        /// `Direction` therefore reads as 0, which differs from any printable code, for example the
        /// digit `'0'`, which is 48.
        /// </summary>
        private Char Direction_ = new Char();
        public char Direction
        {
            // `MarshalAs(UnmanagedType.U2)` on the return value makes the interop marshaler pass
            // the `char` as a 2-byte unsigned integer. For example, `'1'` travels as 0x0031. The
            // attribute only matters when the accessor is called through interop; ordinary managed
            // callers just get the `char`.
            [return: MarshalAs(UnmanagedType.U2)]
            get { return Direction_; }
            // The setter parameter has the same `U2` attribute, so values read and written cross
            // the boundary at the same 16-bit width. If either side loses the attribute, that
            // direction falls back to the marshaler's default char handling.
            [param: MarshalAs(UnmanagedType.U2)]
            set { Direction_ = value; }
        }
        /// <summary>
        /// `CombDirection` is kept separate from `Direction` above, and the two are never compared
        /// or derived from each other. Setting one leaves the other at `'\0'`.
        /// </summary>
        private Char CombDirection_ = new Char();
        public char CombDirection
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return CombDirection_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { CombDirection_ = value; }
        }
        private Char HedgeType_ = new Char();
        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return HedgeType_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { HedgeType_ = value; }
        }
        /// <summary>
        /// The volume is a `double`, so fractional values are representable. Nothing here rejects
        /// negative or fractional input; 2.5 is stored exactly as given. The default 0 cannot be
        /// told apart from an explicit zero.
        /// </summary>
        private double OrderVolume_;
        public double OrderVolume
        {
            get { return OrderVolume_; }
            set { OrderVolume_ = value; }
        }
        /// <summary>
        /// The status is a single char code with no list of allowed values in this class. Any char,
        /// including `'\0'` for a fresh instance, is accepted by the setter.
        /// </summary>
        private Char OrderStatus_ = new Char();
        public char OrderStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return OrderStatus_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { OrderStatus_ = value; }
        }
        /// <summary>
        /// `TradingDay`, `InsertDate` and `InsertTime` are separate ints. Combining them into one
        /// timestamp is left to whoever reads the object, and each defaults to 0 until assigned.
        /// </summary>
        private int TradingDay_;
        public int TradingDay
        {
            get { return TradingDay_; }
            set { TradingDay_ = value; }
        }
        private int InsertDate_;
        public int InsertDate
        {
            get { return InsertDate_; }
            set { InsertDate_ = value; }
        }
        private int InsertTime_;
        public int InsertTime
        {
            get { return InsertTime_; }
            set { InsertTime_ = value; }
        }
        /// <summary>
        /// Free-text message that is null on a new instance. Callers that print or concatenate it
        /// must allow for null.
        /// </summary>
        private string ErrorMsg_;
        public string ErrorMsg
        {
            get { return ErrorMsg_; }
            set { ErrorMsg_ = value; }
        }
        private Char OrderSource_ = new Char();
        public char OrderSource
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return OrderSource_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { OrderSource_ = value; }
        }
    }

    /*=== 查询组合最大合法手数 ===*/
    public class CSHSReqQryCombVolumeField
    {
        /// <summary>
        /// The five key fields of the volume query: exchange, instrument, strategy, position and
        /// direction. The response class below repeats all five, so a reply can be paired with its
        /// request field by field, although no code here does that pairing.
        /// </summary>
        private string ExchangeID_;
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
        private string InstrumentID_;
        public string InstrumentID
        {
            get { return InstrumentID_; }
            set { InstrumentID_ = value; }
        }
        private string CombStrategyID_;
        public string CombStrategyID
        {
            get { return CombStrategyID_; }
            set { CombStrategyID_ = value; }
        }
        private string CombPositionID_;
        public string CombPositionID
        {
            get { return CombPositionID_; }
            set { CombPositionID_ = value; }
        }
        /// <summary>
        /// The only char-coded key in this request. Until set it holds `'\0'`, which is sent as 0
        /// through the `U2` marshaling.
        /// </summary>
        private Char CombDirection_ = new Char();
        public char CombDirection
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return CombDirection_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { CombDirection_ = value; }
        }
    }

    /*=== 组合最大合法手数 ===*/
    public class CSHSRspQryCombVolumeField
    {
        /// <summary>
        /// Adds `AccountID` in front of the five request keys and ends with a single `double`
        /// result. The class only stores the values it is given.
        /// </summary>
        private string AccountID_;
        public string AccountID
        {
            get { return AccountID_; }
            set { AccountID_ = value; }
        }
        private string ExchangeID_;
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
        private string InstrumentID_;
        public string InstrumentID
        {
            get { return InstrumentID_; }
            set { InstrumentID_ = value; }
        }
        private string CombStrategyID_;
        public string CombStrategyID
        {
            get { return CombStrategyID_; }
            set { CombStrategyID_ = value; }
        }
        private string CombPositionID_;
        public string CombPositionID
        {
            get { return CombPositionID_; }
            set { CombPositionID_ = value; }
        }
        private Char CombDirection_ = new Char();
        public char CombDirection
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return CombDirection_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { CombDirection_ = value; }
        }
        /// <summary>
        /// The single computed value of this reply, a `double` defaulting to 0. A reply that was
        /// never filled in is indistinguishable from a true limit of zero.
        /// </summary>
        private double MaxOrderVolumeUnit_;
        public double MaxOrderVolumeUnit
        {
            get { return MaxOrderVolumeUnit_; }
            set { MaxOrderVolumeUnit_ = value; }
        }
    }

    /*=== 查询汇率 ===*/
    public class CSHSReqQryExchangeRateField
    {
        /// <summary>
        /// In the rate query both currency codes are single chars. `CSHSReqFundTransferField` and
        /// `CSHSRspFundTransferField` store their currency as `sbyte`, so moving a code between the
        /// two needs an explicit cast; for example, `(sbyte)'1'` is 49.
        /// </summary>
        private Char FromCurrencyID_ = new Char();
        public char FromCurrencyID
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return FromCurrencyID_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { FromCurrencyID_ = value; }
        }
        /// <summary>
        /// The target currency code uses the same `'\0'` default. A request sent with only
        /// `FromCurrencyID` set carries code 0 here.
        /// </summary>
        private Char ToCurrencyID_ = new Char();
        public char ToCurrencyID
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return ToCurrencyID_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { ToCurrencyID_ = value; }
        }
    }
    /*=== 汇率 ===*/
    public class CSHSRspQryExchangeRateField
    {
        private Char FromCurrencyID_ = new Char();
        public char FromCurrencyID
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return FromCurrencyID_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { FromCurrencyID_ = value; }
        }
        private Char ToCurrencyID_ = new Char();
        public char ToCurrencyID
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return ToCurrencyID_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { ToCurrencyID_ = value; }
        }
        /// <summary>
        /// Rate and unit are independent doubles that both start at 0. Any arithmetic a caller does
        /// with an unset reply inherits the zeros: dividing a nonzero amount by a 0
        /// `FromCurrencyUnit` yields infinity, and 0 divided by 0 yields NaN, with no exception in
        /// either case.
        /// </summary>
        private double ExchangeRate_;
        public double ExchangeRate
        {
            get { return ExchangeRate_; }
            set { ExchangeRate_ = value; }
        }
        /// <summary>
        /// Stored next to the rate rather than folded into it. The class never combines the two
        /// values.
        /// </summary>
        private double FromCurrencyUnit_;
        public double FromCurrencyUnit
        {
            get { return FromCurrencyUnit_; }
            set { FromCurrencyUnit_ = value; }
        }
    }

    /*=== 查询持仓合并明细 ===*/
    public class CSHSReqQryPositionCombineDetailField
    {
    }
    /// <summary>
    /// The matching request class above has no members, so every request instance is identical.
    /// This reply carries account and position identifiers, two char codes, five doubles and an int
    /// date.
    /// </summary>
    public class CSHSRspQryPositionCombineDetailField
    {
        private string AccountID_;
        public string AccountID
        {
            get { return AccountID_; }
            set { AccountID_ = value; }
        }
        private string CombPositionID_;
        public string CombPositionID
        {
            get { return CombPositionID_; }
            set { CombPositionID_ = value; }
        }
        private string ExchangeID_;
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
        private string InstrumentID_;
        public string InstrumentID
        {
            get { return InstrumentID_; }
            set { InstrumentID_ = value; }
        }
        private string CombStrategyID_;
        public string CombStrategyID
        {
            get { return CombStrategyID_; }
            set { CombStrategyID_ = value; }
        }
        /// <summary>
        /// The hedge code and the `Direction` code that follows are both char fields with `U2`
        /// accessors. Each starts at `'\0'`, and either may be set without the other.
        /// </summary>
        private Char HedgeType_ = new Char();
        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return HedgeType_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { HedgeType_ = value; }
        }
        private Char Direction_ = new Char();
        public char Direction
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return Direction_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { Direction_ = value; }
        }
        /// <summary>
        /// The four volume fields are independent doubles. No relation between them is enforced;
        /// for example, `AvailablePositionVolume` may exceed `YdPositionVolume` if the values are
        /// assigned that way.
        /// </summary>
        private double YdPositionVolume_;
        public double YdPositionVolume
        {
            get { return YdPositionVolume_; }
            set { YdPositionVolume_ = value; }
        }
        private double AvailablePositionVolume_;
        public double AvailablePositionVolume
        {
            get { return AvailablePositionVolume_; }
            set { AvailablePositionVolume_ = value; }
        }
        private double TotalCombVolume_;
        public double TotalCombVolume
        {
            get { return TotalCombVolume_; }
            set { TotalCombVolume_ = value; }
        }
        private double TotalSplitVolume_;
        public double TotalSplitVolume
        {
            get { return TotalSplitVolume_; }
            set { TotalSplitVolume_ = value; }
        }
        /// <summary>
        /// The margin amount is a `double` with no currency field in this class, so the unit of the
        /// figure is not recorded on the object.
        /// </summary>
        private double PositionMargin_;
        public double PositionMargin
        {
            get { return PositionMargin_; }
            set { PositionMargin_ = value; }
        }
        /// <summary>
        /// An int date defaulting to 0. Only `OpenDate` is present; this record has no time
        /// component.
        /// </summary>
        private int OpenDate_;
        public int OpenDate
        {
            get { return OpenDate_; }
            set { OpenDate_ = value; }
        }
    }

    /*=== 查询合约响应 ===*/
    public class CSHSReqQryInstrumentField
    {
        /// <summary>
        /// The instrument query keys are both strings that start as null, and the class imposes no
        /// requirement that either be set.
        /// </summary>
        private string ExchangeID_;
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
        private string InstrumentID_;
        public string InstrumentID
        {
            get { return InstrumentID_; }
            set { InstrumentID_ = value; }
        }
    }
    /// <summary>
    /// The largest record in the file. It holds names, a product code, eight doubles for limits,
    /// multiplier, tick and strike, six int dates and several char codes, all without any
    /// consistency checks.
    /// </summary>
    public class CSHSRspQryInstrumentField
    {
        private string ExchangeID_;
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
        private string InstrumentID_;
        public string InstrumentID
        {
            get { return InstrumentID_; }
            set { InstrumentID_ = value; }
        }
        private string InstrumentName_;
        public string InstrumentName
        {
            get { return InstrumentName_; }
            set { InstrumentName_ = value; }
        }
        /// <summary>
        /// A second display name stored alongside `InstrumentName`. The two strings are unrelated
        /// as far as this class is concerned, and either may be null.
        /// </summary>
        private string InstrumentEngName_;
        public string InstrumentEngName
        {
            get { return InstrumentEngName_; }
            set { InstrumentEngName_ = value; }
        }
        private string ProductID_;
        public string ProductID
        {
            get { return ProductID_; }
            set { ProductID_ = value; }
        }
        private Char ProductType_ = new Char();
        public char ProductType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return ProductType_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { ProductType_ = value; }
        }
        /// <summary>
        /// The four order-size limits come as market and limit pairs, each with a maximum and a
        /// minimum. Nothing checks Min &lt;= Max; a minimum of 10 with a maximum of 1 is stored as
        /// is.
        /// </summary>
        private double MaxMarketOrderVolume_;
        public double MaxMarketOrderVolume
        {
            get { return MaxMarketOrderVolume_; }
            set { MaxMarketOrderVolume_ = value; }
        }
        private double MinMarketOrderVolume_;
        public double MinMarketOrderVolume
        {
            get { return MinMarketOrderVolume_; }
            set { MinMarketOrderVolume_ = value; }
        }
        private double MaxLimitOrderVolume_;
        public double MaxLimitOrderVolume
        {
            get { return MaxLimitOrderVolume_; }
            set { MaxLimitOrderVolume_ = value; }
        }
        private double MinLimitOrderVolume_;
        public double MinLimitOrderVolume
        {
            get { return MinLimitOrderVolume_; }
            set { MinLimitOrderVolume_ = value; }
        }
        /// <summary>
        /// The multiplier and tick are raw doubles. The class does no rounding to tick or scaling
        /// by multiplier, and both read 0 until assigned, so arithmetic that divides by either on
        /// an unset object gives infinity or NaN.
        /// </summary>
        private double VolumeMultiple_;
        public double VolumeMultiple
        {
            get { return VolumeMultiple_; }
            set { VolumeMultiple_ = value; }
        }
        private double PriceTick_;
        public double PriceTick
        {
            get { return PriceTick_; }
            set { PriceTick_ = value; }
        }
        /// <summary>
        /// The underlying code, strike price and option code are only meaningful together, but they
        /// are separate fields here and can be filled independently of `ProductType`.
        /// </summary>
        private string UnderlyingInstrID_;
        public string UnderlyingInstrID
        {
            get { return UnderlyingInstrID_; }
            set { UnderlyingInstrID_ = value; }
        }
        private double ExercisePrice_;
        public double ExercisePrice
        {
            get { return ExercisePrice_; }
            set { ExercisePrice_ = value; }
        }
        private Char OptionsType_ = new Char();
        public char OptionsType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return OptionsType_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { OptionsType_ = value; }
        }
        private Char TradingFlag_ = new Char();
        public char TradingFlag
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return TradingFlag_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { TradingFlag_ = value; }
        }
        /// <summary>
        /// The six date fields are plain ints defaulting to 0. The class does not check ordering,
        /// so `ExpireDate` may precede `MarketDate` and begin dates may follow end dates.
        /// </summary>
        private int MarketDate_;
        public int MarketDate
        {
            get { return MarketDate_; }
            set { MarketDate_ = value; }
        }
        private int ExpireDate_;
        public int ExpireDate
        {
            get { return ExpireDate_; }
            set { ExpireDate_ = value; }
        }
        private int BeginExerciseDate_;
        public int BeginExerciseDate
        {
            get { return BeginExerciseDate_; }
            set { BeginExerciseDate_ = value; }
        }
        private int EndExerciseDate_;
        public int EndExerciseDate
        {
            get { return EndExerciseDate_; }
            set { EndExerciseDate_ = value; }
        }
        private int BeginDeliveryDate_;
        public int BeginDeliveryDate
        {
            get { return BeginDeliveryDate_; }
            set { BeginDeliveryDate_ = value; }
        }
        private int EndDeliveryDate_;
        public int EndDeliveryDate
        {
            get { return EndDeliveryDate_; }
            set { EndDeliveryDate_ = value; }
        }
        /// <summary>
        /// The currency is a char here, matching the rate query and the transfer classes, but
        /// unlike the `sbyte` currency in the fund-transfer pair.
        /// </summary>
        private Char CurrencyID_ = new Char();
        public char CurrencyID
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return CurrencyID_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { CurrencyID_ = value; }
        }
        /// <summary>
        /// A char code with `U2` accessors. It is independent of the combination strategy strings
        /// used by the other classes.
        /// </summary>
        private Char CombType_ = new Char();
        public char CombType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return CombType_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { CombType_ = value; }
        }
    }

    /*=== 下撤锁标的请求===*/
    public class CSHSLockField
    {
        /// <summary>
        /// 账号
        /// </summary>
        private string AccountID_;
        /// <summary>
        /// The XML summaries in this class sit on the private backing fields, not on these public
        /// properties, so documentation tooling attaches them to the fields.
        /// </summary>
        public string AccountID
        {
            get { return AccountID_; }
            set { AccountID_ = value; }
        }
        /// <summary>
        /// 锁/解锁系统编号
        /// </summary>
        private string LockOrderSysID_;
        public string LockOrderSysID
        {
            get { return LockOrderSysID_; }
            set { LockOrderSysID_ = value; }
        }
        /// <summary>
        /// 交易所代码
        /// </summary>
        private string ExchangeID_;
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        private string UnderlyingInstrID_;
        public string UnderlyingInstrID
        {
            get { return UnderlyingInstrID_; }
            set { UnderlyingInstrID_ = value; }
        }
        /// <summary>
        /// 锁标的类型,0锁,1解锁
        /// </summary>
        private Char LockType_ = new Char();
        /// <summary>
        /// A fresh instance holds code 0 (`'\0'`). Whether that matches the documented 0 depends on
        /// whether the code is read as the number 0 or as the digit character `'0'` (48). The class
        /// does not convert between the two.
        /// </summary>
        public char LockType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return LockType_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { LockType_ = value; }
        }
        /// <summary>
        /// 完成手数
        /// </summary>
        private double OrderVolume_;
        /// <summary>
        /// A `double` volume, defaulting to 0, that the caller can set to any value. No bounds are
        /// checked.
        /// </summary>
        public double OrderVolume
        {
            get { return OrderVolume_; }
            set { OrderVolume_ = value; }

        }
        /// <summary>
        /// 委托状态
        /// </summary>
        private Char OrderStatus_ = new Char();
        /// <summary>
        /// The status char is stored as given. There is no mapping from codes to states in this
        /// class.
        /// </summary>
        public char OrderStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return OrderStatus_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { OrderStatus_ = value; }
        }
        /// <summary>
        /// 交易日
        /// </summary>
        private int TradingDay_;
        /// <summary>
        /// This record has a trading day and an insert time but no insert date, unlike
        /// `CSHSCombActionField`. The date part of the time must come from `TradingDay` or from
        /// elsewhere.
        /// </summary>
        public int TradingDay
        {
            get { return TradingDay_; }
            set { TradingDay_ = value; }
        }
        /// <summary>
        /// 委托时间
        /// </summary>
        private int InsertTime_;
        public int InsertTime
        {
            get { return InsertTime_; }
            set { InsertTime_ = value; }

        }
        /// <summary>
        /// 错误信息
        /// </summary>
        private string ErrorMsg_;
        /// <summary>
        /// Null until assigned, so readers must handle a missing message.
        /// </summary>
        public string ErrorMsg
        {
            get { return ErrorMsg_; }
            set { ErrorMsg_ = value; }

        }
        /// <summary>
        /// 委托来源
        /// </summary>
        private Char OrderSource_ = new Char();
        /// <summary>
        /// The last field of the lock record. Like the other char codes it starts at `'\0'` and
        /// crosses interop as a 16-bit value.
        /// </summary>
        public char OrderSource
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return OrderSource_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { OrderSource_ = value; }
        }

    }

/*=== 查询备兑可锁信息 ===*/
    public class CSHSReqQryCoveredShortField
        {
        /// <summary>
        /// 交易所代码
        /// </summary>
        private string ExchangeID_;
        /// <summary>
        /// The only filter for the covered-position query is the exchange. A request with it left
        /// null still forms a valid object.
        /// </summary>
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
    }

/// <summary>
    /// 备兑可用头寸
    /// </summary>
    public class CSHSRspQryCoveredShortField
        {
        /// <summary>
        /// 账号
        /// </summary>
        private string AccountID_;
        /// <summary>
        /// The account field of the covered-position reply, which also carries the exchange, the
        /// underlying, three volume doubles and a message string.
        /// </summary>
        public string AccountID
        {
            get { return AccountID_; }
            set { AccountID_ = value; }
        }
        /// <summary>
        /// 交易所代码
        /// </summary>
        private string ExchangeID_;
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
        /// <summary>
        /// 标的代码
        /// </summary>
        private string UnderlyingInstrID_;
        public string UnderlyingInstrID
        {
            get { return UnderlyingInstrID_; }
            set { UnderlyingInstrID_ = value; }
        }
        /// <summary>
        /// 已锁定手数
        /// </summary>
        private double CoveredLockVolume_;
        /// <summary>
        /// The three volumes are stored separately and never summed or compared here. Each defaults
        /// to 0.
        /// </summary>
        public double CoveredLockVolume
        {
            get { return CoveredLockVolume_; }
            set { CoveredLockVolume_ = value; }
        }
        /// <summary>
        /// 实际可备兑
        /// </summary>
        private double CoveredShortVolume_;
        public double CoveredShortVolume
        {
            get { return CoveredShortVolume_; }
            set { CoveredShortVolume_ = value; }
        }
        /// <summary>
        /// 虚拟可备兑
        /// </summary>
        private double CoveredEstimateShortVolume_;
        public double CoveredEstimateShortVolume
        {
            get { return CoveredEstimateShortVolume_; }
            set { CoveredEstimateShortVolume_ = value; }
        }
        /// <summary>
        /// 消息内容
        /// </summary>
        private string MsgContent_;
        /// <summary>
        /// Free-text content, null on a new instance.
        /// </summary>
        public string MsgContent
        {
            get { return MsgContent_; }
            set { MsgContent_ = value; }
        }
    }

    /*=== 查询行权或指派明细请求 ===*/
    public class CSHSReqQryExerciseAssignField
        {
        /// <summary>
        /// 交易所代码
        /// </summary>
        private string ExchangeID_;
        /// <summary>
        /// The exchange, instrument and position code filters are independent. Any subset may be
        /// set, and unset strings stay null.
        /// </summary>
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        private string InstrumentID_;
        public string InstrumentID
        {
            get { return InstrumentID_; }
            set { InstrumentID_ = value; }
        }
        /// <summary>
        /// 持仓类型
        /// </summary>
        private Char PositionType_ = new Char();
        /// <summary>
        /// Position code for the query; it defaults to `'\0'` and travels as 16 bits through the
        /// `U2` accessors.
        /// </summary>
        public char PositionType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return PositionType_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { PositionType_ = value; }
        }
    }
    /*=== 响应查询行权或指派明细请求信息 ===*/
    public class CSHSRspQryExerciseAssignField
        {
        /// <summary>
        /// 账号
        /// </summary>
        private string AccountID_;
        public string AccountID
        {
            get { return AccountID_; }
            set { AccountID_ = value; }
        }
        /// <summary>
        /// 交易所代码
        /// </summary>
        private string ExchangeID_;
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
        /// <summary>
        /// 标的代码
        /// </summary>
        private string UnderlyingInstrID_;
        public string UnderlyingInstrID
        {
            get { return UnderlyingInstrID_; }
            set { UnderlyingInstrID_ = value; }
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        private string InstrumentID_;
        /// <summary>
        /// The reply repeats the query's instrument and position fields, adds the underlying and
        /// option codes, and then adds price and quantity figures.
        /// </summary>
        public string InstrumentID
        {
            get { return InstrumentID_; }
            set { InstrumentID_ = value; }
        }
        /// <summary>
        /// 持仓类型
        /// </summary>
        private Char PositionType_ = new Char();
        public char PositionType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return PositionType_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { PositionType_ = value; }
        }
        /// <summary>
        /// 期权类型
        /// </summary>
        private Char OptionsType_ = new Char();
        public char OptionsType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return OptionsType_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { OptionsType_ = value; }
        }
        /// <summary>
        /// 行权价
        /// </summary>
        private double ExercisePrice_;
        public double ExercisePrice
        {
            get { return ExercisePrice_; }
            set { ExercisePrice_ = value; }
        }
        /// <summary>
        /// 行权销仓冻结数量
        /// </summary>
        private double ExerciseVolume_;
        /// <summary>
        /// The two frozen quantities and the two balances are separate doubles. The class never
        /// derives one from another; each must be assigned directly.
        /// </summary>
        public double ExerciseVolume
        {
            get { return ExerciseVolume_; }
            set { ExerciseVolume_ = value; }
        }
        /// <summary>
        /// 交割标的冻结数量
        /// </summary>
        private double DeliveryVolume_;
        public double DeliveryVolume
        {
            get { return DeliveryVolume_; }
            set { DeliveryVolume_ = value; }
        }
        /// <summary>
        /// 行权冻结资金
        /// </summary>
        private double ExerciseFrozenBalance_;
        public double ExerciseFrozenBalance
        {
            get { return ExerciseFrozenBalance_; }
            set { ExerciseFrozenBalance_ = value; }
        }
        /// <summary>
        /// 交割清算资金
        /// </summary>
        private double SettlementBalance_;
        public double SettlementBalance
        {
            get { return SettlementBalance_; }
            set { SettlementBalance_ = value; }
        }
    }

    /*=== 银期转账请求 ===*/
    public class CSHSReqTransferField
    {

        /// <summary>
        /// 银行ID
        /// </summary>
        private string BankID_;
        /// <summary>
        /// The bank identifier is a null string until set. Nothing checks its format or length.
        /// </summary>
        public string BankID
        {
            get { return BankID_; }
            set { BankID_ = value; }
        }
        /// <summary>
        /// 转账类型 1-入金 2-出金
        /// </summary>
        private Char TransferType_ = new Char();
        /// <summary>
        /// A single char code with `U2` accessors. A request with it left unset sends code 0.
        /// </summary>
        public char TransferType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return TransferType_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { TransferType_ = value; }
        }
        /// <summary>
        /// 发生资金
        /// </summary>
        private double OccurBalance_;
        /// <summary>
        /// The amount is a `double` with no sign or range check. The direction of the transfer is
        /// held in `TransferType`, not implied by this value.
        /// </summary>
        public double OccurBalance
        {
            get { return OccurBalance_; }
            set { OccurBalance_ = value; }
        }
        /// <summary>
        /// 资金密码
        /// </summary>
        private string FundPassword_;
        /// <summary>
        /// Both password fields are ordinary string properties, null by default. The class does no
        /// encoding or clearing of them.
        /// </summary>
        public string FundPassword
        {
            get { return FundPassword_; }
            set { FundPassword_ = value; }
        }
        /// <summary>
        /// 银行密码
        /// </summary>
        private string BankPassword_;
        public string BankPassword
        {
            get { return BankPassword_; }
            set { BankPassword_ = value; }
        }
        /// <summary>
        /// 币种 1-人民币
        /// </summary>
        private Char CurrencyID_ = new Char();
        public char CurrencyID
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return CurrencyID_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { CurrencyID_ = value; }
        }
        /// <summary>
        /// 发生口令
        /// </summary>
        private string TransferOccasion_;
        /// <summary>
        /// A string that is null until set. It is copied into the reply class under the same name.
        /// </summary>
        public string TransferOccasion
        {
            get { return TransferOccasion_; }
            set { TransferOccasion_ = value; }
        }
    }
    /*=== 银期转账响应 ===*/
    public class CSHSRspTransferField
    {

        /// <summary>
        /// 银期转账编号
        /// </summary>
        private int TransferSerialID_;
        /// <summary>
        /// The serial number is an `int`, so it can hold values up to 2,147,483,647. A fresh reply
        /// reads 0.
        /// </summary>
        public int TransferSerialID
        {
            get { return TransferSerialID_; }
            set { TransferSerialID_ = value; }
        }
        /// <summary>
        /// 银行ID
        /// </summary>
        private string BankID_;
        public string BankID
        {
            get { return BankID_; }
            set { BankID_ = value; }
        }
        /// <summary>
        /// 转账类型 1-入金 2-出金
        /// </summary>
        private Char TransferType_ = new Char();
        public char TransferType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return TransferType_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { TransferType_ = value; }
        }
        /// <summary>
        /// 发生资金
        /// </summary>
        private double OccurBalance_;
        public double OccurBalance
        {
            get { return OccurBalance_; }
            set { OccurBalance_ = value; }
        }
        /// <summary>
        /// 币种 1-人民币
        /// </summary>
        private Char CurrencyID_ = new Char();
        public char CurrencyID
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return CurrencyID_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { CurrencyID_ = value; }
        }
        /// <summary>
        /// 发生口令
        /// </summary>
        private string TransferOccasion_;
        public string TransferOccasion
        {
            get { return TransferOccasion_; }
            set { TransferOccasion_ = value; }
        }
    }

    /*=== 查询银期转账请求 ===*/
    public class CSHSReqQryTransferField
    {
        /// <summary>
        /// 银行ID
        /// </summary>
        private string BankID_;
        /// <summary>
        /// The transfer-list query filters by bank and serial number. With no values assigned, the
        /// string is null and the number is 0.
        /// </summary>
        public string BankID
        {
            get { return BankID_; }
            set { BankID_ = value; }
        }
        /// <summary>
        /// 银期转账编号
        /// </summary>
        private int TransferSerialID_;
        public int TransferSerialID
        {
            get { return TransferSerialID_; }
            set { TransferSerialID_ = value; }
        }
    }

    /*=== 查询银期转账响应 ===*/
    public class CSHSRspQryTransferField
    {
        /// <summary>
        /// 银期转账编号
        /// </summary>
        private int TransferSerialID_;
        /// <summary>
        /// The transfer-list reply is the widest of the transfer records. It adds names, a posted
        /// balance, status and source codes, remarks, two dates and the occasion string.
        /// </summary>
        public int TransferSerialID
        {
            get { return TransferSerialID_; }
            set { TransferSerialID_ = value; }
        }
        /// <summary>
        /// 银行ID
        /// </summary>
        private string BankID_;
        public string BankID
        {
            get { return BankID_; }
            set { BankID_ = value; }
        }
        /// <summary>
        /// 银行名称
        /// </summary>
        private string BankName_;
        public string BankName
        {
            get { return BankName_; }
            set { BankName_ = value; }
        }
        /// <summary>
        /// 业务名称
        /// </summary>
        private string BusinessName_;
        public string BusinessName
        {
            get { return BusinessName_; }
            set { BusinessName_ = value; }
        }
        /// <summary>
        /// 发生资金
        /// </summary>
        private double OccurBalance_;
        public double OccurBalance
        {
            get { return OccurBalance_; }
            set { OccurBalance_ = value; }
        }
        /// <summary>
        /// 过账资金
        /// </summary>
        private double PostBalance_;
        /// <summary>
        /// Kept apart from `OccurBalance`; the class does not compute one from the other.
        /// </summary>
        public double PostBalance
        {
            get { return PostBalance_; }
            set { PostBalance_ = value; }
        }
        /// <summary>
        /// 转账时间
        /// </summary>
        private int TransferTime_;
        /// <summary>
        /// An int time with no separate date field; dates in this record come from
        /// `OrderSourceDate` and `TradingDay`.
        /// </summary>
        public int TransferTime
        {
            get { return TransferTime_; }
            set { TransferTime_ = value; }
        }
        /// <summary>
        /// 转账状态 0初始化 1已转账 2撤销转账 3-转账失败 8-银行冲正 9-系统冲正
        /// </summary>
        private Char TransferStatus_ = new Char();
        /// <summary>
        /// A char status code stored as given. A fresh reply holds `'\0'`, which is none of the
        /// documented codes.
        /// </summary>
        public char TransferStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return TransferStatus_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { TransferStatus_ = value; }
        }
        /// <summary>
        /// 发起转账来源 1-主柜端 2-厅堂端
        /// </summary>
        private Char TransferSource_ = new Char();
        /// <summary>
        /// Another char code with `U2` accessors and the same `'\0'` default.
        /// </summary>
        public char TransferSource
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return TransferSource_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { TransferSource_ = value; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        private string Remarks_;
        public string Remarks
        {
            get { return Remarks_; }
            set { Remarks_ = value; }
        }
        /// <summary>
        /// 币种 1-人民币
        /// </summary>
        private Char CurrencyID_ = new Char();
        public char CurrencyID
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return CurrencyID_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { CurrencyID_ = value; }
        }
        /// <summary>
        /// 原始委托日期
        /// </summary>
        private int OrderSourceDate_;
        /// <summary>
        /// Two int dates that are stored separately. Nothing relates them or checks their order.
        /// </summary>
        public int OrderSourceDate
        {
            get { return OrderSourceDate_; }
            set { OrderSourceDate_ = value; }
        }
        /// <summary>
        /// 交易日
        /// </summary>
        private int TradingDay_;
        public int TradingDay
        {
            get { return TradingDay_; }
            set { TradingDay_ = value; }
        }
        /// <summary>
        /// 发生口令
        /// </summary>
        private string TransferOccasion_;
        public string TransferOccasion
        {
            get { return TransferOccasion_; }
            set { TransferOccasion_ = value; }
        }
    }

    /*=== 查询银行余额请求 ===*/
    public class CSHSReqQueryBankBalanceField
    {
        /// <summary>
        /// 银行ID
        /// </summary>
        private string BankID_;
        /// <summary>
        /// The balance query carries the bank, both passwords and the currency, the same credential
        /// fields as `CSHSReqTransferField`, but no amount.
        /// </summary>
        public string BankID
        {
            get { return BankID_; }
            set { BankID_ = value; }
        }
        /// <summary>
        /// 资金密码
        /// </summary>
        private string FundPassword_;
        public string FundPassword
        {
            get { return FundPassword_; }
            set { FundPassword_ = value; }
        }
        /// <summary>
        /// 银行密码
        /// </summary>
        private string BankPassword_;
        public string BankPassword
        {
            get { return BankPassword_; }
            set { BankPassword_ = value; }
        }
        /// <summary>
        /// 币种 1-人民币
        /// </summary>
        private Char CurrencyID_ = new Char();
        public char CurrencyID
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return CurrencyID_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { CurrencyID_ = value; }
        }
    }

    /*=== 查询银行余额响应 ===*/
    public class CSHSRspQueryBankBalanceField
    {
        /// <summary>
        /// 银期转账编号
        /// </summary>
        private int TransferSerialID_;
        /// <summary>
        /// The balance reply holds only a serial number and a currency code; the class has no field
        /// for the balance amount itself.
        /// </summary>
        public int TransferSerialID
        {
            get { return TransferSerialID_; }
            set { TransferSerialID_ = value; }
        }
        /// <summary>
        /// 币种 1-人民币
        /// </summary>
        private Char CurrencyID_ = new Char();
        public char CurrencyID
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return CurrencyID_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { CurrencyID_ = value; }
        }
    }

    /*=== 查询签约银行账户请求 ===*/
    public class CSHSReqQueryBankAccountField
    {
        /// <summary>
        /// 银行ID
        /// </summary>
        private string BankID_;
        /// <summary>
        /// The account query filters by bank and currency only. Both start unset: null and `'\0'`.
        /// </summary>
        public string BankID
        {
            get { return BankID_; }
            set { BankID_ = value; }
        }
        /// <summary>
        /// 币种 1-人民币
        /// </summary>
        private Char CurrencyID_ = new Char();
        public char CurrencyID
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return CurrencyID_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { CurrencyID_ = value; }
        }
    }

    /*=== 请求期股延申转账 ===*/
    public class CSHSReqFundTransferField
    {

        /// <summary>
        /// 币种
        /// </summary>
        private sbyte CurrencyID_;
        /// <summary>
        /// Unlike the char currency fields elsewhere, this one is an `sbyte` with no `MarshalAs`
        /// attribute. It holds -128 to 127, and in an unchecked context `(sbyte)200` wraps to -56.
        /// </summary>
        public sbyte CurrencyID
        {
            get { return CurrencyID_; }
            set { CurrencyID_ = value; }
        }
        /// <summary>
        /// 发生的资金
        /// </summary>
        private double OccurBalance_;
        public double OccurBalance
        {
            get { return OccurBalance_; }
            set { OccurBalance_ = value; }
        }
        /// <summary>
        /// 转账方向
        /// 0s->g
        /// 1g->s
        ///	2g->qh
        /// 3qh->g
        /// </summary>
        private sbyte TransDirection_;
        /// <summary>
        /// The direction is also an `sbyte`. The setter accepts any value in its range, so codes
        /// outside the four documented ones are stored without complaint.
        /// </summary>
        public sbyte TransDirection
        {
            get { return TransDirection_; }
            set { TransDirection_ = value; }
        }
    }

    /*=== 查询签约银行账户响应 ===*/
    public class CSHSRspQueryBankAccountField
    {
        /// <summary>
        /// 银行ID
        /// </summary>
        private string BankID_;
        /// <summary>
        /// The account reply adds bank name and account number to the query's two fields. All
        /// strings are null until set.
        /// </summary>
        public string BankID
        {
            get { return BankID_; }
            set { BankID_ = value; }
        }
        /// <summary>
        /// 银行名称
        /// </summary>
        private string BankName_;
        public string BankName
        {
            get { return BankName_; }
            set { BankName_ = value; }
        }
        /// <summary>
        /// 银行账户
        /// </summary>
        private string BankAccountID_;
        public string BankAccountID
        {
            get { return BankAccountID_; }
            set { BankAccountID_ = value; }
        }
        /// <summary>
        /// 币种 1-人民币
        /// </summary>
        private Char CurrencyID_ = new Char();
        public char CurrencyID
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return CurrencyID_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { CurrencyID_ = value; }
        }
    }

    /*=== 期股延申转账响应 ===*/
    public class CSHSRspFundTransferField
    {

        /// <summary>
        /// 账号
        /// </summary>
        private string AccountID_;
        public string AccountID
        {
            get { return AccountID_; }
            set { AccountID_ = value; }
        }
        /// <summary>
        /// 币种
        /// </summary>
        private sbyte CurrencyID_;
        /// <summary>
        /// Same `sbyte` type as the request currency, so values copy between the request and reply
        /// classes with no cast.
        /// </summary>
        public sbyte CurrencyID
        {
            get { return CurrencyID_; }
            set { CurrencyID_ = value; }
        }
        /// <summary>
        /// 发生的资金
        /// </summary>
        private double OccurBalance_;
        public double OccurBalance
        {
            get { return OccurBalance_; }
            set { OccurBalance_ = value; }
        }
        /// <summary>
        /// 转账方向
        /// 0/t->g
        /// 1/g->t
        ///	2/g->qh
        /// 3/qh->g
        /// </summary>
        private sbyte TransDirection_;
        public sbyte TransDirection
        {
            get { return TransDirection_; }
            set { TransDirection_ = value; }
        }
        /// <summary>
        /// 期股流水编号
        /// </summary>
        private int LocalTransferSerialID_;
        /// <summary>
        /// The reply carries two int serial numbers from the two sides of the transfer. Both
        /// default to 0 and are unrelated in this class.
        /// </summary>
        public int LocalTransferSerialID
        {
            get { return LocalTransferSerialID_; }
            set { LocalTransferSerialID_ = value; }
        }
        /// <summary>
        /// 银期流水编号
        /// </summary>
        private int OppositeTransferSerialID_;
        public int OppositeTransferSerialID
        {
            get { return OppositeTransferSerialID_; }
            set { OppositeTransferSerialID_ = value; }
        }
    }

    /*=== 查询帐单明细请求 ===*/
    public class CSHSReqQueryBillContentField
    {

        /// <summary>
        /// 开始日期
        /// </summary>
        private int BeginDate_;
        /// <summary>
        /// The bill period is two int dates with no check that `BeginDate` &lt;= `EndDate`; swapped
        /// bounds are stored as given.
        /// </summary>
        public int BeginDate
        {
            get { return BeginDate_; }
            set { BeginDate_ = value; }
        }
        /// <summary>
        /// 结束日期
        /// </summary>
        private int EndDate_;
        public int EndDate
        {
            get { return EndDate_; }
            set { EndDate_ = value; }
        }
    }

    /*=== 查询帐单明细响应 ===*/
    public class CSHSRspQueryBillContentField
    {
        /// <summary>
        /// 账单内容
        /// </summary>
        private string BillContent_;
        /// <summary>
        /// The whole bill is held as one string, null until assigned. The class does no parsing of
        /// its content.
        /// </summary>
        public string BillContent
        {
            get { return BillContent_; }
            set { BillContent_ = value; }
        }
    }

    /*=== 确认账单请求 ===*/
    public class CSHSReqBillConfirmField
    {
    }

    /*=== 确认账单响应 ===*/
    public class CSHSRspBillConfirmField
    {
        /// <summary>
        /// 账号
        /// </summary>
        private string AccountID_;
        /// <summary>
        /// The matching request class has no members. This reply carries the account, a status char
        /// and an int date and time.
        /// </summary>
        public string AccountID
        {
            get { return AccountID_; }
            set { AccountID_ = value; }
        }
        /// <summary>
        /// 账单确认状态 0-开启账单确认 1-关闭账单确认
        /// </summary>
        private Char BillConfirmStatus_ = new Char();
        /// <summary>
        /// A char status code with `U2` accessors. An unset reply reads `'\0'`, which is neither
        /// documented value.
        /// </summary>
        public char BillConfirmStatus
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return BillConfirmStatus_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { BillConfirmStatus_ = value; }
        }
        /// <summary>
        /// 确认日期
        /// </summary>
        private int ConfirmDate_;
        /// <summary>
        /// The confirmation date and time are separate ints, both 0 until assigned.
        /// </summary>
        public int ConfirmDate
        {
            get { return ConfirmDate_; }
            set { ConfirmDate_ = value; }
        }
        /// <summary>
        /// 确认时间
        /// </summary>
        private int ConfirmTime_;
        public int ConfirmTime
        {
            get { return ConfirmTime_; }
            set { ConfirmTime_ = value; }
        }
    }

    /*=== 查询行权交割担保请求 ===*/
    public class CSHSReqQryMarginField
    {
        /// <summary>
        /// 交易所代码
        /// </summary>
        private string ExchangeID_;
        /// <summary>
        /// The margin query carries exchange, instrument and underlying strings plus a hedge char;
        /// all four are optional as far as this class is concerned.
        /// </summary>
        public string ExchangeID
        {
            get { return ExchangeID_; }
            set { ExchangeID_ = value; }
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        private string InstrumentID_;
        public string InstrumentID
        {
            get { return InstrumentID_; }
            set { InstrumentID_ = value; }
        }
        /// <summary>
        /// 标的代码
        /// </summary>
        private string UnderlyingInstrID_;
        public string UnderlyingInstrID
        {
            get { return UnderlyingInstrID_; }
            set { UnderlyingInstrID_ = value; }
        }
        /// <summary>
        /// 投机类型
        /// </summary>
        private Char HedgeType_ = new Char();
        /// <summary>
        /// The last field in the file. Like every char code here it defaults to `'\0'` and crosses
        /// interop as a 2-byte unsigned value.
        /// </summary>
        public char HedgeType
        {
            [return: MarshalAs(UnmanagedType.U2)]
            get { return HedgeType_; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { HedgeType_ = value; }
        }
    }
}
