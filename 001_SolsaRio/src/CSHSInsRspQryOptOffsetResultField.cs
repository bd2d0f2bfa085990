namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Reply row for an offset result.
    /// </summary>
    public class CSHSInsRspQryOptOffsetResultField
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
        /// 自主对冲类型
        /// </summary>
        private sbyte selfCloseType;

        /// <summary>
        /// 自主对冲类型
        /// </summary>
        public sbyte SelfCloseType
        {
            get { return selfCloseType; }
            set { selfCloseType = value; }
        }
	
        /// <summary>
        /// 期权持仓量, 缺省为0
        /// </summary>
        private int orderVolume;

        /// <summary>
        /// 期权持仓量, 缺省为0
        /// </summary>
        public int OrderVolume
        {
            // OrderVolume defaults to 0 when unset, which matches its documented default.
            get { return orderVolume; }
            set { orderVolume = value; }
        }
    };
}
