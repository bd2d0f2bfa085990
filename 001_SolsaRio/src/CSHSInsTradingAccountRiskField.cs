/*
 * One trading-risk entry for an account, scoped by exchange, instrument and product identifiers,
 * with a risk identifier, a flag code, a risk-type code and text content. All properties are
 * independent reads and writes, so a row may fill any subset of the scope fields, and nothing here
 * decides which scope applies.
 */
namespace CLRHSInsTraderApi
{
    /// 资金账户交易风控
    public class CSHSInsTradingAccountRiskField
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
        
        /// 交易所编号
        private string exchangeID;
        
        /// 交易所编号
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
        
        /// 合约编号
        private string instrumentID;
        
        /// 合约编号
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
        
        /// 品种编号
        private string productID;
        
        /// 品种编号
        public string ProductID
        {

            // ProductID and InstrumentID are not cross-checked; both can be set, or neither.
            get
            {
                return this.productID;
            }
            set
            {
                this.productID = value;
            }
        }
        
        /// 交易风险编号
        private string tradingRiskID;
        
        /// 交易风险编号
        public string TradingRiskID
        {

            // TradingRiskID is a string identifier with no uniqueness check, and it stays null
            // until set.
            get
            {
                return this.tradingRiskID;
            }
            set
            {
                this.tradingRiskID = value;
            }
        }
        
        /// 风控标志
        private sbyte riskFlag;
        
        /// 风控标志
        public sbyte RiskFlag
        {

            // RiskFlag and TradingRiskType are separate sbyte codes, each from -128 to 127 and 0
            // until set; neither is interpreted here.
            get
            {
                return this.riskFlag;
            }
            set
            {
                this.riskFlag = value;
            }
        }
        
        /// 风控类型
        private sbyte tradingRiskType;
        
        /// 风控类型
        public sbyte TradingRiskType
        {

            get
            {
                return this.tradingRiskType;
            }
            set
            {
                this.tradingRiskType = value;
            }
        }
        
        /// 风控提示内容
        private string riskContent;
        
        /// 风控提示内容
        public string RiskContent
        {

            // The content is free text returned as stored, with no formatting or length limit
            // applied.
            get
            {
                return this.riskContent;
            }
            set
            {
                this.riskContent = value;
            }
        }
    }
}
