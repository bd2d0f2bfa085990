/*
 * Holds one option contract's quote, position, volatility and Greek values as properties. Most of
 * them are kept through the Region base class's GetValue/SetValue pair. A few are plain
 * auto-properties outside that store. Two setter pairs keep derived text in step: changing
 * BuyHangAmount or SellHangAmount rewrites HangAmount, and changing BuyHoldAmount or
 * SellHoldAmount rewrites HoldAmount, both in "buy/sell" form. The constructor zeroes the position
 * counts and marks the IVs, Greeks and model values as NaN until something computes them. Members
 * tagged JsonIgnore stay out of Newtonsoft.Json output.
 */
using System;
using System.Collections.Generic;
using SELLAFEN.OptionBase;
using SELLAFEN.CalculateModule;

namespace SELLAFEN.OptionCompositeBuildMonitor
{
    /// <summary>
    /// Each accessor passes GetValue/SetValue a lambda that names its own property. When adding or
    /// copying an accessor in this style, keep the lambda pointing at the property it sits in, or
    /// the getter and setter will read and write another property's value.
    /// </summary>
    public class OTOptionCodeViewModel : Region
    {
        /// <summary>
        /// Set to 365 by the constructor. It is protected, so derived view models can read or
        /// replace it.
        /// </summary>
        protected double _daysOfYear;
        /// <summary>
        /// Set to 1000 by the constructor. As a public field it is written by Newtonsoft.Json's
        /// default serializer, while the protected _daysOfYear is not.
        /// </summary>
        public int _accFactor;

        public bool SelectBuy
        {
            get { return this.GetValue(() => this.SelectBuy); }
            set { this.SetValue(() => this.SelectBuy, value); }
        }

        public double ATMVOL
        {
            get { return this.GetValue(() => this.ATMVOL); }
            set { this.SetValue(() => this.ATMVOL, value); }
        }

        public bool SelectSell
        {
            get { return this.GetValue(() => this.SelectSell); }
            set { this.SetValue(() => this.SelectSell, value); }
        }

        public string OptionCode
        {
            get { return this.GetValue(() => this.OptionCode); }
            set { this.SetValue(() => this.OptionCode, value); }
        }

        /// <summary>
        /// A plain auto-property: assigning it bypasses GetValue/SetValue, unlike its neighbours.
        /// </summary>
        public string ProdCode { get; set; }

        public string IVOptionCode
        {
            get { return this.GetValue(() => this.IVOptionCode); }
            set { this.SetValue(() => this.IVOptionCode, value); }
        }

        public string IVMarket
        {
            get { return this.GetValue(() => this.IVMarket); }
            set { this.SetValue(() => this.IVMarket, value); }
        }

        public string OptionName
        {
            get { return this.GetValue(() => this.OptionName); }
            set { this.SetValue(() => this.OptionName, value); }
        }

        /// <summary>
        /// A plain auto-property like ProdCode, kept outside the base class store.
        /// </summary>
        public string MarketCode { get; set; }

        /// <summary>
        /// Nothing in this class links the three display prices to LastPrice, BuyPrice and
        /// SellPrice, so each pair has to be assigned separately.
        /// </summary>
        public decimal LastPriceDisplay
        {
            get { return this.GetValue(() => this.LastPriceDisplay); }
            set { this.SetValue(() => this.LastPriceDisplay, value); }
        }


        public decimal BuyPriceDisplay
        {
            get { return this.GetValue(() => this.BuyPriceDisplay); }
            set { this.SetValue(() => this.BuyPriceDisplay, value); }
        }

        public decimal SellPriceDisplay
        {
            get { return this.GetValue(() => this.SellPriceDisplay); }
            set { this.SetValue(() => this.SellPriceDisplay, value); }
        }

        public decimal LastPrice
        {
            get
            {
                return this.GetValue(() => this.LastPrice);
            }
            set
            {
                this.SetValue(() => this.LastPrice, value);
            }
        }

        public decimal BuyPrice
        {
            get
            {
                return this.GetValue(() => this.BuyPrice);
            }
            set
            {
                this.SetValue(() => this.BuyPrice, value);
            }
        }

        public decimal SellPrice
        {
            get
            {
                return this.GetValue(() => this.SellPrice);
            }
            set
            {
                this.SetValue(() => this.SellPrice, value);
            }
        }

        /// <summary>
        /// The hang counts are long, the same width as BuyAmount and SellAmount, while the hold
        /// counts further down are int.
        /// </summary>
        public long BuyAmount
        {
            get
            {
                return this.GetValue(() => this.BuyAmount);
            }
            set
            {
                this.SetValue(() => this.BuyAmount, value);
            }
        }

        public long SellAmount
        {
            get
            {
                return this.GetValue(() => this.SellAmount);
            }
            set
            {
                this.SetValue(() => this.SellAmount, value);
            }
        }

        public decimal TotalAmount
        {
            get
            {
                return this.GetValue(() => this.TotalAmount);
            }
            set
            {
                this.SetValue(() => this.TotalAmount, value);
            }
        }

        /// <summary>
        /// JsonIgnore keeps Tcode out of serialized output, and deserialization leaves it at
        /// whatever the base store returns.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public OTOptionTCodeViewModel Tcode
        {
            get
            {
                return this.GetValue(() => this.Tcode);
            }
            set
            {
                this.SetValue(() => this.Tcode, value);
            }
        }


        /// <summary>
        /// Each setter in this pair also rebuilds HangAmount. Because of that, HangAmount always
        /// reflects the most recent change to either side.
        /// </summary>
        public long BuyHangAmount
        {
            get
            {
                return this.GetValue(() => this.BuyHangAmount);
            }
            set
            {
                // The value is stored before HangAmount is rebuilt, because the rebuild reads
                // BuyHangAmount back through its getter. If the two steps were swapped, the old
                // buy count would end up in the text.
                this.SetValue(() => this.BuyHangAmount, value);
                // For example, with SellHangAmount at 3, setting BuyHangAmount to 5 makes
                // HangAmount "5/3".
                this.HangAmount = this.BuyHangAmount + "/" + this.SellHangAmount;
            }
        }

        public long SellHangAmount
        {
            get
            {
                return this.GetValue(() => this.SellHangAmount);
            }
            set
            {
                this.SetValue(() => this.SellHangAmount, value);
                // The same rule applies on the sell side: with BuyHangAmount at 5, setting
                // SellHangAmount to 0 turns HangAmount into "5/0".
                this.HangAmount = this.BuyHangAmount + "/" + this.SellHangAmount;
            }
        }



        /// <summary>
        /// HangAmount has a public setter, but the next change to either hang count overwrites
        /// whatever is written here. During JSON deserialization, the text that remains comes from
        /// whichever of the three properties is assigned last.
        /// </summary>
        public string HangAmount
        {
            get
            {
                return this.GetValue(() => this.HangAmount);
            }
            set
            {
                this.SetValue(() => this.HangAmount, value);
            }
        }


        public decimal LastHangPrice
        {
            get
            {
                return this.GetValue(() => this.LastHangPrice);
            }
            set
            {
                this.SetValue(() => this.LastHangPrice, value);
            }
        }

        /// <summary>
        /// None of the today/old hold or enable counts feed BuyHoldAmount, SellHoldAmount or
        /// HoldAmount in this class, so the totals must be set on their own.
        /// </summary>
        public int BuyTodayHoldAmount
        {
            get
            {
                return this.GetValue(() => this.BuyTodayHoldAmount);
            }
            set
            {
                this.SetValue(() => this.BuyTodayHoldAmount, value);
            }
        }

        public int SellTodayHoldAmount
        {
            get
            {
                return this.GetValue(() => this.SellTodayHoldAmount);
            }
            set
            {
                this.SetValue(() => this.SellTodayHoldAmount, value);
            }
        }

        public int BuyOldHoldAmount
        {
            get
            {
                return this.GetValue(() => this.BuyOldHoldAmount);
            }
            set
            {
                this.SetValue(() => this.BuyOldHoldAmount, value);
            }
        }

        public int SellOldHoldAmount
        {
            get
            {
                return this.GetValue(() => this.SellOldHoldAmount);
            }
            set
            {
                this.SetValue(() => this.SellOldHoldAmount, value);
            }
        }

        public int BuyTodayEnableAmount
        {
            get
            {
                return this.GetValue(() => this.BuyTodayEnableAmount);
            }
            set
            {
                this.SetValue(() => this.BuyTodayEnableAmount, value);
            }
        }

        public int SellTodayEnableAmount
        {
            get
            {
                return this.GetValue(() => this.SellTodayEnableAmount);
            }
            set
            {
                this.SetValue(() => this.SellTodayEnableAmount, value);
            }
        }

        public int BuyOldEnableAmount
        {
            get
            {
                return this.GetValue(() => this.BuyOldEnableAmount);
            }
            set
            {
                this.SetValue(() => this.BuyOldEnableAmount, value);
            }
        }

        public int SellOldEnableAmount
        {
            get
            {
                return this.GetValue(() => this.SellOldEnableAmount);
            }
            set
            {
                this.SetValue(() => this.SellOldEnableAmount, value);
            }
        }

        /// <summary>
        /// As with the hang counts, each setter in this pair rewrites HoldAmount after storing its
        /// value.
        /// </summary>
        public int  BuyHoldAmount
        {
            get
            {
                return this.GetValue(() => this.BuyHoldAmount);
            }
            set
            {
                this.SetValue(() => this.BuyHoldAmount, value);
                // For example, with SellHoldAmount at 2, setting BuyHoldAmount to 7 makes
                // HoldAmount "7/2".
                this.HoldAmount = this.BuyHoldAmount + "/" + this.SellHoldAmount;
            }
        }

        public int  SellHoldAmount
        {
            get
            {
                return this.GetValue(() => this.SellHoldAmount);
            }
            set
            {
                this.SetValue(() => this.SellHoldAmount, value);
                // The stored value is read back here, so storing first is what puts the new sell
                // count into the text.
                this.HoldAmount = this.BuyHoldAmount + "/" + this.SellHoldAmount;
            }
        }



        /// <summary>
        /// Like HangAmount, this is overwritten by the next change to BuyHoldAmount or
        /// SellHoldAmount, and by whichever of the three is deserialized last.
        /// </summary>
        public string HoldAmount
        {
            get
            {
                return this.GetValue(() => this.HoldAmount);
            }
            set
            {
                this.SetValue(() => this.HoldAmount, value);
            }
        }

        public int ExpireMonth
        {
            get
            {
                return this.GetValue(() => this.ExpireMonth);
            }
            set
            {
                this.SetValue(() => this.ExpireMonth, value);
            }
        }

        public double MarketHoldingAmount
        {
            get
            {
                return this.GetValue(() => this.MarketHoldingAmount);
            }
            set
            {
                this.SetValue(() => this.MarketHoldingAmount, value);
            }
        }

        public double HVValue
        {
            get
            {
                return this.GetValue(() => this.HVValue);
            }
            set
            {
                this.SetValue(() => this.HVValue, value);
            }
        }

        public double PreClose
        {
            get
            {
                return this.GetValue(() => this.PreClose);
            }
            set
            {
                this.SetValue(() => this.PreClose, value);
            }
        }

        public decimal PreSettlementPrice
        {
            get
            {
                return this.GetValue(() => this.PreSettlementPrice);
            }
            set
            {
                this.SetValue(() => this.PreSettlementPrice, value);
            }
        }

        public decimal TotalPositionAmount
        {
            get
            {
                return this.GetValue(() => this.TotalPositionAmount);
            }
            set
            {
                this.SetValue(() => this.TotalPositionAmount, value);
            }
        }

        public int ExpireDate
        {
            get
            {
                return this.GetValue(() => this.ExpireDate);
            }
            set
            {
                this.SetValue(() => this.ExpireDate, value);
            }
        }

        public double HighPrice
        {
            get
            {
                return this.GetValue(() => this.HighPrice);
            }
            set
            {
                this.SetValue(() => this.HighPrice, value);
            }
        }

        public double LowPrice
        {
            get
            {
                return this.GetValue(() => this.LowPrice);
            }
            set
            {
                this.SetValue(() => this.LowPrice, value);
            }
        }

        /// <summary>
        /// The constructor starts Delta, Gamma, Vega, Theta, Rho, Vanna, Volga and Psi at NaN, so a
        /// Greek that was never computed stays distinct from a real zero. NaN compares unequal to
        /// everything, itself included, so test for it with double.IsNaN rather than ==.
        /// </summary>
        public double Delta
        {
            get
            {
                return this.GetValue(() => this.Delta);
            }
            set
            {
                this.SetValue(() => this.Delta, value);
            }
        }

        public double Delta2
        {
            get
            {
                return this.GetValue(() => this.Delta2);
            }
            set
            {
                this.SetValue(() => this.Delta2, value);
            }
        }

        public double Vega
        {
            get
            {
                return this.GetValue(() => this.Vega);
            }
            set
            {
                this.SetValue(() => this.Vega, value);
            }
        }

        public double Gamma
        {
            get
            {
                return this.GetValue(() => this.Gamma);
            }
            set
            {
                this.SetValue(() => this.Gamma, value);
            }
        }

        public double Theta
        {
            get
            {
                return this.GetValue(() => this.Theta);
            }
            set
            {
                this.SetValue(() => this.Theta, value);
            }
        }

        public double Rho
        {
            get
            {
                return this.GetValue(() => this.Rho);
            }
            set
            {
                this.SetValue(() => this.Rho, value);
            }
        }

        public double Vanna
        {
            get
            {
                return this.GetValue(() => this.Vanna);
            }
            set
            {
                this.SetValue(() => this.Vanna, value);
            }
        }

        public double Volga
        {
            get
            {
                return this.GetValue(() => this.Volga);
            }
            set
            {
                this.SetValue(() => this.Volga, value);
            }
        }

        public double Psi
        {
            get
            {
                return this.GetValue(() => this.Psi);
            }
            set
            {
                this.SetValue(() => this.Psi, value);
            }
        }

        /// <summary>
        /// The constructor starts TheoreticValue and TimeValue at NaN, so arithmetic that reads
        /// them before a calculation runs yields NaN rather than a misleading zero.
        /// </summary>
        public double TheoreticValue
        {
            get
            {
                return this.GetValue(() => this.TheoreticValue);
            }
            set
            {
                this.SetValue(() => this.TheoreticValue, value);
            }
        }

        public double TimeValue
        {
            get
            {
                return this.GetValue(() => this.TimeValue);
            }
            set
            {
                this.SetValue(() => this.TimeValue, value);
            }
        }

        public double IntrinsicValue
        {
            get
            {
                return this.GetValue(() => this.IntrinsicValue);
            }
            set
            {
                this.SetValue(() => this.IntrinsicValue, value);
            }
        }

        /// <summary>
        /// The constructor starts BidIV, AskIV and LastIV at NaN, so an IV column shows "not
        /// computed" until a calculation writes a number.
        /// </summary>
        public double BidIV
        {
            get
            {
                return this.GetValue(() => this.BidIV);
            }
            set
            {
                this.SetValue(() => this.BidIV, value);
            }
        }

        public double AskIV
        {
            get
            {
                return this.GetValue(() => this.AskIV);
            }
            set
            {
                this.SetValue(() => this.AskIV, value);
            }
        }

        public double LastIV
        {
            get
            {
                return this.GetValue(() => this.LastIV);
            }
            set
            {
                this.SetValue(() => this.LastIV, value);
            }
        }

        /// <summary>
        /// The three payoff values pair with the last, bid and ask quotes in name only; no code
        /// here derives them.
        /// </summary>
        public double LastPayoff
        {
            get
            {
                return this.GetValue(() => this.LastPayoff);
            }
            set
            {
                this.SetValue(() => this.LastPayoff, value);
            }
        }

        public double BidPayoff
        {
            get
            {
                return this.GetValue(() => this.BidPayoff);
            }
            set
            {
                this.SetValue(() => this.BidPayoff, value);
            }
        }

        public double AskPayoff
        {
            get
            {
                return this.GetValue(() => this.AskPayoff);
            }
            set
            {
                this.SetValue(() => this.AskPayoff, value);
            }
        }

        /// <summary>
        /// 市场卖方IV
        /// </summary>
        public double LastIV2
        {
            get
            {
                return this.GetValue(() => this.LastIV2);
            }
            set
            {
                this.SetValue(() => this.LastIV2, value);
            }
        }

        /// <summary>
        /// A guarded setter: it compares against the stored value first.
        /// </summary>
        public int OptionProperty
        {
            get
            {
                return this.GetValue(() => this.OptionProperty);
            }
            set
            {
                // SetValue runs only on a real change. For example, with OptionProperty at 1,
                // assigning 1 again does nothing, while assigning 2 stores the new value.
                if (this.OptionProperty != value)
                {
                    this.SetValue(() => this.OptionProperty, value);
                }
            }
        }

        public int CovType
        {
            get { return this.GetValue(() => this.CovType); }
            set { this.SetValue(() => this.CovType, value); }
        }


        /// <summary>
        /// The quote snapshot is excluded from JSON, so a deserialized instance carries no snapshot
        /// until one is assigned.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public IUV.Common.Models.QuoteSnapshot OptionSnap
        {
            get
            {
                return this.GetValue(() => this.OptionSnap);
            }
            set
            {
                this.SetValue(() => this.OptionSnap, value);
            }
        }

        /// <summary>
        /// Type and StrikePrice are plain auto-properties outside the base store. StrikePrice stays
        /// 0 until assigned.
        /// </summary>
        public OptionType Type { get; set; }
        public double StrikePrice { get; set; }
        /// <summary>
        /// The constructor starts TheoreticalIV at NaN, but not TheoreticalIV2.
        /// </summary>
        public double TheoreticalIV
        {
            get
            {
                return this.GetValue(() => this.TheoreticalIV);
            }
            set
            {
                this.SetValue(() => this.TheoreticalIV, value);
            }
        }

        public double TheoreticalIV2
        {
            get
            {
                return this.GetValue(() => this.TheoreticalIV2);
            }
            set
            {
                this.SetValue(() => this.TheoreticalIV2, value);
            }
        }


        /// <summary>
        /// 市场中间价IV
        /// </summary>
        public double MidIV
        {
            get
            {
                return this.GetValue(() => this.MidIV);
            }
            set
            {
                this.SetValue(() => this.MidIV, value);
            }
        }

        /// <summary>
        /// 可空的市场中间价IV
        /// </summary>
        public double NullableMidIV
        {
            get
            {
                return this.GetValue(() => this.NullableMidIV);
            }
            set
            {
                this.SetValue(() => this.NullableMidIV, value);
            }
        }


        /// <summary>
        /// 市场平均价IV
        /// </summary>
        public double IVLastPrice
        {
            get
            {
                return this.GetValue(() => this.IVLastPrice);
            }
            set
            {
                this.SetValue(() => this.IVLastPrice, value);
            }
        }

        /// <summary>
        /// A plain auto-property that the constructor sets to 0.05.
        /// </summary>
        public double RiskFreeRate { get; set; }


        /// <summary>
        /// The bid and offer lists are never created here, so they are null until a caller assigns
        /// them. Both are also left out of JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<IUV.Common.Models.BidOfferInfo> BidInfo { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public List<IUV.Common.Models.BidOfferInfo> OfferInfo { get; set; }

        /// <summary>
        /// The price limits are plain doubles excluded from JSON, so a deserialized instance reads
        /// 0 for both.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public double UpLimitPrice { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public double DownLimitPrice { get; set; }

        public string MarketType
        {
            get
            {
                return this.GetValue(() => this.MarketType);
            }
            set
            {
                this.SetValue(() => this.MarketType, value);
            }
        }

        /// <summary>
        /// UnderlyingPrice and Multiplier are plain auto-properties, so they read 0 until assigned.
        /// </summary>
        public double UnderlyingPrice { get; set; }

        public int Multiplier { get; set; }


        /// <summary>
        /// The internal setter limits writes to code in the same assembly, while any caller can
        /// read it.
        /// </summary>
        public string BreedCode { get; internal set; }

        /// <summary>
        /// Sets the defaults: fixed day and factor constants, the rate, zero counts, and NaN for
        /// the computed values.
        /// </summary>
        public OTOptionCodeViewModel()
        {
            // 365, 1000 and 0.05 apply to every new instance. Callers that need other values must
            // overwrite them after construction.
            _daysOfYear = 365;
            _accFactor = 1000;
            RiskFreeRate = 0.05;

            // BuyHoldAmount is assigned before SellHoldAmount, so HoldAmount is first built from
            // whatever SellHoldAmount's getter returns before it is set. It only settles to "0/0"
            // after the next assignment. The hang pair below goes the same way and ends at "0/0"
            // too.
            this.BuyHoldAmount = 0;
            this.SellHoldAmount = 0;
            this.BuyHangAmount = 0;
            this.SellHangAmount = 0;
            // The four today/old hold counts are zeroed, but they do not touch HoldAmount, which
            // the two totals above already fixed at "0/0".
            this.BuyTodayHoldAmount = 0;
            this.BuyOldHoldAmount = 0;
            this.SellTodayHoldAmount = 0;
            this.SellOldHoldAmount = 0;

            //初始化为NaN
            this.TheoreticalIV = Double.NaN;
            // Because NaN spreads through arithmetic, a sum of any of these across several
            // contracts stays NaN while even one contract is unpriced.
            this.BidIV = Double.NaN;
            this.AskIV = Double.NaN;
            this.LastIV = Double.NaN;
            this.Delta = Double.NaN;
            this.Theta = Double.NaN;
            this.Gamma = Double.NaN;
            this.Vega = Double.NaN;
            this.Rho = Double.NaN;
            this.Volga = Double.NaN;
            this.Vanna = Double.NaN;
            this.Psi = Double.NaN;
            this.TheoreticValue = Double.NaN;
            this.TimeValue = Double.NaN;
            // MidIV and NullableMidIV both start at NaN, so the two read the same until one of
            // them is assigned.
            this.MidIV = Double.NaN;
            this.NullableMidIV = Double.NaN;
        }
    }
}
