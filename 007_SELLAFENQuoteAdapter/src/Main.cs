/*
 * Builds synthetic K-lines for a multi-leg option combination by weighting each leg's 1-minute
 * closes, then derives longer periods from that composite series.
 * GetOptionCompositeBuildMonitorKLineByOffset runs CompositeTargetKLines either synchronously or
 * on the thread pool. That method loads each leg's 1-minute history through GetHistoryMin1KLines,
 * aligns the legs trade date by trade date and minute by minute, and caches the composite per
 * combination list. Minute periods are then produced by CalculateKLine and calendar periods by
 * ConvertKLineToDay, and both collapse groups of bars through ConvertKLine2D. The session mode and
 * price precision are instance fields that builds overwrite and later conversions read, so
 * concurrent builds share them.
 */
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace SELLAFEN.QuoteAdapter
{
    /// <summary>
    /// Quote adapter that adds composite K-line support on top of VirtualQuoteBase. The 1-minute
    /// leg cache and the composite cache live as long as the instance, and only
    /// ClearOptionCompositeBuildMonitorCache removes entries from them.
    /// </summary>
    public class Main : VirtualQuoteBase
    {
        // 日盘夜盘一盘存在变量
        private TradeSectionMode tradeSectionMode;

        //记录行情历史1分k
        private ConcurrentDictionary<QuoteCode, List<KLineInfo>> dicHistMin1ByProdCode;
        //记录合成指标的历史k线
        private ConcurrentDictionary<List<OptionCompositeBuildMonitorModel>, ConcurrentDictionary<KLinePeriod, List<KLineInfo>>> compositeDics2;
        /// <summary>
        /// Decimal places used when rounding composite prices, and stamped on every generated bar.
        /// It starts at 3 and is replaced by the precision of each non-underlying leg bar seen
        /// during a build, so later period conversions inherit whatever value the most recent build
        /// left.
        /// </summary>
        private int pricePricesion;

        /// <summary>
        /// Creates both caches empty. tradeSectionMode keeps its default value until
        /// GetTradeSessionMode runs during the first uncached build.
        /// </summary>
        public Main() : base()
        {
            //初始化行情历史1分k
            dicHistMin1ByProdCode = new ConcurrentDictionary<QuoteCode, List<KLineInfo>>();

            //记录合成指标的历史k线
            compositeDics2 = new ConcurrentDictionary<List<OptionCompositeBuildMonitorModel>, ConcurrentDictionary<KLinePeriod, List<KLineInfo>>>();

            //价格小数位数 全局公共变量
            pricePricesion = 3;
        }

        #region 指标合成

        /// <summary>
        /// 合成监控K线
        /// </summary>
        /// <param name="codes"></param>
        /// <param name="period">k线周期</param>
        /// <param name="date">日期</param>
        /// <param name="time">时间</param>
        /// <param name="count">限制数量</param>
        /// <param name="direction"></param>
        /// <param name="mode"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override IList<KLineInfo> GetOptionCompositeBuildMonitorKLineByOffset(List<OptionCompositeBuildMonitorModel> codes, KLinePeriod period = KLinePeriod.day, int date = 0, int time = -1, int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.BeforeRight, Action<List<QuoteCode>, IList<KLineInfo>> callback = null)
        {
            // With a callback, the work is queued on the default task scheduler and the method
            // returns null at once. The callback later receives the bars, or null after a logged
            // failure, and its first argument is always null.
            if (callback != null)
            {
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        callback(null, CompositeTargetKLines(codes, period, date, time, count, direction, mode));
                    }
                    catch (Exception ex)
                    {
                        QuoteAdapterLogger.Logger.LogError($"报错[{ex.StackTrace}]", "GetOptionCompositeBuildMonitorKLineByOffset");
                        callback(null, null);
                    }
                }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);

                return null;
            }

            // Without a callback, any exception from the build propagates to the caller.
            return CompositeTargetKLines(codes, period, date, time, count, direction, mode);
        }

        /// <summary>
        /// 清空指标合成缓存
        /// </summary>
        /// <param name="mic"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ClearOptionCompositeBuildMonitorCache(string mic)
        {
            // Removes every cached composite that has at least one leg whose MarketCode begins
            // with mic plus a dot, e.g. mic "ABC" matches "ABC.XY" but not "ABCD.XY". It also
            // evicts the cached 1-minute history of every leg of that combination, including legs
            // from other markets.
            try
            {
                if (compositeDics2 != null)
                {
                    // Keys of a ConcurrentDictionary is a snapshot, so removing entries inside
                    // this loop does not disturb the enumeration.
                    foreach (var key2 in compositeDics2.Keys.Where(key => key.Exists(t => t.MarketCode.StartsWith(mic + "."))))
                    {
                        ConcurrentDictionary<KLinePeriod, List<KLineInfo>> val;
                        compositeDics2.TryRemove(key2, out val);

                        if (dicHistMin1ByProdCode != null)
                        {
                            foreach (var item in key2)
                            {
                                List<KLineInfo> val2;
                                // The key is rebuilt from the leg's product and market codes, the
                                // same way GetHistoryMin1KLines built the cache key when it stored
                                // the history.
                                var key = new QuoteCode(item.ProdCode, item.MarketCode);
                                dicHistMin1ByProdCode.TryRemove(key, out val2);
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 合成指标
        /// </summary>
        /// <param name="build"></param>
        /// <param name="period"></param>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <param name="count"></param>
        /// <param name="direction"></param>
        /// <param name="mode"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<KLineInfo> CompositeTargetKLines(List<OptionCompositeBuildMonitorModel> build, KLinePeriod period = KLinePeriod.day, int date = 0, int time = -1, int count = 200, SearchDirection direction = SearchDirection.Backward, RightRecoveryMode mode = RightRecoveryMode.BeforeRight)
        {
            // Builds and caches the 1-minute composite the first time this combination list is
            // seen, then derives and caches the requested period and returns at most count bars.
            // The cache key is the List instance, and List does not override equality, so only a
            // call passing the same list object reuses the result; an equal list built anew
            // triggers a full rebuild.
            try
            {
                var min1KLines = new List<KLineInfo>();

                // Only the first request for this list loads history. Later calls ignore date,
                // time, direction and mode for loading and reuse what was built then.
                if (!compositeDics2.ContainsKey(build))
                {
                    var dicKLines = new ConcurrentDictionary<QuoteCode, IList<KLineInfo>>();
                    var dicTradeDates = new ConcurrentDictionary<QuoteCode, List<int>>();
                    IList<TradeSection> tradeSections = null;

                    #region 过滤掉基础行情的K线

                    // startDate ends as the latest first-bar date across the option legs, and
                    // endDate as the earliest last-bar date, which gives the range every leg
                    // covers. Example: legs spanning 20240102 to 20240310 and 20240115 to 20240305
                    // give 20240115 to 20240305.
                    int startDate = 0;
                    int endDate = 0;
                    // Option legs are loaded first because their overlap fixes startDate, and the
                    // underlying legs then page back to that date.
                    var filterBuilds = build.Where(t => !t.IsUnderlying);
                    foreach (var curBulid in filterBuilds)
                    {
                        // The trade sections and session mode come from the first leg processed
                        // and are reused for all legs.
                        if (tradeSections == null)
                        {
                            tradeSections = GetTradeSections(curBulid.ProdCode, curBulid.MarketCode);
                            // GetTradeSessionMode writes the shared tradeSectionMode, which every
                            // later step of this build and ConvertKLineToDay read.
                            GetTradeSessionMode(tradeSections);
                        }

                        QuoteCode quoteCode;
                        // IsUnderlying is false here, so history is paged back until the backend
                        // returns an empty page. startDate is passed in but is not used in that
                        // mode.
                        List<KLineInfo> kLines = GetHistoryMin1KLines(date, time, direction, mode, curBulid.IsUnderlying, startDate, curBulid, out quoteCode);
                        dicKLines.TryAdd(quoteCode, kLines);
                        dicTradeDates.TryAdd(quoteCode, kLines.Select(t => t.Date).Distinct().ToList());

                        // First and Last throw on an empty list, so each leg needs at least one
                        // bar.
                        int curStartDate = kLines.First().Date;
                        int curEndDate = kLines.Last().Date;
                        if (startDate < curStartDate)
                        {
                            startDate = curStartDate;
                        }

                        if (endDate == 0 || endDate > curEndDate)
                        {
                            endDate = curEndDate;
                        }
                    }

                    //当有两个合成指标数据都为空时的边界情况
                    if (startDate == 0)
                    {
                        // With no option legs, startDate stays 0 and falls back to one year before
                        // the current local date in yyyyMMdd form, so underlying legs only page
                        // back about a year.
                        startDate = Convert.ToInt32(DateTime.Now.AddYears(-1).ToString("yyyyMMdd"));
                    }
                    #endregion

                    #region 补齐基础合约

                    foreach (var curBulid in build.Where(t => t.IsUnderlying))
                    {
                        if (tradeSections == null)
                        {
                            tradeSections = GetTradeSections(curBulid.ProdCode, curBulid.MarketCode);
                            GetTradeSessionMode(tradeSections);
                        }
                        QuoteCode quoteCode;
                        // IsUnderlying is true here, so paging stops once the loaded history
                        // reaches startDate instead of exhausting the backend.
                        List<KLineInfo> kLines = GetHistoryMin1KLines(date, time, direction, mode, curBulid.IsUnderlying, startDate, curBulid, out quoteCode);
                        dicKLines.TryAdd(quoteCode, kLines);
                        dicTradeDates.TryAdd(quoteCode, kLines.Select(t => t.Date).Distinct().ToList());
                        // Underlying legs set endDate only when no option leg has set it.
                        if (endDate == 0)
                        {
                            endDate = kLines.Last().Date;
                        }
                    }
                    #endregion

                    #region 计算合并

                    var dicResultKLines = new ConcurrentDictionary<QuoteCode, IList<KLineInfo>>();

                    List<int> tradeDates = null;

                    // Unions the distinct dates of all legs, so a date present for any leg becomes
                    // a candidate. A leg that lacks that date simply contributes no bars for it.
                    foreach (var key in dicTradeDates.Keys)
                    {
                        if (tradeDates == null)
                        {
                            tradeDates = dicTradeDates[key];
                        }
                        else
                        {
                            tradeDates = tradeDates.Union(dicTradeDates[key]).ToList();
                        }
                    }

                    bool isFullData = true;
                    // Candidate dates are cut to the common range and sorted ascending, which
                    // gettPreTradeDate relies on.
                    tradeDates = tradeDates.Where(t => t >= startDate && t <= endDate).OrderBy(t => t).ToList();
                    foreach (var tradeDate in tradeDates)
                    {
                        // isFullData is reset for each date. If any leg is flagged incomplete, the
                        // whole date is skipped below.
                        isFullData = true;
                        foreach (var key in dicKLines.Keys)
                        {
                            IList<KLineInfo> tmpLines = null;

                            // Outside pure day sessions, a trade date's window starts on the
                            // previous candidate date at the first section's close time. It ends
                            // at the last section's close on this date, so bars stamped on the
                            // previous calendar evening fall into this date.
                            if (tradeSectionMode != TradeSectionMode.DaytimePlate)
                            {
                                var firstCloseTime = tradeSections.First().CloseTime;
                                var closeTime = tradeSections.Last().CloseTime;
                                var openDateTime = DateTime.MinValue;
                                var closeDateTime = DateTime.MinValue;
                                DateTime.TryParseExact(gettPreTradeDate(tradeDates, tradeDate) + firstCloseTime.ToString().PadLeft(4, '0'), "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out openDateTime);
                                DateTime.TryParseExact(tradeDate + closeTime.ToString().PadLeft(4, '0'), "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out closeDateTime);
                                tmpLines = dicKLines[key].Where(t => t.DateTime >= openDateTime && t.DateTime <= closeDateTime).ToList();
                            }
                            else
                            {
                                // Day mode matches bars by their Date field only.
                                tmpLines = dicKLines[key].Where(t => t.Date == tradeDate).ToList();
                            }

                            // An empty window is not treated as incomplete. It is stored, and the
                            // leg just has no bars for this date.
                            if (tmpLines.Count() > 0)
                            {
                                if (tradeSectionMode != TradeSectionMode.DaytimePlate)
                                {
                                    var closeTime = tradeSections.Last().CloseTime;
                                    DateTime closeDateTime;
                                    DateTime.TryParseExact(tradeDate + closeTime.ToString().PadLeft(4, '0'), "yyyyMMddHHmm", CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out closeDateTime);

                                    // In night modes, a window that stops before the last close
                                    // counts as incomplete only on the last candidate date. In day
                                    // mode, any date whose last bar precedes the last section's
                                    // close is dropped.
                                    if (tmpLines.Last().DateTime < closeDateTime && tradeDates.Last() == tradeDate)
                                    {
                                        isFullData = false;
                                        // continue skips storing this leg's window, but the date
                                        // is discarded anyway once the leg loop ends.
                                        continue;
                                    }
                                }
                                else if (tmpLines.Last().Time < tradeSections.Last().CloseTime)
                                {
                                    isFullData = false;
                                    continue;
                                }
                            }

                            // dicResultKLines holds only the current date's window for each leg,
                            // and each kept date overwrites the previous one.
                            if (dicResultKLines.ContainsKey(key))
                            {
                                dicResultKLines.TryUpdate(key, tmpLines, dicResultKLines[key]);
                            }
                            else
                            {
                                dicResultKLines.TryAdd(key, tmpLines);
                            }
                        }

                        if (!isFullData)
                        {
                            continue;
                        }

                        // Walks every minute of every trade section and emits one composite bar
                        // for each minute in which at least one leg has a bar.
                        foreach (var tradeSection in tradeSections)
                        {
                            // Counting starts one minute after OpenTime: an OpenTime of 930 gives
                            // hour 9, minute 31 and a first tradeTime of 931.
                            var hour = tradeSection.OpenTime / 100;
                            var minute = tradeSection.OpenTime % 100 + 1;
                            var tradeTime = hour * 100 + minute;

                            // The last clause alone keeps the loop running while tradeTime is at
                            // most CloseTime, in any mode. The middle clause lets a section
                            // crossing midnight in NightPlateAcrossTheDay mode, with negative
                            // OpenMinutes and positive CloseMinutes, run from its OpenTime up to
                            // 2359 before wrapping. Example: a 2100 to 0230 section yields 2101
                            // through 2359, then 0000 through 0230.
                            while ((tradeSectionMode != TradeSectionMode.NightPlateAcrossTheDay && tradeTime <= tradeSection.CloseTime) || (tradeSectionMode == TradeSectionMode.NightPlateAcrossTheDay && tradeSection.OpenMinutes < 0 && tradeSection.CloseMinutes > 0 && tradeTime >= tradeSection.OpenTime && tradeTime <= 2359) || (tradeTime <= tradeSection.CloseTime || (tradeSectionMode == TradeSectionMode.NightPlateAcrossTheDay && tradeTime <= tradeSection.CloseTime)))
                            {
                                var invalidNum = 0;
                                decimal totalUnit = 0;
                                decimal closePrice = 0;
                                decimal sumPrice = 0;
                                decimal resultPrice = 0;

                                int dateTemp = 0;
                                int timeTemp = 0;
                                DateTime dateTemp2 = DateTime.Now;

                                // Each leg is matched on Time only, taking the first bar in its
                                // stored window with that minute.
                                foreach (var o in build)
                                {
                                    var key = new QuoteCode()
                                    {
                                        ProdCode = o.ProdCode,
                                        MarketCode = o.MarketCode
                                    };
                                    if (dicResultKLines.ContainsKey(key))
                                    {
                                        //找到对应的1分K线
                                        var kLineInfo = dicResultKLines[key].FirstOrDefault(t => t.Time == tradeTime);
                                        if (kLineInfo != null)
                                        {
                                            // totalUnit sums signed contract units, closePrice
                                            // sums signed close times hands, and sumPrice sums
                                            // that same product times contract unit. Date and time
                                            // are taken from the last leg that had a bar.
                                            totalUnit += (decimal)o.Signal * o.ContractUnit;
                                            closePrice += kLineInfo.ClosePrice * (decimal)o.Signal * o.NumberOfHands;
                                            sumPrice += kLineInfo.ClosePrice * (decimal)o.Signal * o.NumberOfHands * o.ContractUnit;
                                            dateTemp = kLineInfo.Date;
                                            timeTemp = kLineInfo.Time;
                                            dateTemp2 = kLineInfo.DateTime;
                                            if (!o.IsUnderlying)
                                            {
                                                // Only option legs set the shared precision, so the
                                                // underlying's precision does not drive rounding
                                                // whenever an option bar is present.
                                                pricePricesion = kLineInfo.PricePricesion;
                                            }
                                        }
                                        else
                                        {
                                            invalidNum += 1;
                                        }
                                    }
                                    else
                                    {
                                        invalidNum += 1;
                                    }
                                }

                                // A minute is emitted when at least one leg had a bar. Legs
                                // without a bar are simply left out of the sums.
                                if (invalidNum != build.Count())
                                {
                                    // Example one: signals 1 and -1, unit 10 each, hands 2 and 1,
                                    // closes 5 and 3 give totalUnit 0, so the price is closePrice
                                    // 5*2 - 3*1 = 7. Example two: signal 1 for both, units 10 and
                                    // 5, hands 1 and 2, closes 5 and 2 give sumPrice 50 + 20 = 70;
                                    // divided by totalUnit 15 and rounded at precision 3, that is
                                    // 4.667.
                                    totalUnit = Math.Abs(totalUnit);
                                    if (totalUnit == decimal.Zero)
                                    {
                                        resultPrice = closePrice;
                                    }
                                    else
                                    {
                                        resultPrice = Math.Round(sumPrice / totalUnit, pricePricesion);
                                    }

                                    // Composite minute bars are flat: open, high, low and close
                                    // all equal the computed price.
                                    var kLine = new KLineInfo()
                                    {
                                        ClosePrice = resultPrice,
                                        OpenPrice = resultPrice,
                                        LowPrice = resultPrice,
                                        HighPrice = resultPrice,
                                        PricePricesion = pricePricesion,
                                        Date = dateTemp,
                                        Time = timeTemp,
                                        DateTime = dateTemp2,
                                    };

                                    min1KLines.Add(kLine);
                                }

                                // Advances one minute, rolling minute 60 into the next hour and
                                // hour 24 back to 0, so sections crossing midnight continue at
                                // 0000.
                                minute++;

                                if (minute == 60)
                                {
                                    hour++;
                                    minute = 0;
                                }
                                if (hour == 24 && minute == 0)
                                {
                                    hour = 0;
                                }

                                tradeTime = hour * 100 + minute;
                            }
                        }
                    }
                    #endregion

                    // Only the 1-minute series is stored at this point. Other periods are added to
                    // this inner dictionary on demand.
                    var dic = new ConcurrentDictionary<KLinePeriod, List<KLineInfo>>();
                    dic.TryAdd(KLinePeriod.min1, min1KLines);

                    compositeDics2.TryAdd(build, dic);
                }

                var periodKLines = compositeDics2[build];
                // A period already derived for this list is returned from the cache without
                // recomputation.
                if (periodKLines.ContainsKey(period))
                {
                    min1KLines = periodKLines[period];
                }
                else
                {
                    var oneMinKLines = periodKLines[KLinePeriod.min1];

                    // Minute periods group a fixed count of consecutive composite bars. Calendar
                    // periods are cut by date using the trade sections of the first leg in the
                    // list.
                    switch (period)
                    {
                        case KLinePeriod.min3:
                            {
                                min1KLines = CalculateKLine(3, oneMinKLines);
                            }
                            break;
                        case KLinePeriod.min5:
                            {
                                min1KLines = CalculateKLine(5, oneMinKLines);
                            }
                            break;
                        case KLinePeriod.min10:
                            {
                                min1KLines = CalculateKLine(10, oneMinKLines);
                            }
                            break;
                        case KLinePeriod.min15:
                            {
                                min1KLines = CalculateKLine(15, oneMinKLines);
                            }
                            break;
                        case KLinePeriod.min30:
                            {
                                min1KLines = CalculateKLine(30, oneMinKLines);
                            }
                            break;
                        case KLinePeriod.min60:
                            {
                                min1KLines = CalculateKLine(60, oneMinKLines);
                            }
                            break;
                        case KLinePeriod.min120:
                            {
                                min1KLines = CalculateKLine(120, oneMinKLines);
                            }
                            break;

                        case KLinePeriod.min240:
                            {
                                min1KLines = CalculateKLine(240, oneMinKLines);
                            }
                            break;
                        case KLinePeriod.day:
                            {
                                min1KLines = ConvertKLineToDay(period, oneMinKLines, build.First());
                            }
                            break;
                        case KLinePeriod.week:
                            {
                                min1KLines = ConvertKLineToDay(period, oneMinKLines, build.First());
                            }
                            break;
                        case KLinePeriod.month:
                            {
                                min1KLines = ConvertKLineToDay(period, oneMinKLines, build.First());
                            }
                            break;
                        case KLinePeriod.year:
                            {
                                min1KLines = ConvertKLineToDay(period, oneMinKLines, build.First());
                            }
                            break;

                        // An unsupported period returns null and is not cached.
                        default:
                            return null;
                    }

                    periodKLines.TryAdd(period, min1KLines);
                }

                // With no anchor, the newest count bars are returned. When count exceeds the
                // total, the negative Skip skips nothing and all bars are returned.
                if (date == 0 && time == -1)
                {
                    return min1KLines.Skip(min1KLines.Count() - count).Take(count).ToList();
                }
                else
                {
                    // Otherwise only bars at or before the given date and time are kept, parsed as
                    // yyyyMMddHHmm. A time of 930 is padded to 0930, e.g. 202403150930. An
                    // unparsable value yields DateTime.MinValue and so no bars.
                    var allKLines = min1KLines.Where(t => t.DateTime <= GetDateTime(date.ToString() + time.ToString().PadLeft(4, '0')));

                    return allKLines.Skip(allKLines.Count() - count).Take(count).ToList();
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Classifies the session from the first trade section. An OpenTime after 1800 means a
        /// night session, and it crosses the day when CloseMinutes is positive; anything else is
        /// day only. The result goes into the shared tradeSectionMode field, so a build for another
        /// product changes it for later conversions on this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetTradeSessionMode(IList<TradeSection> tradeSections)
        {
            var firstTradeSection = tradeSections.First();
            if (firstTradeSection.OpenTime > 1800)
            {
                if (firstTradeSection.CloseMinutes > 0)
                {
                    //夜盘跨天
                    tradeSectionMode = TradeSectionMode.NightPlateAcrossTheDay;
                }
                else
                {
                    //夜盘
                    tradeSectionMode = TradeSectionMode.NightPlate;
                }
            }
            else
            {
                tradeSectionMode = TradeSectionMode.DaytimePlate;
            }
        }

        /// <summary>
        /// Reads the trade sections from the current snapshot's market info, and throws when the
        /// snapshot, its market info or its sections are missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static IList<TradeSection> GetTradeSections(string prodCode, string marketCode)
        {
            var tradeSections = IuvContext.QuoteAdapter.GetSnapshot(prodCode, marketCode)?.MarketInfo?.TradeSections;
            if (tradeSections == null)
            {
                throw new Exception("没有找到交易时间");
            }

            return tradeSections;
        }

        /// <summary>
        /// 获取合约的历史1分K线，并按商品编码和市场编码缓存
        /// </summary>
        /// <param name="date"></param>
        /// <param name="time"></param>
        /// <param name="direction"></param>
        /// <param name="mode"></param>
        /// <param name="useTradeDate">是否按交易日向前补齐</param>
        /// <param name="tradeDate"></param>
        /// <param name="build"></param>
        /// <param name="quoteCode"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<KLineInfo> GetHistoryMin1KLines(int date, int time, SearchDirection direction, RightRecoveryMode mode, bool useTradeDate, int tradeDate, OptionCompositeBuildMonitorModel build, out QuoteCode quoteCode)
        {
            // When this leg is already cached, the cached list is returned regardless of the date,
            // time and direction now requested. The same list object is handed to every later
            // caller.
            var min1KLines = new List<KLineInfo>();
            quoteCode = new QuoteCode() { ProdCode = build.ProdCode, MarketCode = build.MarketCode };

            if (!dicHistMin1ByProdCode.ContainsKey(quoteCode))
            {
                // The first page holds up to 1000 one-minute bars anchored at date and time.
                IList<KLineInfo> kLines = IuvContext.QuoteAdapter.GetKLineByOffset(build.ProdCode, build.MarketCode, RelateType.Main, KLinePeriod.min1, date, time, 1000, direction, mode);
                min1KLines.AddRange(kLines);
                bool morePages = false;
                // First throws if the first page is empty.
                KLineInfo curKLine = kLines.First();
                int curDate = curKLine.Date;
                // With useTradeDate, paging continues while the anchor bar's date is after
                // tradeDate. Otherwise it continues until a page comes back empty, which loads all
                // history the backend offers.
                if (useTradeDate)
                {
                    morePages = curDate > tradeDate;
                }
                else
                {
                    morePages = kLines.Count() > 0;
                }
                while (morePages)
                {
                    if (kLines != null && kLines.Count() > 0)
                    {
                        curKLine = kLines.First();
                        curDate = curKLine.Date;
                        // Each further page is anchored at the earliest bar loaded so far and
                        // prepended. This keeps the list ascending provided each page is itself
                        // returned oldest first.
                        kLines = IuvContext.QuoteAdapter.GetKLineByOffset(build.ProdCode, build.MarketCode, RelateType.Main, KLinePeriod.min1, curKLine.Date, curKLine.Time, 1000, direction, mode);
                        min1KLines.InsertRange(0, kLines);
                        if (useTradeDate)
                        {
                            // curDate is the anchor's date, taken before this fetch, so one more
                            // page is loaded after the one that reached tradeDate. Example: with
                            // tradeDate 20240108 and anchors 20240110 then 20240105, paging stops
                            // after the page fetched from 20240105.
                            morePages = curDate > tradeDate;
                        }
                        else
                        {
                            morePages = kLines.Count() > 0;
                        }
                    }
                    else
                    {
                        // A null or empty page ends paging in either mode.
                        break;
                    }
                }
                dicHistMin1ByProdCode.TryAdd(quoteCode, min1KLines);
            }
            else
            {
                min1KLines = dicHistMin1ByProdCode[quoteCode];
            }

            return min1KLines;
        }

        /// <summary>
        /// Parses the yyyyMMddHHmm format and returns DateTime.MinValue when parsing fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static DateTime GetDateTime(string strDateTime)
        {
            var formats = new[] { "yyyyMMddHHmm" };
            DateTime.TryParseExact(strDateTime, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime);
            return dateTime;
        }

        /// <summary>
        /// Collapses the composite 1-minute series into day, week, month or year bars. Trade
        /// sections come from the leg's snapshot, or else from the first market listed for its Mic.
        /// In non-day session modes each window is stretched back to the previous trade date. Any
        /// other period returns an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<KLineInfo> ConvertKLineToDay(KLinePeriod period, List<KLineInfo> min1KLines, OptionCompositeBuildMonitorModel curBulid)
        {
            var tradeSections = IuvContext.QuoteAdapter.GetSnapshot(curBulid.ProdCode, curBulid.MarketCode)?.MarketInfo?.TradeSections;
            if (tradeSections == null)
            {
                tradeSections = IuvContext.QuoteAdapter.GetMarketList(curBulid.Mic)?.FirstOrDefault()?.TradeSections;
                if (tradeSections == null)
                {
                    throw new Exception("没有找到交易时间");
                }
            }

            var kLines = new List<KLineInfo>();
            if (period == KLinePeriod.week)
            {
                int startDate = min1KLines.First().Date;
                var firstDate = min1KLines.First().DateTime;
                int dayOfWeekStartValue = 6;
                // dayOfWeekStartValue is the number of days from the first bar's weekday to
                // Friday, so the first window ends that Friday. A first bar on a weekend throws.
                switch (firstDate.DayOfWeek)
                {
                    case DayOfWeek.Monday:
                        dayOfWeekStartValue = 4;
                        break;
                    case DayOfWeek.Tuesday:
                        dayOfWeekStartValue = 3;
                        break;
                    case DayOfWeek.Wednesday:
                        dayOfWeekStartValue = 2;
                        break;
                    case DayOfWeek.Thursday:
                        dayOfWeekStartValue = 1;
                        break;
                    case DayOfWeek.Friday:
                        dayOfWeekStartValue = 0;
                        break;
                    default:
                        throw new Exception("1分K线的第一个数据的DayOfWeek值不是周间日，无法进行计算。");

                }

                var tradeDates = min1KLines.Select(t => t.Date).Distinct().ToList();

                // Example: a first bar on Wednesday 20240306 gives endDate 20240308. The next
                // window then runs from 20240309 to 20240315.
                var endDateTime = firstDate.AddDays(dayOfWeekStartValue);
                int endDate = Convert.ToInt32(endDateTime.ToString("yyyyMMdd"));

                // Windows step by seven calendar days until startDate passes the last bar's date.
                // Weeks with no bars produce nothing.
                while (startDate <= min1KLines.Last().Date)
                {
                    IEnumerable<KLineInfo> allWeekKLine = null;
                    if (tradeSectionMode != TradeSectionMode.DaytimePlate)
                    {
                        // Weekly, monthly and yearly windows open at the first section's OpenTime
                        // on the previous trade date. Daily windows use CloseTime instead.
                        var openTime = tradeSections.First().OpenTime;
                        var tmpDates = tradeDates.Where(t => t >= startDate && t <= endDate);
                        // In non-day modes, a week with no trade dates leaves allWeekKLine null,
                        // and that week is skipped.
                        if (tmpDates != null && tmpDates.Count() > 0)
                        {
                            var openDateTime = DateTime.MinValue;
                            // The window opens at the first section's OpenTime on the trade date
                            // before the week's first trade date. For the earliest date in the
                            // series, gettPreTradeDate returns that date itself.
                            DateTime.TryParseExact(gettPreTradeDate(tradeDates, tmpDates.First()) + openTime.ToString().PadLeft(4, '0'), "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out openDateTime);

                            var endDateTime2 = DateTime.MinValue;
                            DateTime.TryParseExact(endDate + tradeSections.Last().CloseTime.ToString().PadLeft(4, '0'), "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out endDateTime2);

                            allWeekKLine = min1KLines.Where(t => t.DateTime >= openDateTime && t.DateTime <= endDateTime2);
                        }
                    }
                    else
                    {
                        allWeekKLine = min1KLines.Where(t => t.Date >= startDate && t.Date <= endDate);
                    }
                    if (allWeekKLine != null && allWeekKLine.Count() > 0)
                    {
                        kLines.Add(ConvertKLine2D(allWeekKLine));
                    }

                    // The next window starts the day after the previous Friday, so weekend dates
                    // fall into the following week's range.
                    startDate = Convert.ToInt32(endDateTime.AddDays(1).ToString("yyyyMMdd"));
                    endDateTime = endDateTime.AddDays(7);
                    endDate = Convert.ToInt32(endDateTime.ToString("yyyyMMdd"));
                }
            }
            else if (period == KLinePeriod.month || period == KLinePeriod.year)
            {
                var tradeDates = min1KLines.Select(t => t.Date).Distinct().ToList();
                // Groups by yyyyMM, or by yyyy for the year. Example: 20240315 / 100 = 202403.
                int unit = period == KLinePeriod.year ? 10000 : 100;
                // Each distinct yyyyMM or yyyy value becomes one bar, in order of first
                // appearance.
                foreach (var month in min1KLines.Select(t => t.Date / unit).Distinct())
                {
                    IEnumerable<KLineInfo> allMonthKLine = null;
                    if (tradeSectionMode != TradeSectionMode.DaytimePlate)
                    {
                        var openTime = tradeSections.First().OpenTime;
                        // This month's dates are sorted, so First and Last are its earliest and
                        // latest trade dates.
                        var tmpDates = min1KLines.Where(t => t.Date / unit == month).Select(t => t.Date).Distinct().OrderBy(t => t);
                        var openDateTime = DateTime.MinValue;
                        var endDateTime = DateTime.MinValue;
                        DateTime.TryParseExact(gettPreTradeDate(tradeDates, tmpDates.First()) + openTime.ToString().PadLeft(4, '0'), "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out openDateTime);
                        DateTime.TryParseExact(tmpDates.Last() + tradeSections.Last().CloseTime.ToString().PadLeft(4, '0'), "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out endDateTime);
                        allMonthKLine = min1KLines.Where(t => t.DateTime >= openDateTime && t.DateTime <= endDateTime);
                    }
                    else
                    {
                        allMonthKLine = min1KLines.Where(t => t.Date / unit == month);
                    }

                    if (allMonthKLine.Count() > 0)
                    {
                        kLines.Add(ConvertKLine2D(allMonthKLine));
                    }
                }
            }
            else if (period == KLinePeriod.day)
            {
                // Produces one bar per distinct date in the series, in the order the dates first
                // appear.
                var tradeDates = min1KLines.Select(t => t.Date).Distinct().ToList();
                foreach (var tradeDate in tradeDates)
                {
                    IEnumerable<KLineInfo> allDayKLine = null;
                    if(tradeSectionMode != TradeSectionMode.DaytimePlate)
                    {
                        // Example: a first section closing at 230 and a last closing at 1500 give,
                        // for 20240306 preceded by 20240305, the window 202403050230 to
                        // 202403061500.
                        var closeTime = tradeSections.First().CloseTime;
                        var openDateTime = DateTime.MinValue;
                        DateTime.TryParseExact(gettPreTradeDate(tradeDates, tradeDate) + closeTime.ToString().PadLeft(4, '0'), "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out openDateTime);

                        var endDateTime = DateTime.MinValue;
                        DateTime.TryParseExact(tradeDate + tradeSections.Last().CloseTime.ToString().PadLeft(4, '0'), "yyyyMMddHHmm", CultureInfo.InvariantCulture, DateTimeStyles.None, out endDateTime);

                        allDayKLine = min1KLines.Where(t => t.DateTime >= openDateTime && t.DateTime <= endDateTime);
                    }
                    else
                    {
                        allDayKLine = min1KLines.Where(t => t.Date == tradeDate);
                    }
                    if (allDayKLine.Count() > 0)
                    {
                        kLines.Add(ConvertKLine2D(allDayKLine));
                    }
                }
            }

            return kLines;
        }

        /// <summary>
        /// 获得指定日的前一个交易日
        /// </summary>
        /// <param name="allTradeDates"></param>
        /// <param name="tradeDate"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int gettPreTradeDate(List<int> allTradeDates, int tradeDate)
        {
            // Finds the last entry at or before tradeDate by index, so the list must be in
            // ascending order. At index 0 it returns that first entry, making the earliest date
            // its own predecessor; otherwise it returns the entry just before the match. Example:
            // with 20240102, 20240103 and 20240105, date 20240105 gives 20240103, and 20240104
            // gives 20240102. If no entry is at or before tradeDate, it throws.
            int preTradeDate;
            var index = allTradeDates.FindLastIndex(t => t <= tradeDate);
            if (index == -1)
            {
                throw new Exception($"没有找到{ tradeDate}的前一个交易日");
            }
            else
            {
                if (index == 0)
                {
                    if (tradeDate == allTradeDates[index])
                    {
                        preTradeDate = tradeDate;
                    }
                    else
                    {
                        preTradeDate = allTradeDates[index];
                    }
                }
                else
                {
                    preTradeDate = allTradeDates[index - 1];
                }
            }

            return preTradeDate;
        }

        /// <summary>
        /// Merges every x consecutive bars into one, by position rather than by clock time, so the
        /// last group may be shorter. The ceil(count / x) output bars are split into ranges of 500,
        /// each handled by a thread-pool work item that signals its own ManualResetEvent. Example:
        /// 3000 bars with x of 3 give 1000 output bars across two items, covering 0 to 500 and 500
        /// to 1000. An empty input queues nothing and returns an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<KLineInfo> CalculateKLine(int x, List<KLineInfo> min1KLines)
        {
            //将K线分块
            List<KLineInfo> mergeMin1KLines = new List<KLineInfo>();
            List<ManualResetEvent> mreList = new List<ManualResetEvent>();

            decimal kLineLengthRemainder = Math.Ceiling((decimal)min1KLines.Count() / (decimal)x);

            int kLineLenPerThread = 500;
            var queueUserWorkItemResultModels = new List<WorkItemResult>();

            int taskNum = Convert.ToInt32(Math.Ceiling(kLineLengthRemainder / kLineLenPerThread));
            for (int i = 0; i < taskNum; i++)
            {
                // endKLineIndex is clamped to the output bar count, so the last range stops at the
                // final group.
                int startKLineIndex = kLineLenPerThread * i, endKLineIndex = kLineLenPerThread * (i + 1);

                if (endKLineIndex > Convert.ToInt32(kLineLengthRemainder))
                {
                    endKLineIndex = Convert.ToInt32(kLineLengthRemainder);
                }

                ManualResetEvent mre = new ManualResetEvent(false);
                mreList.Add(mre);
                ThreadPool.QueueUserWorkItem(delegate (object obj)
                {
                    var kLines = new List<KLineInfo>();

                    // Output bar j covers input bars j*x through j*x+x-1.
                    for (int j = startKLineIndex; j < endKLineIndex; j++)
                    {
                        IEnumerable<KLineInfo> min1KLinesInfos = min1KLines.Skip(j * x).Take(x);

                        var curMergeKLineInfo = ConvertKLine2D(min1KLinesInfos);

                        kLines.Add(curMergeKLineInfo);
                    }

                    // Work items finish in any order, so results are gathered under a lock
                    // together with their start index.
                    lock (queueUserWorkItemResultModels)
                    {
                        queueUserWorkItemResultModels.Add(new WorkItemResult() { StartIndex = startKLineIndex, KLines = kLines });
                    }

                    mre.Set();
                }, mre);
            }

            //等待所有异步操作结束  
            foreach (var handle in mreList)
            {
                // Blocks the calling thread until every work item has set its event.
                handle.WaitOne();
            }

            // Ordering by StartIndex restores chronological order across the ranges.
            foreach (var queueUserWorkItemResultModel in queueUserWorkItemResultModels.OrderBy(t => t.StartIndex))
            {
                mergeMin1KLines.AddRange(queueUserWorkItemResultModel.KLines);
            }

            return mergeMin1KLines;
        }

        /// <summary>
        /// Collapses a non-empty run of bars into one, using closing prices only. Open is the first
        /// close, high and low are the extreme closes, close is the last close, and date and time
        /// come from the last bar; precision comes from the shared field. Example: closes 5, 7, 4,
        /// 6 give open 5, high 7, low 4, close 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private KLineInfo ConvertKLine2D(IEnumerable<KLineInfo> kLineInfos)
        {
            var firstKLineInfo = kLineInfos.First();
            var lastKLineInfo = kLineInfos.Last();

            var openPrice = firstKLineInfo.ClosePrice;
            var highPrice = kLineInfos.Max(t => t.ClosePrice);
            var lowPrice = kLineInfos.Min(t => t.ClosePrice);
            var closePrice = lastKLineInfo.ClosePrice;

            return new KLineInfo()
            {
                ClosePrice = closePrice,
                OpenPrice = openPrice,
                LowPrice = lowPrice,
                HighPrice = highPrice,
                PricePricesion = pricePricesion,
                Date = lastKLineInfo.Date,
                Time = lastKLineInfo.Time,
                DateTime = lastKLineInfo.DateTime,
            };

        }

        /// <summary>
        /// Returns a label-only snapshot for a set of codes: each code's snapshot is fetched,
        /// missing ones are skipped, and product codes, market codes and names are joined with
        /// underscores, e.g. codes A and B give ProdCode A_B. Null or empty input, no snapshots
        /// found, or any logged exception gives null. Only the three joined fields are set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override QuoteSnapshot GetOptionCompositeBuildMonitorSnapshot(List<QuoteCode> codes)
        {
            try
            {
                if (codes == null || codes.Count() == 0)
                {
                    return null;
                }
                var quoteSnapshots = new List<QuoteSnapshot>();
                foreach (var qc in codes)
                {
                    var quote = IuvContext.QuoteAdapter.GetSnapshot(qc.ProdCode, qc.MarketCode);
                    if (quote != null)
                    {
                        quoteSnapshots.Add(quote);
                    }
                }

                if (quoteSnapshots.Count() == 0)
                {
                    return null;
                }

                return new QuoteSnapshot
                {
                    ProdCode = string.Join("_", quoteSnapshots.Select(q => q.ProdCode)),
                    MarketCode = string.Join("_", quoteSnapshots.Select(q => q.MarketCode)),
                    Name = string.Join("_", quoteSnapshots.Select(q => q.Name))
                };
            }
            catch (Exception ex)
            {
                QuoteAdapterLogger.Logger.LogError(ex.Message + "::::" + ex.StackTrace, "行情端获取快照异常");
                return null;
            }
        }
        #endregion 指标合成

        /// <summary>
        /// Carries one work item's output bars together with the index of its first output bar, so
        /// CalculateKLine can reassemble the ranges in order.
        /// </summary>
        internal class WorkItemResult
        {
            public int StartIndex { get; set; }

            public IEnumerable<KLineInfo> KLines { get; set; }
        }
    }
}
