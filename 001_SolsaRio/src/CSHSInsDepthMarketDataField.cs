/*
 * Carries one market-data snapshot for an instrument: day and identifiers, session prices, volume
 * and turnover, open interest, settlement and limit prices, two delta figures, five bid and five
 * ask levels, and several extra prices and stamps. Every property is a plain pass-through to its
 * own private field, with no validation, no derived values and no links between fields; setting
 * LastPrice, for example, does not touch HighestPrice or LowestPrice. A new instance reads 0 for
 * every number and null for every string, so a field that was never filled looks the same as a
 * real zero.
 */
namespace CLRHSInsTraderApi
{
    /// 深度行情
    public class CSHSInsDepthMarketDataField
    {
        
        /// 交易日
        private int tradingDay;
        
        /// 交易日
        public int TradingDay
        {

            // The trading day is an int with no stated format here; it reads 0 until set, and
            // nothing checks it against UpdateTime or SendingTime.
            get
            {
                return this.tradingDay;
            }
            set
            {
                this.tradingDay = value;
            }
        }
        
        /// 合约代码
        private string instrumentID;
        
        /// 合约代码
        public string InstrumentID
        {

            // InstrumentID and ExchangeID together name the instrument; neither is trimmed or
            // required to be non-null, so code keying a lookup on them has to handle null itself.
            get
            {
                return this.instrumentID;
            }
            set
            {
                this.instrumentID = value;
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
        
        /// 最新价
        private double lastPrice;
        
        /// 最新价
        public double LastPrice
        {

            // Returned exactly as stored, a double with no rounding to any tick, so comparisons
            // against limit prices meet binary floating-point error, e.g. 0.1 + 0.2 evaluates to
            // 0.30000000000000004.
            get
            {
                return this.lastPrice;
            }
            set
            {
                this.lastPrice = value;
            }
        }
        
        /// 上次结算价
        private double preSettlementPrice;
        
        /// 上次结算价
        public double PreSettlementPrice
        {

            // Prior settlement and prior close are kept in separate fields and may differ; neither
            // is computed from the other.
            get
            {
                return this.preSettlementPrice;
            }
            set
            {
                this.preSettlementPrice = value;
            }
        }
        
        /// 昨收盘
        private double preClosePrice;
        
        /// 昨收盘
        public double PreClosePrice
        {

            get
            {
                return this.preClosePrice;
            }
            set
            {
                this.preClosePrice = value;
            }
        }
        
        /// 开盘价
        private double openPrice;
        
        /// 开盘价
        public double OpenPrice
        {

            // OpenPrice stays 0 until assigned, so a snapshot read before any value was set shows
            // an open of 0.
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

            // Highest and lowest are stored as sent; these setters keep no invariant such as
            // LowestPrice <= LastPrice <= HighestPrice.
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

            // An int volume, so its range stops at 2,147,483,647. TradeBalance is a double and is
            // not recomputed from volume and price.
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

            get
            {
                return this.tradeBalance;
            }
            set
            {
                // Turnover is a double, so very large totals keep their magnitude but can lose
                // digits beyond about 15 to 16 significant figures.
                this.tradeBalance = value;
            }
        }
        
        /// 持仓量
        private int openInterest;
        
        /// 持仓量
        public int OpenInterest
        {

            // Current and prior open interest (PreOpenInterest further down) are separate ints;
            // their difference, e.g. 1200 - 1000 = 200, is not computed here.
            get
            {
                return this.openInterest;
            }
            set
            {
                this.openInterest = value;
            }
        }
        
        /// 今收盘
        private double closePrice;
        
        /// 今收盘
        public double ClosePrice
        {

            get
            {
                return this.closePrice;
            }
            set
            {
                this.closePrice = value;
            }
        }
        
        /// 结算价 当日结算价在 盘中为参考价
        private double settlementPrice;
        
        /// 结算价 当日结算价在 盘中为参考价
        public double SettlementPrice
        {

            // Per the field's note, the same property holds a reference value during the session
            // and the day's settlement afterwards; no flag records which of the two it currently
            // holds.
            get
            {
                return this.settlementPrice;
            }
            set
            {
                this.settlementPrice = value;
            }
        }
        
        /// 涨停板价 当日停板价
        private double upperLimitPrice;
        
        /// 涨停板价 当日停板价
        public double UpperLimitPrice
        {

            // Upper and lower limits are independent doubles; nothing checks LowerLimitPrice <=
            // UpperLimitPrice or that the other prices fall between them.
            get
            {
                return this.upperLimitPrice;
            }
            set
            {
                this.upperLimitPrice = value;
            }
        }
        
        /// 跌停板价
        private double lowerLimitPrice;
        
        /// 跌停板价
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
        
        /// 昨虚实度
        private double preDelta;
        
        /// 昨虚实度
        public double PreDelta
        {

            // Prior and current delta are independent doubles; setting one never updates the
            // other.
            get
            {
                return this.preDelta;
            }
            set
            {
                this.preDelta = value;
            }
        }
        
        /// 今虚实度
        private double currDelta;
        
        /// 今虚实度
        public double CurrDelta
        {

            get
            {
                return this.currDelta;
            }
            set
            {
                this.currDelta = value;
            }
        }
        
        /// 最后修改时间
        private int updateTime;
        
        /// 最后修改时间
        public int UpdateTime
        {

            // UpdateTime is an int with no stated format in this class. SendingTime at the end is
            // a separate int, so the two stamps can disagree.
            get
            {
                return this.updateTime;
            }
            set
            {
                this.updateTime = value;
            }
        }
        
        /// 申买价一
        private double bidPrice1;
        
        /// 申买价一
        public double BidPrice1
        {

            // Level 1 is the first of five bid/ask levels. They are stored as flat pairs
            // (BidPrice1/BidVolume1 through AskPrice5/AskVolume5) rather than an array, so code
            // that walks the book has to name each property. An empty level simply reads price 0
            // and volume 0.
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

            // Volumes are ints paired by number with the prices. Setting a price does not reset
            // its volume, so a reused instance can pair a new price with an old volume unless both
            // are set.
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

            // Ask levels mirror the bid levels; no ordering such as BidPrice1 < AskPrice1 or
            // BidPrice1 >= BidPrice2 is enforced.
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

            // Levels 2 to 5 repeat the level-1 pattern exactly: each getter returns, and each
            // setter overwrites, only its own field.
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
                this.bidVolume2 = value;
            }
        }
        
        /// 申卖价二
        private double askPrice2;
        
        /// 申卖价二
        public double AskPrice2
        {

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

            // Level 5 is the deepest bid this class can hold; there is no property for quotes
            // beyond it.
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

            // AskPrice5 closes the ask side; the property list fixes the depth at five levels per
            // side.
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

            get
            {
                return this.askVolume5;
            }
            set
            {
                this.askVolume5 = value;
            }
        }
        
        /// 成交均价
        private double averagePrice;
        
        /// 成交均价
        public double AveragePrice
        {

            // The average price is stored, not derived. The class never divides TradeBalance by
            // TradeVolume, so any such value comes in only through this setter.
            get
            {
                return this.averagePrice;
            }
            set
            {
                this.averagePrice = value;
            }
        }
        
        /// 昨持仓量
        private int preOpenInterest;
        
        /// 昨持仓量
        public int PreOpenInterest
        {

            get
            {
                return this.preOpenInterest;
            }
            set
            {
                this.preOpenInterest = value;
            }
        }
        
        /// 合约交易状态
        private sbyte instrumentTradeStatus;
        
        /// 合约交易状态
        public sbyte InstrumentTradeStatus
        {

            // A one-byte status code read as an sbyte in the range -128 to 127; this class defines
            // no meaning for its values.
            get
            {
                return this.instrumentTradeStatus;
            }
            set
            {
                this.instrumentTradeStatus = value;
            }
        }
        
        /// 开仓条件
        private string openRestriction;
        
        /// 开仓条件
        public string OpenRestriction
        {

            // Held as a string rather than a code, so it is null when never set; no parsing is
            // done here.
            get
            {
                return this.openRestriction;
            }
            set
            {
                this.openRestriction = value;
            }
        }
        
        /// ETF净值
        private double iopv;
        
        /// ETF净值
        public double IOPV
        {

            // Passed through as a double like the other prices; it is not derived from any other
            // field.
            get
            {
                return this.iopv;
            }
            set
            {
                this.iopv = value;
            }
        }
        
        /// 集合竞价交易阶段虚拟匹配成交价格
        private double auctionPrice;
        
        /// 集合竞价交易阶段虚拟匹配成交价格
        public double AuctionPrice
        {

            // A price separate from LastPrice; nothing here chooses between the two according to
            // trading phase.
            get
            {
                return this.auctionPrice;
            }
            set
            {
                this.auctionPrice = value;
            }
        }
        
        /// 交易所时间
        private int sendingTime;
        
        /// 交易所时间
        public int SendingTime
        {

            // The last field of the snapshot, an int stamp set independently of UpdateTime and
            // reading 0 until assigned.
            get
            {
                return this.sendingTime;
            }
            set
            {
                this.sendingTime = value;
            }
        }
    }
}
