/*
 * A request holding one account identifier for trading-risk entries; the reply type
 * CSHSInsTradingAccountRiskField also starts with AccountID.
 */
namespace CLRHSInsTraderApi
{
    /// 查询账户交易风控
    public class CSHSInsReqQryTradingAccountRiskField
    {
        
        /// 账户编号
        private string accountID;
        
        /// 账户编号
        public string AccountID
        {

            get
            {
                return this.accountID;
            }
            set
            {
                this.accountID = value;
            }
        }
    }
}
