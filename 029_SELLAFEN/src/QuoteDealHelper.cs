/*
 * Keeps a process-wide cache of the latest quote snapshot for each market and product code. The
 * cache is filled both by snapshots the quote adapter publishes and by on-demand fetches. The
 * private constructor runs once through GetInstance and hooks the adapter's publish and
 * session-status events. Each session change is logged and passed to OnQuoteConnectedCall
 * subscribers with a flag that is true only on forced logout, which also empties the cache.
 * GetSnapshot serves from the cache. On a miss it fetches from the adapter, subscribes for further
 * pushes and stores the result, so later updates arrive through OnQuotePublished.
 */
using System.Collections.Concurrent;
using HSUCF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using IUV.Tool.SimulateTradeTool;

namespace SELLAFEN
{
    public class QuoteDealHelper
    {
        /// <summary>
        /// Single instance, created lazily under SyncIsDebug in GetInstance.
        /// </summary>
        private static QuoteDealHelper _quoteDealHelper;

        /// <summary>
        /// Backing delegate for the custom event accessors below, kept as a field so the
        /// session-status handler can invoke it directly.
        /// </summary>
        private OnQuoteConnectedHandler _onQuoteConnectedCall;

        public event OnQuoteConnectedHandler OnQuoteConnectedCall
        {
            add
            {
                _onQuoteConnectedCall = (OnQuoteConnectedHandler) System.Delegate
                    .Combine(_onQuoteConnectedCall, value);
            }
            remove
            {
                _onQuoteConnectedCall = (OnQuoteConnectedHandler) System.Delegate
                    .Remove(_onQuoteConnectedCall, value);
            }
        }

        /// <summary>
        /// Static, so the cache is shared by every instance even though GetInstance creates only
        /// one.
        /// </summary>
        private static ConcurrentDictionary<QuoteCodeKey, QuoteSnapshot> m_DicQuoteData =
            new ConcurrentDictionary<QuoteCodeKey, QuoteSnapshot>();

        /// <summary>
        /// Lock object used only by the double-checked creation in GetInstance.
        /// </summary>
        private static readonly object SyncIsDebug = new object();

    
        private QuoteDealHelper()
        {
            // Subscribed once per instance; because the constructor is private and reached through
            // GetInstance, the handlers are attached once.
            IuvContext.QuoteAdapter.OnPublished += OnQuotePublished;
            IuvContext.QuoteAdapter.OnSessionStatusChanged +=
                (sender, serverinfo, marketInfo, status) =>
                {
                    string ok = "";
                    switch (status)
                    {
                        case SessionStatus.SessionReady:
                            ok = "连接成功";
                            // The delegate is null while no one has subscribed, so each case
                            // checks before invoking it.
                            if (_onQuoteConnectedCall != null)
                            {
                                _onQuoteConnectedCall(false);
                            }

                            break;

                        case SessionStatus.SessionForceLogout:
                            ok = "连接已关闭";
                            // Emptying the cache on forced logout makes the next GetSnapshot miss,
                            // so it fetches afresh and subscribes again instead of returning
                            // prices from the closed session.
                            m_DicQuoteData.Clear();
                            if (_onQuoteConnectedCall != null)
                            {
                                // Forced logout is the only status that passes true; ready,
                                // logging out, logged out and every other status pass false.
                                _onQuoteConnectedCall(true);
                            }

                            break;

                        case SessionStatus.SessionLogouting:
                            ok = "连接中";
                            if (_onQuoteConnectedCall != null)
                            {
                                _onQuoteConnectedCall(false);
                            }

                            break;

                        case SessionStatus.SessionLogouted:
                            ok = "连接终止";
                            if (_onQuoteConnectedCall != null)
                            {
                                _onQuoteConnectedCall(false);
                            }

                            break;

                        default:

                            ok = "连接失败";
                            if (_onQuoteConnectedCall != null)
                            {
                                _onQuoteConnectedCall(false);
                            }

                            break;
                    }

                    
                        // Every status change is logged at warning level, with the exchange name
                        // and the status text set in the switch.
                        UcfContext.LogWarn(string.Format("[行情服务器]{0}:{1}", marketInfo.ExchangeName, ok));
                    
                };
        }

        private void OnQuotePublished(object sender, QuoteSnapshot quote)
        {
            QuoteSnapshot t = QuoteSnapshot.Clone(quote);
            QuoteCodeKey key = new QuoteCodeKey
            {
                MarketCode = quote.MarketCode,
                StockCode = quote.ProdCode
            };

            // The pushed snapshot replaces any earlier entry for the same market and product code,
            // so the cache holds only the most recent one.
            if (m_DicQuoteData.ContainsKey(key))
            {
                m_DicQuoteData[key] = quote;
            }
            else
            {
                m_DicQuoteData.TryAdd(key, quote);
            }
        }


        public QuoteSnapshot GetSnapshot(string stockCode,string marketCode)
        {
            QuoteCodeKey key = new QuoteCodeKey
            {
                MarketCode = marketCode,
                StockCode = stockCode
            };
            QuoteSnapshot snapshot = null;

            // A cache hit returns at once, with no adapter call and no new subscription.
            if (!m_DicQuoteData.TryGetValue(key,out snapshot))
            {
                try
                {
                    snapshot = IuvContext.QuoteAdapter.GetSnapshot(stockCode, marketCode);
                    // A fetched snapshot counts as empty when its three prices sum below 0.00001
                    // and MarketInfo is null. For example, all prices 0 with no market info gives
                    // null, and nothing is cached or subscribed.
                    if (snapshot.LastPrice + snapshot.PreClose + snapshot.PreSettlementPrice < 0.00001m
                        && snapshot.MarketInfo == null)
                    {
                        return null;
                    }
                }
                catch
                {
                    // Any exception from the fetch or the checks, including a null snapshot being
                    // read, makes the method return null.
                    return null;
                }

                // Subscribes only after a usable snapshot was fetched, so later pushes for this
                // code reach OnQuotePublished.
                IuvContext.QuoteAdapter
                    .Subscribe(stockCode, marketCode, this);
                if (snapshot != null)
                {
                    // TryAdd leaves in place any entry a push stored in the meantime.
                    m_DicQuoteData.TryAdd(key, snapshot);
                }
            }


            return snapshot;
        }





        /// <summary>
        /// Double-checked locking: the outer check skips the lock once the instance exists, and the
        /// inner check stops two threads that both passed the outer check from each constructing
        /// one.
        /// </summary>
        public static QuoteDealHelper GetInstance()
        {
            if (_quoteDealHelper == null)
            {
                lock (SyncIsDebug)
                {
                    if (_quoteDealHelper == null)
                    {
                        _quoteDealHelper = new QuoteDealHelper();
                    }
                }
            }

            return _quoteDealHelper;
        }




    }
}
