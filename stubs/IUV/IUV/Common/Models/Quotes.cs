// Stand-in for the IUV quote platform: not served by any package registry.
using System;
using System.Collections.Generic;

namespace IUV.Common.Models
{
    /// <summary>One bid or offer level of a snapshot.</summary>
    public class BidOfferInfo
    {
        public int No { get; set; }
        public decimal Price { get; set; }
        public uint Amount { get; set; }
        public uint EntrustCount { get; set; }
        public List<uint> EntrustAmount { get; set; }
    }

    /// <summary>One K-line bar.</summary>
    public class KLineInfo
    {
        public int Date { get; set; }
        public int Time { get; set; }
        public DateTime DateTime { get; set; }
        public decimal OpenPrice { get; set; }
        public decimal HighPrice { get; set; }
        public decimal LowPrice { get; set; }
        public decimal ClosePrice { get; set; }
        public decimal PreClosePrice { get; set; }
        public decimal SettlePrice { get; set; }
        public decimal TurnoverRatio { get; set; }
        public long Amount { get; set; }
        public decimal Balance { get; set; }
        public long Position { get; set; }
        public int SharesPerHand { get; set; }
        public int PricePricesion { get; set; }
    }

    /// <summary>One point of an intraday trend line.</summary>
    public class TrendInfo
    {
        public string ProdCode { get; set; }
        public string MarketCode { get; set; }
        public int Date { get; set; }
        public int Time { get; set; }
        public DateTime DateTime { get; set; }
        public decimal Price { get; set; }
        public decimal AvgPrice { get; set; }
        public decimal PreClosePrice { get; set; }
        public decimal Amount { get; set; }
        public decimal Change { get; set; }
        public decimal ChangePct { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal TotalBalance { get; set; }
        public int PricePricesion { get; set; }
    }

    /// <summary>One trade tick.</summary>
    public class TickInfo
    {
        public decimal Price { get; set; }
        public decimal PreClosePrice { get; set; }
        public long Count { get; set; }
        public long Balance { get; set; }
    }

    /// <summary>One trading session of a day, as HHmm and as minutes from midnight (negative before midnight of a night session).</summary>
    public class TradeSection
    {
        public int OpenTime { get; set; }
        public int CloseTime { get; set; }
        public int OpenMinutes { get; set; }
        public int CloseMinutes { get; set; }
    }

    /// <summary>A market and its trading sessions.</summary>
    public class MarketInfo
    {
        public string MarketCode { get; set; }
        public string Mic { get; set; }
        public string ExchangeName { get; set; }
        public int MarketDate { get; set; }
        public int InitDate { get; set; }
        public int PricePrecision { get; set; }
        public List<TradeSection> TradeSections { get; set; }
    }

    /// <summary>The quote server the platform is connected to.</summary>
    public class ServerInfo
    {
        public SessionStatus Status { get; set; }
    }

    /// <summary>The answer to one subscription.</summary>
    public class SubscribeResultInfo
    {
    }

    /// <summary>One leg of an option composite build (a weighted basket watched as one line).</summary>
    public class OptionCompositeBuildMonitorModel
    {
        public string ProdCode { get; set; }
        public string MarketCode { get; set; }
        public string Mic { get; set; }
        public string BreedCode { get; set; }
        public bool IsUnderlying { get; set; }
        public int Signal { get; set; }
        public int ContractUnit { get; set; }
        public int NumberOfHands { get; set; }
    }

    /// <summary>Trading properties of a product.</summary>
    public class CodeProperty
    {
        /// <summary>Price step in units of PriceScaleUnit.</summary>
        public double MinMove { get; set; }
        /// <summary>Price unit, as a decimal number in text ("0.2").</summary>
        public string PriceScaleUnit { get; set; }
    }

    /// <summary>Which option products a product-list query wants.</summary>
    public class OptionFilterParam
    {
        /// <summary>"C", "P", "A" (both) or empty/null for any.</summary>
        public string CallPut { get; set; }
        /// <summary>Only this expire date (yyyyMMdd); null for any.</summary>
        public int? ExpireDate { get; set; }
        public List<string> MarketCodes { get; set; }
        public List<RFVValue> RFVValues { get; set; }
        public IList<QuoteCode> UnderlyingQuoteModels { get; set; }
    }
}
