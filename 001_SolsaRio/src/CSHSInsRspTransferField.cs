/*
 * A reply to a bank transfer with the same account, bank, type, amount, currency and channel
 * fields as CSHSInsReqTransferField, minus the two passwords, plus a serial number. Each property
 * is an independent read/write, so the reply can be filled field by field in any order.
 */
namespace CLRHSInsTraderApi
{
    /// 银期转账
    public class CSHSInsRspTransferField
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

            // The serial is an int that reads 0 until set; a field of the same name appears in
            // CSHSInsTransferField and CSHSInsReqQryTransferField.
            get
            {
                return this.transferSerialID;
            }
            set
            {
                this.transferSerialID = value;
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

            // TransferType is an sbyte code with no interpretation in this class.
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

            // The amount is a double carried as given, with no sign or range rule.
            get
            {
                return this.occurBalance;
            }
            set
            {
                this.occurBalance = value;
            }
        }
        
        /// 币种
        private sbyte currencyID;
        
        /// 币种
        public sbyte CurrencyID
        {

            // The currency code is an sbyte in the range -128 to 127.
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

            // The channel is free text and stays null until set.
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
