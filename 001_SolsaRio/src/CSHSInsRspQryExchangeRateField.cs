namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Reply row with the exchange rate between two currencies.
    /// </summary>
    public class CSHSInsRspQryExchangeRateField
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
	
        /// <summary>
        /// 汇率
        /// </summary>
        private double exchangeRate;

        /// <summary>
        /// 汇率
        /// </summary>
        public double ExchangeRate
        {
            // ExchangeRate is a double that is not normalised by FromCurrencyUnit here.
            get { return exchangeRate; }
            set { exchangeRate = value; }
        }
	
        /// <summary>
        /// 源币种单位
        /// </summary>
        private int fromCurrencyUnit;

        /// <summary>
        /// 源币种单位
        /// </summary>
        public int FromCurrencyUnit
        {
            // FromCurrencyUnit is the amount of source currency the rate refers to, and defaults
            // to 0 when unset. For example, a rate of 6.5 with a unit of 100 means 100 source
            // units convert to 6.5 target units, so dividing by a unit of 0 must be guarded.
            get { return fromCurrencyUnit; }
            set { fromCurrencyUnit = value; }
        }
    };
}
