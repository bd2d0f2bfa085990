/*
 * A request for fund-flow records, narrowed by an account identifier and a one-byte currency code.
 */
namespace CLRHSInsTraderApi
{
    /// 查询资金流水
    public class CSHSInsReqQryFundFlowField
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
        
        /// 币种
        private sbyte currencyID;
        
        /// 币种
        public sbyte CurrencyID
        {

            // The currency code reads 0 when never set, and the class gives that value no special
            // meaning.
            get
            {
                return this.currencyID;
            }
            set
            {
                this.currencyID = value;
            }
        }
    }
}
