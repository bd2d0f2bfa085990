// Stand-in for the native trading and market-data SDK behind the C++/CLI bridges (001, 002, 011): the vendor's native libraries and gateway cannot be had here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HSInsSDK
{
	/// <summary>
	/// A simulated gateway: keeps accounts, orders, trades, positions and quotes, and matches
	/// orders against the last quote of their instrument. One gateway per host, so that the
	/// trade and quote fronts of a host share one book; each starts from the data file.
	/// </summary>
	public sealed partial class SimGateway
	{
		static readonly Dictionary<string, SimGateway> gateways = new Dictionary<string, SimGateway>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The gateway of the host of a front address ("tcp://host:port" or "host:port").</summary>
		public static SimGateway ForFront(string address)
		{
			string key = (address ?? "").Trim();
			int scheme = key.IndexOf("://", StringComparison.Ordinal);
			if (scheme >= 0) key = key.Substring(scheme + 3);
			int port = key.LastIndexOf(':');
			if (port >= 0) key = key.Substring(0, port);
			lock (gateways)
			{
				if (!gateways.TryGetValue(key, out var gw))
				{
					// Each host gets its own in-memory book, built from the default data file the
					// first time any of its fronts is asked for. The scheme, the port and the
					// letter case of the host are ignored. No connection is ever made to the
					// address, whereas a real front address names a gateway that is reached over
					// the network.
					gw = new SimGateway(GatewayData.Load(GatewayData.DefaultFile));
					gateways[key] = gw;
				}
				return gw;
			}
		}

		/// <summary>A gateway holding the instruments, quotes and accounts of the data.</summary>
		SimGateway(GatewayData data)
		{
			foreach (var d in data.Instruments)
			{
				var instrument = data.ToInstrument(d);
				instruments[Key(d.ExchangeId, d.Code)] = instrument;
				quotes[Key(d.ExchangeId, d.Code)] = GatewayData.ToQuote(d);
			}
			foreach (var a in data.Accounts)
			{
				var account = new GwAccount { AccountID = a.AccountId, Password = a.Password, PreBalance = a.Funds };
				accounts[a.AccountId] = account;
				LoadBanksAndPastTrades(a);
				foreach (var p in a.Positions)
				{
					double cost = p.CostPrice * p.Volume * Multiplier(Key(p.ExchangeId, p.Code));
					positions.Add(new GwPosition { AccountID = a.AccountId, ExchangeID = p.ExchangeId, InstrumentID = p.Code, Side = p.Side == "sell" ? GwSide.Sell : GwSide.Buy, Volume = p.Volume, OpenCost = cost });
					account.PreBalance += cost;
					account.PositionCost += cost;
				}
				KeepQuotes(a);
			}
			LoadNotices(data);
		}

		readonly object sync = new object();
		readonly Dictionary<string, GwAccount> accounts = new Dictionary<string, GwAccount>();
		readonly List<GwOrder> orders = new List<GwOrder>();
		readonly List<GwTrade> trades = new List<GwTrade>();
		readonly List<GwPosition> positions = new List<GwPosition>();
		readonly List<GwCombPosition> combPositions = new List<GwCombPosition>();
		readonly List<GwLock> locks = new List<GwLock>();
		readonly Dictionary<string, GwQuote> quotes = new Dictionary<string, GwQuote>();
		readonly Dictionary<string, GwInstrument> instruments = new Dictionary<string, GwInstrument>();
		readonly List<TraderSession> traders = new List<TraderSession>();
		readonly List<MdSession> mds = new List<MdSession>();
		int lastOrderSysId;
		int lastTradeId;
		int lastCombId;
		int lastExerciseId;
		int lastLockId;
		int lastSessionId;

		public static int Today => int.Parse(DateTime.Now.ToString("yyyyMMdd"));
		static int Now => int.Parse(DateTime.Now.ToString("HHmmss"));
		static string Key(string exchangeId, string instrumentId) => (exchangeId ?? "") + "|" + instrumentId;

		internal void Attach(TraderSession s) { lock (sync) traders.Add(s); }
		internal void Attach(MdSession s) { lock (sync) mds.Add(s); }
		internal void Detach(TraderSession s) { lock (sync) traders.Remove(s); }
		internal void Detach(MdSession s) { lock (sync) mds.Remove(s); }
		internal int NewSessionId() { lock (sync) return ++lastSessionId; }

		/// <summary>Checks the account and its password.</summary>
		internal int Login(string accountId, string password)
		{
			lock (sync)
			{
				if (!accounts.TryGetValue(accountId ?? "", out var account)) return GwError.NoAccount;
				return account.Password == (password ?? "") ? GwError.None : GwError.BadPassword;
			}
		}

		internal int ChangePassword(string accountId, string oldPassword, string newPassword)
		{
			lock (sync)
			{
				if (!accounts.TryGetValue(accountId ?? "", out var account) || account.Password != (oldPassword ?? ""))
					return GwError.BadPassword;
				account.Password = newPassword ?? "";
				return GwError.None;
			}
		}

		/// <summary>Checks and books a new order; returns the error, and the order when it is accepted.</summary>
		internal int InsertOrder(TraderSession session, GwOrderRequest req, out GwOrder accepted, out GwOrder after, out GwTrade fill)
		{
			accepted = null;
			after = null;
			fill = null;
			lock (sync)
			{
				if (req.Volume <= 0) return GwError.BadVolume;
				if (!req.Market && req.Price <= 0) return GwError.BadPrice;
				string key = Key(req.ExchangeID, req.InstrumentID);
				if (!instruments.ContainsKey(key)) return GwError.NoInstrument;
				quotes.TryGetValue(key, out var quote);
				double refPrice = req.Price;
				if (req.Market)
				{
					refPrice = quote == null ? 0 : (req.Side == GwSide.Buy ? (quote.AskPrice > 0 ? quote.AskPrice : quote.LastPrice) : (quote.BidPrice > 0 ? quote.BidPrice : quote.LastPrice));
					if (refPrice <= 0) return GwError.NoQuote;
				}
				if (!req.Market && quote != null && ((quote.UpLimit > 0 && req.Price > quote.UpLimit + 1e-9) || (quote.DownLimit > 0 && req.Price < quote.DownLimit - 1e-9)))
					return GwError.OutOfLimits;
				var account = accounts[session.AccountID];
				double frozen = 0;
				if (req.Offset == GwOffset.Open && req.Covered)
				{
					if (req.Side != GwSide.Sell || req.Volume * Multiplier(key) > CoverableShares(session.AccountID, instruments[key].UnderlyingID)) return GwError.NoCoverVolume;
				}
				else if (req.Offset == GwOffset.Open)
				{
					frozen = refPrice * req.Volume * Multiplier(key);
					if (frozen > account.Available) return GwError.NoFunds;
				}
				else
				{
					var held = FindPosition(session.AccountID, req.ExchangeID, req.InstrumentID, Opposite(req.Side), req.Covered);
					if (held == null || (req.CombPositionID == null ? held.Free - PendingClose(session.AccountID, key, req.Side) : CombinedVolume(session.AccountID, req.CombPositionID, held)) < req.Volume) return GwError.NoPosition;
				}
				account.FrozenCash += frozen;
				var order = new GwOrder
				{
					OrderSysID = (++lastOrderSysId).ToString(),
					OrderRef = req.OrderRef,
					AccountID = session.AccountID,
					ExchangeID = req.ExchangeID,
					InstrumentID = req.InstrumentID,
					Side = req.Side,
					Offset = req.Offset,
					Price = req.Price,
					Market = req.Market,
					Volume = req.Volume,
					CombPositionID = req.CombPositionID,
					Status = GwOrderStatus.Queued,
					FrontID = session.FrontID,
					SessionID = session.SessionID,
					InsertDate = Today,
					InsertTime = Now,
					Covered = req.Covered,
				};
				orders.Add(order);
				accepted = order.Copy();
				fill = TryFill(order);
				if (order.Market && fill == null)
				{
					Cancel(order, "market order found no counterpart");
				}
				if (order.Status != GwOrderStatus.Queued) after = order.Copy();
				return GwError.None;
			}
		}

		/// <summary>Cancels a resting order found by its system id, or by its reference within a session.</summary>
		internal int CancelOrder(string accountId, string orderSysId, string orderRef, int sessionId, out GwOrder cancelled)
		{
			cancelled = null;
			lock (sync)
			{
				var order = orders.FirstOrDefault(o => o.AccountID == accountId && (!string.IsNullOrEmpty(orderSysId) ? o.OrderSysID == orderSysId : (o.OrderRef == orderRef && (sessionId == 0 || o.SessionID == sessionId))));
				if (order == null) return GwError.OrderNotFound;
				if (order.Status != GwOrderStatus.Queued) return GwError.OrderFinished;
				Cancel(order, "cancelled");
				cancelled = order.Copy();
				return GwError.None;
			}
		}

		/// <summary>Rows of one kind of state for an account, optionally for one instrument.</summary>
		internal IReadOnlyList<object> Query(GwQuery kind, string accountId, string instrumentId)
		{
			bool Match(string inst) => string.IsNullOrEmpty(instrumentId) || inst == instrumentId;
			lock (sync)
			{
				SettleExercises();
				switch (kind)
				{
					case GwQuery.Orders: return orders.Where(o => o.AccountID == accountId && Match(o.InstrumentID)).Select(o => (object)o.Copy()).ToList();
					case GwQuery.Trades: return trades.Where(t => t.AccountID == accountId && Match(t.InstrumentID)).Cast<object>().ToList();
					case GwQuery.Positions: return positions.Where(p => p.AccountID == accountId && p.Volume > 0 && Match(p.InstrumentID)).Select(p => (object)p.Copy()).ToList();
					case GwQuery.Account: return accounts.TryGetValue(accountId ?? "", out var a) ? new List<object> { a.Copy() } : new List<object>();
					case GwQuery.Instruments: return instruments.Values.Where(i => Match(i.InstrumentID)).Cast<object>().ToList();
					case GwQuery.Quotes: return quotes.Values.Where(q => Match(q.InstrumentID)).Cast<object>().ToList();
					case GwQuery.CombPositions: return combPositions.Where(c => c.AccountID == accountId && Match(c.InstrumentID)).Select(c => (object)c.Copy()).ToList();
					case GwQuery.Locks: return locks.Where(l => l.AccountID == accountId && Match(l.InstrumentID)).Cast<object>().ToList();
					case GwQuery.Underlyings: return positions.Where(p => p.AccountID == accountId && p.Side == GwSide.Buy && Match(p.InstrumentID) && instruments.Values.Any(i => i.UnderlyingID == p.InstrumentID)).Select(p => (object)p.Copy()).ToList();
					case GwQuery.Exercises: return exercises.Where(e => e.AccountID == accountId && Match(e.InstrumentID)).Select(e => (object)e.Copy()).ToList();
					case GwQuery.Assignments: return assignments.Where(a => a.AccountID == accountId && Match(a.InstrumentID)).Cast<object>().ToList();
					case GwQuery.CoveredShorts: return CoveredShorts(accountId, instrumentId);
					default: return new List<object>();
				}
			}
		}

		/// <summary>
		/// Combines the same free volume of each leg position, as its strategy takes them
		/// (StrategyLegs), into a new combined position, or splits volume of a combined position
		/// back into its legs. A combined position split or closed to 0 stays listed, at 0.
		/// </summary>
		internal int CombAction(string accountId, GwCombRequest req, out GwCombPosition result)
		{
			result = null;
			lock (sync)
			{
				if (req.Volume <= 0) return GwError.BadVolume;
				if (req.Split)
				{
					var comb = combPositions.FirstOrDefault(c => c.AccountID == accountId && c.CombPositionID == req.CombPositionID);
					if (comb == null || comb.Volume < req.Volume) return GwError.NoPosition;
					foreach (var leg in comb.Legs) leg.Combined -= req.Volume;
					comb.Volume -= req.Volume;
					comb.TotalSplitVolume += req.Volume;
					result = comb.Copy();
					return GwError.None;
				}
				int refused = StrategyLegs(accountId, req, out var legs);
				if (refused != GwError.None) return refused;
				if (legs.Any(l => l.Free < req.Volume)) return GwError.NoPosition;
				foreach (var leg in legs) leg.Combined += req.Volume;
				var made = new GwCombPosition
				{
					AccountID = accountId,
					ExchangeID = req.ExchangeID,
					InstrumentID = req.InstrumentID,
					CombStrategyID = req.CombStrategyID,
					CombPositionID = (++lastCombId).ToString(),
					HedgeType = req.HedgeType,
					Direction = req.Direction,
					Volume = req.Volume,
					TotalCombVolume = req.Volume,
					Legs = legs,
				};
				combPositions.Add(made);
				result = made.Copy();
				return GwError.None;
			}
		}

		/// <summary>
		/// Locks free shares of an underlying held long for covered calls, or unlocks locked ones
		/// (unlock). The underlying is found by its code. Keeps the granted order; returns its id.
		/// </summary>
		internal int Lock(string accountId, string instrumentId, bool unlock, int volume, out string lockId)
		{
			lockId = null;
			lock (sync)
			{
				if (volume <= 0) return GwError.BadVolume;
				var pos = positions.FirstOrDefault(p => p.AccountID == accountId && p.InstrumentID == instrumentId && p.Side == GwSide.Buy);
				if (pos == null || (unlock ? pos.Locked - CoveringShares(accountId, instrumentId) : pos.Free - PendingClose(accountId, Key(pos.ExchangeID, instrumentId), GwSide.Sell)) < volume) return GwError.NoLockVolume;
				pos.Locked += unlock ? -volume : volume;
				lockId = (++lastLockId).ToString();
				locks.Add(new GwLock { LockOrderSysID = lockId, AccountID = accountId, ExchangeID = pos.ExchangeID, InstrumentID = instrumentId, Unlock = unlock, Volume = volume, InsertDate = Today, InsertTime = Now });
				return GwError.None;
			}
		}

		internal int MaxVolume(string accountId, GwOrderRequest req)
		{
			lock (sync)
			{
				string key = Key(req.ExchangeID, req.InstrumentID);
				if (req.Offset == GwOffset.Close)
				{
					var held = FindPosition(accountId, req.ExchangeID, req.InstrumentID, Opposite(req.Side));
					return held == null ? 0 : Math.Max(0, held.Free - PendingClose(accountId, key, req.Side));
				}
				double price = req.Price;
				if (req.Market && quotes.TryGetValue(key, out var q))
					price = req.Side == GwSide.Buy ? (q.AskPrice > 0 ? q.AskPrice : q.LastPrice) : (q.BidPrice > 0 ? q.BidPrice : q.LastPrice);
				if (price <= 0 || !accounts.TryGetValue(accountId, out var account)) return 0;
				return (int)Math.Floor(account.Available / (price * Multiplier(key)));
			}
		}

		internal GwQuote LastQuote(string exchangeId, string instrumentId)
		{
			lock (sync) return quotes.TryGetValue(Key(exchangeId, instrumentId), out var q) ? q : null;
		}

		/// <summary>Sends a fill to the account's sessions, and the quote it moved to the quote sessions.</summary>
		internal void NotifyFill(GwOrder order, GwTrade trade)
		{
			List<TraderSession> owners;
			List<MdSession> listeners;
			GwQuote quote;
			lock (sync)
			{
				owners = traders.Where(t => t.AccountID == order.AccountID).ToList();
				listeners = mds.ToList();
				quote = quotes[Key(trade.ExchangeID, trade.InstrumentID)];
			}
			foreach (var t in owners) t.DeliverFill(order, trade);
			foreach (var md in listeners) md.Deliver(quote);
		}

		/// <summary>Volume that resting close orders of one side already claim.</summary>
		int PendingClose(string accountId, string key, GwSide side)
			=> orders.Where(o => o.Status == GwOrderStatus.Queued && o.Offset == GwOffset.Close && o.AccountID == accountId && o.Side == side && Key(o.ExchangeID, o.InstrumentID) == key).Sum(o => o.Volume - o.TradedVolume);

		static GwSide Opposite(GwSide side) => side == GwSide.Buy ? GwSide.Sell : GwSide.Buy;

		int Multiplier(string key) => instruments.TryGetValue(key, out var i) && i.VolumeMultiple > 0 ? i.VolumeMultiple : 1;

		GwPosition FindPosition(string accountId, string exchangeId, string instrumentId, GwSide side, bool covered = false)
			=> positions.FirstOrDefault(p => p.AccountID == accountId && p.ExchangeID == exchangeId && p.InstrumentID == instrumentId && p.Side == side && p.Covered == covered);

		void Cancel(GwOrder order, string message)
		{
			order.Status = GwOrderStatus.Cancelled;
			order.StatusMsg = message;
			if (order.Offset == GwOffset.Open)
			{
				accounts[order.AccountID].FrozenCash -= FrozenOf(order);
			}
		}

		double FrozenOf(GwOrder order)
		{
			if (order.Covered) return 0;
			double price = order.Price;
			if (order.Market)
			{
				var q = quotes[Key(order.ExchangeID, order.InstrumentID)];
				price = order.Side == GwSide.Buy ? (q.AskPrice > 0 ? q.AskPrice : q.LastPrice) : (q.BidPrice > 0 ? q.BidPrice : q.LastPrice);
			}
			return price * (order.Volume - order.TradedVolume) * Multiplier(Key(order.ExchangeID, order.InstrumentID));
		}

		/// <summary>Trades the whole order at the opposite side of the quote when the price crosses it.</summary>
		GwTrade TryFill(GwOrder order)
		{
			string key = Key(order.ExchangeID, order.InstrumentID);
			if (!quotes.TryGetValue(key, out var q)) return null;
			double px = order.Side == GwSide.Buy ? (q.AskPrice > 0 ? q.AskPrice : q.LastPrice) : (q.BidPrice > 0 ? q.BidPrice : q.LastPrice);
			if (px <= 0) return null;
			if (!order.Market && (order.Side == GwSide.Buy ? order.Price < px : order.Price > px)) return null;

			var account = accounts[order.AccountID];
			if (order.Offset == GwOffset.Open) account.FrozenCash -= FrozenOf(order);
			int volume = order.Volume - order.TradedVolume;
			int mult = Multiplier(key);
			var moved = q.Copy();
			moved.LastPrice = px;
			moved.Volume += volume;
			moved.UpdateTime = Now;
			quotes[key] = moved;
			if (order.Offset == GwOffset.Open)
			{
				var pos = FindPosition(order.AccountID, order.ExchangeID, order.InstrumentID, order.Side, order.Covered);
				if (pos == null)
				{
					pos = new GwPosition { AccountID = order.AccountID, ExchangeID = order.ExchangeID, InstrumentID = order.InstrumentID, Side = order.Side, Covered = order.Covered };
					positions.Add(pos);
				}
				pos.Volume += volume;
				pos.TodayVolume += volume;
				pos.OpenCost += px * volume * mult;
				// A covered short's premium is credited (its shares are locked, so it holds no margin).
				account.PositionCost += (order.Covered ? -1 : 1) * px * volume * mult;
			}
			else
			{
				var pos = FindPosition(order.AccountID, order.ExchangeID, order.InstrumentID, Opposite(order.Side), order.Covered);
				CloseCombined(order, volume);
				double released = pos.OpenCost / pos.Volume * volume;
				pos.Volume -= volume;
				pos.TodayVolume = Math.Min(pos.TodayVolume, pos.Volume);
				pos.OpenCost -= released;
				account.PositionCost -= (pos.Covered ? -1 : 1) * released;
				double value = px * volume * mult;
				account.CloseProfit += pos.Side == GwSide.Buy ? value - released : released - value;
			}
			order.TradedVolume = order.Volume;
			order.Status = GwOrderStatus.Filled;
			order.StatusMsg = "filled";
			var trade = new GwTrade
			{
				TradeID = (++lastTradeId).ToString(),
				OrderSysID = order.OrderSysID,
				OrderRef = order.OrderRef,
				SessionID = order.SessionID,
				AccountID = order.AccountID,
				ExchangeID = order.ExchangeID,
				InstrumentID = order.InstrumentID,
				Side = order.Side,
				Offset = order.Offset,
				Price = px,
				Volume = volume,
				TradeDate = Today,
				TradeTime = Now,
				Covered = order.Covered,
			};
			trades.Add(trade);
			return trade;
		}
	}
}
