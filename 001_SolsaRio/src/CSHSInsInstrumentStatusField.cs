/*
 * Reports a change in an instrument's trading status: exchange, product and instrument
 * identifiers, the new status code, and a code for why that status was entered. Each property
 * simply returns or overwrites its own private field, with no validation or interplay between
 * fields.
 */
namespace CLRHSInsTraderApi
{
    /// 合约交易状态变化
    public class CSHSInsInstrumentStatusField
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

            // ProductID and InstrumentID are separate strings and neither is required, so an
            // instance can carry a product without an instrument.
            get
            {
                return this.productID;
            }
            set
            {
                this.productID = value;
            }
        }
        
        /// 合约代码
        private string instrumentID;
        
        /// 合约代码
        public string InstrumentID
        {

            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
        
        /// 合约交易状态
        private sbyte instrumentTradeStatus;
        
        /// 合约交易状态
        public sbyte InstrumentTradeStatus
        {

            // Both the status and the reason are sbyte codes limited to -128 to 127. This class
            // defines no meanings for them, and an unset instance reads 0 for each.
            get
            {
                return this.instrumentTradeStatus;
            }
            set
            {
                this.instrumentTradeStatus = value;
            }
        }
        
        /// 进入本状态原因
        private sbyte tradingFlag;
        
        /// 进入本状态原因
        public sbyte TradingFlag
        {

            get
            {
                return this.tradingFlag;
            }
            set
            {
                this.tradingFlag = value;
            }
        }
    }
}
