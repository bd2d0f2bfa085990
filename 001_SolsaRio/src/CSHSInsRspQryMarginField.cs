namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Reply row with margin rates and amounts for each side.
    /// </summary>
    public class CSHSInsRspQryMarginField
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
        /// 交易所的Id
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所的Id
        /// </summary>
        public string ExchangeID
        {
            get { return exchangeID; }
            set { exchangeID = value; }
        }

        /// <summary>
        /// 合约的Id
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约的Id
        /// </summary>
        public string InstrumentID
        {
            get { return instrumentID; }
            set { instrumentID = value; }
        }
	
        /// <summary>
        /// 标的Id
        /// </summary>
        private string underlyingInstrID;

        /// <summary>
        /// 标的Id
        /// </summary>
        public string UnderlyingInstrID
        {
            get { return underlyingInstrID; }
            set { underlyingInstrID = value; }
        }
	
        /// <summary>
        /// 投机 套保标记
        /// </summary>
        private sbyte hedgeType;

        /// <summary>
        /// 投机 套保标记
        /// </summary>
        public sbyte HedgeType
        {
            get { return hedgeType; }
            set { hedgeType = value; }
        }
	
        /// <summary>
        /// 多头保证金率
        /// </summary>
        private double longMarginRatio;

        /// <summary>
        /// 多头保证金率
        /// </summary>
        public double LongMarginRatio
        {
            // The ratio and the amount are separate doubles. Neither is derived from the other
            // here.
            get { return longMarginRatio; }
            set { longMarginRatio = value; }
        }
	
        /// <summary>
        /// 多头保证金占用 
        /// </summary>
        private double longMargin;

        /// <summary>
        /// 多头保证金占用 
        /// </summary>
        public double LongMargin
        {
            get { return longMargin; }
            set { longMargin = value; }
        }
	
        /// <summary>
        /// 空头保证金率
        /// </summary>
        private double shortMarginRatio;

        /// <summary>
        /// 空头保证金率
        /// </summary>
        public double ShortMarginRatio
        {
            get { return shortMarginRatio; }
            set { shortMarginRatio = value; }
        }
	
        /// <summary>
        /// 空头保证金占用
        /// </summary>
        private double shortMargin;

        /// <summary>
        /// 空头保证金占用
        /// </summary>
        public double ShortMargin
        {
            get { return shortMargin; }
            set { shortMargin = value; }
        }
    };
}
