// Stand-in for the IUV quote platform: not served by any package registry.
using System;
using System.Collections.Generic;

namespace IUV.Common.Models
{
    /// <summary>One product's quote at a moment, as the platform hands it to screens.</summary>
    public class QuoteSnapshot : QuoteCode
    {
        public QuoteSnapshot()
        {
            BidInfos = new List<BidOfferInfo>();
            OfferInfos = new List<BidOfferInfo>();
        }

        public string Name { get; set; }
        public int MarketDate { get; set; }
        public int StartTradeDate { get; set; }
        public int EndTradeDate { get; set; }
        public TradeStatus TradeStatus { get; set; }
        public MarketInfo MarketInfo { get; set; }
        public DateTime DataTime { get; set; }
        public long TimeStamp { get; set; }
        public int TradeMinutes { get; set; }

        public decimal PreClose { get; set; }
        public decimal OpenPrice { get; set; }
        public decimal LastPrice { get; set; }
        public decimal HighPrice { get; set; }
        public decimal LowPrice { get; set; }
        public decimal ClosePrice { get; set; }
        public decimal AvgPrice { get; set; }
        public decimal WAvgPrice { get; set; }
        public decimal UpPrice { get; set; }
        public decimal DownPrice { get; set; }
        public decimal PreSettlementPrice { get; set; }
        public decimal SettlementPrice { get; set; }
        public decimal ChangeBasePrice { get; set; }
        public decimal Change { get; set; }
        public decimal ChangePct { get; set; }
        public decimal ChangePctMin5 { get; set; }
        public decimal Amplitude { get; set; }

        public decimal TotalAmount { get; set; }
        public decimal TotalBalance { get; set; }
        public decimal CurrentAmount { get; set; }
        public long AmountDelta { get; set; }
        public long Position { get; set; }
        public decimal InAmount { get; set; }
        public decimal OutAmount { get; set; }
        public decimal TotalBid { get; set; }
        public decimal TotalOffer { get; set; }
        public decimal EntrustDiff { get; set; }
        public decimal EntrustRate { get; set; }
        public decimal VolRatio { get; set; }
        public decimal TurnoverRatio { get; set; }

        public decimal TotalShares { get; set; }
        public decimal CirculationShares { get; set; }
        public decimal MarketValue { get; set; }
        public decimal CirculationValue { get; set; }
        public decimal PB { get; set; }
        public decimal PE { get; set; }
        public int BPS { get; set; }
        public int EPS { get; set; }

        public int TickSize { get; set; }
        public int ContractUnit { get; set; }
        public int SharesPerHand { get; set; }

        public decimal BuyPrice { get; set; }
        public decimal BuySize { get; set; }
        public decimal SellPrice { get; set; }
        public decimal SellSize { get; set; }
        public List<BidOfferInfo> BidInfos { get; set; }
        public List<BidOfferInfo> OfferInfos { get; set; }

        public string Underlying { get; set; }
        public string CallPut { get; set; }
        public string ExerciseType { get; set; }
        public decimal ExercisePrice { get; set; }
        public int ExpireDate { get; set; }
        public int ExerciseDate { get; set; }
        public string ExerciseRange { get; set; }
        public int ExecutionType { get; set; }
        public int OpenDate { get; set; }
        public int TradeDate { get; set; }
        public int ProductClass { get; set; }
        public int ContractCflag { get; set; }
        public int EndTime { get; set; }
        public QuoteRequestInfo ReqInfo { get; set; }
        /// <summary>Trading phase code, four characters.</summary>
        public string Tradingphasecode { get; set; }

        public double ATMIV { get; set; }
        public double TheoIV { get; set; }
        public double TheoPrice { get; set; }
        public double TimeValue { get; set; }
        public double Delta { get; set; }
        public double Gamma { get; set; }
        public double Vega { get; set; }
        public double Theta { get; set; }
        public double Rho { get; set; }
        public double Psi { get; set; }
        public double Vanna { get; set; }
        public double Volga { get; set; }
        public List<IVBidOfferInfo> IVBidInfos { get; set; }
        public List<IVBidOfferInfo> IVOfferInfos { get; set; }

        /// <summary>A copy of the snapshot; its level lists are new lists holding the same levels.</summary>
        public static QuoteSnapshot Clone(QuoteSnapshot source)
        {
            if (source == null)
            {
                return null;
            }

            var copy = (QuoteSnapshot)source.MemberwiseClone();
            copy.BidInfos = source.BidInfos == null ? null : new List<BidOfferInfo>(source.BidInfos);
            copy.OfferInfos = source.OfferInfos == null ? null : new List<BidOfferInfo>(source.OfferInfos);
            copy.IVBidInfos = source.IVBidInfos == null ? null : new List<IVBidOfferInfo>(source.IVBidInfos);
            copy.IVOfferInfos = source.IVOfferInfos == null ? null : new List<IVBidOfferInfo>(source.IVOfferInfos);
            return copy;
        }
    }

    /// <summary>One implied-volatility bid or offer level.</summary>
    public class IVBidOfferInfo
    {
        public double IV { get; set; }
    }

    /// <summary>The request an option's snapshot is listed under.</summary>
    public class QuoteRequestInfo
    {
        public QuoteRequestSubject ReqSubject { get; set; }
    }

    /// <summary>The subject of the request: the option's underlying ("code.market").</summary>
    public class QuoteRequestSubject
    {
        public string Key { get; set; }
    }
}
