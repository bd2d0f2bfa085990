/*
 * Carries the exchange and instrument identifiers for a depth market data query; the class only
 * stores them and does no lookup or validation.
 */
namespace CLRHSInsTraderApi
{
    public class CSHSInsReqQryDepthMarketDataField
    {
        /// <summary>
        /// 交易所的Id
        /// </summary>
        private string exchangeID;

        /// <summary>
        /// 交易所的Id
        /// </summary>
        public string ExchangeID
        {
            get { return exchangeID; }
            set { exchangeID = value; }
        }

        /// <summary>
        /// 合约的Id
        /// </summary>
        private string instrumentID;

        /// <summary>
        /// 合约的Id
        /// </summary>
        public string InstrumentID
        {
            get { return instrumentID; }
            // Left unset, the instrument stays null, as does the exchange.
            set { instrumentID = value; }
        }
    };
}
