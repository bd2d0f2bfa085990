/*
 * Holds trading-account query data in two classes. The request class carries a single string
 * property, AccountID. The result class carries one string, one sbyte and many double properties.
 * Each property reads and writes one private field directly, and no balance, ratio or quota is
 * computed from the others. Every figure read back is therefore exactly what was last assigned, or
 * 0.0 (null for AccountID) if never set. The two classes share only the AccountID property and
 * hold no references to each other.
 */
namespace CLRHSInsTraderApi {
    /// <summary>
    /// 资金账户查询请求结构体
    /// </summary>
    public class CSHSInsReqQryTradingAccountField {
        /// <summary>
        /// 资金账户
        /// </summary>
        private string _AccountID;

        /// <summary>
        /// AccountID is this request's only value. A new request holds a null reference here, and
        /// the class does not reject it.
        /// </summary>
        public string AccountID {
            get {
                return _AccountID;
            }
            set {
                _AccountID = value;
            }
        }
    }
    /// <summary>
    /// 资金账户查询结构体
    /// </summary>
    public class CSHSInsRspQryTradingAccountField {
        /// <summary>
        /// 资金账户
        /// </summary>
        private string _AccountID;
        /// <summary>
        /// 昨余额
        /// </summary>
        private double _YdBalance;
        /// <summary>
        /// 昨持仓保证金
        /// </summary>
        private double _YdPositionMargin;
        /// <summary>
        /// 昨权益
        /// </summary>
        private double _YdFundEquity;
        /// <summary>
        /// 昨权证抵押金额
        /// </summary>
        private double _YdWarrantMortgage;
        /// <summary>
        /// 资金权益
        /// </summary>
        private double _FundEquity;
        /// <summary>
        /// 期权市值
        /// </summary>
        private double _OptionsMarketValue;
        /// <summary>
        /// 客户权益
        /// </summary>
        private double _Equity;
        /// <summary>
        /// 可用资金
        /// </summary>
        private double _AvailableBalance;
        /// <summary>
        /// 可取资金
        /// </summary>
        private double _WithdrawBalance;
        /// <summary>
        /// 总保证金
        /// </summary>
        private double _Margin;
        /// <summary>
        /// 冻结保证金
        /// </summary>
        private double _FrozenMargin;
        /// <summary>
        /// 行权冻结保证金
        /// </summary>
        private double _ExerciseFrozenMargin;
        /// <summary>
        /// 风险度
        /// </summary>
        private double _RiskDegree;
        /// <summary>
        /// 权利金
        /// </summary>
        private double _Premium;
        /// <summary>
        /// 冻结权利金
        /// </summary>
        private double _FrozenPremium;
        /// <summary>
        /// 手续费
        /// </summary>
        private double _Commission;
        /// <summary>
        /// 冻结手续费
        /// </summary>
        private double _FrozenCommission;
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        private double _CloseProfit;
        /// <summary>
        /// 参考盈亏
        /// </summary>
        private double _PositionProfit;
        /// <summary>
        /// 逐日平仓盈亏
        /// </summary>
        private double _CloseProfitByDate;
        /// <summary>
        /// 逐日持仓盈亏
        /// </summary>
        private double _PositionProfitByDate;
        /// <summary>
        /// 入金
        /// </summary>
        private double _Deposit;
        /// <summary>
        /// 出金
        /// </summary>
        private double _Withdraw;
        /// <summary>
        /// 资金抵押金额
        /// </summary>
        private double _FundMortgage;
        /// <summary>
        /// 权证抵押金额
        /// </summary>
        private double _WarrantMortgage;
        /// <summary>
        /// 冻结资金
        /// </summary>
        private double _FrozenBalance;
        /// <summary>
        /// 解冻资金
        /// </summary>
        private double _UnFrozenBalance;
        /// <summary>
        /// 币种
        /// </summary>
        private sbyte _CurrencyID;
        /// <summary>
        /// 对冲风险度
        /// </summary>
        private double _HedgeRiskDegree;
        /// <summary>
        /// 上海已用交易额度
        /// </summary>
        private double _ShUsedBuyQuota;
        /// <summary>
        /// 深圳已用交易额度
        /// </summary>
        private double _SzUsedBuyQuota;
        /// <summary>
        /// 上海可用交易额度
        /// </summary>
        private double _ShAvailableBuyQuota;
        /// <summary>
        /// 深圳可用交易额度
        /// </summary>
        private double _SzAvailableBuyQuota;
        /// <summary>
        /// 可用合约持仓折算额度
        /// </summary>
        private double _AvailableSwapQuota;

        /// <summary>
        /// Every property below is a direct get/set over its own field, so reading one amount never
        /// triggers recalculation of another.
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
        /// YdBalance, YdPositionMargin, YdFundEquity and YdWarrantMortgage are standalone doubles.
        /// This class does not roll them from the current figures.
        /// </summary>
        public double YdBalance {
            get {
                return _YdBalance;
            }
            set {
                _YdBalance = value;
            }
        }

        public double YdPositionMargin {
            get {
                return _YdPositionMargin;
            }
            set {
                _YdPositionMargin = value;
            }
        }

        public double YdFundEquity {
            get {
                return _YdFundEquity;
            }
            set {
                _YdFundEquity = value;
            }
        }

        public double YdWarrantMortgage {
            get {
                return _YdWarrantMortgage;
            }
            set {
                _YdWarrantMortgage = value;
            }
        }

        /// <summary>
        /// FundEquity and Equity are separate doubles, and OptionsMarketValue is not added into
        /// either. Assigning 1000.0 to FundEquity and 200.0 to OptionsMarketValue leaves Equity at
        /// 0.0 until it is set itself.
        /// </summary>
        public double FundEquity {
            get {
                return _FundEquity;
            }
            set {
                _FundEquity = value;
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

        public double Equity {
            get {
                return _Equity;
            }
            set {
                _Equity = value;
            }
        }

        /// <summary>
        /// AvailableBalance and WithdrawBalance are independent, and WithdrawBalance is not capped
        /// at AvailableBalance, so a larger value is stored as given.
        /// </summary>
        public double AvailableBalance {
            get {
                return _AvailableBalance;
            }
            set {
                _AvailableBalance = value;
            }
        }

        public double WithdrawBalance {
            get {
                return _WithdrawBalance;
            }
            set {
                _WithdrawBalance = value;
            }
        }

        /// <summary>
        /// Margin is not summed from FrozenMargin or ExerciseFrozenMargin; the three are separate
        /// doubles.
        /// </summary>
        public double Margin {
            get {
                return _Margin;
            }
            set {
                _Margin = value;
            }
        }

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

        /// <summary>
        /// RiskDegree is stored, not calculated. Nothing here divides Margin by Equity, so the
        /// value can disagree with those two fields if they are assigned separately.
        /// </summary>
        public double RiskDegree {
            get {
                return _RiskDegree;
            }
            set {
                _RiskDegree = value;
            }
        }

        public double Premium {
            get {
                return _Premium;
            }
            set {
                _Premium = value;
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

        /// <summary>
        /// Commission and FrozenCommission, like Premium and FrozenPremium, are paired names stored
        /// in separate fields. Changing one never moves an amount into its pair.
        /// </summary>
        public double Commission {
            get {
                return _Commission;
            }
            set {
                _Commission = value;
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
        /// CloseProfit, PositionProfit and their ByDate counterparts are four stored doubles that
        /// accept negatives. None is computed from positions or prices in this class.
        /// </summary>
        public double CloseProfit {
            get {
                return _CloseProfit;
            }
            set {
                _CloseProfit = value;
            }
        }

        public double PositionProfit {
            get {
                return _PositionProfit;
            }
            set {
                _PositionProfit = value;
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

        public double PositionProfitByDate {
            get {
                return _PositionProfitByDate;
            }
            set {
                _PositionProfitByDate = value;
            }
        }

        /// <summary>
        /// Deposit and Withdraw are two separate doubles rather than one signed amount, and both
        /// accept any value, including negatives.
        /// </summary>
        public double Deposit {
            get {
                return _Deposit;
            }
            set {
                _Deposit = value;
            }
        }

        public double Withdraw {
            get {
                return _Withdraw;
            }
            set {
                _Withdraw = value;
            }
        }

        /// <summary>
        /// FundMortgage and WarrantMortgage are independent of YdWarrantMortgage and of each other.
        /// </summary>
        public double FundMortgage {
            get {
                return _FundMortgage;
            }
            set {
                _FundMortgage = value;
            }
        }

        public double WarrantMortgage {
            get {
                return _WarrantMortgage;
            }
            set {
                _WarrantMortgage = value;
            }
        }

        /// <summary>
        /// UnFrozenBalance is not subtracted from FrozenBalance by this class; each reads back only
        /// its own assigned value.
        /// </summary>
        public double FrozenBalance {
            get {
                return _FrozenBalance;
            }
            set {
                _FrozenBalance = value;
            }
        }

        public double UnFrozenBalance {
            get {
                return _UnFrozenBalance;
            }
            set {
                _UnFrozenBalance = value;
            }
        }

        /// <summary>
        /// CurrencyID is an sbyte code limited to -128 to 127, the same type used on the position
        /// result class. No currency names are defined here.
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
        /// HedgeRiskDegree is kept apart from RiskDegree, so setting one leaves the other
        /// unchanged.
        /// </summary>
        public double HedgeRiskDegree {
            get {
                return _HedgeRiskDegree;
            }
            set {
                _HedgeRiskDegree = value;
            }
        }

        /// <summary>
        /// The used and available quota pairs are four independent doubles, and no total is
        /// enforced. ShUsedBuyQuota plus ShAvailableBuyQuota can therefore come to any sum.
        /// </summary>
        public double ShUsedBuyQuota {
            get {
                return _ShUsedBuyQuota;
            }
            set {
                _ShUsedBuyQuota = value;
            }
        }

        public double SzUsedBuyQuota {
            get {
                return _SzUsedBuyQuota;
            }
            set {
                _SzUsedBuyQuota = value;
            }
        }

        public double ShAvailableBuyQuota {
            get {
                return _ShAvailableBuyQuota;
            }
            set {
                _ShAvailableBuyQuota = value;
            }
        }

        public double SzAvailableBuyQuota {
            get {
                return _SzAvailableBuyQuota;
            }
            set {
                _SzAvailableBuyQuota = value;
            }
        }

        /// <summary>
        /// AvailableSwapQuota is another standalone double with no link to the buy quotas above.
        /// </summary>
        public double AvailableSwapQuota {
            get {
                return _AvailableSwapQuota;
            }
            set {
                _AvailableSwapQuota = value;
            }
        }
    }
}
