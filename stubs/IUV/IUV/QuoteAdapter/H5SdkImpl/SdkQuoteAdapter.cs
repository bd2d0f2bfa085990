// Stand-in for the IUV quote platform: not served by any package registry.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Hundsun.H5.SDK;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using AdapterEntry = IUV.Adapter.Quote.Adapter;

namespace IUV.QuoteAdapter.H5SdkImpl
{
    /// <summary>
    /// The platform's own quote source over an H5 SDK session (the server named by the "server"
    /// data of its configuration entry, key "address" = "host:port"). Snapshots (3001, each with
    /// its quote type's market and trading sessions), code lists (2003), markets (2002), code
    /// properties (2008), K-lines (6002 by offset, 6003 by range), trends (6001), ticks (6005),
    /// sorted groups (5001), the code wizard (3002) and subscriptions (4001) are asked of the
    /// session; an option's implied-volatility quote
    /// (IVManager code "IV" + option code under market "IV"; under the platform's option analytics
    /// market "QH" the option's own code, and "OM" + option code with its expiry's at-the-money IV)
    /// is computed from the option's and its underlying's snapshots with the Black-Scholes library
    /// (CalcBsModel) at the "iv" data's riskFreeRate, and so are the daily IV K-lines of an option
    /// ("OPT" + option code) from its and its underlying's day candles. Candles carry their quote
    /// type's price precision. An option's quote names its underlying as the
    /// subject it is listed under (ReqInfo.ReqSubject.Key). Market codes are the H5 market
    /// identifiers ("XSHG"); a product of the server is answered under its market identifier.
    /// The "markets" data names the server's quote type of a market name of the platform (key the
    /// name, value the type), the "codes" data the server's product a continuous or index code
    /// stands for (key "market/code", value the product's code). A code the server does not hold
    /// answers empty.
    /// </summary>
    public class SdkQuoteAdapter : VirtualQuoteBase
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(5);
        /// <summary>The option analytics market: an option's IV quote under the option's code.</summary>
        private const string AnalyticsMarket = "QH";
        /// <summary>Prefix of an option's quote with its expiry's at-the-money IV (under AnalyticsMarket).</summary>
        private const string MonthPrefix = "OM";
        /// <summary>Prefix of an option's daily IV K-lines (under the option's market).</summary>
        private const string DayIVPrefix = "OPT";

        private readonly object sync = new object();
        private readonly string address = "";
        private readonly string appKey = "";
        private readonly string appSecret = "";
        private readonly double riskFreeRate;
        private readonly Dictionary<string, string> markets;
        private readonly Dictionary<string, string> codes;
        private readonly ConcurrentDictionary<string, TaskCompletionSource<IHsCommMessage>> pending = new ConcurrentDictionary<string, TaskCompletionSource<IHsCommMessage>>();
        private readonly ConcurrentDictionary<QuoteCode, QuoteSnapshot> cache = new ConcurrentDictionary<QuoteCode, QuoteSnapshot>();
        /// <summary>The market and trading sessions of each of the server's quote types ("XSHG.OPT"), asked once (2002).</summary>
        private readonly ConcurrentDictionary<string, MarketInfo> typeMarkets = new ConcurrentDictionary<string, MarketInfo>();
        /// <summary>The option of each IV code subscribed.</summary>
        private readonly ConcurrentDictionary<QuoteCode, QuoteCode> ivSubscribed = new ConcurrentDictionary<QuoteCode, QuoteCode>();
        private IH5SdkAdapter sdk;
        private ISession session;
        private int sequence;
        private Task publishing = Task.CompletedTask;

        public SdkQuoteAdapter(AdapterEntry adapter)
        {
            address = Setting(adapter, "server", "address") ?? "";
            appKey = Setting(adapter, "appInfo", "appKey") ?? "";
            appSecret = Setting(adapter, "appInfo", "appSecret") ?? "";
            double.TryParse(Setting(adapter, "iv", "riskFreeRate"), NumberStyles.Float, CultureInfo.InvariantCulture, out riskFreeRate);
            markets = Group(adapter, "markets");
            codes = Group(adapter, "codes");
        }

        private static Dictionary<string, string> Group(AdapterEntry adapter, string group)
        {
            Dictionary<string, string> data;
            return adapter != null && adapter.CustomData.TryGetValue(group, out data) ? data : new Dictionary<string, string>();
        }

        /// <summary>The server's quote type of a market name ("SHSE.OTC" is "XSHG.OPT"); other names as they are.</summary>
        private string Market(string marketCode)
        {
            string type;
            return marketCode != null && markets.TryGetValue(marketCode, out type) ? type : marketCode ?? "";
        }

        /// <summary>The server's code and quote type of a code of the platform.</summary>
        private QuoteCode Source(string prodCode, string marketCode)
        {
            string code;
            return new QuoteCode(codes.TryGetValue(marketCode + "/" + prodCode, out code) ? code : prodCode, Market(marketCode));
        }

        private static string Setting(AdapterEntry adapter, string group, string key)
        {
            Dictionary<string, string> data;
            string value;
            return adapter != null && adapter.CustomData.TryGetValue(group, out data) && data.TryGetValue(key, out value) ? value : null;
        }

        #region session

        /// <summary>Opens (or reopens) the session on first use; false when the server cannot be reached.</summary>
        private bool Online()
        {
            lock (sync)
            {
                if (session == null)
                {
                    int colon = address.LastIndexOf(':');
                    ushort port;
                    if (colon < 0 || !ushort.TryParse(address.Substring(colon + 1), out port))
                    {
                        return false;
                    }

                    sdk = H5SDK.CreateH5SdkAdapter(appKey, appSecret, "", "", false);
                    var options = sdk.CreateSessionOptions();
                    options.SetServerIp(address.Substring(0, colon), 0);
                    options.SetServerPort(port, 0);
                    session = sdk.CreateSession(options);
                    session.OnReceivedEvent += Received;
                }

                if (!session.Logon)
                {
                    sdk.StartAllSessions(true);
                }

                return session.Logon;
            }
        }

        /// <summary>A reply goes to its waiting request; a 3001 push updates the cache and is published.</summary>
        private void Received(ISession from, IHsCommMessage message)
        {
            TaskCompletionSource<IHsCommMessage> waiter;
            string key = message.GetHead().GetItem(7).GetString(0);
            if (!string.IsNullOrEmpty(key) && pending.TryRemove(key, out waiter))
            {
                waiter.TrySetResult(message);
                return;
            }

            if (message.FunctionID != 3001)
            {
                return;
            }

            var pushed = Snapshots(message.GetGroup(20030));
            // Subscribers may ask for more quotes, so they are not called on the session's thread;
            // the pushes still reach them in order.
            lock (pending)
            {
                publishing = publishing.ContinueWith(_ => Publish(pushed));
            }
        }

        private void Publish(List<QuoteSnapshot> pushed)
        {
            foreach (var snapshot in pushed)
            {
                RaiseOnPublished(this, snapshot);
                var key = new QuoteCode(snapshot.ProdCode, snapshot.MarketCode);
                var names = ivSubscribed.Where(s => s.Value.Equals(key)).Select(s => s.Key).ToList();
                var iv = names.Count == 0 ? null : IVSnapshot(snapshot);
                if (iv != null)
                {
                    names.ForEach(name => RaiseOnPublished(this, Named(iv, snapshot, name)));
                }
            }
        }

        /// <summary>Sends one request and waits for its reply; null when offline or unanswered.</summary>
        private IHsCommMessage Ask(int functionId, Action<IHsCommMessage> fill)
        {
            if (!Online())
            {
                return null;
            }

            var request = session.CreateMessage(3, functionId, 0);
            string key = "iuv" + Interlocked.Increment(ref sequence);
            request.GetHead().GetItem(7).SetString(key, 0);
            fill(request);
            var waiter = new TaskCompletionSource<IHsCommMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
            pending[key] = waiter;
            if (session.AsyncSend(request) != 0 || !waiter.Task.Wait(Wait))
            {
                pending.TryRemove(key, out waiter);
                return null;
            }

            var reply = waiter.Task.Result;
            return reply.ErrorNo == 0 ? reply : null;
        }

        private static IEnumerable<IRecord> Records(IGroup group)
        {
            for (int i = 0; group != null && i < group.RecordCount; i++)
            {
                yield return group.GetRecord(i);
            }
        }

        private static string Mic(string hqTypeCode)
        {
            int dot = (hqTypeCode ?? "").IndexOf('.');
            return dot < 0 ? hqTypeCode ?? "" : hqTypeCode.Substring(0, dot);
        }

        private static decimal Px(IRecord r, int tag)
        {
            return (decimal)r.GetItem(tag).GetDouble(0) / 1000m;
        }

        private static DateTime At(int date, int hhmm)
        {
            DateTime day;
            if (!DateTime.TryParseExact(date.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out day))
            {
                day = DateTime.Today;
            }

            return day.AddHours(hhmm / 100).AddMinutes(hhmm % 100);
        }

        #endregion

        #region snapshots

        private static void Levels(IGroup group, List<BidOfferInfo> levels)
        {
            int no = 1;
            foreach (var l in Records(group))
            {
                levels.Add(new BidOfferInfo { No = no++, Price = Px(l, 20067), Amount = (uint)l.GetItem(39).GetInt64(0), EntrustCount = l.GetItem(10067).GetInt32(0) });
            }
        }

        /// <summary>Snapshot rows (group 20030 of a 3001 reply or push, 20070 of a 5001 reply).</summary>
        private List<QuoteSnapshot> Snapshots(IGroup rows)
        {
            var list = new List<QuoteSnapshot>();
            foreach (var r in Records(rows))
            {
                string type = r.GetItem(167).GetString(0);
                var s = new QuoteSnapshot
                {
                    ProdCode = r.GetItem(48).GetString(0),
                    MarketCode = Mic(type),
                    Name = r.GetItem(55).GetString(0),
                    MarketDate = int.Parse(DateTime.Today.ToString("yyyyMMdd")),
                    TradeStatus = r.GetItem(20113).GetString(0) == "T" ? TradeStatus.Run : TradeStatus.NoTrading,
                    DataTime = DateTime.Today.Add(TimeSpan.ParseExact(((long)r.GetItem(10178).GetInt64(0)).ToString("000000000").Substring(0, 6), "hhmmss", CultureInfo.InvariantCulture)),
                    TradeMinutes = (int)r.GetItem(20059).GetInt32(0),
                    PreClose = Px(r, 140),
                    OpenPrice = Px(r, 10018),
                    LastPrice = Px(r, 31),
                    HighPrice = Px(r, 332),
                    LowPrice = Px(r, 333),
                    AvgPrice = Px(r, 49),
                    WAvgPrice = Px(r, 50),
                    UpPrice = Px(r, 20028),
                    DownPrice = Px(r, 20029),
                    PreSettlementPrice = Px(r, 28),
                    Change = Px(r, 20037),
                    ChangePct = Px(r, 20038),
                    Amplitude = Px(r, 46),
                    TotalAmount = (decimal)r.GetItem(387).GetDouble(0),
                    TotalBalance = (decimal)r.GetItem(8504).GetDouble(0),
                    CurrentAmount = (decimal)r.GetItem(30).GetDouble(0),
                    Position = (long)r.GetItem(95).GetDouble(0),
                    TotalShares = (decimal)r.GetItem(20063).GetDouble(0),
                    MarketValue = (decimal)r.GetItem(91).GetDouble(0),
                    SharesPerHand = (int)r.GetItem(72).GetDouble(0),
                    ExpireDate = (int)r.GetItem(20110).GetInt32(0),
                    Underlying = r.GetItem(20101).GetString(0),
                    CallPut = r.GetItem(20107).GetString(0),
                    ExercisePrice = Px(r, 20103),
                    ExerciseDate = (int)r.GetItem(20102).GetInt32(0),
                    ExerciseType = r.GetItem(20106).GetString(0),
                    ContractUnit = (int)r.GetItem(20104).GetInt32(0),
                    StartTradeDate = (int)r.GetItem(20108).GetInt32(0),
                    EndTradeDate = (int)r.GetItem(20109).GetInt32(0),
                };
                s.TradeDate = s.MarketDate;
                s.OpenDate = s.StartTradeDate;
                MarketInfo market;
                s.MarketInfo = typeMarkets.TryGetValue(type, out market) ? market : null;
                if (!string.IsNullOrEmpty(s.Underlying))
                {
                    s.ReqInfo = new QuoteRequestInfo { ReqSubject = new QuoteRequestSubject { Key = new QuoteCode(s.Underlying, s.MarketCode).ToString() } };
                }
                Levels(r.GetGroup(10068), s.BidInfos);
                Levels(r.GetGroup(10069), s.OfferInfos);
                if (s.BidInfos.Count > 0)
                {
                    s.BuyPrice = s.BidInfos[0].Price;
                    s.BuySize = s.BidInfos[0].Amount;
                }

                if (s.OfferInfos.Count > 0)
                {
                    s.SellPrice = s.OfferInfos[0].Price;
                    s.SellSize = s.OfferInfos[0].Amount;
                }

                cache[new QuoteCode(s.ProdCode, s.MarketCode)] = s;
                list.Add(s);
            }

            return list;
        }

        /// <summary>The option code an IV code names ("IV" + code under IV; code or "OM" + code under QH); null for other codes.</summary>
        private static string IVOptionCode(QuoteCode code)
        {
            if (code == null || string.IsNullOrEmpty(code.ProdCode))
            {
                return null;
            }

            if (code.MarketCode == IVManager.MarketCode_IV && code.ProdCode.StartsWith(IVManager.TopicString_IV, StringComparison.Ordinal))
            {
                return code.ProdCode.Substring(IVManager.TopicString_IV.Length);
            }

            if (code.MarketCode == AnalyticsMarket)
            {
                return code.ProdCode.StartsWith(MonthPrefix, StringComparison.Ordinal) ? code.ProdCode.Substring(MonthPrefix.Length) : code.ProdCode;
            }

            return null;
        }

        private static bool IsIV(QuoteCode code)
        {
            return IVOptionCode(code) != null;
        }

        /// <summary>Snapshots of the server's products (IV codes are left out).</summary>
        private List<QuoteSnapshot> Query(IEnumerable<QuoteCode> codes)
        {
            var wanted = codes.Where(c => c != null && !string.IsNullOrEmpty(c.ProdCode) && !IsIV(c)).ToList();
            if (wanted.Count == 0)
            {
                return new List<QuoteSnapshot>();
            }

            LoadTypeMarkets();
            var reply = Ask(3001, m =>
            {
                m.GetItem(61).SetInt8(1, 0);
                var g = m.SetGroup(20030);
                foreach (var c in wanted.Select(w => Source(w.ProdCode, w.MarketCode)))
                {
                    var r = g.AddRecord();
                    r.GetItem(48).SetString(c.ProdCode, 0);
                    r.GetItem(167).SetString(c.MarketCode, 0);
                }
            });
            return reply == null ? new List<QuoteSnapshot>() : Snapshots(reply.GetGroup(20030));
        }

        /// <summary>The snapshots of every product of the markets (2003 code lists, then 3001).</summary>
        private List<QuoteSnapshot> MarketProducts(IEnumerable<string> marketCodes)
        {
            var codes = new List<QuoteCode>();
            foreach (var market in (marketCodes ?? Enumerable.Empty<string>()).Where(m => !string.IsNullOrEmpty(m)).Distinct())
            {
                var reply = Ask(2003, m => m.GetItem(167).SetString(Market(market), 0));
                if (reply != null)
                {
                    codes.AddRange(Records(reply.GetGroup(20030)).Select(r => new QuoteCode(r.GetItem(48).GetString(0), r.GetItem(167).GetString(0))));
                }
            }

            return Query(codes);
        }

        public override QuoteSnapshot GetSnapshot(string prodCode, string marketCode, object targetObj = null, Action<QuoteSnapshot> callback = null)
        {
            var code = new QuoteCode(prodCode, marketCode);
            var result = IsIV(code) ? IVSnapshot(code) : Query(new[] { code }).FirstOrDefault();
            callback?.Invoke(result);
            return result;
        }

        public override IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> codes, object targetObj = null, Action<IList<QuoteSnapshot>> callback = null)
        {
            var result = Query(codes ?? new List<QuoteCode>());
            foreach (var code in (codes ?? new List<QuoteCode>()).Where(IsIV))
            {
                var iv = IVSnapshot(code);
                if (iv != null)
                {
                    result.Add(iv);
                }
            }

            callback?.Invoke(result);
            return result;
        }

        /// <summary>The last snapshot this source received for the code.</summary>
        public override QuoteSnapshot GetSnapshotByCache(string prodCode, string marketCode)
        {
            QuoteSnapshot snapshot;
            return cache.TryGetValue(new QuoteCode(prodCode, marketCode), out snapshot) ? snapshot : null;
        }

        /// <summary>The underlyings of the options of the markets (each in its option's exchange).</summary>
        public override IList<QuoteSnapshot> GetUnderlyingList(List<string> marketCodes)
        {
            var options = MarketProducts(marketCodes).Where(p => !string.IsNullOrEmpty(p.Underlying));
            return Query(options.Select(o => new QuoteCode(o.Underlying, o.MarketCode)).Distinct());
        }

        /// <summary>The options of the filter's markets, kept by call/put ("C", "P"; "A" or empty both), expiry and underlying.</summary>
        public override IList<QuoteSnapshot> GetProductList(OptionFilterParam filter)
        {
            if (filter == null)
            {
                return new List<QuoteSnapshot>();
            }

            var underlyings = filter.UnderlyingQuoteModels == null ? null : new HashSet<string>(filter.UnderlyingQuoteModels.Select(u => u.ProdCode), StringComparer.OrdinalIgnoreCase);
            string side = string.IsNullOrEmpty(filter.CallPut) || filter.CallPut == "A" ? null : filter.CallPut;
            return MarketProducts(filter.MarketCodes).Where(p => !string.IsNullOrEmpty(p.Underlying)
                && (side == null || string.Equals(p.CallPut, side, StringComparison.OrdinalIgnoreCase))
                && (filter.ExpireDate == null || p.ExpireDate == filter.ExpireDate)
                && (underlyings == null || underlyings.Contains(p.Underlying))).ToList();
        }

        /// <summary>The code wizard: products whose code or spelling starts with the key (3002).</summary>
        public override IList<QuoteSnapshot> GetKeyboradWizard(string key, int count, List<string> marketCodes = null, Action<IList<QuoteSnapshot>> callback = null)
        {
            var result = new List<QuoteSnapshot>();
            if (!string.IsNullOrEmpty(key))
            {
                var reply = Ask(3002, m =>
                {
                    m.GetItem(48).SetString(key, 0);
                    m.GetItem(20062).SetInt32((uint)Math.Max(0, count), 0);
                    var g = m.SetGroup(20022);
                    foreach (var market in marketCodes ?? new List<string>())
                    {
                        g.AddRecord().GetItem(167).SetString(market, 0);
                    }
                });
                if (reply != null)
                {
                    result = Records(reply.GetGroup(20030)).Select(r => new QuoteSnapshot
                    {
                        ProdCode = r.GetItem(48).GetString(0),
                        MarketCode = Mic(r.GetItem(167).GetString(0)),
                        Name = r.GetItem(55).GetString(0),
                    }).ToList();
                }
            }

            callback?.Invoke(result);
            return result;
        }

        /// <summary>Snapshots of the codes, or of the markets' products, sorted by a field and paged (5001).</summary>
        public override IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> codes, IList<string> marketCodes, SpecialMarker marker, string sortField, IList<string> fields, int start, int count, SortType sortType, Action<IList<QuoteSnapshot>> callback = null)
        {
            LoadTypeMarkets();
            var reply = Ask(5001, m =>
            {
                m.GetItem(20066).SetString(sortField ?? "", 0);
                m.GetItem(102).SetInt8(sortType == SortType.Descending ? (byte)1 : (byte)0, 0);
                m.GetItem(50002).SetInt32((uint)Math.Max(0, start), 0);
                m.GetItem(20047).SetInt32((uint)Math.Max(0, count), 0);
                var g = m.SetGroup(20070);
                foreach (var c in codes ?? new List<QuoteCode>())
                {
                    var r = g.AddRecord();
                    r.GetItem(48).SetString(c.ProdCode, 0);
                    r.GetItem(167).SetString(c.MarketCode ?? "", 0);
                }

                var t = m.SetGroup(20071);
                foreach (var market in marketCodes ?? new List<string>())
                {
                    t.AddRecord().GetItem(167).SetString(market, 0);
                }
            });
            IList<QuoteSnapshot> result = reply == null ? new List<QuoteSnapshot>() : Snapshots(reply.GetGroup(20070));
            callback?.Invoke(result);
            return result;
        }

        /// <summary>Price step of each code (2008: min_move units of 1/price_scale_unit).</summary>
        public override IList<CodeProperty> GetCodeProperty(List<QuoteCode> codes)
        {
            var result = new List<CodeProperty>();
            if (codes == null || codes.Count == 0)
            {
                return result;
            }

            var reply = Ask(2008, m =>
            {
                var g = m.SetGroup(20030);
                foreach (var c in codes)
                {
                    var r = g.AddRecord();
                    r.GetItem(48).SetString(c.ProdCode, 0);
                    r.GetItem(167).SetString(c.MarketCode ?? "", 0);
                }
            });
            foreach (var r in Records(reply?.GetGroup(20030)))
            {
                double scale = r.GetItem(20173).GetDouble(0);
                result.Add(new CodeProperty
                {
                    MinMove = r.GetItem(20174).GetInt32(0),
                    PriceScaleUnit = scale > 0 ? (1 / scale).ToString(CultureInfo.InvariantCulture) : "1",
                });
            }

            return result;
        }

        /// <summary>The market (a market name of the platform: that of its quote type) and its trading sessions (2002); empty for a market the server does not hold.</summary>
        public override IList<MarketInfo> GetMarketList(string mic)
        {
            if (string.IsNullOrEmpty(mic))
            {
                return new List<MarketInfo>();
            }

            var reply = Ask(2002, m => m.SetGroup(30065).AddRecord().GetItem(20018).SetString(Mic(Market(mic)), 0));
            return Records(reply?.GetGroup(30065)).Select(r => MarketOf(r, Records(r.GetGroup(20022)).FirstOrDefault())).ToList();
        }

        /// <summary>A market of a 2002 reply with the trading sessions of one of its quote types.</summary>
        private static MarketInfo MarketOf(IRecord market, IRecord type)
        {
            return new MarketInfo
            {
                MarketCode = market.GetItem(20018).GetString(0),
                Mic = market.GetItem(20018).GetString(0),
                ExchangeName = market.GetItem(20019).GetString(0),
                MarketDate = (int)market.GetItem(230).GetInt32(0),
                InitDate = (int)market.GetItem(75).GetInt32(0),
                PricePrecision = type == null ? 3 : (int)type.GetItem(71).GetDouble(0),
                TradeSections = Records(type?.GetGroup(20025)).Select(x => new TradeSection
                {
                    OpenTime = (int)x.GetItem(20026).GetInt32(0),
                    CloseTime = (int)x.GetItem(20027).GetInt32(0),
                    OpenMinutes = (int)x.GetItem(74).GetDouble(0),
                    CloseMinutes = (int)x.GetItem(76).GetDouble(0),
                }).ToList(),
            };
        }

        /// <summary>
        /// The markets of every quote type with their sessions (2002 for all markets), asked once
        /// before snapshots are: a snapshot carries its quote type's (MarketInfo).
        /// </summary>
        private void LoadTypeMarkets()
        {
            if (!typeMarkets.IsEmpty)
            {
                return;
            }

            var reply = Ask(2002, m => { });
            foreach (var r in Records(reply?.GetGroup(30065)))
            {
                foreach (var t in Records(r.GetGroup(20022)))
                {
                    typeMarkets[t.GetItem(167).GetString(0)] = MarketOf(r, t);
                }
            }
        }

        /// <summary>Authenticate once the session is logged on, else Uninitialized.</summary>
        public override ServerInfo GetServerInfo(string serverName = null)
        {
            return new ServerInfo { Status = Online() ? SessionStatus.Authenticate : SessionStatus.Uninitialized };
        }

        #endregion

        #region history

        /// <summary>H5 candle_period of a K-line period; 0 for one the server has no candles of.</summary>
        private static int CandlePeriod(KLinePeriod period)
        {
            switch (period)
            {
                case KLinePeriod.Minute: return 1;
                case KLinePeriod.min5: return 2;
                case KLinePeriod.min15: return 3;
                case KLinePeriod.min30: return 4;
                case KLinePeriod.min60: return 5;
                case KLinePeriod.Day: return 6;
                case KLinePeriod.WEEK: return 7;
                case KLinePeriod.MONTH: return 8;
                case KLinePeriod.YEAR: return 9;
                default: return 0;
            }
        }

        private IList<KLineInfo> Candles(int functionId, string prodCode, string marketCode, KLinePeriod period, RightRecoveryMode mode, Action<IHsCommMessage> fill)
        {
            var result = new List<KLineInfo>();
            int candlePeriod = CandlePeriod(period);
            if (candlePeriod == 0 || string.IsNullOrEmpty(prodCode))
            {
                return result;
            }

            var option = candlePeriod == CandlePeriod(KLinePeriod.Day) && prodCode.StartsWith(DayIVPrefix, StringComparison.Ordinal)
                ? Query(new[] { new QuoteCode(prodCode.Substring(DayIVPrefix.Length), marketCode) }).FirstOrDefault() : null;
            if (option != null && !string.IsNullOrEmpty(option.Underlying))
            {
                return DayIVs(functionId, option, period, mode, fill);
            }

            var source = Source(prodCode, marketCode);
            var reply = Ask(functionId, m =>
            {
                m.GetItem(48).SetString(source.ProdCode, 0);
                m.GetItem(167).SetString(source.MarketCode, 0);
                m.GetItem(20044).SetInt32((uint)candlePeriod, 0);
                m.GetItem(20061).SetInt8((byte)mode, 0);
                fill(m);
            });
            decimal preClose = 0;
            int precision = Precision(reply?.GetItem(167).GetString(0));
            foreach (var r in Records(reply?.GetGroup(20050)))
            {
                var k = new KLineInfo
                {
                    Date = (int)r.GetItem(20041).GetInt32(0),
                    Time = (int)r.GetItem(10014).GetInt32(0),
                    OpenPrice = Px(r, 10018),
                    HighPrice = Px(r, 332),
                    LowPrice = Px(r, 333),
                    ClosePrice = Px(r, 10204),
                    PreClosePrice = preClose,
                    Amount = (long)r.GetItem(387).GetDouble(0),
                    Balance = (decimal)r.GetItem(8504).GetDouble(0),
                    Position = (long)r.GetItem(95).GetDouble(0),
                    PricePricesion = precision,
                };
                k.DateTime = At(k.Date, k.Time);
                preClose = k.ClosePrice;
                result.Add(k);
            }

            return result;
        }

        /// <summary>The decimal places of a quote type's prices (2002); 3 for a type the server does not list.</summary>
        private int Precision(string hqTypeCode)
        {
            LoadTypeMarkets();
            MarketInfo market;
            return hqTypeCode != null && typeMarkets.TryGetValue(hqTypeCode, out market) ? market.PricePrecision : 3;
        }

        /// <summary>
        /// An option's daily IV K-lines ("OPT" + the option's code): on each day the option and its
        /// underlying have a candle, the volatility of the option's close at the underlying's close
        /// and that day's time to the expiry, as an IV quote is priced.
        /// </summary>
        private IList<KLineInfo> DayIVs(int functionId, QuoteSnapshot option, KLinePeriod period, RightRecoveryMode mode, Action<IHsCommMessage> fill)
        {
            var spots = Candles(functionId, option.Underlying, option.MarketCode, period, mode, fill).ToDictionary(k => k.Date, k => (double)k.ClosePrice);
            bool call = string.Equals(option.CallPut, "C", StringComparison.OrdinalIgnoreCase);
            var result = new List<KLineInfo>();
            foreach (var k in Candles(functionId, option.ProdCode, option.MarketCode, period, mode, fill).Where(k => spots.ContainsKey(k.Date)))
            {
                double t = (At(option.ExpireDate, 0) - At(k.Date, 0)).TotalDays / 365.0;
                decimal iv = (decimal)Math.Round(Volatility(call, spots[k.Date], (double)option.ExercisePrice, riskFreeRate, t, (double)k.ClosePrice), 4);
                result.Add(new KLineInfo { Date = k.Date, Time = k.Time, DateTime = k.DateTime, OpenPrice = iv, HighPrice = iv, LowPrice = iv, ClosePrice = iv, PreClosePrice = result.LastOrDefault()?.ClosePrice ?? 0, PricePricesion = 4 });
            }

            return result;
        }

        /// <summary>
        /// count candles from date/time (0 = the latest; no time = the date's start), direction
        /// Forward toward earlier ones: those before the date and time asked (6002).
        /// </summary>
        public override IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200,
            SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.None, Action<string, string, IList<KLineInfo>> callback = null)
        {
            var result = Candles(6002, prodCode, marketCode, period, mode, m =>
            {
                m.GetItem(20041).SetInt32((uint)Math.Max(0, date), 0);
                m.GetItem(10014).SetInt32(time < 0 ? 0u : (uint)time, 0);
                m.GetItem(20047).SetInt32((uint)Math.Max(0, count), 0);
                m.GetItem(20046).SetInt8(direction == SearchDirection.Backward ? (byte)2 : (byte)1, 0);
            });
            callback?.Invoke(prodCode, marketCode, result);
            return result;
        }

        /// <summary>The candles from startDate to endDate (yyyyMMdd, or yyyyMMddHHmm for minutes; 0 = open end) (6003).</summary>
        public override IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDate, long endDate, KLinePeriod period = KLinePeriod.Day,
            RightRecoveryMode mode = RightRecoveryMode.None, Action<string, string, IList<KLineInfo>> callback = null)
        {
            Func<long, long> day = d => d > 99999999 ? d / 10000 : d;
            var result = Candles(6003, prodCode, marketCode, period, mode, m =>
            {
                m.GetItem(20048).SetInt32((uint)day(startDate), 0);
                m.GetItem(20049).SetInt32((uint)day(endDate), 0);
            });
            callback?.Invoke(prodCode, marketCode, result);
            return result;
        }

        /// <summary>Today's trend from minTime on (6001); an earlier date has none on this server.</summary>
        public override IList<TrendInfo> GetTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null)
        {
            var result = new List<TrendInfo>();
            var today = int.Parse(DateTime.Today.ToString("yyyyMMdd"));
            var snapshot = (date == 0 || date == today) && dateOffset == 0 ? Query(new[] { new QuoteCode(prodCode, marketCode) }).FirstOrDefault() : null;
            if (snapshot != null)
            {
                var reply = Ask(6001, m =>
                {
                    m.GetItem(48).SetString(snapshot.ProdCode, 0);
                    m.GetItem(167).SetString(snapshot.MarketCode, 0);
                    m.GetItem(10014).SetInt32((uint)Math.Max(0, minTime), 0);
                });
                int tradingDate = reply == null ? today : (int)reply.GetItem(20041).GetInt32(0);
                decimal total = 0, balance = 0;
                foreach (var r in Records(reply?.GetGroup(20043)))
                {
                    var t = new TrendInfo
                    {
                        ProdCode = snapshot.ProdCode,
                        MarketCode = snapshot.MarketCode,
                        Date = tradingDate,
                        Time = (int)r.GetItem(10014).GetInt32(0),
                        Price = Px(r, 44),
                        AvgPrice = Px(r, 50),
                        PreClosePrice = snapshot.PreClose,
                        Amount = (decimal)r.GetItem(387).GetDouble(0),
                        PricePricesion = snapshot.MarketInfo?.PricePrecision ?? 3,
                    };
                    total += t.Amount;
                    balance += (decimal)r.GetItem(8504).GetDouble(0);
                    t.TotalAmount = total;
                    t.TotalBalance = balance;
                    t.Change = t.Price - t.PreClosePrice;
                    t.ChangePct = t.PreClosePrice == 0 ? 0 : t.Change / t.PreClosePrice * 100;
                    t.DateTime = At(t.Date, t.Time);
                    result.Add(t);
                }
            }

            callback?.Invoke(prodCode, marketCode, result);
            return result;
        }

        /// <summary>count ticks from startIndex, direction Prev toward earlier ones (6005).</summary>
        public override IList<TickInfo> GetTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Prev, int count = 0,
            Action<string, string, IList<TickInfo>> callback = null)
        {
            var snapshot = Query(new[] { new QuoteCode(prodCode, marketCode) }).FirstOrDefault();
            var result = new List<TickInfo>();
            if (snapshot != null)
            {
                var reply = Ask(6005, m =>
                {
                    m.GetItem(48).SetString(snapshot.ProdCode, 0);
                    m.GetItem(167).SetString(snapshot.MarketCode, 0);
                    // from the latest tick when none is given
                    m.GetItem(50002).SetInt32(startIndex > 0 ? (uint)startIndex : (uint)Math.Max(0, snapshot.TradeMinutes - 1), 0);
                    m.GetItem(20046).SetInt8(direction == SearchDirection.Backward ? (byte)2 : (byte)1, 0);
                    m.GetItem(20047).SetInt32((uint)Math.Max(0, count), 0);
                });
                result = Records(reply?.GetGroup(106)).Select(r => new TickInfo
                {
                    Price = Px(r, 44),
                    PreClosePrice = snapshot.PreClose,
                    Count = (long)r.GetItem(387).GetDouble(0),
                    Balance = (long)r.GetItem(8504).GetDouble(0),
                }).ToList();
            }

            callback?.Invoke(prodCode, marketCode, result);
            return result;
        }

        #endregion

        #region subscriptions

        private void Subscribe(IEnumerable<QuoteCode> codes, SubscribeType subType)
        {
            var products = new List<QuoteCode>();
            foreach (var code in codes.Where(c => c != null && !string.IsNullOrEmpty(c.ProdCode)))
            {
                if (!IsIV(code))
                {
                    products.Add(Source(code.ProdCode, code.MarketCode));
                    continue;
                }

                // an IV code follows its option: a push of the option publishes the IV quote again
                var option = OptionOf(code);
                if (option == null)
                {
                    continue;
                }

                var key = new QuoteCode(option.ProdCode, option.MarketCode);
                if (subType == SubscribeType.CancelQuote)
                {
                    ivSubscribed.TryRemove(new QuoteCode(code.ProdCode, code.MarketCode), out _);
                }
                else
                {
                    ivSubscribed[new QuoteCode(code.ProdCode, code.MarketCode)] = key;
                }

                products.Add(key);
            }

            if (products.Count == 0)
            {
                return;
            }

            LoadTypeMarkets();
            Ask(4001, m =>
            {
                m.GetItem(61).SetInt8(1, 0);
                m.GetItem(13).SetInt32(subType == SubscribeType.CancelQuote ? 2u : 1u, 0);
                var g = m.SetGroup(20030);
                foreach (var c in products)
                {
                    var r = g.AddRecord();
                    r.GetItem(48).SetString(c.ProdCode, 0);
                    r.GetItem(167).SetString(c.MarketCode ?? "", 0);
                }
            });
        }

        public override void Subscribe(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
            Subscribe(productKeys ?? new List<QuoteCode>(), subType);
        }

        public override void Subscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
            Subscribe(new[] { productKey }, subType);
        }

        public override void Subscribe(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
            Subscribe(new[] { new QuoteCode(prodCode, marketCode) }, subType);
        }

        public override void CancelSubscribe(QuoteCode productKey, object targetObj)
        {
            Subscribe(new[] { productKey }, SubscribeType.CancelQuote);
        }

        public override void CancelSubscribe(IList<QuoteCode> productKeys, object targetObj)
        {
            Subscribe(productKeys ?? new List<QuoteCode>(), SubscribeType.CancelQuote);
        }

        public override void CancelSubscribe(string prodCode, string marketCode, object targetObj)
        {
            Subscribe(new[] { new QuoteCode(prodCode, marketCode) }, SubscribeType.CancelQuote);
        }

        #endregion

        #region implied volatility

        /// <summary>The option an IV code names (in any market); null when none.</summary>
        private QuoteSnapshot OptionOf(QuoteCode ivCode)
        {
            string code = IVOptionCode(ivCode);
            var reply = Ask(3002, m =>
            {
                m.GetItem(48).SetString(code, 0);
                m.GetItem(20062).SetInt32(0, 0);
            });
            var hit = Records(reply?.GetGroup(20030)).FirstOrDefault(r => r.GetItem(48).GetString(0) == code);
            var option = hit == null ? null : Query(new[] { new QuoteCode(code, hit.GetItem(167).GetString(0)) }).FirstOrDefault();
            return option != null && !string.IsNullOrEmpty(option.Underlying) ? option : null;
        }

        private QuoteSnapshot IVSnapshot(QuoteCode ivCode)
        {
            var option = OptionOf(ivCode);
            var iv = option == null ? null : IVSnapshot(option);
            return iv == null ? null : Named(iv, option, ivCode);
        }

        /// <summary>The IV quote under the code it was asked by; an "OM" code carries its expiry's at-the-money IV.</summary>
        private QuoteSnapshot Named(QuoteSnapshot iv, QuoteSnapshot option, QuoteCode ivCode)
        {
            var named = QuoteSnapshot.Clone(iv);
            named.ProdCode = ivCode.ProdCode;
            named.MarketCode = ivCode.MarketCode;
            if (ivCode.MarketCode == AnalyticsMarket && ivCode.ProdCode.StartsWith(MonthPrefix, StringComparison.Ordinal))
            {
                named.ATMIV = AtmIV(option);
            }

            return named;
        }

        /// <summary>
        /// The at-the-money IV of an option's expiry: the mean IV of the options on the same
        /// underlying and expiry at the strike nearest the underlying's price (the lower of two as
        /// near); 0 when none of them has an IV.
        /// </summary>
        private double AtmIV(QuoteSnapshot option)
        {
            var underlying = Query(new[] { new QuoteCode(option.Underlying, option.MarketCode) }).FirstOrDefault();
            if (underlying == null)
            {
                return 0;
            }

            double s = (double)(underlying.LastPrice > 0 ? underlying.LastPrice : underlying.PreClose);
            var series = GetProductList(new OptionFilterParam
            {
                MarketCodes = new List<string> { option.MarketCode },
                ExpireDate = option.ExpireDate,
                UnderlyingQuoteModels = new List<QuoteCode> { new QuoteCode(option.Underlying, option.MarketCode) },
            });
            var atm = series.Select(IVSnapshot).Where(iv => iv != null && iv.TheoIV > 0).GroupBy(iv => iv.ExercisePrice)
                .OrderBy(g => Math.Abs((double)g.Key - s)).ThenBy(g => g.Key).FirstOrDefault();
            return atm == null ? 0 : atm.Average(iv => iv.TheoIV);
        }

        /// <summary>
        /// The IV quote of an option: the volatility of its last price (the previous close before
        /// the first trade) as LastPrice and TheoIV, its bid and offer levels' volatilities, the
        /// model price and the greeks at that volatility, and the time value. The underlying's last
        /// price (or previous close) is the spot, the time runs to the expiry in years of 365 days.
        /// A price no volatility reproduces has IV 0 and no greeks.
        /// </summary>
        private QuoteSnapshot IVSnapshot(QuoteSnapshot option)
        {
            if (string.IsNullOrEmpty(option.Underlying))
            {
                return null;
            }

            var underlying = Query(new[] { new QuoteCode(option.Underlying, option.MarketCode) }).FirstOrDefault();
            var iv = new QuoteSnapshot
            {
                ProdCode = IVManager.TopicString_IV + option.ProdCode,
                MarketCode = IVManager.MarketCode_IV,
                Name = option.Name,
                Underlying = option.Underlying,
                CallPut = option.CallPut,
                ExercisePrice = option.ExercisePrice,
                ExpireDate = option.ExpireDate,
                ContractUnit = option.ContractUnit,
                MarketDate = option.MarketDate,
                IVBidInfos = new List<IVBidOfferInfo>(),
                IVOfferInfos = new List<IVBidOfferInfo>(),
            };
            if (underlying == null)
            {
                return iv;
            }

            double s = (double)(underlying.LastPrice > 0 ? underlying.LastPrice : underlying.PreClose);
            double k = (double)option.ExercisePrice;
            double t = (At(option.ExpireDate, 0) - DateTime.Today).TotalDays / 365.0;
            double r = riskFreeRate;
            bool call = string.Equals(option.CallPut, "C", StringComparison.OrdinalIgnoreCase);
            double price = (double)(option.LastPrice > 0 ? option.LastPrice : option.PreClose);
            if (s <= 0 || k <= 0 || t <= 0)
            {
                return iv;
            }

            double sigma = Volatility(call, s, k, r, t, price);
            iv.LastPrice = (decimal)sigma;
            iv.TheoIV = sigma;
            iv.IVBidInfos = option.BidInfos.Select(b => new IVBidOfferInfo { IV = Volatility(call, s, k, r, t, (double)b.Price) }).ToList();
            iv.IVOfferInfos = option.OfferInfos.Select(b => new IVBidOfferInfo { IV = Volatility(call, s, k, r, t, (double)b.Price) }).ToList();
            iv.TimeValue = price - Math.Max(0, call ? s - k : k - s);
            if (sigma <= 0)
            {
                return iv;
            }

            iv.TheoPrice = call ? CalcBsModel.Dll.OptionPriceCall(s, k, r, sigma, t, 0) : CalcBsModel.Dll.OptionPricePut(s, k, r, sigma, t, 0);
            iv.Delta = call ? CalcBsModel.Dll.CalcDeltaCall(s, k, r, sigma, t, 0) : CalcBsModel.Dll.CalcDeltaPut(s, k, r, sigma, t, 0);
            iv.Gamma = call ? CalcBsModel.Dll.CalcGamMaCall(s, k, r, sigma, t, 0) : CalcBsModel.Dll.CalcGamMaPut(s, k, r, sigma, t, 0);
            iv.Vega = call ? CalcBsModel.Dll.CalcVegaCall(s, k, r, sigma, t, 0) : CalcBsModel.Dll.CalcVegaPut(s, k, r, sigma, t, 0);
            iv.Theta = call ? CalcBsModel.Dll.CalcThetaCall(s, k, r, sigma, t, 0) : CalcBsModel.Dll.CalcThetaPut(s, k, r, sigma, t, 0);
            iv.Rho = call ? CalcBsModel.Dll.CalcRhoCall(s, k, r, sigma, t, 0) : CalcBsModel.Dll.CalcRhoPut(s, k, r, sigma, t, 0);
            return iv;
        }

        /// <summary>The volatility (between 0.0001 and 5) whose model price is the price; 0 when none is.</summary>
        private static double Volatility(bool call, double s, double k, double r, double t, double price)
        {
            const double floor = 0.0001, top = 5;
            if (price <= 0)
            {
                return 0;
            }

            double v = call ? CalcBsModel.Dll.InverseVolCall(s, k, r, t, price, top, floor, 0) : CalcBsModel.Dll.InverseVolPut(s, k, r, t, price, top, floor, 0);
            return v <= floor * 1.01 || v >= top * 0.99 ? 0 : v;
        }

        #endregion
    }
}
