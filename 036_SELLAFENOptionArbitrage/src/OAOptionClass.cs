/*
 * Keeps one option class's contract tree and feeds it market snapshots. AddOptionCode and
 * AddStockOptionCode must run first: they build underlying codes, month-keyed expirations, option
 * codes and the quote-code registry. AddSnapshot stores each snapshot in a locked cache and posts
 * SnapshotUpdates to the internal event queue. The queue callback swaps the cache for a processing
 * dictionary and routes each snapshot to its underlying or option code. It then recomputes every
 * touched expiration in parallel and queues CalcProfitLoss, which posts RunStrategy to each
 * strategy template's own queue. Hold and hang changes travel the same queue and notify templates
 * whose key contains the affected month.
 */
using SELLAFEN.CalculateModule;
using IUV.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using IUV.Core;
using IUV.Adapter.Quote;
using SELLAFEN.DataCenter;

namespace SELLAFEN.OptionArbitrage
{
	/// <summary>
	/// 显示品种
	/// </summary>
	public class OAOptionClass : HSUCF.WPF.Core.ViewModelBase
	{
		#region 内部变量
		/// <summary>
		/// 快照缓存区锁
		/// </summary>
		readonly object m_SnapshotCacheLock;
		/// <summary>
		/// 快照缓存区
		/// </summary>
		Dictionary<string, QuoteSnapshot> m_SnapshotCacheDict;

		/// <summary>
		/// 快照当前处理区
		/// </summary>
		Dictionary<string, QuoteSnapshot> m_SnapshotProcDict;

		/// <summary>
		/// 计算区
		/// </summary>
		Dictionary<string, OAOptionExpiration> m_CalcExpirationDict;
		#endregion

		#region 属性
		/// <summary>
		/// 最后刷新数据的时间戳（用于刷新显示界面上的日期时间控件）
		/// </summary>
		public string LastUpdateTime { get; set; }

		/// <summary>
		/// 品种名称
		/// </summary>
		public string ClassName
		{
			get { return GetValue(() => ClassName); }
			set { SetValue(() => ClassName, value); }
		}

		/// <summary>
		/// IUV市场代码
		/// </summary>
		public string IUVMarketCode
		{
			get { return GetValue(() => IUVMarketCode); }
			set { SetValue(() => IUVMarketCode, value); }
		}

		/// <summary>
		/// CTP市场代码
		/// </summary>
		public string CTPMarketCode
		{
			get { return GetValue(() => CTPMarketCode); }
			set { SetValue(() => CTPMarketCode, value); }
		}

		/// <summary>
		/// 市场类型 OptionMarket, ETFOptionMarket, StockOptionMarket
		/// </summary>
		public string MarketType
		{
			get { return GetValue(() => MarketType); }
			set { SetValue(() => MarketType, value); }
		}

		/// <summary>
		/// 市场代码 SH, SZ, CF, SS
		/// </summary>
		public string MarketCode
		{
			get { return GetValue(() => MarketCode); }
			set { SetValue(() => MarketCode, value); }
		}

		/// <summary>
		/// 标的物的市场代码，对于50ETF期权和沪深300来说，标的物的市场代码是SH和CF；对于深圳ETF期权来说，标的物市场代码是SZ
		/// </summary>
		public string UnderlyingMarketCode
		{
			get { return GetValue(() => UnderlyingMarketCode); }
			set { SetValue(() => UnderlyingMarketCode, value); }
		}

		/// <summary>
		/// 交易时段
		/// </summary>
		public List<TradeSection> TradeSections { get; set; }

		/// <summary>
		/// 品种的选择权标的报价的集合
		/// </summary>
		public List<OAOptionExpiration> OptionExpirations { get; set; }

		/// <summary>
		/// 品种关联的标的物
		/// </summary>
		public List<OASubjectCode> UnderlyingCodes { get; set; }

		/// <summary>
		/// 主力合约类别
		/// </summary>
		public string MainClassName { get; set; }

		/// <summary>
		/// 主力市场代码
		/// </summary>
		public string MainMarketCode { get; set; }

		/// <summary>
		/// 主力市场类型
		/// </summary>
		public string MainMarketType { get; set; }

		/// <summary>
		/// 全部报价代码
		/// </summary>
		public Dictionary<string, QuoteCode> QuoteCodes { get; set; }

		/// <summary>
		/// 标的物市场类型 50IndexMarket, IndexMarket, StockMarket
		/// </summary>
		public string UnderlyingMarketType { get; set; }

		/// <summary>
		/// 全部期权代码
		/// </summary>
		public Dictionary<string, OAOptionCode> OptionCodes { get; set; }

		/// <summary>
		/// 内部事件队列，保证数据处理过程单线程处理
		/// </summary>
		public OEventQueue EventQueue { get; private set; }

		/// <summary>
		/// 策略品种信息
		/// </summary>
		public OAOptionClassInfo ClassInfo { get; set; }

		/// <summary>
		/// Keys are matched by substring against an expiration's Month in UpdateHoldAmount and
		/// UpdateHangAmount. A template only gets hold or hang notifications if its key contains
		/// that month string.
		/// </summary>
		public Dictionary<string, OAStrategyTemplate> StrategyTemplatesDict { get; set; }
		#endregion

		#region 构造方法
		/// <summary>
		/// 构造方法
		/// </summary>
		public OAOptionClass(OAOptionClassInfo info)
		{
			// Created before anything else, because AddSnapshot and SnapshotUpdates both lock on
			// it to swap the snapshot dictionaries.
			m_SnapshotCacheLock = new object();

			this.ClassName = info.Name.ToUpper();
			this.IUVMarketCode = info.IUVMarketCode;
			this.CTPMarketCode = info.CTPMarketCode;
			this.MarketType = info.MarketType;
			this.QuoteCodes = new Dictionary<string, IUV.Common.Models.QuoteCode>();
			this.OptionCodes = new Dictionary<string, OAOptionCode>();
			this.OptionExpirations = new List<OAOptionExpiration>();
			this.StrategyTemplatesDict = new Dictionary<string, OAStrategyTemplate>();
			this.MarketCode = info.MarketCode;
			this.ClassInfo = info;

			// The market list is fetched by MarketCode and then narrowed to the entry whose code
			// equals IUVMarketCode and which has at least one trade section. If the list is null
			// or nothing matches, TradeSections stays null.
			var list = IuvContext.QuoteAdapter.GetMarketList(this.MarketCode);
			if (list != null)
			{
				var marketInfo = list.Where(e => { return (e.TradeSections != null && e.TradeSections.Count() > 0 && e.MarketCode == this.IUVMarketCode); }).FirstOrDefault();
				if (marketInfo != null)
				{
					TradeSections = marketInfo.TradeSections.ToList();
				}
			}

			m_SnapshotCacheDict = new Dictionary<string, QuoteSnapshot>();
			m_SnapshotProcDict = new Dictionary<string, QuoteSnapshot>();
			m_CalcExpirationDict = new Dictionary<string, OAOptionExpiration>();
			StrategyTemplatesDict = new Dictionary<string, OAStrategyTemplate>();

			// 内部事件处理队列，保证队列内单线程执行
			this.EventQueue = new OEventQueue();
			// Only these three event numbers are registered through RegisterEventOnce.
			// OptionProfitLossChanged, OptionHangAmountChanged and UpdateHangAmount are dispatched
			// by the callback without being registered here.
			this.EventQueue.RegisterEventOnce((int)OEvent.SnapshotUpdates);
			this.EventQueue.RegisterEventOnce((int)OEvent.UpdateHoldAmount);
			this.EventQueue.RegisterEventOnce((int)OEvent.CalcProfitLoss);
			// All queued work runs inside this handler. The queue's own comment says it is
			// single-threaded, which is why the processing dictionary and the expiration
			// dictionary are touched here without a lock.
			this.EventQueue.OnEventCallBack += OEventQueue_OnEventCallBackEventHandler;
		}
		#endregion

		#region 业务逻辑方法
		/// <summary>
		/// 添加期权合约代码（期货方式的合约首先登记）
		/// </summary>
		/// <param name="contractCode">合约代码信息</param>
		/// <param name="allContractCodes">所有品种合约代码</param>
		public void AddOptionCode(ContractCodeQueryResponse contractCode, ContractCodeQueryResponse underlyContraceCode, List<ContractCodeQueryResponse> allContractCodes)
		{
			// Both contract records are required; otherwise the call returns silently and nothing
			// is registered.
			if (contractCode == null || underlyContraceCode == null) { return; }

			var month = "";
			if (this.UnderlyingCodes == null)
			{
				this.UnderlyingCodes = new List<OASubjectCode>();
			}

			// 月份
			var expireDate = Int32.Parse(contractCode.ExpireDate);
			// ExpireDate is treated as a yyyyMMdd integer, and Int32.Parse throws on non-numeric
			// text. For OptionMarket the grouping key is the year-month, so 20240327 becomes
			// "202403". Other market types group by the upper-cased underlying contract code,
			// giving one expiration per underlying contract.
			if ("OptionMarket" == MarketType)
			{
				month = (expireDate / 100).ToString();
			}
			else
			{
				month = underlyContraceCode.ContractCode.ToUpper();
			}

			// A new expiration, and possibly a new underlying, is created only the first time a
			// month key is seen. Later contracts for that month reuse the same expiration.
			var optionExpiration = this.OptionExpirations.FirstOrDefault(p => { return p.Month == month; });
			if (optionExpiration == null)
			{
				// The DateTime is discarded. Building it throws ArgumentOutOfRangeException for an
				// impossible date, so a malformed expiry stops the call before anything is added.
				new DateTime(expireDate / 10000, (expireDate % 10000) / 100, expireDate % 100);

				optionExpiration = new OAOptionExpiration();
				optionExpiration.Month = month;
				optionExpiration.ExpireDate = expireDate;

				// 取可用的标地物
				OASubjectCode subjectCode = this.UnderlyingCodes.FirstOrDefault(p => p.SubjectCode == contractCode.UnderlyingContractCode);
				if (subjectCode == null)
				{
					subjectCode = new OASubjectCode();
					subjectCode.SubjectCode = contractCode.UnderlyingContractCode;
					subjectCode.MarketCode = ClassInfo.UnderlyingMarketCode;
					subjectCode.SubjectName = underlyContraceCode.ContractCodeName;
					subjectCode.ExpireDate = Int32.Parse(underlyContraceCode.ExpireDate);
					subjectCode.Multiplier = underlyContraceCode.Multiplier;
					subjectCode.MarketType = ClassInfo.UnderlyingMarketType;
					subjectCode.MoneyMultiplier = underlyContraceCode.Multiplier;
					subjectCode.OptionClass = this;

					this.UnderlyingCodes.Add(subjectCode);
					this.QuoteCodes.Add(subjectCode.SubjectCode.ToUpper(), new IUV.Common.Models.QuoteCode(subjectCode.SubjectCode.ToUpper(), subjectCode.MarketCode));
				}

				if (subjectCode != null)
				{
					// This back-link from underlying to expirations lets UpdateSnapshot fan a
					// single underlying tick out to every expiration built on it.
					subjectCode.OptionQuotations.Add(optionExpiration);
				}

				optionExpiration.UnderlyingCode = subjectCode;

				OptionExpirations.Add(optionExpiration);
				// Sort() with no comparer relies on OAOptionExpiration's own default ordering, and
				// it re-runs on each insertion.
				OptionExpirations.Sort();
			}

			// The expiration builds the option code itself. The class-level maps only record it,
			// keyed by the upper-cased contract code, when the code is new.
			var optionCode = optionExpiration.AddOptionCode(contractCode, this.MarketCode, this.MarketType);
			if (optionCode != null && !this.OptionCodes.ContainsKey(contractCode.ContractCode.ToUpper()))
			{
				this.QuoteCodes.Add(contractCode.ContractCode.ToUpper(), new QuoteCode(contractCode.ContractCode.ToUpper(), this.MarketCode));
				this.OptionCodes.Add(contractCode.ContractCode.ToUpper(), optionCode);
			}
		}

		/// <summary>
		/// 添加期权合约代码
		/// </summary>
		/// <param name="contractCode">合约代码信息</param>
		public void AddStockOptionCode(OptionCodeItem contractCode, List<ContractCodeQueryResponse> allContractCodes)
		{
			if (contractCode == null) { return; }

			var month = "";
			// The main-contract underlyings are preloaded only on the first call, while
			// UnderlyingCodes is still null. Later calls skip this block entirely.
			if (this.UnderlyingCodes == null)
			{
				this.UnderlyingCodes = new List<OASubjectCode>();

				var lst = IuvContext.QuoteAdapter.GetSortGroup(null, new List<string>() { ClassInfo.MainMarketCode }, SpecialMarker.IsDominant, "AllMonth", null, 0, 100, SortType.Asc);
				// The regex keeps the leading run of letters and digits in ProdCode, so "AB12.X"
				// becomes "AB12". That run is compared case-insensitively with ClassInfo.MainName.
				var mainCode = lst.FirstOrDefault(e => { return System.Text.RegularExpressions.Regex.Match(e.ProdCode, @"^[0-9A-Za-z]+").ToString().ToUpper() == ClassInfo.MainName.ToUpper(); });
				if (mainCode != null && allContractCodes != null)
				{
					var mainContract = allContractCodes.FirstOrDefault(p => p.ContractCode.ToUpper() == mainCode.ProdCode.ToUpper());
					if (mainContract != null)
					{
						// 加载对应的主力合约
						foreach (var it in allContractCodes.Where(p => p.ContractType == mainContract.ContractType).ToList())
						{
							OASubjectCode subjectCode = new OASubjectCode();
							subjectCode.SubjectCode = it.ContractCode;
							subjectCode.MarketCode = ClassInfo.MainMarketCode;
							subjectCode.SubjectName = it.ContractCodeName;
							subjectCode.ExpireDate = Int32.Parse(it.ExpireDate);
							subjectCode.Multiplier = it.Multiplier;
							subjectCode.MoneyMultiplier = (int)IHto50ETFRatio.GetRatio();
							subjectCode.MarketType = ClassInfo.MainMarketType;
							subjectCode.OptionClass = this;

							this.UnderlyingCodes.Add(subjectCode);
							this.QuoteCodes.Add(subjectCode.SubjectCode.ToUpper(), new IUV.Common.Models.QuoteCode(subjectCode.SubjectCode.ToUpper(), ClassInfo.MainMarketCode));
						}
					}
				}
			}

			// 月份
			var expireDate = contractCode.EndDate;
			// EndDate is already an integer, so for stock options the month key is always the
			// year-month, e.g. 20240327 gives "202403".
			month = (expireDate / 100).ToString();
			var optionExpiration = this.OptionExpirations.FirstOrDefault(p => { return p.Month == month; });
			if (optionExpiration == null)
			{
				new DateTime(expireDate / 10000, (expireDate % 10000) / 100, expireDate % 100);

				optionExpiration = new OAOptionExpiration();
				optionExpiration.Month = month;
				optionExpiration.ExpireDate = expireDate;

				// 取可用的标地物
				OASubjectCode subjectCode = this.UnderlyingCodes.FirstOrDefault(p => p.SubjectCode == contractCode.StockCode);
				if (subjectCode == null)
				{
					subjectCode = new OASubjectCode();
					subjectCode.SubjectCode = contractCode.StockCode;
					subjectCode.MarketCode = ClassInfo.UnderlyingMarketCode;
					subjectCode.SubjectName = contractCode.StockCode;
					subjectCode.ExpireDate = 0;
					subjectCode.Multiplier = 1;
					subjectCode.MarketType = ClassInfo.UnderlyingMarketType;
					subjectCode.MoneyMultiplier = 1;  // ETF期权状态下乘数默认为1
					subjectCode.OptionClass = this;

					this.UnderlyingCodes.Add(subjectCode);
					this.QuoteCodes.Add(subjectCode.SubjectCode.ToUpper(), new IUV.Common.Models.QuoteCode(subjectCode.SubjectCode.ToUpper(), subjectCode.MarketCode));
				}
				if (subjectCode != null)
				{
					subjectCode.OptionQuotations.Add(optionExpiration);
				}

				optionExpiration.UnderlyingCode = subjectCode;

				OptionExpirations.Add(optionExpiration);
				OptionExpirations.Sort();
			}

			var optionCode = optionExpiration.AddStockOptionCode(contractCode, this.MarketCode, this.MarketType);
			// The registry key comes from the returned optionCode.OptionCode, not from the input
			// item, upper-cased.
			if (optionCode != null && !this.OptionCodes.ContainsKey(optionCode.OptionCode.ToUpper()))
			{
				this.QuoteCodes.Add(optionCode.OptionCode.ToUpper(), new IUV.Common.Models.QuoteCode(optionCode.OptionCode.ToUpper(), this.MarketCode));
				this.OptionCodes.Add(optionCode.OptionCode.ToUpper(), optionCode);
			}
		}

		/// <summary>
		/// 更新快照
		/// </summary>
		/// <param name="snapshot">快照数据</param>
		public void AddSnapshot(QuoteSnapshot snapshot)
		{
			// The lock protects the cache against the swap in SnapshotUpdates. A newer snapshot
			// for the same ProdCode replaces the older one, so each product's latest snapshot is
			// processed once per cycle.
			lock (m_SnapshotCacheLock)
			{
				if (m_SnapshotCacheDict.ContainsKey(snapshot.ProdCode))
				{
					m_SnapshotCacheDict[snapshot.ProdCode] = snapshot;
				}
				else
				{
					m_SnapshotCacheDict.Add(snapshot.ProdCode, snapshot);
				}
			}

			// The event is posted after the lock is released. Many AddSnapshot calls may precede
			// one SnapshotUpdates run, which then drains everything cached so far.
			EventQueue.AddEvent((int)OEvent.SnapshotUpdates, null);
		}

		/// <summary>
		/// 更新批量快照
		/// </summary>
		/// <param name="calcExpiration">(out,同步)计算集合</param>
		/// <param name="snapshotList">批量快照数据</param>
		/// <param name="bCalc">是否需要计算</param>
		public void UpdateSnapshot(Dictionary<string, OAOptionExpiration> calcExpiration, IList<QuoteSnapshot> snapshotList, bool bCalc = true)
		{
			if (snapshotList != null)
			{
				// A null list leaves calcExpiration untouched. Otherwise it is cleared first, so
				// it ends up holding only the expirations touched by this batch.
				calcExpiration.Clear();

				foreach (var snapshot in snapshotList)
				{
					UpdateSnapshot(calcExpiration, snapshot);
				}

				if (bCalc)
				{
					if (calcExpiration.Count > 0)
					{
						// Each touched expiration is recomputed exactly once per batch, however
						// many of its snapshots arrived, because calcExpiration is keyed by Month.
						Parallel.ForEach(calcExpiration, expiration => { expiration.Value.UpdateDividendYieldParallel(3); });
					}
				}
			}
		}

		/// <summary>
		/// 更新快照
		/// </summary>
		/// <param name="calcExpiration">(out,同步)计算集合</param>
		/// <param name="snapshot">快照数据</param>
		public void UpdateSnapshot(Dictionary<string, OAOptionExpiration> calcExpiration, QuoteSnapshot snapshot)
		{
			if (snapshot != null)
			{
				// Upper-cased SubjectCode is compared with ProdCode as received, and OptionCodes
				// keys are upper-case too. A snapshot whose ProdCode is not upper-case matches
				// nothing and is dropped.
				var subjectCode = UnderlyingCodes?.FirstOrDefault(p => p.SubjectCode.ToUpper() == snapshot.ProdCode);
				if (subjectCode != null)
				{
					// The expirations are queued only when the underlying's UpdateSnapshot returns
					// true.
					if (subjectCode.UpdateSnapshot(snapshot))
					{
						foreach (var expiration in subjectCode.OptionQuotations)
						{
							if (!calcExpiration.ContainsKey(expiration.Month))
							{
								calcExpiration.Add(expiration.Month, expiration);
							}
						}
					}
				}
				else
				{
					// An option snapshot always queues its own expiration, whatever its
					// UpdateSnapshot call did.
					if (this.OptionCodes.ContainsKey(snapshot.ProdCode))
					{
						var optionCode = this.OptionCodes[snapshot.ProdCode];
						optionCode.UpdateSnapshot(snapshot);

						if (!calcExpiration.ContainsKey(optionCode.OptionQuotation.Month))
						{
							calcExpiration.Add(optionCode.OptionQuotation.Month, optionCode.OptionQuotation);
						}
					}
				}
			}
		}
		#endregion

		#region 内部事件回调
		/// <summary>
		/// 定义异步事件调用
		/// </summary>
		/// <param name="eventItem"></param>
		public void OEventQueue_OnEventCallBackEventHandler(OEventItem eventItem)
		{
			// Unknown event numbers fall through and are ignored. ParamInfo is cast with 'as', so
			// a wrong payload type arrives as null, which most handlers reject.
			switch (eventItem.EventNo)
			{
				case (int)OEvent.SnapshotUpdates:
					SnapshotUpdates();
					break;
				case (int)OEvent.OptionProfitLossChanged:
					OptionProfitLossChanged(eventItem.ParamInfo as OAOptionHoldInfo);
					break;
				case (int)OEvent.OptionHangAmountChanged:
					OptionHangAmountChanged(eventItem.ParamInfo as OAOptionHangInfo);
					break;
				case (int)OEvent.UpdateHoldAmount:
					UpdateHoldAmount(eventItem.ParamInfo as OAOptionCode);
					break;
				case (int)OEvent.UpdateHangAmount:
					UpdateHangAmount(eventItem.ParamInfo as OAOptionCode);
					break;
				case (int)OEvent.CalcProfitLoss:
					CalcProfitLoss();
					break;
			}
		}

		/// <summary>
		/// 处理快照更新
		/// </summary>
		private void SnapshotUpdates()
		{
			// This is a double buffer: the drained processing dictionary becomes the new cache, so
			// AddSnapshot keeps writing while this batch runs outside the lock. Clearing it
			// afterwards leaves it empty for the next swap.
			var tempDict = m_SnapshotProcDict;
			lock (m_SnapshotCacheLock)
			{
				m_SnapshotProcDict = m_SnapshotCacheDict;
				m_SnapshotCacheDict = tempDict;
			}

			if (m_SnapshotProcDict.Count > 0)
			{
				UpdateSnapshot(m_CalcExpirationDict, m_SnapshotProcDict.Values.ToList());
				m_SnapshotProcDict.Clear();
			}

			// CalcProfitLoss is queued on every SnapshotUpdates run, even when no snapshots were
			// pending.
			EventQueue.AddEvent((int)OEvent.CalcProfitLoss, null);
		}

		/// <summary>
		/// 期权头寸发生变化
		/// </summary>
		/// <param name="e"></param>
		private void OptionProfitLossChanged(OAOptionHoldInfo e)
		{
			if (e == null) { return; }
			if (e.OptionCode == null) { return; }
			// Positions marked NoHold are ignored. BSUI_DIRECTION_BUY maps to Buy, and any other
			// direction maps to Sell.
			if (e.BSDirection == OptionHoldDirection.NoHold) { return; }

			e.OptionCode.UpdateHold(e.HoldAmount, e.BSDirection == OptionHoldDirection.BSUI_DIRECTION_BUY ? EntrustBS.Buy : EntrustBS.Sell);
			EventQueue.AddEvent((int)OEvent.UpdateHoldAmount, e.OptionCode);
		}

		private void OptionHangAmountChanged(OAOptionHangInfo e)
		{
			if (e == null) { return; }
			if (e.OptionCode == null) { return; }

			// DiffAmount is passed straight to the option code together with its direction, and
			// the template refresh is then queued separately.
			e.OptionCode.UpdateHangAmount(e.DiffAmount, e.BSDirection);

			EventQueue.AddEvent((int)OEvent.UpdateHangAmount, e.OptionCode);
		}

		private void UpdateHoldAmount(OAOptionCode e)
		{
			if (e == null) { return; }

			foreach (var key in StrategyTemplatesDict.Keys)
			{
				// This is a substring test, so a template key containing "202403" is refreshed
				// when an option of month "202403" changes.
				if (key.Contains(e.OptionQuotation.Month))
				{
					StrategyTemplatesDict[key].UpdateHoldAmount();
				}
			}
		}

		private void UpdateHangAmount(OAOptionCode e)
		{
			// Unlike UpdateHoldAmount, there is no null check here; a null payload throws when
			// OptionQuotation is read.
			foreach (var key in StrategyTemplatesDict.Keys)
			{
				if (key.Contains(e.OptionQuotation.Month))
				{
					StrategyTemplatesDict[key].UpdateHangAmount();
				}
			}
		}

		/// <summary>
		/// 计算盈亏
		/// </summary>
		private void CalcProfitLoss()
		{
			foreach (var strategyTemplate in StrategyTemplatesDict.Values)
			{
				// The work is posted to each template's own EventQueue, so RunStrategy runs there
				// rather than on this class's queue.
				strategyTemplate.EventQueue.AddEvent((int)OEvent.CalcProfitLoss, null, e =>
				{
					strategyTemplate.RunStrategy();
				});
			}
		}
		#endregion
	}
}
