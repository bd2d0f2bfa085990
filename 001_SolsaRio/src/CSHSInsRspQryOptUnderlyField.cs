/*
 * Describes one option underlying: identifiers and name, a type string, currency and suspension
 * codes, limit prices, quantity bounds for limit and market orders, buy and sell units, a
 * multiplier, a price tick, listing, delisting and exercise-cutoff days, and an update-type int.
 * Each property is a plain read/write of its own field. None of the bounds, units or ticks is
 * applied or cross-checked here, so consumers use them as raw numbers. A new instance reads 0 for
 * every number and null for every string.
 */
namespace CLRHSInsTraderApi
{
    /// 期权标的
    public class CSHSInsRspQryOptUnderlyField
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

            // UnderlyingInstrID and ExchangeID form the identifier pair that the request type
            // CSHSInsReqQryOptUnderlyField also carries.
            get
            {
                return this.underlyingInstrID;
            }
            set
            {
                this.underlyingInstrID = value;
            }
        }
        
        /// 标的证券名称
        private string underlyingName;
        
        /// 标的证券名称
        public string UnderlyingName
        {

            get
            {
                return this.underlyingName;
            }
            set
            {
                this.underlyingName = value;
            }
        }
        
        /// 标的证券类型
        private string underlyingType;
        
        /// 标的证券类型
        public string UnderlyingType
        {

            // Unlike the one-byte codes nearby, the type is a string, so it is null until set
            // rather than 0.
            get
            {
                return this.underlyingType;
            }
            set
            {
                this.underlyingType = value;
            }
        }
        
        /// 币种
        private sbyte currencyID;
        
        /// 币种
        public sbyte CurrencyID
        {

            // The currency is an sbyte code in the range -128 to 127.
            get
            {
                return this.currencyID;
            }
            set
            {
                this.currencyID = value;
            }
        }
        
        /// 标的股票是否暂停
        private sbyte underlyingStatus;
        
        /// 标的股票是否暂停
        public sbyte UnderlyingStatus
        {

            // Held as an sbyte rather than a bool, so any value from -128 to 127 can be stored,
            // and none is interpreted here.
            get
            {
                return this.underlyingStatus;
            }
            set
            {
                this.underlyingStatus = value;
            }
        }
        
        /// 涨停价格
        private double upperLimitPrice;
        
        /// 涨停价格
        public double UpperLimitPrice
        {

            // The limit prices are independent doubles; nothing checks LowerLimitPrice <=
            // UpperLimitPrice.
            get
            {
                return this.upperLimitPrice;
            }
            set
            {
                this.upperLimitPrice = value;
            }
        }
        
        /// 跌停价格
        private double lowerLimitPrice;
        
        /// 跌停价格
        public double LowerLimitPrice
        {

            get
            {
                return this.lowerLimitPrice;
            }
            set
            {
                this.lowerLimitPrice = value;
            }
        }
        
        /// 标的股票上限
        private int underlyingHighAmount;
        
        /// 标的股票上限
        public int UnderlyingHighAmount
        {

            // The high and low amounts are ints with no enforced relation. Whether an order of 250
            // falls between a low of 100 and a high of 1000 is decided by the caller, not this
            // class.
            get
            {
                return this.underlyingHighAmount;
            }
            set
            {
                this.underlyingHighAmount = value;
            }
        }
        
        /// 标的股票下限
        private int underlyingLowAmount;
        
        /// 标的股票下限
        public int UnderlyingLowAmount
        {

            get
            {
                return this.underlyingLowAmount;
            }
            set
            {
                this.underlyingLowAmount = value;
            }
        }
        
        /// 买单位
        private int buyUnit;
        
        /// 买单位
        public int BuyUnit
        {

            // Buy and sell units are separate ints. A quantity check such as 300 % 100 == 0 is not
            // performed here, and a unit left at its default 0 cannot be used as a divisor.
            get
            {
                return this.buyUnit;
            }
            set
            {
                this.buyUnit = value;
            }
        }
        
        /// 卖单位
        private int sellUnit;
        
        /// 卖单位
        public int SellUnit
        {

            get
            {
                return this.sellUnit;
            }
            set
            {
                this.sellUnit = value;
            }
        }
        
        /// 市价委托标的股票上限
        private int underlyingMarketHighAmount;
        
        /// 市价委托标的股票上限
        public int UnderlyingMarketHighAmount
        {

            // The market-order bounds and units mirror the limit-order ones but are stored
            // separately, so the two sets may differ.
            get
            {
                return this.underlyingMarketHighAmount;
            }
            set
            {
                this.underlyingMarketHighAmount = value;
            }
        }
        
        /// 市价委托标的股票下限
        private int underlyingMarketLowAmount;
        
        /// 市价委托标的股票下限
        public int UnderlyingMarketLowAmount
        {

            get
            {
                return this.underlyingMarketLowAmount;
            }
            set
            {
                this.underlyingMarketLowAmount = value;
            }
        }
        
        /// 市价买单位
        private int marketBuyUnit;
        
        /// 市价买单位
        public int MarketBuyUnit
        {

            get
            {
                return this.marketBuyUnit;
            }
            set
            {
                this.marketBuyUnit = value;
            }
        }
        
        /// 市价卖单
        private int marketSellUnit;
        
        /// 市价卖单
        public int MarketSellUnit
        {

            // Same pattern as MarketBuyUnit: an int read and written directly.
            get
            {
                return this.marketSellUnit;
            }
            set
            {
                this.marketSellUnit = value;
            }
        }
        
        /// 乘数
        private int volumeMultiple;
        
        /// 乘数
        public int VolumeMultiple
        {

            // An int multiplier; a product such as 3 * 10000 = 30000 is not computed by this
            // class.
            get
            {
                return this.volumeMultiple;
            }
            set
            {
                this.volumeMultiple = value;
            }
        }
        
        /// 最小变动价位
        private double priceTick;
        
        /// 最小变动价位
        public double PriceTick
        {

            // A double tick. Checking that a price is a whole number of ticks, e.g. dividing 2.345
            // by 0.001, is subject to floating-point rounding and is not done here.
            get
            {
                return this.priceTick;
            }
            set
            {
                this.priceTick = value;
            }
        }
        
        /// 上市日期
        private int marketDate;
        
        /// 上市日期
        public int MarketDate
        {

            // The listing, delisting and exercise-cutoff days are ints with no format or ordering
            // check, and all read 0 until set.
            get
            {
                return this.marketDate;
            }
            set
            {
                this.marketDate = value;
            }
        }
        
        /// 摘牌日期
        private int delistDate;
        
        /// 摘牌日期
        public int DelistDate
        {

            get
            {
                return this.delistDate;
            }
            set
            {
                this.delistDate = value;
            }
        }
        
        /// 行权截止日
        private int underlyingValidDate;
        
        /// 行权截止日
        public int UnderlyingValidDate
        {

            get
            {
                return this.underlyingValidDate;
            }
            set
            {
                this.underlyingValidDate = value;
            }
        }
        
        /// 更新类型
        private int updateType;
        
        /// 更新类型
        public int UpdateType
        {

            // A plain int, wider than the sbyte codes used elsewhere in the class; its values
            // carry no meaning here.
            get
            {
                return this.updateType;
            }
            set
            {
                this.updateType = value;
            }
        }
    }
}
