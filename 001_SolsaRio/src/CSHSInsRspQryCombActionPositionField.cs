namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Reply row for one combined position. Every property is a plain field with no checks, so a
    /// row holds exactly what the filler wrote. Unset strings stay null and unset numbers stay 0.
    /// </summary>
    public class CSHSInsRspQryCombActionPositionField
    {
        /// <summary>
        /// 客户的资金账号
        /// </summary>
        private string accountID;

        /// <summary>
        /// 客户的资金账号
        /// </summary>
        public string AccountID
        {
            // The account string is returned as stored, with no trimming or null check. Callers
            // comparing accounts must handle null themselves.
            get { return accountID; }
            set { accountID = value; }
        }

        /// <summary>
        /// 合约的交易所Id
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 合约的交易所Id
        /// </summary>
        public string ExchangeID
        {
            get { return exchangeID; }
            set { exchangeID = value; }
        }
	
        /// <summary>
        /// 合约Id
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约Id
        /// </summary>
        public string InstrumentID
        {
            get { return instrumentID; }
            set { instrumentID = value; }
        }
	
        /// <summary>
        /// 一次下单的 单号
        /// </summary>
        private string combPositionID;

        /// <summary>
        /// 一次下单的 单号
        /// </summary>
        public string CombPositionID
        {
            get { return combPositionID; }
            set { combPositionID = value; }
        }

        /// <summary>
        /// 合并持仓标识码, 采用组合策略合并锁定中的合约
        /// </summary>
        private string combStrategyID;

        /// <summary>
        /// 合并持仓标识码, 采用组合策略合并锁定中的合约
        /// </summary>
        public string CombStrategyID
        {
            get { return combStrategyID; }
            set { combStrategyID = value; }
        }
	
        /// <summary>
        /// 持仓多空方向, 参见#THSIfDirectionType 类型定义  
        /// </summary>
        private sbyte direction;

        /// <summary>
        /// 持仓多空方向, 参见#THSIfDirectionType 类型定义  
        /// </summary>
        public sbyte Direction
        {
            // Direction is a raw sbyte code from the THSIfDirectionType set. The setter takes any
            // value from -128 to 127 without checking it against that set.
            get { return direction; }
            set { direction = value; }
        }
	
        /// <summary>
        /// 持仓标志, 无锁、交割锁、钱锁
        /// </summary>
        private sbyte hedgeType;

        /// <summary>
        /// 持仓标志, 无锁、交割锁、钱锁
        /// </summary>
        public sbyte HedgeType
        {
            // HedgeType is a raw sbyte code. A default of 0 cannot be told apart from a code that
            // is really 0.
            get { return hedgeType; }
            set { hedgeType = value; }
        }
	
        /// <summary>
        /// 昨日持仓数量
        /// </summary>
        private int ydPositionVolume;

        /// <summary>
        /// 昨日持仓数量
        /// </summary>
        public int YdPositionVolume
        {
            // Nothing ties yesterday's volume to the available, combined or split volumes. Any
            // relation between them has to be kept by whoever fills the row.
            get { return ydPositionVolume; }
            set { ydPositionVolume = value; }
        }
	
        /// <summary>
        /// 今日持仓剩余数量
        /// </summary>
        private int availablePositionVolume;

        /// <summary>
        /// 今日持仓剩余数量
        /// </summary>
        public int AvailablePositionVolume
        {
            get { return availablePositionVolume; }
            set { availablePositionVolume = value; }
        }

        /// <summary>
        /// 组合持仓数
        /// </summary>
        private int totalCombVolume;

        /// <summary>
        /// 组合持仓数
        /// </summary>
        public int TotalCombVolume
        {
            // Combined and split volumes are plain ints. They are not checked for being negative
            // or for being larger than the position volumes.
            get { return totalCombVolume; }
            set { totalCombVolume = value; }
        }

	    /// <summary>
        /// 被拆分持仓数
        /// </summary>
        private int totalSplitVolume;

	    /// <summary>
        /// 被拆分持仓数
        /// </summary>
        public int TotalSplitVolume
        {
            get { return totalSplitVolume; }
            set { totalSplitVolume = value; }
        }

        /// <summary>
        /// 资金占用       
        /// </summary>
        private double positionMargin;

        /// <summary>
        /// 资金占用       
        /// </summary>
        public double PositionMargin
        {
            // Margin is a double, so sums over many rows carry floating-point rounding. Compare
            // totals with a tolerance.
            get { return positionMargin; }
            set { positionMargin = value; }
        }

        /// <summary>
        /// 开仓交易日
        /// </summary>
        private int openDate;

        /// <summary>
        /// 开仓交易日
        /// </summary>
        public int OpenDate
        {
            // OpenDate is an int, not a DateTime. Parsing and ordering by calendar date are left
            // to the caller.
            get { return openDate; }
            set { openDate = value; }
        }
	

        /// <summary>
        /// 持仓标志,组合词标志
        /// </summary>
        private sbyte secondHedgeType;

        /// <summary>
        /// 持仓标志,组合词标志
        /// </summary>
        public sbyte SecondHedgeType
        {
            // SecondHedgeType is kept separately from HedgeType. Setting one never changes the
            // other.
            get { return secondHedgeType; }
            set { secondHedgeType = value; }
        }

    };
}
