/*
 * One bank-transfer record: account, serial, bank identifier and name, business name, amount,
 * balance after transfer, time, status and source codes, remarks, currency, submission day,
 * trading day and channel. Each property reads or writes only its own field. None of the values
 * are derived, checked against each other or ordered across records. A new instance reads 0 for
 * numbers and null for strings.
 */
namespace CLRHSInsTraderApi
{
    /// 银期转账查询
    public class CSHSInsTransferField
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

            // The serial is an int that reads 0 until set; the transfer request and reply types
            // use a field of the same name.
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
        
        /// 银行名称
        private string bankName;
        
        /// 银行名称
        public string BankName
        {

            // BankName is stored beside BankID rather than looked up, so the two may disagree.
            get
            {
                return this.bankName;
            }
            set
            {
                this.bankName = value;
            }
        }
        
        /// 业务名称
        private string businessName;
        
        /// 业务名称
        public string BusinessName
        {

            get
            {
                return this.businessName;
            }
            set
            {
                this.businessName = value;
            }
        }
        
        /// 发生额
        private double occurBalance;
        
        /// 发生额
        public double OccurBalance
        {

            // PostBalance is not computed from OccurBalance. Setting an amount of 200.0 does not
            // move PostBalance, which holds whatever its setter last received.
            get
            {
                return this.occurBalance;
            }
            set
            {
                this.occurBalance = value;
            }
        }
        
        /// 转账后余额
        private double postBalance;
        
        /// 转账后余额
        public double PostBalance
        {

            get
            {
                return this.postBalance;
            }
            set
            {
                this.postBalance = value;
            }
        }
        
        /// 转账时间
        private int transferTime;
        
        /// 转账时间
        public int TransferTime
        {

            // TransferTime is an int with no stated format. It is kept apart from OrderSourceDate
            // and TradingDay, and combining date and time is not done here.
            get
            {
                return this.transferTime;
            }
            set
            {
                this.transferTime = value;
            }
        }
        
        /// 转账状态
        private sbyte transferStatus;
        
        /// 转账状态
        public sbyte TransferStatus
        {

            // Status and source are separate sbyte codes from -128 to 127, with no meanings
            // defined here. The status does not change when other fields are set.
            get
            {
                return this.transferStatus;
            }
            set
            {
                this.transferStatus = value;
            }
        }
        
        /// 转账发起方
        private sbyte transferSource;
        
        /// 转账发起方
        public sbyte TransferSource
        {

            get
            {
                return this.transferSource;
            }
            set
            {
                this.transferSource = value;
            }
        }
        
        /// 备注
        private string remarks;
        
        /// 备注
        public string Remarks
        {

            // Remarks is free text with no length check.
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
            }
        }
        
        /// 币种
        private sbyte currencyID;
        
        /// 币种
        public sbyte CurrencyID
        {

            // The currency is an sbyte code that reads 0 until set.
            get
            {
                return this.currencyID;
            }
            set
            {
                this.currencyID = value;
            }
        }
        
        /// 提交日期
        private int orderSourceDate;
        
        /// 提交日期
        public int OrderSourceDate
        {

            // The submission date and the trading day are distinct ints and may hold different
            // values for the same record.
            get
            {
                return this.orderSourceDate;
            }
            set
            {
                this.orderSourceDate = value;
            }
        }
        
        /// 交易日
        private int tradingDay;
        
        /// 交易日
        public int TradingDay
        {

            get
            {
                return this.tradingDay;
            }
            set
            {
                this.tradingDay = value;
            }
        }
        
        /// 交易渠道
        private string transferOccasion;
        
        /// 交易渠道
        public string TransferOccasion
        {

            // The channel is free text that stays null until set; the transfer request and reply
            // types have a field of the same name.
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
