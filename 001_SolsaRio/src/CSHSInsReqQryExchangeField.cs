/*
 * A request carrying one exchange identifier, which is stored and returned as is; an unset
 * instance reports null.
 */
namespace CLRHSInsTraderApi
{
    /// 查询交易所
    public class CSHSInsReqQryExchangeField
    {
        
        /// 交易所ID
        private string exchangeID;
        
        /// 交易所ID
        public string ExchangeID
        {

            get
            {
                return this.exchangeID;
            }
            set
            {
                this.exchangeID = value;
            }
        }
    }
}
