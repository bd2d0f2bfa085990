/*
 * The reply to a fund-transfer instruction carries only its int serial number, which reads 0 until
 * the setter assigns it.
 */
namespace CLRHSInsTraderApi
{
    /// 资金调度指令查询应答
    public class CSHSInsRspFundTransField
    {
        
        /// 资金调度流水号
        private int fundTransSerialID;
        
        /// 资金调度流水号
        public int FundTransSerialID
        {

            get
            {
                return this.fundTransSerialID;
            }
            set
            {
                this.fundTransSerialID = value;
            }
        }
    }
}
