namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Request for the rate between two currencies given as sbyte codes.
    /// </summary>
    public class CSHSInsReqQryExchangeRateField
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
        /// 源币种
        /// </summary>
        private sbyte fromCurrencyID;

        /// <summary>
        /// 源币种
        /// </summary>
        public sbyte FromCurrencyID
        {
            get { return fromCurrencyID; }
            set { fromCurrencyID = value; }
        }

        /// <summary>
        /// 目标币种
        /// </summary>
        private sbyte toCurrencyID;

        /// <summary>
        /// 目标币种
        /// </summary>
        public sbyte ToCurrencyID
        {
            get { return toCurrencyID; }
            set { toCurrencyID = value; }
        }
    };
}
