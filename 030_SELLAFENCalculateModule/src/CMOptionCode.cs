/*
 * Holds one option's quote state and the values derived from it: bid, ask and last prices, implied
 * volatilities, Greeks, and a 40-slot price ladder with an IV per slot. UpdateBySnapshot takes in
 * quotes, copies the prices and flags the owning expiration; when asked, it also nudges the IVs by
 * price change over Vega. UpdateFirstIV solves the ask, bid and last IVs through ItemCalculator
 * and fills a missing mid IV from neighbouring strikes of the same expiration. UpdateTheoIV then
 * chooses TheoreticalIV, which UpdateGeeks uses for the Greeks and theoretical price.
 * InitOfferInfo must run before UpdateOfferPriceInfos fills the ladder and UpdateOfferIVs adds its
 * IVs.
 */
using SELLAFEN;
using HSUCF.Log;
using IUV.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 計算模組 選擇權參數
    /// </summary>
    public class CMOptionCode
    {
        /// <summary>
        /// Sets only the two scale factors. Every other member starts at its type default, so
        /// OfferInfos, BidPrices and AskPrices stay null until InitOfferInfo runs, and Underlying
        /// must be assigned before UpdateFirstIV or UpdateGeeks is called, since both read its
        /// prices directly.
        /// </summary>
        public CMOptionCode()
        {
            // Divides the calculator's Theta in UpdateGeeks; for example, a Theta of -49 becomes
            // -0.2.
            this._daysOfYear = 245.0;
            // Divides TickSize to form the last argument of every GetIV call in UpdateFirstIV; a
            // TickSize of 0.5 passes 0.0005.
            this._accFactor = 1000;
        }

        /// <summary>
        /// UpdateBySnapshot compares this value, upper-cased, with the snapshot's ProdCode, so it
        /// must be non-null before the first snapshot arrives.
        /// </summary>
        public string OptionCode { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        public string IUVMarketCode { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        public HashSet<string> PubSubList { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// The latest snapshot accepted by UpdateBySnapshot; UpdateOfferPriceInfos reads its limit
        /// prices and its bid and offer depth lists.
        /// </summary>
        public QuoteSnapshot SnapShot { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// The snapshot before the current one, or the current one after the first update; its
        /// prices are the base for the price changes in UpdateBySnapshot.
        /// </summary>
        public QuoteSnapshot LastSnapShot { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// The underlying's last, buy and sell prices gate UpdateFirstIV and UpdateGeeks: if any is
        /// at or below 1E-08, both methods return without changing anything.
        /// </summary>
        public CMUnderlyingCode Underlying { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        public string UnderlyingCode { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        public int Multiplier { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 無風險利率
        /// </summary>
        public double RiskFreeRate { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 行使價
        /// </summary>
        public double StrikePrice { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 合約到期剩餘時間
        /// </summary>
        public int CalendarDaysRemaining { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Passed to the calculator as the time argument. UpdateFirstIV does nothing while it is
        /// below 1E-08, and the neighbour search there only keeps rows with an equal value.
        /// </summary>
        public double CalendarMaturityTime { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Selects the call or put leg in GetAtmCode and in the neighbour search of UpdateFirstIV,
        /// and is passed to every calculator call.
        /// </summary>
        public OptionType Type { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 選擇權類型
        /// </summary>
        public OptionStyle Style { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Overwritten by the dividend argument of each UpdateFirstIV run that passes its guards (0
        /// by default), then reused by UpdateGeeks.
        /// </summary>
        public double ImpliedDividend { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 前次標的價
        /// </summary>
        private double PrevUnderlyingPrice { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// PrevSellPrice, PrevBuyPrice, PrevLastPrice and PrevUnderlyingPrice keep the inputs of
        /// the last UpdateFirstIV run that got past its guards; the next run compares the new
        /// prices against them to decide which IVs to solve again.
        /// </summary>
        private double PrevSellPrice { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        private double PrevBuyPrice { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        private double PrevLastPrice { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 評價基準價
        /// </summary>
        public double LastPrice { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 委買
        /// </summary>
        public double BuyPrice { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 委賣
        /// </summary>
        public double SellPrice { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 內含價值
        /// </summary>
        public double InnerValue { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 時間價值
        /// </summary>
        public double TimeValue { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 合理價
        /// </summary>
        public double TheroeticalPrice { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 隱含波動率
        /// </summary>
        public double TheoreticalIV { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 成交價IV
        /// </summary>
        public double LastIV { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 中間價IV
        /// </summary>
        public double MidIV { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 可能是NaN的中間價IV
        /// </summary>
        public double NullableMidIV { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 賣檔IV
        /// </summary>
        public double AskIV { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        public double AskIV2 { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        public double AskIV3 { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        public double AskIV4 { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        public double AskIV5 { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 買檔IV
        /// </summary>
        public double BidIV { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        public double BidIV2 { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        public double BidIV3 { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        public double BidIV4 { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        public double BidIV5 { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 成交價價差
        /// </summary>
        public double LastPayoff { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 買檔價差
        /// </summary>
        public double BidPayoff { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 賣檔價差
        /// </summary>
        public double AskPayoff { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Delta值
        /// </summary>
        public double Delta { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Gamma值
        /// </summary>
        public double Gamma { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Vega值
        /// </summary>
        public double Vega { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Theta值
        /// </summary>
        public double Theta { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Rho值
        /// </summary>
        public double Rho { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Vanna值
        /// </summary>
        public double Vanna { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Vomma值
        /// </summary>
        public double Vomma { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Psi值
        /// </summary>
        public double Psi { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Speed值
        /// </summary>
        public double Speed { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Color值
        /// </summary>
        public double Color { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 價平價內
        /// </summary>
        public OptionMoneyness Moneyness { get; [MethodImpl(MethodImplOptions.NoInlining)]
        private set; }

        /// <summary>
        /// 工具
        /// </summary>
        public OptionItemCalc ItemCalculator { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// Sets the step of the synthetic ladder levels in UpdateOfferPriceInfos. Its decimal digit
        /// count sets the rounding in UpdateGeeks, and it is passed to GetIV (divided by
        /// _accFactor) and to GetTheroeticalPrice.
        /// </summary>
        public double TickSize { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// UpdateBySnapshot sets NeedCalc and NeedPublish on this object for every accepted
        /// snapshot, so it must be assigned before snapshots arrive; UpdateFirstIV takes its
        /// expiration as a separate argument.
        /// </summary>
        public CMOptionExpiration OptionExpiration { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 報價表資訊
        /// </summary>
        public List<CMOfferInfo> OfferInfos { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 漲停價
        /// </summary>
        public double UpLimitPrice { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 跌停價
        /// </summary>
        public double DownLimitPrice { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        /// <summary>
        /// 買檔價格陣列
        /// </summary>
        public List<double> BidPrices { get; [MethodImpl(MethodImplOptions.NoInlining)]
        private set; }

        /// <summary>
        /// 賣檔價格陣列
        /// </summary>
        public List<double> AskPrices { get; [MethodImpl(MethodImplOptions.NoInlining)]
        private set; }

        /// <summary>
        /// 設置虛平實值
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetMoneyness(OptionMoneyness mn)
        {
            this.Moneyness = mn;
        }

        protected double _daysOfYear;

        protected int _accFactor;

        /// <summary>
        /// Replaced only through SetAtmInfo. GetAtmIV and GetAtmCode fall back to 0 and "" while it
        /// is unset.
        /// </summary>
        private CMContractAtmCode AtmInfo { get; [MethodImpl(MethodImplOptions.NoInlining)]
        set; }

        #region 方法
        /// <summary>
		/// 設置平值
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetAtmInfo(CMContractAtmCode newAtm)
        {
            // A null argument is ignored, so once an ATM record is set this method can only swap
            // it for another one, never clear it.
            if (newAtm != null)
            {
                this.AtmInfo = newAtm;
            }
        }
        /// <summary>
		/// 取得平值隱波
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetAtmIV()
        {
            if (this.AtmInfo != null)
            {
                return this.AtmInfo.AtmIV;
            }
            else
            {
                // 0.0 means no ATM data, which callers cannot tell apart from an ATM IV that is
                // really zero.
                return 0.0;
            }
        }

        /// <summary>
		/// 取得平值代碼 call取call，put取put
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetAtmCode()
        {
            // A Call reads the call leg of the ATM pair, and any other Type reads the put leg. A
            // missing AtmInfo, ATMOptionTCode or leg gives "" instead of an exception.
            try
            {
                if (this.AtmInfo != null && this.AtmInfo.ATMOptionTCode != null)
                {
                    if (this.Type == OptionType.Call)
                    {
                        if (this.AtmInfo.ATMOptionTCode.COptionCode != null)
                        {
                            return this.AtmInfo.ATMOptionTCode.COptionCode.OptionCode.ToString();
                        }
                        return "";
                    }
                    else
                    {
                        if (this.AtmInfo.ATMOptionTCode.POptionCode != null)
                        {
                            return this.AtmInfo.ATMOptionTCode.POptionCode.OptionCode.ToString();
                        }
                        return "";
                    }
                }
                return "";
            }
            catch (Exception ex)
            {
                // The exception is logged without its details and then passed on to the caller.
                CMLog.Logering(HSLogLevel.Error, "GetAtmCode ERR:", null);
                throw ex;
            }
        }

        /// <summary>
        /// The eight predicates below serve the mid-IV fallback in UpdateFirstIV. The SameMaturity
        /// ones keep rows on the higher or lower strike side whose put leg has this option's
        /// CalendarMaturityTime. The MidIV ones keep rows on that side whose call or put leg has a
        /// non-NaN NullableMidIV. A row with a null leg that gets tested would throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsHigherStrikeSameMaturityForCall(CMOptionTCodeInfo d)
        {
            return d.StrikePrice > this.StrikePrice && d.POptionCode.CalendarMaturityTime == this.CalendarMaturityTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsHigherStrikeWithCallMidIV(CMOptionTCodeInfo d)
        {
            return d.StrikePrice > this.StrikePrice && !double.IsNaN(d.COptionCode.NullableMidIV);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsLowerStrikeSameMaturityForCall(CMOptionTCodeInfo d)
        {
            return d.StrikePrice < this.StrikePrice && d.POptionCode.CalendarMaturityTime == this.CalendarMaturityTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsLowerStrikeWithCallMidIV(CMOptionTCodeInfo d)
        {
            return d.StrikePrice < this.StrikePrice && !double.IsNaN(d.COptionCode.NullableMidIV);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsHigherStrikeSameMaturityForPut(CMOptionTCodeInfo d)
        {
            return d.StrikePrice > this.StrikePrice && d.POptionCode.CalendarMaturityTime == this.CalendarMaturityTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsHigherStrikeWithPutMidIV(CMOptionTCodeInfo d)
        {
            return d.StrikePrice > this.StrikePrice && !double.IsNaN(d.POptionCode.NullableMidIV);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsLowerStrikeSameMaturityForPut(CMOptionTCodeInfo d)
        {
            return d.StrikePrice < this.StrikePrice && d.POptionCode.CalendarMaturityTime == this.CalendarMaturityTime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsLowerStrikeWithPutMidIV(CMOptionTCodeInfo d)
        {
            return d.StrikePrice < this.StrikePrice && !double.IsNaN(d.POptionCode.NullableMidIV);
        }

        /// <summary>
        ///  更新初步隱波
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateFirstIV(object obj, CMOptionExpiration expiration, double dividend = 0.0)
        {
            // Without a calculator nothing can be solved, so every IV and every Prev field is left
            // as it was.
            if (this.ItemCalculator == null)
            {
                return;
            }
            // A missing underlying quote ends the run before the dividend or the Prev fields are
            // touched.
            if (this.Underlying.LastPrice <= 1E-08 || this.Underlying.BuyPrice <= 1E-08 || this.Underlying.SellPrice <= 1E-08)
            {
                return;
            }
            // Once the time to maturity is below 1E-08, the previous IVs remain and the dividend
            // argument is not stored.
            if (this.CalendarMaturityTime < 1E-08)
            {
                return;
            }
            // Stored before the solves, so the GetIV calls here and the later UpdateGeeks use the
            // same dividend.
            this.ImpliedDividend = dividend;
            // The underlying's last price is the spot passed to every GetIV call below and is
            // saved as PrevUnderlyingPrice.
            double d = (double)this.Underlying?.LastPrice;
            // True when the spot is unchanged or higher than on the last run, and also on the
            // first run, when PrevUnderlyingPrice is still 0. Previous 100 and now 100.5 gives
            // -0.5 < 1E-08, so all three IVs are solved; previous 100 and now 99.5 gives 0.5 and
            // takes the else branch.
            if (this.PrevUnderlyingPrice - d < 1E-08)
            {
                // A side with no price (at or below 1E-08) gets NaN instead of a calculator
                // result, and that NaN later makes NullableMidIV NaN.
                this.AskIV = ((this.SellPrice <= 1E-08) ? double.NaN : (1.0 * this.ItemCalculator.GetIV(this.SellPrice, d, this.StrikePrice, this.RiskFreeRate, this.ImpliedDividend, this.CalendarMaturityTime, this.Type, this.TickSize / (double)this._accFactor)));
                this.BidIV = ((this.BuyPrice <= 1E-08) ? double.NaN : (1.0 * this.ItemCalculator.GetIV(this.BuyPrice, d, this.StrikePrice, this.RiskFreeRate, this.ImpliedDividend, this.CalendarMaturityTime, this.Type, this.TickSize / (double)this._accFactor)));
                this.LastIV = ((this.LastPrice <= 1E-08) ? double.NaN : (1.0 * this.ItemCalculator.GetIV(this.LastPrice, d, this.StrikePrice, this.RiskFreeRate, this.ImpliedDividend, this.CalendarMaturityTime, this.Type, this.TickSize / (double)this._accFactor)));
            }
            else
            {
                // In this branch each IV is solved again only if its own price is unchanged or
                // higher than last time, using the same difference test. Previous sell 2.0 and now
                // 1.8 gives 0.2, so AskIV keeps its old value.
                if (this.SellPrice - this.PrevSellPrice < 1E-08)
                {
                    this.AskIV = ((this.SellPrice < 1E-08) ? double.NaN : (1.0 * this.ItemCalculator.GetIV(this.SellPrice, d, this.StrikePrice, this.RiskFreeRate, this.ImpliedDividend, this.CalendarMaturityTime, this.Type, this.TickSize / (double)this._accFactor)));
                }
                if (this.BuyPrice - this.PrevBuyPrice < 1E-08)
                {
                    this.BidIV = ((this.BuyPrice < 1E-08) ? double.NaN : (1.0 * this.ItemCalculator.GetIV(this.BuyPrice, d, this.StrikePrice, this.RiskFreeRate, this.ImpliedDividend, this.CalendarMaturityTime, this.Type, this.TickSize / (double)this._accFactor)));
                }
                if (this.LastPrice - this.PrevLastPrice < 1E-08)
                {
                    this.LastIV = ((this.LastPrice < 1E-08) ? double.NaN : (1.0 * this.ItemCalculator.GetIV(this.LastPrice, d, this.StrikePrice, this.RiskFreeRate, this.ImpliedDividend, this.CalendarMaturityTime, this.Type, this.TickSize / (double)this._accFactor)));
                }
            }
            // The Prev fields are saved only here, so a run that stops at one of the guards leaves
            // the comparison base where it was.
            this.PrevUnderlyingPrice = d;
            this.PrevSellPrice = this.SellPrice;
            this.PrevBuyPrice = this.BuyPrice;
            this.PrevLastPrice = this.LastPrice;
            // NullableMidIV is the plain average of ask and bid IV, or NaN if either is NaN.
            // Neighbours read this field rather than MidIV, so an interpolated MidIV never feeds
            // another strike's interpolation.
            if (double.IsNaN(this.AskIV) || double.IsNaN(this.BidIV))
            {
                this.NullableMidIV = double.NaN;
            }
            else
            {
                this.NullableMidIV = (this.AskIV + this.BidIV) / 2.0;
            }
            // MidIV starts equal to NullableMidIV and is replaced below only when it is NaN and an
            // expiration was passed in.
            this.MidIV = this.NullableMidIV;
            if (double.IsNaN(this.MidIV) && expiration != null)
            {
                CMOptionCode left;
                CMOptionCode cmoptionCode;
                // The expiration object is locked while its OptionTCodes are copied and filtered,
                // which serialises the search with other code locking the same object. The chosen
                // neighbours' IVs are read after the lock is released.
                lock (expiration)
                {
                    CMOptionTCodeInfo cmoptionTCodeInfo;
                    CMOptionTCodeInfo cmoptionTCodeInfo2;
                    if (this.Type == OptionType.Call)
                    {
                        // The nearest higher strike with a mid IV is the lowest strike above this
                        // one that passes both filters, and the next line takes the highest strike
                        // below. left holds the higher-strike neighbour and cmoptionCode the
                        // lower-strike one.
                        cmoptionTCodeInfo = expiration.OptionTCodes.ToList<CMOptionTCodeInfo>().Where(new Func<CMOptionTCodeInfo, bool>(this.IsHigherStrikeSameMaturityForCall)).ToList<CMOptionTCodeInfo>().OrderBy((CMOptionTCodeInfo q) => q.StrikePrice).Where(new Func<CMOptionTCodeInfo, bool>(this.IsHigherStrikeWithCallMidIV)).FirstOrDefault<CMOptionTCodeInfo>();
                        cmoptionTCodeInfo2 = expiration.OptionTCodes.ToList<CMOptionTCodeInfo>().Where(new Func<CMOptionTCodeInfo, bool>(this.IsLowerStrikeSameMaturityForCall)).ToList<CMOptionTCodeInfo>().OrderByDescending((CMOptionTCodeInfo q) => q.StrikePrice).Where(new Func<CMOptionTCodeInfo, bool>(this.IsLowerStrikeWithCallMidIV)).FirstOrDefault<CMOptionTCodeInfo>();
                        left = (cmoptionTCodeInfo != null) ? cmoptionTCodeInfo.COptionCode : null;
                        cmoptionCode = (cmoptionTCodeInfo2 != null) ? cmoptionTCodeInfo2.COptionCode : null;
                    }
                    else
                    {
                        // Same search for a put, with both neighbours taken from the put legs.
                        cmoptionTCodeInfo = expiration.OptionTCodes.ToList<CMOptionTCodeInfo>().Where(new Func<CMOptionTCodeInfo, bool>(this.IsHigherStrikeSameMaturityForPut)).ToList<CMOptionTCodeInfo>().OrderBy((CMOptionTCodeInfo q) => q.StrikePrice).Where(new Func<CMOptionTCodeInfo, bool>(this.IsHigherStrikeWithPutMidIV)).FirstOrDefault<CMOptionTCodeInfo>();
                        cmoptionTCodeInfo2 = expiration.OptionTCodes.ToList<CMOptionTCodeInfo>().Where(new Func<CMOptionTCodeInfo, bool>(this.IsLowerStrikeSameMaturityForPut)).ToList<CMOptionTCodeInfo>().OrderByDescending((CMOptionTCodeInfo q) => q.StrikePrice).Where(new Func<CMOptionTCodeInfo, bool>(this.IsLowerStrikeWithPutMidIV)).FirstOrDefault<CMOptionTCodeInfo>();
                        left = (cmoptionTCodeInfo != null) ? cmoptionTCodeInfo.POptionCode : null;
                        cmoptionCode = (cmoptionTCodeInfo2 != null) ? cmoptionTCodeInfo2.POptionCode : null;
                    }
                }
                // With neighbours on both sides, MidIV is interpolated linearly by strike; both
                // IVs come from NullableMidIV, which the filters require to be non-NaN.
                if (left != null && cmoptionCode != null)
                {
                    this.MidIV = this.InterpolateIV(left.NullableMidIV, cmoptionCode.NullableMidIV, left.StrikePrice, cmoptionCode.StrikePrice, this.StrikePrice);
                    return;
                }
                // With a neighbour on only one side, that neighbour's mid IV is copied flat. With
                // none, MidIV stays NaN.
                if (left == null && cmoptionCode != null)
                {
                    this.MidIV = cmoptionCode.NullableMidIV;
                    return;
                }
                if (left != null && cmoptionCode == null)
                {
                    this.MidIV = left.NullableMidIV;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double InterpolateIV(double targetIV, double targetIV2, double strikePrice, double strikePrice2, double strikePriceTarget)
        {
            // Linear interpolation between two strikes. IVs 0.30 at 110 and 0.20 at 90, with
            // target 105, give 0.20 + 0.10 × 15 / 20 = 0.275. The two strikes come from opposite
            // sides of the target, so the divisor is never zero.
            return targetIV2 + (targetIV - targetIV2) * (strikePriceTarget - strikePrice2) / (strikePrice - strikePrice2);
        }
        /// <summary>
        /// 取得合理報價
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetAppropriatePrice(double lastPrice, double BidPrice, double AskPrice)
        {
            double result = 0.0;
            // With neither bid nor ask, the last price is returned as it is, even when it is 0.
            if (BidPrice <= 1E-08 && AskPrice <= 1E-08)
            {
                return lastPrice;
            }
            // With no last price, the result is the mean of bid and ask. A missing side counts as
            // its own value, so bid 0 and ask 10 gives 5.
            if (lastPrice <= 1E-08)
            {
                return (BidPrice + AskPrice) / 2.0;
            }
            // A last price outside the bid–ask range is replaced by the midpoint, otherwise it is
            // kept. Bid 9.8, ask 10.2 and last 10.5 give 10.0; last 10.1 stays 10.1.
            if (lastPrice > AskPrice || lastPrice < BidPrice || lastPrice <= 1E-08)
            {
                result = (BidPrice + AskPrice) / 2.0;
            }
            else
            {
                result = lastPrice;
            }
            return result;
        }

        /// <summary>
        /// 更新Option GreeksGamma等等
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateGeeks()
        {
            // The spot for the Greeks is the underlying's price from GetAppropriatePrice, not its
            // raw last price. It is worked out before the guards below, which return when any
            // underlying price is at or below 1E-08.
            double lastPrice = this.GetAppropriatePrice(this.Underlying.LastPrice, this.Underlying.BuyPrice, this.Underlying.SellPrice);
            if (this.ItemCalculator == null)
            {
                return;
            }
            if (this.Underlying.LastPrice <= 1E-08 || this.Underlying.BuyPrice <= 1E-08 || this.Underlying.SellPrice <= 1E-08)
            {
                return;
            }
            // tickDecimals is the count of characters after the '.' in TickSize's string form, so
            // 0.05 gives 2. A whole TickSize has no '.', IndexOf returns -1, and the whole string
            // is counted: 5 gives 1, 10 gives 2.
            int startIndex = this.TickSize.ToString().IndexOf(".");
            int tickDecimals = this.TickSize.ToString().Substring(startIndex + 1).Length;
            double greeksResult = 0.0;
            if (!double.IsNaN(this.TheoreticalIV))
            {
                // Gets the appropriate spot and TheoreticalIV; the Greek values themselves are
                // read back from the calculator's properties below.
                greeksResult = this.ItemCalculator.UpdateGreeks(lastPrice, this.StrikePrice, this.RiskFreeRate, this.ImpliedDividend, this.TheoreticalIV, this.CalendarMaturityTime, this.Type);
            }
            // A negative return from UpdateGreeks marks a failed calculation, and the Greeks
            // listed here are set to NaN. When TheoreticalIV is NaN, greeksResult stays 0 and the
            // calculator's current values are copied.
            if (greeksResult < 0.0)
            {
                this.Delta = double.NaN;
                this.Theta = double.NaN;
                this.Gamma = double.NaN;
                this.Vega = double.NaN;
                this.Rho = double.NaN;
                this.Vomma = double.NaN;
                this.Vanna = double.NaN;
                this.Psi = double.NaN;
                this.Speed = double.NaN;
            }
            else
            {
                // Theta is divided by _daysOfYear, and Vega and Rho are multiplied by 0.01. A Vega
                // of 12.5 becomes 0.125, which is the Vega that GetIVChangeByPriceChange later
                // divides by.
                this.Delta = this.ItemCalculator.Delta;
                this.Theta = this.ItemCalculator.Theta / this._daysOfYear;
                this.Gamma = this.ItemCalculator.Gamma;
                this.Vega = this.ItemCalculator.Vega * 0.01;
                this.Rho = this.ItemCalculator.Rho * 0.01;
                this.Vomma = this.ItemCalculator.Vomma;
                this.Vanna = this.ItemCalculator.Vanna;
                this.Psi = this.ItemCalculator.Psi;
                this.Speed = this.ItemCalculator.Speed;
            }
            // The calculator gets the option's last price and the spot. The result is rounded to
            // tickDecimals places with halves going away from zero, the same as TheroeticalPrice
            // below.
            this.TimeValue = Math.Round(this.ItemCalculator.GetTimeValue(this.LastPrice, lastPrice, this.StrikePrice, this.Type), tickDecimals, MidpointRounding.AwayFromZero);
            this.InnerValue = this.ItemCalculator.GetInnerValue(lastPrice, this.StrikePrice, this.Type);
            // Each payoff is intrinsic value minus one of the option's own prices; intrinsic 5
            // with ask 6.2 gives an AskPayoff of -1.2. A side with no price leaves the full
            // intrinsic value.
            this.LastPayoff = this.InnerValue - this.LastPrice;
            this.BidPayoff = this.InnerValue - this.BuyPrice;
            this.AskPayoff = this.InnerValue - this.SellPrice;
            // The calculator's theoretical price is used only for a usable TheoreticalIV. A zero
            // or NaN IV falls back to the option's LastPrice, which may itself be 0.
            if (this.TheoreticalIV != 0.0 && !double.IsNaN(this.TheoreticalIV))
            {
                this.TheroeticalPrice = Math.Round(this.ItemCalculator.GetTheroeticalPrice(lastPrice, this.StrikePrice, this.RiskFreeRate, this.ImpliedDividend, this.TheoreticalIV, this.CalendarMaturityTime, this.Type, this.TickSize), tickDecimals, MidpointRounding.AwayFromZero);
                return;
            }
            this.TheroeticalPrice = this.LastPrice;
        }

        /// <summary>
		/// 初始化OfferInfo
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitOfferInfo()
        {
            // Replaces both price lists and the ladder with fresh ones, dropping earlier levels
            // and IVs. UpdateOfferPriceInfos and UpdateOfferIVs index into them, so this must run
            // first.
            this.BidPrices = new List<double>();
            this.AskPrices = new List<double>();
            // Forty entries in index order: B_LP_1..B_LP_20 with OfferNo -20..-1 at indices 0–19,
            // then S_LP_1..S_LP_20 with OfferNo 1..20 at indices 20–39. Each IV starts as NaN.
            // Which side's data ends up in each index is decided by UpdateOfferPriceInfos and
            // UpdateOfferIVs.
            this.OfferInfos = new List<CMOfferInfo>
            {
                new CMOfferInfo
                {
                    OfferName = "B_LP_1",
                    OfferNo = -20,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_2",
                    OfferNo = -19,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_3",
                    OfferNo = -18,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_4",
                    OfferNo = -17,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_5",
                    OfferNo = -16,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_6",
                    OfferNo = -15,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_7",
                    OfferNo = -14,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_8",
                    OfferNo = -13,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_9",
                    OfferNo = -12,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_10",
                    OfferNo = -11,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_11",
                    OfferNo = -10,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_12",
                    OfferNo = -9,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_13",
                    OfferNo = -8,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_14",
                    OfferNo = -7,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_15",
                    OfferNo = -6,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_16",
                    OfferNo = -5,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_17",
                    OfferNo = -4,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_18",
                    OfferNo = -3,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_19",
                    OfferNo = -2,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "B_LP_20",
                    OfferNo = -1,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_1",
                    OfferNo = 1,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_2",
                    OfferNo = 2,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_3",
                    OfferNo = 3,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_4",
                    OfferNo = 4,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_5",
                    OfferNo = 5,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_6",
                    OfferNo = 6,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_7",
                    OfferNo = 7,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_8",
                    OfferNo = 8,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_9",
                    OfferNo = 9,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_10",
                    OfferNo = 10,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_11",
                    OfferNo = 11,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_12",
                    OfferNo = 12,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_13",
                    OfferNo = 13,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_14",
                    OfferNo = 14,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_15",
                    OfferNo = 15,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_16",
                    OfferNo = 16,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_17",
                    OfferNo = 17,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_18",
                    OfferNo = 18,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_19",
                    OfferNo = 19,
                    IV = double.NaN
                },
                new CMOfferInfo
                {
                    OfferName = "S_LP_20",
                    OfferNo = 20,
                    IV = double.NaN
                }
            };
            // Adds one zero per level, 40 / 2 = 20 entries in each list. Index 0 is the best
            // level, and the fill methods assign by index and never add entries.
            for (int i = 0; i < this.OfferInfos.Count<CMOfferInfo>() / 2; i++)
            {
                this.BidPrices.Add(0.0);
                this.AskPrices.Add(0.0);
            }
        }

        /// <summary>
		/// 更新委託價格
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateOfferPriceInfos()
        {
            // Without a snapshot or either depth list, nothing changes, including the limit
            // prices.
            if (this.SnapShot != null && this.SnapShot.BidInfos != null && this.SnapShot.OfferInfos != null)
            {
                this.UpLimitPrice = (double)this.SnapShot.UpPrice;
                this.DownLimitPrice = (double)this.SnapShot.DownPrice;
                // midIndex is the ladder midpoint (20). Bid levels are written from index 20 upwards
                // and ask levels from index 19 downwards, so the best bid and the best ask meet at
                // the centre.
                int midIndex = this.OfferInfos.Count<CMOfferInfo>() / 2;
                int level = 0;
                double downLimitPrice = this.DownLimitPrice;
                // Bid depth is copied until the first non-positive price. downLimitPrice follows
                // the last price written: it ends at the lowest real bid, or stays at
                // DownLimitPrice when there are no bids. More than 20 positive levels would index
                // past the ladder and BidPrices and throw.
                foreach (BidOfferInfo bidOfferInfo in this.SnapShot.BidInfos)
                {
                    if (bidOfferInfo.Price <= decimal.Zero)
                    {
                        break;
                    }
                    this.OfferInfos[midIndex + level].Price = decimal.ToDouble(bidOfferInfo.Price);
                    this.OfferInfos[midIndex + level].Amount = new long?(bidOfferInfo.Amount);
                    downLimitPrice = decimal.ToDouble(bidOfferInfo.Price);
                    this.BidPrices[level] = downLimitPrice;
                    level++;
                }
                // The remaining bid slots get synthetic levels one tick apart with Amount 0, as
                // long as they stay at or above DownLimitPrice; the rest are cleared. Last real
                // bid 10.0 at level 2, tick 0.5 and down limit 9.0 give levels 3 and 4 at 9.5 and
                // 9.0, and level 5 onward empty. With no real bids, the start is already below the
                // limit, so all 20 slots are cleared.
                downLimitPrice -= this.TickSize;
                for (int i = midIndex + level; i < midIndex * 2; i++)
                {
                    if (downLimitPrice >= this.DownLimitPrice)
                    {
                        this.OfferInfos[i].Price = downLimitPrice;
                        this.OfferInfos[i].Amount = new long?(0L);
                        this.BidPrices[level] = downLimitPrice;
                        downLimitPrice -= this.TickSize;
                    }
                    else
                    {
                        this.BidPrices[level] = 0.0;
                        this.OfferInfos[i].Price = default(double?);
                        this.OfferInfos[i].Amount = default(long?);
                    }
                    level++;
                }
                // Moving midIndex to 19 puts ask level 0 just below the first bid slot, and the
                // running price now starts from UpLimitPrice.
                midIndex--;
                downLimitPrice = this.UpLimitPrice;
                level = 0;
                // Ask depth is written downwards from index 19 until the first non-positive price,
                // with AskPrices indexed by level from 0.
                foreach (BidOfferInfo bidOfferInfo2 in this.SnapShot.OfferInfos)
                {
                    if (bidOfferInfo2.Price <= decimal.Zero)
                    {
                        break;
                    }
                    this.OfferInfos[midIndex - level].Price = decimal.ToDouble(bidOfferInfo2.Price);
                    this.OfferInfos[midIndex - level].Amount = new long?(bidOfferInfo2.Amount);
                    downLimitPrice = decimal.ToDouble(bidOfferInfo2.Price);
                    this.AskPrices[level] = downLimitPrice;
                    level++;
                }
                // Synthetic asks climb one tick at a time above the last real ask while they stay
                // at or below UpLimitPrice. The loop covers exactly 20 − level slots down to index
                // 0. With no real asks, the start is UpLimitPrice plus a tick, so every ask slot
                // is cleared.
                downLimitPrice += this.TickSize;
                for (int j = midIndex - level; j >= 0; j--)
                {
                    if (downLimitPrice <= this.UpLimitPrice)
                    {
                        this.OfferInfos[j].Price = downLimitPrice;
                        this.OfferInfos[j].Amount = new long?(0L);
                        this.AskPrices[level] = downLimitPrice;
                        downLimitPrice += this.TickSize;
                    }
                    else
                    {
                        this.AskPrices[level] = 0.0;
                        this.OfferInfos[j].Price = default(double?);
                        this.OfferInfos[j].Amount = default(long?);
                    }
                    level++;
                }
            }
        }

        /// <summary>
		/// 更新OfferIV
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateOfferIVs()
        {
            // Without a calculator the ladder IVs keep their previous values.
            if (this.ItemCalculator != null)
            {
                // GetOtherIVs receives each side's price list together with that side's top IV.
                List<double> askLevelIVs = this.ItemCalculator.GetOtherIVs(this.AskPrices, this.AskIV);
                List<double> bidLevelIVs = this.ItemCalculator.GetOtherIVs(this.BidPrices, this.BidIV);
                // Ask result i goes to ladder index 19 − i and bid result i to 20 + i, matching
                // where UpdateOfferPriceInfos put the prices. Slots beyond a shorter result list
                // get NaN.
                int midIndex = this.OfferInfos.Count / 2;
                for (int i = 0; i < midIndex; i++)
                {
                    if (i < askLevelIVs.Count)
                    {
                        // Scaled by 100 and capped at 200: 0.35 becomes 35 and 2.5 becomes 200. A
                        // NaN result fails the comparison and stays NaN.
                        double askLevelIV = askLevelIVs[i] * 100.0;
                        if (askLevelIV > 200.0)
                        {
                            askLevelIV = 200.0;
                        }
                        this.OfferInfos[midIndex - 1 - i].IV = askLevelIV;
                    }
                    else
                    {
                        this.OfferInfos[midIndex - 1 - i].IV = double.NaN;
                    }
                    if (i < bidLevelIVs.Count)
                    {
                        double bidLevelIV = bidLevelIVs[i] * 100.0;
                        if (bidLevelIV > 200.0)
                        {
                            bidLevelIV = 200.0;
                        }
                        this.OfferInfos[midIndex + i].IV = bidLevelIV;
                    }
                    else
                    {
                        this.OfferInfos[midIndex + i].IV = double.NaN;
                    }
                }
            }
        }

        /// <summary>
		/// 最後取得理論波動度(隱波)
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateTheoIV()
        {
            // Both candidates start as NaN, and an IV of exactly 0 counts as missing, the same as
            // NaN.
            double lastPriceIV = double.NaN;
            double midIV = double.NaN;
            if (this.LastIV != 0.0 && !double.IsNaN(this.LastIV))
            {
                lastPriceIV = this.LastIV;
            }
            // The mid candidate needs both sides present and non-zero. It is recomputed here from
            // BidIV and AskIV, so it can differ from MidIV after interpolation.
            if(this.BidIV != 0.0 && this.AskIV != 0.0 && !double.IsNaN(this.BidIV) && !double.IsNaN(this.AskIV))
            {
                midIV = (this.BidIV + this.AskIV) / 2.0;
            }
            // When both candidates exist, the one closer to the current TheoreticalIV wins, and
            // ties go to the mid. Current 0.25, last 0.27 and mid 0.22 give differences 0.02 and
            // 0.03, so the last-price IV is chosen. If TheoreticalIV is NaN, both comparisons are
            // false and the mid wins.
            if (!double.IsNaN(lastPriceIV) && !double.IsNaN(midIV))
            {
                if (Math.Abs(lastPriceIV - this.TheoreticalIV) < Math.Abs(midIV - this.TheoreticalIV))
                {
                    this.TheoreticalIV = lastPriceIV;
                    return;
                }
                this.TheoreticalIV = midIV;
                return;
            }
            else
            {
                // When only one candidate exists, it is taken. When neither exists, TheoreticalIV
                // keeps its current value.
                if (double.IsNaN(lastPriceIV) && !double.IsNaN(midIV))
                {
                    this.TheoreticalIV = midIV;
                    return;
                }
                if (!double.IsNaN(lastPriceIV) && double.IsNaN(midIV))
                {
                    this.TheoreticalIV = lastPriceIV;
                }
                return;
            }
        }

        /// <summary>
		/// 由snapshot來更新
		/// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateBySnapshot(QuoteSnapshot snapshot, bool needUpdateIV = false)
        {
            // Null snapshots and snapshots for another product are ignored. The match is exact
            // against OptionCode upper-cased, so ProdCode must already be upper case.
            if (snapshot != null && snapshot.ProdCode == this.OptionCode.ToUpper())
            {
                // Prices are replaced before the IV logic, so each change below is the new price
                // minus the matching price in LastSnapShot.
                this.BuyPrice = decimal.ToDouble(snapshot.BuyPrice);
                this.SellPrice = decimal.ToDouble(snapshot.SellPrice);
                this.LastPrice = decimal.ToDouble(snapshot.LastPrice);
                // The first snapshot is its own previous one.
                this.LastSnapShot = this.SnapShot ?? snapshot;
                this.SnapShot = snapshot;
                // These flags are set for every accepted snapshot, whether or not needUpdateIV is
                // true.
                this.OptionExpiration.NeedCalc = true;
                this.OptionExpiration.NeedPublish = true;
                try
                {
                    if (needUpdateIV)
                    {
                        // With needUpdateIV, each IV is scaled by (1 + 0.01 × price change / Vega)
                        // instead of being solved again. BidIV 0.30, a bid rise of 0.05 and Vega
                        // 0.125 give a step of 0.4 and a new BidIV of 0.30 × 1.004 = 0.3012.
                        double buyPriceChange = this.BuyPrice - decimal.ToDouble(this.LastSnapShot.BuyPrice);
                        double sellPriceChange = this.SellPrice - decimal.ToDouble(this.LastSnapShot.SellPrice);
                        double lastPriceChange = this.LastPrice - decimal.ToDouble(this.LastSnapShot.LastPrice);
                        // The step is taken only when the price moved and both the new and the old
                        // price are non-zero, so a side that appears or disappears does not
                        // produce a jump. A negative result is logged, and the old IV is kept.
                        if (buyPriceChange != 0.0 && this.BuyPrice != 0.0 && decimal.ToDouble(this.LastSnapShot.BuyPrice) != 0.0)
                        {
                            double newBidIV = this.BidIV * (1.0 + 0.01 * this.GetIVChangeByPriceChange(buyPriceChange));
                            if (newBidIV >= 0.0)
                            {
                                this.BidIV = newBidIV;
                            }
                            else
                            {
                                CMLog.Logering(HSLogLevel.Error, string.Concat(new object[]
                                {
                                "更新bidIV出現負隱波 略過:",
                                this.OptionCode,
                                ",最終隱波:",
                                newBidIV,
                                ",原始隱波:",
                                this.BidIV
                                }), null);
                            }
                        }
                        // The same rule is applied to the ask side with AskIV.
                        if (sellPriceChange != 0.0 && this.SellPrice != 0.0 && decimal.ToDouble(this.LastSnapShot.SellPrice) != 0.0)
                        {
                            double newAskIV = this.AskIV * (1.0 + 0.01 * this.GetIVChangeByPriceChange(sellPriceChange));
                            if (newAskIV >= 0.0)
                            {
                                this.AskIV = newAskIV;
                            }
                            else
                            {
                                CMLog.Logering(HSLogLevel.Error, string.Concat(new object[]
                                {
                                "更新bidIV出現負隱波 略過:",
                                this.OptionCode,
                                ",最終隱波:",
                                newAskIV,
                                ",原始隱波:",
                                this.AskIV
                                }), null);
                            }
                        }
                        // The same rule is applied to the last price with LastIV.
                        if (lastPriceChange != 0.0 && this.LastPrice != 0.0 && decimal.ToDouble(this.LastSnapShot.LastPrice) != 0.0)
                        {
                            double newLastIV = this.LastIV * (1.0 + 0.01 * this.GetIVChangeByPriceChange(lastPriceChange));
                            if (newLastIV >= 0.0)
                            {
                                this.LastIV = newLastIV;
                            }
                            else
                            {
                                CMLog.Logering(HSLogLevel.Error, string.Concat(new object[]
                                {
                                "更新bidIV出現負隱波 略過:",
                                this.OptionCode,
                                ",最終隱波:",
                                newLastIV,
                                ",原始隱波:",
                                this.LastIV
                                }), null);
                            }
                        }
                        // TheoreticalIV is then chosen again from the adjusted IVs, and the Greeks
                        // are recomputed. This replaces the Vega that the steps above just used.
                        this.UpdateTheoIV();
                        this.UpdateGeeks();
                    }
                }
                catch (Exception ex)
                {
                    // Failures in the IV update are logged and not rethrown. The prices, snapshots
                    // and flags set above stay in place.
                    CMLog.Logering(HSLogLevel.Error, "UpdateBySnapshot ERR:" + ex.ToString(), null);
                }
            }
        }

        /// <summary>
        /// Returns d / Vega, or 0 when Vega is zero or too small for the option price's precision.
        /// With 2 decimal places, |Vega| must exceed 0.01; with 0 places, or -1, it must exceed 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double GetIVChangeByPriceChange(double d)
        {
            double ivChange = 0.0;
            if (d != 0.0)
            {
                double decimalPlaces = (double)this.GetPriceDecimalPlaces();
                bool vegaLargeEnough = true;
                if (decimalPlaces > 0.0)
                {
                    vegaLargeEnough = (Math.Abs(this.Vega) > 1.0 / Math.Pow(10.0, decimalPlaces));
                }
                else if (decimalPlaces <= 1E-08)
                {
                    vegaLargeEnough = (Math.Abs(this.Vega) > 1.0);
                }
                else
                {
                    vegaLargeEnough = true;
                }
                if (this.Vega != 0.0 & vegaLargeEnough)
                {
                    ivChange = d / this.Vega;
                }
            }
            return ivChange;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetPriceDecimalPlaces()
        {
            int result = 0;
            double price = 0.0;
            if (this.LastPrice != double.NaN && this.LastPrice > 1E-08)
            {
                price = this.LastPrice;
            }
            if (this.BuyPrice != double.NaN && this.BuyPrice > 1E-08)
            {
                price = this.BuyPrice;
            }
            if (this.SellPrice != double.NaN && this.SellPrice > 1E-08)
            {
                // The later checks overwrite the earlier ones, so the sell price wins over the buy
                // price, which wins over the last price. Only a positive price is used; with none,
                // price stays 0 and the result is 0 places.
                price = this.SellPrice;
            }
            // Convert.ToInt32 rounds to the nearest whole number, with halves going to the even
            // one. 2.25 leaves a fraction of 0.25, while 3.5 rounds to 4, leaves -0.5 and so gives
            // 0 places.
            double fraction = price - Convert.ToInt32(price);
            if (fraction <= 0.0)
            {
                fraction = 0.0;
                result = 0;
                return result;
            }
            if (fraction != double.NaN)
            {
                // The places are counted from the fraction's own string form, the characters after
                // its '.'. A fraction of 0.25 prints as "0.25", which gives 2.
                int dotIndex = fraction.ToString().IndexOf(".");
                result = fraction.ToString().Count<char>() - dotIndex - 1;
                return result;
            }
            result = -1;
            return result;
        }

        /// <summary>
        /// Returns −priceChange × Delta / Vega, with the same Vega size rule as
        /// GetIVChangeByPriceChange, or 0 for no change. An underlying move of +2 with Delta 0.5
        /// and Vega 0.125 gives -8.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double CalcIVbyUnderlyingPriceChange(double priceChange)
        {
            double result = 0.0;
            if (priceChange != 0.0)
            {
                double decimalPlaces = (double)this.GetPriceDecimalPlaces();
                bool vegaLargeEnough = true;
                if (decimalPlaces > 0.0)
                {
                    vegaLargeEnough = (Math.Abs(this.Vega) > 1.0 / Math.Pow(10.0, decimalPlaces));
                }
                else if (decimalPlaces <= 1E-08)
                {
                    vegaLargeEnough = (Math.Abs(this.Vega) > 1.0);
                }
                else
                {
                    vegaLargeEnough = true;
                }
                if (this.Vega != 0.0 & vegaLargeEnough)
                {
                    result = -1.0 * priceChange * this.Delta / this.Vega;
                }
            }
            return result;
        }
        #endregion
    }
}
