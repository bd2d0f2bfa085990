/*
 * A bank-transfer request holding account and bank identifiers, a transfer-type code, an amount,
 * fund and bank passwords, a currency code and a channel string. Each property is a direct
 * read/write of its own field. The object is simply filled in before use, and none of its values
 * are checked or combined.
 */
namespace CLRHSInsTraderApi
{
    /// 银期转账
    public class CSHSInsReqTransferField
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
        
        /// 转账类型
        private sbyte transferType;
        
        /// 转账类型
        public sbyte TransferType
        {

            // TransferType is an sbyte code and the only place the kind of transfer is held.
            // OccurBalance below carries the amount with no sign convention enforced.
            get
            {
                return this.transferType;
            }
            set
            {
                this.transferType = value;
            }
        }
        
        /// 发生额
        private double occurBalance;
        
        /// 发生额
        public double OccurBalance
        {

            // The amount is a double, so a value like 100.10 is stored as the nearest binary
            // double, not an exact decimal.
            get
            {
                return this.occurBalance;
            }
            set
            {
                this.occurBalance = value;
            }
        }
        
        /// 资金密码
        private string fundPassword;
        
        /// 资金密码
        public string FundPassword
        {

            // Both passwords are plain strings, held and returned unchanged.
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
        
        /// 交易渠道
        private string transferOccasion;
        
        /// 交易渠道
        public string TransferOccasion
        {

            // The channel is free text, stored as given and null until set.
            get
            {
                return this.transferOccasion;
            }
            set
            {
                this.transferOccasion = value;
            }
        }
    }
}
