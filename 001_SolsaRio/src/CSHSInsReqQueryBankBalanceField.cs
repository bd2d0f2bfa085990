/*
 * A request for a bank balance, carrying account and bank identifiers, two password strings and a
 * currency code. Each property stores and returns its value with no transformation.
 */
namespace CLRHSInsTraderApi
{
    /// 查询银行余额
    public class CSHSInsReqQueryBankBalanceField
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
        
        /// 银行编码
        private string bankID;
        
        /// 银行编码
        public string BankID
        {

            get
            {
                return this.bankID;
            }
            set
            {
                this.bankID = value;
            }
        }
        
        /// 资金密码
        private string fundPassword;
        
        /// 资金密码
        public string FundPassword
        {

            // The fund password is kept as an ordinary string for the object's lifetime, and the
            // getter returns it exactly as set; nothing clears it after use.
            get
            {
                return this.fundPassword;
            }
            set
            {
                this.fundPassword = value;
            }
        }
        
        /// 银行密码
        private string bankPassword;
        
        /// 银行密码
        public string BankPassword
        {

            // The bank password follows the same pattern and is independent of the fund password;
            // neither setter checks for null or empty text.
            get
            {
                return this.bankPassword;
            }
            set
            {
                this.bankPassword = value;
            }
        }
        
        /// 币种
        private sbyte currencyID;
        
        /// 币种
        public sbyte CurrencyID
        {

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
