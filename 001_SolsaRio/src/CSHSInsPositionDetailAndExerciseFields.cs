/*
 * Holds position-detail and option-exercise query data as plain mutable records. Two request
 * classes hold a few string filters, and two result classes hold per-record values of string, int,
 * sbyte and double types. Every property is a direct get/set over one private field with no
 * checks, so reads return the last write or the default of null, 0 or 0.0. The detail and exercise
 * classes share several property names, but they hold no references to each other or to any other
 * type. No property depends on another having been set first.
 */
namespace CLRHSInsTraderApi {
    /// <summary>
    /// 持仓明细查询请求结构体
    /// </summary>
    public class CSHSInsReqQryInvestorPositionDetailField {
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
        /// The three request properties are independent strings, null on a new instance. Assigning
        /// one never clears another, so a reused request keeps earlier filters until each is reset.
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
    }
    /// <summary>
    /// 持仓明细查询应答结构体
    /// </summary>
    public class CSHSInsRspQryInvestorPositionDetailField {
        /// <summary>
        /// None of these backing fields is initialized, so a new detail record reads as null
        /// strings and zeros until each property is assigned. YdPositionVolume and
        /// CurrentPositionVolume, for example, both start at 0.
        /// </summary>
        private string _AccountID;
        private int _SerialID;
        private string _TradeID;
        private int _OpenDate;
        private string _ExchangeID;
        private string _InstrumentID;
        private sbyte _Direction;
        private sbyte _HedgeType;
        /// <summary>
        /// YdPositionVolume, CurrentPositionVolume, TradeVolume and TodayCloseVolume are
        /// independent ints. No setter updates another, so values such as 4, 6, 2 and 9 are stored
        /// and read back unchanged.
        /// </summary>
        private int _YdPositionVolume;
        private int _CurrentPositionVolume;
        private int _TradeVolume;
        /// <summary>
        /// PositionPrice and PreSettlementPrice are separate doubles. Neither is derived from the
        /// other or from the volumes, and a decimal price is held as its nearest binary double.
        /// </summary>
        private double _PositionPrice;
        /// <summary>
        /// Margin and CloseProfitByDate accept any double, including negative values, and this
        /// class applies no rounding.
        /// </summary>
        private double _Margin;
        private double _CloseProfitByDate;
        private int _TodayCloseVolume;
        /// <summary>
        /// ArbitPositionID, LegID and CombStrategyID are three independent fields. None is filled
        /// from another, so a record can carry one without the others.
        /// </summary>
        private string _ArbitPositionID;
        /// <summary>
        /// LegID is stored as a double while SerialID is an int, so a fractional part, if assigned,
        /// is kept rather than truncated.
        /// </summary>
        private double _LegID;
        private string _CombStrategyID;
        private double _PreSettlementPrice;
        private string _ExchangeAccountID;
        private string _ProductAccountID;
        private string _ProductCombiID;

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
        /// 序号
        /// </summary>
        public int SerialID {
            get {
                return _SerialID;
            }
            set {
                _SerialID = value;
            }
        }
        /// <summary>
        /// 成交编号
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
        /// 开仓日期
        /// </summary>
        public int OpenDate {
            // OpenDate is an int with no format check and is not tied to TradingDay-style fields
            // on any other class.
            get {
                return _OpenDate;
            }
            set {
                _OpenDate = value;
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
        /// 买卖
        /// </summary>
        public sbyte Direction {
            get {
                return _Direction;
            }
            set {
                _Direction = value;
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
        /// 昨持仓
        /// </summary>
        public int YdPositionVolume {
            get {
                return _YdPositionVolume;
            }
            set {
                _YdPositionVolume = value;
            }
        }
        /// <summary>
        /// 持仓
        /// </summary>
        public int CurrentPositionVolume {
            get {
                return _CurrentPositionVolume;
            }
            set {
                _CurrentPositionVolume = value;
            }
        }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int TradeVolume {
            get {
                return _TradeVolume;
            }
            set {
                _TradeVolume = value;
            }
        }
        /// <summary>
        /// 持仓均价
        /// </summary>
        public double PositionPrice {
            get {
                return _PositionPrice;
            }
            set {
                _PositionPrice = value;
            }
        }
        /// <summary>
        /// 保证金
        /// </summary>
        public double Margin {
            get {
                return _Margin;
            }
            set {
                _Margin = value;
            }
        }
        /// <summary>
        /// 逐日平仓盈亏
        /// </summary>
        public double CloseProfitByDate {
            get {
                return _CloseProfitByDate;
            }
            set {
                _CloseProfitByDate = value;
            }
        }
        /// <summary>
        /// 平仓数量
        /// </summary>
        public int TodayCloseVolume {
            get {
                return _TodayCloseVolume;
            }
            set {
                _TodayCloseVolume = value;
            }
        }
        /// <summary>
        /// 套利持仓序号
        /// </summary>
        public string ArbitPositionID {
            get {
                return _ArbitPositionID;
            }
            set {
                _ArbitPositionID = value;
            }
        }
        /// <summary>
        /// 单腿序号
        /// </summary>
        public double LegID {
            get {
                return _LegID;
            }
            set {
                _LegID = value;
            }
        }
        /// <summary>
        /// 策略类型ID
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
        /// 上次结算价
        /// </summary>
        public double PreSettlementPrice {
            get {
                return _PreSettlementPrice;
            }
            set {
                _PreSettlementPrice = value;
            }
        }
        /// <summary>
        /// 交易账户系统编码
        /// </summary>
        public string ExchangeAccountID {
            get {
                return _ExchangeAccountID;
            }
            set {
                _ExchangeAccountID = value;
            }
        }
        /// <summary>
        /// 产品账户代码
        /// </summary>
        public string ProductAccountID {
            // ProductAccountID, ProductCombiID and ExchangeAccountID are three more independent
            // strings, null unless assigned.
            get {
                return _ProductAccountID;
            }
            set {
                _ProductAccountID = value;
            }
        }
        /// <summary>
        /// 产品账户组合代码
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
    /// 期权行权请求查询结构体
    /// </summary>
    public class CSHSInsReqQryExerciseField {
        /// <summary>
        /// These four string filters are all null on a fresh instance. ExerciseOrderSysID is the
        /// only one not shared with the position-detail request above.
        /// </summary>
        private string _AccountID;
        private string _ExchangeID;
        private string _InstrumentID;
        private string _ExerciseOrderSysID;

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
        /// 行权委托序号
        /// </summary>
        public string ExerciseOrderSysID {
            get {
                return _ExerciseOrderSysID;
            }
            set {
                _ExerciseOrderSysID = value;
            }
        }
    }
    /// <summary>
    /// 期权行权查询结构体
    /// </summary>
    public class CSHSInsExerciseField {
        /// <summary>
        /// Like the other result records, these twenty backing fields have no initializers. A new
        /// exercise record reads null for its strings, 0 for its ints and sbytes, and 0.0 for its
        /// two doubles.
        /// </summary>
        private string _AccountID;
        private string _ExerciseOrderSysID;
        /// <summary>
        /// BrokerOrderID and ExerciseOrderSysID are separate strings, and the class never derives
        /// one from the other.
        /// </summary>
        private string _BrokerOrderID;
        private int _SessionID;
        /// <summary>
        /// ExerciseRef and SessionID are stored apart from the two order identifiers, and the class
        /// ties none of the four together.
        /// </summary>
        private string _ExerciseRef;
        private string _ExchangeID;
        private string _InstrumentID;
        /// <summary>
        /// HedgeType, ExerciseType, OrderStatus, OrderSource, CloseFlag and OffsetFlag are sbyte
        /// codes limited to -128 to 127. The class defines no values for them and rejects no
        /// combination.
        /// </summary>
        private sbyte _HedgeType;
        private sbyte _ExerciseType;
        private int _OrderVolume;
        private sbyte _OrderStatus;
        /// <summary>
        /// InsertDate and InsertTime are unrelated ints without format checks, and neither is taken
        /// from the system clock.
        /// </summary>
        private int _InsertDate;
        private int _InsertTime;
        private string _ErrorMsg;
        private string _UnderlyingInstrID;
        private sbyte _OrderSource;
        private sbyte _CloseFlag;
        private sbyte _OffsetFlag;
        /// <summary>
        /// ExercisePreFrozenMargin and ExercisePreFrozenCommission are independent doubles.
        /// Changing OrderVolume does not rescale them, so both keep their last assigned amounts.
        /// </summary>
        private double _ExercisePreFrozenMargin;
        private double _ExercisePreFrozenCommission;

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
        /// 行权委托编号
        /// </summary>
        public string ExerciseOrderSysID {
            get {
                return _ExerciseOrderSysID;
            }
            set {
                _ExerciseOrderSysID = value;
            }
        }
        /// <summary>
        /// 系统内部序列号
        /// </summary>
        public string BrokerOrderID {
            get {
                return _BrokerOrderID;
            }
            set {
                _BrokerOrderID = value;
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
        /// 行权引用
        /// </summary>
        public string ExerciseRef {
            get {
                return _ExerciseRef;
            }
            set {
                _ExerciseRef = value;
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
        /// 行权类型
        /// </summary>
        public sbyte ExerciseType {
            get {
                return _ExerciseType;
            }
            set {
                _ExerciseType = value;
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
                // OrderVolume is copied as given, so zero and negative counts are kept.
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
        /// 报单日期
        /// </summary>
        public int InsertDate {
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
        /// 标的合约代码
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
        /// 行权结束标志
        /// </summary>
        public sbyte CloseFlag {
            get {
                return _CloseFlag;
            }
            // Assigning CloseFlag does not alter OrderStatus or any other field. The record holds
            // whatever combination of codes was written.
            set {
                _CloseFlag = value;
            }
        }
        /// <summary>
        /// 开平标志
        /// </summary>
        public sbyte OffsetFlag {
            get {
                return _OffsetFlag;
            }
            set {
                _OffsetFlag = value;
            }
        }
        /// <summary>
        /// 行权预冻结保证金
        /// </summary>
        public double ExercisePreFrozenMargin {
            get {
                return _ExercisePreFrozenMargin;
            }
            set {
                _ExercisePreFrozenMargin = value;
            }
        }
        /// <summary>
        /// 行权预冻结手续费
        /// </summary>
        public double ExercisePreFrozenCommission {
            get {
                return _ExercisePreFrozenCommission;
            }
            set {
                _ExercisePreFrozenCommission = value;
            }
        }
    }
}
