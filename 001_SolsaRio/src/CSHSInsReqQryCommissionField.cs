namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Request filter for commission rates.
    /// </summary>
    public class CSHSInsReqQryCommissionField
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
        /// 产品类型
        /// </summary>
        private sbyte productType;

        /// <summary>
        /// 产品类型
        /// </summary>
        public sbyte ProductType
        {
            // ProductType is a raw sbyte code.
            get { return productType; }
            set { productType = value; }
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
        /// 标的 合约编号
        /// </summary>
        private string underlyingInstrID;

        /// <summary>
        /// 标的 合约编号
        /// </summary>
        public string UnderlyingInstrID
        {
            get { return underlyingInstrID; }
            set { underlyingInstrID = value; }
        }
    };
}
