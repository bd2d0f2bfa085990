/*
 * A request for the market snapshot of an option's underlying security, keyed by exchange and
 * underlying identifier.
 */
namespace CLRHSInsTraderApi
{
    /// 查询期权合约的标的证券行情
    public class CSHSInsReqQrySecuDepthMarketField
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
        
        /// 期权合约的标的证券代码
        private string underlyingInstrID;
        
        /// 期权合约的标的证券代码
        public string UnderlyingInstrID
        {

            // The reply type CSHSInsRspQrySecuDepthMarketField has the same two identifier fields,
            // held as plain strings.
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
