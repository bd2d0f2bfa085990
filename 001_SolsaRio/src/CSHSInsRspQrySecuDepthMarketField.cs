/*
 * A market snapshot of an option's underlying security: identifiers and name; last, prior-close,
 * open, high and low prices; volume and turnover; and five bid and five ask levels. It mirrors the
 * price-book part of CSHSInsDepthMarketDataField but is a separate class with no shared base, so a
 * change to one does not reach the other. Every property is a direct read/write with no validation
 * and no derived values, and a new instance reads 0 for numbers and null for strings.
 */
namespace CLRHSInsTraderApi
{
    /// 期权合约的标的证券行情
    public class CSHSInsRspQrySecuDepthMarketField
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

            get
            {
                // UnderlyingInstrID and ExchangeID are the same pair used in
                // CSHSInsReqQrySecuDepthMarketField, held here as plain strings.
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

            // The name is display text kept beside the identifiers; it may be null when only the
            // identifiers were set.
            get
            {
                return this.underlyingName;
            }
            set
            {
                this.underlyingName = value;
            }
        }
        
        /// 当前价格
        private double lastPrice;
        
        /// 当前价格
        public double LastPrice
        {

            // The last price is stored as sent and is not compared with the high, low or prior
            // close.
            get
            {
                return this.lastPrice;
            }
            set
            {
                this.lastPrice = value;
            }
        }
        
        /// 昨收盘价
        private double underlyingPreClosePrice;
        
        /// 昨收盘价
        public double UnderlyingPreClosePrice
        {

            // Despite the Underlying prefix that the other prices lack, this is an ordinary double
            // pass-through. A change from prior close, e.g. 10.50 - 10.00 = 0.50, is left to
            // callers.
            get
            {
                return this.underlyingPreClosePrice;
            }
            set
            {
                this.underlyingPreClosePrice = value;
            }
        }
        
        /// 开盘价
        private double openPrice;
        
        /// 开盘价
        public double OpenPrice
        {

            // OpenPrice reads 0 until set, which looks the same as a genuine open of 0.
            get
            {
                return this.openPrice;
            }
            set
            {
                this.openPrice = value;
            }
        }
        
        /// 最高价
        private double highestPrice;
        
        /// 最高价
        public double HighestPrice
        {

            // No invariant LowestPrice <= HighestPrice is kept; each setter writes only its own
            // field.
            get
            {
                return this.highestPrice;
            }
            set
            {
                this.highestPrice = value;
            }
        }
        
        /// 最低价
        private double lowestPrice;
        
        /// 最低价
        public double LowestPrice
        {

            get
            {
                return this.lowestPrice;
            }
            set
            {
                this.lowestPrice = value;
            }
        }
        
        /// 成交数量
        private int tradeVolume;
        
        /// 成交数量
        public int TradeVolume
        {

            // Volume is an int capped at 2,147,483,647, while turnover is a double. An average
            // price such as 1000000.0 / 200000 = 5.0 has no property here and is left to the
            // caller.
            get
            {
                return this.tradeVolume;
            }
            set
            {
                this.tradeVolume = value;
            }
        }
        
        /// 成交金额
        private double tradeBalance;
        
        /// 成交金额
        public double TradeBalance
        {

            // Turnover is a double and is not recomputed from volume and prices.
            get
            {
                return this.tradeBalance;
            }
            set
            {
                this.tradeBalance = value;
            }
        }
        
        /// 申买价一
        private double bidPrice1;
        
        /// 申买价一
        public double BidPrice1
        {

            // The book is five fixed pairs per side, held as separate properties rather than an
            // array. A level with no quote reads price 0 and volume 0, which looks the same as a
            // zero-priced quote.
            get
            {
                return this.bidPrice1;
            }
            set
            {
                this.bidPrice1 = value;
            }
        }
        
        /// 申买量一
        private int bidVolume1;
        
        /// 申买量一
        public int BidVolume1
        {

            // A level's price and volume are set separately, so a reused instance can keep an old
            // volume if only the price is updated.
            get
            {
                return this.bidVolume1;
            }
            set
            {
                this.bidVolume1 = value;
            }
        }
        
        /// 申卖价一
        private double askPrice1;
        
        /// 申卖价一
        public double AskPrice1
        {

            // No ordering between sides or levels is enforced; for example, BidPrice1 < AskPrice1
            // is not checked.
            get
            {
                return this.askPrice1;
            }
            set
            {
                this.askPrice1 = value;
            }
        }
        
        /// 申卖量一
        private int askVolume1;
        
        /// 申卖量一
        public int AskVolume1
        {

            get
            {
                return this.askVolume1;
            }
            set
            {
                this.askVolume1 = value;
            }
        }
        
        /// 申买价二
        private double bidPrice2;
        
        /// 申买价二
        public double BidPrice2
        {

            // Levels 2 through 5 repeat the level-1 layout, each with its own fields.
            get
            {
                return this.bidPrice2;
            }
            set
            {
                this.bidPrice2 = value;
            }
        }
        
        /// 申买量二
        private int bidVolume2;
        
        /// 申买量二
        public int BidVolume2
        {

            get
            {
                return this.bidVolume2;
            }
            set
            {
                // Volumes are ints, so fractional quantities cannot be stored.
                this.bidVolume2 = value;
            }
        }
        
        /// 申卖价二
        private double askPrice2;
        
        /// 申卖价二
        public double AskPrice2
        {

            // Each ask getter returns only its own level; none falls back to a neighbouring level
            // when it reads 0.
            get
            {
                return this.askPrice2;
            }
            set
            {
                this.askPrice2 = value;
            }
        }
        
        /// 申卖量二
        private int askVolume2;
        
        /// 申卖量二
        public int AskVolume2
        {

            get
            {
                return this.askVolume2;
            }
            set
            {
                this.askVolume2 = value;
            }
        }
        
        /// 申买价三
        private double bidPrice3;
        
        /// 申买价三
        public double BidPrice3
        {

            // Level 3 sits in the middle of the five; code that walks the book still has to name
            // BidPrice3 and BidVolume3 explicitly.
            get
            {
                return this.bidPrice3;
            }
            set
            {
                this.bidPrice3 = value;
            }
        }
        
        /// 申买量三
        private int bidVolume3;
        
        /// 申买量三
        public int BidVolume3
        {

            get
            {
                return this.bidVolume3;
            }
            set
            {
                this.bidVolume3 = value;
            }
        }
        
        /// 申卖价三
        private double askPrice3;
        
        /// 申卖价三
        public double AskPrice3
        {

            get
            {
                return this.askPrice3;
            }
            set
            {
                this.askPrice3 = value;
            }
        }
        
        /// 申卖量三
        private int askVolume3;
        
        /// 申卖量三
        public int AskVolume3
        {

            get
            {
                return this.askVolume3;
            }
            set
            {
                this.askVolume3 = value;
            }
        }
        
        /// 申买价四
        private double bidPrice4;
        
        /// 申买价四
        public double BidPrice4
        {

            // Level 4 follows the same direct read/write pattern.
            get
            {
                return this.bidPrice4;
            }
            set
            {
                this.bidPrice4 = value;
            }
        }
        
        /// 申买量四
        private int bidVolume4;
        
        /// 申买量四
        public int BidVolume4
        {

            get
            {
                return this.bidVolume4;
            }
            set
            {
                this.bidVolume4 = value;
            }
        }
        
        /// 申卖价四
        private double askPrice4;
        
        /// 申卖价四
        public double AskPrice4
        {

            get
            {
                return this.askPrice4;
            }
            set
            {
                this.askPrice4 = value;
            }
        }
        
        /// 申卖量四
        private int askVolume4;
        
        /// 申卖量四
        public int AskVolume4
        {

            get
            {
                return this.askVolume4;
            }
            set
            {
                this.askVolume4 = value;
            }
        }
        
        /// 申买价五
        private double bidPrice5;
        
        /// 申买价五
        public double BidPrice5
        {

            // Level 5 is the deepest bid the class can hold.
            get
            {
                return this.bidPrice5;
            }
            set
            {
                this.bidPrice5 = value;
            }
        }
        
        /// 申买量五
        private int bidVolume5;
        
        /// 申买量五
        public int BidVolume5
        {

            get
            {
                return this.bidVolume5;
            }
            set
            {
                this.bidVolume5 = value;
            }
        }
        
        /// 申卖價五
        private double askPrice5;
        
        /// 申卖價五
        public double AskPrice5
        {

            // AskPrice5 is the last price property, and no aggregate such as total ask volume
            // across the five levels is kept.
            get
            {
                return this.askPrice5;
            }
            set
            {
                this.askPrice5 = value;
            }
        }
        
        /// 申卖量五
        private int askVolume5;
        
        /// 申卖量五
        public int AskVolume5
        {

            // This is the final volume field; summing the five ask volumes, e.g. 100 + 200 + 300 +
            // 400 + 500 = 1500, is left to callers.
            get
            {
                return this.askVolume5;
            }
            set
            {
                this.askVolume5 = value;
            }
        }
    }
}
