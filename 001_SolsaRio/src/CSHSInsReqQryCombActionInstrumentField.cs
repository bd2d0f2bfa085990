/*
 * A request filter for combinable instrument pairs, made of three independent strings: account,
 * exchange and instrument identifiers.
 */
namespace CLRHSInsTraderApi
{
    /// 查询可组合策略的合约组合
    public class CSHSInsReqQryCombActionInstrumentField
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
        
        /// 合约代码
        private string instrumentID;
        
        /// 合约代码
        public string InstrumentID
        {

            // All three read null until set. The class neither requires any of them nor checks
            // that InstrumentID belongs to ExchangeID. The reply type
            // CSHSInsRspQryCombActionInstrumentField repeats the same three fields.
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
    }
}
