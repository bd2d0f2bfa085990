/*
 * Carries a fund-transfer instruction made of a direction code, a currency code and an amount,
 * each a plain read/write property with no checks.
 */
namespace CLRHSInsTraderApi
{
    /// 资金调度指令
    public class CSHSInsReqFundTransField
    {
        
        /// 资金调度方向
        private sbyte transDirection;
        
        /// 资金调度方向
        public sbyte TransDirection
        {

            get
            {
                return this.transDirection;
            }
            set
            {
                this.transDirection = value;
            }
        }
        
        /// 币种类型
        private sbyte currencyID;
        
        /// 币种类型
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
        
        /// 发生额
        private double occurBalance;
        
        /// 发生额
        public double OccurBalance
        {

            // The amount is a double with no sign or range check, so a zero or negative value
            // passes through the setter unchanged; direction is carried separately in
            // TransDirection.
            get
            {
                return this.occurBalance;
            }
            set
            {
                this.occurBalance = value;
            }
        }
    }
}
