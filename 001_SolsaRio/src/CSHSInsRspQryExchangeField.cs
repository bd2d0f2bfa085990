/*
 * A reply pairing an exchange identifier with its display name; both are independent strings
 * returned as stored.
 */
namespace CLRHSInsTraderApi
{
    /// 交易所
    public class CSHSInsRspQryExchangeField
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
        
        /// 交易所名
        private string exchangeName;
        
        /// 交易所名
        public string ExchangeName
        {

            // ExchangeName may be null even when ExchangeID is set, since nothing links the two
            // setters.
            get
            {
                return this.exchangeName;
            }
            set
            {
                this.exchangeName = value;
            }
        }
    }
}
