// Stand-in for the H5 quote SDK: native-backed SDK not served here, no quote server reachable.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Hundsun.H5.SDK;

namespace H5Sdk
{
    /// <summary>
    /// The in-process quote server behind the SDK sessions. It holds the quote book read from
    /// H5Quotes.json and answers requests 1001-8002 from it; products subscribed through 4001 get
    /// a 3001 push at once and after every trade (Trade). Prices and rates go out x1000.
    /// </summary>
    public sealed partial class QuoteServer
    {
        private const string DataFile = "H5Quotes.json";

        private static readonly object gate = new object();
        private static QuoteServer instance;

        private readonly QuoteBookFile data;
        private readonly List<Product> products = new List<Product>();
        private readonly List<Session> sessions = new List<Session>();
        private readonly Dictionary<Session, HashSet<Product>> subscriptions = new Dictionary<Session, HashSet<Product>>();

        private QuoteServer(QuoteBookFile data)
        {
            this.data = data;
            TradingDate = data.TradingDate > 0 ? data.TradingDate : int.Parse(DateTime.Now.ToString("yyyyMMdd"));
            foreach (var d in data.Products)
            {
                var p = new Product { D = d, Market = data.Markets.FirstOrDefault(m => d.HqTypeCode.StartsWith(m.Mic, StringComparison.OrdinalIgnoreCase)) };
                foreach (var t in d.Trend)
                    p.Minutes.Add(new Minute { Time = (int)t[0], Price = t[1], Volume = (long)t[2], Turnover = t[3] });
                p.Walk();
                if (d.Expiry > 0)
                    d.ExpireDate = MonthlyExpiry(TradingDate, d.Expiry);
                foreach (var k in d.Days)
                    p.Days.Add(new Candle { Date = k[0] > 0 ? (int)k[0] : WeekdaysBack(TradingDate, -(int)k[0]), Open = k[1], High = k[2], Low = k[3], Close = k[4], Volume = (long)k[5], Turnover = k[6] });
                products.Add(p);
            }
            foreach (var p in products)
                p.WalkDays(Find("", p.D.Underlying), TradingDate, data.RiskFreeRate);
        }

        /// <summary>The n-th monthly option expiry (the month's fourth Wednesday) not before the given day.</summary>
        internal static int MonthlyExpiry(int yyyymmdd, int n)
        {
            var day = Day(yyyymmdd);
            var month = new DateTime(day.Year, day.Month, 1);
            if (FourthWednesday(month) < day)
                month = month.AddMonths(1);
            return int.Parse(FourthWednesday(month.AddMonths(n - 1)).ToString("yyyyMMdd"));
        }

        private static DateTime FourthWednesday(DateTime month)
        {
            return month.AddDays(((int)DayOfWeek.Wednesday - (int)month.DayOfWeek + 7) % 7 + 21);
        }

        /// <summary>The weekday n weekdays before the given day.</summary>
        private static int WeekdaysBack(int yyyymmdd, int n)
        {
            var day = Day(yyyymmdd);
            while (n > 0)
            {
                day = day.AddDays(-1);
                if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday)
                    n--;
            }
            return int.Parse(day.ToString("yyyyMMdd"));
        }

        /// <summary>The server loaded from the data file beside this assembly.</summary>
        public static QuoteServer Instance
        {
            get
            {
                lock (gate)
                {
                    if (instance == null)
                    {
                        var dir = Path.GetDirectoryName(typeof(QuoteServer).Assembly.Location);
                        var path = Path.Combine(string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir, DataFile);
                        instance = new QuoteServer(QuoteBookFile.Load(path));
                    }
                    return instance;
                }
            }
        }

        /// <summary>"host:port" the server listens at (from the data file).</summary>
        internal string Address { get { return data.Address; } }

        internal int TradingDate { get; private set; }

        /// <summary>The server when a session's address is the server's, else null (nothing else is reachable).</summary>
        internal static QuoteServer Reach(string address)
        {
            QuoteServer s;
            try
            {
                s = Instance;
            }
            catch (Exception)
            {
                // no readable data file: no server to reach
                return null;
            }
            return string.Equals((address ?? "").Trim(), s.Address, StringComparison.OrdinalIgnoreCase) ? s : null;
        }

        internal void Attach(Session s)
        {
            lock (gate)
            {
                if (!sessions.Contains(s))
                    sessions.Add(s);
            }
        }

        internal void Detach(Session s)
        {
            lock (gate)
            {
                sessions.Remove(s);
                subscriptions.Remove(s);
            }
        }

        /// <summary>
        /// A trade in the book: it becomes the last price and adds to the current minute's volume
        /// and turnover (a new minute when the clock has moved on). Sessions subscribed to the
        /// product get its new snapshot. Returns false when the book has no such product.
        /// </summary>
        public bool Trade(string hqTypeCode, string code, double price, long volume)
        {
            List<Session> to;
            HsCommMessage push;
            lock (gate)
            {
                var p = Find(hqTypeCode, code);
                if (p == null)
                    return false;
                int now = int.Parse(DateTime.Now.ToString("HHmm"));
                if (!p.Traded || now > p.LastTime)
                    p.Minutes.Add(new Minute { Time = now });
                var m = p.Minutes[p.Minutes.Count - 1];
                m.Price = price;
                m.Volume += volume;
                m.Turnover += price * volume;
                to = subscriptions.Where(kv => kv.Value.Contains(p)).Select(kv => kv.Key).ToList();
                push = SnapshotPush(p);
            }
            foreach (var s in to)
                s.Deliver(push.Copy());
            return true;
        }

        /// <summary>The product, its trend carried on to the present minute.</summary>
        private Product Find(string hqTypeCode, string code)
        {
            var found = products.FirstOrDefault(p => string.Equals(p.D.Code, (code ?? "").Trim(), StringComparison.OrdinalIgnoreCase) && p.IsOf(hqTypeCode));
            found?.Walk();
            return found;
        }

        /// <summary>A price x1000; a fourth decimal (option prices) stays as the tenth.</summary>
        private static double Px(double price)
        {
            return Math.Round(price * 1000, 1);
        }

        private static uint Stamp(int hhmm)
        {
            return (uint)hhmm * 100000;
        }

        /// <summary>Handles one request on the session's thread; the replies go back in order.</summary>
        internal void Handle(Session s, HsCommMessage req)
        {
            var reply = new HsCommMessage(req.PacketType, req.FunctionID);
            reply.Head.GetItem(7).SetString(req.Head.GetItem(7).GetString(0), 0);
            List<HsCommMessage> pushes = null;
            bool answer;
            lock (gate)
            {
                try
                {
                    answer = Answer(s, req, reply.Body, ref pushes);
                }
                catch (Exception)
                {
                    // a request the server cannot read gets an error reply (ErrorNo -1)
                    reply.ErrorNo = -1;
                    answer = true;
                }
            }
            if (answer)
                s.Deliver(reply);
            if (pushes != null)
            {
                foreach (var p in pushes)
                    s.Deliver(p);
            }
        }

        private bool Answer(Session s, HsCommMessage req, Record q, ref List<HsCommMessage> pushes)
        {
            var r = req.Body;
            switch (req.FunctionID)
            {
                case 1001:
                case 1005:
                case 1007:
                    Login(r, q);
                    return true;
                case 1002:
                    subscriptions.Remove(s);
                    return true;
                case 1003:
                    return true;
                case 1004:
                    ServerInfo(q);
                    return true;
                case 1006:
                    Echo(r, q, 20055, 20056);
                    return true;
                case 1010:
                    q.Set(1095, "");
                    Finances(q);
                    return true;
                case 2001:
                    q.Set(20016, 1).Set(20011, r.GetItem(20011).GetInt32(0)).Set(16001, r.GetItem(16001).GetString(0));
                    return true;
                case 2002:
                    Markets(r, q);
                    return true;
                case 2003:
                    Reference(r, q);
                    return true;
                case 2004:
                case 2005:
                case 2008:
                    ProductInfo(req.FunctionID, r, q);
                    return true;
                case 2006:
                case 2007:
                    q.Set(48, r.GetItem(48).GetString(0)).Set(167, r.GetItem(167).GetString(0));
                    return true;
                case 3001:
                    q.Set(61, (int)r.GetItem(61).GetInt8(0));
                    Snapshots(Requested(r, 20030), q);
                    return true;
                case 3002:
                    Search(r, q);
                    return true;
                case 3003:
                case 3004:
                case 3005:
                case 3006:
                    Details(req.FunctionID, Requested(r, 20030), q);
                    return true;
                case 4001:
                case 4002:
                case 4003:
                case 4004:
                case 4005:
                    pushes = Subscribe(s, req.FunctionID, r, q);
                    return true;
                case 5001:
                    Sort(r, q);
                    return true;
                case 6001:
                case 6007:
                    Trend(req.FunctionID, r, q);
                    return true;
                case 6002:
                case 6003:
                case 6006:
                    Candles(req.FunctionID, r, q);
                    return true;
                case 6004:
                case 6005:
                case 6009:
                    Ticks(req.FunctionID, r, q);
                    return true;
                case 6008:
                    TickSnapshots(r, q);
                    return true;
                case 8001:
                    Block(r, q, true);
                    return true;
                case 8002:
                    Block(r, q, false);
                    return true;
                default:
                    // 1008, 1009 and 7001 are notices the server takes without a reply.
                    return false;
            }
        }

        private static void Echo(Record r, Record q, int group, int tag)
        {
            var g = r.GetGroup(group);
            var o = q.SetGroup(group);
            for (int i = 0; g != null && i < g.RecordCount; i++)
                o.Add().Set(tag, g.GetRecord(i).GetItem(tag).GetString(0));
        }

        /// <summary>The products named in a request group (48 code, 167 quote type).</summary>
        private List<KeyValuePair<string, string>> Requested(Record r, int group)
        {
            var list = new List<KeyValuePair<string, string>>();
            var g = r.GetGroup(group);
            for (int i = 0; g != null && i < g.RecordCount; i++)
            {
                var x = g.GetRecord(i);
                list.Add(new KeyValuePair<string, string>(x.GetItem(167).GetString(0), x.GetItem(48).GetString(0)));
            }
            return list;
        }

        private void Finances(Record q)
        {
            var g = q.SetGroup(30065);
            foreach (var m in data.Markets)
                g.Add().Set(20018, m.Mic);
        }

        private void Login(Record r, Record q)
        {
            q.Set(20016, 0).Set(20017, "").Set(20123, r.GetItem(20123).GetString(0)).Set(108, data.HeartbeatSeconds);
            Finances(q);
        }

        private void ServerInfo(Record q)
        {
            q.Set(20007, data.ServerName).Set(20008, long.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"))).Set(20009, sessions.Count).Set(20010, 1000);
            var g = q.SetGroup(20052);
            int now = int.Parse(DateTime.Now.ToString("HHmmss"));
            foreach (var m in data.Markets)
                g.Add().Set(20018, m.Mic).Set(20019, m.Name).Set(75, TradingDate).Set(20014, now).Set(20146, now);
        }

        private void MarketHead(Record q, MarketData m)
        {
            q.Set(20018, m.Mic).Set(20019, m.Name).Set(230, TradingDate).Set(75, TradingDate).Set(20020, m.Timezone).Set(128, m.TimezoneCode).Set(20021, 0);
        }

        private void Markets(Record r, Record q)
        {
            var want = new HashSet<string>(Echoed(r, 30065, 20018), StringComparer.OrdinalIgnoreCase);
            var g = q.SetGroup(30065);
            foreach (var m in data.Markets.Where(x => want.Count == 0 || want.Contains(x.Mic)))
            {
                var mr = g.Add();
                MarketHead(mr, m);
                var tg = mr.SetGroup(20022);
                foreach (var t in m.Types)
                {
                    var tr = tg.Add().Set(167, t.HqTypeCode).Set(20023, t.Name).Set(20154, t.Unit).Set(20024, 1000).Set(71, (double)t.Precision).Set(75, TradingDate);
                    var sg = tr.SetGroup(20025);
                    foreach (var sec in t.Sections)
                        sg.Add().Set(20026, sec[0]).Set(20027, sec[1]).Set(74, (double)ToMinutes(sec[0])).Set(76, (double)ToMinutes(sec[1]));
                }
            }
        }

        private static List<string> Echoed(Record r, int group, int tag)
        {
            var list = new List<string>();
            var g = r.GetGroup(group);
            for (int i = 0; g != null && i < g.RecordCount; i++)
                list.Add(g.GetRecord(i).GetItem(tag).GetString(0));
            return list;
        }

        /// <summary>2003: the codes of one quote type or market.</summary>
        private void Reference(Record r, Record q)
        {
            var type = r.GetItem(167).GetString(0);
            var list = products.Where(p => p.IsOf(type)).ToList();
            var m = data.Markets.FirstOrDefault(x => type.StartsWith(x.Mic, StringComparison.OrdinalIgnoreCase));
            if (m != null)
            {
                MarketHead(q, m);
                q.Set(103, m.Abbr);
            }
            var g = q.SetGroup(20030);
            foreach (var p in list)
            {
                var pr = g.Add().Set(48, p.D.Code).Set(167, p.D.HqTypeCode).Set(55, p.D.Name).Set(140, Px(p.D.PreClose))
                    .Set(20028, Px(p.D.UpLimit)).Set(20029, Px(p.D.DownLimit)).Set(20100, 0.0);
                pr.SetGroup(20122).Add().Set(20119, p.D.Spelling);
            }
        }

        /// <summary>2004 underlyings, 2005 rights issues (none held), 2008 product details.</summary>
        private void ProductInfo(int function, Record r, Record q)
        {
            var g = q.SetGroup(20030);
            foreach (var k in Requested(r, 20030))
            {
                var p = Find(k.Key, k.Value);
                if (p == null)
                    continue;
                var pr = g.Add().Set(48, p.D.Code).Set(167, p.D.HqTypeCode);
                if (function == 2004)
                {
                    // an option's underlying (underlying_type 1: its deliverable)
                    var g2 = pr.SetGroup(20117);
                    var u = string.IsNullOrEmpty(p.D.Underlying) ? null : Find("", p.D.Underlying);
                    if (u != null)
                        g2.Add().Set(20116, 1).Set(20101, u.D.Code).Set(55, u.D.Name).Set(167, u.D.HqTypeCode);
                }
                else if (function == 2005)
                    pr.SetGroup(20118);
                else
                    pr.Set(55, p.D.Name).Set(20159, 1).Set(20160, 1).Set(20032, "CNY").Set(20173, "1000").Set(20174, 1).Set(20176, p.D.Bids.Count)
                        .Set(72, (double)p.D.SharesPerHand).Set(20110, p.D.ExpireDate);
            }
        }

        private void Search(Record r, Record q)
        {
            var code = r.GetItem(48).GetString(0);
            int max = (int)r.GetItem(20062).GetInt32(0);
            var types = Echoed(r, 20022, 167);
            var hits = products.Where(p => (p.D.Code.StartsWith(code, StringComparison.OrdinalIgnoreCase) || p.D.Spelling.StartsWith(code, StringComparison.OrdinalIgnoreCase))
                && (types.Count == 0 || types.Any(p.IsOf)));
            var g = q.SetGroup(20030);
            foreach (var p in hits.Take(max > 0 ? max : int.MaxValue))
                g.Add().Set(48, p.D.Code).Set(55, p.D.Name).Set(167, p.D.HqTypeCode).Set(20100, 0.0);
        }

        private void Snapshots(IEnumerable<KeyValuePair<string, string>> wanted, Record q)
        {
            var g = q.SetGroup(20030);
            foreach (var k in wanted)
            {
                var p = Find(k.Key, k.Value);
                if (p != null)
                    Snapshot(g.Add(), p);
            }
        }

        private HsCommMessage SnapshotPush(Product p)
        {
            var m = new HsCommMessage(3, 3001);
            m.Body.Set(61, 1);
            Snapshot(m.Body.SetGroup(20030).Add(), p);
            return m;
        }

        private static double Rate(double change, double basis)
        {
            return basis == 0 ? 0 : Math.Round(change / basis * 100 * 1000);
        }

        /// <summary>The fields of a product snapshot (3001, 5001 and 8001 rows).</summary>
        private void Snapshot(Record x, Product p)
        {
            var d = p.D;
            long vol = p.Volume;
            double bal = p.Turnover;
            x.Set(48, d.Code).Set(55, d.Name).Set(167, d.HqTypeCode).Set(20032, "CNY")
                .Set(10178, (long)Stamp(p.LastTime)).Set(20059, p.Minutes.Count).Set(10135, p.Traded ? "TRADE" : "START")
                .Set(140, Px(d.PreClose)).Set(10018, Px(p.Open)).Set(31, Px(p.Last)).Set(332, Px(p.High)).Set(333, Px(p.Low)).Set(10204, 0.0)
                .Set(49, vol == 0 ? 0.0 : Px(bal / vol)).Set(50, vol == 0 ? 0.0 : Px(bal / vol))
                .Set(8503, p.Minutes.Count).Set(387, vol).Set(8504, (long)Math.Round(bal)).Set(20150, (long)Math.Round(bal))
                .Set(20028, Px(d.UpLimit)).Set(20029, Px(d.DownLimit))
                .Set(30, p.Traded ? p.Minutes[p.Minutes.Count - 1].Volume : 0L)
                .Set(20037, Px(p.Last - d.PreClose)).Set(20038, Rate(p.Last - d.PreClose, d.PreClose))
                .Set(46, Rate(p.High - p.Low, d.PreClose))
                .Set(20063, d.TotalShares).Set(91, Math.Round(d.TotalShares * p.Last))
                .Set(95, (double)d.OpenInterest).Set(122, (double)d.PreOpenInterest).Set(123, (double)(d.OpenInterest - d.PreOpenInterest))
                .Set(28, Px(d.PreSettlement)).Set(27, 0.0).Set(72, (double)d.SharesPerHand).Set(20110, d.ExpireDate)
                .Set(20112, 10.0).Set(20113, p.Traded ? "T" : "S").Set(20100, 0.0);
            if (!string.IsNullOrEmpty(d.Underlying))
                x.Set(20101, d.Underlying).Set(20102, d.ExpireDate).Set(20103, Px(d.ExercisePrice)).Set(20104, d.ContractUnit)
                    .Set(20106, "E").Set(20107, d.CallPut).Set(20108, p.Days.Count > 0 ? p.Days.Min(c => c.Date) : TradingDate).Set(20109, d.ExpireDate);
            Levels(x.SetGroup(10068), d.Bids, true);
            Levels(x.SetGroup(10069), d.Asks, true);
            x.SetGroup(20122).Add().Set(20119, d.Spelling);
        }

        private static void Levels(Group g, List<double[]> levels, bool counts)
        {
            foreach (var l in levels)
            {
                var r = g.Add().Set(20067, Px(l[0])).Set(39, (long)l[1]);
                if (counts)
                    r.Set(10067, 1);
            }
        }

        /// <summary>3003/3004 trades a minute, 3005 ticks, 3006 order queues (one order a level).</summary>
        private void Details(int function, IEnumerable<KeyValuePair<string, string>> wanted, Record q)
        {
            var g = q.SetGroup(20030);
            foreach (var k in wanted)
            {
                var p = Find(k.Key, k.Value);
                if (p == null)
                    continue;
                var pr = g.Add().Set(48, p.D.Code).Set(167, p.D.HqTypeCode);
                if (function == 3006)
                {
                    foreach (var side in new[] { 10068, 10069 })
                    {
                        var levels = side == 10068 ? p.D.Bids : p.D.Asks;
                        var sg = pr.SetGroup(side);
                        for (int i = 0; i < levels.Count; i++)
                            sg.Add().Set(20153, (double)(i + 1)).SetGroup(73).Add().Set(38, (long)levels[i][1]);
                    }
                    continue;
                }
                var tg = pr.SetGroup(function == 3005 ? 20117 : 20134);
                for (int i = 0; i < p.Minutes.Count; i++)
                {
                    var m = p.Minutes[i];
                    var t = tg.Add().Set(20014, m.Time * 100).Set(387, m.Volume).Set(109, 0.0);
                    if (function == 3005)
                        t.Set(10178, (long)Stamp(m.Time)).Set(20113, "T").Set(31, Px(m.Price)).Set(107, i + 1).Set(20151, 0.0);
                    else
                        t.Set(44, Px(m.Price)).Set(8503, 1).Set(20135, 0.0);
                }
            }
        }

        /// <summary>
        /// 4001-4005: sub_type 1 subscribes, 2 cancels; each product answers with its own error_no
        /// (0, or 1 when the book has no such product). A 4001 subscription pushes the snapshot at once.
        /// </summary>
        private List<HsCommMessage> Subscribe(Session s, int function, Record r, Record q)
        {
            uint subType = r.GetItem(13).GetInt32(0);
            if (function == 4001)
                q.Set(61, (int)r.GetItem(61).GetInt8(0));
            q.Set(13, (long)subType);
            var pushes = new List<HsCommMessage>();
            HashSet<Product> mine;
            if (!subscriptions.TryGetValue(s, out mine))
                subscriptions[s] = mine = new HashSet<Product>();
            var g = q.SetGroup(20030);
            foreach (var k in Requested(r, 20030))
            {
                var p = Find(k.Key, k.Value);
                g.Add().Set(167, k.Key).Set(48, k.Value).Set(20016, p == null ? 1 : 0);
                if (p == null || function != 4001)
                    continue;
                if (subType == 1)
                {
                    mine.Add(p);
                    pushes.Add(SnapshotPush(p));
                }
                else if (subType == 2)
                    mine.Remove(p);
            }
            return pushes;
        }

        private static readonly Dictionary<string, Func<Product, double>> sortFields = new Dictionary<string, Func<Product, double>>(StringComparer.OrdinalIgnoreCase)
        {
            { "px_change_rate", p => p.D.PreClose == 0 ? 0 : (p.Last - p.D.PreClose) / p.D.PreClose },
            { "px_change", p => p.Last - p.D.PreClose },
            { "last_px", p => p.Last },
            { "business_amount", p => p.Volume },
            { "business_balance", p => p.Turnover },
            { "amplitude", p => p.D.PreClose == 0 ? 0 : (p.High - p.Low) / p.D.PreClose },
        };

        /// <summary>Orders products by a field (px_change_rate when the name is unknown); sort_type 1 is descending.</summary>
        private List<Product> Sorted(IEnumerable<Product> list, string field, int sortType)
        {
            Func<Product, double> key;
            if (!sortFields.TryGetValue(field ?? "", out key))
                key = sortFields["px_change_rate"];
            return (sortType == 1 ? list.OrderByDescending(key) : list.OrderBy(key)).ThenBy(p => p.D.Code).ToList();
        }

        /// <summary>A page of snapshots (start_pos, data_count; 0 = all) in the given group.</summary>
        private void Page(Record r, Record q, List<Product> list, int countTag, int groupTag)
        {
            int start = (int)r.GetItem(50002).GetInt32(0);
            int count = (int)r.GetItem(20047).GetInt32(0);
            var page = list.Skip(start).Take(count > 0 ? count : int.MaxValue).ToList();
            q.Set(50002, start).Set(115, 0.0);
            if (countTag != 0)
                q.Set(countTag, list.Count);
            var g = q.SetGroup(groupTag);
            foreach (var p in page)
                Snapshot(g.Add(), p);
        }

        /// <summary>5001: the requested products, or those of the requested quote types, sorted and paged.</summary>
        private void Sort(Record r, Record q)
        {
            var prods = Requested(r, 20070);
            var types = Echoed(r, 20071, 167);
            IEnumerable<Product> list = prods.Count > 0
                ? prods.Select(k => Find(k.Key, k.Value)).Where(p => p != null).Distinct()
                : products.Where(p => types.Count == 0 || types.Any(p.IsOf));
            var name = r.GetItem(20066).GetString(0);
            int sortType = r.GetItem(102).GetInt8(0);
            q.Set(102, sortType).Set(20068, r.GetItem(20068).GetInt32(0)).Set(20066, name).Set(20100, 0.0);
            var tg = q.SetGroup(20071);
            foreach (var t in types)
                tg.Add().Set(167, t);
            Page(r, q, Sorted(list, name, sortType), 0, 20070);
        }

        /// <summary>8001: the members of a market or quote type (prod_code names it), sorted and paged; 8002: their codes.</summary>
        private void Block(Record r, Record q, bool snapshots)
        {
            var block = r.GetItem(48).GetString(0);
            var type = r.GetItem(167).GetString(0);
            var members = products.Where(p => p.IsOf(string.IsNullOrEmpty(block) ? type : block)).ToList();
            q.Set(48, block).Set(167, type);
            if (!snapshots)
            {
                var g = q.SetGroup(20030);
                foreach (var p in members)
                    g.Add().Set(48, p.D.Code).Set(55, p.D.Name).Set(167, p.D.HqTypeCode);
                return;
            }
            var name = r.GetItem(20066).GetString(0);
            int sortType = r.GetItem(102).GetInt8(0);
            q.Set(20068, r.GetItem(20068).GetInt32(0)).Set(20066, name).Set(20100, 0.0).Set(102, sortType);
            Page(r, q, Sorted(members, name, sortType), 20047, 20030);
        }

        private static int ToMinutes(int hhmm)
        {
            return hhmm / 100 * 60 + hhmm % 100;
        }
    }
}
