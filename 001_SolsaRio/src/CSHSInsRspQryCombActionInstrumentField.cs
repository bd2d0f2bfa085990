/*
 * Describes one instrument eligible for a combination strategy: account, exchange and instrument
 * identifiers, two one-byte direction codes, a strategy identifier, an int margin coefficient and
 * an int priority. Every property is a direct field read or write. Ordering, filtering and margin
 * arithmetic are not done in this type.
 */
namespace CLRHSInsTraderApi
{
    /// 可组合策略的合约组合
    public class CSHSInsRspQryCombActionInstrumentField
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

            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
            }
        }
        
        /// 合约持仓多空方向
        private sbyte direction;
        
        /// 合约持仓多空方向
        public sbyte Direction
        {

            // Direction and SecondDirection are separate sbyte codes; setting one never changes
            // the other.
            get
            {
                return this.direction;
            }
            set
            {
                this.direction = value;
            }
        }
        
        /// 备兑、锁定标的券方向
        private sbyte secondDirection;
        
        /// 备兑、锁定标的券方向
        public sbyte SecondDirection
        {

            get
            {
                return this.secondDirection;
            }
            set
            {
                this.secondDirection = value;
            }
        }
        
        /// 策略组合代码
        private string combStrategyID;
        
        /// 策略组合代码
        public string CombStrategyID
        {

            // CombStrategyID is free text and stays null until set.
            get
            {
                return this.combStrategyID;
            }
            set
            {
                this.combStrategyID = value;
            }
        }
        
        /// 策略组合保证金系数
        private int combMarginCoeff;
        
        /// 策略组合保证金系数
        public int CombMarginCoeff
        {

            // The coefficient is an int, so it cannot hold a fraction such as 0.5, and its unit is
            // not stated in this class.
            get
            {
                return this.combMarginCoeff;
            }
            set
            {
                this.combMarginCoeff = value;
            }
        }
        
        /// 保证金扣减优先级
        private int priorityLevel;
        
        /// 保证金扣减优先级
        public int PriorityLevel
        {

            // Priority is a bare int. The class neither sorts by it nor says whether lower or
            // higher values come first, and equal values are allowed.
            get
            {
                return this.priorityLevel;
            }
            set
            {
                this.priorityLevel = value;
            }
        }
    }
}
