/*
 * Holds the state of one underlying instrument for the option combination trading view: quote
 * prices, positions, pending order counts and historical volatility values, plus methods that send
 * orders for it. Quote snapshots come in through UpdateSnapshot, which stores the raw bid, ask and
 * last prices and raises OnSubjectCodeUpdate, and through UpdateSnapshotDisplay, which fills the
 * display fields and refreshes the HV values. Position and pending-order changes go through
 * UpdateHold and UpdateHangAmount, which share one private lock. DoPriceEntrust uses MarketType to
 * choose between the stock and futures order paths, and writes failures to the container's log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELLAFEN.CalculateModule;
using SELLAFEN.DataCenter;
using HSUCF.Log;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using Newtonsoft.Json;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// Instances sort by ExpireDate through CompareTo, so a sorted list puts the earliest expiry
    /// first.
    /// </summary>
    public class OTSubjectCode : HSUCF.WPF.Core.ViewModelBase, IComparable<OTSubjectCode>
    {
        /// <summary>
        /// The constructor starts with an empty OptionQuotations list, so GetATMOptionCode can sort
        /// and lock it before any expirations are added. The volatility history has not been loaded
        /// yet at this point.
        /// </summary>
        public OTSubjectCode()
        {
            // The lock object is created once and never replaced, so UpdateHold and
            // UpdateHangAmount always lock the same instance.
            _thisForOHoldAmountLock = new object();
            OptionQuotations = new List<OptionExpiration>();
            // Setting this flag to false means the first call to UpdateHVValue on an instance
            // without HVSubjectCode will try to load k-lines.
            HasVarificationRate = false;
        }

        #region 成员
        /// <summary>
        /// Guards the buy and sell hold and pending-order counters, so that each side's group of
        /// assignments happens as one step when quotes and order callbacks run on different
        /// threads.
        /// </summary>
        private readonly object _thisForOHoldAmountLock;

        private string m_sSubjectCode;
        private string m_sLSubjectCode;
        private string m_sOptionMarketAreaLetter;
        private decimal m_dLastPrice;
        private decimal m_dBuyPrice;
        private decimal m_dSellPrice;
        private OTOptionClass m_cOptionClass;
        /// <summary>
        /// Another instance whose HV values this one copies. It is set when the volatility should
        /// come from a different instrument's price history.
        /// </summary>
        private OTSubjectCode m_cHVSubjectCode;
        private int m_nMultiplier;
        private int m_nMoneyMultiplier;
        private int m_nBuyCloseHangAmount;
        private int m_nSellCloseHangAmount;
        #endregion


        #region 成员
        public string SubjectCode
        {
            get => m_sSubjectCode;
            set
            {
                m_sSubjectCode = value;
            }
        }

        public string LSubjectCode
        {
            get => m_sLSubjectCode;
            set
            {
                m_sLSubjectCode = value;
            }
        }

        /// <summary>
        /// Any change to the name clears ATMVol, so a volatility shown for an earlier instrument
        /// does not stay next to the new name.
        /// </summary>
        public string SubjectName
        {
            get => GetValue(() => SubjectName);
            set
            {
                SetValue(() => SubjectName, value);
                ATMVol = "";
            }
        }

        public string MarketCode
        {
            get => m_sOptionMarketAreaLetter;
            set
            {
                m_sOptionMarketAreaLetter = value;
            }
        }

        /// <summary>
        /// The three Display prices are stored through the base class's GetValue/SetValue and are
        /// written only by UpdateSnapshotDisplay. LastPrice, BuyPrice and SellPrice below are plain
        /// fields that UpdateSnapshot writes.
        /// </summary>
        public decimal LastPriceDisplay
        {
            get => GetValue(() => LastPriceDisplay);
            set => SetValue(() => LastPriceDisplay, value);
        }

        public decimal BuyPriceDisplay
        {
            get => GetValue(() => BuyPriceDisplay);
            set => SetValue(() => BuyPriceDisplay, value);
        }

        public decimal SellPriceDisplay
        {
            get => GetValue(() => SellPriceDisplay);
            set => SetValue(() => SellPriceDisplay, value);
        }

        /// <summary>
        /// Keeps the last nonzero traded price. UpdateSnapshot skips a zero value here, so an empty
        /// tick does not wipe out a real price.
        /// </summary>
        public decimal LastPrice
        {
            get => m_dLastPrice;
            set
            {
                m_dLastPrice = value;
            }
        }

        public decimal BuyPrice
        {
            get => m_dBuyPrice;
            set
            {
                m_dBuyPrice = value;
            }
        }

        /// <summary>
        /// A clone of the latest snapshot that UpdateSnapshot passed in, so later changes to the
        /// caller's snapshot object do not reach this copy.
        /// </summary>
        public QuoteSnapshot SubjectSnap
        {
            get => GetValue(() => SubjectSnap);
            set => SetValue(() => SubjectSnap, value);
        }

        public double MarketHoldingAmount
        {
            get => GetValue(() => MarketHoldingAmount);
            set => SetValue(() => MarketHoldingAmount, value);
        }

        public double TotalAmount
        {
            get => GetValue(() => TotalAmount);
            set => SetValue(() => TotalAmount, value);
        }


        public decimal SellPrice
        {
            get => m_dSellPrice;
            set
            {
                m_dSellPrice = value;
            }
        }

        public long BuyAmount
        {
            get => GetValue(() => BuyAmount);
            set => SetValue(() => BuyAmount, value);
        }

        public long SellAmount
        {
            get => GetValue(() => SellAmount);
            set => SetValue(() => SellAmount, value);
        }

        /// <summary>
        /// Every write rebuilds HangAmount from both sides. Because the separator is an empty
        /// string, buy 3 and sell 5 produce "35".
        /// </summary>
        public long BuyHangAmount
        {
            get => GetValue(() => BuyHangAmount);
            set
            {
                SetValue(() => BuyHangAmount, value);
                HangAmount = BuyHangAmount.ToString() + "" + SellHangAmount.ToString();
            }
        }

        /// <summary>
        /// Mirrors BuyHangAmount. When one side is written, the other side's current value goes
        /// into HangAmount, so the string is correct whichever side changes last.
        /// </summary>
        public long SellHangAmount
        {
            get => GetValue(() => SellHangAmount);
            set
            {
                SetValue(() => SellHangAmount, value);
                HangAmount = BuyHangAmount.ToString() + "" + SellHangAmount.ToString();
            }
        }

        public string HangAmount
        {
            get => GetValue(() => HangAmount);
            set => SetValue(() => HangAmount, value);
        }

        public decimal LastHangPrice
        {
            get => GetValue(() => LastHangPrice);
            set => SetValue(() => LastHangPrice, value);
        }

        public int BuyTodayHoldAmount
        {
            get => GetValue(() => BuyTodayHoldAmount);
            set => SetValue(() => BuyTodayHoldAmount, value);
        }

        public int SellTodayHoldAmount
        {
            get => GetValue(() => SellTodayHoldAmount);
            set => SetValue(() => SellTodayHoldAmount, value);
        }

        public int BuyOldHoldAmount
        {
            get => GetValue(() => BuyOldHoldAmount);
            set => SetValue(() => BuyOldHoldAmount, value);
        }


        public int SellOldHoldAmount
        {
            get => GetValue(() => SellOldHoldAmount);
            set => SetValue(() => SellOldHoldAmount, value);
        }


        public int BuyTodayEnableAmount
        {
            get => GetValue(() => BuyTodayEnableAmount);
            set => SetValue(() => BuyTodayEnableAmount, value);
        }



        public int SellTodayEnableAmount
        {
            get => GetValue(() => SellTodayEnableAmount);
            set => SetValue(() => SellTodayEnableAmount, value);
        }


        public int BuyOldEnableAmount
        {
            get => GetValue(() => BuyOldEnableAmount);
            set => SetValue(() => BuyOldEnableAmount, value);
        }


        public int SellOldEnableAmount
        {
            get => GetValue(() => SellOldEnableAmount);
            set => SetValue(() => SellOldEnableAmount, value);
        }

        /// <summary>
        /// Rebuilds HoldAmount after each write. When OptionClass is set and MarketType is "02110",
        /// only the buy count is shown. Otherwise both counts are joined with no separator, so buy
        /// 2 and sell 4 give "24".
        /// </summary>
        public long BuyHoldAmount
        {
            get => GetValue(() => BuyHoldAmount);
            set
            {
                SetValue(() => BuyHoldAmount, value);
                if (null != OptionClass)
                {
                    // The same text appears on both sides of the "or", so this test only checks
                    // for one market type string.
                    if (this.MarketType == "02110" || this.MarketType == "02110")
                    {
                        HoldAmount = BuyHoldAmount.ToString();
                        return;
                    }
                }

                HoldAmount = BuyHoldAmount.ToString() + "" + SellHoldAmount.ToString();
            }
        }

        /// <summary>
        /// Uses the same rule as BuyHoldAmount. For the "02110" market type, a sell write still
        /// shows only the buy count, so sell positions do not appear in HoldAmount there.
        /// </summary>
        public long SellHoldAmount
        {
            get => GetValue(() => SellHoldAmount);
            set
            {
                SetValue(() => SellHoldAmount, value);
                if (null != OptionClass)
                {
                    if (this.MarketType == "02110" || this.MarketType == "02110")
                    {
                        HoldAmount = BuyHoldAmount.ToString();
                        return;
                    }
                }

                HoldAmount = BuyHoldAmount.ToString() + "" + SellHoldAmount.ToString();
            }

        }

        public string HoldAmount
        {
            get => GetValue(() => HoldAmount);
            set => SetValue(() => HoldAmount, value);
        }

        public string ATMVol
        {
            get => GetValue(() => ATMVol);
            set => SetValue(() => ATMVol, value);
        }

        public double HV10Value
        {
            get => GetValue(() => HV10Value);
            set => SetValue(() => HV10Value, value);
        }

        public double HV20Value
        {
            get => GetValue(() => HV20Value);
            set => SetValue(() => HV20Value, value);
        }

        public double HV45Value
        {
            get => GetValue(() => HV45Value);
            set => SetValue(() => HV45Value, value);
        }

        public double HV60Value
        {
            get => GetValue(() => HV60Value);
            set => SetValue(() => HV60Value, value);
        }

        public decimal Change
        {
            get => GetValue(() => Change);
            set => SetValue(() => Change, value);
        }

        public decimal ChangeRatio
        {
            get => GetValue(() => ChangeRatio);
            set => SetValue(() => ChangeRatio, value);
        }

        public decimal PreClose
        {
            get => GetValue(() => PreClose);
            set => SetValue(() => PreClose, value);
        }

        public decimal PreSettlementPrice
        {
            get => GetValue(() => PreSettlementPrice);
            set => SetValue(() => PreSettlementPrice, value);
        }


        public decimal TotalPositionAmount
        {
            get => GetValue(() => TotalPositionAmount);
            set => SetValue(() => TotalPositionAmount, value);
        }

        public int ExpireDate
        {
            get => GetValue(() => ExpireDate);
            set => SetValue(() => ExpireDate, value);
        }

        public decimal HighPrice
        {
            get => GetValue(() => HighPrice);
            set => SetValue(() => HighPrice, value);
        }

        public decimal LowPrice
        {
            get => GetValue(() => LowPrice);
            set => SetValue(() => LowPrice, value);
        }


        public bool SelectCode
        {
            get => GetValue(() => SelectCode);
            set => SetValue(() => SelectCode, value);
        }

        public int HedgingAmount
        {
            get => GetValue(() => HedgingAmount);
            set => SetValue(() => HedgingAmount, value);
        }

        public int LessAmount
        {
            get => GetValue(() => LessAmount);
            set => SetValue(() => LessAmount, value);
        }

        /// <summary>
        /// Left out of JSON serialization. These expirations are rebuilt from quotes at runtime and
        /// are sorted in place by GetATMOptionCode.
        /// </summary>
        [JsonIgnore]

        public List<OptionExpiration> OptionQuotations
        {
            get => GetValue(() => OptionQuotations);
            set => SetValue(() => OptionQuotations, value);
        }

        /// <summary>
        /// Left out of JSON serialization. Besides holding the option class, it controls the
        /// "02110" single-count display in the hold setters and is the fallback source in
        /// GetATMOptionCode.
        /// </summary>
        [JsonIgnore]

        public OTOptionClass OptionClass
        {
            get => m_cOptionClass;
            set
            {
                m_cOptionClass = value;
            }
        }

        /// <summary>
        /// Set to true once a nonempty k-line history has been loaded. After that, the fallback
        /// branch of UpdateHVValue does nothing, so the history is fetched only once per instance.
        /// </summary>
        private bool HasVarificationRate;


        public OTSubjectCode HVSubjectCode
        {
            get => m_cHVSubjectCode;
            set
            {
                m_cHVSubjectCode = value;
            }
        }

        public int Multiplier
        {
            get => m_nMultiplier;
            set
            {
                m_nMultiplier = value;
            }
        }

        public int MoneyMultiplier
        {
            get => m_nMoneyMultiplier;
            set
            {
                m_nMoneyMultiplier = value;
            }
        }

        public string MarketType
        {
            get => GetValue(() => MarketType);
            set => SetValue(() => MarketType, value);
        }

        public int SharesPerHand
        {
            get => GetValue(() => SharesPerHand);
            set => SetValue(() => SharesPerHand, value);
        }

        /// <summary>
        /// The close-only pending counts are plain fields that UpdateHangAmount updates together
        /// with the total buy and sell pending counts.
        /// </summary>
        public int BuyCloseHangAmount
        {
            get => m_nBuyCloseHangAmount;
            set
            {
                m_nBuyCloseHangAmount = value;
            }
        }

        public int SellCloseHangAmount
        {
            get => m_nSellCloseHangAmount;
            set
            {
                m_nSellCloseHangAmount = value;
            }
        }
        #endregion


        /// <summary>
        /// A null other counts as smaller, so this instance sorts after it. Otherwise the order
        /// comes only from the integer ExpireDate, and equal dates compare as 0.
        /// </summary>
        public int CompareTo(OTSubjectCode other)
        {
            if (null == other)
            {
                return 1;
            }
            else
            {
                return this.ExpireDate.CompareTo(other.ExpireDate);
            }
        }

        /// <summary>
        /// Raised at the end of UpdateSnapshot on the caller's thread, after the new prices and
        /// snapshot clone have been stored. Handlers therefore see the updated values.
        /// </summary>
        public event OnSubjectCodeUpdateEventHandler OnSubjectCodeUpdate;

        /// <summary>
        /// Finds the at-the-money option of the nearest expiration. The list is re-sorted by
        /// expiry, each expiration's ATM code is rebuilt, and the first one's option code is taken.
        /// If that gives null, the first expiration of OptionClass is used instead.
        /// </summary>
        public OTOptionCode GetATMOptionCode()
        {
            // The property is assigned a new sorted list, so the lock below is taken on the new
            // list object and not on the one other code may have locked before.
            OptionQuotations = OptionQuotations.OrderBy(x => x.ExpireDate).ToList();
            lock (OptionQuotations)
            {
                foreach (OptionExpiration expiration in OptionQuotations)
                {
                    // Each expiration rebuilds its ATM entry before it is read. Without this step,
                    // ATMOptionTCode could still point to a strike chosen from older prices.
                    expiration.InitAtmCode();
                }
            }

            // The ?. handles an empty list. In that case the result is null and the code falls
            // back to OptionClass.
            OTOptionCode atmOptionCode = OptionQuotations.FirstOrDefault()?.ATMOptionTCode.COptionCode;
            if (null == atmOptionCode)
            {
                atmOptionCode = OptionClass.OptionExpirations.FirstOrDefault()?.ATMOptionTCode.COptionCode;
            }

            return atmOptionCode;
        }

        #region UpdateSnapshotDisplay
        /// <summary>
        /// Copies one snapshot into the display fields and then refreshes the HV values. It returns
        /// without changes when snapshot is null. The raw price fields and the OnSubjectCodeUpdate
        /// event are left to UpdateSnapshot.
        /// </summary>
        public void UpdateSnapshotDisplay(QuoteSnapshot snapshot)
        {
            if (null == snapshot)
            {
                return;
            }

            PreClose = snapshot.PreClose;
            PreSettlementPrice = snapshot.PreSettlementPrice;
            // If the snapshot has no settlement price, the previous close is used. For example, a
            // settlement of 0 with a close of 3.25 gives 3.25.
            if (0 == PreSettlementPrice) PreSettlementPrice = PreClose;
            TotalPositionAmount = (decimal)snapshot.Position;
            LastPriceDisplay = snapshot.LastPrice;
            BuyPriceDisplay = snapshot.BuyPrice;
            SellPriceDisplay = snapshot.SellPrice;
            BuyAmount = (long)snapshot.BuySize;
            SellAmount = (long)snapshot.SellSize;
            HighPrice = snapshot.HighPrice;
            LowPrice = snapshot.LowPrice;
            Change = snapshot.Change;
            ChangeRatio = snapshot.ChangePct;
            // This runs on every snapshot. Without HVSubjectCode it costs almost nothing after the
            // first successful load, because the HasVarificationRate flag stops repeat fetches.
            UpdateHVValue();

            MarketHoldingAmount = snapshot.Position;
            TotalAmount = (double)snapshot.TotalAmount;
        }
        #endregion

        #region UpdateSnapshot
        /// <summary>
        /// Stores the raw prices and a cloned snapshot, raises OnSubjectCodeUpdate, and returns
        /// whether the bid/ask midpoint moved by more than 0.00001. A null snapshot returns false
        /// and changes nothing.
        /// </summary>
        public bool UpdateSnapshot(QuoteSnapshot snapshot)
        {
            if (null == snapshot)
            {
                return false;
            }

            // The old midpoint must be taken before BuyPrice and SellPrice are overwritten below.
            // For example, 10.0/10.2 gives 10.1, and a new 10.0/10.4 gives 10.2, so the method
            // returns true.
            double lastMidPrice = Convert.ToDouble((BuyPrice + SellPrice) / 2);
            bool midPriceChanged = Math.Abs(Convert.ToDouble(((snapshot.BuyPrice + snapshot.SellPrice) / 2)) - lastMidPrice) > 0.00001;
            // A zero last price leaves the stored LastPrice unchanged. Bid and ask below are
            // copied even when they are zero.
            if (0 != snapshot.LastPrice)
            {
                LastPrice = snapshot.LastPrice;
            }

            BuyPrice = snapshot.BuyPrice;
            SellPrice = snapshot.SellPrice;
            SharesPerHand = snapshot.SharesPerHand;
            SubjectSnap = QuoteSnapshot.Clone(snapshot);
            MarketHoldingAmount = snapshot.Position;
            TotalAmount = (double)snapshot.TotalAmount;
            // The delegate is copied to a local first, so a handler removed between the null check
            // and the call cannot cause a null invocation.
            OnSubjectCodeUpdateEventHandler handler = OnSubjectCodeUpdate;
            if (null != handler)
            {
                handler(this);
            }

            return midPriceChanged;
        }

        #endregion
        #region UpdateHVValue
        /// <summary>
        /// Fills HV10, HV20, HV45 and HV60. When HVSubjectCode is set, it refreshes that instance
        /// and copies its values. Otherwise it loads daily k-lines once and computes each window
        /// from the most recent bars.
        /// </summary>
        public void UpdateHVValue()
        {
            if (null != HVSubjectCode)
            {
                // The linked instance updates itself first. The values copied next are then that
                // instance's current results, which may have just been loaded from its own k-line
                // history.
                HVSubjectCode.UpdateHVValue();
                HV10Value = HVSubjectCode.HV10Value;
                HV20Value = HVSubjectCode.HV20Value;
                HV45Value = HVSubjectCode.HV45Value;
                HV60Value = HVSubjectCode.HV60Value;
            }
            else
            {
                if (HasVarificationRate)
                {
                    return;
                }

                // Asks for daily bars from 100 calendar days ago to yesterday, with both dates
                // given as yyyyMMdd digits parsed to long. Today's unfinished bar is therefore
                // left out.
                IList<KLineInfo> kLines = null;
                try
                {
                    IQuoteAdapter quoteAdapter = IuvContext.QuoteAdapter;
                    kLines = quoteAdapter.GetKLineByRange(SubjectCode.ToUpper(), MarketCode, long.Parse(DateTime.Now.AddDays(-100).ToString("yyyyMMdd")), long.Parse(DateTime.Now.AddDays(-1).ToString("yyyyMMdd")), KLinePeriod.KLINE_DAY, RightRecoveryMode.RECOVERY_AFTER, null);
                }
                catch (Exception)
                {

                }

                // A failed or empty fetch leaves HasVarificationRate false, so the next snapshot
                // tries the fetch again.
                if (kLines == null || kLines.Count < 1)
                {
                    return;
                }

                // The flag is set before the calculations, so even if no window produces a value,
                // the history is not requested again.
                HasVarificationRate = true;

                int period = 10;
                // Keeps the last period+1 bars. For example, with 70 bars and period 10, it skips
                // 59 and keeps 11. With fewer bars than that, Math.Max keeps them all.
                IEnumerable<KLineInfo> recentKLines = kLines.Skip(Math.Max(0, kLines.Count() - period - 1));
                List<double> hisVols = RealizedVolCalculator.GetLowFreqHisVol(recentKLines.Select(x => (double)x.OpenPrice).ToList(), recentKLines.Select(x => (double)x.ClosePrice).ToList(), recentKLines.Select(x => (double)x.HighPrice).ToList(), recentKLines.Select(x => (double)x.LowPrice).ToList(), period, default(LFHVEstimator), 245);
                if (hisVols != null && hisVols.Count > 0)
                {
                    // The last value of the series is multiplied by 100 and rounded to two places,
                    // away from zero at the midpoint. For example, 0.23456 becomes 23.46.
                    HV10Value = Math.Round(hisVols.Last() * 100, 2, MidpointRounding.AwayFromZero);
                }

                // The same steps are repeated for the 20, 45 and 60 bar windows. Each window
                // writes only its own HV field, and only when the calculator returns a value.
                period = 20;
                recentKLines = kLines.Skip(Math.Max(0, kLines.Count() - period - 1));
                hisVols = RealizedVolCalculator.GetLowFreqHisVol(recentKLines.Select(x => (double)x.OpenPrice).ToList(), recentKLines.Select(x => (double)x.ClosePrice).ToList(), recentKLines.Select(x => (double)x.HighPrice).ToList(), recentKLines.Select(x => (double)x.LowPrice).ToList(), period, default(LFHVEstimator), 245);
                if (hisVols != null && hisVols.Count > 0)
                {
                    HV20Value = Math.Round(hisVols.Last() * 100, 2, MidpointRounding.AwayFromZero);
                }

                period = 45;
                recentKLines = kLines.Skip(Math.Max(0, kLines.Count() - period - 1));
                hisVols = RealizedVolCalculator.GetLowFreqHisVol(recentKLines.Select(x => (double)x.OpenPrice).ToList(), recentKLines.Select(x => (double)x.ClosePrice).ToList(), recentKLines.Select(x => (double)x.HighPrice).ToList(), recentKLines.Select(x => (double)x.LowPrice).ToList(), period, default(LFHVEstimator), 245);
                if (hisVols != null && hisVols.Count > 0)
                {
                    HV45Value = Math.Round(hisVols.Last() * 100, 2, MidpointRounding.AwayFromZero);
                }

                period = 60;
                recentKLines = kLines.Skip(Math.Max(0, kLines.Count() - period - 1));
                hisVols = RealizedVolCalculator.GetLowFreqHisVol(recentKLines.Select(x => (double)x.OpenPrice).ToList(), recentKLines.Select(x => (double)x.ClosePrice).ToList(), recentKLines.Select(x => (double)x.HighPrice).ToList(), recentKLines.Select(x => (double)x.LowPrice).ToList(), period, default(LFHVEstimator), 245);
                if (hisVols != null && hisVols.Count > 0)
                {
                    HV60Value = Math.Round(hisVols.Last() * 100, 2, MidpointRounding.AwayFromZero);
                }
            }
        }
        #endregion
        #region UpdateHold
        /// <summary>
        /// Replaces all five counters of one side under the shared lock. Any EntrustBS value other
        /// than 买入 or 卖出 changes nothing.
        /// </summary>
        public void UpdateHold(EntrustBS entrustBS, int holdAmount, int todayHoldAmount, int oldHoldAmount, int todayEnableAmount, int oldEnableAmount)
        {
            lock (_thisForOHoldAmountLock)
            {
                if (entrustBS == EntrustBS.买入)
                {
                    BuyTodayHoldAmount = todayHoldAmount;
                    BuyOldHoldAmount = oldHoldAmount;
                    // Writing BuyHoldAmount rebuilds HoldAmount with the SellHoldAmount value at
                    // that moment, so the text shows the new buy count next to the unchanged sell
                    // count.
                    BuyHoldAmount = holdAmount;
                    BuyTodayEnableAmount = todayEnableAmount;
                    BuyOldEnableAmount = oldEnableAmount;
                }
                else if (EntrustBS.卖出 == entrustBS)
                {
                    SellHoldAmount = holdAmount;
                    SellTodayHoldAmount = todayHoldAmount;
                    SellOldHoldAmount = oldHoldAmount;
                    SellTodayEnableAmount = todayEnableAmount;
                    SellOldEnableAmount = oldEnableAmount;
                }
            }
        }
        #endregion
        #region UpdateHangAmount
        /// <summary>
        /// Adds a signed change to the pending count of one side. For 平仓 orders the same change is
        /// also added to that side's close-only count, so the total counts both opening and closing
        /// orders.
        /// </summary>
        public void UpdateHangAmount(EntrustBS entrustBS, FuturesDirection ocDirection, int diffAmount)
        {
            lock (_thisForOHoldAmountLock)
            {
                if (entrustBS == EntrustBS.买入)
                {
                    //现在，不管是开还是平仓委托，都计入挂单量
                    BuyHangAmount += diffAmount;

                    if (ocDirection == FuturesDirection.平仓)
                    {
                        //平仓委托
                        BuyCloseHangAmount += diffAmount;
                    }
                }
                else if (EntrustBS.卖出 == entrustBS)
                {
                    SellHangAmount += diffAmount;

                    // Only closing orders change SellCloseHangAmount. With an opening sell order
                    // of 2 and a closing sell order of 3, SellHangAmount rises by 5 and
                    // SellCloseHangAmount by 3.
                    if (ocDirection == FuturesDirection.平仓)
                    {
                        SellCloseHangAmount += diffAmount;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds a stock order request and sends it through SELLAFENContext.EntrustData. The
        /// account comes from the container, cast to QCControl, for the OptionTrade account type,
        /// and the trigger fields are empty strings.
        /// </summary>
        public StockEntrustResponse DoStockEntrust(OptionGroupTrade Container, string stockCode, string exchangeType, EntrustBS entrustBS, double entrustPrice, int entrustAmount)
        {

            StockEntrustRequest request = new StockEntrustRequest();
            request.StockCode = stockCode;
            request.ExchangeType = exchangeType;
            request.EntrustBS = entrustBS;
            request.EntrustPrice = entrustPrice;
            request.EntrustAmount = entrustAmount;
            request.ModelID = "";
            StockEntrustResponse response = SELLAFENContext.EntrustData.StockEntrust(request, new TriggerInfos((Container as QCControl).GetAccount(OptionGroupAccountType.OptionTrade)) { ModelId = "", StrategyID = "", TriggerId = "", TriggerInfo = "" }, true);

            return response;
        }

        /// <summary>
        /// Builds the futures order request in the same way, adding the open/close direction. It
        /// uses the container's FutuTrade account for the trigger info.
        /// </summary>
        public FutureEntrustResponse DoFutuEntrust(OptionGroupTrade Container, string contractCode, string exchangeType, EntrustBS entrustBS, FuturesDirection futuDirection, double entrustPrice, int entrustAmount)
        {
            FutureEntrustRequest request = new FutureEntrustRequest();
            request.ContractCode = contractCode;
            request.EntrustAmount = entrustAmount;
            request.ExchangeType = exchangeType;
            request.EntrustBS = entrustBS;
            request.ModelID = "";
            request.FuturesDirection = futuDirection;
            request.EntrustPrice = entrustPrice;
            FutureEntrustResponse response = SELLAFENContext.EntrustData.FutuEntrust(request, new TriggerInfos((Container as QCControl).GetAccount(OptionGroupAccountType.FutuTrade)) { ModelId = "", StrategyID = "", TriggerId = "", TriggerInfo = "" }, true);

            return response;
        }


        /// <summary>
        /// Sends one order at the given price. A price of zero or less returns without logging. A
        /// zero amount is logged at Trace level and skipped. Otherwise MarketType chooses between a
        /// stock order and a futures order.
        /// </summary>
        public void DoPriceEntrust(double dPrice, int entrustAmount, EntrustBS entrustBs, FuturesDirection direction, OptionGroupTrade container)
        {
            if (dPrice <= 0)
                return;

            //委托数量为0不交易
            if (entrustAmount == 0)
            {
                container.LogRegion.AddLog($"标的[{SubjectCode}]委托数量为0，无需交易", HSLogLevel.Trace);
                return;
            }


            string code = SubjectCode;
            string market = MarketCode;
            // For the "02110" market type the order goes through DoStockEntrust, and the direction
            // argument is not used. Every other market type goes through DoFutuEntrust, which does
            // pass the direction.
            if (MarketType == "02110" || this.MarketType == "02110")
            {
                StockEntrustResponse stockResponse = DoStockEntrust(container, code, market, entrustBs, dPrice, entrustAmount);
                ////委托结果为失败时打印日志，成功时无需重复打印
                if (stockResponse.HasError == true)
                {
                    // Only failures are written to the log, at Warn level, with the code and the
                    // error text returned by the order call.
                    container.LogRegion.AddLog($"标的[{code}{stockResponse.ErrorInfo}", HSLogLevel.Warn);
                }
            }
            else
            {
                FutureEntrustResponse futuResponse = DoFutuEntrust(container, code, market, entrustBs, direction, dPrice, entrustAmount);
                ////委托结果为失败时打印日志，成功时无需重复打印
                if (futuResponse.HasError == true)
                {
                    // Failures on the futures path are logged the same way as on the stock path,
                    // with the code and error text at Warn level.
                    container.LogRegion.AddLog($"标的[{code}{futuResponse.ErrorInfo}", HSLogLevel.Warn);
                }
            }
        }
    }
}
