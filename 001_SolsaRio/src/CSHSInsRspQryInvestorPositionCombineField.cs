namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Reply row for one combined position line.
    /// </summary>
    public class CSHSInsRspQryInvestorPositionCombineField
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
        /// 持仓标志
        /// </summary>
        private sbyte hedgeType;

        /// <summary>
        /// 持仓标志
        /// </summary>
        public sbyte HedgeType
        {
            get { return hedgeType; }
            set { hedgeType = value; }
        }
	
        /// <summary>
        /// 持仓多空方向, 参见#THSIfDirectionType类型定义
        /// </summary>
        private sbyte direction;

        /// <summary>
        /// 持仓多空方向, 参见#THSIfDirectionType类型定义
        /// </summary>
        public sbyte Direction
        {
            // Direction is a raw sbyte code from THSIfDirectionType, stored unchecked.
            get { return direction; }
            set { direction = value; }
        }
	
        /// <summary>
        /// 持仓数量
        /// </summary>
        private int positionVolume;

        /// <summary>
        /// 持仓数量
        /// </summary>
        public int PositionVolume
        {
            // PositionVolume is an int with no bound. PositionMargin is a double that is not
            // computed from the volume.
            get { return positionVolume; }
            set { positionVolume = value; }
        }

        /// <summary>
        /// 持仓资金占用
        /// </summary>
        private double positionMargin;

        /// <summary>
        /// 持仓资金占用
        /// </summary>
        public double PositionMargin
        {
            get { return positionMargin; }
            set { positionMargin = value; }
        }
    };
}
