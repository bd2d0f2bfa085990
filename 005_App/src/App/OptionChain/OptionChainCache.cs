/*
 * Caches quote snapshots for the options of one underlying and expiry, plus a parallel set of
 * "|"-prefixed codes, and keeps them current from the quote adapter's publish events. Initialize
 * must run first: it creates the dictionaries, fetches snapshots for both code lists, subscribes
 * to them, and builds a strike table keyed by exercise price that holds call and put code info.
 * Callers read via GetCallQuotes or GetPutQuotes with a key whose timestamp is recorded.
 * PurgeExpiredEntries drops stale keys, and Unsubscribe cancels a subscription once its key set is
 * empty. LoadKLineHistory adds daily K-lines and maps each underlying trading day to its nearest
 * strike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IUV.Core;
using IUV.Common.Models;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using IUV.Adapter.Quote;
using HSUCF.WPF.Core;
using SELLAFEN.OptionBase;

namespace App.OptionChain
{
	/// <summary>
	/// Subscriptions and the event handler are tied to this instance, so Dispose is what releases
	/// them from the shared quote adapter.
	/// </summary>
	internal class OptionChainCache:IDisposable
	{
		/// <summary>
		/// 合约名称。
		/// </summary>
		private string underlyingCode;
		public string GetUnderlyingCode() { return underlyingCode; }
		public void SetUnderlyingCode(string value) { underlyingCode = value; }

		private string displayName;
		public string GetDisplayName() { return displayName; }
		public void SetDisplayName(string value) { displayName = value; }

		/// <summary>
		/// 月份。
		/// </summary>
		private string expireDate;
		public string GetExpireDate() { return expireDate; }
		public void SetExpireDate(string value) { expireDate = value; }

		/// <summary>
		/// Built once in Initialize from the bread and expiry arguments; read in
		/// OptionPriceTableModelSetThree to decide whether strikes get a start date.
		/// </summary>
		private OptionBreadMonthInfo optionBreadMonthInfo;
		public OptionBreadMonthInfo GetBreadMonth() { return optionBreadMonthInfo; }
		private void SetBreadMonth(OptionBreadMonthInfo value) { optionBreadMonthInfo = value; }

		/// <summary>
		/// 超时等待检测。
		/// </summary>
		ConcurrentDictionary<object,DateTime> waitDictionary;
		/// <summary>
		/// Keys are caller objects passed to GetCallQuotes, and values are their last request time,
		/// which PurgeExpiredEntries checks against OptionShotManager.UnableSpan.
		/// </summary>
		public ConcurrentDictionary<object, DateTime> GetCallRequestTimes() { return waitDictionary; }
		public void SetCallRequestTimes(ConcurrentDictionary<object, DateTime> value) { waitDictionary = value; }
		/// <summary>
		/// 超时等待检测。
		/// </summary>
		ConcurrentDictionary<object,DateTime> waitDictionaryUnderlying;
		/// <summary>
		/// Same role as the call request times, but filled by GetPutQuotes, which serves the
		/// "|"-prefixed code set.
		/// </summary>
		public ConcurrentDictionary<object, DateTime> GetPutRequestTimes() { return waitDictionaryUnderlying; }
		public void SetPutRequestTimes(ConcurrentDictionary<object, DateTime> value) { waitDictionaryUnderlying = value; }

		/// <summary>
		/// 所有代码快照。
		/// </summary>
		private ConcurrentDictionary<string,QuoteSnapshot> allQuoteSnapshotDic;
		/// <summary>
		/// 所有对手代码快照。
		/// </summary>
		private ConcurrentDictionary<string,QuoteSnapshot> allQuoteSnapshotDicRival;

		/// <summary>
		/// 基础数据集合。以及构建的二维期权价格表集合对应。
		/// </summary>
		private SortedList<decimal,OptionStrikeInfo> OptionStrikeInfoList = new SortedList<decimal, OptionStrikeInfo>();

		/// <summary>
		/// 原始时间的线集合。
		/// </summary>
		private List<KLineInfo> BreadKLine=new List<KLineInfo>();

		/// <summary>
		/// 标的快照。
		/// </summary>
		private QuoteSnapshot QuoteSnapshotUnderlying;
		public QuoteSnapshot GetUnderlyingSnapshot() { return QuoteSnapshotUnderlying; }
		public void SetUnderlyingSnapshot(QuoteSnapshot value) { QuoteSnapshotUnderlying = value; }

		/// <summary>
		/// 转换后需要订阅的合约代码。
		/// </summary>
		List<QuoteCode> quoteCodeListOf1;

		/// <summary>
		/// 按日的执行价表。
		/// </summary>
		private SortedList<int, OptionStrikeInfo> OptionStrikeInfoListByDay = new SortedList<int, OptionStrikeInfo>();
		
		public void Initialize(string underlyingValue,string expireMonth, List<QuoteCode> quoteCodeList, QuoteSnapshot quoteSnapshot, string bread)
		{
			allQuoteSnapshotDic=new ConcurrentDictionary<string, QuoteSnapshot>();
			allQuoteSnapshotDicRival=new ConcurrentDictionary<string, QuoteSnapshot>();
			waitDictionaryUnderlying=new ConcurrentDictionary<object, DateTime>();
			waitDictionary=new ConcurrentDictionary<object, DateTime>();
			// Stored before OptionPriceTableModelSetThree runs, because AllContarts(false) fetches
			// and subscribes this list.
			QuoteSnapshotList=quoteCodeList;
			// ExpireMonth keeps the first 6 characters of expireMonth and ExpireDate parses the
			// whole string, so a non-numeric value throws FormatException and one shorter than 6
			// characters throws ArgumentOutOfRangeException.
			SetBreadMonth(new OptionBreadMonthInfo() {Bread=bread,ExpireDate=int.Parse(expireMonth),Underlying=quoteSnapshot,ExpireMonth=expireMonth.Substring(0,6), });
			SetUnderlyingCode(underlyingValue);
			SetExpireDate(expireMonth);
            // Each input code is copied with "|" prepended and market "dce"; these are the codes
            // AllContarts(true) fetches and subscribes, and events for them land in the rival
            // dictionary.
            quoteCodeListOf1 = quoteCodeList.Select(_ => new QuoteCode { ProdCode = "|" + _.ProdCode, MarketCode = "dce", BlockCode = _.BlockCode }).ToList();
			OptionPriceTableModelSetThree();
		}
		/// <summary>
		/// 加载各合约及标的的日K线，并按日生成最接近标的收盘价的执行价表。
		/// </summary>
		public void LoadKLineHistory()
		{
            int optionStartDay = -1;
            // 创建期权价格表
            Parallel.ForEach(allQuoteSnapshotDic.Values, _ =>
            {
                // 写入该合约的K线图（取最近且固定的1000根）
                IList<KLineInfo> breadKLineOption = ((IQuoteBase)IuvContext.QuoteAdapter).GetKLineByOffset(_.ProdCode, _.MarketCode, RelateType.Unknown, KLinePeriod.KLDaily, 0, 0, 1000, SearchDirection.Backward, RightRecoveryMode.None, null);

                // Relies on OptionPriceTableModelSetThree having added a row for every cached
                // snapshot's strike; an unknown strike throws KeyNotFoundException out of
                // Parallel.ForEach.
                var optionStrikeInfo = OptionStrikeInfoList[_.ExercisePrice];
                if (_.CallPut == QuoteConst.CallPutC.ToString())
                {
                    optionStrikeInfo.CallCode.KLine = breadKLineOption.ToList();
                }
                else
                {
                    optionStrikeInfo.PutCode.KLine = breadKLineOption.ToList();
                }
                optionStartDay=Math.Min(breadKLineOption.LastOrDefault().Date, optionStartDay);
            });
            
            // 从标的中获取日K线（最近1000根）
            IList<KLineInfo> breadKLine = ((IQuoteBase)IuvContext.QuoteAdapter).GetKLineByOffset(QuoteSnapshotUnderlying.ProdCode, QuoteSnapshotUnderlying.MarketCode, RelateType.Unknown, KLinePeriod.KLDaily, 0, 0, 1000, SearchDirection.Backward, RightRecoveryMode.None, null);
            BreadKLine = breadKLine.ToList();
			// 首先找到起始K线的ID
			int startDay = OptionStrikeInfoListByDay.Count > 0 ? OptionStrikeInfoListByDay.Last().Key : -1;

            foreach (KLineInfo day in BreadKLine.Where(_ => _.Date > startDay)) 
            {
                // Among strikes whose StartDate is not after the day, the one closest to the close
                // wins. Example: close 2025 with strikes 2000 and 2050 gives equal distances of
                // 25, and the stable OrderBy over ascending keys picks 2000. If no strike
                // qualifies, null is stored for that day.
                OptionStrikeInfo o = OptionStrikeInfoList.Values.Where(_ => _.StartDate <= day.Date).OrderBy(_ => Math.Abs(_.StrikePrice - day.ClosePrice)).FirstOrDefault();
                // 添加到列表。因为是Sorted，所以不需要排序了吧。
                OptionStrikeInfoListByDay.Add(day.Date, o);
            }
		}

		/// <summary>
		/// 用来取得原始的，条码关系的合约行情集合
		/// </summary>
		private void OptionPriceTableModelSetThree()
		{
            // Non-rival snapshots are loaded first because the strike table below is built only
            // from allQuoteSnapshotDic.
            AllContarts(false);
            AllContarts(true);
            foreach (QuoteSnapshot item in allQuoteSnapshotDic.Values)
            {
                #region 生成期权价格表，并注入合约信息。
                // 把不存在的执行价格标准列表中创建新的执行价列
                if (!OptionStrikeInfoList.ContainsKey(item.ExercisePrice))
                {
                    OptionStrikeInfo o = new OptionStrikeInfo();
                    o.StrikePrice = item.ExercisePrice;

                    // Only this bread category copies the contract's start trade date; other
                    // strikes keep StartDate at its default, which LoadKLineHistory compares
                    // against each day.
                    if (GetBreadMonth().Bread == InstrumentCategory.FO_IO.ToString())
                        o.StartDate = item.StartTradeDate;

                    OptionStrikeInfoList.Add(item.ExercisePrice, o);
                }

                // A call keeps the first snapshot seen for its strike, while a put's info is
                // replaced by each later put at that strike.
                OptionStrikeInfo optionStrikeInfo = OptionStrikeInfoList[item.ExercisePrice];
                // Set Option Code
                // 看涨合约？
                if (item.CallPut == QuoteConst.CallPutC.ToString())
                {
                    // 注入code看涨
                    if (optionStrikeInfo.CallCode == null)
                    {
                        optionStrikeInfo.CallCode = new OptionCodeInfo() { ProdCode = item.ProdCode, MarketCode = item.MarketCode, IVCode = new QuoteCode { ProdCode = QuoteConst.Op  + item.ProdCode, MarketCode = QuoteConst.Datasource }, Snapshot = item };
                    }
                }
                else
                {
                    // 注入code看跌
                    optionStrikeInfo.PutCode = new OptionCodeInfo() { ProdCode = item.ProdCode, MarketCode = item.MarketCode, IVCode = new QuoteCode { ProdCode = QuoteConst.Op + item.ProdCode, MarketCode = QuoteConst.Datasource },  Snapshot = item };
                }
                #endregion
            }
        }

		/// <summary>
		/// 获取合约快照并订阅行情。
		/// </summary>
		private void AllContarts(bool rival)
		{
			IList<QuoteSnapshot> result=null;
			// The handler is removed before it is added so it stays registered once, even though
			// AllContarts runs for both lists and again from the quote getters.
			lock (locktag)
			{
				if (rival)
				{
					result=((IQuoteBase)IuvContext.QuoteAdapter).GetSnapshot(quoteCodeListOf1, null, null);
					if (result!=null)
					{
						foreach (QuoteSnapshot item in result) 
						{
							// Keyed by product code, so a code returned twice keeps the later
							// snapshot.
							allQuoteSnapshotDicRival.AddOrUpdate(item.ProdCode,item,(key,value)=>item);
						}
					}

					((IQuoteBase)IuvContext.QuoteAdapter).OnPublished-=_Instance_OnPublished;
					((IQuoteBase)IuvContext.QuoteAdapter).OnPublished+=_Instance_OnPublished;
					((IQuoteBase)IuvContext.QuoteAdapter).Subscribe(quoteCodeListOf1, this);

				} 
				else 
				{
					result =((IQuoteBase)IuvContext.QuoteAdapter).GetSnapshot(QuoteSnapshotList, null, null);
					if (result!=null)
					{
						foreach (QuoteSnapshot item in result) 
						{
							allQuoteSnapshotDic.AddOrUpdate(item.ProdCode,item,(key,value)=>item);
						}
					}

					((IQuoteBase)IuvContext.QuoteAdapter).OnPublished-=_Instance_OnPublished;
					((IQuoteBase)IuvContext.QuoteAdapter).OnPublished+=_Instance_OnPublished;
					((IQuoteBase)IuvContext.QuoteAdapter).Subscribe(QuoteSnapshotList, this);
				}
		
			}
		}
		/// <summary>
		/// 超时检测，这里检查的数据包括2类：标的和合约。
		/// </summary>
		public void PurgeExpiredEntries()
		{
			#region 合约超时检测
			// Keys are gathered first and removed afterwards; the list is reused for the
			// underlying pass.
			List<object> keys = new List<object>();
			if (waitDictionary.Count >  0)
			{
				foreach (KeyValuePair<object, DateTime> item in waitDictionary)
				{
					// A caller that stops polling for longer than UnableSpan drops out here. If
					// its set becomes empty, the next getter call reloads snapshots and
					// resubscribes.
					if (DateTime.Now - item.Value > OptionShotManager.UnableSpan)
					{
						keys.Add(item.Key);
					}
				}
				foreach (var key in keys)
				{
					DateTime value;
					waitDictionary.TryRemove(key, out value);
				}
			}
			#endregion

			# region 标的超时检测
			if (waitDictionaryUnderlying.Count > 0)
			{
				keys.Clear();
				foreach (KeyValuePair<object, DateTime> item in waitDictionaryUnderlying)
				{
					if (DateTime.Now - item.Value > OptionShotManager.UnableSpan)
					{
						keys.Add(item.Key);
					}
				}
				foreach (var key in keys)
				{
					DateTime value;
					waitDictionaryUnderlying.TryRemove(key, out value);
				}
			}
			#endregion
		}

		/// <summary>
		/// Static, so the counters and log time are shared by every cache instance.
		/// </summary>
		private static int eventCount = 0;
		private static int eventCount4 = 0;
		private static DateTime lastLogTime = DateTime.MinValue;

		private static readonly object _excutelock=new object();
		// 被反复订阅的问题已经解决。
		void _Instance_OnPublished(object sender, QuoteSnapshot snapshot)
		{
			Interlocked.Increment(ref eventCount);
			// lastLogTime starts at MinValue, so the first event logs. After that, logging happens
			// only once more than 1440 minutes have passed, and the re-check under the lock lets
			// just one thread log and reset the time.
			if ((DateTime.Now - lastLogTime).TotalMinutes > 1440)
			{
				lock (_excutelock)
				{
					var span = (DateTime.Now - lastLogTime).TotalSeconds;
					if (span > 30)
					{
						var tempcount = eventCount;
						lastLogTime = DateTime.Now;
						Task.Factory.StartNew(() => UcfContext.LogDebug($"价格表回调方法执行：r={snapshot.ProdCode},t={lastLogTime},c0={tempcount},c4={eventCount4},span={span};", null));
					}
				}
			}
			#region 接收行情回报。

			QuoteSnapshot temp=null;
			// The rival dictionary is checked first; snapshots for codes in neither dictionary are
			// ignored. TryUpdate replaces the value only if it still equals the one just read, so
			// a concurrent update in between makes this snapshot be dropped.
			if (allQuoteSnapshotDicRival.TryGetValue(snapshot.ProdCode,out temp))
			{
				allQuoteSnapshotDicRival.TryUpdate(snapshot.ProdCode, snapshot, temp);
				Interlocked.Increment(ref eventCount4);
			}
			else if (allQuoteSnapshotDic.TryGetValue(snapshot.ProdCode,out temp))
			{
				allQuoteSnapshotDic.TryUpdate(snapshot.ProdCode, snapshot, temp);	
			}
			#endregion
		}
		
		public List<QuoteSnapshot> GetCallQuotes(object c)
		{
			// Reloads and resubscribes when nothing is cached or no caller is registered, which
			// also covers the state left by Unsubscribe or PurgeExpiredEntries.
			if (allQuoteSnapshotDic == null || allQuoteSnapshotDic.Count == 0 || waitDictionary.Count == 0)
			{
				AllContarts(false);
			}
			
			// A null key reads the cache without registering a caller or refreshing a timestamp.
			if (c!=null)
				waitDictionary.AddOrUpdate(c, DateTime.Now, (key, value) => DateTime.Now);
			
			return allQuoteSnapshotDic.Values.ToList();
		}
		public List<QuoteSnapshot> GetPutQuotes(object c) 
		{
			// Same pattern as GetCallQuotes, for the "|"-prefixed set and the put request times.
			if (allQuoteSnapshotDicRival == null || allQuoteSnapshotDicRival.Count == 0 || waitDictionaryUnderlying.Count == 0) 
			{
				AllContarts(true);
			}
			if (c!=null)
			waitDictionaryUnderlying.AddOrUpdate(c, DateTime.Now, (key, value) => DateTime.Now);
			return allQuoteSnapshotDicRival.Values.ToList();
		}
		/// <summary>
		/// 显隐后，退订
		/// </summary>
		/// <param name="c"></param>
		/// <param name="idOperaCalc"></param>
		public void Unsubscribe(object c, int idOperaCalc) 
		{
			bool bwait = false;
			bool bwaitunderlying = false;
			// 0 handles both sets. 1 removes the caller from the put request times and, when that
			// set empties, cancels the "|"-prefixed subscription. -1 removes it from the call
			// request times and cancels the main subscription. Any other value throws.
			if (idOperaCalc == 0)
			{
				bwait = true;
				bwaitunderlying = true;
			}
			else if (idOperaCalc == 1)
			{
				bwait = true;
			}
			else if (idOperaCalc == -1)
			{
				bwaitunderlying = true;
			}
			else 
			{
				throw new Exception("idOperaCalc is error.");
			}


			if (bwait)
			{
				lock (locktag)
				{
					DateTime temp;
					waitDictionaryUnderlying.TryRemove(c, out temp);
					
					if (waitDictionaryUnderlying.Count==0)
					{
						((IQuoteBase)IuvContext.QuoteAdapter).CancelSubscribe(quoteCodeListOf1, this);
					}
				}
			}

			if (bwaitunderlying)
			{
				lock (locktag)
				{
					DateTime tempunder;
					waitDictionary.TryRemove(c, out tempunder);
					if (waitDictionary.Count==0)
					{
						((IQuoteBase)IuvContext.QuoteAdapter).CancelSubscribe(QuoteSnapshotList, this);
					}
				}
			}
		}


		#region IDisposable 成员

		bool disposed = false;
		/// <summary>
		/// The disposed flag turns repeat calls into no-ops; the argument is not read.
		/// </summary>
		protected virtual void Dispose(bool d)
		{
			if (!disposed)
			{
				// remove event handler
				((IQuoteBase)IuvContext.QuoteAdapter).OnPublished-=_Instance_OnPublished;
				lock (locktag)
				{
					if (QuoteSnapshotList != null)
						((IQuoteBase)IuvContext.QuoteAdapter).CancelSubscribe(QuoteSnapshotList, this);
					if (quoteCodeListOf1 != null)
						((IQuoteBase)IuvContext.QuoteAdapter).CancelSubscribe(quoteCodeListOf1, this);
				}

				// After disposal the snapshot dictionaries are null, so the getters and event
				// handling must not be used on this instance.
				allQuoteSnapshotDic=null;
				allQuoteSnapshotDicRival=null;

				disposed = true;
			}
		}
		public void Dispose()
		{
			Dispose(true);
		}

		#endregion

		#region 合约列表
		/// <summary>
		/// Guards subscription changes in AllContarts, Unsubscribe and Dispose; it is created with
		/// the object, so it exists before Initialize.
		/// </summary>
		object locktag=new object();
		/// <summary>
		/// 传入的期权合约Quote。
		/// </summary>
		private List<QuoteCode> QuoteSnapshotList { get; set; }
		#endregion

	}


}
