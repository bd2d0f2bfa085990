/*
 * A request for instrument trading status, filtered by exchange and product identifiers held as
 * plain strings.
 */
namespace CLRHSInsTraderApi
{
    /// 查询行情的系统交易状态
    public class CSHSInsReqQryInstrumentStatusField
    {
        
        /// 交易所代码
        private string exchangeID;
        
        /// 交易所代码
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
        
        /// 合约品种代码
        private string productID;
        
        /// 合约品种代码
        public string ProductID
        {

            // ProductID is independent of ExchangeID. Either may be left null, and this class does
            // not check that the two match.
            get
            {
                return this.productID;
            }
            set
            {
                this.productID = value;
            }
        }
    }
}
