/*
 * Holds lock and combination-action query data as plain mutable records. Three classes carry four
 * string properties each, and two carry many string, int, sbyte and double properties. Every
 * property reads or writes exactly one private backing field, with no validation, conversion,
 * events or locking. A read therefore returns the last value written, or null, 0 or 0.0 if nothing
 * was written. The classes hold no references to one another; AccountID and ExchangeID appear on
 * all five with the same string type, and that shared naming is their only link. Beyond creating
 * an instance, no call order is required.
 */
namespace CLRHSInsTraderApi {
    /// <summary>
    /// 备兑锁定请求查询结构体
    /// </summary>
    public class CSHSInsReqQryLockField {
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
        private string _UnderlyingInstrID;
        /// <summary>
        /// 备兑锁定委托序号
        /// </summary>
        private string _LockOrderSysID;

        /// <summary>
        /// 资金账号
        /// </summary>
        public string AccountID {
            // Returns the stored reference unchanged. On a new instance this is null, because the
            // backing field has no initializer.
            get {
                return _AccountID;
            }
            // Accepts any string, including null or empty, with no trimming or length check, so
            // the next read of AccountID returns exactly this reference.
            set {
                _AccountID = value;
            }
        }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID {
            get {
                return _ExchangeID;
            }
            set {
                _ExchangeID = value;
            }
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string UnderlyingInstrID {
            // UnderlyingInstrID is the instrument filter on this request, while the
            // combination-action request classes below use InstrumentID instead. These are
            // separate properties on separate classes, and nothing in this code maps one to the
            // other.
            get {
                return _UnderlyingInstrID;
            }
            set {
                _UnderlyingInstrID = value;
            }
        }
        /// <summary>
        /// 备兑锁定委托序号
        /// </summary>
        public string LockOrderSysID {
            get {
                return _LockOrderSysID;
            }
            // Setting one filter never clears the other three. An instance reused for a second
            // query still carries the earlier values until each is reassigned or a new instance is
            // created.
            set {
                _LockOrderSysID = value;
            }
        }
    }
    /// <summary>
    /// 备兑锁定查询结构体
    /// </summary>
    public class CSHSInsLockField {
        /// <summary>
        /// None of these thirteen backing fields has an initializer. A freshly created record reads
        /// AccountID as null, SessionID and OrderVolume as 0, and LockType as 0 until each property
        /// is assigned.
        /// </summary>
        private string _AccountID;
        private string _LockOrderSysID;
        /// <summary>
        /// SessionID is a plain int, so zero and negative numbers are stored as given. A read of 0
        /// alone cannot show whether the value was set to zero or never set.
        /// </summary>
        private int _SessionID;
        private string _LockRef;
        private string _ExchangeID;
        private string _UnderlyingInstrID;
        /// <summary>
        /// LockType is a signed byte and can hold only -128 to 127. The class defines no named
        /// values for it and checks no membership, so any interpretation of the code is not done
        /// here.
        /// </summary>
        private sbyte _LockType;
        private int _OrderVolume;
        /// <summary>
        /// OrderStatus and OrderSource share this sbyte width. Changing OrderStatus does not touch
        /// ErrorMsg or any other field, so a record can hold a status and an error text that were
        /// assigned separately.
        /// </summary>
        private sbyte _OrderStatus;
        /// <summary>
        /// TradingDay and InsertTime are two unrelated ints with no format check, and neither is
        /// read from the system clock. The class does not combine or order them.
        /// </summary>
        private int _TradingDay;
        private int _InsertTime;
        /// <summary>
        /// ErrorMsg is only the last string assigned. Null and the empty string stay distinct
        /// states, because the setter does no normalising.
        /// </summary>
        private string _ErrorMsg;
        private sbyte _OrderSource;

        /// <summary>
        /// 资金账号
        /// </summary>
        public string AccountID {
            get {
                return _AccountID;
            }
            set {
                _AccountID = value;
            }
        }
        /// <summary>
        /// 备兑锁定委托编号
        /// </summary>
        public string LockOrderSysID {
            get {
                return _LockOrderSysID;
            }
            set {
                _LockOrderSysID = value;
            }
        }
        /// <summary>
        /// 交易所会话编号
        /// </summary>
        public int SessionID {
            get {
                return _SessionID;
            }
            set {
                _SessionID = value;
            }
        }
        /// <summary>
        /// 备兑锁定引用
        /// </summary>
        public string LockRef {
            get {
                return _LockRef;
            }
            set {
                _LockRef = value;
            }
        }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID {
            get {
                return _ExchangeID;
            }
            set {
                _ExchangeID = value;
            }
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string UnderlyingInstrID {
            get {
                return _UnderlyingInstrID;
            }
            set {
                _UnderlyingInstrID = value;
            }
        }
        /// <summary>
        /// 操作类型
        /// </summary>
        public sbyte LockType {
            get {
                return _LockType;
            }
            set {
                _LockType = value;
            }
        }
        /// <summary>
        /// 委托数量
        /// </summary>
        public int OrderVolume {
            get {
                return _OrderVolume;
            }
            // OrderVolume stores any int, including zero or a negative count. The setter only
            // copies the value, so it cannot overflow; the int range tops out at 2147483647.
            set {
                _OrderVolume = value;
            }
        }
        /// <summary>
        /// 报单状态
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
        /// 交易日期
        /// </summary>
        public int TradingDay {
            get {
                return _TradingDay;
            }
            set {
                _TradingDay = value;
            }
        }
        /// <summary>
        /// 报单时间
        /// </summary>
        public int InsertTime {
            get {
                return _InsertTime;
            }
            set {
                _InsertTime = value;
            }
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg {
            get {
                return _ErrorMsg;
            }
            set {
                _ErrorMsg = value;
            }
        }
        /// <summary>
        /// 报单来源
        /// </summary>
        public sbyte OrderSource {
            get {
                return _OrderSource;
            }
            set {
                _OrderSource = value;
            }
        }
    }
    /// <summary>
    /// 组合指令操作信息请求查询结构体
    /// </summary>
    public class CSHSInsReqQryCombActionField {
        /// <summary>
        /// 资金账户
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// 组合委托编号
        /// </summary>
        private string _CombOrderSysID;
        /// <summary>
        /// 交易所代码
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;

        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID {
            get {
                return _AccountID;
            }
            set {
                _AccountID = value;
            }
        }
        /// <summary>
        /// 组合委托编号
        /// </summary>
        public string CombOrderSysID {
            // CombOrderSysID is kept as text, so an identifier with leading zeros or letters keeps
            // its exact form; no numeric parsing is done on it.
            get {
                return _CombOrderSysID;
            }
            set {
                _CombOrderSysID = value;
            }
        }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID {
            get {
                return _ExchangeID;
            }
            set {
                _ExchangeID = value;
            }
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID {
            get {
                return _InstrumentID;
            }
            set {
                _InstrumentID = value;
            }
        }
    }
    /// <summary>
    /// 组合指令操作信息查询结构体
    /// </summary>
    public class CSHSInsCombActionField {
        /// <summary>
        /// 资金账户
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// 交易所会话编号
        /// </summary>
        private int _SessionID;
        /// <summary>
        /// 组合指令操作引用
        /// </summary>
        private string _ComOrderRef;
        /// <summary>
        /// 组合委托编号
        /// </summary>
        private string _CombOrderSysID;
        /// <summary>
        /// 组合持仓编号
        /// </summary>
        private string _CombPositionID;
        /// <summary>
        /// 交易所代码
        /// </summary>
        private string _ExchangeID;
        /// <summary>
        /// 合约代码
        /// </summary>
        private string _InstrumentID;
        /// <summary>
        /// 组合策略类型ID
        /// </summary>
        private string _CombStrategyID;
        /// <summary>
        /// 买卖
        /// </summary>
        private sbyte _Direction;
        /// <summary>
        /// 组合方向
        /// </summary>
        private sbyte _CombDirection;
        /// <summary>
        /// 投保类型
        /// </summary>
        private sbyte _HedgeType;
        /// <summary>
        /// 委托数量
        /// </summary>
        private int _OrderVolume;
        /// <summary>
        /// 备兑额度
        /// </summary>
        private double _PositionMargin;
        /// <summary>
        /// 报单状态
        /// </summary>
        private sbyte _OrderStatus;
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
        /// 错误信息
        /// </summary>
        private string _ErrorMsg;
        /// <summary>
        /// 报单来源
        /// </summary>
        private sbyte _OrderSource;
        /// <summary>
        /// 第二腿持仓类型
        /// </summary>
        private sbyte _SecondHedgeType;

        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID {
            // Each property below is a direct pass-through to its backing field. Reads have no
            // side effects and may be made in any order or repeated.
            get {
                return _AccountID;
            }
            set {
                _AccountID = value;
            }
        }
        /// <summary>
        /// 交易所会话编号
        /// </summary>
        public int SessionID {
            get {
                return _SessionID;
            }
            set {
                _SessionID = value;
            }
        }
        /// <summary>
        /// 组合指令操作引用
        /// </summary>
        public string ComOrderRef {
            get {
                return _ComOrderRef;
            }
            set {
                _ComOrderRef = value;
            }
        }
        /// <summary>
        /// 组合委托编号
        /// </summary>
        public string CombOrderSysID {
            get {
                return _CombOrderSysID;
            }
            set {
                _CombOrderSysID = value;
            }
        }
        /// <summary>
        /// 组合持仓编号
        /// </summary>
        public string CombPositionID {
            get {
                return _CombPositionID;
            }
            set {
                _CombPositionID = value;
            }
        }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID {
            get {
                return _ExchangeID;
            }
            set {
                _ExchangeID = value;
            }
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID {
            get {
                return _InstrumentID;
            }
            set {
                _InstrumentID = value;
            }
        }
        /// <summary>
        /// 组合策略类型ID
        /// </summary>
        public string CombStrategyID {
            get {
                return _CombStrategyID;
            }
            set {
                _CombStrategyID = value;
            }
        }
        /// <summary>
        /// 买卖
        /// </summary>
        public sbyte Direction {
            get {
                return _Direction;
            }
            // Direction and CombDirection are separate sbyte fields. Assigning one never updates
            // the other, so each reads 0 until it is set itself.
            set {
                _Direction = value;
            }
        }
        /// <summary>
        /// 组合方向
        /// </summary>
        public sbyte CombDirection {
            get {
                return _CombDirection;
            }
            set {
                _CombDirection = value;
            }
        }
        /// <summary>
        /// 投保类型
        /// </summary>
        public sbyte HedgeType {
            get {
                return _HedgeType;
            }
            set {
                _HedgeType = value;
            }
        }
        /// <summary>
        /// 委托数量
        /// </summary>
        public int OrderVolume {
            get {
                return _OrderVolume;
            }
            set {
                _OrderVolume = value;
            }
        }
        /// <summary>
        /// 备兑额度
        /// </summary>
        public double PositionMargin {
            // PositionMargin is a binary double. A decimal amount such as 0.1 is stored as the
            // nearest representable value, so sums built from several reads can differ very
            // slightly from exact decimal arithmetic.
            get {
                return _PositionMargin;
            }
            set {
                _PositionMargin = value;
            }
        }
        /// <summary>
        /// 报单状态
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
        /// 交易日期
        /// </summary>
        public int TradingDay {
            get {
                return _TradingDay;
            }
            set {
                _TradingDay = value;
            }
        }
        /// <summary>
        /// 报单日期
        /// </summary>
        public int InsertDate {
            // InsertDate and TradingDay are independent ints. The class requires neither equality
            // nor ordering between them, and each reads 0 until it is assigned itself.
            get {
                return _InsertDate;
            }
            set {
                _InsertDate = value;
            }
        }
        /// <summary>
        /// 报单时间
        /// </summary>
        public int InsertTime {
            get {
                return _InsertTime;
            }
            set {
                _InsertTime = value;
            }
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg {
            get {
                return _ErrorMsg;
            }
            set {
                _ErrorMsg = value;
            }
        }
        /// <summary>
        /// 报单来源
        /// </summary>
        public sbyte OrderSource {
            get {
                return _OrderSource;
            }
            set {
                _OrderSource = value;
            }
        }
        /// <summary>
        /// 第二腿持仓类型
        /// </summary>
        public sbyte SecondHedgeType {
            get {
                // SecondHedgeType is a standalone sbyte and is not copied from HedgeType. A record
                // that sets only HedgeType reads 0 here.
                return _SecondHedgeType;
            }
            set {
                _SecondHedgeType = value;
            }
        }
    }
    /// <summary>
    /// 组合交易操作持仓信息请求查询结构体
    /// </summary>
    public class CSHSInsReqQryCombActionPositionField {
        /// <summary>
        /// 资金账户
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
        /// 组合策略类型ID
        /// </summary>
        private string _CombStrategyID;

        /// <summary>
        /// 资金账户
        /// </summary>
        public string AccountID {
            get {
                return _AccountID;
            }
            set {
                _AccountID = value;
            }
        }
        /// <summary>
        /// 交易所代码
        /// </summary>
        public string ExchangeID {
            get {
                return _ExchangeID;
            }
            set {
                _ExchangeID = value;
            }
        }
        /// <summary>
        /// 合约代码
        /// </summary>
        public string InstrumentID {
            get {
                return _InstrumentID;
            }
            set {
                _InstrumentID = value;
            }
        }
        /// <summary>
        /// 组合策略类型ID
        /// </summary>
        public string CombStrategyID {
            // CombStrategyID is the one filter here that the other two request classes in this
            // file lack. Like the rest, it stays null unless assigned.
            get {
                return _CombStrategyID;
            }
            set {
                _CombStrategyID = value;
            }
        }
    }
}
