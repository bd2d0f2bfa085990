/*
 * One bank account linked to a trading account: account identifier, bank account number, bank
 * identifier and name, and a currency code. Each property is an independent pass-through, so the
 * bank name is not looked up from BankID and nothing checks that the two agree.
 */
namespace CLRHSInsTraderApi
{
    /// 期货填账账户
    public class CSHSInsRspQueryBankAccountField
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
        
        /// 银行账号
        private string bankAccountID;
        
        /// 银行账号
        public string BankAccountID
        {

            // The bank account number is a string, so leading zeros are kept, which an int could
            // not do.
            get
            {
                return this.bankAccountID;
            }
            set
            {
                this.bankAccountID = value;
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
        
        /// 银行名称
        private string bankName;
        
        /// 银行名称
        public string BankName
        {

            get
            {
                return this.bankName;
            }
            set
            {
                this.bankName = value;
            }
        }
        
        /// 币种
        private sbyte currencyID;
        
        /// 币种
        public sbyte CurrencyID
        {

            // The currency is an sbyte code that reads 0 until set and has no meaning attached
            // here.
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
