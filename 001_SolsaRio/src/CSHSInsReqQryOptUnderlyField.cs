/*
 * A request for option underlyings, filtered by exchange and underlying identifier; both
 * properties store and return their strings unchanged.
 */
namespace CLRHSInsTraderApi
{
    /// 查询期权标的
    public class CSHSInsReqQryOptUnderlyField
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
        
        /// 标的证券代码
        private string underlyingInstrID;
        
        /// 标的证券代码
        public string UnderlyingInstrID
        {

            // It has the same two fields as CSHSInsReqQrySecuDepthMarketField, but the two request
            // types are separate classes with no shared base.
            get
            {
                return this.underlyingInstrID;
            }
            set
            {
                this.underlyingInstrID = value;
            }
        }
    }
}
