/*
 * Holds one option contract's quote, position, pricing and greek figures as a bindable row model.
 * Most values are stored and read through the Region base's GetValue/SetValue, identified by the
 * property expression. A few (strike, rate, type, market code, underlying price) sit in plain
 * fields and bypass that store. Paired buy/sell setters rebuild a combined "buy | sell" display
 * string whenever either side changes. The constructor seeds zero positions and NaN volatilities,
 * greeks and model values. OpenQuoteMonitor shows a quote-monitor window, and its Closed handler
 * drops the window references and forces a garbage collection.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Threading;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Threading;
using SELLAFEN.OptionBase;
using SELLAFEN.OptionTOfferManger.Themes;
using HSUCF.WPF.Controls;
using IUV.Common.Models;
using IUV.Component.Quote.Models;
using IUV.Core.Models;
using Newtonsoft.Json;

namespace SELLAFEN.OptionTOfferManger
{
    /// <summary>
    /// Derives from Region, which supplies the GetValue/SetValue store used by most properties
    /// below, and the SetContainer method overridden at the end.
    /// </summary>
    public class OTOptionCode : Region
    {
        #region Constructor and Members

        /// <summary>
        /// Protected, so derived classes can read or replace the 245-day year length; no code here
        /// reads it.
        /// </summary>
        protected double _daysOfYear = 245;
        readonly object ChangeObject = new object();
        readonly object DisposeObject = new object();
        Timer timer;
        public int _accFactor = 1000;

        #endregion
        #region Properties
        /// <summary>
        /// 选中购（以行权价代入）
        /// </summary>
        public bool SelectBuy { get { return GetValue(() => SelectBuy); } set { SetValue(() => SelectBuy, value); } }

        /// <summary>
        /// ATMVOL
        /// </summary>
        public double ATMVOL { get { return GetValue(() => ATMVOL); } set { SetValue(() => ATMVOL, value); } }

        /// <summary>
        /// 选中沽（以行权价代入）
        /// </summary>
        public bool SelectSell { get { return GetValue(() => SelectSell); } set { SetValue(() => SelectSell, value); } }

        /// <summary>
        /// Each property written in this GetValue/SetValue form keeps its value in the Region base
        /// store, not in a field of this class.
        /// </summary>
        public string OptionCode { get { return GetValue(() => OptionCode); } set { SetValue(() => OptionCode, value); } }
        public string IVOptionCode { get { return GetValue(() => IVOptionCode); } set { SetValue(() => IVOptionCode, value);  } }
        public string IVMarket { get { return GetValue(() => IVMarket); } set { SetValue(() => IVMarket, value);  } }
        public string OptionName { get { return GetValue(() => OptionName); } set { SetValue(() => OptionName, value); } }
        /// <summary>
        /// MarketCode is a plain field-backed property, so assigning it does not go through
        /// SetValue the way the neighbouring properties do.
        /// </summary>
        string _marketCode;
        public string MarketCode { get { return _marketCode; } set { _marketCode = value; } }
        public decimal LastPriceDisplay { get { return GetValue(() => LastPriceDisplay); } set { SetValue(() => LastPriceDisplay, value); } }
        public decimal BuyPriceDisplay { get { return GetValue(() => BuyPriceDisplay); } set { SetValue(() => BuyPriceDisplay, value); } }
        public decimal SellPriceDisplay { get { return GetValue(() => SellPriceDisplay); } set { SetValue(() => SellPriceDisplay, value); } }
        public decimal LastPrice { get { return GetValue(() => LastPrice); } set { SetValue(() => LastPrice, value); } }
        public decimal BuyPrice { get { return GetValue(() => BuyPrice); } set { SetValue(() => BuyPrice, value); } }
        public decimal SellPrice { get { return GetValue(() => SellPrice); } set { SetValue(() => SellPrice, value); } }
        public long BuyAmount { get { return GetValue(() => BuyAmount); } set { SetValue(() => BuyAmount, value); } }
        public long SellAmount { get { return GetValue(() => SellAmount); } set { SetValue(() => SellAmount, value); } }
        public decimal TotalAmount { get { return GetValue(() => TotalAmount); } set { SetValue(() => TotalAmount, value); } }
        /// <summary>
        /// JsonIgnore keeps this reference out of Newtonsoft.Json serialization of the row, as with
        /// OptionSnap, BidInfo, OfferInfo and the limit prices below.
        /// </summary>
        [JsonIgnore]
        public OTOptionTCode Tcode { get { return GetValue(() => Tcode); }set { SetValue(() => Tcode, value); } }
        /// <summary>
        /// 总的挂单量
        /// </summary>
        public long BuyHangAmount
        {
            // Reads the stored value; HangAmount is the string form built from this and
            // SellHangAmount.
            get { return GetValue(() => BuyHangAmount); }
            set
            {
                // The value is stored first because the next line reads BuyHangAmount back through
                // the getter; reversing the two lines would build HangAmount from the previous buy
                // value.
                SetValue(() => BuyHangAmount, value);
                // Builds the display text from both sides, for example buy 3 and sell 5 give "3 |
                // 5".
                HangAmount = BuyHangAmount + @" | " + SellHangAmount;
            }
        }

        /// <summary>
        /// 总的挂单量
        /// </summary>
        public long SellHangAmount
        {
            get { return GetValue(() => SellHangAmount); }
            set
            {
                // Same ordering as the buy side: store first, then rebuild, so the new sell value
                // appears in HangAmount.
                SetValue(() => SellHangAmount, value);
                // Reads the current BuyHangAmount from the store, so a later change on either side
                // always refreshes the whole string.
                HangAmount = BuyHangAmount + @" | " + SellHangAmount;
            }
        }

        /// <summary>
        /// 总的挂单量
        /// </summary>
        public string HangAmount { get { return GetValue(() => HangAmount); } set { SetValue(() => HangAmount, value); } }

        /// <summary>
        /// 最新挂单均价
        /// </summary>
        public decimal LastHangPrice { get { return GetValue(() => LastHangPrice); } set { SetValue(() => LastHangPrice, value); } }
        /// <summary>
        /// The today and old holding counts are set independently; nothing in this class adds them
        /// into BuyHoldAmount or SellHoldAmount.
        /// </summary>
        public int BuyTodayHoldAmount { get { return GetValue(() => BuyTodayHoldAmount); } set { SetValue(() => BuyTodayHoldAmount, value); } }
        public int SellTodayHoldAmount { get { return GetValue(() => SellTodayHoldAmount); } set { SetValue(() => SellTodayHoldAmount, value); } }
        public int BuyOldHoldAmount { get { return GetValue(() => BuyOldHoldAmount); } set { SetValue(() => BuyOldHoldAmount, value); } }
        public int SellOldHoldAmount { get { return GetValue(() => SellOldHoldAmount); } set { SetValue(() => SellOldHoldAmount, value); } }

        /// <summary>
        /// Enable counts are separate figures from the hold counts above and are not combined with
        /// them here.
        /// </summary>
        public int BuyTodayEnableAmount { get { return GetValue(() => BuyTodayEnableAmount); } set { SetValue(() => BuyTodayEnableAmount, value); } }
        public int SellTodayEnableAmount { get { return GetValue(() => SellTodayEnableAmount); } set { SetValue(() => SellTodayEnableAmount, value); } }
        public int BuyOldEnableAmount { get { return GetValue(() => BuyOldEnableAmount); } set { SetValue(() => BuyOldEnableAmount, value); } }
        public int SellOldEnableAmount { get { return GetValue(() => SellOldEnableAmount); } set { SetValue(() => SellOldEnableAmount, value); } }

        /// <summary>
        /// 购持仓量
        /// </summary>
        public int BuyHoldAmount
        {
            get { return GetValue(() => BuyHoldAmount); }
            set
            {
                // Stored before HoldAmount is rebuilt so the string picks up the new buy holding.
                SetValue(() => BuyHoldAmount, value);
                // For example buy 10 and sell 0 give HoldAmount "10 | 0".
                HoldAmount = BuyHoldAmount + @" | " + SellHoldAmount;
            }
        }

        /// <summary>
        /// 沽持仓量
        /// </summary>
        public int SellHoldAmount
        {
            get { return GetValue(() => SellHoldAmount); }
            set
            {
                // Stored before HoldAmount is rebuilt so the string picks up the new sell holding.
                SetValue(() => SellHoldAmount, value);
                // Reads BuyHoldAmount from the store, keeping both sides of the string current
                // after a sell-side change.
                HoldAmount = BuyHoldAmount + @" | " + SellHoldAmount;
            }
        }

        /// <summary>
        /// 当前合约的持仓量
        /// </summary>
        public string HoldAmount { get { return GetValue(() => HoldAmount); } set { SetValue(() => HoldAmount, value); } }

        public int ExpireMonth { get { return GetValue(() => ExpireMonth); } set { SetValue(() => ExpireMonth, value); } }
        public double MarketHoldingAmount { get { return GetValue(() => MarketHoldingAmount); } set { SetValue(() => MarketHoldingAmount, value); } }
        public double HVValue { get { return GetValue(() => HVValue); } set { SetValue(() => HVValue, value); } }

        /// <summary>
        /// 昨收
        /// </summary>
        public double PreClose { get { return GetValue(() => PreClose); } set { SetValue(() => PreClose, value); } }

        /// <summary>
        /// 昨结
        /// </summary>
        public decimal PreSettlementPrice { get { return GetValue(() => PreSettlementPrice); } set { SetValue(() => PreSettlementPrice, value); } }

        /// <summary>
        /// 仓位
        /// </summary>
        public decimal TotalPositionAmount { get { return GetValue(() => TotalPositionAmount); } set { SetValue(() => TotalPositionAmount, value); } }

        /// <summary>
        /// 到期时间
        /// </summary>
        public int ExpireDate { get { return GetValue(() => ExpireDate); } set { SetValue(() => ExpireDate, value); } }
        public double HighPrice { get { return GetValue(() => HighPrice); } set { SetValue(() => HighPrice, value); } }
        public double LowPrice { get { return GetValue(() => LowPrice); } set { SetValue(() => LowPrice, value); } }
        public double Delta { get { return GetValue(() => Delta); } set { SetValue(() => Delta, value); } }
        public double Delta2 { get { return GetValue(() => Delta2); } set { SetValue(() => Delta2, value); } }
        public double Vega { get { return GetValue(() => Vega); } set { SetValue(() => Vega, value); } }
        public double Gamma { get { return GetValue(() => Gamma); } set { SetValue(() => Gamma, value); } }
        public double Theta { get { return GetValue(() => Theta); } set { SetValue(() => Theta, value); } }
        public double Rho { get { return GetValue(() => Rho); } set { SetValue(() => Rho, value); } }
        public double Vanna { get { return GetValue(() => Vanna); } set { SetValue(() => Vanna, value); } }
        public double Volga { get { return GetValue(() => Volga); } set { SetValue(() => Volga, value); } }
        public double Psi { get { return GetValue(() => Psi); } set { SetValue(() => Psi, value); } }
        /// <summary>
        /// 理论价值
        /// </summary>
        public double TheoreticValue { get { return GetValue(() => TheoreticValue); } set { SetValue(() => TheoreticValue, value); } }
        public double TimeValue { get { return GetValue(() => TimeValue); } set { SetValue(() => TimeValue, value); } }
        public double IntrinsicValue { get { return GetValue(() => IntrinsicValue); } set { SetValue(() => IntrinsicValue, value); } }

        /// <summary>
        /// Bid IV
        /// </summary>
        public double BidIV { get { return GetValue(() => BidIV); } set { SetValue(() => BidIV, value); } }

        /// <summary>
        /// Ask IV
        /// </summary>
        public double AskIV { get { return GetValue(() => AskIV); } set { SetValue(() => AskIV, value); } }


        public double LastIV { get { return GetValue(() => LastIV); } set { SetValue(() => LastIV, value); } }

        public double LastPayoff { get { return GetValue(() => LastPayoff); } set { SetValue(() => LastPayoff, value); } }
        public double BidPayoff { get { return GetValue(() => BidPayoff); } set { SetValue(() => BidPayoff, value); } }
        public double AskPayoff { get { return GetValue(() => AskPayoff); } set { SetValue(() => AskPayoff, value); } }
        public double LastIV2 { get { return GetValue(() => LastIV2); } set { SetValue(() => LastIV2, value); } }
        /// <summary>
        /// The setter compares with the current stored value and skips SetValue when they are
        /// equal, so assigning the same number does nothing.
        /// </summary>
        public int OptionProperty { get { return GetValue(() => OptionProperty); } set { if (OptionProperty != value) { SetValue(() => OptionProperty, value); } } }
        public int CovType { get { return GetValue(() => CovType); } set { SetValue(() => CovType, value); } }

        [JsonIgnore]
        public QuoteSnapshot OptionSnap { get { return GetValue(() => OptionSnap); } set { SetValue(() => OptionSnap, value); } }

        /// <summary>
        /// Type is field-backed, like StrikePrice, RiskFreeRate and UnderlyingPrice, and does not
        /// go through the base store.
        /// </summary>
        OptionType _type;
        public OptionType Type { get { return _type; } set { _type = value; } }

        double _strike;
        /// <summary>
        /// 行权价
        /// </summary>
        public double StrikePrice { get { return _strike; } set { _strike = value; } }

        /// <summary>
        /// 理论波动率
        /// </summary>
        public double TheoreticalIV { get { return GetValue(() => TheoreticalIV); } set { SetValue(() => TheoreticalIV, value); } }
        /// <summary>
        /// 理论波动率2
        /// </summary>
        public double TheoreticalIV2 { get { return GetValue(() => TheoreticalIV2); } set { SetValue(() => TheoreticalIV2, value); } }

        /// <summary>
        /// MidIV and NullableMidIV both start as NaN in the constructor and stay NaN until
        /// something assigns them.
        /// </summary>
        public double MidIV { get { return GetValue(() => MidIV); } set { SetValue(() => MidIV, value); } }
        public double NullableMidIV { get { return GetValue(() => NullableMidIV); } set { SetValue(() => NullableMidIV, value); } }

        /// <summary>
        /// <para>Note: </para>
        /// <para>1 the use of IVLastPrice is to make sure that the last price used to calculate the implied vol and greeks</para>
        /// <para>2 the reason we need this is because when the underlying moves (therefore the model value of options moves) 
        /// the implied vol(or greeks) will chase model price</para>
        /// </summary>
        public double IVLastPrice { get { return GetValue(() => IVLastPrice); } set { SetValue(() => IVLastPrice, value); } }

        /// <summary>
        /// 无风险市场利率
        /// </summary>
        double _r;
        /// <summary>
        /// Defaults to 0.05 in the constructor, a rate of 5% expressed as a fraction.
        /// </summary>
        public double RiskFreeRate { get { return _r; }set { _r = value; } }

        /// <summary>
        /// Holds the window from OpenQuoteMonitor until its Closed event fires, when the handler
        /// sets it back to null.
        /// </summary>
        Window _monitorWin;
        [JsonIgnore]
        public List<BidOfferInfo> BidInfo { get; set; }
        [JsonIgnore]
        public List<BidOfferInfo> OfferInfo { get; set; }
        
        [JsonIgnore]
        public double UpLimitPrice { get; set; }
        [JsonIgnore]
        public double DownLimitPrice { get; set; }

        /// <summary>
        /// Cleared to null by the monitor window's Closed handler.
        /// </summary>
        OptionTOfferOptionQuoteMonitor _quoteMonitor;

        public string MarketType { get { return GetValue(() => MarketType); } set { SetValue(() => MarketType, value); } }

        double _underlyingPrice;
        /// <summary>
        /// Plain field-backed value; setting it does not touch any other property.
        /// </summary>
        public double UnderlyingPrice { get { return _underlyingPrice; } set { _underlyingPrice = value; } }
        #endregion
        #region Methods
        /// <summary>
        /// 构造函数。
        /// </summary>
        public OTOptionCode()
        {
            // Runs before the holdings are set; it is a plain field and has no effect on the
            // display strings.
            RiskFreeRate = 0.05;
            // Assigning the buy and sell holdings in turn runs the combining setters, so
            // HoldAmount ends as "0 | 0" once the sell side is set.
            BuyHoldAmount = 0;
            SellHoldAmount = 0;
            // The same applies here: HangAmount ends as "0 | 0" after both hang amounts are
            // assigned.
            BuyHangAmount = 0;
            SellHangAmount = 0;

            BuyTodayHoldAmount = 0;
            BuyOldHoldAmount = 0;
            SellTodayHoldAmount = 0;
            SellOldHoldAmount = 0;

            // Volatilities start as NaN rather than 0, so an option with no computed IV shows NaN,
            // not a zero volatility.
            TheoreticalIV = Double.NaN;
            BidIV = Double.NaN;
            AskIV = Double.NaN;
            LastIV = Double.NaN;

            // Greeks start as NaN for the same reason: until a calculation assigns them, they read
            // as NaN.
            Delta = Double.NaN;
            Theta = Double.NaN;
            Gamma = Double.NaN;
            Vega = Double.NaN;
            Rho = Double.NaN;

            Volga = Double.NaN;
            Vanna = Double.NaN;

            Psi = Double.NaN;

            // Theoretical and time value also start as NaN; IntrinsicValue is not seeded here.
            TheoreticValue = Double.NaN;
            TimeValue = Double.NaN;

            MidIV = Double.NaN;
            NullableMidIV = Double.NaN;
        }

        /// <summary>
        /// The window title is read from container.StockCodeKey.ProdCode, so a null container or
        /// StockCodeKey throws a NullReferenceException before any window is shown.
        /// </summary>
        public void OpenQuoteMonitor(OptionTOfferOptionQuoteMonitor container)
        {
            // An ExpandoObject is used so the window settings can be added as dynamic members and
            // passed to WindowHelper.Show as one object.
            dynamic rt = new ExpandoObject();
            rt.ResizeMode = ResizeMode.CanResizeWithGrip;
            rt.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            rt.HorizontalContentAlignment = HorizontalAlignment.Center;
            // Title, size and style are passed as an ExpandoObject property bag to
            // WindowHelper.Show. The window opens 510 wide by 1000 high, centred on screen
            // and resizable with a grip.
            rt.Title = container.StockCodeKey.ProdCode;
            rt.Height = 1000;
            rt.Width = 510;
            rt.WindowStyle = WindowStyle.ThreeDBorderWindow;
            rt.WindowState = WindowState.Normal;
            // Show receives the container together with the quote-monitor template key and the
            // settings bag, and the returned Window is kept so its Closed event can be handled.
            _monitorWin = WindowHelper.Show(typeof(Window), container,
                OptionTOfferMangerThemeKeys.OptionTOfferOptionQuoteMonitorTemplateKey, rt);
            // Removing the handler before adding it means the handler is attached once, even if
            // the same window instance comes back from Show again.
            _monitorWin.Closed -= m_monitorWin_Closed;
            _monitorWin.Closed += m_monitorWin_Closed;
            // Setting the parameter and the local to null only clears this method's own variables.
            container = null;
            rt = null;
        }
        /// <summary>
        /// Handles the monitor window closing: it clears both references, detaches itself, and then
        /// forces a full collection.
        /// </summary>
        void m_monitorWin_Closed(object sender_mw, EventArgs e_mw)
        {
            _quoteMonitor = null;
            // The null check guards the detach step in case _monitorWin has already been cleared.
            if (_monitorWin != null)
            {
                // Detaching before dropping the reference removes the subscription that
                // OpenQuoteMonitor added.
                _monitorWin.Closed -= m_monitorWin_Closed;
            }
            _monitorWin = null;
            // GC.Collect followed by WaitForPendingFinalizers blocks the calling thread until
            // pending finalizers have run, which here is the thread that raised Closed.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// Passes the container straight to Region.SetContainer without adding any behaviour.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
        }
        #endregion
    }
}
