/*
 * One fund-flow record: account, serial number, trading day, occurrence date and time, business
 * name, amount, balance after posting, currency code and remarks. The properties are independent
 * pass-throughs, so the balance is carried as sent rather than computed from amounts. Records are
 * not ordered or deduplicated by this class.
 */
namespace CLRHSInsTraderApi
{
    /// 资金流水
    public class CSHSInsRspQryFundFlowField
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
        
        /// 资金流水号
        private int fundSerialID;
        
        /// 资金流水号
        public int FundSerialID
        {

            // The serial is an int that reads 0 until set; uniqueness across records is not
            // enforced here.
            get
            {
                return this.fundSerialID;
            }
            set
            {
                this.fundSerialID = value;
            }
        }
        
        /// 交易日
        private int tradingDay;
        
        /// 交易日
        public int TradingDay
        {

            // TradingDay and CurrDate are separate ints, so an entry can carry a trading day that
            // differs from its date of occurrence.
            get
            {
                return this.tradingDay;
            }
            set
            {
                this.tradingDay = value;
            }
        }
        
        /// 发生日期
        private int currDate;
        
        /// 发生日期
        public int CurrDate
        {

            get
            {
                return this.currDate;
            }
            set
            {
                this.currDate = value;
            }
        }
        
        /// 发生时间
        private int currTime;
        
        /// 发生时间
        public int CurrTime
        {

            get
            {
                return this.currTime;
            }
            set
            {
                this.currTime = value;
            }
        }
        
        /// 业务名称
        private string businessName;
        
        /// 业务名称
        public string BusinessName
        {

            // The business name is descriptive text, not a code, and nothing maps it to a fixed
            // set of values.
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

            // PostBalance is never derived from OccurBalance here, and neither value carries a
            // sign rule, so reconciling consecutive rows is left to the caller.
            get
            {
                return this.occurBalance;
            }
            set
            {
                this.occurBalance = value;
            }
        }
        
        /// 过账后余额
        private double postBalance;
        
        /// 过账后余额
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
        
        /// 备注
        private string remarks;
        
        /// 备注
        public string Remarks
        {

            // Remarks is free text and stays null until set.
            get
            {
                return this.remarks;
            }
            set
            {
                this.remarks = value;
            }
        }
    }
}
