namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Request filter for exercise and assignment data.
    /// </summary>
    public class CSHSInsReqQryExerciseAssignField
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
        /// 持仓类型, 参考#THSIfPositionType
        /// </summary>
        private sbyte positionType;

        /// <summary>
        /// 持仓类型, 参考#THSIfPositionType
        /// </summary>
        public sbyte PositionType
        {
            // PositionType is a raw sbyte from the THSIfPositionType codes, defaulting to 0.
            get { return positionType; }
            set { positionType = value; }
        }
    };
}
