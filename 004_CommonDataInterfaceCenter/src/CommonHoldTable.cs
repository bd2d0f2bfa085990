namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Position row. Unset numeric fields read as 0, so a zero price or amount cannot be told apart
    /// from a missing value.
    /// </summary>
    public class CommonHoldTable
    {

        /// <summary>
        /// 交易账户，先前记录为FundAccount
        /// </summary>
        public string FundAccount;

        /// <summary>
        /// 市场代码
        /// </summary>
        public string ExchangeType;

        /// <summary>
        /// 持仓类型
        /// </summary>
        public char OptholdType;

        /// <summary>
        /// 合约代码
        /// </summary>
        public string OptionCode;

        /// <summary>
        /// 标的股代码
        /// </summary>
        public string StockCode;


        /// <summary>
        /// 合约简称
        /// </summary>
        public string OptionName;


        /// <summary>
        /// 认购认沽标志
        /// </summary>
        public char OptionType;

        /// <summary>
        /// 当前总量
        /// </summary>
        public int CurrentAmount;

        /// <summary>
        /// 持仓数量，=可用登记数量+已用登记数量
        /// </summary>
        public int HoldAmount;

        /// <summary>
        /// 可用持仓数量
        /// </summary>
        public int EnableAmount;

        /// <summary>
        /// 组合保证金占用持仓量
        /// </summary>
        public double OptcombUsedAmount;

        /// <summary>
        /// 实际开仓数量
        /// </summary>
        public int RealOpenAmount;

        /// <summary>
        /// 实际平仓数量
        /// </summary>
        public int RealDropAmount;

        /// <summary>
        /// 委托平仓数量
        /// </summary>
        public int EntrustDropAmount;

        /// <summary>
        /// 标的最新价
        /// </summary>
        public double LastPrice;

        /// <summary>
        /// 合约最新价
        /// </summary>
        public double OptLastPrice;

        /// <summary>
        /// 合约持仓成本价
        /// </summary>
        public double OptCostPrice;

        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice;

        /// <summary>
        /// 持仓市值
        /// </summary>
        public double MarketValue;

        /// <summary>
        /// 持仓成本
        /// </summary>
        public double CostBalance;

        /// <summary>
        /// 期权盈亏
        /// </summary>
        public double IncomeBalance;

        /// <summary>
        /// 行权盈亏
        /// </summary>
        public double ExerciseIncome;

        /// <summary>
        /// 行权盈亏比
        /// </summary>
        public double ExerciseProfitRatio;

        /// <summary>
        /// 保证金占用
        /// </summary>
        public double DutyUsedBail;

        /// <summary>
        /// 持仓浮动保证金
        /// </summary>
        public double RealHoldMargin;

        /// <summary>
        /// 持仓静态保证金
        /// </summary>
        public double StaticHoldMargin;

        /// <summary>
        /// 行权日期
        /// </summary>
        public int ExerciseDate;

        /// <summary>
        /// 剩余天数
        /// </summary>
        public int RemainDate;

        /// <summary>
        /// 每手股数
        /// </summary>
        public int AmountPerHand;

        /// <summary>
        /// 理论价值
        /// </summary>
        public double ExerciseValue;

        /// <summary>
        /// 希腊值（火）
        /// </summary>
        public double Theta;

        /// <summary>
        /// 希腊值（火）
        /// </summary>
        public double Gamma;

        /// <summary>
        /// 希腊值（火）
        /// </summary>
        public double Vega;

        /// <summary>
        /// 希腊值（火）
        /// </summary>
        public double Delta;

        /// <summary>
        /// 希腊值（火）
        /// </summary>
        public double Rho;

        /// <summary>
        /// 时间价值
        /// </summary>
        public double TimeValue;

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs;
    }
}
