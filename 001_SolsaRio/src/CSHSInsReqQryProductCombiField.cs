/*
 * A request holding a single account identifier for looking up products and product groups; the
 * setter does no validation.
 */
namespace CLRHSInsTraderApi
{
    /// 私募产品与产品组
    public class CSHSInsReqQryProductCombiField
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
