namespace CLRHSInsTraderApi
{
    /// <summary>
    /// Request filter for combined positions. Each field is optional at this level.
    /// </summary>
    public class CSHSInsReqQryInvestorPositionCombineField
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
        /// 合约的交易所Id
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 合约的交易所Id
        /// </summary>
        public string ExchangeID
        {
            get { return exchangeID; }
            set { exchangeID = value; }
        }
	
        /// <summary>
        /// 合约Id
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约Id
        /// </summary>
        public string InstrumentID
        {
            get { return instrumentID; }
            set { instrumentID = value; }
        }

        /// <summary>
        /// 合并持仓标识码, 采用组合策略合并锁定中的合约
        /// </summary>
        private string combStrategyID;

        /// <summary>
        /// 合并持仓标识码, 采用组合策略合并锁定中的合约
        /// </summary>
        public string CombStrategyID
        {
            // CombStrategyID is a plain string with no format check.
            get { return combStrategyID; }
            set { combStrategyID = value; }
        }
    };
}
