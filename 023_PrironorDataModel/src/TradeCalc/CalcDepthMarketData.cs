/*
 * Flat snapshot of one instrument's market data held in public fields. It covers prices, volumes,
 * limits and deltas, five numbered bid and ask levels, and contract attributes such as
 * VolumeMultiple and PriceTick. It has no methods, so whatever fills it sets each field directly.
 */
namespace Prironor.DataModel.TradeCalc
{
    /// <summary>
    /// These are fields, not properties, so assigning them raises no change notification. An unset
    /// field keeps its default: null for strings, zero for numbers and '\0' for chars.
    /// </summary>
    public class CalcDepthMarketData
    {
        public char DataType;
        public int TradingDay;
        public string InstrumentID;
        public string ExchangeID;
        public double LastPrice;
        public double PreSettlementPrice;
        public double PreClosePrice;
        public int PreOpenInterest;
        public double OpenPrice;
        public double HighestPrice;
        public double LowestPrice;
        public int Volume;
        public double Turnover;
        public int OpenInterest;
        public double ClosePrice;
        public double SettlementPrice;
        public double UpperLimitPrice;
        public double LowerLimitPrice;
        public double PreDelta;
        public double CurrDelta;
        public int UpdateTime;
        public int UpdateMillisec;
        /// <summary>
        /// Each book level is a separate price field and volume field, numbered 1 to 5. Code that
        /// walks the levels must name each pair explicitly rather than index them.
        /// </summary>
        public double BidPrice1;
        public int BidVolume1;
        public double AskPrice1;
        public int AskVolume1;
        public double BidPrice2;
        public int BidVolume2;
        public double AskPrice2;
        public int AskVolume2;
        public double BidPrice3;
        public int BidVolume3;
        public double AskPrice3;
        public int AskVolume3;
        public double BidPrice4;
        public int BidVolume4;
        public double AskPrice4;
        public int AskVolume4;
        public double BidPrice5;
        public int BidVolume5;
        public double AskPrice5;
        public int AskVolume5;
        public double AveragePrice;
        public char InstrumentTradeStatus;
        public char OpenRestriction;
        public string ProductID;
        public int MinMarketOrderVolume;
        public int MinLimitOrderVolume;
        public int VolumeMultiple;
        public double PriceTick;
    }
}
