/*
 * A request holding only the account identifier for looking up client notices; the setter stores
 * any string, including null.
 */
namespace CLRHSInsTraderApi
{
    /// 查询客户
    public class CSHSInsReqQryClientNoticeField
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
