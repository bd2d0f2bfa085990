/*
 * Shows the orders and fills of one command, given by cmdId, and keeps them current from live
 * notifications. On load it subscribes to ClientService order and trade events. It then rebuilds
 * the order list from orders whose CmdId matches and that also appear in the command's entrust
 * records, and keeps only trades whose EntrustNo belongs to one of those orders. Notifications may
 * arrive off the UI thread, so each handler logs and then posts a small context object's method to
 * the dispatcher. A trade that arrives before its order is parked in pendingTrades and replayed
 * once that order is applied.
 */
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Prironor.Business.Core.Services;
using Prironor.Business.Cmd.Services;
using Prironor.Common.Converters;
using Prironor.DataModel.Rsponse;
using Prironor.DataModel.TradeCmd;
using HSUCF.WPF.Core;
using Prironor.Plugin.TradeCmd.Model;

namespace OrderMonitoring
{
	internal class OrderMonitorViewModel : ViewModelBase
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OrderMonitorViewModel(string cmdId)
		{
			// Used as a set of entrust numbers already shown; the stored value is always 0.
			this.knownEntrustNos = new SortedList<int, int>();
			this.cmdId = cmdId;
			cmdEntrustColl = new ObservableCollection<RspQryOrder>();
			cmdFillColl = new ObservableCollection<RspQryBusiness>();
			this.pendingTrades = new Dictionary<string, RspQryBusiness>();
		}

		/// <summary>
		/// Each read builds a new RelayCommand bound to OnLoaded.
		/// </summary>
		public ICommand LoadedCommand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new RelayCommand(new Action(OnLoaded)); }
		}

		public ICommand UnLoadedCommand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new RelayCommand(new Action(OnUnloaded)); }
		}

		/// <summary>
		/// Called by the trade event and by ApplyOrder when it replays parked trades. It does not
		/// filter by command; ApplyTrade decides by knownEntrustNos.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnTradeNotify(RspQryBusiness trade)
		{
			TradeNotifyContext context = new TradeNotifyContext
			{
				Owner = this,
				trade = trade
			};
			NLogger.LogSysInfo(string.Concat(new object[]
			{
				StringTable.StringTable.Decode(7208),
				context.trade.BusinessId,
				StringTable.StringTable.Decode(7224),
				EntrustConverter.GetBs(context.trade.EntrustBs),
				StringTable.StringTable.Decode(7242),
				EntrustConverter.GetKp(context.trade.EntrustKp),
				StringTable.StringTable.Decode(7260),
				context.trade.BusinessAmount,
				StringTable.StringTable.Decode(7278),
				context.trade.EntrustNo
			}), "");
			// BeginInvoke returns at once, so ApplyTrade runs later on the UI thread.
			Application.Current.Dispatcher.BeginInvoke(new Action(context.ApplyTrade));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCmdOrderNotify(RspQryOrder order)
		{
			OrderNotifyContext context = new OrderNotifyContext
			{
				Owner = this,
				order = order
			};
			NLogger.LogSysInfo(string.Concat(new object[]
			{
				StringTable.StringTable.Decode(7296),
				context.order.EntrustNo,
				StringTable.StringTable.Decode(7224),
				EntrustConverter.GetBs(context.order.EntrustBs),
				StringTable.StringTable.Decode(7242),
				EntrustConverter.GetKp(context.order.EntrustKp),
				StringTable.StringTable.Decode(7312),
				context.order.EntrustAmount,
				StringTable.StringTable.Decode(7330),
				context.order.CmdId
			}), "");
			// Orders for other commands are logged but never applied.
			if (context.order.CmdId == this.cmdId)
			{
				Application.Current.Dispatcher.BeginInvoke(new Action(context.ApplyOrder));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LoadData()
		{
			// Removing each handler before adding it means a second Loaded does not add a second
			// subscription.
			ClientService.GetInstance().CmdOrderNotify -= new Action<RspQryOrder>(OnCmdOrderNotify);
			ClientService.GetInstance().CmdOrderNotify += new Action<RspQryOrder>(OnCmdOrderNotify);
			ClientService.GetInstance().TradeNotify -= new Action<RspQryBusiness>(OnTradeNotify);
			ClientService.GetInstance().TradeNotify += new Action<RspQryBusiness>(OnTradeNotify);
			lock (cmdEntrustColl)
			{
				cmdEntrustColl.Clear();
				this.knownEntrustNos.Clear();
				List<CmdEntrustInfo> cmdEntrusts = CMDCoreDataService.GetInstance().GetCmdEntrusts(this.cmdId);
				// An order is kept only if its CmdId matches and an entrust record has the same
				// EntrustNo, SessionNo and EntrustReference.
				List<RspQryOrder> list = new List<RspQryOrder>(from o in ClientService.GetInstance().GetAllOrders("")
				where BelongsToCmd(o)
				select o);
				using (List<RspQryOrder>.Enumerator enumerator = list.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						EntrustMatchContext matchContext = new EntrustMatchContext
						{
							item = enumerator.Current
						};
						if (cmdEntrusts.FirstOrDefault(new Func<CmdEntrustInfo, bool>(matchContext.MatchesEntrust)) != null)
						{
							// Inserting at index 0 reverses the source order, so a list A, B, C
							// ends up as C, B, A.
							cmdEntrustColl.Insert(0, matchContext.item);
							// SortedList.Add throws if two matched orders share an EntrustNo.
							this.knownEntrustNos.Add(matchContext.item.EntrustNo, 0);
						}
					}
				}
			}
			// A new view is built on each load, and the setter raises change notification. The
			// filter hides orders that are in a final state.
			PendingOrders = new ListCollectionView(cmdEntrustColl);
			PendingOrders.Filter = ((object obj) => !(obj as RspQryOrder).IsFinalState);
			// This must run after the order loop, because fills are chosen by the entrust numbers
			// that loop recorded.
			lock (cmdFillColl)
			{
				cmdFillColl.Clear();
				List<RspQryBusiness> allTrades = ClientService.GetInstance().GetAllTrades("");
				foreach (RspQryBusiness current in allTrades)
				{
					if (this.knownEntrustNos.ContainsKey(current.EntrustNo))
					{
						cmdFillColl.Insert(0, current);
					}
				}
			}
			// Groups fills by account, contract and side, and computes a volume-weighted price.
			// For example, fills of 100 at 10 and 300 at 12 give an amount of 400 and a price of
			// (1000 + 3600) / 400 = 11.5.
			ContractSummary = new ObservableCollection<AccountSummary>(
			    from x in cmdFillColl
			    group x by new {
			        x.FundAccount, 
			        x.EntrustCode,
			        x.EntrustBs
			    }
			    into x
			    select new AccountSummary
			    {
				    FundAccount = x.Key.FundAccount,
				    ContractCode = x.Key.EntrustCode,
				    Bs = x.Key.EntrustBs,
				    BusinessAmount = x.Sum((RspQryBusiness y) => y.BusinessAmount),
				    BusinessAvePrice = (decimal)x.Sum((RspQryBusiness y) => y.BusinessAmount * y.BusinessPrice) / (decimal)x.Sum((RspQryBusiness y) => y.BusinessAmount)
			    });
		}
		
		/// <summary>
		/// Its setter raises no change notification. The collection also serves as the lock for
		/// order updates.
		/// </summary>
		public ObservableCollection<RspQryOrder> cmdEntrustColl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return entrusts; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { entrusts = value; }
		}

		public ObservableCollection<RspQryBusiness> cmdFillColl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return fills; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { fills = value; }
		}

		public ObservableCollection<AccountSummary> ContractSummary
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return contractSummary; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				contractSummary = value;
				base.OnPropertyChanged(StringTable.StringTable.Decode(7348));
			}
		}

		public ListCollectionView PendingOrders
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return pendingOrders; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				pendingOrders = value;
				base.OnPropertyChanged(StringTable.StringTable.Decode(7382));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLoaded()
		{
			this.LoadData();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnUnloaded()
		{
			ClientService.GetInstance().CmdOrderNotify -= new Action<RspQryOrder>(OnCmdOrderNotify);
			ClientService.GetInstance().TradeNotify -= new Action<RspQryBusiness>(OnTradeNotify);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool BelongsToCmd(RspQryOrder order)
		{
			return order.CmdId == this.cmdId;
		}

		private SortedList<int, int> knownEntrustNos;

		private ObservableCollection<RspQryOrder> entrusts;

		private ObservableCollection<RspQryBusiness> fills;

		private ObservableCollection<AccountSummary> contractSummary;

		private string cmdId;

		/// <summary>
		/// Trades keyed by BusinessId whose EntrustNo was not yet known when they arrived.
		/// </summary>
		private Dictionary<string, RspQryBusiness> pendingTrades;

		private ListCollectionView pendingOrders;

		/// <summary>
		/// Carries one trade and its owner into the dispatcher callback.
		/// </summary>
		private sealed class TradeNotifyContext
		{
			public RspQryBusiness trade;

			public OrderMonitorViewModel Owner;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ApplyTrade()
			{
				lock (Owner.cmdFillColl)
				{
					if (Owner.knownEntrustNos.ContainsKey(trade.EntrustNo))
					{
						if (Owner.cmdFillColl.Count == 0)
						{
							Owner.cmdFillColl.Insert(0, trade);
						}
						else
						{
							// Keeps fills newest first by BusinessTime: a trade goes before the
							// first fill with an equal or earlier time, and is appended if there
							// is none. For example, with times 10:05, 10:02, 10:00, a trade at
							// 10:03 is placed at index 1, and a trade at 09:59 is added at the
							// end.
							for (int i = 0; i < Owner.cmdFillColl.Count; i++)
							{
								if (trade.BusinessTime >= Owner.cmdFillColl[i].BusinessTime)
								{
									Owner.cmdFillColl.Insert(i, trade);
									break;
								}
								if (i == Owner.cmdFillColl.Count - 1)
								{
									Owner.cmdFillColl.Add(trade);
									break;
								}
							}
						}
					}
					else
					{
						// Taken while holding the fill lock. ApplyOrder takes the order lock and
						// then this lock.
						lock (Owner.pendingTrades)
						{
							// If the same BusinessId arrives again, the first parked copy is kept.
							if (!Owner.pendingTrades.ContainsKey(trade.BusinessId))
							{
								Owner.pendingTrades.Add(trade.BusinessId, trade);
							}
						}
					}
				}
				// The summary is rebuilt after every trade notification, including one that was
				// only parked.
				Owner.ContractSummary = new ObservableCollection<AccountSummary>(
				    from x in Owner.cmdFillColl
				    group x by new {
				        x.FundAccount,
				        x.EntrustCode,
				        x.EntrustBs
				    }
				    into x
				    select new AccountSummary
				    {
					    FundAccount = x.Key.FundAccount,
					    ContractCode = x.Key.EntrustCode,
					    Bs = x.Key.EntrustBs,
					    BusinessAmount = x.Sum((RspQryBusiness y) => y.BusinessAmount),
					    BusinessAvePrice = (decimal)x.Sum((RspQryBusiness y) => y.BusinessAmount * y.BusinessPrice) / (decimal)x.Sum((RspQryBusiness y) => y.BusinessAmount)
				    });
			}
		}

		private sealed class OrderNotifyContext
		{
			public RspQryOrder order;

			public OrderMonitorViewModel Owner;

			/// <summary>
			/// Built on first use and then reused for later lookups.
			/// </summary>
			public Func<RspQryOrder, bool> MatchPredicate;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal void ApplyOrder()
			{
				lock (Owner.cmdEntrustColl)
				{
					// An existing order is found by EntrustNo alone.
					RspQryOrder existing = Owner.cmdEntrustColl.FirstOrDefault(MatchPredicate ?? (MatchPredicate = new Func<RspQryOrder, bool>(MatchesEntrustNo)));
					if (existing == null)
					{
						if (Owner.cmdEntrustColl.Count == 0)
						{
							Owner.cmdEntrustColl.Insert(0, order);
						}
						else
						{
							// Keeps orders in descending EntrustNo. An equal number is inserted
							// before the existing entry, and a number smaller than all entries is
							// appended.
							for (int i = 0; i < Owner.cmdEntrustColl.Count; i++)
							{
								if (order.EntrustNo >= Owner.cmdEntrustColl[i].EntrustNo)
								{
									Owner.cmdEntrustColl.Insert(i, order);
									break;
								}
								if (i == Owner.cmdEntrustColl.Count - 1)
								{
									Owner.cmdEntrustColl.Add(order);
									break;
								}
							}
						}
					}
					else
					{
						// Replacing the order at its index lets bound views see an update instead
						// of a new row.
						Owner.cmdEntrustColl[Owner.cmdEntrustColl.IndexOf(existing)] = order;
					}
					if (!Owner.knownEntrustNos.ContainsKey(order.EntrustNo))
					{
						Owner.knownEntrustNos.Add(order.EntrustNo, 0);
					}
					lock (Owner.pendingTrades)
					{
						// Matching trades are collected first, because removing from the
						// dictionary while enumerating its Values would throw.
						List<RspQryBusiness> matched = new List<RspQryBusiness>();
						foreach (RspQryBusiness pending in Owner.pendingTrades.Values)
						{
							if (pending.EntrustNo == order.EntrustNo)
							{
								matched.Add(pending);
							}
						}
						foreach (RspQryBusiness trade in matched)
						{
							Owner.pendingTrades.Remove(trade.BusinessId);
							// Each replay goes through OnTradeNotify again, so it is logged again
							// and queued as a separate dispatcher item. By then this EntrustNo is
							// known.
							Owner.OnTradeNotify(trade);
						}
					}
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool MatchesEntrustNo(RspQryOrder other)
			{
				return other.EntrustNo == order.EntrustNo;
			}
		}

		private sealed class EntrustMatchContext
		{
			public RspQryOrder item;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal bool MatchesEntrust(CmdEntrustInfo x)
			{
				// All three fields must be equal, so EntrustNo alone is not enough to link an
				// order to the command.
				return x.EntrustNo == item.EntrustNo && x.SessionNo == item.SessionNo && x.EntrustReference == item.EntrustReference;
			}
		}
	}
}
