/*
 * A request for past orders, giving an account and a span set by two int bounds.
 */
namespace CLRHSInsTraderApi
{
    /// 查询历史委托
    public class CSHSInsReqQryHisOrderField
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
        
        /// 开始日期
        private int beginDate;
        
        /// 开始日期
        public int BeginDate
        {

            // BeginDate and EndDate are independent: nothing checks that BeginDate <= EndDate, and
            // both read 0 until assigned.
            get
            {
                return this.beginDate;
            }
            set
            {
                this.beginDate = value;
            }
        }
        
        /// 结束日期
        private int endDate;
        
        /// 结束日期
        public int EndDate
        {

            // An int holds any eight-digit value such as a compact date, well under its
            // 2,147,483,647 limit.
            get
            {
                return this.endDate;
            }
            set
            {
                this.endDate = value;
            }
        }
    }
}
