/*
 * Holds the quote, position and pricing parameters of one option contract for the arbitrage
 * module. One of two loaders fills the static contract data from a query response or a code item.
 * It then picks European or American style, with the matching pricing model, on the calculator
 * made in the constructor, and derives maturity as a fraction of a 245-day year. UpdateSnapshot
 * then refreshes prices, limits and volume from each market snapshot and flags limit-hit or
 * non-trading states, while UpdateHold and UpdateHangAmount track positions and pending orders per
 * side. Setting TotalAmount also refreshes the call/put average on Tcode, so once Tcode is set
 * both of its legs must already be assigned.
 */
using SELLAFEN.CalculateModule;
using IUV.Common.Models;
using HSUCF.Core;
using System;

namespace SELLAFEN.OptionArbitrage
{
    /// <summary>
    /// Properties read and written with GetValue/SetValue keep their values in the Region base; the
    /// rest use the private fields below or auto-properties.
    /// </summary>
    public class OAOptionCode : Region
    {

        /// <summary>
        /// Divisor that turns the trading-day count from TradeDate into MaturityTime in years, e.g.
        /// 10 days left gives (10 + 1) / 245 ≈ 0.045.
        /// </summary>
        protected double _daysOfYear = 245;
        protected int _accFactor = 100;
        /// <summary>
        /// Guards the BuyPrice/SellPrice pair in UpdateSnapshot so code taking the same lock reads
        /// both prices from one snapshot.
        /// </summary>
        private readonly object _lockPrice = new object();
        private readonly object _lockAmount = new object();
        private OptionType _type;
        private OptionStyle _style;
        private double _strikePrice;
        private double _askIV;
        private double _bidIV;
        private double _theoreticalIV;
        private double _riskFreeRate;
        private double _impliedDividend;
        private double _maturityTime;
        private double _tickSize;
        private IOptionCalc _calculator;
        private OASubjectCode _underlying;
        private ErrorType _errorType;
        private OAOptionExpiration _optionQuotation;

        /// <summary>
        /// Sets defaults before any loader runs: a 5% risk-free rate, zero positions and pending
        /// orders, and -1 in TheoreticalIV and TimeValue; after the two hold setters run,
        /// HoldAmount reads "0/0".
        /// </summary>
        public OAOptionCode()
        {
            RiskFreeRate = 0.05;
            // The loaders call SetPricingModel on this calculator, so it has to exist before
            // either of them is called.
            ItemCalculator = GetOptionCalc.GetOptionItemCalc();
            BuyHoldAmount = 0;
            SellHoldAmount = 0;
            BuyHangAmount = 0;
            SellHangAmount = 0;
            TheoreticalIV = -1;
            TimeValue = -1;
        }

        #region properties

        public bool SelectBuy
        {
            get { return GetValue(() => SelectBuy); }
            set { SetValue(() => SelectBuy, value); }
        }

        public bool SelectSell
        {
            get { return GetValue(() => SelectSell); }
            set { SetValue(() => SelectSell, value); }
        }

        // 期权代码
        public string OptionCode { get; set; }

        //行情代码代码对
        public OAOptionTCode Tcode
        {
            get { return GetValue(() => Tcode); }
            set { SetValue(() => Tcode, value); }
        }

        // 总成交量
        public long TotalAmount
        {
            get { return GetValue(() => TotalAmount); }
            set
            {
                // After storing this leg's volume, writes the integer average of both legs to the
                // shared pair, e.g. call 7 and put 4 give 5; with Tcode set, a null COptionCode or
                // POptionCode makes this throw NullReferenceException.
                SetValue(() => TotalAmount, value);
                //call和put的平均值
                if (Tcode != null)
                {
                    Tcode.TotalAmount = (Tcode.COptionCode.TotalAmount + Tcode.POptionCode.TotalAmount) / 2;
                }
            }
        }

        // 期权名称
        public string OptionName { get; set; }

        // 市场代码
        public string MarketCode { get; set; }
        
        // 交易状态是否异常
        public bool IsAbnormalStatus { get; set; }

        // 最新价，当日最后一个成交价，期货当日盘后的结算价
        public decimal LastPrice { get; set; }

        // 买价
        public decimal BuyPrice { get; set; }

        // 卖价
        public decimal SellPrice { get; set; }

        // 买量
        public long BuyAmount { get; set; }

        // 卖量
        public long SellAmount { get; set; }

        // 投机买持有量
        public int BuyHoldAmount
        {
            get { return GetValue(() => BuyHoldAmount); }
            set 
            { 
                SetValue(() => BuyHoldAmount, value);
                // Keeps the display string as "buy/sell", e.g. 3 bought and 1 sold gives "3/1";
                // SellHoldAmount's setter does the same, so a change on either side refreshes it.
                HoldAmount = BuyHoldAmount.ToString() + "/" + SellHoldAmount.ToString();
            }
        }

        //投机卖持有量
        public int SellHoldAmount
        {
            get { return GetValue(() => SellHoldAmount); }
            set 
            { 
                SetValue(() => SellHoldAmount, value);
                HoldAmount = BuyHoldAmount.ToString() + "/" + SellHoldAmount.ToString();
            }

        }

        public string HoldAmount 
        {
            get { return GetValue(() => HoldAmount); }
            set { SetValue(() => HoldAmount, value); }
        }

        // 买挂单量
        public long BuyHangAmount {get;set;}

        //卖挂单量
        public long SellHangAmount { get; set; }

        // 昨收价，昨收交易日为前一个有成交的交易日，含节假日
        public double PreClose { get; set; }

        // 昨结算价
        public decimal PreSettlementPrice { get; set; }

        // 期权行权日
        public int ExpireDate { get; set; }

        // 最高价
        public double HighPrice { get; set; }

        // 最低价
        public double LowPrice { get; set; }

        public double Delta { get; set; }


        public double TimeValue { get; set; }

        public int OptionProperty
        {
            get { return GetValue(() => OptionProperty); }
            set
            {
                // Writes only when the value differs, so assigning the current value again skips
                // SetValue entirely.
                if (OptionProperty != value)
                {
                    SetValue(() => OptionProperty, value);
                }
            }
        }

        /// <summary>
        /// The loaders set 1 for calls and 2 for any other option type.
        /// </summary>
        public int CovType
        {
            get { return GetValue(() => CovType); }
            set { SetValue(() => CovType, value); }
        }

        #region option add

        public OptionType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public OptionStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }

        public double StrikePrice
        {
            get { return _strikePrice; }
            set { _strikePrice = value; }
        }

        public double AskIV
        {
            get { return _askIV; }
            set { _askIV = value; }
        }

        public double BidIV
        {
            get { return _bidIV; }
            set { _bidIV = value; }
        }

        public double TheoreticalIV
        {
            get { return _theoreticalIV; }
            set { _theoreticalIV = value; }
        }

        public double RiskFreeRate
        {
            get { return _riskFreeRate; }
            set { _riskFreeRate = value; }
        }

        public double ImpliedDividend
        {
            get { return _impliedDividend; }
            set { _impliedDividend = value; }
        }

        public double MaturityTime
        {
            get { return _maturityTime; }
            set { _maturityTime = value; }
        }

        public double TickSize
        {
            get { return _tickSize; }
            set { _tickSize = value; }
        }

        public IOptionCalc ItemCalculator
        {
            get { return _calculator; }
            set { _calculator = value; }
        }

        public OASubjectCode Underlying
        {
            get { return _underlying; }
            set { _underlying = value; }
        }

        /// <summary>
        /// Writable only from this class and derived classes.
        /// </summary>
        public ErrorType ErrorCode
        {
            get
            {
                return _errorType;
            }
            protected set
            {
                _errorType = value;
            }
        }

        public OAOptionExpiration OptionQuotation
        {
            get { return _optionQuotation; }
            set { _optionQuotation = value; }
        }

        #endregion

        public double UpLimitPrice
        {
            get;
            set;
        }

        public double DownLimitPrice
        {
            get;
            set;
        }

        public int PriceUnit
        {
            get;
            set;
        }

        private string _marketName;
        /// <summary>
        /// Filled by the loaders from the exchange type but private, so only this class can read
        /// it.
        /// </summary>
        private string MarketName
        {
            get { return _marketName; }
            set { _marketName = value; }
        }

        public string MarketType
        {
            get { return GetValue(() => MarketType); }
            set { SetValue(() => MarketType, value); }
        }

        public int Multiplier
        {
            get { return GetValue(() => Multiplier); }
            set { SetValue(() => Multiplier, value); }
        }

        public double UnderlyingPrice {
            get;
            set;
        }
        #endregion

        #region events
        /// <summary>
        /// 一波快照信息更新完成的通知
        /// </summary>
        public event OnOptionCodeUpdateEventHandler OnOptionCodeUpdate;


        #endregion

        /// <summary>
        /// Loads static contract data from a query response and fixes style, pricing model, tick
        /// size and maturity, so it must run before quotes are priced.
        /// </summary>
        public void ContractCode2OptionCode(ContractCodeQueryResponse contractCode, string strMarketCode,string marketType,int month)
        {
            this.OptionCode = contractCode.ContractCode;
            this.OptionName = contractCode.ContractCodeName;
            this.MarketName = contractCode.ExchangeType;
            this.MarketCode = strMarketCode;
            this.MarketType = marketType;
            // ExpireDate must be an 8-digit year-month-day number; int.Parse throws on a
            // non-numeric string.
            this.ExpireDate = int.Parse(contractCode.ExpireDate);
            this.StrikePrice = contractCode.StrikePrice;
            this.Multiplier = contractCode.Multiplier;
            this.Type = contractCode.OptionsType;

            this.CovType = this.Type == OptionType.Call ? 1 : 2;
            // Splits ExpireDate into year (/10000), month (/100 % 100) and day (% 100); the
            // DateTime constructor throws ArgumentOutOfRangeException for an impossible date,
            // which aborts the load.
            DateTime time = new DateTime(ExpireDate / 10000, ExpireDate / 100 % 100, ExpireDate % 100);

            // Only these two market codes are treated as European with the BSM model and PriceUnit
            // 4; every other code becomes American with BAW and PriceUnit 1.
            if (MarketCode == "50ETF" || MarketCode == "300ETF")
            {
                Style = OptionStyle.European;
                ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BSM));
                PriceUnit = 4;
            }
            else
            {
                Style = OptionStyle.American;
                ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BAW));
                PriceUnit = 1;
            }
            this.TickSize = contractCode.PriceTick;
            // Today's date is turned into a yyyyMMdd integer to match ExpireDate before counting
            // trading days up to it.
            int tradeDatCount = TradeDate.GetTradeDateNum(Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")), ExpireDate);
            // Adds one to a positive count; a zero or negative count falls back to a single day,
            // 1/245, so MaturityTime is always positive.
            MaturityTime = tradeDatCount > 0 ? (tradeDatCount + 1) / _daysOfYear : (1 / _daysOfYear);
        }

        /// <summary>
        /// Same load as ContractCode2OptionCode but from an OptionCodeItem, where the style comes
        /// from the item's OptionMode instead of the market code.
        /// </summary>
        public void OptionCodeItem2OptionCode(OptionCodeItem contractCode, string strMarketCode, string marketType,int month)
        {
            this.OptionCode = contractCode.OptionCode;
            this.OptionName = contractCode.ContractCode;

            this.MarketName = contractCode.ExchangeType;
            this.MarketCode = strMarketCode;
            this.MarketType = marketType;
            this.ExpireDate = contractCode.EndDate;
            this.StrikePrice = contractCode.ExercisePrice;

            this.Multiplier = contractCode.AmountPerHand;
            this.Type = contractCode.OptionType;

            this.CovType = this.Type == OptionType.Call ? 1 : 2;
            DateTime time = new DateTime(ExpireDate / 10000, ExpireDate / 100 % 100, ExpireDate % 100);

            this.Style = contractCode.OptionMode;
            this.TickSize = contractCode.PriceStep;

            if (contractCode.OptionMode == OptionStyle.European)
            {
                ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BSM));
                PriceUnit = 4;
                // European contracts override the item's PriceStep with a fixed 0.0001 tick;
                // American ones keep PriceStep.
                TickSize = 0.0001;
            }
            else
            {
                ItemCalculator.SetPricingModel(GetOptionCalc.GetOptionPricoing(PricingModel.BAW));
                PriceUnit = 1;
            }
            int tradeDatCount = TradeDate.GetTradeDateNum(Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")), ExpireDate);
            MaturityTime = tradeDatCount > 0 ? (tradeDatCount + 1) / _daysOfYear : (1 / _daysOfYear);
        }

        /// <summary>
        /// Refreshes prices, limits and volumes from one snapshot; a null snapshot leaves every
        /// field unchanged.
        /// </summary>
        public void UpdateSnapshot(QuoteSnapshot snapshot)
        {
            if (snapshot == null)
            {
                return;
            }
            this.LastPrice = (decimal)Convert.ToDouble(snapshot.LastPrice);
            lock(_lockPrice)
            {
                this.BuyPrice = snapshot.BuyPrice;
                this.SellPrice = snapshot.SellPrice;
            }
            // Marks the contract abnormal when the last price sits at or beyond either daily
            // limit, or when the status is one of the listed non-trading states; e.g. a last price
            // of 0.25 with an upper limit of 0.25 counts as abnormal.
            if (this.LastPrice >= snapshot.UpPrice
                || this.LastPrice <= snapshot.DownPrice
                || snapshot.TradeStatus == TradeStatus.ApplyNewStock
                || snapshot.TradeStatus == TradeStatus.ReFund
                || snapshot.TradeStatus == TradeStatus.ReFund
                || snapshot.TradeStatus == TradeStatus.Break
                || snapshot.TradeStatus == TradeStatus.Closed)
            {
                IsAbnormalStatus = true;
            }
            else
            {
                IsAbnormalStatus = false;
            }
            this.BuyAmount = (int)snapshot.BuySize;
            this.SellAmount = (int)snapshot.SellSize;
            // Goes through the TotalAmount setter, so the pair average on Tcode is refreshed here
            // too.
            this.TotalAmount = (long)snapshot.TotalAmount;
            this.PreClose = Convert.ToDouble(snapshot.PreClose);
            this.PreSettlementPrice = (decimal)Convert.ToDouble(snapshot.PreSettlementPrice);
            this.HighPrice = Convert.ToDouble(snapshot.HighPrice);
            this.LowPrice = Convert.ToDouble(snapshot.LowPrice);
	        // The limits are stored only after IsAbnormalStatus is decided, and that check uses
	        // the snapshot's own limits, not these fields.
	        this.UpLimitPrice = Convert.ToDouble(snapshot.UpPrice);
	        this.DownLimitPrice = Convert.ToDouble(snapshot.DownPrice);
            
        }

        /// <summary>
        /// Replaces the held quantity rather than adding to it; Buy sets the buy side, any other
        /// direction sets the sell side, and either setter rebuilds HoldAmount.
        /// </summary>
        public void UpdateHold(int nHold,EntrustBS bsDirection)
        {
            if (bsDirection == EntrustBS.Buy)
            {
                BuyHoldAmount = nHold;
            }
            else
            {
                SellHoldAmount = nHold;
            }
        }

        /// <summary>
        /// Adds diffAmount to the pending volume of the given side, so a negative value lowers it;
        /// directions other than Buy and Sell are ignored, unlike UpdateHold, which sends them to
        /// the sell side.
        /// </summary>
        public void UpdateHangAmount(int diffAmount,EntrustBS entrustBS)
        {
            if (entrustBS == EntrustBS.Buy)
            {
                BuyHangAmount = BuyHangAmount + diffAmount;
            }
            else if (EntrustBS.Sell == entrustBS)
            {
                SellHangAmount = SellHangAmount + diffAmount;
            }
        }
    }

}
