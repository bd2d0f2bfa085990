/*
 * Defines plain mutable record classes that a trader API fills and reads. Request classes carry
 * either query filters or the parameters of a condition order. Response classes each describe one
 * returned record: a historical order, trade, transfer, delivery, exercise, lock or combination
 * action, or a condition order and its status. Every property only reads or writes its own private
 * backing field, with no validation, conversion, events or state shared between objects. Until
 * set, a value keeps its C# default: strings are null and sbyte, int and double fields are zero.
 * Nothing in these classes requires calls in any order.
 */
namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Holds one historical order as a single flat record: identifiers, instrument, direction and
    /// flags, requested, filled and cancelled quantities, prices, and timestamps. A new instance
    /// starts with every string null and every number zero. A reader therefore can't tell an unset
    /// field from a real zero, such as a zero price or a code whose value is 0. The volume fields
    /// are independent ints, and nothing here keeps TradeVolume plus CancelVolume within
    /// OrderVolume, so any such check belongs to the caller.
    /// </summary>
    public class CSHSInsRspQryHisOrderField 
    {

        /// <summary>
        /// Backing store for AccountID; it is null until assigned, and the setter keeps whatever
        /// string it receives, including an empty one.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            // Like every setter in this file, it assigns the value directly, with no trimming,
            // null check or change notification. Assigning null or an empty string therefore
            // succeeds silently.
            set
            {
                this.accountID = value;
            }
        }
		
        /// <summary>
        /// Order identifier kept as text. The class adds no format or uniqueness check, so matching
        /// records by this value compares the exact strings, including case and whitespace.
        /// </summary>
        private string orderSysID;

        /// <summary>
        /// 交易所分配的订单编号
        /// </summary>
        public string OrderSysID
        {
            get
            {
                return this.orderSysID;
            }
            set
            {
                this.orderSysID = value;
            }
        }
		
        /// <summary>
        /// Composite text identifier. The class never builds or splits it, and SessionID is stored
        /// as a separate int, so nothing here keeps the two consistent with each other.
        /// </summary>
        private string brokerOrderID;

        /// <summary>
        /// 接入端订单编号来源+会话号+接入编号
        /// </summary>
        public string BrokerOrderID
        {
            get
            {
                return this.brokerOrderID;
            }
            set
            {
                this.brokerOrderID = value;
            }
        }
		
		
        /// <summary>
        /// Session number as an int. A response that leaves it unset reads 0, which is
        /// indistinguishable from a session actually numbered 0.
        /// </summary>
        private int sessionID;

        /// <summary>
        /// 接入端的会话编号
        /// </summary>
        public int SessionID
        {
            get
            {
                return this.sessionID;
            }
            set
            {
                this.sessionID = value;
            }
        }
		
        /// <summary>
        /// Reference string stored as given. It is independent of BrokerOrderID and OrderSysID, and
        /// no member derives one from another.
        /// </summary>
        private string orderRef;

        /// <summary>
        /// 接入系统编号+接入端订单编号
        /// </summary>
        public string OrderRef
        {
            get
            {
                return this.orderRef;
            }
            set
            {
                this.orderRef = value;
            }
        }
		
		
        /// <summary>
        /// Exchange code as text. It is null, not empty, when unset, and code that tests for empty
        /// must also handle null.
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Instrument code as text, compared and stored exactly as provided; no case folding or
        /// padding removal happens here.
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
		
        /// <summary>
        /// Direction code held in one signed byte, so only values from -128 to 127 fit. The default
        /// 0 looks the same as a real code 0, so an unset direction cannot be detected from this
        /// field alone.
        /// </summary>
        private sbyte direction;
        /// <summary>
        /// 买卖方向 参考CHSInsDirectionType
        ///
        /// </summary>
        public sbyte Direction
        {
            get
            {
                return this.direction;
            }
            set
            {
                this.direction = value;
            }
        }
		

        /// <summary>
        /// Offset code in a single sbyte; like the other code fields, it is copied as a raw number
        /// with no check that the value is one the code table defines.
        /// </summary>
        private sbyte offsetFlag;
        /// <summary>
        /// 开平标志 参考CHSInsCloseType
        ///
        /// </summary>
        public sbyte OffsetFlag
        {
            get
            {
                return this.offsetFlag;
            }
            set
            {
                this.offsetFlag = value;
            }
        }
		

        /// <summary>
        /// Hedge-type code as an sbyte; any value from -128 to 127 is accepted by the setter.
        /// </summary>
        private sbyte hedgeType;
        /// <summary>
        /// 投机套保类型 参考CHSInsPositionType
        ///
        /// </summary>
        public sbyte HedgeType
        {
            get
            {
                return this.hedgeType;
            }
            set
            {
                this.hedgeType = value;
            }
        }
		
		
        /// <summary>
        /// Order price as a binary double, so a decimal price such as 3.1 is not stored exactly.
        /// Compare prices against a small tolerance rather than with ==, and expect 0.0 when the
        /// field was never filled.
        /// </summary>
        private double orderPrice;
        /// <summary>
        /// 委托价格
        /// </summary>
        public double OrderPrice
        {
            get
            {
                return this.orderPrice;
            }
            set
            {
                this.orderPrice = value;
            }
        }
		
		
        /// <summary>
        /// Requested quantity as a 32-bit int. The setter accepts zero and negative values without
        /// complaint.
        /// </summary>
        private int orderVolume;
        /// <summary>
        /// 委托数量
        /// </summary>
        public int OrderVolume
        {
            get
            {
                return this.orderVolume;
            }
            set
            {
                this.orderVolume = value;
            }
        }
		
        /// <summary>
        /// Order status code in one sbyte. It changes only when the setter is called; the class
        /// does not update it from the volume fields.
        /// </summary>
        private sbyte orderStatus;
        /// <summary>
        /// 委托状态 参考CHSInsOrderStatus
        ///
        /// </summary>
        public sbyte OrderStatus
        {
            get
            {
                return this.orderStatus;
            }
            set
            {
                this.orderStatus = value;
            }
        }
		
		
        /// <summary>
        /// Filled quantity. For example, an order of 10 with 6 filled and 4 cancelled would read
        /// OrderVolume 10, TradeVolume 6 and CancelVolume 4. The class stores each value as given,
        /// without checking that they add up.
        /// </summary>
        private int tradeVolume;
        /// <summary>
        /// 已成交数量
        /// </summary>
        public int TradeVolume
        {
            get
            {
                return this.tradeVolume;
            }
            set
            {
                this.tradeVolume = value;
            }
        }
		
        /// <summary>
        /// Cancelled quantity as an int, independent of the other volume fields.
        /// </summary>
        private int cancelVolume;
        /// <summary>
        /// 撤销数量
        /// </summary>
        public int CancelVolume
        {
            get
            {
                return this.cancelVolume;
            }
            set
            {
                this.cancelVolume = value;
            }
        }
		
        /// <summary>
        /// Fill price as a double. It is 0.0 when the record carries no fill price, which the type
        /// cannot distinguish from a genuine zero.
        /// </summary>
        private double tradePrice;
        /// <summary>
        /// 成交价格
        /// </summary>
        public double TradePrice
        {
            get
            {
                return this.tradePrice;
            }
            set
            {
                this.tradePrice = value;
            }
        }
		
		
        /// <summary>
        /// Trading day as a plain int. No date format is enforced, and 0 means unset.
        /// </summary>
        private int tradingDay;
        /// <summary>
        /// 交易日
        /// </summary>
        public int TradingDay
        {
            get
            {
                return this.tradingDay;
            }
            set
            {
                this.tradingDay = value;
            }
        }
		
		
        /// <summary>
        /// Insert date as an int, separate from TradingDay; the two fields need not hold the same
        /// number.
        /// </summary>
        private int insertDate;
        /// <summary>
        /// 委托日期
        /// </summary>
        public int InsertDate
        {
            get
            {
                return this.insertDate;
            }
            set
            {
                this.insertDate = value;
            }
        }
		
        /// <summary>
        /// Packed time in HHMMSSMMM form. 09:30:15.500 is stored as 93015500, because an int drops
        /// the hour's leading zero. To unpack a value v: hours = v / 10000000, minutes = v / 100000
        /// % 100, seconds = v / 1000 % 100, milliseconds = v % 1000. The largest valid time,
        /// 235959999, fits in an int.
        /// </summary>
        private int insertTime;
        /// <summary>
        /// 委托时间 格式：HHMMSSMMM
        /// </summary>
        public int InsertTime
        {
            get
            {
                return this.insertTime;
            }
            set
            {
                this.insertTime = value;
            }
        }
		
        /// <summary>
        /// Same packed HHMMSSMMM layout as InsertTime, so the two can be compared numerically when
        /// both come from the same day.
        /// </summary>
        private int reportTime;
        /// <summary>
        /// 委托回报时间 格式：HHMMSSMMM
        /// </summary>
        public int ReportTime
        {
            get
            {
                return this.reportTime;
            }
            set
            {
                this.reportTime = value;
            }
        }
		
		
        /// <summary>
        /// Order instruction as a raw int; the class neither interprets nor checks the number.
        /// </summary>
        private int orderCommand;
        /// <summary>
        /// 订单指令
        /// </summary>
        public int OrderCommand
        {
            get
            {
                return this.orderCommand;
            }
            set
            {
                this.orderCommand = value;
            }
        }
		
		
        /// <summary>
        /// Minimum fill quantity as an int, 0 when unset.
        /// </summary>
        private int minVolume;
        /// <summary>
        /// 最少成交量
        /// </summary>
        public int MinVolume
        {
            get
            {
                return this.minVolume;
            }
            set
            {
                this.minVolume = value;
            }
        }
		
		
        /// <summary>
        /// Trigger price as a double, subject to the same binary rounding as the other prices.
        /// </summary>
        private double springPrice;
        /// <summary>
        /// 强平触发价格
        /// </summary>
        public double SpringPrice
        {
            get
            {
                return this.springPrice;
            }
            set
            {
                this.springPrice = value;
            }
        }
		
        /// <summary>
        /// Swap flag code in a single sbyte.
        /// </summary>
        private sbyte swapOrderFlag;
        /// <summary>
        /// 换仓标志 参考CHSInsSwapOrderFlagType
        ///
        /// </summary>
        public sbyte SwapOrderFlag
        {
            get
            {
                return this.swapOrderFlag;
            }
            set
            {
                this.swapOrderFlag = value;
            }
        }
		

        /// <summary>
        /// Forced-close reason code in a single sbyte; 0 is both the default and a possible code.
        /// </summary>
        private sbyte forceCloseReason;
        /// <summary>
        /// 强平原因 参考CHSInsForceCloseReasonType
        ///
        /// </summary>
        public sbyte ForceCloseReason
        {
            get
            {
                return this.forceCloseReason;
            }
            set
            {
                this.forceCloseReason = value;
            }
        }
		
        /// <summary>
        /// Error text from the response. It stays null when none was supplied, so guard against
        /// null before printing or parsing it.
        /// </summary>
        private string errorMsg;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg
        {
            get
            {
                return this.errorMsg;
            }
            set
            {
                this.errorMsg = value;
            }
        }
		
        /// <summary>
        /// Underlying instrument code as text, stored separately from InstrumentID with no link
        /// between the two.
        /// </summary>
        private string underlyingInstrID;

        /// <summary>
        /// 标的物代码
        /// </summary>
        public string UnderlyingInstrID
        {
            get
            {
                return this.underlyingInstrID;
            }
            set
            {
                this.underlyingInstrID = value;
            }
        }
		

        /// <summary>
        /// Source code of the order as an sbyte.
        /// </summary>
        private sbyte orderSource;
        /// <summary>
        /// 委托来源 参考CHSInsOrderSourceType
        ///
        /// </summary>
        public sbyte OrderSource
        {
            get
            {
                return this.orderSource;
            }
            set
            {
                this.orderSource = value;
            }
        }
		
        /// <summary>
        /// Combination position identifier as text; null when the order has no such identifier
        /// filled in.
        /// </summary>
        private string combPositionID;
        /// <summary>
        /// 组合持仓编号
        /// </summary>
        public string CombPositionID
        {
            get
            {
                return this.combPositionID;
            }
            set
            {
                this.combPositionID = value;
            }
        }
		
        /// <summary>
        /// Exchange-side account number as text, kept apart from AccountID; the class does not map
        /// one to the other.
        /// </summary>
        private string exchangeAccountID;
        /// <summary>
        /// 交易所资金账户号
        /// </summary>
        public string ExchangeAccountID
        {
            get
            {
                return this.exchangeAccountID;
            }
            set
            {
                this.exchangeAccountID = value;
            }
        }
		
        /// <summary>
        /// Product account identifier as text.
        /// </summary>
        private string productAccountID;
        /// <summary>
        /// 产品账户编号
        /// </summary>
        public string ProductAccountID
        {
            get
            {
                return this.productAccountID;
            }
            set
            {
                this.productAccountID = value;
            }
        }
		
        /// <summary>
        /// Combination product identifier as text; like every string here, it is null until set.
        /// </summary>
        private string productCombiID;
        /// <summary>
        /// 组合产品编号
        /// </summary>
        public string ProductCombiID
        {
            get
            {
                return this.productCombiID;
            }
            set
            {
                this.productCombiID = value;
            }
        }
		
    };

    /// <summary>
    /// Filter for a trade-history query: an account, an exchange, an instrument and a date range.
    /// ExchangeID starts as null, not empty, and the class never converts one into the other, so a
    /// caller relying on the "empty means all" convention must assign an empty string explicitly.
    /// The date fields are not checked against each other.
    /// </summary>
    public class CSHSInsReqQryHisTradeField 
    {

        /// <summary>
        /// Account whose trades are requested; null until set.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		
        /// <summary>
        /// Exchange filter text. Left at its default it is null, which differs from an empty
        /// string.
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所代码，为空为查所有交易所
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Instrument filter text, stored exactly as provided.
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
		
		
        /// <summary>
        /// Lower date bound as an int, 0 when never set. Nothing here checks that it is not after
        /// EndDate.
        /// </summary>
        private int beginDate;
        /// <summary>
        /// 日期从起开始
        /// </summary>
        public int BeginDate
        {
            get
            {
                return this.beginDate;
            }
            set
            {
                this.beginDate = value;
            }
        }
		

        /// <summary>
        /// Upper date bound as an int. A value smaller than BeginDate is accepted without
        /// complaint.
        /// </summary>
        private int endDate;
        /// <summary>
        /// 日期到结束
        /// </summary>
        public int EndDate
        {
            get
            {
                return this.endDate;
            }
            set
            {
                this.endDate = value;
            }
        }
		
    };

    /// <summary>
    /// Holds one historical trade: identifiers linking it to its order, the instrument, direction
    /// and flags, the fill, the order's own price and quantity, time and commission. Each instance
    /// is one record; nothing aggregates several trades. TotalTradeVolume is stored as delivered
    /// and is not derived from TradeVolume.
    /// </summary>
    public class CSHSInsRspQryHisTradeField 
    {

        /// <summary>
        /// Account that made the trade; null until assigned.
        /// </summary>
        private string accountID;
        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		
        /// <summary>
        /// Trade identifier as text. Together with OrderSysID it ties the fill back to its order,
        /// but no member enforces that link.
        /// </summary>
        private string tradeID;
        /// <summary>
        /// 交易所分配的成交编号
        /// </summary>
        public string TradeID
        {
            get
            {
                return this.tradeID;
            }
            set
            {
                this.tradeID = value;
            }
        }
		
        /// <summary>
        /// Identifier of the order this trade filled, kept as a plain string.
        /// </summary>
        private string orderSysID;
        /// <summary>
        /// 交易所分配的订单编号
        /// </summary>
        public string OrderSysID
        {
            get
            {
                return this.orderSysID;
            }
            set
            {
                this.orderSysID = value;
            }
        }
		
        /// <summary>
        /// Composite order identifier as text, never parsed here.
        /// </summary>
        private string brokerOrderID;
        /// <summary>
        /// 接入端订单编号来源+会话号+接入编号
        /// </summary>
        public string BrokerOrderID
        {
            get
            {
                return this.brokerOrderID;
            }
            set
            {
                this.brokerOrderID = value;
            }
        }
		
		
        /// <summary>
        /// Session number as an int; 0 when unset.
        /// </summary>
        private int sessionID;
        /// <summary>
        /// 接入端的会话编号
        /// </summary>
        public int SessionID
        {
            get
            {
                return this.sessionID;
            }
            set
            {
                this.sessionID = value;
            }
        }
		
        /// <summary>
        /// Reference string as given, with no relation enforced to the other identifiers.
        /// </summary>
        private string orderRef;
        /// <summary>
        /// 接入系统编号+接入端订单编号
        /// </summary>
        public string OrderRef
        {
            get
            {
                return this.orderRef;
            }
            set
            {
                this.orderRef = value;
            }
        }
		
        /// <summary>
        /// Exchange code as text.
        /// </summary>
        private string exchangeID;
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Instrument code as text.
        /// </summary>
        private string instrumentID;
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
		
        /// <summary>
        /// Direction code in one sbyte; the default 0 can't be told apart from a real code 0.
        /// </summary>
        private sbyte direction;
        /// <summary>
        /// 买卖方向 参考CHSInsDirectionType
        ///
        /// </summary>
        public sbyte Direction
        {
            get
            {
                return this.direction;
            }
            set
            {
                this.direction = value;
            }
        }
		

        /// <summary>
        /// Offset code in one sbyte.
        /// </summary>
        private sbyte offsetFlag;
        /// <summary>
        /// 开平标志 参考CHSInsCloseType
        ///
        /// </summary>
        public sbyte OffsetFlag
        {
            get
            {
                return this.offsetFlag;
            }
            set
            {
                this.offsetFlag = value;
            }
        }
		

        /// <summary>
        /// Hedge-type code in one sbyte.
        /// </summary>
        private sbyte hedgeType;
        /// <summary>
        /// 投机套保类型 参考CHSInsPositionType
        ///
        /// </summary>
        public sbyte HedgeType
        {
            get
            {
                return this.hedgeType;
            }
            set
            {
                this.hedgeType = value;
            }
        }
		
        /// <summary>
        /// Quantity filled by this trade alone, as an int.
        /// </summary>
        private int tradeVolume;
        /// <summary>
        /// 成交数量
        /// </summary>
        public int TradeVolume
        {
            get
            {
                return this.tradeVolume;
            }
            set
            {
                this.tradeVolume = value;
            }
        }
		
        /// <summary>
        /// Price of this fill as a double. It may differ from OrderPrice, and neither value is
        /// derived from the other.
        /// </summary>
        private double tradePrice;
        /// <summary>
        /// 成交价格
        /// </summary>
        public double TradePrice
        {
            get
            {
                return this.tradePrice;
            }
            set
            {
                this.tradePrice = value;
            }
        }
		
        /// <summary>
        /// Trading day as an int, with no format check.
        /// </summary>
        private int tradingDay;
        /// <summary>
        /// 交易日
        /// </summary>
        public int TradingDay
        {
            get
            {
                return this.tradingDay;
            }
            set
            {
                this.tradingDay = value;
            }
        }
		
        /// <summary>
        /// Cumulative filled quantity, stored as delivered. With two trades of 3 and 5 on the same
        /// instrument, the second record could read TradeVolume 5 and TotalTradeVolume 8, but the
        /// class never computes that sum.
        /// </summary>
        private int totalTradeVolume;
        /// <summary>
        /// 当日该合约累计已成交数量
        /// </summary>
        public int TotalTradeVolume
        {
            get
            {
                return this.totalTradeVolume;
            }
            set
            {
                this.totalTradeVolume = value;
            }
        }
		
		
        /// <summary>
        /// Price of the originating order as a double, carried alongside the trade.
        /// </summary>
        private double orderPrice;
        /// <summary>
        /// 委托价格
        /// </summary>
        public double OrderPrice
        {
            get
            {
                return this.orderPrice;
            }
            set
            {
                this.orderPrice = value;
            }
        }
		
		
        /// <summary>
        /// Quantity of the originating order as an int.
        /// </summary>
        private int orderVolume;
        /// <summary>
        /// 委托数量
        /// </summary>
        public int OrderVolume
        {
            get
            {
                return this.orderVolume;
            }
            set
            {
                this.orderVolume = value;
            }
        }
		

        /// <summary>
        /// Status code of the originating order as an sbyte.
        /// </summary>
        private sbyte orderStatus;
        /// <summary>
        /// 委托状态 参考CHSInsOrderStatus
        ///
        /// </summary>
        public sbyte OrderStatus
        {
            get
            {
                return this.orderStatus;
            }
            set
            {
                this.orderStatus = value;
            }
        }
		
        /// <summary>
        /// Packed HHMMSSMMM time: 14:59:59.120 reads 145959120, so the hour is v / 10000000 and the
        /// milliseconds are v % 1000.
        /// </summary>
        private int tradeTime;
        /// <summary>
        /// 成交时间 格式：HHMMSSMMM
        /// </summary>
        public int TradeTime
        {
            get
            {
                return this.tradeTime;
            }
            set
            {
                this.tradeTime = value;
            }
        }
		
        /// <summary>
        /// Commission as a double, subject to binary rounding; round before displaying money
        /// values.
        /// </summary>
        private double commission;
        /// <summary>
        /// 手续费
        /// </summary>
        public double Commission
        {
            get
            {
                return this.commission;
            }
            set
            {
                this.commission = value;
            }
        }
		
        /// <summary>
        /// Underlying instrument code as text.
        /// </summary>
        private string underlyingInstrID;
        /// <summary>
        /// 标的物代码
        /// </summary>
        public string UnderlyingInstrID
        {
            get
            {
                return this.underlyingInstrID;
            }
            set
            {
                this.underlyingInstrID = value;
            }
        }
		
        /// <summary>
        /// Combination position identifier as text, null when absent.
        /// </summary>
        private string combPositionID;
        /// <summary>
        /// 组合持仓编号
        /// </summary>
        public string CombPositionID
        {
            get
            {
                return this.combPositionID;
            }
            set
            {
                this.combPositionID = value;
            }
        }
		
        /// <summary>
        /// Exchange-side account number as text.
        /// </summary>
        private string exchangeAccountID;
        /// <summary>
        /// 交易所资金账户号
        /// </summary>
        public string ExchangeAccountID
        {
            get
            {
                return this.exchangeAccountID;
            }
            set
            {
                this.exchangeAccountID = value;
            }
        }
		
        /// <summary>
        /// Product account identifier as text.
        /// </summary>
        private string productAccountID;
        /// <summary>
        /// 产品账户编号
        /// </summary>
        public string ProductAccountID
        {
            get
            {
                return this.productAccountID;
            }
            set
            {
                this.productAccountID = value;
            }
        }
		
        /// <summary>
        /// Combination product identifier as text.
        /// </summary>
        private string productCombiID;
        /// <summary>
        /// 组合产品编号
        /// </summary>
        public string ProductCombiID
        {
            get
            {
                return this.productCombiID;
            }
            set
            {
                this.productCombiID = value;
            }
        }
		
    };

    /// <summary>
    /// Filter for a bank-transfer history query: an account, a bank code and a date range. There is
    /// no exchange or instrument field here, and BankID starts as null.
    /// </summary>
    public class CSHSInsReqQryHisTransferField 
    {

        /// <summary>
        /// Account whose transfers are requested.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		

		
        /// <summary>
        /// Bank filter as text; null when unset, which is not the same as an empty string.
        /// </summary>
        private string bankID;

        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankID
        {
            get
            {
                return this.bankID;
            }
            set
            {
                this.bankID = value;
            }
        }
		
        /// <summary>
        /// Start of the date range as an int, 0 by default.
        /// </summary>
        private int beginDate;
        /// <summary>
        /// 日期从起开始
        /// </summary>
        public int BeginDate
        {
            get
            {
                return this.beginDate;
            }
            set
            {
                this.beginDate = value;
            }
        }
		
        /// <summary>
        /// End of the date range as an int; not checked against BeginDate.
        /// </summary>
        private int endDate;
        /// <summary>
        /// 日期到结束
        /// </summary>
        public int EndDate
        {
            get
            {
                return this.endDate;
            }
            set
            {
                this.endDate = value;
            }
        }
		
    };

    /// <summary>
    /// Holds one historical transfer between a bank and the account: a serial number, bank and
    /// business names, amount, time, status, source, currency, dates and remarks. TransferTime uses
    /// a shorter packed format than the order and trade times. TransferOccasion is a string, while
    /// the other code fields here are sbytes.
    /// </summary>
    public class CSHSInsRspQryHisTransferField 
    {

        /// <summary>
        /// Account involved in the transfer.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		
        /// <summary>
        /// Serial number as an int; 0 when unset, and not unique by construction here.
        /// </summary>
        private int transferSerialID;

        /// <summary>
        /// 转账流水号
        /// </summary>
        public int TransferSerialID
        {
            get
            {
                return this.transferSerialID;
            }
            set
            {
                this.transferSerialID = value;
            }
        }
		
        /// <summary>
        /// Bank code as text, independent of BankName; the class does not look one up from the
        /// other.
        /// </summary>
        private string bankID;

        /// <summary>
        /// 中期所分配的银行代码
        /// </summary>
        public string BankID
        {
            get
            {
                return this.bankID;
            }
            set
            {
                this.bankID = value;
            }
        }
		
        /// <summary>
        /// Display name of the bank, stored as given.
        /// </summary>
        private string bankName;
        /// <summary>
        /// 银行名称
        /// </summary>
        public string BankName
        {
            get
            {
                return this.bankName;
            }
            set
            {
                this.bankName = value;
            }
        }
		
        /// <summary>
        /// Business name text, stored as given.
        /// </summary>
        private string businessName;
        /// <summary>
        /// 业务名称
        /// </summary>
        public string BusinessName
        {
            get
            {
                return this.businessName;
            }
            set
            {
                this.businessName = value;
            }
        }
		
		
        /// <summary>
        /// Transfer amount as a double. Its sign is carried as delivered, and binary rounding
        /// applies, so round before showing money.
        /// </summary>
        private double occurBalance;
        /// <summary>
        /// 金额
        /// </summary>
        public double OccurBalance
        {
            get
            {
                return this.occurBalance;
            }
            set
            {
                this.occurBalance = value;
            }
        }
		
        /// <summary>
        /// Packed HHMMSS time with no milliseconds: 14:05:09 is stored as 140509, and 08:00:00 is
        /// stored as 80000 because the leading zero drops. Unpack with v / 10000, v / 100 % 100 and
        /// v % 100.
        /// </summary>
        private int transferTime;
        /// <summary>
        /// 转账时间 格式：HHMMSS
        /// </summary>
        public int TransferTime
        {
            get
            {
                return this.transferTime;
            }
            set
            {
                this.transferTime = value;
            }
        }
		
        /// <summary>
        /// Transfer status code in one sbyte.
        /// </summary>
        private sbyte transferStatus;
        /// <summary>
        /// 转账状态 参考CHSInsTransferStatus
        ///
        /// </summary>
        public sbyte TransferStatus
        {
            get
            {
                return this.transferStatus;
            }
            set
            {
                this.transferStatus = value;
            }
        }
		

        /// <summary>
        /// Source code of the transfer in one sbyte.
        /// </summary>
        private sbyte transferSource;
        /// <summary>
        /// 转账来源 参考CHSInsOrderSourceType
        ///
        /// </summary>
        public sbyte TransferSource
        {
            get
            {
                return this.transferSource;
            }
            set
            {
                this.transferSource = value;
            }
        }
		
        /// <summary>
        /// Free-text remark, null when absent.
        /// </summary>
        private string remarks;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks
        {
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
            }
        }
		

        /// <summary>
        /// Currency code as a single sbyte rather than a text code.
        /// </summary>
        private sbyte currencyID;
        /// <summary>
        /// 币种代码 参考CHSInsCurrencyID
        ///
        /// </summary>
        public sbyte CurrencyID
        {
            get
            {
                return this.currencyID;
            }
            set
            {
                this.currencyID = value;
            }
        }
		
        /// <summary>
        /// Date of the source information as an int, separate from TradingDay.
        /// </summary>
        private int orderSourceDate;
        /// <summary>
        /// 源信息的日期
        /// </summary>
        public int OrderSourceDate
        {
            get
            {
                return this.orderSourceDate;
            }
            set
            {
                this.orderSourceDate = value;
            }
        }
		
        /// <summary>
        /// Trading day as an int.
        /// </summary>
        private int tradingDay;
        /// <summary>
        /// 交易日
        /// </summary>
        public int TradingDay
        {
            get
            {
                return this.tradingDay;
            }
            set
            {
                this.tradingDay = value;
            }
        }
		
        /// <summary>
        /// Occasion code held as a string, unlike the sbyte code fields. Compare it as text, and
        /// treat null as unset.
        /// </summary>
        private string transferOccasion;
        /// <summary>
        /// 转账时机 参考CHSInsTransferOccasionType
        ///
        /// </summary>
        public string TransferOccasion
        {
            get
            {
                return this.transferOccasion;
            }
            set
            {
                this.transferOccasion = value;
            }
        }
		
    };

    /// <summary>
    /// Filter for a delivery-history query: an account, an exchange, an instrument and a date
    /// range. Its shape matches the trade-history filter, and it likewise keeps null and empty
    /// distinct.
    /// </summary>
    public class CSHSInsReqQryHisDeliverField 
    {

        /// <summary>
        /// Account whose deliveries are requested.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		

        /// <summary>
        /// Exchange filter text; null by default, not empty.
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所代码，为空为查所有交易所
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Instrument filter text.
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
		
		
        /// <summary>
        /// Lower date bound as an int.
        /// </summary>
        private int beginDate;
        /// <summary>
        /// 日期从起开始
        /// </summary>
        public int BeginDate
        {
            get
            {
                return this.beginDate;
            }
            set
            {
                this.beginDate = value;
            }
        }
		

        /// <summary>
        /// Upper date bound as an int; accepted even when it is below BeginDate.
        /// </summary>
        private int endDate;
        /// <summary>
        /// 日期到结束
        /// </summary>
        public int EndDate
        {
            get
            {
                return this.endDate;
            }
            set
            {
                this.endDate = value;
            }
        }
		
    };

    /// <summary>
    /// Holds one historical delivery record: trade and order identifiers, the instrument and its
    /// name, flags, quantities and prices, several timestamps, post-delivery balance and volume,
    /// and three separate charges. ReportTime and TradeTime use different packed formats, and no
    /// total of the charges is kept.
    /// </summary>
    public class CSHSInsRspQryHisDeliverField 
    {

        /// <summary>
        /// Account that took the delivery.
        /// </summary>
        private string accountID;
        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		
        /// <summary>
        /// Trade identifier as text.
        /// </summary>
        private string tradeID;
        /// <summary>
        /// 交易所分配的成交编号
        /// </summary>
        public string TradeID
        {
            get
            {
                return this.tradeID;
            }
            set
            {
                this.tradeID = value;
            }
        }
		
        /// <summary>
        /// Order identifier as text.
        /// </summary>
        private string orderSysID;
        /// <summary>
        /// 交易所分配的订单编号
        /// </summary>
        public string OrderSysID
        {
            get
            {
                return this.orderSysID;
            }
            set
            {
                this.orderSysID = value;
            }
        }
		
        /// <summary>
        /// Composite order identifier as text.
        /// </summary>
        private string brokerOrderID;
        /// <summary>
        /// 接入端订单编号来源+会话号+接入编号
        /// </summary>
        public string BrokerOrderID
        {
            get
            {
                return this.brokerOrderID;
            }
            set
            {
                this.brokerOrderID = value;
            }
        }
		
        /// <summary>
        /// Exchange code as text.
        /// </summary>
        private string exchangeID;
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Instrument code as text.
        /// </summary>
        private string instrumentID;
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
		
        /// <summary>
        /// Instrument display name, carried alongside InstrumentID with no lookup between them.
        /// </summary>
        private string instrumentName;

        /// <summary>
        /// 合约名称
        /// </summary>
        public string InstrumentName
        {
            get
            {
                return this.instrumentName;
            }
            set
            {
                this.instrumentName = value;
            }
        }
		

        /// <summary>
        /// Direction code in one sbyte.
        /// </summary>
        private sbyte direction;
        /// <summary>
        /// 买卖方向 参考CHSInsDirectionType
        ///
        /// </summary>
        public sbyte Direction
        {
            get
            {
                return this.direction;
            }
            set
            {
                this.direction = value;
            }
        }
		

        /// <summary>
        /// Offset code in one sbyte.
        /// </summary>
        private sbyte offsetFlag;
        /// <summary>
        /// 开平标志 参考CHSInsCloseType
        ///
        /// </summary>
        public sbyte OffsetFlag
        {
            get
            {
                return this.offsetFlag;
            }
            set
            {
                this.offsetFlag = value;
            }
        }
		

        /// <summary>
        /// Position-type code in one sbyte, separate from HedgeType.
        /// </summary>
        private sbyte positionType;
        /// <summary>
        /// 持仓类型 参考CHSInsTradingRoleType
        ///
        /// </summary>
        public sbyte PositionType
        {
            get
            {
                return this.positionType;
            }
            set
            {
                this.positionType = value;
            }
        }
		

        /// <summary>
        /// Hedge-type code in one sbyte.
        /// </summary>
        private sbyte hedgeType;
        /// <summary>
        /// 投机套保类型 参考CHSInsPositionType
        ///
        /// </summary>
        public sbyte HedgeType
        {
            get
            {
                return this.hedgeType;
            }
            set
            {
                this.hedgeType = value;
            }
        }
		
        /// <summary>
        /// Business name text.
        /// </summary>
        private string businessName;
        /// <summary>
        /// 业务名称
        /// </summary>
        public string BusinessName
        {
            get
            {
                return this.businessName;
            }
            set
            {
                this.businessName = value;
            }
        }
		
        /// <summary>
        /// Delivered quantity as an int.
        /// </summary>
        private int tradeVolume;
        /// <summary>
        /// 成交数量
        /// </summary>
        public int TradeVolume
        {
            get
            {
                return this.tradeVolume;
            }
            set
            {
                this.tradeVolume = value;
            }
        }
		
        /// <summary>
        /// Delivery price as a double.
        /// </summary>
        private double tradePrice;
        /// <summary>
        /// 成交价格
        /// </summary>
        public double TradePrice
        {
            get
            {
                return this.tradePrice;
            }
            set
            {
                this.tradePrice = value;
            }
        }
		
        /// <summary>
        /// Trading day as an int.
        /// </summary>
        private int tradingDay;
        /// <summary>
        /// 交易日
        /// </summary>
        public int TradingDay
        {
            get
            {
                return this.tradingDay;
            }
            set
            {
                this.tradingDay = value;
            }
        }
		
        /// <summary>
        /// Packed HHMMSS time, unlike TradeTime below, which has milliseconds. For the same moment
        /// 10:00:00, ReportTime reads 100000 but TradeTime reads 100000000, so scale one before
        /// comparing them.
        /// </summary>
        private int reportTime;
        /// <summary>
        /// 成交回报时间 格式：HHMMSS
        /// </summary>
        public int ReportTime
        {
            get
            {
                return this.reportTime;
            }
            set
            {
                this.reportTime = value;
            }
        }
		
        /// <summary>
        /// Traded amount as a double, stored as given. It is not computed here from TradePrice
        /// times TradeVolume.
        /// </summary>
        private double tradeBalance;

        /// <summary>
        /// 交易金额
        /// </summary>
        public double TradeBalance
        {
            get
            {
                return this.tradeBalance;
            }
            set
            {
                this.tradeBalance = value;
            }
        }
		
        /// <summary>
        /// Packed HHMMSSMMM time; divide by 1000 to get the HHMMSS form used by ReportTime.
        /// </summary>
        private int tradeTime;

        /// <summary>
        /// 成交时间 格式：HHMMSSMMM
        /// </summary>
        public int TradeTime
        {
            get
            {
                return this.tradeTime;
            }
            set
            {
                this.tradeTime = value;
            }
        }
		

        /// <summary>
        /// Balance after delivery as a double, delivered as-is.
        /// </summary>
        private double postBalance;
        /// <summary>
        /// 交割后资金余额
        /// </summary>
        public double PostBalance
        {
            get
            {
                return this.postBalance;
            }
            set
            {
                this.postBalance = value;
            }
        }
		
        /// <summary>
        /// Position quantity after delivery as an int.
        /// </summary>
        private int postVolume;
        /// <summary>
        /// 交割后持仓数量
        /// </summary>
        public int PostVolume
        {
            get
            {
                return this.postVolume;
            }
            set
            {
                this.postVolume = value;
            }
        }
		
        /// <summary>
        /// Commission as a double; one of three separate charge fields.
        /// </summary>
        private double commission;
        /// <summary>
        /// 手续费
        /// </summary>
        public double Commission
        {
            get
            {
                return this.commission;
            }
            set
            {
                this.commission = value;
            }
        }
		
        /// <summary>
        /// Stamp duty as a double. Any total of the charges, for example 1.5 + 0.3 + 0.2 = 2.0, has
        /// to be added up by the caller, ideally with rounding.
        /// </summary>
        private double stampDuty;
        /// <summary>
        /// 印花税
        /// </summary>
        public double StampDuty
        {
            get
            {
                return this.stampDuty;
            }
            set
            {
                this.stampDuty = value;
            }
        }
		
        /// <summary>
        /// Transfer fee as a double.
        /// </summary>
        private double transferFee;
        /// <summary>
        /// 过户费
        /// </summary>
        public double TransferFee
        {
            get
            {
                return this.transferFee;
            }
            set
            {
                this.transferFee = value;
            }
        }
		
        /// <summary>
        /// Underlying instrument code as text.
        /// </summary>
        private string underlyingInstrID;
        /// <summary>
        /// 标的物代码
        /// </summary>
        public string UnderlyingInstrID
        {
            get
            {
                return this.underlyingInstrID;
            }
            set
            {
                this.underlyingInstrID = value;
            }
        }
		
    };

    /// <summary>
    /// Filter for an exercise-history query: an account, an exchange, an instrument, an exercise
    /// identifier and a date range. Every filter field starts as null or 0, and none are checked
    /// here.
    /// </summary>
    public class CSHSInsReqQryHisExerciseField 
    {

        /// <summary>
        /// Account whose exercises are requested.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		

        /// <summary>
        /// Exchange filter text, null by default.
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所代码，为空为查所有交易所
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Instrument filter text.
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
		
        /// <summary>
        /// Exercise identifier filter as text; left null when unset.
        /// </summary>
        private string exerciseOrderSysID;

        /// <summary>
        /// 签名的执行编码
        /// </summary>
        public string ExerciseOrderSysID
        {
            get
            {
                return this.exerciseOrderSysID;
            }
            set
            {
                this.exerciseOrderSysID = value;
            }
        }
		
		
        /// <summary>
        /// Lower date bound as an int.
        /// </summary>
        private int beginDate;
        /// <summary>
        /// 日期从起开始
        /// </summary>
        public int BeginDate
        {
            get
            {
                return this.beginDate;
            }
            set
            {
                this.beginDate = value;
            }
        }
		

        /// <summary>
        /// Upper date bound as an int.
        /// </summary>
        private int endDate;
        /// <summary>
        /// 日期到结束
        /// </summary>
        public int EndDate
        {
            get
            {
                return this.endDate;
            }
            set
            {
                this.endDate = value;
            }
        }
		
    };

    /// <summary>
    /// Holds one historical exercise request: its identifiers, the instrument, exercise type,
    /// quantity, status, insert date and time, error text, and close-related codes. It has no trade
    /// price or fill fields.
    /// </summary>
    public class CSHSInsRspQryHisExerciseField 
    {

        /// <summary>
        /// Account that submitted the exercise.
        /// </summary>
        private string accountID;
        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		
        /// <summary>
        /// Exercise identifier as text.
        /// </summary>
        private string exerciseOrderSysID;
        /// <summary>
        /// 交易所分配的订单编号
        /// </summary>
        public string ExerciseOrderSysID
        {
            get
            {
                return this.exerciseOrderSysID;
            }
            set
            {
                this.exerciseOrderSysID = value;
            }
        }
		
		
        /// <summary>
        /// Session number as an int.
        /// </summary>
        private int sessionID;
        /// <summary>
        /// 接入端的会话编号
        /// </summary>
        public int SessionID
        {
            get
            {
                return this.sessionID;
            }
            set
            {
                this.sessionID = value;
            }
        }
		
        /// <summary>
        /// Reference string for the exercise, stored as given.
        /// </summary>
        private string exerciseRef;
        /// <summary>
        /// 接入系统编号+接入端订单编号
        /// </summary>
        public string ExerciseRef
        {
            get
            {
                return this.exerciseRef;
            }
            set
            {
                this.exerciseRef = value;
            }
        }
		
        /// <summary>
        /// Exchange code as text.
        /// </summary>
        private string exchangeID;
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Instrument code as text.
        /// </summary>
        private string instrumentID;
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
		

        /// <summary>
        /// Hedge-type code in one sbyte.
        /// </summary>
        private sbyte hedgeType;
        /// <summary>
        /// 投机套保类型 参考CHSInsPositionType
        ///
        /// </summary>
        public sbyte HedgeType
        {
            get
            {
                return this.hedgeType;
            }
            set
            {
                this.hedgeType = value;
            }
        }
		

        /// <summary>
        /// Exercise-type code in one sbyte.
        /// </summary>
        private sbyte exerciseType;
        /// <summary>
        /// 行权执行方式 参考CHSInsExerciseTypeType
        ///
        /// </summary>
        public sbyte ExerciseType
        {
            get
            {
                return this.exerciseType;
            }
            set
            {
                this.exerciseType = value;
            }
        }
		
        /// <summary>
        /// Requested exercise quantity as an int.
        /// </summary>
        private int orderVolume;
        /// <summary>
        /// 委托数量
        /// </summary>
        public int OrderVolume
        {
            get
            {
                return this.orderVolume;
            }
            set
            {
                this.orderVolume = value;
            }
        }
		

        /// <summary>
        /// Status code in one sbyte.
        /// </summary>
        private sbyte orderStatus;
        /// <summary>
        /// 委托状态 参考CHSInsOrderStatus
        ///
        /// </summary>
        public sbyte OrderStatus
        {
            get
            {
                return this.orderStatus;
            }
            set
            {
                this.orderStatus = value;
            }
        }
		
        /// <summary>
        /// Insert date as an int.
        /// </summary>
        private int insertDate;
        /// <summary>
        /// 委托日期
        /// </summary>
        public int InsertDate
        {
            get
            {
                return this.insertDate;
            }
            set
            {
                this.insertDate = value;
            }
        }
		
        /// <summary>
        /// Packed HHMMSSMMM time, unpacked as shown for the order record.
        /// </summary>
        private int insertTime;
        /// <summary>
        /// 委托时间 格式：HHMMSSMMM
        /// </summary>
        public int InsertTime
        {
            get
            {
                return this.insertTime;
            }
            set
            {
                this.insertTime = value;
            }
        }
		
        /// <summary>
        /// Error text; null when the record carries none.
        /// </summary>
        private string errorMsg;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg
        {
            get
            {
                return this.errorMsg;
            }
            set
            {
                this.errorMsg = value;
            }
        }
		

        /// <summary>
        /// Underlying instrument code as text.
        /// </summary>
        private string underlyingInstrID;
        /// <summary>
        /// 标的物代码
        /// </summary>
        public string UnderlyingInstrID
        {
            get
            {
                return this.underlyingInstrID;
            }
            set
            {
                this.underlyingInstrID = value;
            }
        }
		

        /// <summary>
        /// Source code in one sbyte.
        /// </summary>
        private sbyte orderSource;
        /// <summary>
        /// 委托来源 参考CHSInsOrderSourceType
        ///
        /// </summary>
        public sbyte OrderSource
        {
            get
            {
                return this.orderSource;
            }
            set
            {
                this.orderSource = value;
            }
        }
		

        /// <summary>
        /// Close-flag code in one sbyte.
        /// </summary>
        private sbyte closeFlag;
        /// <summary>
        /// 是否自动平仓 参考CHSInsCloseFlagType
        ///
        /// </summary>
        public sbyte CloseFlag
        {
            get
            {
                return this.closeFlag;
            }
            set
            {
                this.closeFlag = value;
            }
        }
		

        /// <summary>
        /// Offset code in one sbyte, stored alongside CloseFlag; no member ties the two together.
        /// </summary>
        private sbyte offsetFlag;
        /// <summary>
        /// 开平标志 参考CHSInsCloseTypeType
        ///
        /// </summary>
        public sbyte OffsetFlag
        {
            get
            {
                return this.offsetFlag;
            }
            set
            {
                this.offsetFlag = value;
            }
        }
		
    };

    /// <summary>
    /// Filter for a lock-history query. It selects by underlying instrument rather than by
    /// instrument, and also by lock identifier and date range.
    /// </summary>
    public class CSHSInsReqQryHisLockField 
    {

        /// <summary>
        /// Account whose lock records are requested.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		

        /// <summary>
        /// Exchange filter text, null by default.
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所代码，为空为查所有交易所
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Underlying instrument filter as text.
        /// </summary>
        private string underlyingInstrID;

        /// <summary>
        /// 标的物代码
        /// </summary>
        public string UnderlyingInstrID
        {
            get
            {
                return this.underlyingInstrID;
            }
            set
            {
                this.underlyingInstrID = value;
            }
        }
		
        /// <summary>
        /// Lock identifier filter as text.
        /// </summary>
        private string lockOrderSysID;

        /// <summary>
        /// 交易所分配的锁定编号
        /// </summary>
        public string LockOrderSysID
        {
            get
            {
                return this.lockOrderSysID;
            }
            set
            {
                this.lockOrderSysID = value;
            }
        }
		
		
        /// <summary>
        /// Lower date bound as an int.
        /// </summary>
        private int beginDate;
        /// <summary>
        /// 日期从起开始
        /// </summary>
        public int BeginDate
        {
            get
            {
                return this.beginDate;
            }
            set
            {
                this.beginDate = value;
            }
        }
		

        /// <summary>
        /// Upper date bound as an int.
        /// </summary>
        private int endDate;
        /// <summary>
        /// 日期到结束
        /// </summary>
        public int EndDate
        {
            get
            {
                return this.endDate;
            }
            set
            {
                this.endDate = value;
            }
        }
		
    };

    /// <summary>
    /// Holds one historical lock or unlock request: identifiers, the underlying instrument, action
    /// type, quantity, status, trading day, insert time, error text and source. It has TradingDay
    /// but no InsertDate, so InsertTime pairs with TradingDay.
    /// </summary>
    public class CSHSInsRspQryHisLockField 
    {

        /// <summary>
        /// Account that submitted the lock action.
        /// </summary>
        private string accountID;
        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		
        /// <summary>
        /// Lock identifier as text.
        /// </summary>
        private string lockOrderSysID;
        /// <summary>
        /// 交易所分配的锁定编号
        /// </summary>
        public string LockOrderSysID
        {
            get
            {
                return this.lockOrderSysID;
            }
            set
            {
                this.lockOrderSysID = value;
            }
        }
		
        /// <summary>
        /// Exchange code as text.
        /// </summary>
        private string exchangeID;
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Underlying instrument code as text.
        /// </summary>
        private string underlyingInstrID;
        /// <summary>
        /// 标的物代码
        /// </summary>
        public string UnderlyingInstrID
        {
            get
            {
                return this.underlyingInstrID;
            }
            set
            {
                this.underlyingInstrID = value;
            }
        }
		

        /// <summary>
        /// Action code in one sbyte; lock and unlock are told apart only by this value.
        /// </summary>
        private sbyte lockType;
        /// <summary>
        /// 动作类型 是：锁定，解锁 参考CHSInsLockTypeType
        ///
        /// </summary>
        public sbyte LockType
        {
            get
            {
                return this.lockType;
            }
            set
            {
                this.lockType = value;
            }
        }
		
        /// <summary>
        /// Requested quantity as an int.
        /// </summary>
        private int orderVolume;
        /// <summary>
        /// 委托数量
        /// </summary>
        public int OrderVolume
        {
            get
            {
                return this.orderVolume;
            }
            set
            {
                this.orderVolume = value;
            }
        }
		

        /// <summary>
        /// Status code in one sbyte.
        /// </summary>
        private sbyte orderStatus;
        /// <summary>
        /// 委托状态 参考CHSInsOrderStatus
        ///
        /// </summary>
        public sbyte OrderStatus
        {
            get
            {
                return this.orderStatus;
            }
            set
            {
                this.orderStatus = value;
            }
        }
		
        /// <summary>
        /// Trading day as an int.
        /// </summary>
        private int tradingDay;
        /// <summary>
        /// 交易日
        /// </summary>
        public int TradingDay
        {
            get
            {
                return this.tradingDay;
            }
            set
            {
                this.tradingDay = value;
            }
        }
		
        /// <summary>
        /// Packed HHMMSSMMM time.
        /// </summary>
        private int insertTime;
        /// <summary>
        /// 委托时间 格式：HHMMSSMMM
        /// </summary>
        public int InsertTime
        {
            get
            {
                return this.insertTime;
            }
            set
            {
                this.insertTime = value;
            }
        }
		
        /// <summary>
        /// Error text, null when absent.
        /// </summary>
        private string errorMsg;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg
        {
            get
            {
                return this.errorMsg;
            }
            set
            {
                this.errorMsg = value;
            }
        }
		

        /// <summary>
        /// Source code in one sbyte.
        /// </summary>
        private sbyte orderSource;
        /// <summary>
        /// 委托来源 参考CHSInsOrderSourceType
        ///
        /// </summary>
        public sbyte OrderSource
        {
            get
            {
                return this.orderSource;
            }
            set
            {
                this.orderSource = value;
            }
        }
		
    };

    /// <summary>
    /// Filter for a combination-action history query: an account, a combination identifier, an
    /// exchange, an instrument and a date range.
    /// </summary>
    public class CSHSInsReqQryHisCombActionField 
    {

        /// <summary>
        /// Account whose combination actions are requested.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		

        /// <summary>
        /// Combination order identifier filter as text.
        /// </summary>
        private string combOrderSysID;

        /// <summary>
        /// 交易所分配的合并编号
        /// </summary>
        public string CombOrderSysID
        {
            get
            {
                return this.combOrderSysID;
            }
            set
            {
                this.combOrderSysID = value;
            }
        }
		

        /// <summary>
        /// Exchange filter text, null by default rather than empty.
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所代码，为空为查所有交易所
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Instrument filter text.
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
		
		
        /// <summary>
        /// Lower date bound as an int.
        /// </summary>
        private int beginDate;
        /// <summary>
        /// 日期从起开始
        /// </summary>
        public int BeginDate
        {
            get
            {
                return this.beginDate;
            }
            set
            {
                this.beginDate = value;
            }
        }
		
        /// <summary>
        /// Upper date bound as an int.
        /// </summary>
        private int endDate;
        /// <summary>
        /// 日期到结束
        /// </summary>
        public int EndDate
        {
            get
            {
                return this.endDate;
            }
            set
            {
                this.endDate = value;
            }
        }
		
    };

    /// <summary>
    /// Holds one historical combine or split action: identifiers, instrument, strategy, two
    /// separate direction codes, hedge type, quantity, status, dates, time, error text and source.
    /// </summary>
    public class CSHSInsRspQryHisCombActionField 
    {

        /// <summary>
        /// Account that submitted the action.
        /// </summary>
        private string accountID;
        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		
        /// <summary>
        /// Combination order identifier as text.
        /// </summary>
        private string combOrderSysID;
        /// <summary>
        /// 交易所分配的合并编号
        /// </summary>
        public string CombOrderSysID
        {
            get
            {
                return this.combOrderSysID;
            }
            set
            {
                this.combOrderSysID = value;
            }
        }
		
        /// <summary>
        /// Combination position identifier as text, independent of CombOrderSysID.
        /// </summary>
        private string combPositionID;
        /// <summary>
        /// 组合持仓编号
        /// </summary>
        public string CombPositionID
        {
            get
            {
                return this.combPositionID;
            }
            set
            {
                this.combPositionID = value;
            }
        }
		
        /// <summary>
        /// Exchange code as text.
        /// </summary>
        private string exchangeID;
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Instrument code as text.
        /// </summary>
        private string instrumentID;
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
		
        /// <summary>
        /// Strategy identifier as text.
        /// </summary>
        private string combStrategyID;
        /// <summary>
        /// 策略代码
        /// </summary>
        public string CombStrategyID
        {
            get
            {
                return this.combStrategyID;
            }
            set
            {
                this.combStrategyID = value;
            }
        }
		

        /// <summary>
        /// Buy/sell direction code in one sbyte, kept separate from CombDirection.
        /// </summary>
        private sbyte direction;
        /// <summary>
        /// 买卖方向 参考CHSInsDirectionType
        ///
        /// </summary>
        public sbyte Direction
        {
            get
            {
                return this.direction;
            }
            set
            {
                this.direction = value;
            }
        }
		

        /// <summary>
        /// Combine direction code in one sbyte; it is independent of Direction, and neither is
        /// derived from the other.
        /// </summary>
        private sbyte combDirection;
        /// <summary>
        /// 合并组合方向 参考CHSInsCombDirectionType
        ///
        /// </summary>
        public sbyte CombDirection
        {
            get
            {
                return this.combDirection;
            }
            set
            {
                this.combDirection = value;
            }
        }
		

        /// <summary>
        /// Hedge-type code in one sbyte.
        /// </summary>
        private sbyte hedgeType;
        /// <summary>
        /// 投机套保类型 参考CHSInsPositionType
        ///
        /// </summary>
        public sbyte HedgeType
        {
            get
            {
                return this.hedgeType;
            }
            set
            {
                this.hedgeType = value;
            }
        }
		
        /// <summary>
        /// Requested quantity as an int.
        /// </summary>
        private int orderVolume;
        /// <summary>
        /// 委托数量
        /// </summary>
        public int OrderVolume
        {
            get
            {
                return this.orderVolume;
            }
            set
            {
                this.orderVolume = value;
            }
        }
		

        /// <summary>
        /// Status code in one sbyte.
        /// </summary>
        private sbyte orderStatus;
        /// <summary>
        /// 委托状态 参考CHSInsOrderStatus
        ///
        /// </summary>
        public sbyte OrderStatus
        {
            get
            {
                return this.orderStatus;
            }
            set
            {
                this.orderStatus = value;
            }
        }
		
        /// <summary>
        /// Trading day as an int.
        /// </summary>
        private int tradingDay;
        /// <summary>
        /// 交易日
        /// </summary>
        public int TradingDay
        {
            get
            {
                return this.tradingDay;
            }
            set
            {
                this.tradingDay = value;
            }
        }
		
        /// <summary>
        /// Insert date as an int.
        /// </summary>
        private int insertDate;
        /// <summary>
        /// 委托日期
        /// </summary>
        public int InsertDate
        {
            get
            {
                return this.insertDate;
            }
            set
            {
                this.insertDate = value;
            }
        }
		
        /// <summary>
        /// Packed HHMMSSMMM time.
        /// </summary>
        private int insertTime;
        /// <summary>
        /// 委托时间 格式：HHMMSSMMM
        /// </summary>
        public int InsertTime
        {
            get
            {
                return this.insertTime;
            }
            set
            {
                this.insertTime = value;
            }
        }
		
        /// <summary>
        /// Error text, null when absent.
        /// </summary>
        private string errorMsg;
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg
        {
            get
            {
                return this.errorMsg;
            }
            set
            {
                this.errorMsg = value;
            }
        }
		

        /// <summary>
        /// Source code in one sbyte.
        /// </summary>
        private sbyte orderSource;
        /// <summary>
        /// 委托来源 参考CHSInsOrderSourceType
        ///
        /// </summary>
        public sbyte OrderSource
        {
            get
            {
                return this.orderSource;
            }
            set
            {
                this.orderSource = value;
            }
        }
		
    };

    /// <summary>
    /// Parameters for placing a condition order: the account and its password, instrument,
    /// quantity, price, flags, the trigger (condition type, price type, trigger mode, trigger price
    /// and count), order price type, a tick offset, and an active date. Nothing here validates any
    /// field, including the documented rule that OrderVolume be above zero.
    /// </summary>
    public class CSHSInsReqConditionInsertField 
    {

        /// <summary>
        /// Account placing the condition order.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		

		
        /// <summary>
        /// Trading password held as a plain string for the lifetime of the object. Any code that
        /// logs, serializes or copies the instance also carries it.
        /// </summary>
        private string password;

        /// <summary>
        /// 资金账户的交易密码
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
		

        /// <summary>
        /// Exchange code as text.
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Instrument code as text.
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
		
        /// <summary>
        /// Requested quantity. The setter accepts 0 or negative values, so the caller must keep it
        /// above zero before sending.
        /// </summary>
        private int orderVolume;
        /// <summary>
        /// 委托数量，必须大于0
        /// </summary>
        public int OrderVolume
        {
            get
            {
                return this.orderVolume;
            }
            set
            {
                this.orderVolume = value;
            }
        }
		
        /// <summary>
        /// Order price as a double.
        /// </summary>
        private double orderPrice;

        /// <summary>
        /// 委托价格
        /// </summary>
        public double OrderPrice
        {
            get
            {
                return this.orderPrice;
            }
            set
            {
                this.orderPrice = value;
            }
        }
		
        /// <summary>
        /// Direction code in one sbyte.
        /// </summary>
        private sbyte direction;
        /// <summary>
        /// 买卖方向 参考CHSInsDirectionType
        ///
        /// </summary>
        public sbyte Direction
        {
            get
            {
                return this.direction;
            }
            set
            {
                this.direction = value;
            }
        }
		
        /// <summary>
        /// Offset code in one sbyte.
        /// </summary>
        private sbyte offsetFlag;
        /// <summary>
        /// 开平标志 参考CHSInsCloseType
        ///
        /// </summary>
        public sbyte OffsetFlag
        {
            get
            {
                return this.offsetFlag;
            }
            set
            {
                this.offsetFlag = value;
            }
        }
		
        /// <summary>
        /// Hedge-type code in one sbyte.
        /// </summary>
        private sbyte hedgeType;
        /// <summary>
        /// 投机套保类型 参考CHSInsPositionType
        ///
        /// </summary>
        public sbyte HedgeType
        {
            get
            {
                return this.hedgeType;
            }
            set
            {
                this.hedgeType = value;
            }
        }
		
        /// <summary>
        /// Order instruction as a raw int.
        /// </summary>
        private int orderCommand;

        /// <summary>
        /// 订单指令
        /// </summary>
        public int OrderCommand
        {
            get
            {
                return this.orderCommand;
            }
            set
            {
                this.orderCommand = value;
            }
        }
		
        /// <summary>
        /// Minimum fill quantity as an int.
        /// </summary>
        private int minVolume;

        /// <summary>
        /// 最小成交量
        /// </summary>
        public int MinVolume
        {
            get
            {
                return this.minVolume;
            }
            set
            {
                this.minVolume = value;
            }
        }
		
        /// <summary>
        /// Trigger price for forced close as a double, separate from ContingentPrice.
        /// </summary>
        private double springPrice;

        /// <summary>
        /// 强平触发价格
        /// </summary>
        public double SpringPrice
        {
            get
            {
                return this.springPrice;
            }
            set
            {
                this.springPrice = value;
            }
        }
		
        /// <summary>
        /// Swap flag code in one sbyte.
        /// </summary>
        private sbyte swapOrderFlag;

        /// <summary>
        /// 换仓标志 参考CHSInsSwapOrderFlagType
        ///
        /// </summary>
        public sbyte SwapOrderFlag
        {
            get
            {
                return this.swapOrderFlag;
            }
            set
            {
                this.swapOrderFlag = value;
            }
        }
		

        /// <summary>
        /// Trigger condition code in one sbyte; it is read together with ContingentPriceType and
        /// ContingentType, but the class links none of the three.
        /// </summary>
        private sbyte contingentConditionType;
        /// <summary>
        /// 条件单触发条件类型 参考CHSInsContingentConditionType
        ///
        /// </summary>
        public sbyte ContingentConditionType
        {
            get
            {
                return this.contingentConditionType;
            }
            set
            {
                this.contingentConditionType = value;
            }
        }
		

        /// <summary>
        /// Code for which price the trigger watches, in one sbyte.
        /// </summary>
        private sbyte contingentPriceType;
        /// <summary>
        /// 条件单触发价格类型 参考CHSInsContingentPriceType
        ///
        /// </summary>
        public sbyte ContingentPriceType
        {
            get
            {
                return this.contingentPriceType;
            }
            set
            {
                this.contingentPriceType = value;
            }
        }
		

        /// <summary>
        /// Trigger mode code in one sbyte.
        /// </summary>
        private sbyte contingentType;
        /// <summary>
        /// 条件单触发方式 参考CHSInsContingentTypeType
        ///
        /// </summary>
        public sbyte ContingentType
        {
            get
            {
                return this.contingentType;
            }
            set
            {
                this.contingentType = value;
            }
        }
		
        /// <summary>
        /// Trigger threshold as a double, kept apart from OrderPrice, which is the price sent once
        /// triggered.
        /// </summary>
        private double contingentPrice;

        /// <summary>
        /// 条件单触发价格
        /// </summary>
        public double ContingentPrice
        {
            get
            {
                return this.contingentPrice;
            }
            set
            {
                this.contingentPrice = value;
            }
        }
		
        /// <summary>
        /// Trigger count as an int; 0 when unset.
        /// </summary>
        private int contingentTimes;

        /// <summary>
        /// 条件单触发次数
        /// </summary>
        public int ContingentTimes
        {
            get
            {
                return this.contingentTimes;
            }
            set
            {
                this.contingentTimes = value;
            }
        }
		

        /// <summary>
        /// Order price type code in one sbyte.
        /// </summary>
        private sbyte orderPriceType;
        /// <summary>
        /// 委托价格类型 参考CHSInsOrderPriceTypeType
        ///
        /// </summary>
        public sbyte OrderPriceType
        {
            get
            {
                return this.orderPriceType;
            }
            set
            {
                this.orderPriceType = value;
            }
        }
		
        /// <summary>
        /// Offset in ticks, not in price units. With a minimum tick of 0.5, a value of 2 means +1.0
        /// and a value of -1 means -0.5. It is a double, so fractional tick counts are storable,
        /// and the class does no multiplication itself.
        /// </summary>
        private double priceFloatTicks;

        /// <summary>
        /// 限价上下浮动价格（对应的数值浮点数：值2=2.0*最小跳动价格，值-1=-1.0*最小跳动价格）
        /// </summary>
        public double PriceFloatTicks
        {
            get
            {
                return this.priceFloatTicks;
            }
            set
            {
                this.priceFloatTicks = value;
            }
        }
		
        /// <summary>
        /// Active date as an int; 0 when never set.
        /// </summary>
        private int activeDate;
        /// <summary>
        /// 有效日期
        /// </summary>
        public int ActiveDate
        {
            get
            {
                return this.activeDate;
            }
            set
            {
                this.activeDate = value;
            }
        }
		
    };

    /// <summary>
    /// Describes one condition order as the system reports it. It repeats the insert request's
    /// fields, minus Password, and adds ConditionID, ConditionStatus, InsertDate and InsertTime. No
    /// member copies between this class and the request class, so any mapping must assign the
    /// matching properties one by one.
    /// </summary>
    public class CSHSInsRspConditionInsertField 
    {

        /// <summary>
        /// Account owning the condition order.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		

        /// <summary>
        /// Exchange code as text.
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID
        {
            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
		
        /// <summary>
        /// Instrument code as text.
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID
        {
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
		
        /// <summary>
        /// Quantity as reported; the setter does not enforce the documented positive rule.
        /// </summary>
        private int orderVolume;
        /// <summary>
        /// 委托数量，必须大于0
        /// </summary>
        public int OrderVolume
        {
            get
            {
                return this.orderVolume;
            }
            set
            {
                this.orderVolume = value;
            }
        }
		
        /// <summary>
        /// Order price as a double.
        /// </summary>
        private double orderPrice;

        /// <summary>
        /// 委托价格
        /// </summary>
        public double OrderPrice
        {
            get
            {
                return this.orderPrice;
            }
            set
            {
                this.orderPrice = value;
            }
        }
		
        /// <summary>
        /// Direction code in one sbyte.
        /// </summary>
        private sbyte direction;
        /// <summary>
        /// 买卖方向 参考CHSInsDirectionType
        ///
        /// </summary>
        public sbyte Direction
        {
            get
            {
                return this.direction;
            }
            set
            {
                this.direction = value;
            }
        }
		
        /// <summary>
        /// Offset code in one sbyte.
        /// </summary>
        private sbyte offsetFlag;
        /// <summary>
        /// 开平标志 参考CHSInsCloseType
        ///
        /// </summary>
        public sbyte OffsetFlag
        {
            get
            {
                return this.offsetFlag;
            }
            set
            {
                this.offsetFlag = value;
            }
        }
		
        /// <summary>
        /// Hedge-type code in one sbyte.
        /// </summary>
        private sbyte hedgeType;
        /// <summary>
        /// 投机套保类型 参考CHSInsPositionType
        ///
        /// </summary>
        public sbyte HedgeType
        {
            get
            {
                return this.hedgeType;
            }
            set
            {
                this.hedgeType = value;
            }
        }
		
        /// <summary>
        /// Order instruction as a raw int.
        /// </summary>
        private int orderCommand;

        /// <summary>
        /// 订单指令
        /// </summary>
        public int OrderCommand
        {
            get
            {
                return this.orderCommand;
            }
            set
            {
                this.orderCommand = value;
            }
        }
		
        /// <summary>
        /// Minimum fill quantity as an int.
        /// </summary>
        private int minVolume;

        /// <summary>
        /// 最小成交量
        /// </summary>
        public int MinVolume
        {
            get
            {
                return this.minVolume;
            }
            set
            {
                this.minVolume = value;
            }
        }
		
        /// <summary>
        /// Forced-close trigger price as a double.
        /// </summary>
        private double springPrice;

        /// <summary>
        /// 强平触发价格
        /// </summary>
        public double SpringPrice
        {
            get
            {
                return this.springPrice;
            }
            set
            {
                this.springPrice = value;
            }
        }
		
        /// <summary>
        /// Swap flag code in one sbyte.
        /// </summary>
        private sbyte swapOrderFlag;

        /// <summary>
        /// 换仓标志 参考CHSInsSwapOrderFlagType
        ///
        /// </summary>
        public sbyte SwapOrderFlag
        {
            get
            {
                return this.swapOrderFlag;
            }
            set
            {
                this.swapOrderFlag = value;
            }
        }
		

        /// <summary>
        /// Trigger condition code in one sbyte.
        /// </summary>
        private sbyte contingentConditionType;
        /// <summary>
        /// 条件单触发条件类型 参考CHSInsContingentConditionType
        ///
        /// </summary>
        public sbyte ContingentConditionType
        {
            get
            {
                return this.contingentConditionType;
            }
            set
            {
                this.contingentConditionType = value;
            }
        }
		

        /// <summary>
        /// Trigger price-type code in one sbyte.
        /// </summary>
        private sbyte contingentPriceType;
        /// <summary>
        /// 条件单触发价格类型 参考CHSInsContingentPriceType
        ///
        /// </summary>
        public sbyte ContingentPriceType
        {
            get
            {
                return this.contingentPriceType;
            }
            set
            {
                this.contingentPriceType = value;
            }
        }
		

        /// <summary>
        /// Trigger mode code in one sbyte.
        /// </summary>
        private sbyte contingentType;
        /// <summary>
        /// 条件单触发方式 参考CHSInsContingentTypeType
        ///
        /// </summary>
        public sbyte ContingentType
        {
            get
            {
                return this.contingentType;
            }
            set
            {
                this.contingentType = value;
            }
        }
		
        /// <summary>
        /// Trigger threshold as a double.
        /// </summary>
        private double contingentPrice;

        /// <summary>
        /// 条件单触发价格
        /// </summary>
        public double ContingentPrice
        {
            get
            {
                return this.contingentPrice;
            }
            set
            {
                this.contingentPrice = value;
            }
        }
		
        /// <summary>
        /// Trigger count as an int.
        /// </summary>
        private int contingentTimes;

        /// <summary>
        /// 条件单触发次数
        /// </summary>
        public int ContingentTimes
        {
            get
            {
                return this.contingentTimes;
            }
            set
            {
                this.contingentTimes = value;
            }
        }
		

        /// <summary>
        /// Order price type code in one sbyte.
        /// </summary>
        private sbyte orderPriceType;
        /// <summary>
        /// 委托价格类型 参考CHSInsOrderPriceTypeType
        ///
        /// </summary>
        public sbyte OrderPriceType
        {
            get
            {
                return this.orderPriceType;
            }
            set
            {
                this.orderPriceType = value;
            }
        }
		
        /// <summary>
        /// Tick offset as a multiple of the minimum tick; for example, 2 with a 0.2 tick means
        /// +0.4.
        /// </summary>
        private double priceFloatTicks;

        /// <summary>
        /// 限价上下浮动价格（对应的数值浮点数：值2=2.0*最小跳动价格，值-1=-1.0*最小跳动价格）
        /// </summary>
        public double PriceFloatTicks
        {
            get
            {
                return this.priceFloatTicks;
            }
            set
            {
                this.priceFloatTicks = value;
            }
        }
		
        /// <summary>
        /// Active date as an int.
        /// </summary>
        private int activeDate;
        /// <summary>
        /// 有效日期
        /// </summary>
        public int ActiveDate
        {
            get
            {
                return this.activeDate;
            }
            set
            {
                this.activeDate = value;
            }
        }
		
        /// <summary>
        /// Condition identifier as text. It is the value the status-change and modify requests
        /// carry in their own ConditionID.
        /// </summary>
        private string conditionID;

        /// <summary>
        /// 条件编码
        /// </summary>
        public string ConditionID
        {
            get
            {
                return this.conditionID;
            }
            set
            {
                this.conditionID = value;
            }
        }
		
        /// <summary>
        /// Condition status code in one sbyte; 0 both by default and as a possible code.
        /// </summary>
        private sbyte conditionStatus;
        /// <summary>
        /// 条件状态单状态 参考CHSInsConditionStatusType
        ///
        /// </summary>
        public sbyte ConditionStatus
        {
            get
            {
                return this.conditionStatus;
            }
            set
            {
                this.conditionStatus = value;
            }
        }
		
        /// <summary>
        /// Insert date as an int.
        /// </summary>
        private int insertDate;
        /// <summary>
        /// 委托日期
        /// </summary>
        public int InsertDate
        {
            get
            {
                return this.insertDate;
            }
            set
            {
                this.insertDate = value;
            }
        }
		
        /// <summary>
        /// Packed HHMMSSMMM time.
        /// </summary>
        private int insertTime;
        /// <summary>
        /// 委托时间 格式：HHMMSSMMM
        /// </summary>
        public int InsertTime
        {
            get
            {
                return this.insertTime;
            }
            set
            {
                this.insertTime = value;
            }
        }
		
    };

    /// <summary>
    /// Request to change the status of an existing condition order, addressed only by ConditionID.
    /// It carries the account, password and the new status code, and nothing else about the order.
    /// </summary>
    public class CSHSInsReqConditionStatusActionField 
    {

        /// <summary>
        /// Account owning the condition order.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		

		
        /// <summary>
        /// Trading password held as a plain string while the object lives.
        /// </summary>
        private string password;

        /// <summary>
        /// 资金账户的交易密码
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
		

        /// <summary>
        /// Identifier of the condition order to change. Null or empty values are accepted by the
        /// setter.
        /// </summary>
        private string conditionID;

        /// <summary>
        /// 条件编码
        /// </summary>
        public string ConditionID
        {
            get
            {
                return this.conditionID;
            }
            set
            {
                this.conditionID = value;
            }
        }
		

        /// <summary>
        /// Requested status code in one sbyte.
        /// </summary>
        private sbyte conditionStatus;
        /// <summary>
        /// 条件状态单状态 参考CHSInsConditionStatus_type
        ///
        /// </summary>
        public sbyte ConditionStatus
        {
            get
            {
                return this.conditionStatus;
            }
            set
            {
                this.conditionStatus = value;
            }
        }
		
    };

    /// <summary>
    /// Reply to a status change: the account, the resulting status code, and the condition
    /// identifier, all stored as given.
    /// </summary>
    public class CSHSInsRspConditionStatusActionField 
    {

        /// <summary>
        /// Account owning the condition order.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		

        /// <summary>
        /// Status code in one sbyte.
        /// </summary>
        private sbyte conditionStatus;
        /// <summary>
        /// 条件状态单状态 参考CHSInsConditionStatus_type
        ///
        /// </summary>
        public sbyte ConditionStatus
        {
            get
            {
                return this.conditionStatus;
            }
            set
            {
                this.conditionStatus = value;
            }
        }
		
        /// <summary>
        /// Condition identifier as text.
        /// </summary>
        private string conditionID;

        /// <summary>
        /// 条件编码
        /// </summary>
        public string ConditionID
        {
            get
            {
                return this.conditionID;
            }
            set
            {
                this.conditionID = value;
            }
        }
		
    };

    /// <summary>
    /// Request to modify an existing condition order, addressed by ConditionID. It carries new
    /// quantity, price, trigger settings, price type, tick offset and active date. It has no
    /// exchange, instrument, direction or flag fields, so those can't be changed through this
    /// class.
    /// </summary>
    public class CSHSInsReqConditionActionField 
    {

        /// <summary>
        /// Account owning the condition order.
        /// </summary>
        private string accountID;

        /// <summary>
        /// 资金账户编码
        /// </summary>
        public string AccountID
        {
            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
		

		
        /// <summary>
        /// Trading password as a plain string.
        /// </summary>
        private string password;

        /// <summary>
        /// 资金账户的交易密码
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }
		
        /// <summary>
        /// New quantity. The setter accepts any int, so keeping it above zero is up to the caller.
        /// </summary>
        private int orderVolume;
        /// <summary>
        /// 委托数量，必须大于0
        /// </summary>
        public int OrderVolume
        {
            get
            {
                return this.orderVolume;
            }
            set
            {
                this.orderVolume = value;
            }
        }
		
        /// <summary>
        /// New order price as a double.
        /// </summary>
        private double orderPrice;

        /// <summary>
        /// 委托价格
        /// </summary>
        public double OrderPrice
        {
            get
            {
                return this.orderPrice;
            }
            set
            {
                this.orderPrice = value;
            }
        }
		
        /// <summary>
        /// Identifier of the condition order to modify.
        /// </summary>
        private string conditionID;

        /// <summary>
        /// 条件编码
        /// </summary>
        public string ConditionID
        {
            get
            {
                return this.conditionID;
            }
            set
            {
                this.conditionID = value;
            }
        }
		

        /// <summary>
        /// Trigger condition code in one sbyte.
        /// </summary>
        private sbyte contingentConditionType;
        /// <summary>
        /// 条件单触发条件类型 参考CHSInsContingentConditionType
        ///
        /// </summary>
        public sbyte ContingentConditionType
        {
            get
            {
                return this.contingentConditionType;
            }
            set
            {
                this.contingentConditionType = value;
            }
        }
		

        /// <summary>
        /// Trigger price-type code in one sbyte.
        /// </summary>
        private sbyte contingentPriceType;
        /// <summary>
        /// 条件单触发价格类型 参考CHSInsContingentPriceType
        ///
        /// </summary>
        public sbyte ContingentPriceType
        {
            get
            {
                return this.contingentPriceType;
            }
            set
            {
                this.contingentPriceType = value;
            }
        }
		

        /// <summary>
        /// Trigger mode code in one sbyte.
        /// </summary>
        private sbyte contingentType;
        /// <summary>
        /// 条件单触发方式 参考CHSInsContingentTypeType
        ///
        /// </summary>
        public sbyte ContingentType
        {
            get
            {
                return this.contingentType;
            }
            set
            {
                this.contingentType = value;
            }
        }
		
        /// <summary>
        /// New trigger threshold as a double.
        /// </summary>
        private double contingentPrice;

        /// <summary>
        /// 条件单触发价格
        /// </summary>
        public double ContingentPrice
        {
            get
            {
                return this.contingentPrice;
            }
            set
            {
                this.contingentPrice = value;
            }
        }
		
        /// <summary>
        /// New trigger count as an int.
        /// </summary>
        private int contingentTimes;

        /// <summary>
        /// 条件单触发次数
        /// </summary>
        public int ContingentTimes
        {
            get
            {
                return this.contingentTimes;
            }
            set
            {
                this.contingentTimes = value;
            }
        }
		

        /// <summary>
        /// Order price type code in one sbyte.
        /// </summary>
        private sbyte orderPriceType;
        /// <summary>
        /// 委托价格类型 参考CHSInsOrderPriceTypeType
        ///
        /// </summary>
        public sbyte OrderPriceType
        {
            get
            {
                return this.orderPriceType;
            }
            set
            {
                this.orderPriceType = value;
            }
        }
		
        /// <summary>
        /// Tick offset; -1 with a 0.01 tick means -0.01 relative to the base price. The conversion
        /// to price is not done here.
        /// </summary>
        private double priceFloatTicks;

        /// <summary>
        /// 限价上下浮动价格（对应的数值浮点数：值2=2.0*最小跳动价格，值-1=-1.0*最小跳动价格）
        /// </summary>
        public double PriceFloatTicks
        {
            get
            {
                return this.priceFloatTicks;
            }
            set
            {
                this.priceFloatTicks = value;
            }
        }
		
        /// <summary>
        /// Active date as an int; 0 when not set.
        /// </summary>
        private int activeDate;
        /// <summary>
        /// 有效日期
        /// </summary>
        public int ActiveDate
        {
            get
            {
                return this.activeDate;
            }
            set
            {
                this.activeDate = value;
            }
        }
		
    };
}
