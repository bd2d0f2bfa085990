/*
 * Keeps the latest quote of one underlying and can rescale the bid, ask and last implied
 * volatilities of every option pair in CMOptionBaseDataCache.OptionExpirations that belongs to it.
 * UpdateBySnapshot copies prices from a matching snapshot and compares them with the previous one
 * held in LastSnapShot. Each price change that is not zero goes to the call and put option codes,
 * and their result is applied as a percent change in IV. For each pair that changed, UpdateTheoIV
 * and UpdateGeeks are called next. The cache is shared static state, so these updates change
 * option objects that other code also reads.
 */
using System;
using IUV.Common.Models;
using IUV.Common.Utils;
using System.Timers;
using IUV.Adapter.Quote;
using IUV.Core.Model;
using IUV.Common;
using IUV.Core.QuoteCache;
using System.Xml.Serialization;
using System.Windows;
using System.Runtime.CompilerServices;
using SELLAFEN.Models;

namespace SELLAFEN.CalculateModule
{
    public class CMUnderlyingCode
    {
        /// <summary>
        /// Must be set before UpdateBySnapshot is called; if it is null, the ToUpper call there
        /// throws outside the try block.
        /// </summary>
        private string _UnderlyingCode;
        public string UnderlyingCode
        {
            get { return _UnderlyingCode; }
            set { _UnderlyingCode = value; }
        }

        private QuoteSnapshot _SnapShot;
        public QuoteSnapshot SnapShot
        {
            get { return _SnapShot; }
            set { _SnapShot = value; }
        }

        /// <summary>
        /// The baseline for price changes; each accepted snapshot replaces it, whether or not IVs
        /// were updated.
        /// </summary>
        private QuoteSnapshot _LastSnapShot;
        public QuoteSnapshot LastSnapShot
        {
            get { return _LastSnapShot; }
            set { _LastSnapShot = value; }
        }

        private string _MarketCode;
        public string MarketCode
        {
            get { return _MarketCode; }
            set { _MarketCode = value; }
        }

        private double _LastPrice;
        public double LastPrice
        {
            get { return _LastPrice; }
            set { _LastPrice = value; }
        }

        private double _BuyPrice;
        public double BuyPrice
        {
            get { return _BuyPrice; }
            set { _BuyPrice = value; }
        }

        private double _SellPrice;
        public double SellPrice
        {
            get { return _SellPrice; }
            set { _SellPrice = value; }
        }

        /// <summary>
        /// A null or non-matching snapshot is ignored entirely; a matching one updates the three
        /// prices and SnapShot, may rescale cached IVs, and becomes the new LastSnapShot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateBySnapshot(QuoteSnapshot snapshot, bool needUpdateIV = false)
        {
            if (snapshot != null)
            {
                // The comparison is exact, so a ProdCode that is not in upper case never matches.
                if (snapshot.ProdCode == UnderlyingCode.ToUpper())
                {
                    BuyPrice = (double)snapshot.BuyPrice;
                    SellPrice = (double)snapshot.SellPrice;
                    LastPrice = (double)snapshot.LastPrice;

                    SnapShot = snapshot;
                    if (SnapShot != null)
                    {
                        try
                        {
                            // When needUpdateIV is false, or on the first matching snapshot, only
                            // the prices are stored.
                            if (needUpdateIV && LastSnapShot != null)
                            {
                                // Each change is the new price minus the previous one; a bid
                                // moving from 10.50 to 10.62 gives a buy_change of 0.12.
                                double buy_change = BuyPrice - (double)LastSnapShot.BuyPrice;
                                double sell_change = SellPrice - (double)LastSnapShot.SellPrice;
                                double last_change = LastPrice - (double)LastSnapShot.LastPrice;

                                // Only expirations whose upper-cased UnderlyingCode equals
                                // ProdCode are touched, so one underlying can update several
                                // expirations.
                                foreach (CMOptionExpiration option_expiration in CMOptionBaseDataCache.OptionExpirations.Values)
                                {
                                    if (option_expiration.UnderlyingCode.ToUpper() == snapshot.ProdCode)
                                    {
                                        foreach (CMOptionTCodeInfo T_Code in option_expiration.OptionTCodes)
                                        {
                                            // Counts the sides (bid, ask, last) that moved for
                                            // this pair, which decides whether recalculation runs.
                                            int count = 0;

                                            // A side is skipped if its change is zero or if either
                                            // the new or the previous price is zero.
                                            if (buy_change != 0 && BuyPrice != 0 && LastSnapShot.BuyPrice != 0)
                                            {
                                                ++count;
                                                // The helper's result works as a percent: with a
                                                // BidIV of 0.20 and a result of 5, c_new = 0.20 ×
                                                // 1.05 = 0.21, while a result of -150 gives -0.10.
                                                double c_new = T_Code.COptionCode.BidIV * (1 + 0.01 * T_Code.COptionCode.CalcIVbyUnderlyingPriceChange(buy_change));
                                                double p_new = T_Code.POptionCode.BidIV * (1 + 0.01 * T_Code.POptionCode.CalcIVbyUnderlyingPriceChange(buy_change));

                                                // A negative IV is rejected: the old value stays and
                                                // the rejected value is logged at Debug level. Call
                                                // and put are checked separately, so one can update
                                                // while the other does not.
                                                if (c_new >= 0)
                                                {
                                                    T_Code.COptionCode.BidIV = c_new;
                                                }
                                                else
                                                {
                                                    CMLog.Logering(HSUCF.Log.HSLogLevel.Debug, T_Code.COptionCode + ".BidIV -> " + c_new + " => " + T_Code.COptionCode.BidIV);
                                                }
                                                if (p_new >= 0)
                                                {
                                                    T_Code.POptionCode.BidIV = p_new;
                                                }
                                                else
                                                {
                                                    CMLog.Logering(HSUCF.Log.HSLogLevel.Debug, T_Code.POptionCode + ".BidIV -> " + p_new + " => " + T_Code.POptionCode.BidIV);
                                                }
                                            }
                                            // The same rule as the bid side, applied to AskIV with
                                            // the sell price change.
                                            if (sell_change != 0 && SellPrice != 0 && LastSnapShot.SellPrice != 0)
                                            {
                                                ++count;
                                                double c_new = T_Code.COptionCode.AskIV * (1 + 0.01 * T_Code.COptionCode.CalcIVbyUnderlyingPriceChange(sell_change));
                                                double p_new = T_Code.POptionCode.AskIV * (1 + 0.01 * T_Code.POptionCode.CalcIVbyUnderlyingPriceChange(sell_change));
                                                if (c_new >= 0)
                                                {
                                                    T_Code.COptionCode.AskIV = c_new;
                                                }
                                                else
                                                {
                                                    CMLog.Logering(HSUCF.Log.HSLogLevel.Debug, T_Code.COptionCode + ".AskIV -> " + c_new + " => " + T_Code.COptionCode.AskIV);
                                                }
                                                if (p_new >= 0)
                                                {
                                                    T_Code.POptionCode.AskIV = p_new;
                                                }
                                                else
                                                {
                                                    CMLog.Logering(HSUCF.Log.HSLogLevel.Debug, T_Code.POptionCode + ".AskIV -> " + p_new + " => " + T_Code.POptionCode.AskIV);
                                                }
                                            }
                                            // The same rule again, applied to LastIV with the last
                                            // price change.
                                            if (last_change != 0 && LastPrice != 0 && LastSnapShot.LastPrice != 0)
                                            {
                                                ++count;
                                                double c_new = T_Code.COptionCode.LastIV * (1 + 0.01 * T_Code.COptionCode.CalcIVbyUnderlyingPriceChange(last_change));
                                                double p_new = T_Code.POptionCode.LastIV * (1 + 0.01 * T_Code.POptionCode.CalcIVbyUnderlyingPriceChange(last_change));
                                                if (c_new >= 0)
                                                {
                                                    T_Code.COptionCode.LastIV = c_new;
                                                }
                                                else
                                                {
                                                    CMLog.Logering(HSUCF.Log.HSLogLevel.Debug, T_Code.COptionCode + ".LastIV -> " + c_new + " => " + T_Code.COptionCode.LastIV);
                                                }
                                                if (p_new >= 0)
                                                {
                                                    T_Code.POptionCode.LastIV = p_new;
                                                }
                                                else
                                                {
                                                    CMLog.Logering(HSUCF.Log.HSLogLevel.Debug, T_Code.POptionCode + ".LastIV -> " + p_new + " => " + T_Code.POptionCode.LastIV);
                                                }
                                            }
                                            // Runs after all three sides, so recalculation sees
                                            // the final IVs; it also runs when every new IV was
                                            // rejected, because count rises before the sign check.
                                            if (count > 0)
                                            {
                                                T_Code.COptionCode.UpdateTheoIV();
                                                T_Code.POptionCode.UpdateTheoIV();
                                                T_Code.COptionCode.UpdateGeeks();
                                                T_Code.POptionCode.UpdateGeeks();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // Exceptions are logged and swallowed, so pairs updated earlier keep
                            // their new IVs and the remaining pairs are skipped.
                            CMLog.Logering(HSUCF.Log.HSLogLevel.Debug, "CMUnderlyingCode.UpdateBySnapshot()\n" + e.ToString());
                        }
                        // Runs even after an exception, so the next call measures changes from
                        // this snapshot and the failed update is not retried.
                        LastSnapShot = SnapShot;
                    }
                }
            }
        }
    }
}
