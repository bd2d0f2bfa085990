/*
 * Tracks hedging orders for a multi-combination risk view and turns their entrust reports into
 * fill and cancel increments for the portfolio monitor items. It keeps a full record list and a
 * displayed subset. Manual withdraw and re-entrust requests go to the withdraw manager through an
 * event queue. The last accepted report for each entrust key is cached, so each new report is
 * compared against it. Init wires each open record's WithdrawInfo callbacks back to UpdateResponse
 * and UpdateOrderResponse, and starts a one-minute holdings refresh that runs until CloseRemove.
 * Nearly every method casts Container to MultipleCombRiskManager or QCControl, so the region must
 * be placed in such a container before use.
 */
using System.Timers;
using Amib.Threading;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using SELLAFEN;
using IUV.Common.Models;
using SELLAFEN.DataCenter;
using IUV.Core;
using HSUCF.Common.Events;
using HSUCF.Common.EventHandlers;
using IUV.Component.Quote;
using IUV.Adapter.Quote;
using HSUCF.Common.Utilities;
using HSUCF.WPF.Core;
using HSUCF.Log;
using Newtonsoft.Json;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Grid.EditGridHelper;
using System.Threading;

namespace SELLAFEN.MultipleCombRiskManager
{
	using QueryResponse = global::SELLAFEN.QueryResponse;
	using WithdrawInfo = global::SELLAFEN.DataCenter.WithdrawInfo;
	using SELLAFENContext = global::SELLAFEN.DataCenter.SELLAFENContext;
	using SubscriberLevel = global::SELLAFEN.DataCenter.SubscriberLevel;
	using IContainer = global::SELLAFEN.IContainer;

	/// <summary>
	/// A UI region that receives entrust-data callbacks through IUpdateResponse once SetAccount has
	/// subscribed it to an account, and receives per-order callbacks from the withdraw manager for
	/// records that Init re-registers.
	/// </summary>
	public class MCombGroupHedgingTradeMonitorRegion : Region, IUpdateResponse
	{
		/// <summary>
		/// Handle to the one-minute RefreshHold timer created in InitIntervalTask; CloseRemove
		/// expires it.
		/// </summary>
		private IntervalTask intervalTask;

		/// <summary>
		/// Every hedging record, hidden ones included, whereas HedgingDatas holds only those being
		/// displayed. Both lists share the same instances, so changing a record's flags affects
		/// both.
		/// </summary>
		private List<HedgingData> actualHedgingDatas;

		/// <summary>
		/// Latest accepted report per entrust key; the two typed UpdateResponse overloads subtract
		/// it from each new report to get fill and cancel deltas.
		/// </summary>
		private ConcurrentDictionary<string, QueryResponse> responses;

		/// <summary>
		/// Manual operations are queued here under id 1000, which the constructor registers,
		/// instead of being sent directly to the withdraw manager.
		/// </summary>
		private OEventQueue eventQueue;

		/// <summary>
		/// Accounts this region is subscribed to for entrust data, kept so SetAccount can
		/// unsubscribe the one being replaced.
		/// </summary>
		private List<Account> accounts;

		/// <summary>
		/// Trading day of the saved state; Init checks it against the quote source, then overwrites
		/// it with the snapshot's market date.
		/// </summary>
		private int _tradingDate;

		public MCombGroupHedgingTradeMonitorRegion()
		{
			accounts = new List<Account>();
			HedgingDatas = new ObservableCollection<HedgingData>();
			ActualHedgingDatas = new List<HedgingData>();
			_EventQueue = new OEventQueue();
			_EventQueue.RegisterEventOnce(1000);
			Responses = new ConcurrentDictionary<string, QueryResponse>();
		}

		/// <summary>
		/// Left out of JSON; Init rebuilds it from the IsShow flags of ActualHedgingDatas.
		/// </summary>
		[JsonIgnore]
		public ObservableCollection<HedgingData> HedgingDatas
		{
			get
			{
				return base.GetValue(() => this.HedgingDatas);
			}
			set
			{
				base.SetValue(() => this.HedgingDatas, value);
			}
		}

		/// <summary>
		/// Not marked JsonIgnore, so the full record list is part of the serialized state that Init
		/// reloads.
		/// </summary>
		public List<HedgingData> ActualHedgingDatas
		{
			get { return actualHedgingDatas; }
			set { actualHedgingDatas = value; }
		}

		/// <summary>
		/// Also serialized, so the diff baseline survives a reload on the same trading day; Init
		/// clears it on a different day.
		/// </summary>
		public ConcurrentDictionary<string, QueryResponse> Responses
		{
			get { return responses; }
			set { responses = value; }
		}

		[JsonIgnore]
		private OEventQueue _EventQueue
		{
			get { return eventQueue; }
			set { eventQueue = value; }
		}

		[JsonIgnore]
		public ICommand GroupHedgingTradeWithDraw
		{
			// Each read builds a new RelayCommand bound to ExecuteOperation with operation 0.
			get { return new RelayCommand<HedgingData>(OnGroupHedgingTradeWithDraw); }
		}

		[JsonIgnore]
		public ICommand GroupHedgingTradeReEntrust
		{
			get { return new RelayCommand<HedgingData>(OnGroupHedgingTradeReEntrust); }
		}

		[JsonIgnore]
		public ICommand GroupHedgingTradeWithDraw_ReEntrust
		{
			get { return new RelayCommand<HedgingData>(OnGroupHedgingTradeWithDrawReEntrust); }
		}

		[JsonIgnore]
		public ICommand ClearCommand
		{
			get { return new RelayCommand(ClearContent); }
		}

		public int TradingDate
		{
			get { return _tradingDate; }
			set { _tradingDate = value; }
		}

		/// <summary>
		/// New records go to index 0 of both lists, so the newest appears first.
		/// </summary>
		public void InsertData(HedgingData hedgingData)
		{
			HedgingDatas.Insert(0, hedgingData);
			ActualHedgingDatas.Insert(0, hedgingData);
		}

		/// <summary>
		/// Refuses to clear while any portfolio is hedging. Otherwise it empties the visible list
		/// and drops expired records from the full list. Example: an open record started yesterday
		/// is dropped, while an open record from today stays in ActualHedgingDatas but is hidden,
		/// so it still receives withdraw callbacks.
		/// </summary>
		private void ClearContent()
		{
			try
			{
				ObservableCollection<MCombPortfolioMonitorItem> portfolios = (Container as MultipleCombRiskManager)?.PortfolioMonitorRegion.HuiZongMonitorItems;
				if (portfolios != null)
				{
					foreach (MCombPortfolioMonitorItem portfolio in portfolios)
					{
						if (portfolio?.HedgingStatus ?? false)
						{
							(Container as QCControl)?.MessageBox.Show("", "", MessageBoxButton.OK, MessageBoxImage.Exclamation);
							return;
						}
					}
				}
				HedgingDatas.Clear();
				// -1 means no market date; if the snapshot throws or gives no date, the local
				// system date is used as today.
				int marketDate = -1;
				DateTime currentDate = DateTime.Now.Date;
				try
				{
					marketDate = ((IQuoteBase)IuvContext.QuoteAdapter).GetSnapshot("", "", null, null).MarketDate;
				}
				catch
				{
				}
				if (marketDate > -1)
				{
					currentDate = DateTimeHelper.IntToDate(marketDate);
				}
				List<HedgingData> expired = new List<HedgingData>();
				foreach (HedgingData data in ActualHedgingDatas)
				{
					// A record expires if it started before today, has an end time, or was
					// rejected.
					if (data.StartTime.Date < currentDate || data.EndTime.HasValue || data.EntrustStatus == EntrustStatus.Rejected)
					{
						expired.Add(data);
					}
					// Every remaining record is hidden, so Init will not show it again after a
					// reload.
					data.IsShow = false;
				}
				// Removal is deferred until after the loop because a List cannot be changed while
				// it is being enumerated.
				expired.ForEach(data => ActualHedgingDatas.Remove(data));
			}
			catch
			{
			}
		}

		/// <summary>
		/// Operation 0 withdraws, 1 re-entrusts (ManualRedeem) and any other value does both; null
		/// data is ignored. The request is blocked with a message while the portfolio with the same
		/// TriggerKey is hedging.
		/// </summary>
		private void ExecuteOperation(int operation, HedgingData data)
		{
			if (data == null)
			{
				return;
			}
			MCombPortfolioMonitorItem portfolio = ((MultipleCombRiskManager)Container).PortfolioMonitorRegion.HuiZongMonitorItems.FirstOrDefault(p => p.TriggerKey == data.TriggerKey);
			if (portfolio != null && portfolio.HedgingStatus)
			{
				((MultipleCombRiskManager)Container).MessageBox.Show("");
				return;
			}
			// The lambda captures operation and data and runs later from the queue, not on the
			// calling thread.
			_EventQueue.AddEvent(1000, null, item =>
			{
				switch (operation)
				{
				case 0:
					SELLAFENContext.WithdrawManager.ManualWithdraw(data.withdrawInfo);
					return;
				case 1:
					SELLAFENContext.WithdrawManager.ManualRedeem(data.withdrawInfo);
					return;
				default:
					SELLAFENContext.WithdrawManager.ManualWithdrawRedeem(data.withdrawInfo);
					return;
				}
			});
		}

		public override void SetContainer(IContainer container)
		{
			base.SetContainer(container);
		}

		/// <summary>
		/// Entrust-data callback. For a futures report it finds the held side with ArbitrageHelper,
		/// then copies that hold amount into the first detail with the same contract and direction.
		/// For an option report it copies the hold amount into the first detail whose code and
		/// Long/Short side match. Both stop after one detail, and other response types are ignored.
		/// </summary>
		public void UpdateResponse(QueryResponse response)
		{
			SELLAFENUserContext.Logger.LogDebug(string.Format("", GetHashCode()), null);
			// Callbacks can arrive before the region is attached; without a container there are no
			// portfolios to update.
			if (Container == null)
			{
				return;
			}
			ObservableCollection<MCombPortfolioMonitorItem> portfolios = ((MultipleCombRiskManager)Container).PortfolioMonitorRegion.HuiZongMonitorItems;
			if (response is FutureEntrustQueryResponse)
			{
				FutureEntrustQueryResponse entrust = response as FutureEntrustQueryResponse;
				List<FutureHoldInfoQueryResponse> holds = SELLAFENContext.EntrustData.GetFutuHoldInfos(((QCControl)Container).GetAccount(OptionGroupAccountType.Future), new HashSet<string> { entrust.ContractCode });
				// If the account holds nothing in the contract, no detail is changed, so a
				// position that dropped to zero is only corrected by the periodic refresh.
				if (holds == null || holds.Count == 0)
				{
					return;
				}
				EntrustBS holdBS = ArbitrageHelper.GetFutureImpactHoldDirection(entrust);
				FutureHoldInfoQueryResponse hold = holds.FirstOrDefault(h => h.EntrustBS == holdBS);
				if (hold == null)
				{
					return;
				}
				foreach (MCombPortfolioMonitorItem portfolio in portfolios)
				{
					foreach (McombMonitorItem monitorItem in portfolio.HuiZongMonitorItems)
					{
						MComDetailMonitorItem detail = monitorItem.HoldDetails.FirstOrDefault(o => o.Detail.OptionCode == entrust.ContractCode && o.Detail.EntrustBS == hold.EntrustBS);
						if (detail != null)
						{
							detail.Detail.Position = hold.HoldAmount;
							return;
						}
					}
				}
			}
			else if (response is OptionEntrustItem)
			{
				OptionEntrustItem entrust = response as OptionEntrustItem;
				List<OptionHoldItem> holds = SELLAFENContext.EntrustData.GetOptionHoldInfos(((QCControl)Container).GetAccount(OptionGroupAccountType.Option), new HashSet<string> { entrust.OptionCode });
				if (holds == null || holds.Count == 0)
				{
					return;
				}
				foreach (MCombPortfolioMonitorItem portfolio in portfolios)
				{
					foreach (McombMonitorItem monitorItem in portfolio.HuiZongMonitorItems)
					{
						foreach (MComDetailMonitorItem holdDetail in monitorItem.HoldDetails)
						{
							// A Buy detail is matched against Long holdings; every other side is
							// matched against Short.
							OptionHoldDirection direction = holdDetail.Detail.EntrustBS == EntrustBS.Buy ? OptionHoldDirection.Long : OptionHoldDirection.Short;
							OptionHoldItem hold = holds.FirstOrDefault(o => o.OptionCode == holdDetail.Detail.OptionCode && o.HoldType == direction);
							if (hold != null)
							{
								holdDetail.Detail.Position = hold.HoldAmount;
								holdDetail.Hold = hold.HoldAmount;
								return;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Withdraw-manager order callback. Records under automatic withdraw are skipped. Every
		/// portfolio tracking info.Key has the ordered amount frozen. For stock or fund, Buy maps
		/// to Open and anything else to Close. Other types take the direction from the report cast
		/// to FutureEntrustQueryResponse.
		/// </summary>
		public void UpdateOrderResponse(WithdrawInfo info, QueryResponse response)
		{
			ObservableCollection<MCombPortfolioMonitorItem> portfolios = ((MultipleCombRiskManager)Container).PortfolioMonitorRegion.HuiZongMonitorItems;
			if (info.AutoWithdraw)
			{
				return;
			}
			foreach (MCombPortfolioMonitorItem portfolio in portfolios)
			{
				if (portfolio.WithdrawInfos.Contains(info.Key))
				{
					if (info.UnderlyingType == UnderlyingTypeEnum.Fund || info.UnderlyingType == UnderlyingTypeEnum.Stock)
					{
						portfolio.FrozenHold(response, response.EntrustBS, response.EntrustBS == EntrustBS.Buy ? FuturesDirection.Open : FuturesDirection.Close, response.EntrustAmount);
					}
					else
					{
						portfolio.FrozenHold(response, response.EntrustBS, ((FutureEntrustQueryResponse)response).FuturesDirection, response.EntrustAmount);
					}
				}
			}
		}

		/// <summary>
		/// Withdraw-manager report callback. For each portfolio tracking info.Key, it sends the
		/// report to the stock or futures diff by underlying type. It then refreshes the record
		/// holding this same WithdrawInfo instance; the match is by reference.
		/// </summary>
		public void UpdateResponse(WithdrawInfo info, QueryResponse response)
		{
			foreach (MCombPortfolioMonitorItem portfolio in ((MultipleCombRiskManager)Container).PortfolioMonitorRegion.HuiZongMonitorItems)
			{
				if (portfolio.WithdrawInfos.Contains(info.Key))
				{
					if (info.UnderlyingType == UnderlyingTypeEnum.Fund || info.UnderlyingType == UnderlyingTypeEnum.Stock)
					{
						UpdateResponse((StockEntrustQueryResponse)response, portfolio, info);
					}
					else
					{
						UpdateResponse((FutureEntrustQueryResponse)response, portfolio, info);
					}
					ActualHedgingDatas.FirstOrDefault(d => d.withdrawInfo == info)?.UpdateInfo(info);
				}
			}
		}

		/// <summary>
		/// Full resync of futures positions. Only items whose first detail has a non-empty
		/// MarketCode count as futures; UpdateOptionHold takes the rest. Without an account every
		/// detail is set to zero.
		/// </summary>
		protected void UpdateFutureHold()
		{
			ObservableCollection<MCombPortfolioMonitorItem> portfolios = ((MultipleCombRiskManager)Container).PortfolioMonitorRegion.HuiZongMonitorItems;
			Account account = ((QCControl)Container).GetAccount(OptionGroupAccountType.Future);
			List<FutureHoldInfoQueryResponse> holds = account == null ? null : SELLAFENContext.EntrustData.GetFutuHoldInfos(account, null);
			foreach (MCombPortfolioMonitorItem portfolio in portfolios)
			{
				foreach (McombMonitorItem monitorItem in portfolio.HuiZongMonitorItems)
				{
					if (monitorItem.Details.Count == 0 || monitorItem.Details[0].MarketCode == "")
					{
						continue;
					}
					foreach (MComDetailMonitorItem detail in monitorItem.HoldDetails)
					{
						if (holds == null)
						{
							detail.Detail.Position = 0;
							detail.Hold = 0d;
							continue;
						}
						FutureHoldInfoQueryResponse hold = holds.FirstOrDefault(o => detail.Detail.OptionCode == o.ContractCode && detail.Detail.EntrustBS == o.EntrustBS);
						if (hold != null)
						{
							detail.Detail.Position = hold.HoldAmount;
							detail.Hold = hold.HoldAmount;
							// Removing a matched hold lets it fill only one detail. A second
							// detail with the same contract and side then finds nothing and is set
							// to 0.
							holds.Remove(hold);
						}
						else
						{
							detail.Detail.Position = 0;
							detail.Hold = 0d;
						}
					}
				}
			}
		}

		/// <summary>
		/// Mirror of UpdateFutureHold for items whose first detail has an empty MarketCode,
		/// matching holdings by option code and the Long/Short side taken from EntrustBS.
		/// </summary>
		protected void UpdateOptionHold()
		{
			Account account = ((QCControl)Container).GetAccount(OptionGroupAccountType.Option);
			List<OptionHoldItem> holds = account == null ? null : SELLAFENContext.EntrustData.GetOptionHoldInfos(account, null);
			foreach (MCombPortfolioMonitorItem portfolio in ((MultipleCombRiskManager)Container).PortfolioMonitorRegion.HuiZongMonitorItems)
			{
				foreach (McombMonitorItem monitorItem in portfolio.HuiZongMonitorItems)
				{
					if (monitorItem.Details.Count == 0 || monitorItem.Details[0].MarketCode != "")
					{
						continue;
					}
					foreach (MComDetailMonitorItem holdDetail in monitorItem.HoldDetails)
					{
						if (holds == null)
						{
							holdDetail.Detail.Position = 0;
							holdDetail.Hold = 0d;
							continue;
						}
						OptionHoldDirection direction = holdDetail.Detail.EntrustBS == EntrustBS.Buy ? OptionHoldDirection.Long : OptionHoldDirection.Short;
						OptionHoldItem hold = holds.FirstOrDefault(o => o.OptionCode == holdDetail.Detail.OptionCode && o.HoldType == direction);
						if (hold != null)
						{
							holdDetail.Detail.Position = hold.HoldAmount;
							holdDetail.Hold = hold.HoldAmount;
							holds.Remove(hold);
						}
						else
						{
							holdDetail.Detail.Position = 0;
							holdDetail.Hold = 0d;
						}
					}
				}
			}
		}

		/// <summary>
		/// Works out the stock fill and cancel increments since the last accepted report for this
		/// entrust key. It works on a clone, so the cached copy is separate from the caller's
		/// object.
		/// </summary>
		public QueryResponse UpdateResponse(StockEntrustQueryResponse response, MCombPortfolioMonitorItem portfolio, WithdrawInfo info)
		{
			StockEntrustQueryResponse current = response.Clone();
			int businessAmount = 0;
			int cancelAmount = 0;
			QueryResponse previous;
			string key = current.GetEntrustKey();
			OptionGroupChangeType changeType = OptionGroupChangeType.Add;
			bool changed = true;
			// When the key is absent, previous stays null and the clone is cached as the first
			// report.
			if (!Responses.TryGetValue(key, out previous))
			{
				Responses.TryAdd(key, current);
			}
			if (previous == null)
			{
				businessAmount = current.BusinessAmount;
				current.GetHangAmount();
				if (current.EntrustStatus == EntrustStatus.Canceled || current.EntrustStatus == EntrustStatus.PartCanceled || current.EntrustStatus == EntrustStatus.Rejected)
				{
					// A first report that is already canceled or rejected counts everything unfilled as
					// canceled: entrust 1000, filled 400 gives cancelAmount 600.
					cancelAmount = current.EntrustAmount - current.BusinessAmount;
				}
				Responses.TryUpdate(key, current, previous);
			}
			else
			{
				// A report whose status level is lower than the cached one is stale and is not
				// forwarded.
				if (ArbitrageHelper.GetStockStatusLevel(previous) > ArbitrageHelper.GetStockStatusLevel(current))
				{
					changed = false;
				}
				// A lower filled amount is stale. An equal positive amount with the same balance
				// and price is a repeat. In both cases changed becomes false.
				if (previous.BusinessAmount > current.BusinessAmount)
				{
					changed = false;
				}
				else if (previous.BusinessAmount == current.BusinessAmount && current.BusinessAmount > 0 && previous.BusinessBalance - current.BusinessBalance < 1e-08 && Math.Abs(previous.BusinessPrice - current.BusinessPrice) < 1e-08)
				{
					changed = false;
				}
				if (changed)
				{
					QueryResponse old = previous;
					// Only the new fills are forwarded: 300 filled before and 500 now gives 200.
					businessAmount = current.BusinessAmount - old.BusinessAmount;
					current.GetHangAmount();
					old.GetHangAmount();
					if (current.EntrustStatus == EntrustStatus.Canceled || current.EntrustStatus == EntrustStatus.PartCanceled || current.EntrustStatus == EntrustStatus.Rejected)
					{
						int oldCancelAmount = 0;
						if (old.EntrustStatus == EntrustStatus.Canceled || old.EntrustStatus == EntrustStatus.PartCanceled || old.EntrustStatus == EntrustStatus.Rejected)
						{
							oldCancelAmount = old.EntrustAmount - old.BusinessAmount;
						}
						// Cancels already reported are subtracted. Example: entrust 1000 with 300
						// filled before and not canceled, now PartCanceled with 400 filled, gives
						// 600. If the earlier report was already canceled at 400 filled, the
						// result is 0.
						cancelAmount = current.EntrustAmount - current.BusinessAmount - oldCancelAmount;
					}
					changeType = OptionGroupChangeType.Update;
					Responses.TryUpdate(key, current, previous);
				}
			}
			// A repeat or stale report returns null; an accepted one is returned after the
			// portfolio is told.
			return NotifyPortfolio(portfolio, info, current, businessAmount, cancelAmount, changeType, changed);
		}

		/// <summary>
		/// Same diff for futures reports, except there is no balance or price check. A report with
		/// the same filled amount and status level is still accepted, with a fill increment of 0.
		/// </summary>
		public QueryResponse UpdateResponse(FutureEntrustQueryResponse response, MCombPortfolioMonitorItem portfolio, WithdrawInfo info)
		{
			FutureEntrustQueryResponse current = response.Clone();
			int businessAmount = 0;
			int cancelAmount = 0;
			OptionGroupChangeType changeType = OptionGroupChangeType.Add;
			QueryResponse previous;
			string key = current.GetEntrustKey();
			bool changed = true;
			if (!Responses.TryGetValue(key, out previous))
			{
				Responses.TryAdd(key, current);
			}
			if (previous == null)
			{
				businessAmount = current.BusinessAmount;
				current.GetHangAmount();
				Responses.TryUpdate(key, current, previous);
				if (current.EntrustStatus == EntrustStatus.Canceled || current.EntrustStatus == EntrustStatus.PartCanceled || current.EntrustStatus == EntrustStatus.Rejected)
				{
					cancelAmount = current.EntrustAmount - current.BusinessAmount;
				}
			}
			else
			{
				if (ArbitrageHelper.GetStockStatusLevel(previous) > ArbitrageHelper.GetStockStatusLevel(current))
				{
					changed = false;
				}
				if (previous.BusinessAmount > current.BusinessAmount)
				{
					changed = false;
				}
				if (changed)
				{
					FutureEntrustQueryResponse old = previous as FutureEntrustQueryResponse;
					businessAmount = current.BusinessAmount - previous.BusinessAmount;
					current.GetHangAmount();
					old.GetHangAmount();
					if (current.EntrustStatus == EntrustStatus.Canceled || current.EntrustStatus == EntrustStatus.PartCanceled || current.EntrustStatus == EntrustStatus.Rejected)
					{
						int oldCancelAmount = 0;
						if (old.EntrustStatus == EntrustStatus.Canceled || old.EntrustStatus == EntrustStatus.PartCanceled || old.EntrustStatus == EntrustStatus.Rejected)
						{
							oldCancelAmount = old.EntrustAmount - old.BusinessAmount;
						}
						cancelAmount = current.EntrustAmount - current.BusinessAmount - oldCancelAmount;
					}
					changeType = OptionGroupChangeType.Update;
					Responses.TryUpdate(key, current, previous);
				}
			}
			// A canceled report with cancel text longer than six characters is logged as a
			// warning. If the withdraw info has its error flag set, hedging is switched off for
			// the portfolio and the auto-hedge monitor is refreshed; errors from that refresh are
			// ignored.
			if (current.EntrustStatus == EntrustStatus.Canceled && current.CancleInfo.Length > 6)
			{
				(Container as QCControl).LogRegion?.AddLog("" + current.ContractCode + "" + current.ContractName + "" + current.CancleInfo, HSLogLevel.Warn);
				if (info.HasError)
				{
					portfolio.HedgingStatus = false;
					try
					{
						(Container as MultipleCombRiskManager)?.MCombHedgeMonitor?.AutoHedgeMonitor?.UpdateStarus();
					}
					catch
					{
					}
				}
			}
			return NotifyPortfolio(portfolio, info, current, businessAmount, cancelAmount, changeType, changed);
		}

		/// <summary>
		/// Forwards the increments to the portfolio and returns the report, or returns null when it
		/// was rejected. Under automatic withdraw, cancels are passed on only once the order's
		/// filled amount equals its entrust amount. Example: automatic, entrust 100, filled 60,
		/// cancel 40 sends fill 60 and cancel 0.
		/// </summary>
		private QueryResponse NotifyPortfolio(MCombPortfolioMonitorItem portfolio, WithdrawInfo info, QueryResponse response, int businessAmount, int cancelAmount, OptionGroupChangeType changeType, bool changed)
		{
			SELLAFENUserContext.Logger.LogDebug(string.Format("", portfolio.TriggerKey, businessAmount, cancelAmount, response.GetEntrustKey()), null);
			if (!changed)
			{
				return null;
			}
			if (!info.AutoWithdraw || info.Response.BusinessAmount == info.EntrustAmount)
			{
				portfolio?.OnFutuUpdate(response, businessAmount, cancelAmount, changeType);
			}
			else
			{
				portfolio?.OnFutuUpdate(response, businessAmount, 0, changeType);
			}
			return response;
		}

		/// <summary>
		/// Unsubscribes and forgets the previous account, adds the new one, then calls
		/// AddSubscriber for every account still in the list.
		/// </summary>
		public void SetAccount(Account beofreAccout, Account accout)
		{
			if (beofreAccout != null)
			{
				SELLAFENContext.EntrustData.CancelSubscriber(beofreAccout.AccountID, this, SubscriberLevel.Normal);
				accounts.Remove(beofreAccout);
			}
			accounts.Add(accout);
			foreach (Account account in accounts)
			{
				SELLAFENContext.EntrustData.AddSubscriber(account.AccountID, this, SubscriberLevel.Normal);
			}
		}

		/// <summary>
		/// Stored under the stock account's id; any failure, including a missing account, is logged
		/// rather than thrown.
		/// </summary>
		public void Save()
		{
			try
			{
				string accountId = ((QCControl)Container).GetAccount(OptionGroupAccountType.Stock).AccountID;
				SELLAFENContext.EntrustData.Save<MCombGroupHedgingTradeMonitorRegion>(accountId, "", "", this);
			}
			catch (Exception ex)
			{
				SELLAFENUserContext.Logger.LogException(ex, null, HSLogLevel.Error);
			}
		}

		/// <summary>
		/// Restores state after loading. Every record's automatic-withdraw flag is reset. On the
		/// same trading day, or when that is unknown, open, non-rejected records from TradingDate
		/// are re-registered with the withdraw manager. On a different day the report cache is
		/// cleared. The visible list is then rebuilt and TradingDate advanced.
		/// </summary>
		public void Init()
		{
			try
			{
				InitIntervalTask();
				int tradingDate = TradingDate;
				bool? isSameTradingDay = QuoteHelper.IsSameTradingDay(ref tradingDate, null, null);
				foreach (HedgingData data in ActualHedgingDatas)
				{
					data.withdrawInfo.AutoWithdraw = false;
				}
				List<HedgingData> shown = new List<HedgingData>();
				if (isSameTradingDay != false)
				{
					foreach (HedgingData data in ActualHedgingDatas)
					{
						if (!data.EndTime.HasValue && data.TradingDay == TradingDate && data.EntrustStatus != EntrustStatus.Rejected)
						{
							// The callbacks are attached here, after loading, so reports for these
							// orders reach this region.
							data.withdrawInfo.ResponseAction = UpdateResponse;
							data.withdrawInfo.OrderResponseInfo = UpdateOrderResponse;
							SELLAFENContext.WithdrawManager.AddWithdraw(data.withdrawInfo);
							if (data.withdrawInfo.UnderlyingType == UnderlyingTypeEnum.Future)
							{
								// The withdraw manager is subscribed to the order's last entrust
								// key under the key type matching the underlying.
								SELLAFENContext.EntrustData.AddSubscriber(data.withdrawInfo.LastResponse.GetEntrustKey(), SELLAFENContext.WithdrawManager, EntrustKeyType.Future);
							}
							else
							{
								SELLAFENContext.EntrustData.AddSubscriber(data.withdrawInfo.LastResponse.GetEntrustKey(), SELLAFENContext.WithdrawManager, EntrustKeyType.Stock);
							}
						}
					}
				}
				else
				{
					Responses.Clear();
				}
				foreach (HedgingData data in ActualHedgingDatas)
				{
					if (data.IsShow)
					{
						shown.Add(data);
					}
				}
				HedgingDatas = new ObservableCollection<HedgingData>(shown);
				QuoteSnapshot snapshot = QuoteHelper.GetSnapshot("", "");
				TradingDate = snapshot.MarketDate;
			}
			catch
			{
			}
			// Holdings are refreshed in their own try block, so a failure in the restore step
			// above does not stop them.
			try
			{
				UpdateFutureHold();
				UpdateOptionHold();
			}
			catch
			{
				SELLAFENUserContext.Logger.LogWarn("", null);
			}
		}

		/// <summary>
		/// Each call registers a new one-minute timer and keeps only the latest handle, so
		/// CloseRemove can expire only that one.
		/// </summary>
		protected void InitIntervalTask()
		{
			try
			{
				intervalTask = SELLAFENContext.Timer.AddIntervalAction(TimeSpan.FromMinutes(1d), RefreshHold);
			}
			catch
			{
				intervalTask?.Expired();
			}
		}

		/// <summary>
		/// Unregisters every record, hidden ones included, from the withdraw manager and stops the
		/// refresh timer.
		/// </summary>
		public void CloseRemove()
		{
			foreach (HedgingData data in ActualHedgingDatas)
			{
				SELLAFENContext.WithdrawManager.RemoveWithdraw(data.withdrawInfo);
			}
			intervalTask?.Expired();
		}

		/// <summary>
		/// The three command handlers differ only in the operation code passed to ExecuteOperation:
		/// 0, 1 or 2.
		/// </summary>
		private void OnGroupHedgingTradeWithDraw(HedgingData data)
		{
			ExecuteOperation(0, data);
		}

		private void OnGroupHedgingTradeReEntrust(HedgingData data)
		{
			ExecuteOperation(1, data);
		}

		private void OnGroupHedgingTradeWithDrawReEntrust(HedgingData data)
		{
			ExecuteOperation(2, data);
		}

		/// <summary>
		/// Timer callback; any failure is logged as a warning instead of being thrown from the
		/// timer.
		/// </summary>
		private void RefreshHold()
		{
			try
			{
				UpdateFutureHold();
				UpdateOptionHold();
			}
			catch
			{
				SELLAFENUserContext.Logger.LogWarn("", null);
			}
		}
	}
}
