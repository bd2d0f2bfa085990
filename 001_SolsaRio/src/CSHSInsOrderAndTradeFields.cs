/*
 * Holds order and trade query data as mutable records. Two request classes carry a few filter
 * values, and two result classes carry per-order and per-trade details. Each property copies
 * straight to and from one private field. Nothing is computed, validated or synchronized, so every
 * read returns the last write or the type default of null, 0 or 0.0. The order and trade result
 * classes share many property names and types, among them OrderSysID, BrokerOrderID, SessionID and
 * OrderRef. They hold no reference to each other, so relating a trade to an order can only go
 * through comparing those values.
 */
namespace CLRHSInsTraderApi {
    /// <summary>
    /// 合约报单查询结构体
    /// </summary>
    public class CSHSInsReqQryOrderField {
        /// <summary>
        /// 资金账号
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// 交易所代码
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// 报单编号
        /// </summary>
        private string _OrderSysID;
        /// <summary>
        /// 交易账户系统编码
        /// </summary>
        private string _ExchangeAccountID;
        /// <summary>
        /// 交易账户查询方式
        /// </summary>
        private sbyte _QueryType;

        /// <summary>
        /// Each request property maps to the same-named backing field above. A new request reads
        /// five null strings and a QueryType of 0, and unassigned filters stay that way.
        /// </summary>
        public string AccountID {
            get {
                return _AccountID;
            }
            set {
                _AccountID = value;
            }
        }

        public string ExchangeID {
            get {
                return _ExchangeID;
            }
            set {
                _ExchangeID = value;
            }
        }

        public string InstrumentID {
            get {
                return _InstrumentID;
            }
            set {
                _InstrumentID = value;
            }
        }

        public string OrderSysID {
            get {
                return _OrderSysID;
            }
            set {
                _OrderSysID = value;
            }
        }

        public string ExchangeAccountID {
            get {
                return _ExchangeAccountID;
            }
            set {
                _ExchangeAccountID = value;
            }
        }

        /// <summary>
        /// QueryType is an sbyte code that the class neither defines nor checks. It and
        /// ExchangeAccountID are set independently, so assigning one leaves the other unchanged.
        /// </summary>
        public sbyte QueryType {
            get {
                return _QueryType;
            }
            set {
                _QueryType = value;
            }
        }
    }
    /// <summary>
    /// 合约报单查询应答结构体
    /// </summary>
    public class CSHSInsOrderField {
        /// <summary>
        /// 资金账号
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// 报单编号
        /// </summary>
        private string _OrderSysID;
        /// <summary>
        /// 系统内报单序列号
        /// </summary>
        private string _BrokerOrderID;
        /// <summary>
        /// 交易所会话编号
        /// </summary>
        private int _SessionID;
        /// <summary>
        /// 报单引用
        /// </summary>
        private string _OrderRef;
        /// <summary>
        /// 交易所代码
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// 报单方向
        /// </summary>
        private sbyte _Direction;
        /// <summary>
        /// 开平标志
        /// </summary>
        private sbyte _OffsetFlag;
        /// <summary>
        /// 投保类型
        /// </summary>
        private sbyte _HedgeType;
        /// <summary>
        /// 委托价格
        /// </summary>
        private double _OrderPrice;
        /// <summary>
        /// 委托数量
        /// </summary>
        private int _OrderVolume;
        /// <summary>
        /// 报单状态
        /// </summary>
        private sbyte _OrderStatus;
        /// <summary>
        /// 成交数量
        /// </summary>
        private int _TradeVolume;
        /// <summary>
        /// 撤单数量
        /// </summary>
        private int _CancelVolume;
        /// <summary>
        /// 成交均价
        /// </summary>
        private double _TradePrice;
        /// <summary>
        /// 交易日期
        /// </summary>
        private int _TradingDay;
        /// <summary>
        /// 报单日期
        /// </summary>
        private int _InsertDate;
        /// <summary>
        /// 报单时间
        /// </summary>
        private int _InsertTime;
        /// <summary>
        /// 申报时间
        /// </summary>
        private int _ReportTime;
        /// <summary>
        /// 撤单时间
        /// </summary>
        private int _CancelTime;
        /// <summary>
        /// 委托指令
        /// </summary>
        private int _OrderCommand;
        /// <summary>
        /// 最小成交量
        /// </summary>
        private int _MinVolume;
        /// <summary>
        /// 虚价
        /// </summary>
        private double _SpringPrice;
        /// <summary>
        /// swap订单标志
        /// </summary>
        private sbyte _SwapOrderFlag;
        /// <summary>
        /// 强平原因
        /// </summary>
        private sbyte _ForceCloseReason;
        /// <summary>
        /// 错误信息
        /// </summary>
        private string _ErrorMsg;
        /// <summary>
        /// 标的合约代码
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// 报单来源
        /// </summary>
        private sbyte _OrderSource;
        /// <summary>
        /// 对应策略持仓序号
        /// </summary>
        private string _CombPositionID;
        /// <summary>
        /// 交易账户系统编码
        /// </summary>
        private string _ExchangeAccountID;
        /// <summary>
        /// 用户端信息
        /// </summary>
        private string _UserApplicationInfo;
        /// <summary>
        /// 产品账户代码
        /// </summary>
        private string _ProductAccountID;
        /// <summary>
        /// 产品账户组合代码
        /// </summary>
        private string _ProductCombiID;

        /// <summary>
        /// Every property from here on is a plain get/set pair over its backing field. None raises
        /// change notifications, so code holding an instance sees new values only by reading the
        /// properties again.
        /// </summary>
        public string AccountID {
            get {
                return _AccountID;
            }
            set {
                _AccountID = value;
            }
        }

        public string OrderSysID {
            get {
                return _OrderSysID;
            }
            set {
                _OrderSysID = value;
            }
        }

        public string BrokerOrderID {
            get {
                return _BrokerOrderID;
            }
            set {
                _BrokerOrderID = value;
            }
        }

        /// <summary>
        /// SessionID and OrderRef are stored apart from OrderSysID and BrokerOrderID. The class
        /// derives none of these four identifiers from the others, so each must be assigned on its
        /// own.
        /// </summary>
        public int SessionID {
            get {
                return _SessionID;
            }
            set {
                _SessionID = value;
            }
        }

        public string OrderRef {
            get {
                return _OrderRef;
            }
            set {
                _OrderRef = value;
            }
        }

        public string ExchangeID {
            get {
                return _ExchangeID;
            }
            set {
                _ExchangeID = value;
            }
        }

        /// <summary>
        /// InstrumentID and UnderlyingInstrID are independent strings on this class. Setting
        /// InstrumentID does not fill UnderlyingInstrID, which stays null unless assigned.
        /// </summary>
        public string InstrumentID {
            get {
                return _InstrumentID;
            }
            set {
                _InstrumentID = value;
            }
        }

        public sbyte Direction {
            get {
                return _Direction;
            }
            set {
                _Direction = value;
            }
        }

        /// <summary>
        /// OffsetFlag, Direction and HedgeType are three sbyte codes in the range -128 to 127. This
        /// class defines no constants for them and rejects no combination of them.
        /// </summary>
        public sbyte OffsetFlag {
            get {
                return _OffsetFlag;
            }
            set {
                _OffsetFlag = value;
            }
        }

        public sbyte HedgeType {
            get {
                return _HedgeType;
            }
            set {
                _HedgeType = value;
            }
        }

        /// <summary>
        /// OrderPrice and TradePrice are separate doubles. TradePrice is not calculated from trades
        /// or from OrderPrice, so a read of 0.0 does not distinguish an unset value from an
        /// assigned zero.
        /// </summary>
        public double OrderPrice {
            get {
                return _OrderPrice;
            }
            set {
                _OrderPrice = value;
            }
        }

        public int OrderVolume {
            get {
                return _OrderVolume;
            }
            set {
                // OrderVolume, TradeVolume and CancelVolume are independent. The class does not
                // keep TradeVolume plus CancelVolume within OrderVolume, so values such as 10, 12
                // and 3 are accepted and read back unchanged.
                _OrderVolume = value;
            }
        }

        public sbyte OrderStatus {
            get {
                return _OrderStatus;
            }
            set {
                _OrderStatus = value;
            }
        }

        public int TradeVolume {
            get {
                return _TradeVolume;
            }
            set {
                _TradeVolume = value;
            }
        }

        public int CancelVolume {
            get {
                return _CancelVolume;
            }
            set {
                _CancelVolume = value;
            }
        }

        public double TradePrice {
            get {
                return _TradePrice;
            }
            set {
                _TradePrice = value;
            }
        }

        /// <summary>
        /// TradingDay and InsertDate are separate ints with no format check, and the class does not
        /// require them to match.
        /// </summary>
        public int TradingDay {
            get {
                return _TradingDay;
            }
            set {
                _TradingDay = value;
            }
        }

        public int InsertDate {
            get {
                return _InsertDate;
            }
            set {
                _InsertDate = value;
            }
        }

        /// <summary>
        /// InsertTime, ReportTime and CancelTime are three unrelated ints with no ordering
        /// enforced. CancelTime can be assigned while ReportTime stays 0, and changing one never
        /// clears another.
        /// </summary>
        public int InsertTime {
            get {
                return _InsertTime;
            }
            set {
                _InsertTime = value;
            }
        }

        public int ReportTime {
            get {
                return _ReportTime;
            }
            set {
                _ReportTime = value;
            }
        }

        public int CancelTime {
            get {
                return _CancelTime;
            }
            set {
                _CancelTime = value;
            }
        }

        /// <summary>
        /// OrderCommand is a full int rather than an sbyte like the other code-like fields, so it
        /// accepts any 32-bit value. The class gives that value no meaning.
        /// </summary>
        public int OrderCommand {
            get {
                return _OrderCommand;
            }
            set {
                _OrderCommand = value;
            }
        }

        /// <summary>
        /// MinVolume is not compared with OrderVolume, so a minimum larger than the order volume is
        /// stored as given.
        /// </summary>
        public int MinVolume {
            get {
                return _MinVolume;
            }
            set {
                _MinVolume = value;
            }
        }

        /// <summary>
        /// SpringPrice is a double kept apart from OrderPrice and TradePrice. None of the three is
        /// adjusted when another is set.
        /// </summary>
        public double SpringPrice {
            get {
                return _SpringPrice;
            }
            set {
                _SpringPrice = value;
            }
        }

        public sbyte SwapOrderFlag {
            get {
                return _SwapOrderFlag;
            }
            set {
                _SwapOrderFlag = value;
            }
        }

        /// <summary>
        /// ForceCloseReason and SwapOrderFlag are sbyte codes like the other flags. Their default
        /// of 0 is also a value a caller can assign, so 0 alone does not show whether they were
        /// set.
        /// </summary>
        public sbyte ForceCloseReason {
            get {
                return _ForceCloseReason;
            }
            set {
                _ForceCloseReason = value;
            }
        }

        /// <summary>
        /// ErrorMsg is a plain string with no link to OrderStatus. A record can carry a status and
        /// a message that were assigned at different times.
        /// </summary>
        public string ErrorMsg {
            get {
                return _ErrorMsg;
            }
            set {
                _ErrorMsg = value;
            }
        }

        public string UnderlyingInstrID {
            get {
                return _UnderlyingInstrID;
            }
            set {
                _UnderlyingInstrID = value;
            }
        }

        public sbyte OrderSource {
            get {
                return _OrderSource;
            }
            set {
                _OrderSource = value;
            }
        }

        public string CombPositionID {
            get {
                return _CombPositionID;
            }
            set {
                _CombPositionID = value;
            }
        }

        public string ExchangeAccountID {
            get {
                return _ExchangeAccountID;
            }
            set {
                _ExchangeAccountID = value;
            }
        }

        /// <summary>
        /// UserApplicationInfo accepts any string of any length. The setter stores the reference as
        /// given without trimming, so a read returns the same reference that was assigned.
        /// </summary>
        public string UserApplicationInfo {
            get {
                return _UserApplicationInfo;
            }
            set {
                _UserApplicationInfo = value;
            }
        }

        public string ProductAccountID {
            get {
                return _ProductAccountID;
            }
            set {
                _ProductAccountID = value;
            }
        }

        /// <summary>
        /// ProductAccountID and ProductCombiID also appear, with the same names and types, on the
        /// trade, position-detail and position result classes in the neighbouring files. Here they
        /// are just two more independent strings.
        /// </summary>
        public string ProductCombiID {
            get {
                return _ProductCombiID;
            }
            set {
                _ProductCombiID = value;
            }
        }
    }
    /// <summary>
    /// 成交查询请求结构体
    /// </summary>
    public class CSHSInsReqQryTradeField {
        /// <summary>
        /// 资金账号
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// 交易所代码
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// 交易账户系统编码
        /// </summary>
        private string _ExchangeAccountID;

        /// <summary>
        /// This request has the shape of the order request minus OrderSysID and QueryType. It holds
        /// four strings, each null until assigned and each set independently.
        /// </summary>
        public string AccountID {
            get {
                return _AccountID;
            }
            set {
                _AccountID = value;
            }
        }

        public string ExchangeID {
            get {
                return _ExchangeID;
            }
            set {
                _ExchangeID = value;
            }
        }

        public string InstrumentID {
            get {
                return _InstrumentID;
            }
            set {
                _InstrumentID = value;
            }
        }

        public string ExchangeAccountID {
            get {
                return _ExchangeAccountID;
            }
            set {
                _ExchangeAccountID = value;
            }
        }
    }
    /// <summary>
    /// 成交查询应答结构体
    /// </summary>
    public class CSHSInsTradeField {
        /// <summary>
        /// 资金账号
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// 成交编号
        /// </summary>
        private string _TradeID;
        /// <summary>
        /// 报单编号
        /// </summary>
        private string _OrderSysID;
        /// <summary>
        /// 系统内报单序列号
        /// </summary>
        private string _BrokerOrderID;
        /// <summary>
        /// 交易所会话编号
        /// </summary>
        private int _SessionID;
        /// <summary>
        /// 报单引用
        /// </summary>
        private string _OrderRef;
        /// <summary>
        /// 交易所代码
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// 买卖
        /// </summary>
        private sbyte _Direction;
        /// <summary>
        /// 开平标志
        /// </summary>
        private sbyte _OffsetFlag;
        /// <summary>
        /// 投保类型
        /// </summary>
        private sbyte _HedgeType;
        /// <summary>
        /// 成交数量
        /// </summary>
        private int _TradeVolume;
        /// <summary>
        /// 成交价格
        /// </summary>
        private double _TradePrice;
        /// <summary>
        /// 交易日期
        /// </summary>
        private int _TradingDay;
        /// <summary>
        /// 报单总数量
        /// </summary>
        private int _TotalTradeVolume;
        /// <summary>
        /// 委托价格
        /// </summary>
        private double _OrderPrice;
        /// <summary>
        /// 委托数量
        /// </summary>
        private int _OrderVolume;
        /// <summary>
        /// 报单状态
        /// </summary>
        private sbyte _OrderStatus;
        /// <summary>
        /// 成交日期
        /// </summary>
        private int _TradeDate;
        /// <summary>
        /// 成交时间
        /// </summary>
        private int _TradeTime;
        /// <summary>
        /// 手续费
        /// </summary>
        private double _Commission;
        /// <summary>
        /// 标的合约代码
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// 对应策略持仓序号
        /// </summary>
        private string _CombPositionID;
        /// <summary>
        /// 交易账户系统编码
        /// </summary>
        private string _ExchangeAccountID;
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        private double _CloseProfit;
        /// <summary>
        /// 逐日平仓盈亏
        /// </summary>
        private double _CloseProfitByDate;
        /// <summary>
        /// 产品账户代码
        /// </summary>
        private string _ProductAccountID;
        /// <summary>
        /// 产品账户组合代码
        /// </summary>
        private string _ProductCombiID;

        public string AccountID {
            get {
                return _AccountID;
            }
            set {
                _AccountID = value;
            }
        }

        /// <summary>
        /// TradeID exists only on this result class and not on the order result class, so the order
        /// record cannot supply it.
        /// </summary>
        public string TradeID {
            get {
                return _TradeID;
            }
            set {
                _TradeID = value;
            }
        }

        /// <summary>
        /// OrderSysID, BrokerOrderID, SessionID and OrderRef mirror the order result class with
        /// identical names and types. Matching a trade to an order by these values can be done only
        /// by comparing them, because neither class holds a reference to the other.
        /// </summary>
        public string OrderSysID {
            get {
                return _OrderSysID;
            }
            set {
                _OrderSysID = value;
            }
        }

        public string BrokerOrderID {
            get {
                return _BrokerOrderID;
            }
            set {
                _BrokerOrderID = value;
            }
        }

        public int SessionID {
            get {
                return _SessionID;
            }
            set {
                _SessionID = value;
            }
        }

        public string OrderRef {
            get {
                return _OrderRef;
            }
            set {
                _OrderRef = value;
            }
        }

        public string ExchangeID {
            get {
                return _ExchangeID;
            }
            set {
                _ExchangeID = value;
            }
        }

        public string InstrumentID {
            get {
                return _InstrumentID;
            }
            set {
                _InstrumentID = value;
            }
        }

        public sbyte Direction {
            get {
                return _Direction;
            }
            set {
                _Direction = value;
            }
        }

        public sbyte OffsetFlag {
            get {
                return _OffsetFlag;
            }
            set {
                _OffsetFlag = value;
            }
        }

        public sbyte HedgeType {
            get {
                return _HedgeType;
            }
            set {
                _HedgeType = value;
            }
        }

        public int TradeVolume {
            get {
                return _TradeVolume;
            }
            set {
                _TradeVolume = value;
            }
        }

        /// <summary>
        /// TradePrice here and OrderPrice below are separate doubles on the trade record. A fill
        /// price different from the order price is stored as given, with no check against
        /// OrderPrice.
        /// </summary>
        public double TradePrice {
            get {
                return _TradePrice;
            }
            set {
                _TradePrice = value;
            }
        }

        public int TradingDay {
            get {
                return _TradingDay;
            }
            set {
                _TradingDay = value;
            }
        }

        /// <summary>
        /// TotalTradeVolume is not summed from TradeVolume or from other trade records; it is
        /// whatever was last assigned. A single record can show 3 here and 5 in TradeVolume without
        /// complaint.
        /// </summary>
        public int TotalTradeVolume {
            get {
                return _TotalTradeVolume;
            }
            set {
                _TotalTradeVolume = value;
            }
        }

        public double OrderPrice {
            get {
                return _OrderPrice;
            }
            set {
                _OrderPrice = value;
            }
        }

        public int OrderVolume {
            get {
                return _OrderVolume;
            }
            set {
                _OrderVolume = value;
            }
        }

        /// <summary>
        /// OrderStatus on the trade record shares its name with the order record's field, but the
        /// two classes share no storage. Changing one object never changes the other.
        /// </summary>
        public sbyte OrderStatus {
            get {
                return _OrderStatus;
            }
            set {
                _OrderStatus = value;
            }
        }

        /// <summary>
        /// TradeDate and TradeTime sit beside TradingDay as three independent ints. The class
        /// neither compares them nor fills one from another.
        /// </summary>
        public int TradeDate {
            get {
                return _TradeDate;
            }
            set {
                _TradeDate = value;
            }
        }

        public int TradeTime {
            get {
                return _TradeTime;
            }
            set {
                _TradeTime = value;
            }
        }

        /// <summary>
        /// Commission accepts any double, including negative values and zero, and is not derived
        /// from TradeVolume or TradePrice.
        /// </summary>
        public double Commission {
            get {
                return _Commission;
            }
            set {
                _Commission = value;
            }
        }

        public string UnderlyingInstrID {
            get {
                return _UnderlyingInstrID;
            }
            set {
                _UnderlyingInstrID = value;
            }
        }

        public string CombPositionID {
            get {
                return _CombPositionID;
            }
            set {
                _CombPositionID = value;
            }
        }

        public string ExchangeAccountID {
            get {
                return _ExchangeAccountID;
            }
            set {
                _ExchangeAccountID = value;
            }
        }

        public double CloseProfit {
            get {
                return _CloseProfit;
            }
            set {
                _CloseProfit = value;
            }
        }

        /// <summary>
        /// CloseProfit and CloseProfitByDate are separate doubles. Neither is calculated from the
        /// other or from prices, so each reads 0.0 unless it is assigned itself.
        /// </summary>
        public double CloseProfitByDate {
            get {
                return _CloseProfitByDate;
            }
            set {
                _CloseProfitByDate = value;
            }
        }

        public string ProductAccountID {
            get {
                return _ProductAccountID;
            }
            set {
                _ProductAccountID = value;
            }
        }

        public string ProductCombiID {
            get {
                return _ProductCombiID;
            }
            set {
                _ProductCombiID = value;
            }
        }
    }
}
