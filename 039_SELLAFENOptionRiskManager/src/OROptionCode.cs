/*
 * Models one listed option contract. It is filled from one of two contract descriptions, which set
 * expiry, strike, tick, pricing model and time to maturity. It then takes quote snapshots and
 * derives ask, bid, last and mid implied volatilities. A missing mid volatility is filled from
 * neighbouring strikes, and the call and put at one strike get a shared theoretical volatility.
 * Greeks and position risk follow from that. The usual order is a fill method, then
 * UpdateSnapshot, UpdateFirstIV, UpdateALL, UpdateHold and UpdateHoldRiskInfo. Sibling options are
 * reached through the Container's OptionManager.SelOptionClass.OptionCodes collection.
 */
using SELLAFEN.CalculateModule;
using IUV.Common.Models;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SELLAFEN.OptionRiskManager
{
    #region Model
    public class OROptionCode : Region
    {
        /// <summary>
        /// Raised at the end of every non-null snapshot update with the snapshot's trade status,
        /// after prices and volume are stored.
        /// </summary>
        public event OnSnapshotUpdateEventHandler OnSnapshotUpdate;

        #region Constructor

        public OROptionCode()
            : base()
        {
            // 245 trading days make one year, both for MaturityTime and for turning the
            // calculator's annual theta into a per-day figure.
            _daysOfYear = 245;
            // Tick size is divided by this before it goes to GetIV as its last argument, e.g. a
            // 0.2 tick becomes 0.0002.
            _accFactor = 1000;
            RiskFreeRate = 0.05;

            // Volatilities start as NaN so the neighbour search and mid calculation treat them as
            // unavailable until UpdateFirstIV computes them.
            LastIV = double.NaN;
            BidIV = double.NaN;
            AskIV = double.NaN;

            ItemCalculator = SELLAFEN.CalculateModule.GetOptionCalc.GetOptionItemCalc();
            MidIV = double.NaN;
            NullableMidIV = double.NaN;
            TheoreticalIV = double.NaN;
        }
        #endregion

        #region Method

        /// <summary>
        /// Fills the contract from a query response; the expiry string must be a yyyyMMdd number or
        /// int.Parse throws.
        /// </summary>
        public void ContractCode2OptionCode(ContractCodeQueryResponse contractCode, string strMarketCode, string marketType, int month)
        {
            this.OptionCode = contractCode.ContractCode;
            // CZCE contracts show the contract name, other exchanges the code itself.
            this.OptionName = (contractCode.ExchangeType == "CZCE" ? contractCode.ContractCodeName : contractCode.ContractCode);
            this.ExchangeType = contractCode.ExchangeType;
            this.MarketCode = strMarketCode;
            this.MarketType = marketType;
            this.ExpireDate = int.Parse(contractCode.ExpireDate);
            this.StrikePrice = contractCode.StrikePrice;
            this.Multiplier = contractCode.Multiplier;
            this.Type = contractCode.OptionsType;
            // Splits yyyyMMdd into year, month and day, e.g. 20240321 gives 2024, 3, 21; an
            // impossible date makes the DateTime constructor throw.
            DateTime expireDate1 = new DateTime(ExpireDate / 10000, ExpireDate / 100 % 100, ExpireDate % 100);
            // Contracts from this path are always marked American, yet they are priced with the
            // BSM model.
            this.Style = OptionStyle.American;
            this.ItemCalculator.SetPricingModel(SELLAFEN.CalculateModule.GetOptionCalc.GetOptionPricoing(SELLAFEN.CalculateModule.PricingModel.BSM));
            this.TickSize = contractCode.PriceTick;

            // Counts trading days from today's date to expiry with the TradeDate calendar.
            int nTotalday = TradeDate.GetTradeDateNum(Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")), ExpireDate);

            // An expired or same-day contract gets one day, 1/245; otherwise one day is added,
            // e.g. 20 days gives 21/245 ≈ 0.0857 years.
            this.MaturityTime = nTotalday <= 0 ? 1.0 / _daysOfYear : (nTotalday + 1.0) / _daysOfYear;
        }

        /// <summary>
        /// Same fill as ContractCode2OptionCode but from an option item, whose EndDate is already
        /// an integer and whose style comes from the item.
        /// </summary>
        public void OptionCodeItem2OptionCode(OptionCodeItem contractCode, string strMarketCode, string marketType, int month)
        {
            this.OptionCode = contractCode.OptionCode;
            this.OptionName = (contractCode.ExchangeType == "CZCE" ? contractCode.ContractCode : contractCode.OptionCode);
            this.ExchangeType = contractCode.ExchangeType;
            this.MarketCode = strMarketCode;
            this.MarketType = marketType;
            this.ExpireDate = contractCode.EndDate;
            this.StrikePrice = contractCode.ExercisePrice;
            this.Multiplier = contractCode.AmountPerHand;
            this.Type = contractCode.OptionType;
            DateTime expireDate1 = new DateTime(ExpireDate / 10000, ExpireDate / 100 % 100, ExpireDate % 100);
            this.Style = contractCode.OptionMode;
            this.TickSize = contractCode.PriceStep;

            // Both branches choose BSM; European contracts also replace the item's price step with
            // a fixed 0.0001 tick.
            if (contractCode.OptionMode == OptionStyle.European)
            {
                this.ItemCalculator.SetPricingModel(SELLAFEN.CalculateModule.GetOptionCalc.GetOptionPricoing(SELLAFEN.CalculateModule.PricingModel.BSM));
                this.TickSize = 0.0001;
            }
            else
            {
                this.ItemCalculator.SetPricingModel(SELLAFEN.CalculateModule.GetOptionCalc.GetOptionPricoing(SELLAFEN.CalculateModule.PricingModel.BSM));
            }
            int nTotalday = TradeDate.GetTradeDateNum(Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd")), ExpireDate);
            this.MaturityTime = nTotalday <= 0 ? 1.0 / _daysOfYear : (nTotalday + 1.0) / _daysOfYear;

        }
        /// <summary>
        /// 更新快照值
        /// </summary>
        /// <param name="snapshot"></param>
        public void UpdateSnapshot(QuoteSnapshot snapshot)
        {
            // A null snapshot changes nothing and raises no event.
            if (snapshot == null)
                return;

            // A zero last price keeps the previous one, so a snapshot with no trade does not erase
            // it; bid and ask are copied even when zero.
            if (0 != snapshot.LastPrice)
                this.LastPrice = (decimal)Convert.ToDouble(snapshot.LastPrice);

            this.BuyPrice = snapshot.BuyPrice;
            this.SellPrice = snapshot.SellPrice;
            this.TotalAmount = (long)snapshot.TotalAmount;

            OnSnapshotUpdate?.Invoke(this, snapshot.TradeStatus);
        }

        /// <summary>
        /// Computes ask, bid and last implied volatility from the stored prices, the underlying's
        /// last price and the current maturity, so UpdateSnapshot should run first.
        /// </summary>
        public void UpdateFirstIV(object o)
        {
            // Any exception ends the update silently, leaving whatever volatilities were already
            // assigned.
            try
            {
                AskIV = this.ItemCalculator.GetIV((double)this.SellPrice, Underlying.LastPrice, StrikePrice, RiskFreeRate, ImpliedDividend, MaturityTime, Type, this.TickSize / this._accFactor);
                BidIV = this.ItemCalculator.GetIV((double)this.BuyPrice, Underlying.LastPrice, StrikePrice, RiskFreeRate, ImpliedDividend, MaturityTime, Type, this.TickSize / this._accFactor);
                LastIV = this.ItemCalculator.GetIV((double)this.LastPrice, Underlying.LastPrice, StrikePrice, RiskFreeRate, ImpliedDividend, MaturityTime, Type, this.TickSize / this._accFactor);

                // A mid value needs both sides; NullableMidIV keeps only this option's own result,
                // which is what neighbours read.
                if (double.IsNaN(AskIV) || double.IsNaN(BidIV))
                {
                    NullableMidIV = double.NaN;
                }
                else
                {
                    NullableMidIV = (AskIV + BidIV) / 2;
                }

                MidIV = NullableMidIV;

                // With no own mid, the nearest strikes of the same type and maturity (within 1e-8
                // years) that have their own mid are used instead.
                if (double.IsNaN(MidIV))
                {
                    var commonParam = (Container as OptionRiskManager);

                    if (commonParam != null)
                    {
                        // The shared OptionCodes collection is locked so its values are copied
                        // while no other holder of this lock changes it.
                        lock (commonParam.OptionManager.SelOptionClass.OptionCodes)
                        {
                            if (commonParam.OptionManager.SelOptionClass != null)
                            {
                                var tl = commonParam.OptionManager.SelOptionClass.OptionCodes.Values.ToList<OROptionCode>();

                                // bl is the lowest strike above this one; br, from the same
                                // ascending order, is the highest strike below.
                                OROptionCode bl = tl.Where(m => m.StrikePrice > StrikePrice && Math.Abs(m.MaturityTime - MaturityTime) < 0.00000001
                                    && m.Type == Type && !double.IsNaN(m.NullableMidIV)).OrderBy(p => p.StrikePrice).FirstOrDefault();
                                OROptionCode br = tl.Where(m => m.StrikePrice < StrikePrice && Math.Abs(m.MaturityTime - MaturityTime) < 0.00000001
                                    && m.Type == Type && !double.IsNaN(m.NullableMidIV)).OrderBy(p => p.StrikePrice).LastOrDefault();

                                // Both neighbours give a linear interpolation, one neighbour gives
                                // its value flat, and none leaves MidIV as NaN.
                                if (bl != null && br != null)
                                {
                                    MidIV = ipInterplate(bl.NullableMidIV, br.NullableMidIV, bl.StrikePrice, br.StrikePrice, StrikePrice);
                                }
                                else if (bl == null && br != null)
                                {
                                    MidIV = br.NullableMidIV;
                                }
                                else if (bl != null && br == null)
                                {
                                    MidIV = bl.NullableMidIV;
                                }
                            }
                        }
                    }
                }

                // Finds the call and the put at this strike and maturity; the average of their
                // MidIV, NaN if either is NaN, becomes TheoreticalIV for both and for this option.
                var test = (Container as OptionRiskManager);

                if (test != null)
                {
                    var a1710 = test.OptionManager.SelOptionClass.OptionCodes.Values.ToList<OROptionCode>().Where(m => m.StrikePrice == StrikePrice && Math.Abs(m.MaturityTime - MaturityTime) < 0.00000001
                                    && m.Type == OptionType.Call).FirstOrDefault();
                    var a1709 = test.OptionManager.SelOptionClass.OptionCodes.Values.ToList<OROptionCode>().Where(m => m.StrikePrice == StrikePrice && Math.Abs(m.MaturityTime - MaturityTime) < 0.00000001
                                 && m.Type == OptionType.Put).FirstOrDefault();  

                    if(a1710 != null && a1709 != null)
                    {
                        var iv = (a1710.MidIV + a1709.MidIV) / 2;

                        a1710.TheoreticalIV = iv;
                        a1709.TheoreticalIV = iv;

                        TheoreticalIV = iv;
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Linear interpolation between (pi, pVi) and (pj, pVj) at pp, e.g. 0.30 at 110 and 0.20 at
        /// 90 give 0.20 + 0.10 × 10 / 20 = 0.25 at 100; bl and br always differ in strike, so pi −
        /// pj is not zero.
        /// </summary>
        double ipInterplate(double pVi, double pVj, double pi, double pj, double pp)
        {
            return pVj + (pVi - pVj) * (pp - pj) / (pi - pj);
        }

        /// <summary>
        /// Chooses the volatility set in the container's IVType; without an OptionRiskManager
        /// container TheoreticalIV is used.
        /// </summary>
        public void UpdateALL()
        {
            double dv = TheoreticalIV;//波动率

            var commonParam = (Container as OptionRiskManager);
            if (commonParam != null)
            {
                switch (commonParam.commonParam.IVType)
                {
                    case IVType.TheoreticalIV:
                        dv = TheoreticalIV;
                        break;
                    case IVType.Hv10:
                        // Historical volatilities are stored as percentages, e.g. 25 becomes 0.25.
                        dv = Underlying.HV10Value / 100;
                        break;
                    case IVType.Hv20:
                        dv = Underlying.HV20Value / 100;
                        break;
                    case IVType.Hv45:
                        dv = Underlying.HV45Value / 100;
                        break;
                    case IVType.Hv60:
                        dv = Underlying.HV60Value / 100;
                        break;
                    default:
                        dv = TheoreticalIV;
                        break;
                }
            }

            // A volatility at or below 1e-8 leaves all values unchanged; NaN does not meet this
            // comparison and continues to UpdateGreeks.
            if (dv <= 0.00000001)
                return;

            // Decimal places of the tick size set the rounding, e.g. "0.0001" gives 4; a tick such
            // as 5 has no point, IndexOf returns −1 and the whole string's length, 1, is used.
            int index = this.TickSize.ToString().IndexOf(".");
            int i32AccFact = this.TickSize.ToString().Substring(index + 1).Length;

            double UnderlyingPrice = (double)Underlying.LastPrice;

            // A negative result from UpdateGreeks marks every Greek and TheoreticalIV as NaN,
            // which later makes UpdateHoldRiskInfo report zero risk.
            if (this.ItemCalculator.UpdateGreeks(UnderlyingPrice, this.StrikePrice,
                this.RiskFreeRate, this.ImpliedDividend, dv, this.MaturityTime, Type) < 0)
            {
                this.Delta = double.NaN;
                this.Theta = double.NaN;
                this.Gamma = double.NaN;
                this.Vega = double.NaN;
                this.Rho = double.NaN;
                this.Volga = double.NaN;
                this.Vanna = double.NaN;
                this.Psi = double.NaN;
                this.TheoreticalIV = double.NaN;
            }
            else
            {
                this.Delta = this.ItemCalculator.Delta;
                // Annual theta is divided by 245 to give decay per trading day.
                this.Theta = this.ItemCalculator.Theta / this._daysOfYear;
                this.Gamma = this.ItemCalculator.Gamma;
                this.Vega = this.ItemCalculator.Vega;
                this.Rho = this.ItemCalculator.Rho;
                this.Volga = this.ItemCalculator.Vomma;
                this.Vanna = this.ItemCalculator.Vanna;
                this.Psi = this.ItemCalculator.Psi;
            }

            // Time value and theoretical price are rounded to the tick's decimals with midpoints
            // away from zero, and are computed even when the Greeks failed.
            TimeValue = Math.Round(this.ItemCalculator.GetTimeValue((double)LastPrice, UnderlyingPrice, StrikePrice, Type), i32AccFact, MidpointRounding.AwayFromZero);
            TheoreticValue = Math.Round(this.ItemCalculator.GetTheroeticalPrice(UnderlyingPrice, StrikePrice, RiskFreeRate, ImpliedDividend, dv, MaturityTime, Type, TickSize), i32AccFact, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Replaces, not adds to, the held amount; BUY sets the long side and any other direction
        /// the short side.
        /// </summary>
        public void UpdateHold(int nHold, EntrustBS bsDirection)
        {
            if (bsDirection == EntrustBS.BUY)
            {
                this.BuyHoldAmount = nHold;
            }
            else
            {
                this.SellHoldAmount = nHold;
            }
        }

        /// <summary>
        /// Net position is long minus short, e.g. 5 long and 2 short give 3. Each risk is zero when
        /// TheoreticalIV is negative or NaN or the Greek is NaN. Risks are scaled by option
        /// multiplier over underlying multiplier, so UpdateALL should run first.
        /// </summary>
        public void UpdateHoldRiskInfo()
        {
            int hold = this.BuyHoldAmount - this.SellHoldAmount;
            this.HoldDelta = (TheoreticalIV < 0 || double.IsNaN(TheoreticalIV) || double.IsNaN(Delta)) ? 0 : Delta * hold * this.Multiplier * 1.0 / Underlying.Multiplier;
            this.HoldTheta = (TheoreticalIV < 0 || double.IsNaN(TheoreticalIV) || double.IsNaN(Theta)) ? 0 : Theta * hold * this.Multiplier * 1.0 / Underlying.Multiplier;

            // Dividing and then multiplying by the underlying multiplier cancels, e.g. delta 0.5,
            // price 3000, net 3, multiplier 10 give 0.5 × 3000 × 3 × 10 × 0.01 = 450.
            this.HoldMoneyDelta = (TheoreticalIV < 0 || double.IsNaN(TheoreticalIV) || double.IsNaN(Delta)) ? 0 : Delta * Underlying.LastPrice * hold * this.Multiplier * 0.01 * 1.0 / Underlying.Multiplier * Underlying.Multiplier;
            // Vega is scaled by 0.01, a one-point move in volatility.
            this.HoldVega = (TheoreticalIV < 0 || double.IsNaN(TheoreticalIV) || double.IsNaN(Vega)) ? 0 : Vega * hold * this.Multiplier * 0.01 * 1.0 / Underlying.Multiplier;

            this.HoldGamma = (TheoreticalIV < 0 || double.IsNaN(TheoreticalIV) || double.IsNaN(Gamma)) ? 0 : Gamma * hold * this.Multiplier * 1.0 / Underlying.Multiplier;
            // Unlike the others, this ignores a NaN TheoreticalIV and the underlying multiplier,
            // e.g. gamma 0.001, multiplier 10, price 3000, net 3 give 0.5 × 0.001 × 10 × 9,000,000
            // × 0.0001 × 3 = 13.5.
            this.HoldMoneyGamma = (TheoreticalIV < 0 || double.IsNaN(Gamma)) ? 0 : 0.5 * Gamma * this.Multiplier * Underlying.LastPrice * Underlying.LastPrice * 0.0001 * hold;

            // Market values use the gross long and short amounts at the last price, not the net
            // position.
            this.ShortMarketValue = this.SellHoldAmount * this.Multiplier * (double)this.LastPrice;
            this.LongMarketValue = this.BuyHoldAmount * this.Multiplier * (double)this.LastPrice;

        }
        /// <summary>
        /// The container stored here is what UpdateFirstIV and UpdateALL cast to OptionRiskManager
        /// to reach siblings and settings.
        /// </summary>
        public override void SetContainer(IContainer container)
        {
            base.SetContainer(container);
        }
        #endregion

        #region Property

        public int OptionProperty { get; set; }

        public string OptionCode { get; set; }
        public string OptionName { get; set; }
        public string MarketCode { get; set; }
        public string MarketType { get; set; }
        private string ExchangeType { get; set; }
        public int ExpireDate { get; set; }
        public OptionType Type { get; set; }
        public OptionStyle Style { get; set; }
        public double StrikePrice { get; set; }
        [JsonIgnore]
        public OROptionTCode Tcode { get { return GetValue(() => Tcode); } set { SetValue(() => Tcode, value); } }
        /// <summary>
        /// Each change also refreshes the paired Tcode's volume as the average of its call and put
        /// volumes, which therefore must both be set whenever Tcode is.
        /// </summary>
        public long TotalAmount
        {
            get { return GetValue(() => TotalAmount); }
            set
            {
                SetValue(() => TotalAmount, value);
                if (this.Tcode != null)
                    this.Tcode.TotalAmount = (this.Tcode.COptionCode.TotalAmount + this.Tcode.POptionCode.TotalAmount) / 2;
            }
        }

        public double RiskFreeRate { get; set; }

        public double ImpliedDividend { get; set; }
        /// <summary>
        /// Years of 245 trading days, set only by the two fill methods.
        /// </summary>
        public double MaturityTime { get; set; }
        public double TickSize { get; set; }
        public ORSubjectCode Underlying { get; set; }
        [JsonIgnore]
        public OROptionExpiration OptionQuotation { get; set; }
        public int Multiplier { get; set; }
        [JsonIgnore]
        public SELLAFEN.CalculateModule.IOptionCalc ItemCalculator { get; set; }

        public decimal LastPrice { get; set; }
        public decimal BuyPrice { get; set; }
        public decimal SellPrice { get; set; }
        public double TheoreticalIV { get; set; }
        public double TheoreticalIV2 { get; set; }
        public double ATMVol { get; set; }
        public double Delta { get; set; }
        public double Delta2 { get; set; }
        public double Vega { get; set; }
        public double Gamma { get; set; }
        public double Theta { get; set; }
        public double Rho { get; set; }
        public double Vanna { get; set; }
        public double Volga { get; set; }
        public double Psi { get; set; }
        public double TheoreticValue { get; set; }
        public double TimeValue { get; set; }
        public double IntrinsicValue { get; set; }

        public double LastPayoff { get; set; }

        public double BidPayoff { get; set; }
        public double AskPayoff { get; set; }

        public double BidIV { get; set; }
        public double AskIV { get; set; }
        public double LastIV { get; set; }

        public double LastIV2 { get; set; }

        public int BuyHoldAmount { get; set; }
        public int SellHoldAmount { get; set; }

        public double ShortMarketValue { get; set; }

        public double LongMarketValue { get; set; }

        public double HoldDelta { get; set; }
        public double HoldTheta { get; set; }

        public double HoldMoneyDelta { get; set; }
        public double HoldGamma { get; set; }
        public double HoldMoneyGamma { get; set; }
        public double HoldVega { get; set; }

        /// <summary>
        /// MidIV may come from neighbours, while NullableMidIV stays NaN unless this option has
        /// both bid and ask volatility, so neighbour searches never build on interpolated values.
        /// </summary>
        public double MidIV { get { return GetValue(() => MidIV); } set { SetValue(() => MidIV, value); } }
        public double NullableMidIV { get { return GetValue(() => NullableMidIV); } set { SetValue(() => NullableMidIV, value); } }

        protected double _daysOfYear;
        public int _accFactor;
        #endregion
    }

    #endregion
}
