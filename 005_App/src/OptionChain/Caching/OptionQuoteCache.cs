/*
 * Caches live quote snapshots for one option series in two maps: the option contracts, and a
 * parallel set of implied-volatility codes built by prefixing each option code. Initialize loads
 * both maps from the quote adapter, subscribes to pushes, and groups the option snapshots by
 * strike into call/put pairs. QuotePublished then overwrites map entries in place as quotes
 * arrive. Consumers read copies through GetPolledSnapshots or GetSubscribedSnapshots, which record
 * a per-consumer request time. ReleaseSubscription cancels a feed once its consumer map empties,
 * after which the next read reloads and resubscribes. The constructor and then Initialize must run
 * before any other member, and operateLocker serializes loading, releasing and disposing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using SELLAFEN.OptionBase;
using HSUCF.WPF.Core;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;

namespace OptionChain.Caching
{
    internal class OptionQuoteCache : IDisposable
    {
        /// <summary>
        /// 期权品种
        /// </summary>
        public String UnderlyingCode { get; set; }
        /// <summary>
        /// 产品名称
        /// </summary>
        public String ProductName { get; set; }
        /// <summary>
        /// 到期年月
        /// </summary>
        public String ExpireDateText { get; set; }
        /// <summary>
        /// 合约行情
        /// </summary>
        public OptionBreadMonthInfo BreadMonthInfo { get; private set; }

        /// <summary>
        /// 执行价格排序
        /// </summary>
        private SortedList<decimal, OptionStrikeInfo> optionCodeRowKey = new SortedList<decimal, OptionStrikeInfo>();
        /// <summary>
        /// 期权标的日行情线
        /// </summary>
        private List<KLineInfo> underlyingLine = new List<KLineInfo>();

        /// <summary>
        /// 用户
        /// </summary>
        public ConcurrentDictionary<object, DateTime> PollRequestTimes { get; set; }

        /// <summary>
        /// Maps each consumer of the implied-volatility map to the time of its last
        /// GetSubscribedSnapshots call, as PollRequestTimes does for the option map and
        /// GetPolledSnapshots. ReleaseSubscription cancels a feed when its map becomes empty.
        /// </summary>
        public ConcurrentDictionary<object, DateTime> SubscribeRequestTimes { get; set; }
        /// <summary>
        /// 合约行情
        /// </summary>
        private ConcurrentDictionary<string, QuoteSnapshot> symbolQuotes;
        /// <summary>
        /// 合约行情
        /// </summary>
        private ConcurrentDictionary<string, QuoteSnapshot> symbolQuotes2;

        /// <summary>
        /// 标的
        /// </summary>
        public QuoteSnapshot UnderlyingSnapshot { get; set; }

        /// <summary>
        /// Guards the subscribe and cancel calls and the released flags in initTradeQuots,
        /// ReleaseSubscription and Dispose, so a reload and a release of the same feed cannot
        /// interleave. It is created in the constructor, so it exists before Initialize locks on
        /// it.
        /// </summary>
        private object operateLocker;

        public void Initialize(String op, string expireYear, List<QuoteCode> quoteCodes, QuoteSnapshot underlayingQuote, string bread)
        {
            //初始化
            symbolQuotes = new ConcurrentDictionary<string, QuoteSnapshot>();
            symbolQuotes2 = new ConcurrentDictionary<string, QuoteSnapshot>();
            SubscribeRequestTimes = new ConcurrentDictionary<object, DateTime>();
            PollRequestTimes = new ConcurrentDictionary<object, DateTime>();
            originalOptions = quoteCodes;

            // expireYear must be all digits for int.Parse and at least six characters long for
            // Substring. Its first six characters become ExpireMonth; for example, an eight-digit
            // value loses its last two digits.
            BreadMonthInfo = new OptionBreadMonthInfo()
            {
                Bread = bread,
                ExpireDate = int.Parse(expireYear),
                Underlying = underlayingQuote,
                ExpireMonth = expireYear.Substring(0, 6)
            };

            this.UnderlyingCode = op;
            this.ExpireDateText = expireYear;
            // originalOptions_IV must be built before InitData runs, because initTradeQuots(true)
            // reads and subscribes to this list.
            this.originalOptions_IV = quoteCodes.Select(t => new QuoteCode() { ProdCode = IVManager.TopicString_IV + t.ProdCode, MarketCode = IVManager.MarketCode_IV }).ToList();
            //初始化对象;

            InitData();
        }
        /// <summary>
        /// 重新初始化数据
        /// </summary>
        public void BuildDailyAtmStrikes()
        {
            //期权到期第一天找不到期货
            int optionStartDay = -1;
            // Fetches up to 1000 daily bars per option contract in parallel, and call and put bars
            // go to separate fields of the strike entry. Each snapshot's exercise price must be a
            // key of optionCodeRowKey, which InitData built from this same map, or the indexer
            // throws.
            Parallel.ForEach(symbolQuotes.Values, (e) =>
            {
                //初始化实值程度 K线
                IList<KLineInfo> kline = IuvContext.QuoteAdapter.GetKLineByOffset(e.ProdCode,
                                 e.MarketCode, RelateType.Normal,
                                 KLinePeriod.Day, 0, 0, 1000,
                                 SearchDirection.Previous, RightRecoveryMode.No);
                var optionInfo = optionCodeRowKey[e.ExercisePrice];
                if (e.CallPut == ProdCodeDic.AttributeConst.CallPut_Call)
                {
                    optionInfo.CallCode.KLine = kline.ToList();
                }
                else
                {
                    optionInfo.PutCode.KLine = kline.ToList();
                }
                optionStartDay = Math.Min(kline.LastOrDefault().Date, optionStartDay);
            });

            // UnderlyingSnapshot must be assigned by the caller before this runs, because
            // Initialize stores the underlying only in BreadMonthInfo.
            IList<KLineInfo> kline2 = IuvContext.QuoteAdapter.GetKLineByOffset(UnderlyingSnapshot.ProdCode,
                                                         UnderlyingSnapshot.MarketCode, RelateType.Normal,
                                                         KLinePeriod.Day, 0, 0, 1000,
                                                         SearchDirection.Previous, RightRecoveryMode.No);

            underlyingLine = kline2.ToList();
            //第一天无合约期货日K线问题
            int startDay = optionStrikePriceDic.Count > 0 ? optionStrikePriceDic.Last().Key : -1;
            // Only days after the last date already recorded are processed, so repeated calls
            // extend optionStrikePriceDic instead of re-adding existing keys, which SortedList.Add
            // would reject with an exception.
            foreach (var day in underlyingLine.Where(e => e.Date > startDay))
            {
                var apiPrices = optionCodeRowKey.Values;
                // Picks, among strikes already trading on that day, the one closest to the day's
                // close. For example, strikes 2800, 2850 and 2900 with a close of 2862 give
                // distances 62, 12 and 38, so 2850 is chosen. OrderBy is stable and the values
                // come in ascending strike order, so a tie goes to the lower strike. If no strike
                // qualifies, null is stored for that day.
                var lastPrice = apiPrices.Where(e => e.StartDate <= day.Date)
                                     .OrderBy(e => Math.Abs(e.StrikePrice - day.ClosePrice)).FirstOrDefault();
                optionStrikePriceDic.Add(day.Date, lastPrice);
            }
        }

        /// <summary>
        /// Loads the option map before the implied-volatility map. It then folds the option
        /// snapshots into optionCodeRowKey, one entry per exercise price holding a call and a put.
        /// </summary>
        private void InitData()
        {

            //期货合约订阅信息
            initTradeQuots(false);
            //期权合约订阅信息
            initTradeQuots(true);
            //组织期权合约信息
            foreach (var q in symbolQuotes.Values)
            {
                //期权信息
                OptionStrikeInfo optionInfo;

                if (!optionCodeRowKey.ContainsKey(q.ExercisePrice))
                {
                    OptionStrikeInfo sInfo = new OptionStrikeInfo()
                    {
                        StrikePrice = q.ExercisePrice,
                    };
                    // A start trade date is recorded only for the OptionNature_HS category. Other
                    // strikes keep OptionStrikeInfo's default StartDate, which
                    // BuildDailyAtmStrikes compares against each day.
                    if (BreadMonthInfo.Bread == ProdCodeDic.ProdCategory.OptionNature_HS)
                    {
                        sInfo.StartDate = q.StartTradeDate;
                    }

                    optionCodeRowKey.Add(q.ExercisePrice, sInfo);
                }

                optionInfo = optionCodeRowKey[q.ExercisePrice];

                //填充期权信息
                if (q.CallPut == ProdCodeDic.AttributeConst.CallPut_Call)
                {

                    //期权信息
                    if (optionInfo.CallCode == null)
                    {
                        // A call already attached to the strike is kept, while the put below is
                        // replaced by each later put snapshot at the same strike.
                        optionInfo.CallCode = new OptionCodeInfo()
                        {
                            ProdCode = q.ProdCode,
                            MarketCode = q.MarketCode,
                            IVCode = new QuoteCode() { ProdCode = IVManager.TopicString_IV + q.ProdCode, MarketCode = DataSourceConst.DataSource_LOCAL },
                            Snapshot = q
                        };
                    }
                }
                else
                {
                    optionInfo.PutCode = new OptionCodeInfo()
                    {
                        ProdCode = q.ProdCode,
                        MarketCode = q.MarketCode,
                        IVCode = new QuoteCode() { ProdCode = IVManager.TopicString_IV + q.ProdCode, MarketCode = DataSourceConst.DataSource_LOCAL },
                        Snapshot = q
                    };
                }




            }
        }

        /// <summary>
        /// 实值程度
        /// </summary>
        private SortedList<int, OptionStrikeInfo> optionStrikePriceDic = new SortedList<int, OptionStrikeInfo>();


        /// <summary>
        /// When true, loads and subscribes the implied-volatility codes into symbolQuotes2; when
        /// false, does the same for the option codes into symbolQuotes. AddOrUpdate refreshes
        /// existing keys without clearing the map, so entries from an earlier load survive a
        /// reload. Clearing the matching released flag stops the Get methods from reloading again.
        /// </summary>
        private void initTradeQuots(bool isHisType)
        {
            lock (operateLocker)
            {

                if (isHisType)
                {
                    //获得合约的最新行情
                    IList<QuoteSnapshot> temp = IuvContext.QuoteAdapter.GetSnapshot(originalOptions_IV);
                    if (temp != null)
                    {
                        foreach (var item in temp)
                        {
                            symbolQuotes2.AddOrUpdate(item.ProdCode, item, (key, value) => item);
                        }
                    }

                    //添加报价事件
                    IuvContext.QuoteAdapter.OnPublished -= QuotePublished;
                    // Removing before adding keeps exactly one registration of this instance's
                    // handler however often either branch runs, so each published quote is handled
                    // once per cache.
                    IuvContext.QuoteAdapter.OnPublished += QuotePublished;

                    //订阅
                    IuvContext.QuoteAdapter.Subscribe(originalOptions_IV, this, SubscribeType.WinForm);
                    subscribeReleased = false;
                }
                else
                {
                    //获得合约的最新行情
                    IList<QuoteSnapshot> temp = IuvContext.QuoteAdapter.GetSnapshot(originalOptions);
                    if (temp != null)
                    {
                        foreach (var item in temp)
                        {
                            symbolQuotes.AddOrUpdate(item.ProdCode, item, (key, value) => item);
                        }
                    }

                    //添加报价事件
                    IuvContext.QuoteAdapter.OnPublished -= QuotePublished;
                    IuvContext.QuoteAdapter.OnPublished += QuotePublished;

                    //订阅
                    IuvContext.QuoteAdapter.Subscribe(originalOptions, this, SubscribeType.WinForm);
                    pollReleased = false;
                }
            }
        }

        /// <summary>
        /// Drops consumers whose last request is older than OptionShotManager.UnableSpan from both
        /// maps. Keys are collected first and removed afterwards. Emptying a map here leaves the
        /// adapter subscriptions and the released flags untouched.
        /// </summary>
        public void PurgeExpired()
        {
            List<object> removeKeys = new List<object>();
            if (PollRequestTimes.Count > 0)
            {
                foreach (var item in PollRequestTimes)
                {
                    if (DateTime.Now - item.Value > OptionShotManager.UnableSpan)
                    {
                        removeKeys.Add(item.Key);
                    }
                }

                foreach (var rk in removeKeys)
                {
                    DateTime dt;
                    PollRequestTimes.TryRemove(rk, out dt);
                }
            }

            if (SubscribeRequestTimes.Count > 0)
            {
                removeKeys.Clear();
                foreach (var item in SubscribeRequestTimes)
                {
                    if (DateTime.Now - item.Value > OptionShotManager.UnableSpan)
                    {
                        removeKeys.Add(item.Key);
                    }
                }

                foreach (var rk in removeKeys)
                {
                    DateTime dt;
                    SubscribeRequestTimes.TryRemove(rk, out dt);
                }
            }
        }

        //获得更新的大小
        private static int totalCount;

        /// <summary>
        /// These counters are shared by every cache instance. totalCount counts all handled quotes,
        /// totalCount1 counts those that matched the implied-volatility map, and lastCountTime
        /// marks the last debug log.
        /// </summary>
        private static int totalCount1;
        private static DateTime lastCountTime = DateTime.MinValue;
        private static object countObject = new object();

        private void QuotePublished(object sender, QuoteSnapshot snapshot)
        {
            Interlocked.Increment(ref totalCount);
            // A log line is written when more than a day has passed since the last one; the first
            // quote qualifies because lastCountTime starts at DateTime.MinValue. The re-check
            // inside the lock lets only one thread log, since the first thread to enter resets
            // lastCountTime. The logging itself runs on a separate task.
            if ((DateTime.Now - lastCountTime).TotalMinutes > 24 * 60)
            {
                lock (countObject)
                {
                    double span = (DateTime.Now - lastCountTime).TotalSeconds;
                    if (span > 30)
                    {
                        int tempcount = totalCount;
                        lastCountTime = DateTime.Now;
                        Task.Factory.StartNew(() => { UcfContext.LogDebug($"{snapshot.ProdCode},{lastCountTime.ToString("mm:ss")},context:{tempcount},imp{totalCount1},span:{span}", null); });
                    }
                }


            }
            QuoteSnapshot temp = null;
            // Implied-volatility codes are looked up first, and a code found in neither map is
            // ignored, so only codes loaded by initTradeQuots are tracked. TryUpdate replaces the
            // value only if it still equals the one just read, so if another thread changed it in
            // between, this snapshot is dropped rather than overwriting that change.
            if (symbolQuotes2.TryGetValue(snapshot.ProdCode, out temp))
            {
                symbolQuotes2.TryUpdate(snapshot.ProdCode, snapshot, temp);

                Interlocked.Increment(ref totalCount1);
            }
            else if (symbolQuotes.TryGetValue(snapshot.ProdCode, out temp))
            {
                symbolQuotes.TryUpdate(snapshot.ProdCode, snapshot, temp);
            }
        }


        /// <summary>
        /// Returns a copy of the option snapshots as they stand at call time. A non-null user has
        /// its request time refreshed so that PurgeExpired and ReleaseSubscription can track it; a
        /// null user reads without being recorded.
        /// </summary>
        public List<QuoteSnapshot> GetPolledSnapshots(object user)
        {
            // The option quotes are reloaded and resubscribed if they are empty, or after every
            // consumer was released.
            if (symbolQuotes == null || symbolQuotes.Count == 0 || pollReleased)
            {
                this.initTradeQuots(false);
            }


            if (user != null)
            {
                PollRequestTimes.AddOrUpdate(user, DateTime.Now, (key, value) => DateTime.Now);


            }


            return symbolQuotes.Values.ToList();
        }
        /// <summary>
        /// 历史
        /// </summary>
        /// <returns></returns>
        public List<QuoteSnapshot> GetSubscribedSnapshots(object user)
        {
            // Follows the same pattern as GetPolledSnapshots, but for the implied-volatility map,
            // SubscribeRequestTimes and subscribeReleased.
            if (symbolQuotes2 == null || symbolQuotes2.Count == 0 || subscribeReleased)
            {
                this.initTradeQuots(true);
            }

            if (user != null)
            {
                SubscribeRequestTimes.AddOrUpdate(user, DateTime.Now, (key, value) => DateTime.Now);

            }


            return symbolQuotes2.Values.ToList();

        }

        /// <summary>
        /// A type of 0 releases the user from both feeds, 1 only from the implied-volatility feed,
        /// and -1 only from the option feed; any other value throws. For example, with two polling
        /// users, the first release with -1 leaves one entry and the feed stays up. The second
        /// release empties PollRequestTimes, cancels the option subscription and sets pollReleased,
        /// so the next GetPolledSnapshots reloads.
        /// </summary>
        public void ReleaseSubscription(object user, int type)
        {
            bool s1 = false, s2 = false;
            switch (type)
            {
                case 0:
                    s1 = true; s2 = true;
                    break;
                case 1:
                    s1 = true;
                    break;
                case -1:
                    s2 = true; break;
                default: throw new Exception("参数异常");
            }
            if (s1)
            {
                //取消订阅
                lock (operateLocker)
                {
                    DateTime temp;
                    SubscribeRequestTimes.TryRemove(user, out temp);

                    if (SubscribeRequestTimes.Count == 0)
                    {
                        IuvContext.QuoteAdapter.CancelSubscribe(originalOptions_IV, this);
                        subscribeReleased = true;
                    }
                }
            }

            if (s2)
            {
                //取消订阅
                lock (operateLocker)
                {

                    DateTime temp;
                    PollRequestTimes.TryRemove(user, out temp);

                    if (PollRequestTimes.Count == 0)
                    {
                        //取消订阅
                        IuvContext.QuoteAdapter.CancelSubscribe(originalOptions, this);
                        pollReleased = true;
                    }
                }
            }

        }


        private bool isDisposed;

        /// <summary>
        /// Runs once: it unhooks the handler, cancels both subscriptions under the lock and drops
        /// both quote maps. Later calls return at once because isDisposed is set.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }

            //取消报价事件
            IuvContext.QuoteAdapter.OnPublished -= QuotePublished;
            lock (operateLocker)
            {
                if (originalOptions != null)
                {
                    IuvContext.QuoteAdapter.CancelSubscribe(originalOptions, this);
                }
                if (originalOptions_IV != null)
                {
                    IuvContext.QuoteAdapter.CancelSubscribe(originalOptions_IV, this);
                }
            }

            symbolQuotes = null;
            symbolQuotes2 = null;

            isDisposed = true;
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }


        List<QuoteCode> originalOptions;
        /// <summary>
        /// These flags are read without the lock in the Get methods, hence volatile. Each is true
        /// once every consumer of its feed has released it, and initTradeQuots clears it on reload.
        /// </summary>
        private volatile bool pollReleased;
        private volatile bool subscribeReleased;
        List<QuoteCode> originalOptions_IV;

        /// <summary>
        /// Only creates the empty strike collections and the lock. The quote maps and request-time
        /// maps stay null until Initialize.
        /// </summary>
        public OptionQuoteCache()
        {
            optionCodeRowKey = new SortedList<decimal, OptionStrikeInfo>();
            underlyingLine = new List<KLineInfo>();


            operateLocker = new object();


            optionStrikePriceDic = new SortedList<int, OptionStrikeInfo>();
            isDisposed = false;
        }
    }
}
