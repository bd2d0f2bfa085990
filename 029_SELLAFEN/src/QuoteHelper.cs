/*
 * Static helpers that turn quote data into trading inputs: instrument lookup, snapshots, contract
 * properties, reference and order prices, book sizes, trading status and tick paging. Most
 * snapshot reads go through the QuoteDealHelper singleton via GetSnapshot, while
 * GetSnapshotFromServer, IsSameTradingDay and the adapter calls query IuvContext.QuoteAdapter
 * directly. The price methods take a snapshot, pick a book level with fallbacks toward level 1 and
 * LastPrice, then optionally shift it with OffsetPrice and clamp it to the limit prices. Contract
 * properties are cached in a static dictionary keyed by code plus market. The static constructor
 * builds the market filter lists and forwards the connection event.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;

namespace SELLAFEN
{
    /// <summary>
    /// 行情相关的帮助类
    /// </summary>
    public class QuoteHelper
    {
        // 行情
        private static ConcurrentDictionary<QuoteCodeKey, QuoteSnapshot> mSnapshotCache = new ConcurrentDictionary<QuoteCodeKey, QuoteSnapshot>();

        // 行情连接事件
        public static event OnQuoteConnectedHandler OnQuoteConnectedCall;

        // 证券代码过滤器
        public static List<string> AStockFilter = null;
        /// <summary>
        /// These filters are public, mutable static lists that the static constructor fills. They
        /// are meant to be passed as the filter argument of GetQuoteCode, and any change to them is
        /// seen by every later caller.
        /// </summary>
        public static List<string> ETFFilter = null;
        public static List<string> FuturesFilter = null;

        // 合约属性存储
        private static Dictionary<string, CodeProperty> mPropertyCache = new Dictionary<string, CodeProperty>();

        /// <summary>
        /// This runs once, before the first use of QuoteHelper. It hooks the QuoteDealHelper
        /// connection event at that point, so connection events are re-raised here only after the
        /// class has been touched.
        /// </summary>
        static QuoteHelper()
        {
            ETFFilter = new List<string>() { MarketCode.SH, MarketCode.SZ };
            // The A-share filter holds the two ETF markets plus SPQ and SPA. The futures filter
            // holds four different markets.
            AStockFilter = new List<string>() { MarketCode.SH, MarketCode.SZ, MarketCode.SPQ, MarketCode.SPA };
            FuturesFilter = new List<string>() { MarketCode.CFFE, MarketCode.CZCE, MarketCode.DCE, MarketCode.SHFE };

            // The event is re-raised through this class's own static event, so subscribers only
            // need to reference QuoteHelper.
            QuoteDealHelper.GetInstance().OnQuoteConnectedCall += (e) =>
            {
                // The null-conditional call keeps the event from throwing when it has no
                // subscribers.
                OnQuoteConnectedCall?.Invoke(e);
            };
        }

        /// <summary>
        /// 模糊搜索合约代码
        /// </summary>
        /// <remarks>
        /// <para>默认搜索20条合约</para>
        /// </remarks> 
        /// <param name="stockCode">合约代码</param>
        /// <param name="filter">市场过滤器</param>
        /// <param name="useFilterBefore">是否先过滤后取20条数据</param>
        public static QuoteSnapshot GetQuoteCode(string stockCode, List<string> filter = null, bool useFilterBefore = false)
        {
            // The fuzzy search returns at most 20 candidates. The filter goes to the adapter only
            // when useFilterBefore is true; otherwise the 20 are taken unfiltered and the filter
            // is applied in the loop below. In that case, a code in a filtered market that ranks
            // below 20 unrelated matches is not found.
            var asset = IuvContext.QuoteAdapter.GetKeyboradWizard(stockCode, 20, useFilterBefore ? filter : null);

            if (asset == null)
            {
                return null;
            }

            // Fuzzy results can include codes that only start with or resemble the input, so only
            // exact ProdCode matches are kept.
            var assets = asset.Where(e => e.ProdCode == stockCode);

            if (assets != null)
            {
                foreach (var item in assets)
                {
                    // A null filter accepts the first exact match. When the same code exists in
                    // several markets, the adapter's result order decides which one is returned.
                    if (filter == null || filter.Contains(item.MarketCode))
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 获取合约的属性
        /// </summary>
        public static CodeProperty GetCodeProperty(string stockCode, string marketCode)
        {
            // The cache key is the two strings joined, so "600000" and "SH" give "600000SH". This
            // first lookup uses the caller's casing, so a lower-case request misses here and is
            // resolved through the snapshot below.
            if (mPropertyCache.ContainsKey(stockCode + marketCode))
            {
                return mPropertyCache[stockCode + marketCode];
            }

            // GetSnapshot upper-cases both codes. The key is then rebuilt from the snapshot's own
            // fields, so differently cased requests share one cache entry.
            var snapshot = GetSnapshot(stockCode, marketCode);

            if (snapshot == null)
            {
                return null;
            }

            var tempKey = snapshot.ProdCode + snapshot.MarketCode;

            // The key rebuilt from the snapshot may already be cached even though the caller's
            // spelling missed.
            if (mPropertyCache.ContainsKey(tempKey))
            {
                return mPropertyCache[tempKey];
            }

            // The adapter takes a list of codes; here it always holds a single one.
            List<QuoteCode> codes = new List<QuoteCode>()
            {
                new QuoteCode()
                {
                    ProdCode = snapshot.ProdCode,
                    MarketCode = snapshot.MarketCode
                }
            };

            try
            {
                var property = IuvContext.QuoteAdapter.GetCodeProperty(codes);

                // A null or empty answer is not cached, so the next call asks the adapter again.
                if (property == null || property.Count == 0)
                {
                    return null;
                }

                // The check is repeated inside the lock so that two threads that both missed store
                // only one entry; the first stored property is what every caller then gets.
                lock (mPropertyCache)
                {
                    if (mPropertyCache.ContainsKey(tempKey) == false)
                    {
                        // Only one code was requested, so the first element is taken as its
                        // property.
                        mPropertyCache.Add(tempKey, property.FirstOrDefault());
                    }

                    return mPropertyCache[tempKey];
                }
            }
            catch
            {
                // Any adapter exception yields null and nothing is cached.
                return null;
            }
        }

        /// <summary>
        /// 获取行情快照
        /// </summary>
        public static QuoteSnapshot GetSnapshot(string stockCode, string marketCode)
        {
            // Both codes are upper-cased before the lookup, so neither argument may be null.
            return QuoteDealHelper.GetInstance().GetSnapshot(stockCode.ToUpper(), marketCode.ToUpper());
        }

        /// <summary>
        /// 获取昨收
        /// </summary>
        /// <param name="date">yyyyMMdd</param>
        public static double GetLastPrice(string stockCode, string marketCode, int date)
        {
            // The date is compared as a yyyyMMdd integer with today's date. A value of today or
            // later returns the live price from the two-argument overload instead of a historical
            // close.
            if (date >= int.Parse(System.DateTime.Now.ToString("yyyyMMdd")))
            {
                return GetLastPrice(stockCode, marketCode);
            }

            // ParseExact needs exactly eight digits in yyyyMMdd order; otherwise it throws outside
            // the try block. Adding one day through DateTime rolls correctly over month and year
            // ends.
            DateTime parseDate = DateTime.ParseExact(date.ToString(), "yyyyMMdd", Thread.CurrentThread.CurrentCulture);
            date = int.Parse(parseDate.AddDays(1).ToString("yyyyMMdd"));

            double result = 0;

            try
            {
                // One front-adjusted daily bar is requested from the day after the given date,
                // with offset -1 and a forward direction. The close of the first returned bar is
                // used as the result.
                var kLines = IuvContext.QuoteAdapter.GetKLineByOffset(stockCode, marketCode, KLinePeriod.Day, date, -1, 1, SearchDirection.Forward, RightRecoveryMode.Front);

                if (kLines.Count > 0)
                {
                    result = (double)kLines[0].ClosePrice;
                }
                else
                {
                    // AddDays(0) only reformats parseDate, so the message shows the date the
                    // caller passed, not the shifted one.
                    int now = int.Parse(parseDate.AddDays(0).ToString("yyyyMMdd"));

                    // The modal message box blocks the caller until it is closed, and the method
                    // then returns 0.
                    MessageBox.Show(String.Format("{0}在【{1}】没有成交,无法计算昨收,可能是未结算导致,请将交易系统日期调为前一交易日。", stockCode, now));
                }
            }
            catch
            {
                // Any adapter failure also shows a message box and returns 0, so a zero result can
                // mean either no bar or an error.
                MessageBox.Show(String.Format("{0}的昨收获取失败,默认价格为0,容易遇到意外的风险。", stockCode));
            }

            return result;
        }

        /// <summary>
        /// 通过服务器获取行情快照
        /// </summary>
        public static QuoteSnapshot GetSnapshotFromServer(string stockCode, string marketCode)
        {
            try
            {
                // This bypasses QuoteDealHelper and asks the adapter directly.
                var result = IuvContext.QuoteAdapter.GetSnapshot(stockCode, marketCode);

                // A snapshot counts as empty only when all three conditions hold: no MarketInfo, a
                // LastPrice below 1e-8 and a PreClose below 1e-8. A snapshot that has MarketInfo
                // but zero prices is still returned.
                if (result.MarketInfo == null && result.LastPrice < 0.00000001M && result.PreClose < 0.00000001M)
                {
                    return null;
                }

                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 获取合约最新价
        /// </summary>
        public static double GetLastPrice(string stockCode, string marketCode)
        {
            // A missing snapshot gives 0, the same value as an unknown price.
            var quote = GetSnapshot(stockCode, marketCode);

            if (quote == null)
            {
                return 0;
            }

            // When the instrument is not trading, or its last price is effectively zero, the
            // previous close is used. For example, a suspended code with LastPrice 0 and PreClose
            // 10.50 returns 10.50.
            if (quote.TradeStatus == TradeStatus.NoTrade || quote.TradeStatus == TradeStatus.Stop || quote.TradeStatus == TradeStatus.Pause ||
                quote.LastPrice < 0.00000001M)
            {
                return (double)quote.PreClose;
            }

            return (double)quote.LastPrice;
        }

        /// <summary>
        /// 获取行情价格
        /// </summary>
        public static double GetHandicapPrice(QuoteSnapshot snapshot, Handicap handicap)
        {
            double result = 0;

            if (snapshot == null)
            {
                return result;
            }

            // Each ask or bid level falls back one level toward level 1 when it is missing or
            // zero, and level 1 falls back to LastPrice. For example, SellPrice3 with only two
            // asks gives 0 at index 2, then uses OfferInfos[1]; if that is also 0 it tries
            // OfferInfos[0], then LastPrice.
            switch (handicap)
            {
                case Handicap.SellPrice5:
                    // The count check guards the index, since a thin book can hold fewer than five
                    // levels.
                    if (snapshot.OfferInfos.Count > 4)
                    {
                        result = (double)snapshot.OfferInfos[4].Price;
                    }

                    if (result == 0)
                    {
                        result = GetHandicapPrice(snapshot, Handicap.SellPrice4);
                    }

                    break;
                case Handicap.SellPrice4:
                    if (snapshot.OfferInfos.Count > 3)
                    {
                        result = (double)snapshot.OfferInfos[3].Price;
                    }

                    if (result == 0)
                    {
                        result = GetHandicapPrice(snapshot, Handicap.SellPrice3);
                    }

                    break;
                case Handicap.SellPrice3:
                    if (snapshot.OfferInfos.Count > 2)
                    {
                        result = (double)snapshot.OfferInfos[2].Price;
                    }

                    if (result == 0)
                    {
                        result = GetHandicapPrice(snapshot, Handicap.SellPrice2);
                    }

                    break;
                case Handicap.SellPrice2:
                    if (snapshot.OfferInfos.Count > 1)
                    {
                        result = (double)snapshot.OfferInfos[1].Price;
                    }

                    if (result == 0)
                    {
                        result = GetHandicapPrice(snapshot, Handicap.SellPrice1);
                    }

                    break;
                case Handicap.SellPrice1:
                    // Level 1 reads index 0 without a count check, so it relies on OfferInfos
                    // having at least one entry.
                    result = (double)snapshot.OfferInfos[0].Price;

                    if (result == 0)
                    {
                        result = (double)snapshot.LastPrice;
                    }

                    break;
                case Handicap.LastPrice:
                    // LastPrice has no fallback, so a zero last price returns 0.
                    result = (double)snapshot.LastPrice;
                    break;
                case Handicap.BuyPrice1:
                    // Like SellPrice1, this relies on BidInfos having at least one entry.
                    result = (double)snapshot.BidInfos[0].Price;

                    if (result == 0)
                    {
                        result = (double)snapshot.LastPrice;
                    }

                    break;
                case Handicap.BuyPrice2:
                    if (snapshot.BidInfos.Count > 1)
                    {
                        result = (double)snapshot.BidInfos[1].Price;
                    }

                    if (result == 0)
                    {
                        result = GetHandicapPrice(snapshot, Handicap.BuyPrice1);
                    }

                    break;
                case Handicap.BuyPrice3:
                    if (snapshot.BidInfos.Count > 2)
                    {
                        result = (double)snapshot.BidInfos[2].Price;
                    }

                    if (result == 0)
                    {
                        result = GetHandicapPrice(snapshot, Handicap.BuyPrice2);
                    }

                    break;
                case Handicap.BuyPrice4:
                    if (snapshot.BidInfos.Count > 3)
                    {
                        result = (double)snapshot.BidInfos[3].Price;
                    }

                    if (result == 0)
                    {
                        result = GetHandicapPrice(snapshot, Handicap.BuyPrice3);
                    }

                    break;
                case Handicap.BuyPrice5:
                    if (snapshot.BidInfos.Count > 4)
                    {
                        result = (double)snapshot.BidInfos[4].Price;
                    }

                    if (result == 0)
                    {
                        result = GetHandicapPrice(snapshot, Handicap.BuyPrice4);
                    }

                    break;
                // Any other Handicap value returns 0.
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// 获取行情价格
        /// </summary>
        public static double GetHandicapPrice(QuoteSnapshot snapshot, Handicap handicap, EntrustBS bs, OffsetType type, double offset, double tick = 0.01)
        {
            // The base level price is found first, then shifted, then clamped. Because of this
            // order, an offset can push past a limit and is then pulled back to it.
            double result = GetHandicapPrice(snapshot, handicap);

            if (snapshot == null)
            {
                return result;
            }

            // For example, buying at SellPrice1 of 10.00 with a 3-tick offset and a 0.01 tick
            // gives 10.03; with an UpPrice of 10.02 the method returns 10.02.
            OffsetPrice(ref result, bs, type, offset, tick);

            // The limit prices are used as given, except that an UpPrice of 0 is taken as not
            // populated and no upper clamp is applied.
            if (snapshot.UpPrice > 0 && result > (double)snapshot.UpPrice)
            {
                return (double)snapshot.UpPrice;
            }
            else if (result < (double)snapshot.DownPrice)
            {
                // With a DownPrice of 0, only a result pushed below zero by a sell offset is
                // raised to 0.
                return (double)snapshot.DownPrice;
            }

            return result;
        }

        /// <summary>
        /// 获取行情价格
        /// </summary>
        public static double GetFutuHandicapPrice(QuoteSnapshot snapshot, FutureHandicap handicap)
        {
            // Futures use the snapshot's single SellPrice and BuyPrice fields rather than the
            // OfferInfos and BidInfos lists. A zero there falls back to LastPrice.
            double result = 0;

            if (snapshot == null)
            {
                return result;
            }

            switch (handicap)
            {
                case FutureHandicap.SellPrice1:
                    result = (double)snapshot.SellPrice;

                    if (result == 0)
                    {
                        result = (double)snapshot.LastPrice;
                    }

                    break;
                case FutureHandicap.LastPrice:
                    result = (double)snapshot.LastPrice;
                    break;
                case FutureHandicap.BuyPrice1:
                    result = (double)snapshot.BuyPrice;
                    if (result == 0)
                    {
                        result = (double)snapshot.LastPrice;
                    }

                    break;
                default:
                    break;
            }

            return result;
        }

        /// <summary>
        /// 获取行情价格
        /// </summary>
        public static double GetFutuHandicapPrice(QuoteSnapshot snapshot, FutureHandicap handicap, EntrustBS bs, OffsetType type, double offset, double tick = 0.01)
        {
            // This overload applies the offset only and does not clamp to the limit prices;
            // callers that need bounds can use CorrectPrice or CompareLimitUpAndDownPrice.
            double result = GetFutuHandicapPrice(snapshot, handicap);

            if (snapshot == null)
            {
                return result;
            }

            OffsetPrice(ref result, bs, type, offset, tick);

            return result;
        }

        /// <summary>
        /// 价格偏移
        /// </summary>
        public static void OffsetPrice(ref double price, EntrustBS bs, OffsetType type, double offset, double tick = 0.01)
        {
            // Tick mode truncates the offset to a whole number, so 2.7 ticks with a 0.01 tick
            // gives 0.02. Any other type treats the offset as a ratio of the price, rounded by
            // Utility.RoundPrice with the tick: 10.00 with 0.005 gives about 0.05.
            double realOffset = 0;

            if (type == OffsetType.Tick)
            {
                realOffset = (int)offset * tick;
            }
            else
            {
                realOffset = Utility.RoundPrice(price * offset, tick);
            }

            // Only Buy adds the offset; every other EntrustBS value subtracts it. Buys therefore
            // move up and sells move down.
            if (bs == EntrustBS.Buy)
            {
                price = price + realOffset;
            }
            else
            {
                price = price - realOffset;
            }
        }

        /// <summary>
        /// 修正价格（须小于涨停，大于跌停）
        /// </summary>
        public static void CorrectPrice(QuoteSnapshot snapshot, ref double price)
        {
            if (snapshot == null)
            {
                return;
            }

            // Both limits are read as given, and the price is changed only when it falls outside
            // them.
            var upPirce = (double)snapshot.UpPrice;

            var downPrice = (double)snapshot.DownPrice;

            // If either limit is zero, ±10% of LastPrice is used instead. For example, LastPrice
            // 20 gives bounds of 22 and 18, so 23 becomes 22. If LastPrice is also zero, both
            // bounds are 0 and any positive price becomes 0.
            if (upPirce == 0 || downPrice == 0)
            {
                upPirce = (double)snapshot.LastPrice * 1.1;

                downPrice = (double)snapshot.LastPrice * 0.9;
            }

            if (price > upPirce)
            {
                price = upPirce;

                return;
            }

            if (price < downPrice)
            {
                price = downPrice;

                return;
            }
        }

        /// <summary>
        /// 获取证券状态
        /// </summary>
        public static StockStatus GetStockStatus(QuoteSnapshot snapshot)
        {
            StockStatus result = StockStatus.Default;

            if (snapshot == null)
            {
                return result;
            }

            // Suspension is checked first. A level-1 ask size of 0 with LastPrice at UpPrice means
            // limit-up, and the bid-side mirror means limit-down. Both branches index the first
            // level of the lists, so they need at least one entry.
            if (snapshot.TradeStatus == TradeStatus.NoTrade || snapshot.TradeStatus == TradeStatus.Pause || snapshot.TradeStatus == TradeStatus.Stop)
            {
                result = StockStatus.Suspended;
            }
            else if (snapshot.OfferInfos[0].Amount == 0 && snapshot.LastPrice == snapshot.UpPrice)
            {
                result = StockStatus.LimitUp;
            }
            else if (snapshot.BidInfos[0].Amount == 0 && snapshot.LastPrice == snapshot.DownPrice)
            {
                result = StockStatus.LimitDown;
            }

            return result;
        }

        /// <summary>
        /// 将价格限制在跌停价与涨停价之间
        /// </summary>
        public static double CompareLimitUpAndDownPrice(QuoteSnapshot snapshot, double price)
        {
            double result = 0.0;

            // The lower limit is checked first and both comparisons are inclusive, so a price
            // equal to a limit returns that limit. There is no null check and no zero handling:
            // with an UpPrice of 0, any price above DownPrice returns 0.
            if ((double)snapshot.DownPrice >= price)
            {
                result = (double)snapshot.DownPrice;
            }
            else if ((double)snapshot.UpPrice <= price)
            {
                result = (double)snapshot.UpPrice;
            }
            else
            {
                result = price;
            }

            return result;
        }

        /// <summary>
        /// 获取价格变动基本单位
        /// </summary>
        public static double GetPriceTick(string marketCode)
        {
            double tick = 0.01;

            // The match is a substring test, so any market code containing "SPQ" gets a 0.001 tick
            // and all others get 0.01. The argument must not be null.
            if (marketCode.Contains("SPQ"))
            {
                tick = 0.001;
            }

            return tick;
        }

        /// <summary>
        /// 获取成交量
        /// </summary>
        public static int GetBusinessAmount(string stockCode, string marketCode)
        {
            var snapshot = GetSnapshot(stockCode, marketCode);

            if (snapshot != null)
            {
                // TotalAmount is cast to int, which drops any fractional part; a missing snapshot
                // returns 0.
                return (int)snapshot.TotalAmount;
            }

            return 0;
        }

        /// <summary>
        /// 获取数量
        /// </summary>
        public static int GetHandicapAmount(QuoteSnapshot snapshot, double price, EntrustBS bs)
        {
            int result = 0;

            if (snapshot == null)
            {
                return result;
            }

            // For example, a buy at 10.02 against asks of 10.01×300, 10.02×500 and 10.03×200 sums
            // 300+500, giving 800.
            if (bs == EntrustBS.Buy)
            {
                foreach (var item in snapshot.OfferInfos)
                {
                    // Adds up the book size the order could trade against. Buy orders take from
                    // the asks at or below the price and sell orders take from the bids at or
                    // above it.
                    if (price >= (double)item.Price)
                    {
                        result = result + (int)item.Amount;
                    }
                }
            }
            else
            {
                foreach (var item in snapshot.BidInfos)
                {
                    if (price <= (double)item.Price)
                    {
                        result = result + (int)item.Amount;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 获取数量
        /// </summary>
        public static int GetHandicapAmount(QuoteSnapshot snapshot, Handicap handicap, EntrustBS bs)
        {
            int result = 0;

            if (snapshot == null)
            {
                return 0;
            }

            // LastPrice is handled on its own because its name does not end in a level digit.
            if (handicap != Handicap.LastPrice)
            {
                string code = handicap.ToString();

                // The level is the last character of the enum name, so "SellPrice3" gives 3. This
                // relies on every other Handicap name ending in a single digit, or int.Parse
                // throws.
                int no = int.Parse(code.Substring(code.Length - 1, 1));

                // The side comes from bs, not from the handicap name: a buy sums the asks even
                // when a BuyPrice level is given. Only entries whose No is strictly below the
                // digit are summed; if No runs from 1 to 5, digit 3 adds levels 1 and 2.
                if (bs == EntrustBS.Buy)
                {
                    foreach (var item in snapshot.OfferInfos)
                    {
                        if (no > item.No)
                        {
                            result = result + (int)item.Amount;
                        }
                    }
                }
                else
                {
                    foreach (var item in snapshot.BidInfos)
                    {
                        if (no > item.No)
                        {
                            result = result + (int)item.Amount;
                        }
                    }
                }
            }
            else
            {
                // For LastPrice, only the level-1 size of the opposite side is returned.
                if (bs == EntrustBS.Buy)
                {
                    result = (int)snapshot.OfferInfos[0].Amount;
                }
                else
                {
                    result = (int)snapshot.BidInfos[0].Amount;
                }
            }

            return result;
        }

        /// <summary>
        /// 是否是行情快照
        /// </summary>
        public static bool IsTrueSnapshot(QuoteSnapshot snapshot)
        {
            // A snapshot is rejected if its last price is zero or falls outside the limits. There
            // is no null check, and an UpPrice of 0 rejects any positive LastPrice.
            if (snapshot.LastPrice == 0M)
            {
                return false;
            }
            else if (snapshot.LastPrice > snapshot.UpPrice || snapshot.LastPrice < snapshot.DownPrice)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 是否可以呼出某价位菜单
        /// </summary>
        public static bool IsOwnHandicap(EntrustBS bS, Handicap handicap)
        {
            // Buy orders may use the bid levels and sell orders the ask levels, which are the
            // levels on the order's own side. LastPrice and every other combination return false.
            if (bS == EntrustBS.Buy)
            {
                switch (handicap)
                {
                    case Handicap.BuyPrice1:
                        return true;
                    case Handicap.BuyPrice2:
                        return true;
                    case Handicap.BuyPrice3:
                        return true;
                    case Handicap.BuyPrice4:
                        return true;
                    case Handicap.BuyPrice5:
                        return true;
                    default:
                        break;
                }
            }

            if (bS == EntrustBS.Sell)
            {
                switch (handicap)
                {
                    case Handicap.SellPrice1:
                        return true;
                    case Handicap.SellPrice2:
                        return true;
                    case Handicap.SellPrice3:
                        return true;
                    case Handicap.SellPrice4:
                        return true;
                    case Handicap.SellPrice5:
                        return true;
                    default:
                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// 获取手
        /// </summary>
        public static int GetMinAmount(string prodeCode, string Market)
        {
            var snap = GetSnapshot(prodeCode, Market);

            if (snap == null)
            {
                // A missing snapshot gives 1, so lot-size arithmetic still gets a positive unit.
                return 1;
            }

            return snap.SharesPerHand;
        }

        /// <summary>
        /// 获取逐笔数据
        /// </summary>
        /// <param name="date">yyyyMMdd</param>
        /// <param name="startIndex">起始偏移量位置</param>
        /// <param name="direction">搜索方向：正向、反向</param>
        /// <param name="count">返回的记录条数</param>
        public static IList<TickInfo> GetTick(string prodCode, string marketCode,
            int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Forward, int count = 0)
        {
            // A count of 0 means no limit: each page is requested with count 0 until an empty page
            // arrives. For example, with count 100 and a first page of 60, the next call starts at
            // startIndex+60 and asks for 40.
            List<TickInfo> result = new List<TickInfo>();

            while (true)
            {
                // Pages in the requested direction from startIndex plus the running count. The
                // loop stops when a page comes back empty or the requested count is reached.
                var tick = IuvContext.QuoteAdapter.GetTick(prodCode, marketCode, date, startIndex + result.Count, direction, count > 0 ? count - result.Count : 0);

                if (tick.Count == 0)
                {
                    break;
                }

                result.AddRange(tick);

                // If the adapter returns more than was asked for, the result can exceed count; it
                // is not trimmed.
                if (count > 0 && result.Count >= count)
                {
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// 判断是否换日交易换日,设置并刷新
        /// </summary>
        public static bool? IsSameTradingDay(ref int recordDay, string ProdCode = null, string market = null)
        {
            // The method returns null when the lookup fails or the market date is implausible. It
            // returns false when the snapshot date is newer than recordDay, and updates recordDay
            // in that case. Otherwise it returns true, including when recordDay is later than the
            // market date.
            try
            {
                QuoteSnapshot quote = null;

                if (string.IsNullOrWhiteSpace(ProdCode) || string.IsNullOrWhiteSpace(market))
                {
                    // If either argument is blank, the fixed code "000001" on SH is used as the
                    // date source.
                    quote = IuvContext.QuoteAdapter.GetSnapshot("000001", MarketCode.SH);
                }
                else
                {
                    quote = IuvContext.QuoteAdapter.GetSnapshot(ProdCode, market);
                }

                // A null snapshot throws here, and the catch turns that into a null result.
                int nowDay = quote.MarketDate;

                // A date with fewer than five digits, such as 0, is treated as unknown rather than
                // as an earlier day.
                if (nowDay.ToString().Length < 5)
                {
                    return null;
                }

                if (recordDay < nowDay)
                {
                    recordDay = nowDay;
                    return false;
                }
            }
            catch
            {
                return null;
            }

            return true;
        }
    }
}
