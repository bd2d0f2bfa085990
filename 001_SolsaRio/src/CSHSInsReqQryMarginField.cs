namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Request filter for margin rates.
    /// </summary>
    public class CSHSInsReqQryMarginField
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
            // HedgeType is a raw sbyte code, stored unchecked.
            get { return hedgeType; }
            set { hedgeType = value; }
        }
    };
}
