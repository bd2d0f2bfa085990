// Stand-in for the IUV quote platform: not served by any package registry.
using System;
using System.Collections.Generic;
using System.Linq;
using IUV.Common.Models;

namespace IUV.Adapter.Quote
{
    /// <summary>
    /// The platform's quote adapter (IuvContext.QuoteAdapter). It serves nothing itself: it holds the
    /// quote sources the program gives it (Register, or the classes named in the configuration passed
    /// to Init) and hands every call on to them in the order they were registered. A query returns the
    /// first source's non-empty answer, so a second source (say one that builds composite K-lines)
    /// answers what the main source leaves empty; subscriptions go to every source; the sources'
    /// events are raised again as this adapter's events. A snapshot no source answers for comes from the
    /// sources' caches (GetSnapshotByCache), else from the last snapshot a source published for the code.
    /// </summary>
    public class QuoteAdapterManager : IQuoteAdapter
    {
        private readonly object sync = new object();
        private List<IQuoteBase> sources = new List<IQuoteBase>();
        private AdapterConfig config;
        private ServerInfo serverInfo = new ServerInfo { Status = SessionStatus.Uninitialized };
        private readonly List<MarketInfo> markets = new List<MarketInfo>();
        private readonly Dictionary<QuoteCode, QuoteSnapshot> published = new Dictionary<QuoteCode, QuoteSnapshot>();

        public QuoteAdapterManager()
        {
            ConfigManager = new QuoteConfigManager(this);
        }

        public event OnQuotePublishedEventHandler OnPublished;
        public event OnServerStatusChangedEventHandler OnConnected;
        public event OnServerStatusChangedEventHandler OnServerStatusChanged;
        public event OnSessionStatusChangedEventHandler OnSessionStatusChanged;
        public event OnMarketInitializedEventHandler OnMarketInitialized;
        public event OnQuoteInitializedEventHandler OnQuoteInitialized;
        public event OnQuoteDataInitializedEventHandler OnQuoteDataInitialized;
        public event OnReceiveSubscribeResultEventHandler OnReceiveSubscribeResult;

        public QuoteConfigManager ConfigManager { get; private set; }

        /// <summary>The registered sources, in the order calls reach them.</summary>
        internal IList<IQuoteBase> Sources
        {
            get { return sources; }
        }

        /// <summary>Adds a quote source behind this adapter; a source already held is not added twice.</summary>
        public void Register(IQuoteBase source)
        {
            lock (sync)
            {
                if (source == null || source == this || sources.Contains(source))
                {
                    return;
                }

                sources = new List<IQuoteBase>(sources) { source };
            }

            source.OnPublished += (s, e) =>
            {
                if (e != null)
                {
                    lock (published)
                    {
                        published[new QuoteCode(e.ProdCode, e.MarketCode)] = e;
                    }
                }

                OnPublished?.Invoke(s, e);
            };
            source.OnConnected += (s, i, st) => OnConnected?.Invoke(s, i, st);
            source.OnServerStatusChanged += (s, i, st) => OnServerStatusChanged?.Invoke(s, i, st);
            source.OnSessionStatusChanged += (s, i, m, st) => OnSessionStatusChanged?.Invoke(s, i, m, st);
            source.OnMarketInitialized += (s, i, m) => OnMarketInitialized?.Invoke(s, i, m);
            source.OnQuoteInitialized += (s, a, st) => OnQuoteInitialized?.Invoke(s, a, st);
            source.OnQuoteDataInitialized += (s, l) => OnQuoteDataInitialized?.Invoke(s, l);
            source.OnReceiveSubscribeResult += (s, r) => OnReceiveSubscribeResult?.Invoke(s, r);
        }

        /// <summary>
        /// Takes the configuration and registers a new instance of every source class it names that can
        /// be found among the loaded assemblies (or by an assembly-qualified name) and is not held yet;
        /// a class with a constructor taking its configuration entry gets it.
        /// </summary>
        public void Init(AdapterConfig adapterConfig)
        {
            config = adapterConfig;
            foreach (var adapter in adapterConfig.QuoteAdapters)
            {
                var type = FindType(adapter.ClassName);
                if (type != null && typeof(IQuoteBase).IsAssignableFrom(type) && !type.IsAbstract && !sources.Any(s => s.GetType() == type))
                {
                    Register((IQuoteBase)(type.GetConstructor(new[] { typeof(Adapter) }) != null ? Activator.CreateInstance(type, adapter) : Activator.CreateInstance(type)));
                }
            }

            serverInfo.Status = SessionStatus.Started;
        }

        /// <summary>
        /// Opens the session: there is no server behind the sources, so the session is ready at once.
        /// Raises OnConnected (Connected), OnServerStatusChanged and OnSessionStatusChanged (ready) and
        /// OnQuoteInitialized (Success) for the first configured adapter.
        /// </summary>
        public bool Connect(int timeoutSeconds)
        {
            serverInfo.Status = SessionStatus.Connected;
            OnConnected?.Invoke(this, serverInfo, SessionStatus.Connected);
            serverInfo.Status = SessionStatus.Authenticate;
            OnServerStatusChanged?.Invoke(this, serverInfo, SessionStatus.Authenticate);
            OnSessionStatusChanged?.Invoke(this, serverInfo, null, SessionStatus.SessionReady);
            OnQuoteInitialized?.Invoke(this, config?.QuoteAdapters.FirstOrDefault(), SessionStatus.Success);
            return true;
        }

        /// <summary>As InitData(list); the stand-in answers at once, so there is no wait to bound.</summary>
        public void InitData(List<string> marketCodeList, int timeoutMilliseconds)
        {
            InitData(marketCodeList);
        }

        /// <summary>
        /// Takes the markets to serve (market date and initialisation date: today; trading sessions not
        /// known), raises OnMarketInitialized for each new one, then OnQuoteDataInitialized.
        /// </summary>
        public void InitData(List<string> marketCodeList)
        {
            int today = int.Parse(DateTime.Today.ToString("yyyyMMdd"));
            var added = new List<MarketInfo>();
            lock (markets)
            {
                foreach (var code in marketCodeList)
                {
                    if (!markets.Any(m => m.MarketCode == code))
                    {
                        var market = new MarketInfo { MarketCode = code, Mic = code, ExchangeName = code, MarketDate = today, InitDate = today };
                        markets.Add(market);
                        added.Add(market);
                    }
                }
            }

            foreach (var market in added)
            {
                OnMarketInitialized?.Invoke(this, serverInfo, market);
            }

            OnQuoteDataInitialized?.Invoke(this, marketCodeList);
        }

        public void Subscribe(IList<QuoteCode> productKeys, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
            ToAll(s => s.Subscribe(productKeys, targetObj, subType));
        }

        public void Subscribe(QuoteCode productKey, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
            ToAll(s => s.Subscribe(productKey, targetObj, subType));
        }

        public void Subscribe(string prodCode, string marketCode, object targetObj, SubscribeType subType = SubscribeType.Quote)
        {
            ToAll(s => s.Subscribe(prodCode, marketCode, targetObj, subType));
        }

        public void CancelSubscribe(object targetObj)
        {
            ToAll(s => s.CancelSubscribe(targetObj));
        }

        public void CancelSubscribe(QuoteCode productKey, object targetObj)
        {
            ToAll(s => s.CancelSubscribe(productKey, targetObj));
        }

        public void CancelSubscribe(IList<QuoteCode> productKeys, object targetObj)
        {
            ToAll(s => s.CancelSubscribe(productKeys, targetObj));
        }

        public void CancelSubscribe(string prodCode, string marketCode, object targetObj)
        {
            ToAll(s => s.CancelSubscribe(prodCode, marketCode, targetObj));
        }

        public QuoteSnapshot GetSnapshot(string prodCode, string marketCode, object targetObj = null, Action<QuoteSnapshot> callback = null)
        {
            var result = Snapshot(prodCode, marketCode, targetObj);
            callback?.Invoke(result);
            return result;
        }

        public IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> codes, object targetObj = null, Action<IList<QuoteSnapshot>> callback = null)
        {
            var result = FirstList(s => s.GetSnapshot(codes, targetObj));
            if (result.Count == 0 && codes != null)
            {
                result = codes.Select(c => Snapshot(c.ProdCode, c.MarketCode, targetObj)).Where(q => q != null).ToList();
            }

            callback?.Invoke(result);
            return result;
        }

        [ThreadStatic]
        private static bool inCacheLookup;

        /// <summary>
        /// The first source's cached snapshot. A source's cache lookup may itself ask this adapter for the
        /// snapshot; that nested call skips the caches, so the lookup does not go round for ever.
        /// </summary>
        public QuoteSnapshot GetSnapshotByCache(string prodCode, string marketCode)
        {
            if (inCacheLookup)
            {
                return null;
            }

            inCacheLookup = true;
            try
            {
                return First(s => s.GetSnapshotByCache(prodCode, marketCode));
            }
            finally
            {
                inCacheLookup = false;
            }
        }

        public IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, RelateType relateType, KLinePeriod period, int date = 0, int time = -1, int count = 200,
            SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.None, Action<string, string, IList<KLineInfo>> callback = null)
        {
            return Answer(prodCode, marketCode, FirstList(s => s.GetKLineByOffset(prodCode, marketCode, relateType, period, date, time, count, direction, mode)), callback);
        }

        public IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200,
            SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.None, Action<string, string, IList<KLineInfo>> callback = null)
        {
            return Answer(prodCode, marketCode, FirstList(s => s.GetKLineByOffset(prodCode, marketCode, period, date, time, count, direction, mode)), callback);
        }

        public IList<KLineInfo> GetKLineByRange(string prodCode, string marketCode, long startDate, long endDate, KLinePeriod period = KLinePeriod.Day,
            RightRecoveryMode mode = RightRecoveryMode.None, Action<string, string, IList<KLineInfo>> callback = null)
        {
            return Answer(prodCode, marketCode, FirstList(s => s.GetKLineByRange(prodCode, marketCode, startDate, endDate, period, mode)), callback);
        }

        public IList<TrendInfo> GetTrend(string prodCode, string marketCode, int date = 0, int dateOffset = 0, int minTime = 0, Action<string, string, IList<TrendInfo>> callback = null)
        {
            return Answer(prodCode, marketCode, FirstList(s => s.GetTrend(prodCode, marketCode, date, dateOffset, minTime)), callback);
        }

        public IList<TickInfo> GetTick(string prodCode, string marketCode, int date = 0, int startIndex = 0, SearchDirection direction = SearchDirection.Prev, int count = 0,
            Action<string, string, IList<TickInfo>> callback = null)
        {
            return Answer(prodCode, marketCode, FirstList(s => s.GetTick(prodCode, marketCode, date, startIndex, direction, count)), callback);
        }

        public IList<QuoteSnapshot> GetSortGroup(IList<QuoteCode> codes, IList<string> marketCodes, SpecialMarker marker, string sortField, IList<string> fields, int start, int count, SortType sortType, Action<IList<QuoteSnapshot>> callback = null)
        {
            var result = FirstList(s => s.GetSortGroup(codes, marketCodes, marker, sortField, fields, start, count, sortType));
            callback?.Invoke(result);
            return result;
        }

        public IList<QuoteSnapshot> GetKeyboradWizard(string key, int count, List<string> marketCodes = null, Action<IList<QuoteSnapshot>> callback = null)
        {
            var result = FirstList(s => s.GetKeyboradWizard(key, count, marketCodes));
            callback?.Invoke(result);
            return result;
        }

        public IList<QuoteSnapshot> GetUnderlyingList(List<string> marketCodes)
        {
            return FirstList(s => s.GetUnderlyingList(marketCodes));
        }

        public IList<QuoteSnapshot> GetProductList(OptionFilterParam filter)
        {
            return FirstList(s => s.GetProductList(filter));
        }

        public IList<CodeProperty> GetCodeProperty(List<QuoteCode> codes)
        {
            return FirstList(s => s.GetCodeProperty(codes));
        }

        /// <summary>The sources' markets for the code; else the markets taken by InitData whose code starts with it.</summary>
        public IList<MarketInfo> GetMarketList(string mic)
        {
            var result = FirstList(s => s.GetMarketList(mic));
            if (result.Count > 0)
            {
                return result;
            }

            lock (markets)
            {
                return markets.Where(m => mic != null && m.MarketCode.StartsWith(mic, StringComparison.OrdinalIgnoreCase)).ToList();
            }
        }

        public ServerInfo GetServerInfo(string serverName = null)
        {
            return First(s => s.GetServerInfo(serverName)) ?? serverInfo;
        }

        public IList<KLineInfo> GetOptionCompositeBuildMonitorKLineByOffset(List<OptionCompositeBuildMonitorModel> codes, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200,
            SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.None, Action<List<QuoteCode>, IList<KLineInfo>> callback = null)
        {
            var result = FirstList(s => s.GetOptionCompositeBuildMonitorKLineByOffset(codes, period, date, time, count, direction, mode));
            callback?.Invoke(null, result);
            return result;
        }

        public QuoteSnapshot GetOptionCompositeBuildMonitorSnapshot(List<QuoteCode> codes)
        {
            return First(s => s.GetOptionCompositeBuildMonitorSnapshot(codes));
        }

        public void ClearOptionCompositeBuildMonitorCache(string mic)
        {
            ToAll(s => s.ClearOptionCompositeBuildMonitorCache(mic));
        }

        private QuoteSnapshot Snapshot(string prodCode, string marketCode, object targetObj)
        {
            var result = First(s => s.GetSnapshot(prodCode, marketCode, targetObj)) ?? GetSnapshotByCache(prodCode, marketCode);
            if (result == null)
            {
                lock (published)
                {
                    published.TryGetValue(new QuoteCode(prodCode, marketCode), out result);
                }
            }

            return result;
        }

        private void ToAll(Action<IQuoteBase> call)
        {
            foreach (var source in sources)
            {
                call(source);
            }
        }

        private T First<T>(Func<IQuoteBase, T> query) where T : class
        {
            foreach (var source in sources)
            {
                var answer = query(source);
                if (answer != null)
                {
                    return answer;
                }
            }

            return null;
        }

        private IList<T> FirstList<T>(Func<IQuoteBase, IList<T>> query)
        {
            foreach (var source in sources)
            {
                var answer = query(source);
                if (answer != null && answer.Count > 0)
                {
                    return answer;
                }
            }

            return new List<T>();
        }

        private static IList<T> Answer<T>(string prodCode, string marketCode, IList<T> result, Action<string, string, IList<T>> callback)
        {
            callback?.Invoke(prodCode, marketCode, result);
            return result;
        }

        private static Type FindType(string className)
        {
            if (string.IsNullOrEmpty(className))
            {
                return null;
            }

            return Type.GetType(className, false)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className, false)).FirstOrDefault(t => t != null);
        }
    }

    /// <summary>Looks up the sources held by the platform adapter.</summary>
    public class QuoteConfigManager
    {
        private readonly QuoteAdapterManager owner;

        public QuoteConfigManager(QuoteAdapterManager owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The held source whose class has the given full or short name ("GetH5SdkAdapter": the
        /// platform's H5 SDK source); null when none has.
        /// </summary>
        public IQuoteBase GetQuoteBase(string name, object parameter)
        {
            if (name == "GetH5SdkAdapter")
            {
                name = typeof(IUV.QuoteAdapter.H5SdkImpl.SdkQuoteAdapter).FullName;
            }

            return owner.Sources.FirstOrDefault(s => s.GetType().FullName == name || s.GetType().Name == name);
        }
    }
}
