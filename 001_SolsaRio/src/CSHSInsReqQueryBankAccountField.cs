/*
 * A request for bank accounts linked to a trading account, given by account identifier, bank
 * identifier and one-byte currency code.
 */
namespace CLRHSInsTraderApi
{
    /// 查询期货填账账户
    public class CSHSInsReqQueryBankAccountField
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

            // Nothing here requires BankID or CurrencyID, so an unset request reads null and 0 for
            // them.
            get
            {
                return this.bankID;
            }
            set
            {
                this.bankID = value;
            }
        }
        
        /// 币种
        private sbyte currencyID;
        
        /// 币种
        public sbyte CurrencyID
        {

            // The currency is an sbyte, limited to the range -128 to 127.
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
