/*
 * Holds one investor-position query result as a mutable record of string, sbyte, int and double
 * properties. Each property reads and writes a single private field with no computation or
 * validation. Every int property is a volume count, and every other figure that is not an
 * identifier or code is a double. No figure is derived from another, so a caller reads back only
 * what was assigned, and unassigned properties return null, 0 or 0.0. No property calls another,
 * so values may be set and read in any order.
 */
namespace CLRHSInsTraderApi {
    /// <summary>
    /// 投资者持仓查询
    /// </summary>
    public class CSHSInsRspQryInvestorPositionField {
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
        /// 买卖
        /// </summary>
        private sbyte _Direction;
        /// <summary>
        /// 投机套保
        /// </summary>
        private sbyte _HedgeType;
        /// <summary>
        /// 昨持仓
        /// </summary>
        private int _YdPositionVolume;
        /// <summary>
        /// 总持仓
        /// </summary>
        private int _PositionVolume;
        /// <summary>
        /// 今持仓
        /// </summary>
        private int _TodayPositionVolume;
        /// <summary>
        /// 可用持仓
        /// </summary>
        private int _AvailablePositionVolume;
        /// <summary>
        /// 可用今持仓
        /// </summary>
        private int _TodayAvailablePositionVolume;
        /// <summary>
        /// 持仓保证金
        /// </summary>
        private double _PositionMargin;
        /// <summary>
        /// 权利金
        /// </summary>
        private double _Premium;
        /// <summary>
        /// 手续费
        /// </summary>
        private double _Commission;
        /// <summary>
        /// 开仓冻结
        /// </summary>
        private int _OpenFrozenVolume;
        /// <summary>
        /// 平仓冻结
        /// </summary>
        private int _CloseFrozenVolume;
        /// <summary>
        /// 组合持仓
        /// </summary>
        private int _CombVolume;
        /// <summary>
        /// 行权冻结
        /// </summary>
        private int _ExerciseFrozenVolume;
        /// <summary>
        /// 冻结保证金
        /// </summary>
        private double _FrozenMargin;
        /// <summary>
        /// 行权冻结保证金
        /// </summary>
        private double _ExerciseFrozenMargin;
        /// <summary>
        /// 冻结权利金
        /// </summary>
        private double _FrozenPremium;
        /// <summary>
        /// 冻结手续费
        /// </summary>
        private double _FrozenCommission;
        /// <summary>
        /// 开仓量
        /// </summary>
        private int _OpenVolume;
        /// <summary>
        /// 平仓量
        /// </summary>
        private int _CloseVolume;
        /// <summary>
        /// 开仓金额
        /// </summary>
        private double _OpenBalance;
        /// <summary>
        /// 平仓金额
        /// </summary>
        private double _CloseBalance;
        /// <summary>
        /// 当前合约市值
        /// </summary>
        private double _OpenCost;
        /// <summary>
        /// 持仓成本
        /// </summary>
        private double _PositionCost;
        /// <summary>
        /// 参考盈亏
        /// </summary>
        private double _PositionProfit;
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        private double _CloseProfit;
        /// <summary>
        /// 逐日持仓盈亏
        /// </summary>
        private double _PositionProfitByDate;
        /// <summary>
        /// 逐日平仓盈亏
        /// </summary>
        private double _CloseProfitByDate;
        /// <summary>
        /// 期权市值
        /// </summary>
        private double _OptionsMarketValue;
        /// <summary>
        /// 标的合约代码
        /// </summary>
        private string _UnderlyingInstrID;
        /// <summary>
        /// 币种
        /// </summary>
        private sbyte _CurrencyID;
        /// <summary>
        /// 调整持仓数量
        /// </summary>
        private int _TASPositionVolume;
        /// <summary>
        /// 调整成本
        /// </summary>
        private double _TASPositionCost;
        /// <summary>
        /// 交易账户系统编码
        /// </summary>
        private string _ExchangeAccountID;
        /// <summary>
        /// 产品账户代码
        /// </summary>
        private string _ProductAccountID;
        /// <summary>
        /// 产品账户组合代码
        /// </summary>
        private string _ProductCombiID;

        /// <summary>
        /// Each property reads or writes only its own backing field, so setting one figure never
        /// changes another. Totals read from this record are only as consistent as the values that
        /// were assigned to it.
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

        /// <summary>
        /// Direction and HedgeType are sbyte codes. Like AccountID, ExchangeID and InstrumentID,
        /// they are plain values, so nothing here prevents two records with the same five values
        /// from coexisting.
        /// </summary>
        public sbyte Direction {
            get {
                return _Direction;
            }
            set {
                _Direction = value;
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
        /// PositionVolume is not computed from YdPositionVolume and TodayPositionVolume. Assigning
        /// 3, 5 and 4 to YdPositionVolume, PositionVolume and TodayPositionVolume reads back
        /// exactly 3, 5 and 4, even though 3 plus 4 is 7.
        /// </summary>
        public int YdPositionVolume {
            get {
                return _YdPositionVolume;
            }
            set {
                _YdPositionVolume = value;
            }
        }

        public int PositionVolume {
            get {
                return _PositionVolume;
            }
            set {
                _PositionVolume = value;
            }
        }

        public int TodayPositionVolume {
            get {
                return _TodayPositionVolume;
            }
            set {
                _TodayPositionVolume = value;
            }
        }

        /// <summary>
        /// AvailablePositionVolume and TodayAvailablePositionVolume are not capped by the total or
        /// today volumes, so an available figure larger than the position is stored as given.
        /// </summary>
        public int AvailablePositionVolume {
            get {
                return _AvailablePositionVolume;
            }
            set {
                _AvailablePositionVolume = value;
            }
        }

        public int TodayAvailablePositionVolume {
            get {
                return _TodayAvailablePositionVolume;
            }
            set {
                _TodayAvailablePositionVolume = value;
            }
        }

        public double PositionMargin {
            get {
                return _PositionMargin;
            }
            set {
                _PositionMargin = value;
            }
        }

        /// <summary>
        /// Premium and Commission accept any double, including negatives, and this class applies no
        /// rounding.
        /// </summary>
        public double Premium {
            get {
                return _Premium;
            }
            set {
                _Premium = value;
            }
        }

        public double Commission {
            get {
                return _Commission;
            }
            set {
                _Commission = value;
            }
        }

        /// <summary>
        /// OpenFrozenVolume, CloseFrozenVolume, ExerciseFrozenVolume and CombVolume are independent
        /// counts. This class does not subtract any of them from the available volumes.
        /// </summary>
        public int OpenFrozenVolume {
            get {
                return _OpenFrozenVolume;
            }
            set {
                _OpenFrozenVolume = value;
            }
        }

        public int CloseFrozenVolume {
            get {
                return _CloseFrozenVolume;
            }
            set {
                _CloseFrozenVolume = value;
            }
        }

        public int CombVolume {
            get {
                return _CombVolume;
            }
            set {
                _CombVolume = value;
            }
        }

        public int ExerciseFrozenVolume {
            get {
                return _ExerciseFrozenVolume;
            }
            set {
                _ExerciseFrozenVolume = value;
            }
        }

        /// <summary>
        /// FrozenMargin, ExerciseFrozenMargin, FrozenPremium and FrozenCommission are separate
        /// doubles with no link to PositionMargin, Premium or Commission. Changing one leaves its
        /// counterpart as it was.
        /// </summary>
        public double FrozenMargin {
            get {
                return _FrozenMargin;
            }
            set {
                _FrozenMargin = value;
            }
        }

        public double ExerciseFrozenMargin {
            get {
                return _ExerciseFrozenMargin;
            }
            set {
                _ExerciseFrozenMargin = value;
            }
        }

        public double FrozenPremium {
            get {
                return _FrozenPremium;
            }
            set {
                _FrozenPremium = value;
            }
        }

        public double FrozenCommission {
            get {
                return _FrozenCommission;
            }
            set {
                _FrozenCommission = value;
            }
        }

        /// <summary>
        /// OpenVolume and CloseVolume are ints independent of the position volumes above, and
        /// neither is updated when PositionVolume changes.
        /// </summary>
        public int OpenVolume {
            get {
                return _OpenVolume;
            }
            set {
                _OpenVolume = value;
            }
        }

        public int CloseVolume {
            get {
                return _CloseVolume;
            }
            set {
                _CloseVolume = value;
            }
        }

        /// <summary>
        /// OpenBalance, CloseBalance, OpenCost and PositionCost are four unrelated doubles, and no
        /// average price is derived from them. For example, PositionCost 1500.0 divided by
        /// PositionVolume 3 gives 500.0. With a PositionVolume of 0, the same double division
        /// yields infinity, or NaN if PositionCost is also 0, rather than an exception.
        /// </summary>
        public double OpenBalance {
            get {
                return _OpenBalance;
            }
            set {
                _OpenBalance = value;
            }
        }

        public double CloseBalance {
            get {
                return _CloseBalance;
            }
            set {
                _CloseBalance = value;
            }
        }

        public double OpenCost {
            get {
                return _OpenCost;
            }
            set {
                _OpenCost = value;
            }
        }

        public double PositionCost {
            get {
                return _PositionCost;
            }
            set {
                _PositionCost = value;
            }
        }

        /// <summary>
        /// PositionProfit, CloseProfit, PositionProfitByDate and CloseProfitByDate are stored
        /// amounts, not calculations, and they accept negative values. OptionsMarketValue is
        /// likewise not derived from any price or volume here.
        /// </summary>
        public double PositionProfit {
            get {
                return _PositionProfit;
            }
            set {
                _PositionProfit = value;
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

        public double PositionProfitByDate {
            get {
                return _PositionProfitByDate;
            }
            set {
                _PositionProfitByDate = value;
            }
        }

        public double CloseProfitByDate {
            get {
                return _CloseProfitByDate;
            }
            set {
                _CloseProfitByDate = value;
            }
        }

        public double OptionsMarketValue {
            get {
                return _OptionsMarketValue;
            }
            set {
                _OptionsMarketValue = value;
            }
        }

        /// <summary>
        /// UnderlyingInstrID is not derived from InstrumentID and stays null unless assigned.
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
        /// CurrencyID is an sbyte code rather than a string, so it holds only -128 to 127. The
        /// class provides no lookup from that number to a currency.
        /// </summary>
        public sbyte CurrencyID {
            get {
                return _CurrencyID;
            }
            set {
                _CurrencyID = value;
            }
        }

        /// <summary>
        /// TASPositionVolume and TASPositionCost are held apart from PositionVolume and
        /// PositionCost, and neither pair adjusts the other.
        /// </summary>
        public int TASPositionVolume {
            get {
                return _TASPositionVolume;
            }
            set {
                _TASPositionVolume = value;
            }
        }

        public double TASPositionCost {
            get {
                return _TASPositionCost;
            }
            set {
                _TASPositionCost = value;
            }
        }

        /// <summary>
        /// ExchangeAccountID, ProductAccountID and ProductCombiID are independent of AccountID.
        /// Assigning AccountID fills none of them.
        /// </summary>
        public string ExchangeAccountID {
            get {
                return _ExchangeAccountID;
            }
            set {
                _ExchangeAccountID = value;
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
