using System.Collections.Generic;
using HSUCF.WPF.Core;
using IUV.Common.Models;

namespace SELLAFEN.OptionBase
{
    /// <summary>An option class as the screens bind it; the codes are copied from its OptionClassInfo.</summary>
    public class HSQCOTOptionClass : ViewModelBase
    {
        /// <summary>Copies the class's codes; a null info leaves them all null.</summary>
        public HSQCOTOptionClass(OptionClassInfo info)
        {
            if (info == null)
            {
                return;
            }

            Name = info.Name;
            IUVMarketCode = info.IUVMarketCode;
            CTPMarketCode = info.CTPMarketCode;
            MarketType = info.MarketType;
            MarketCode = info.MarketCode;
            MainMarketCode = info.MainMarketCode;
            MainMarketType = info.MainMarketType;
            UnderlyingMarketCode = info.UnderlyingMarketCode;
            UnderlyingMarketType = info.UnderlyingMarketType;
        }

        public string Name { get { return GetValue(() => Name); } set { SetValue(() => Name, value); } }
        public string IUVMarketCode { get { return GetValue(() => IUVMarketCode); } set { SetValue(() => IUVMarketCode, value); } }
        public string CTPMarketCode { get { return GetValue(() => CTPMarketCode); } set { SetValue(() => CTPMarketCode, value); } }
        public string MarketType { get { return GetValue(() => MarketType); } set { SetValue(() => MarketType, value); } }
        public string MarketCode { get { return GetValue(() => MarketCode); } set { SetValue(() => MarketCode, value); } }
        public string MainMarketCode { get { return GetValue(() => MainMarketCode); } set { SetValue(() => MainMarketCode, value); } }
        public string MainMarketType { get { return GetValue(() => MainMarketType); } set { SetValue(() => MainMarketType, value); } }
        public string UnderlyingMarketCode { get { return GetValue(() => UnderlyingMarketCode); } set { SetValue(() => UnderlyingMarketCode, value); } }
        public string UnderlyingMarketType { get { return GetValue(() => UnderlyingMarketType); } set { SetValue(() => UnderlyingMarketType, value); } }
        public List<SELLAFENOptionExpiration> OptionExpirations { get { return GetValue(() => OptionExpirations); } set { SetValue(() => OptionExpirations, value); } }
    }

    /// <summary>An underlying (subject) row: its codes, expiry, historical volatilities and ATM IV.</summary>
    public class HSQCOTSubjectCode : ViewModelBase
    {
        public string SubjectName { get { return GetValue(() => SubjectName); } set { SetValue(() => SubjectName, value); } }
        public string SubjectCode { get { return GetValue(() => SubjectCode); } set { SetValue(() => SubjectCode, value); } }
        public string MarketCode { get { return GetValue(() => MarketCode); } set { SetValue(() => MarketCode, value); } }
        public int ExpireDate { get { return GetValue(() => ExpireDate); } set { SetValue(() => ExpireDate, value); } }
        /// <summary>Sort group of the subject in lists.</summary>
        public int SubType { get { return GetValue(() => SubType); } set { SetValue(() => SubType, value); } }
        public double HV10Value { get { return GetValue(() => HV10Value); } set { SetValue(() => HV10Value, value); } }
        public double HV20Value { get { return GetValue(() => HV20Value); } set { SetValue(() => HV20Value, value); } }
        public double HV45Value { get { return GetValue(() => HV45Value); } set { SetValue(() => HV45Value, value); } }
        public double HV60Value { get { return GetValue(() => HV60Value); } set { SetValue(() => HV60Value, value); } }
        public string ATMVol { get { return GetValue(() => ATMVol); } set { SetValue(() => ATMVol, value); } }
        public decimal LastPrice { get { return GetValue(() => LastPrice); } set { SetValue(() => LastPrice, value); } }
        public decimal BuyPrice { get { return GetValue(() => BuyPrice); } set { SetValue(() => BuyPrice, value); } }
        public decimal SellPrice { get { return GetValue(() => SellPrice); } set { SetValue(() => SellPrice, value); } }
        public long BuyAmount { get { return GetValue(() => BuyAmount); } set { SetValue(() => BuyAmount, value); } }
        public long SellAmount { get { return GetValue(() => SellAmount); } set { SetValue(() => SellAmount, value); } }
        public decimal Change { get { return GetValue(() => Change); } set { SetValue(() => Change, value); } }
        public decimal ChangeRatio { get { return GetValue(() => ChangeRatio); } set { SetValue(() => ChangeRatio, value); } }
        public decimal TotalPositionAmount { get { return GetValue(() => TotalPositionAmount); } set { SetValue(() => TotalPositionAmount, value); } }
        public decimal HighPrice { get { return GetValue(() => HighPrice); } set { SetValue(() => HighPrice, value); } }
        public decimal LowPrice { get { return GetValue(() => LowPrice); } set { SetValue(() => LowPrice, value); } }
        public string HoldAmount { get { return GetValue(() => HoldAmount); } set { SetValue(() => HoldAmount, value); } }
        public decimal PreClose { get { return GetValue(() => PreClose); } set { SetValue(() => PreClose, value); } }
        public decimal LastPriceDisplay { get { return GetValue(() => LastPriceDisplay); } set { SetValue(() => LastPriceDisplay, value); } }
        public decimal PreSettlementPrice { get { return GetValue(() => PreSettlementPrice); } set { SetValue(() => PreSettlementPrice, value); } }
    }

    /// <summary>One expiry of a class: the yyyyMMdd date and its yyMM month text.</summary>
    public class SELLAFENOptionExpiration
    {
        public int ExpireDate { get; set; }

        public string Month { get; set; }
        public bool IsChecked { get; set; }
    }

    /// <summary>One expiry month of a class (bread) with the underlying's snapshot.</summary>
    public class OptionBreadMonthInfo
    {
        public string Bread { get; set; }

        /// <summary>yyyyMMdd.</summary>
        public int ExpireDate { get; set; }

        /// <summary>yyyyMM.</summary>
        public string ExpireMonth { get; set; }

        public QuoteSnapshot Underlying { get; set; }
    }

    /// <summary>One strike row of an option chain: its call and its put.</summary>
    public class OptionStrikeInfo
    {
        public decimal StrikePrice { get; set; }

        /// <summary>First trading day (yyyyMMdd) of the strike's contracts.</summary>
        public int StartDate { get; set; }

        public OptionCodeInfo CallCode { get; set; }

        public OptionCodeInfo PutCode { get; set; }
    }

    /// <summary>One option contract of a strike row: its code, IV quote code, snapshot and daily bars.</summary>
    public class OptionCodeInfo
    {
        public string ProdCode { get; set; }

        public string MarketCode { get; set; }

        public QuoteCode IVCode { get; set; }

        public QuoteSnapshot Snapshot { get; set; }

        public List<KLineInfo> KLine { get; set; }
    }

    /// <summary>Message asking the T quote screen to show a code.</summary>
    public class TOfferQuoteCode
    {
        public string Code { get; set; }

        public string MarketCode { get; set; }
    }

    /// <summary>Direction of a leg in a composite: the value is the leg's sign in the composite price.</summary>
    public enum OptionCompositeBuildMonitorSignalType
    {
        Buy = 1,
        Sell = -1,
        // Name another part uses for the bullish (buy) leg.
        Liter = Buy,
    }
}
