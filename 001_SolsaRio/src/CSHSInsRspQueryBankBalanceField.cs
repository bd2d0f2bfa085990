/*
 * The reply to a bank-balance query carries only the account and an int transfer serial number;
 * this type has no property for a balance amount.
 */
namespace CLRHSInsTraderApi
{
    /// 查询银行余额
    public class CSHSInsRspQueryBankBalanceField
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
        
        /// 银期转账流水号
        private int transferSerialID;
        
        /// 银期转账流水号
        public int TransferSerialID
        {

            // The serial reads 0 until assigned.
            get
            {
                return this.transferSerialID;
            }
            set
            {
                this.transferSerialID = value;
            }
        }
    }
}
