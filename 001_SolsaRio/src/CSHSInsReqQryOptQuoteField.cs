namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Request filter for option quotes.
    /// </summary>
    public class CSHSInsReqQryOptQuoteField
    {
        /// <summary>
        /// 客户编号
        /// </summary>
        private string accountID;

        /// <summary>
        /// 客户编号
        /// </summary>
        public string AccountID
        {
            get { return accountID; }
            set { accountID = value; }
        }

        /// <summary>
        /// 交易所编号
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所编号
        /// </summary>
        public string ExchangeID
        {
            get { return exchangeID; }
            set { exchangeID = value; }
        }
	
        /// <summary>
        /// 合约编号
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约编号
        /// </summary>
        public string InstrumentID
        {
            get { return instrumentID; }
            set { instrumentID = value; }
        }

	    /// <summary>
        /// 询价类型，参看#THSIfQuoteQueryType
        /// </summary>
        private sbyte quoteQueryType;

	    /// <summary>
        /// 询价类型，参看#THSIfQuoteQueryType
        /// </summary>
        public sbyte QuoteQueryType
        {
            // QuoteQueryType is a raw sbyte from the THSIfQuoteQueryType codes, defaulting to 0.
            get { return quoteQueryType; }
            set { quoteQueryType = value; }
        }

        /// <summary>
        /// 报价员编号
        /// </summary>
        private string quoteBrokerID;

        /// <summary>
        /// 报价员编号
        /// </summary>
        public string QuoteBrokerID
        {
            // QuoteBrokerID is an optional string filter.
            get { return quoteBrokerID; }
            set { quoteBrokerID = value; }
        }
    };
}
