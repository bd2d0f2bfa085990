/*
 * Wraps the single account identifier for an investor info query, stored unchecked and null until
 * set.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsReqQryInvestorInfoField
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
    };
}
