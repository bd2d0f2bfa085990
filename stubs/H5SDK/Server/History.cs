// Stand-in for the H5 quote SDK: native-backed SDK not served here, no quote server reachable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Hundsun.H5.SDK;

namespace H5Sdk
{
    /// <summary>Trends, candles and ticks, all built from the book's minutes and daily candles.</summary>
    public sealed partial class QuoteServer
    {
        private Product Named(Record r)
        {
            return Find(r.GetItem(167).GetString(0), r.GetItem(48).GetString(0));
        }

        private static void Names(Record q, Record r, Product p)
        {
            q.Set(48, p == null ? r.GetItem(48).GetString(0) : p.D.Code).Set(167, p == null ? r.GetItem(167).GetString(0) : p.D.HqTypeCode);
        }

        /// <summary>6001 the trend from min_time on; 6007 the trend with its date.</summary>
        private void Trend(int function, Record r, Record q)
        {
            var p = Named(r);
            Names(q, r, p);
            int from = function == 6001 ? (int)r.GetItem(10014).GetInt32(0) : 0;
            if (function == 6001)
                q.Set(20041, TradingDate).Set(20015, 0).Set(10014, from);
            var g = q.SetGroup(20043);
            if (p == null)
                return;
            long vol = 0;
            double bal = 0;
            foreach (var m in p.Minutes)
            {
                vol += m.Volume;
                bal += m.Turnover;
                if (m.Time < from)
                    continue;
                var x = g.Add().Set(10014, m.Time).Set(44, Px(m.Price)).Set(50, vol == 0 ? 0.0 : Px(bal / vol)).Set(387, m.Volume).Set(8504, (long)Math.Round(m.Turnover));
                if (function == 6001)
                    x.Set(230, TradingDate).Set(49, vol == 0 ? 0.0 : Px(bal / vol));
                else
                    x.Set(20041, TradingDate);
            }
        }

        /// <summary>
        /// Candles of a period (candle_period: 1, 2, 3, 4, 5 = 1, 5, 15, 30, 60 minutes from the
        /// minutes walked from the earlier daily candles (Product.WalkDay), oldest first, then from
        /// today's minutes; 6 day, 7 week, 8 month, 9 year from the daily candles and today).
        /// </summary>
        private List<Candle> CandlesOf(Product p, int period)
        {
            int[] minutes = { 0, 1, 5, 15, 30, 60 };
            if (period >= 1 && period <= 5)
            {
                int n = minutes[period];
                var list = new List<Candle>();
                var walked = p.Days.Where(c => c.Date < TradingDate).OrderBy(c => c.Date).Select(c => Tuple.Create(c.Date, p.WalkDay(c))).ToList();
                walked.Add(Tuple.Create(TradingDate, p.Minutes));
                foreach (var bucket in walked.SelectMany(d => d.Item2.GroupBy(m => (ToMinutes(m.Time) - ToMinutes(d.Item2[0].Time)) / n, (k, b) => Tuple.Create(d.Item1, b.ToList()))))
                {
                    var ms = bucket.Item2;
                    list.Add(new Candle
                    {
                        Date = bucket.Item1, Time = ms[ms.Count - 1].Time, Open = ms[0].Price, Close = ms[ms.Count - 1].Price,
                        High = ms.Max(m => m.Price), Low = ms.Min(m => m.Price), Volume = ms.Sum(m => m.Volume), Turnover = ms.Sum(m => m.Turnover),
                    });
                }
                return list;
            }
            var days = new List<Candle>(p.Days.OrderBy(c => c.Date));
            var today = p.Today(TradingDate);
            if (today != null && (days.Count == 0 || days[days.Count - 1].Date < TradingDate))
                days.Add(today);
            if (period == 6)
                return days;
            if (period < 7 || period > 9)
                return new List<Candle>();
            Func<Candle, int> key;
            if (period == 7)
                key = c => { var d = Day(c.Date); return d.Year * 100 + ISOWeek.GetWeekOfYear(d); };
            else if (period == 8)
                key = c => c.Date / 100;
            else
                key = c => c.Date / 10000;
            return days.GroupBy(key).Select(b =>
            {
                var cs = b.ToList();
                return new Candle
                {
                    Date = cs[cs.Count - 1].Date, Open = cs[0].Open, Close = cs[cs.Count - 1].Close, High = cs.Max(c => c.High), Low = cs.Min(c => c.Low),
                    Volume = cs.Sum(c => c.Volume), Turnover = cs.Sum(c => c.Turnover),
                };
            }).ToList();
        }

        private static DateTime Day(int yyyymmdd)
        {
            return DateTime.ParseExact(yyyymmdd.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 6002: data_count candles from date / min_time (date 0 = the latest), search_direction 1
        /// toward earlier ones: the latest before the date and time asked (all up to the latest
        /// for date 0), so paging on from a page's first candle gives the ones before it; otherwise
        /// toward later ones, from the date and time asked on (for date 0, the latest data_count too:
        /// the callers ask date 0 in either direction for the most recent candles).
        /// 6003 and 6006: candles from start_date to end_date (0 = open end).
        /// </summary>
        private void Candles(int function, Record r, Record q)
        {
            var p = Named(r);
            Names(q, r, p);
            int period = (int)r.GetItem(20044).GetInt32(0);
            q.Set(20044, period).Set(20061, (int)r.GetItem(20061).GetInt8(0));
            var all = p == null ? new List<Candle>() : CandlesOf(p, period);
            List<Candle> pick;
            if (function == 6002)
            {
                int date = (int)r.GetItem(20041).GetInt32(0);
                int time = (int)r.GetItem(10014).GetInt32(0);
                int count = (int)r.GetItem(20047).GetInt32(0);
                int before = date == 0 ? all.Count : all.FindLastIndex(c => c.Date < date || (c.Date == date && c.Time < time)) + 1;
                if (r.GetItem(20046).GetInt8(0) == 1)
                    pick = all.Take(before).Skip(Math.Max(0, before - (count > 0 ? count : int.MaxValue))).ToList();
                else
                    pick = all.Skip(date == 0 ? Math.Max(0, all.Count - (count > 0 ? count : all.Count)) : before).Take(count > 0 ? count : int.MaxValue).ToList();
            }
            else
            {
                int start = (int)r.GetItem(20048).GetInt32(0);
                int end = (int)r.GetItem(20049).GetInt32(0);
                pick = all.Where(c => c.Date >= start && (end == 0 || c.Date <= end)).ToList();
            }
            q.Set(115, 0.0); // all_data_flag 0: everything asked for is in this reply
            var g = q.SetGroup(20050);
            foreach (var c in pick)
            {
                var x = g.Add().Set(20041, c.Date).Set(10014, c.Time).Set(10018, Px(c.Open)).Set(332, Px(c.High)).Set(333, Px(c.Low)).Set(10204, Px(c.Close))
                    .Set(27, 0.0).Set(95, 0.0).Set(387, c.Volume).Set(8504, (long)Math.Round(c.Turnover));
                if (function != 6006)
                    x.Set(97, 0.0);
            }
        }

        /// <summary>
        /// Ticks (one a traded minute): 6004 from start_min to end_min, 6005 data_count from
        /// start_pos (search_direction 1 toward earlier ones), 6009 between two yyyymmddhhmmss times.
        /// </summary>
        private void Ticks(int function, Record r, Record q)
        {
            var p = Named(r);
            Names(q, r, p);
            var ms = p == null ? new List<Minute>() : p.Minutes;
            var idx = Enumerable.Range(0, ms.Count).ToList();
            int count = (int)r.GetItem(20047).GetInt32(0);
            if (function == 6004)
            {
                int from = (int)r.GetItem(104).GetInt32(0), to = (int)r.GetItem(105).GetInt32(0);
                q.Set(20041, TradingDate).Set(104, from).Set(105, to);
                idx = idx.Where(i => ms[i].Time >= from && (to == 0 || ms[i].Time <= to)).ToList();
                if (count > 0)
                    idx = idx.Skip(Math.Max(0, idx.Count - count)).ToList();
            }
            else if (function == 6005)
            {
                int pos = (int)r.GetItem(50002).GetInt32(0);
                int dir = r.GetItem(20046).GetInt8(0);
                q.Set(20041, TradingDate).Set(50002, pos).Set(20046, dir);
                int n = count > 0 ? count : int.MaxValue;
                idx = dir == 1 ? idx.Where(i => i <= pos).Reverse().Take(n).Reverse().ToList() : idx.Where(i => i >= pos).Take(n).ToList();
            }
            else
            {
                long from = (long)r.GetItem(20286).GetInt64(0), to = (long)r.GetItem(20287).GetInt64(0);
                q.Set(20286, from).Set(20287, to).Set(50002, (int)r.GetItem(50002).GetInt32(0));
                idx = idx.Where(i => { long t = TradingDate * 1000000L + ms[i].Time * 100; return t >= from && (to == 0 || t <= to); }).ToList();
                idx = idx.Skip((int)r.GetItem(50002).GetInt32(0)).Take(count > 0 ? count : int.MaxValue).ToList();
            }
            q.Set(115, 0.0); // all_data_flag 0: everything asked for is in this reply
            var g = q.SetGroup(106);
            foreach (var i in idx)
            {
                var m = ms[i];
                var x = g.Add().Set(20014, m.Time * 100).Set(44, Px(m.Price)).Set(387, m.Volume).Set(8504, (long)Math.Round(m.Turnover))
                    .Set(8503, 1).Set(109, 0.0).Set(95, 0.0);
                if (function == 6009)
                    x.Set(20041, TradingDate);
                else
                    x.Set(107, i + 1);
            }
        }

        /// <summary>6008: the snapshot as it stood at each traded minute from start_min to end_min.</summary>
        private void TickSnapshots(Record r, Record q)
        {
            var p = Named(r);
            Names(q, r, p);
            var g = q.SetGroup(20043);
            if (p == null)
                return;
            q.Set(55, p.D.Name);
            int from = (int)r.GetItem(104).GetInt32(0), to = (int)r.GetItem(105).GetInt32(0);
            double high = double.MinValue, low = double.MaxValue;
            long vol = 0;
            double bal = 0;
            foreach (var m in p.Minutes)
            {
                high = Math.Max(high, m.Price);
                low = Math.Min(low, m.Price);
                vol += m.Volume;
                bal += m.Turnover;
                if (m.Time < from || (to != 0 && m.Time > to))
                    continue;
                var x = g.Add().Set(10178, (long)Stamp(m.Time)).Set(10018, Px(p.Open)).Set(332, Px(high)).Set(31, Px(m.Price)).Set(333, Px(low))
                    .Set(140, Px(p.D.PreClose)).Set(95, (double)p.D.OpenInterest).Set(387, vol).Set(8504, (long)Math.Round(bal));
                Levels(x.SetGroup(10068), p.D.Bids, false);
                Levels(x.SetGroup(10069), p.D.Asks, false);
            }
        }
    }
}
