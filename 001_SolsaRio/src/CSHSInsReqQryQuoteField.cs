namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Request filter for a quote query. Fields left unset stay null; this class does not decide
    /// how null is treated.
    /// </summary>
    public class CSHSInsReqQryQuoteField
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
            // The account is passed through as given, with no validation.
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
        /// 报价合同编号
        /// </summary>
        private string quoteSysID;

        /// <summary>
        /// 报价合同编号
        /// </summary>
        public string QuoteSysID
        {
            // QuoteSysID names one quote by its system number. Left null, the request carries no
            // quote number.
            get { return quoteSysID; }
            set { quoteSysID = value; }
        }
    };
}
