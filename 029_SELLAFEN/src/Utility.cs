/*
 * Static helpers for an algorithmic order engine: sizing share quantities and prices to lot and
 * tick steps, testing whether a moment falls inside trading hours, counting and adding
 * trading-time seconds, and loading minute bars per day. Trading hours come from a quote snapshot
 * for a fixed code and market; when that snapshot is null, they come from a JSON config that is
 * read once and cached in a static field. Config-based period lists are walked in file order and
 * are assumed ascending. The seconds arithmetic packs clock times into integers: periods hold
 * HHmm, and callers pass HHmmss.
 */
using SELLAFEN.Common;
using HSUCF.Log;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.IO;

namespace SELLAFEN
{
    /// <summary>
    /// 工具类
    /// </summary>
    public static class Utility
    {
        #region 字段

        /// <summary>
        /// Cached trading-period config, filled on the first GetTradePeriod call and reused for the
        /// life of the process.
        /// </summary>
        private static List<TradeTime> _tradeTimeConfig;
        /// <summary>
        /// Cached user config, filled on the first GetConfig call.
        /// </summary>
        private static SELLAFENConfig _config;
        /// <summary>
        /// Lock object that serializes Write2CSV, so only one caller at a time checks for and
        /// creates a day's export file.
        /// </summary>
        private static object key = new object();

        #endregion

        #region 方法

        /// <summary>
        /// 将资金通过指定单位（股 或 手）和指定取近似方式 进行计算 
        /// </summary>
        /// <param name="balance"></param>
        /// <param name="price"></param>
        /// <param name="roundType"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Round(double balance, double price, RoundType roundType, int unit = 100)
        {
            // Turns cash into a count of lots. Example: balance 10000, price 3.3 and unit 100 give
            // 30.30 lots; Floor makes that 30, and the method returns 3000 shares.
            var result = balance / price / unit;

            switch (roundType)
            {
                case RoundType.Ceil:
                    result = Math.Ceiling(result);
                    break;

                case RoundType.Floor:
                    result = Math.Floor(result);
                    break;

                case RoundType.Round:
                    result = Math.Round(result, MidpointRounding.AwayFromZero);
                    break;

                // An unlisted RoundType leaves the fraction as it is, so the int cast below
                // truncates toward zero.
                default:
                    break;
            }

            // The cast to int happens before multiplying, so the result is always a whole multiple
            // of unit.
            return ((int)result) * unit;
        }

        /// <summary>
        /// 将拆单的数量近似转换为所需要的单位的值
        /// </summary>
        /// <param name="planAmount"></param>
        /// <param name="roundType"></param>
        /// <param name="unit"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int Round(double planAmount, RoundType roundType, int unit = 100)
        {
            double result = 0;

            // A negative plan yields 0 shares rather than a negative lot count.
            if (planAmount < 0)
            {
                return 0;
            }

            switch (roundType)
            {
                case RoundType.Ceil:
                    result = Math.Ceiling(planAmount / unit);
                    break;

                case RoundType.Floor:
                    result = Math.Floor(planAmount / unit);
                    break;

                case RoundType.Round:
                    result = Math.Round(planAmount / unit, MidpointRounding.AwayFromZero);
                    break;

                // Unlike the balance overload, an unlisted RoundType leaves result at 0 here, so
                // the method returns 0.
                default:
                    break;
            }

            return ((int)result) * unit;
        }

        /// <summary>
        /// 将下单价格依一定的step进行转换，如两位小数，Math.Round(price, 2)
        /// </summary>
        /// <param name="price"></param>
        /// <param name="tick"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double RoundPrice(double price, double tick = 0.01)
        {
            // Snaps the price to the nearest multiple of tick, with halves rounded away from zero,
            // then rounds to 8 decimals to trim the binary error left by multiplying by tick.
            // Example: 3.456 with tick 0.01 gives 345.6, which rounds to 346, and the result is
            // 3.46.
            return Math.Round(((int)Math.Round(price / tick, MidpointRounding.AwayFromZero)) * tick, 8);
        }

        /// <summary>
        /// 判断是否处于市场开启的时候
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? IsTradeTime()
        {
            try
            {
                // Sections come from a live snapshot of a fixed code and market; a null snapshot
                // throws here and the method returns null.
                IList<TradeSection> sections = QuoteHelper.GetSnapshot("510300", "SH").MarketInfo.TradeSections;

                int hhmm = 0;

                hhmm = int.Parse(DateTime.Now.ToString("HHmm"));

                // Relies on sections being in ascending order. With sections 930–1130 and
                // 1300–1500, 12:00 passes the first section and is below 1300, so it returns
                // false; 10:00 returns true; 15:30 falls through every section and returns null.
                foreach (TradeSection i in sections)
                {
                    if (hhmm < i.OpenTime)
                    {
                        return false;
                    }
                    else if (hhmm < i.CloseTime)
                    {
                        return true;
                    }
                }
            }
            catch
            { }

            return null;
        }

        /// <summary>
        /// 判断证券是否交易
        /// </summary>
        /// <param name="periods"></param>
        /// <returns>true：交易，false：不交易，null：异常</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? IsTradeTime(IList<TradeSection> periods)
        {
            try
            {
                // Null means "unknown" to callers, as it does for the other overloads.
                if (periods == null)
                {
                    return null;
                }

                // periodList holds copies of the sections; periodListLunch holds the gaps between
                // each pair of neighbouring sections, running from one section's close to the next
                // one's open.
                List<TradeSection> periodList = new List<TradeSection>();
                List<TradeSection> periodListLunch = new List<TradeSection>();
                // 上午开始，下午结束
                for (int i = 0; i < periods.Count(); ++i)
                {
                    if (i == 0)
                    {
                        TradeSection section = new TradeSection();
                        section.OpenMinutes = periods[i].OpenMinutes;
                        section.CloseMinutes = periods[i].CloseMinutes;

                        periodList.Add(section);
                    }
                    else
                    {
                        TradeSection section = new TradeSection();
                        section.OpenMinutes = periods[i].OpenMinutes;
                        section.CloseMinutes = periods[i].CloseMinutes;

                        periodList.Add(section);

                        TradeSection swap = new TradeSection();
                        swap.OpenMinutes = periods[i - 1].CloseMinutes;
                        swap.CloseMinutes = periods[i].OpenMinutes;

                        periodListLunch.Add(swap);                        
                    }
                }


                // Both loops use strict comparisons, so a time exactly at an open or close
                // boundary matches neither list and falls through to null. Times before the first
                // open or after the last close also return null.
                int currentTime = (DateTimeHelper.GetZeroTimeCount(DateTime.Now));
                foreach (TradeSection no1 in periodList)
                {
                    if (currentTime > no1.OpenMinutes && currentTime < no1.CloseMinutes)
                    {
                        return true;
                    }
                }
                foreach (TradeSection no in periodListLunch)
                {
                    if (currentTime > no.OpenMinutes && currentTime < no.CloseMinutes)
                    {
                        return false;
                    }
                }
            }
            catch { }

            return null;
        }

        /// <summary>
        /// 判断标的是否交易
        /// </summary>
        /// <param name="underlying"></param>
        /// <param name="code"></param>
        /// <param name="market"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? IsTradeTime(UnderlyingTypeEnum underlying, string code = "", string market = "")
        {
             // Evaluates the current local time for the given instrument type.
             return IsTradeTime(DateTime.Now, underlying, code, market);
        }

        /// <summary>
        /// 判断标的是否交易
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="underlying"></param>
        /// <param name="code"></param>
        /// <param name="market"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? IsTradeTime(DateTime dateTime, UnderlyingTypeEnum underlying, string code = "", string market = "")
        {
            //判断是否是证券的
            if (underlying == UnderlyingTypeEnum.Stock || underlying == UnderlyingTypeEnum.Fund)
            {
                return IsTradeTime(dateTime);
            }
            //判断是否是期货的
            else if (underlying == UnderlyingTypeEnum.Futures)
            {
                return FutureHelper.IsTradeTime(code, market, dateTime);
            }

            return null;
        }

        /// <summary>
        /// 判断指定时间是否处于市场开启的时候
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? IsTradeTime(DateTime dateTime)
        {
            try
            {
                // dynamic lets the loop below read OpenTime and CloseTime from either source's
                // element type, with the lookup resolved at run time; a failed lookup throws into
                // the catch and yields null.
                dynamic tradeSections = null;

                QuoteSnapshot snapshot = QuoteHelper.GetSnapshot("510300", "SH");
                // With no snapshot, the method falls back to the config periods whose MarketType
                // is "0".
                if (snapshot == null)
                {
                    tradeSections = GetTradePeriod(o => o.MarketType == "0");
                }
                else
                {
                    tradeSections = snapshot.MarketInfo.TradeSections;
                }

                int hhmm = int.Parse(dateTime.ToString("HHmm"));

                // Uses the same ascending scan as the parameterless overload: false before a
                // section opens, true inside it, null after the last one.
                foreach (var section in tradeSections)
                {
                    if (hhmm < section.OpenTime)
                    {
                        return false;
                    }
                    else if (hhmm < section.CloseTime)
                    {
                        return true;
                    }
                }

                
            }
            catch
            { }

            return null;
        }

        /// <summary>
        /// 获取指定市场的交易时段
        /// </summary>
        /// <param name="predicate"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<TradeTimePeriod> GetTradePeriod(Func<TradeTime, bool> predicate)
        {
            // Loads QCTradeTimeConfig.json from the Config folder under the application base
            // directory, once per process.
            if (_tradeTimeConfig == null)
            {
                _tradeTimeConfig = JsonHelper.Read<List<TradeTime>>(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "QCTradeTimeConfig.json"));
            }

            // First throws if no entry matches the predicate; callers that catch exceptions then
            // report null.
            return _tradeTimeConfig.First(predicate).Periods;
        }


        /// <summary>
        /// 获取某条算法的片数
        /// </summary>
        /// <param name="beginTime"></param>
        /// <param name="endTime"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSliceCount(DateTime beginTime, DateTime endTime, int step)
        {
            // Seconds are dropped: each time is truncated to HHmm and padded to HHmmss, so
            // 09:30:45 counts as 93000.
            int hmmsBegin = int.Parse(beginTime.ToString("HHmm")) * 100;
            int hmmsEnd = int.Parse(endTime.ToString("HHmm")) * 100;
            int seconds = GetSeconds(hmmsBegin, hmmsEnd);

            // Example: 09:30 to 10:00 with step 60 gives 1800 trading seconds and 30 slices. A
            // range shorter than one step still returns 1.
            return Math.Max(1, (int)Math.Floor(((decimal)seconds) / step));
        }

        /// <summary>
        /// 根据参与比获取片数
        /// </summary>
        /// <param name="ratio"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSliceCount(double ratio)
        {
            int slice;

            // A zero ratio returns 0 slices, which avoids dividing by zero.
            if (ratio == 0.0)
            {
                slice = 0;
            }
            else
            {
                // Example: ratio 0.3 gives 1/0.3 ≈ 3.33, which rounds up to 4 slices.
                slice = (int)(Math.Round(Math.Ceiling(1 / ratio), 0));
            }

            return slice;
        }

        /// <summary>
        /// 获取两个时间点之间的交易时间秒数
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSeconds(int begin, int end)
        {
            // Both arguments are HHmmss integers, while period bounds are HHmm; this is why every
            // bound is multiplied by 100 below.
            if (begin > end)
            {
                throw new ArgumentException(string.Format("begin value ({0}) can't be greater then end ({1})!", begin, end));
            }

            int seconds = 0;
            // Clips [begin, end] to each configured period and sums the overlaps. With periods
            // 930–1130 and 1300–1500, begin 100000 and end 133000: the first period adds
            // 113000−100000, which is 5400 s; in the second, begin is raised to 130000 and 1800 s
            // is added, for a total of 7200.
            foreach (var t in GetTradePeriod(o => o.MarketType == "0"))
            {
                if (begin < t.EndTime * 100)
                {
                    // A begin that falls before a period, such as in a lunch gap, is moved up to
                    // that period's start, so the time between periods is never counted.
                    if (begin < t.BeginTime * 100)
                    {
                        begin = t.BeginTime * 100;
                    }

                    if (end > t.EndTime * 100)
                    {
                        seconds += GetSeconds(t.EndTime * 100) - GetSeconds(begin);

                    }
                    else
                    {
                        // An end that lies at or before the clipped begin, such as an end inside a
                        // gap, adds nothing and stops the scan.
                        if (end <= begin)
                        {
                            break;
                        }
                        seconds += GetSeconds(end) - GetSeconds(begin);
                        break;
                    }
                }
            }
            return seconds;
        }
        /// <summary>
        /// Converts an HHmmss integer to seconds since midnight by peeling off two digits at a
        /// time. Example: 93000 gives s=0, m=30, h=9, which is 34200.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSeconds(int value)
        {
            int s = value % 100;
            value = value / 100;
            int m = value % 100;
            value = value / 100;
            int h = value % 100;
            return h * 3600 + m * 60 + s;
        }

        /// <summary>
        /// 获取两个时间点之间的交易时间秒数
        /// </summary>
        /// <param name="begin"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSeconds(DateTime begin, DateTime end)
        {
            // Keeps seconds, unlike GetSliceCount, and counts only time inside the configured
            // periods.
            int hhmmssBegin = int.Parse(begin.ToString("HHmmss"));
            int hhmmssEnd = int.Parse(end.ToString("HHmmss"));
            return GetSeconds(hhmmssBegin, hhmmssEnd);
        }

        /// <summary>
        /// 增加一些交易时间秒数
        /// </summary>
        /// <param name="time"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime AddTradeSeconds(this DateTime time, int value)
        {
            // Zero or a negative value returns the time unchanged.
            if (value - 0 < 0.0001)
            {
                return time;
            }

            // Plain clock addition is the result if no period can hold the remaining seconds, for
            // example when time is after the last period.
            DateTime date = time.AddSeconds((value));
            int clock = int.Parse(time.ToString("HHmmss"));
            // Walks the periods and spends value against each one's remaining time. Example:
            // 11:29:00 plus 120 with periods 930–1130 and 1300–1500: 60 s remain before 113000, so
            // value drops to 60; the next period raises the clock to 130000, and the result is
            // 13:01:00 on the same day.
            foreach (var t in GetTradePeriod(o => o.MarketType == "0"))
            {
                if (clock < t.BeginTime * 100)
                {
                    clock = t.BeginTime * 100;
                }
                else if (clock > t.EndTime * 100)
                {
                    continue;
                }

                int seconds = GetSeconds(clock, t.EndTime * 100);
                if (seconds >= value) // 在一个时间段内
                {
                    // The result is rebuilt from the calendar date of time and the period-adjusted
                    // clock, so it never moves to another day.
                    date = new DateTime(time.Year, time.Month, time.Day, clock / 10000, clock % 10000 / 100, clock % 100).AddSeconds(value);
                    break;
                }
                else // 跨时间段
                {
                    clock = t.EndTime;
                    value -= seconds;
                }
            }

            return date;
        }

        /// <summary>
        /// 增加一些交易时间秒数
        /// </summary>
        /// <param name="time"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime AddTradeSeconds(this DateTime time, double value)
        {
            // Fractional counterpart of the int overload: the walk is the same, but the comparison
            // and the remaining value keep fractions of a second.
            if (value - 0 < 0.0001)
            {
                return time;
            }

            DateTime date = time.AddSeconds((value));
            int clock = int.Parse(time.ToString("HHmmss"));
            foreach (var t in GetTradePeriod(o => o.MarketType == "0"))
            {
                if (clock < t.BeginTime * 100)
                {
                    clock = t.BeginTime * 100;
                }
                else if (clock > t.EndTime * 100)
                {
                    continue;
                }

                int seconds = GetSeconds(clock, t.EndTime * 100);
                if (seconds >= value) // 在一个时间段内
                {
                    date = new DateTime(time.Year, time.Month, time.Day, clock / 10000, clock % 10000 / 100, clock % 100).AddSeconds(value);
                    break;
                }
                else // 跨时间段
                {
                    clock = t.EndTime;
                    value -= seconds;
                }
            }
            return date;
        }

        /// <summary>
        /// 拆单
        /// 每笔子单不超过当前上限，上限每拆一笔递减100
        /// </summary>
        /// <param name="totalAmount"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<int> SplitEntrustAmount(int totalAmount)
        {
            // Splits an order into child orders whose cap starts at 1,000,000 and drops by 100
            // after each child. Example: 2,500,000 becomes 1,000,000, then 999,900, then the
            // remaining 500,100. A total of zero or less returns an empty list.
            List<int> children = new List<int>();
            int child = 0;//每次生成的子单的数量
            int balance = 1000000;//子单初始上限
            while (totalAmount > 0)
            {
                if (totalAmount > balance)
                {
                    child = balance;
                }
                else
                {
                    child = totalAmount;//不满足循环，直接添加额度
                }

                children.Add(child);
                totalAmount -= child;
                balance -= 100;
            }

            return children;
        }

        /// <summary>
        /// 获取交易开始之前的时段
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TradeTimePeriod GetBeforeInitPeriod()
        {
            // HHmm window from midnight up to 09:25, read by IsInitTime.
            return new TradeTimePeriod
            {
                BeginTime = 0,
                EndTime = 925
            };
        }

        /// <summary>
        /// 获取交易所初始化时段
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TradeTimePeriod GetInitPeriod()
        {
            // HHmm window from 09:25 to 09:30, read by IsInitTime.
            return new TradeTimePeriod
            {
                BeginTime = 925,
                EndTime = 930
            };
        }

        /// <summary>
        /// 是否不接受快照
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool NoSnapShotPeriod()
        {
            TradeTimePeriod period = new TradeTimePeriod();
            period.BeginTime = 0;
            period.EndTime = 930;

            // Returns true from 00:00 up to, but not including, 09:30 local time, and false at
            // other times.
            int hhmm = int.Parse(DateTime.Now.ToString("HHmm"));

            if (hhmm >= period.BeginTime && hhmm < period.EndTime)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 是否初始化时段
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool? IsInitTime()
        {
            // A three-state result: false before 09:25, null from 09:25 to before 09:30, and true
            // from 09:30 onward.
            TradeTimePeriod period = GetBeforeInitPeriod();
            TradeTimePeriod periodNext = GetInitPeriod();

            int hhmm = int.Parse(DateTime.Now.ToString("HHmm"));
            if (hhmm >= period.BeginTime && hhmm < period.EndTime)
            {
                return false;
            }
            else if (hhmm >= periodNext.BeginTime && hhmm < periodNext.EndTime)
            {
                return null;
            }

            return true;
        }

        /// <summary>
        /// 判断价格是否在己方买卖档位上报价
        /// </summary>
        /// <param name="entrustBS"></param>
        /// <param name="handicap"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsOwnPlate(EntrustBS entrustBS, Handicap handicap)
        {
            // True only when the price level is on the order's own side of the book (a buy at a
            // bid level, a sell at an ask level); every other pairing, including any other
            // EntrustBS value, returns false.
            if (entrustBS == EntrustBS.Buy)
            {
                switch (handicap)
                {
                    case Handicap.BuyPrice1:
                    case Handicap.BuyPrice2:
                    case Handicap.BuyPrice3:
                    case Handicap.BuyPrice4:
                    case Handicap.BuyPrice5:
                        return true;
                }
            }
            else if (entrustBS == EntrustBS.Sell)
            {
                switch (handicap)
                {
                    case Handicap.SellPrice5:
                    case Handicap.SellPrice4:
                    case Handicap.SellPrice3:
                    case Handicap.SellPrice2:
                    case Handicap.SellPrice1:
                        return true;
                }
            }

            //肯定是对手方盘口，肯定报价
            return false;
        }

        /// <summary>
        /// Maps a quantity-offset choice to a fraction from 0.1 to 0.5; Non and unknown values give
        /// 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetRandomAmount(SubQuantityRandomOffsetType offsetType)
        {
            switch (offsetType)
            {
                case SubQuantityRandomOffsetType.Non:
                    return 0;
                case SubQuantityRandomOffsetType.TopFiftyPersent:
                    return 0.5;
                case SubQuantityRandomOffsetType.TopFortyPersent:
                    return 0.4;
                case SubQuantityRandomOffsetType.TopThirtyPersent:
                    return 0.3;
                case SubQuantityRandomOffsetType.TopTwentyPersent:
                    return 0.2;
                case SubQuantityRandomOffsetType.TopTenPersent:
                    return 0.1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Maps a time-offset choice to a fraction from 0.1 to 0.4; there is no 0.5 case, and Non
        /// and unknown values give 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double GetRandomTimeSpan(RandomOffsetType offsetType)
        {
            switch (offsetType)
            {
                case RandomOffsetType.Non:
                    return 0;
                case RandomOffsetType.TopFortyPersent:
                    return 0.4;
                case RandomOffsetType.TopThirtyPersent:
                    return 0.3;
                case RandomOffsetType.TopTwentyPersent:
                    return 0.2;
                case RandomOffsetType.TopTenPersent:
                    return 0.1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Converts a step choice to seconds; an unknown value falls back to 5 seconds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSliceSetp(AlgorithmicStepTpye timeStep)
        {
            switch (timeStep)
            {
                case AlgorithmicStepTpye.FiveMinute:
                    return 5 * 60;
                case AlgorithmicStepTpye.FiveSecond:
                    return 5;
                case AlgorithmicStepTpye.OneMinute:
                    return 60;
                case AlgorithmicStepTpye.TenSecond:
                    return 10;
                case AlgorithmicStepTpye.ThirtySecond:
                    return 30;
                case AlgorithmicStepTpye.TwentySecond:
                    return 20;
                case AlgorithmicStepTpye.TwoMinute:
                    return 2 * 60;
                default:
                    return 5;
            }
        }

        #endregion
        #region 方法


        /// <summary>
        /// 获取指定天数的分时数据
        /// </summary>
        /// <param name="count">获取天数,必须从昨天开始往前推算</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<KLineInfo>> GetKLinesMinuteByDays(string code, string market, int count)
        {
            try
            {
                SortedList<int, List<KLineInfo>> minueKlines = new SortedList<int, List<KLineInfo>>();
                // Requests count + 1 daily bars; their dates serve as anchors for the minute-bar
                // requests below.
                System.Collections.Generic.IList<IUV.Common.Models.KLineInfo> daylines = ((IQuoteBase)IuvContext.QuoteAdapter).GetKLineByOffset(code, market, IUV.Common.Models.KLinePeriod.DayK, 0, -1, count + 1, IUV.Common.Models.SearchDirection.Forward, IUV.Common.Models.RightRecoveryMode.BeforeRight, null);

                // Fetches the days in parallel batches of five. Example: count 12 runs batches 0,
                // 1 and 2, anchored at daylines[0], [5] and [10]. If daylines is shorter than
                // that, the indexing throws inside that batch only, and the batch is skipped.
                Parallel.For(0, (int)Math.Ceiling((count) / 5.0), (i) =>
                {
                    try
                    {
                        // Each batch requests 5 * 240 minute bars, searching backward from its
                        // anchor date.
                        IList<KLineInfo> pars = ((IQuoteBase)IuvContext.QuoteAdapter).GetKLineByOffset(code, market, IUV.Common.Models.KLinePeriod.MinuteK, daylines[i * 5].Date, -1, 5 * 240, IUV.Common.Models.SearchDirection.Backward, IUV.Common.Models.RightRecoveryMode.BeforeRight, null);
                        SortedList<int, List<KLineInfo>> kline = new SortedList<int, List<KLineInfo>>();

                        foreach (KLineInfo item in pars)
                        {
                            if (kline.ContainsKey(item.Date))
                            {
                                kline[item.Date].Add(item);
                            }
                            else
                            {
                                // Bars dated today never get a list of their own, so all of
                                // today's bars are dropped and only past days are kept.
                                if (item.Date != int.Parse(DateTime.Now.Date.ToString("yyyyMMdd")))
                                    kline.Add(item.Date, new List<KLineInfo> { item });
                            }
                        }

                        // The shared sorted list is written by several batches, so each merge runs
                        // under its lock. When batches overlap on a day, the first batch to insert
                        // it wins. The result is ordered by date ascending.
                        lock (minueKlines)
                        foreach (KeyValuePair<int, List<KLineInfo>> kvp in kline)
                        {
                            if (minueKlines.ContainsKey(kvp.Key) == false)
                            {
                                minueKlines.Add(kvp.Key, kvp.Value);
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                });
                //导出分时数据

                Write2CSV(minueKlines.Values.ToList(), code);
                // Each inner list holds one day's minute bars. An outer failure is logged and
                // returns null, while a failed batch only leaves its days out.
                return minueKlines.Values.ToList();
            }
            catch (Exception ex)
            {
                SELLAFENUserContext.Logger.LogError(ex.ToString());
                return null;
            }

        }

        /// <summary>
        /// Variant anchored at a given date: it reads count daily bars forward from the day after
        /// that date, then fetches minute bars in parallel ranges of three days. Example: count 7
        /// yields ranges [0..2], [3..5] and [6..6], because ibegin 8 is clamped to 6. Today is not
        /// filtered out, and nothing is exported.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<List<KLineInfo>> GetKLinesMinuteByDays(string code, string market, int count, DateTime datetime)
        {
            try
            {

                SortedList<int, List<KLineInfo>> minueKlines = new SortedList<int, List<KLineInfo>>();

                IList<KLineInfo> daylines = ((IQuoteBase)IuvContext.QuoteAdapter).GetKLineByOffset(code, market, IUV.Common.Models.KLinePeriod.DayK, (int)DateTimeHelper.DateTimeToLongDate(datetime) + 1, -1, count, IUV.Common.Models.SearchDirection.Forward, IUV.Common.Models.RightRecoveryMode.AfterRight, null);
                Parallel.For(0, (int)Math.Ceiling((count) / 3.0), (i) =>
                {
                    try
                    {
                        // ibegin is the last day of this batch's range; the clamp keeps it within
                        // the count requested days.
                        int ibegin = i * 3 + 2;
                        if (ibegin >= count)
                        {
                            ibegin = count - 1;
                        }
                        IList<KLineInfo> pars = ((IQuoteBase)IuvContext.QuoteAdapter).GetKLineByRange(code, market, daylines[i * 3].Date, daylines[ibegin].Date, IUV.Common.Models.KLinePeriod.MinuteK, IUV.Common.Models.RightRecoveryMode.BeforeRight, null);

                        SortedList<int, List<KLineInfo>> kline = new SortedList<int, List<KLineInfo>>();

                        foreach (KLineInfo item in pars)
                        {
                            if (kline.ContainsKey(item.Date))
                            {
                                kline[item.Date].Add(item);
                            }
                            else
                            {
                                kline.Add(item.Date, new List<KLineInfo> { item });
                            }
                        }

                        // The merge is the same as the first overload: it runs under a lock, the
                        // first batch to insert a day wins, and days come out ordered by date.
                        lock (minueKlines)
                        foreach (KeyValuePair<int, List<KLineInfo>> kvp in kline)
                        {
                            if (minueKlines.ContainsKey(kvp.Key) == false)
                            {
                                minueKlines.Add(kvp.Key, kvp.Value);
                            }
                        }
                    }
                    catch
                    {
                    }
                });

                return minueKlines.Values.ToList();
            }
            catch (Exception ex)
            {
                SELLAFENUserContext.Logger.LogException(ex);

                return null;
            }

        }
        /// <summary>
        /// 获取配置信息类
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SELLAFENConfig GetConfig()
        {
            // Reads the user config once from the path in Consts.UserConfig and returns the same
            // instance after that.
            if (_config == null)
            {
                _config = JsonHelper.Read<SELLAFENConfig>(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Consts.UserConfig));
            }
            return _config;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Write2CSV(List<List<KLineInfo>> listInfo, string code)
        {
            try
            {
                // Exports minute bars to Log/<code><yyyyMMdd>.log under the base directory. An
                // existing file stops the write, so each code is exported at most once per day; an
                // empty or null list writes nothing.
                lock (key)
                {
                    if (listInfo == null || listInfo.Count == 0)
                    {
                        return;
                    }

                    code = code + DateTime.Now.ToString("yyyyMMdd");

                    string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", code + ".log");

                    if (File.Exists(filePath))
                    {
                        return;
                    }

                    StreamWriter wr = new StreamWriter(filePath, false);

                    // CSV header, followed by one row per bar in day order.
                    wr.WriteLine(string.Format("{0},{1},{2}", "Date", "Time", "Amount"));

                    foreach (List<KLineInfo> list in listInfo)
                    {
                        foreach (KLineInfo item in list)
                        {
                            wr.WriteLine(string.Format("{0},{1},{2}", item.Date, item.Time, item.Amount));
                        }
                    }

                    wr.Close();
                }
            }
            catch { }
        }
        #endregion
    }
}
