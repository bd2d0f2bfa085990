namespace CLRHSInsTraderApi
{
    /// <summary>
    /// A self-close order record.
    /// </summary>
    public class CSHSInsOptionSelfCloseField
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
        /// 客户报单编号
        /// </summary>
        private string brokerOrderID;

        /// <summary>
        /// 客户报单编号
        /// </summary>
        public string BrokerOrderID
        {
            get { return brokerOrderID; }
            set { brokerOrderID = value; }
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
        /// 报单数量
        /// </summary>
        private int orderVolume;

        /// <summary>
        /// 报单数量
        /// </summary>
        public int OrderVolume
        {
            get { return orderVolume; }
            set { orderVolume = value; }
        }
	
        /// <summary>
        /// 自对冲类型, 参见#THSIfSelfCloseType
        /// </summary>
        private sbyte selfCloseType;

        /// <summary>
        /// 自对冲类型, 参见#THSIfSelfCloseType
        /// </summary>
        public sbyte SelfCloseType
        {
            // SelfCloseType and SetSelfCloseType both use THSIfSelfCloseType codes but are stored
            // separately. Setting one leaves the other unchanged.
            get { return selfCloseType; }
            set { selfCloseType = value; }
        }
	
        /// <summary>
        /// 放弃类型, 参见#THSIfSelfCloseType
        /// </summary>
        private sbyte setSelfCloseType;

        /// <summary>
        /// 放弃类型, 参见#THSIfSelfCloseType
        /// </summary>
        public sbyte SetSelfCloseType
        {
            get { return setSelfCloseType; }
            set { setSelfCloseType = value; }
        }
	
        /// <summary>
        /// 报单状态, 参见#THSInsOrderStatus类型
        /// </summary>
        private sbyte orderStatus;

        /// <summary>
        /// 报单状态, 参见#THSInsOrderStatus类型
        /// </summary>
        public sbyte OrderStatus
        {
            // OrderStatus is a raw THSInsOrderStatus sbyte, stored as given.
            get { return orderStatus; }
            set { orderStatus = value; }
        }
	
        /// <summary>
        /// 错误信息
        /// </summary>
        private string errorMsg;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMsg
        {
            // ErrorMsg is null unless set.
            get { return errorMsg; }
            set { errorMsg = value; }
        }
    };
}
