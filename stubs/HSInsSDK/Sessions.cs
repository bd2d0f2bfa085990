// Stand-in for the native trading and market-data SDK behind the C++/CLI bridges (001, 002, 011): the vendor's native libraries and gateway cannot be had here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace HSInsSDK
{
	public interface IGwTraderListener
	{
		void OnConnected();
		void OnDisconnected(int reason);
		void OnRspLogin(GwLoginInfo info, int error, int requestId);
		void OnRspOrderInsert(GwOrderRequest request, GwOrder order, int error, int requestId);
		void OnRspOrderAction(GwOrder order, int error, int requestId);
		void OnRtnOrder(GwOrder order);
		void OnRtnTrade(GwTrade trade);
	}

	public interface IGwMdListener
	{
		void OnConnected();
		void OnDisconnected(int reason);
		void OnRspLogin(GwLoginInfo info, int error, int requestId);
		void OnRspSubscribe(string exchangeId, string instrumentId, int error, int requestId, bool isLast);
		void OnRspUnsubscribe(string exchangeId, string instrumentId, int error, int requestId, bool isLast);
		void OnRtnQuote(GwQuote quote);
	}

	/// <summary>
	/// What both APIs share: the front address, the connection and a callback thread, so that
	/// answers come back asynchronously and in order, as from the native SDK.
	/// </summary>
	public abstract class GwSession
	{
		readonly BlockingCollection<Action> callbacks = new BlockingCollection<Action>();
		Thread worker;
		protected SimGateway Gateway;

		public string Adapter { get; }
		public string WorkPath { get; }
		public string FrontAddress { get; private set; }
		public bool Connected => Gateway != null;
		public string AccountID { get; protected set; }
		public bool LoggedIn => AccountID != null;
		public int FrontID { get; } = 1;
		public int SessionID { get; protected set; }

		protected GwSession(string adapter, string workPath)
		{
			Adapter = adapter;
			WorkPath = workPath;
		}

		public void RegisterFront(string address) => FrontAddress = address;

		/// <summary>Connects to the registered front; the connect callback follows on the callback thread.</summary>
		public int Init()
		{
			if (string.IsNullOrEmpty(FrontAddress)) return GwError.NotConnected;
			if (worker == null)
			{
				worker = new Thread(() => { foreach (var action in callbacks.GetConsumingEnumerable()) action(); }) { IsBackground = true, Name = "gateway callbacks" };
				worker.Start();
			}
			Gateway = SimGateway.ForFront(FrontAddress);
			SessionID = Gateway.NewSessionId();
			Attach();
			Post(RaiseConnected);
			return GwError.None;
		}

		public void Release()
		{
			if (Gateway != null) Detach();
			Gateway = null;
			AccountID = null;
			callbacks.CompleteAdding();
		}

		public int TradingDay => SimGateway.Today;

		public static string ErrorMessage(int code) => GwError.Message(code);

		protected void Post(Action action)
		{
			if (!callbacks.IsAddingCompleted) callbacks.Add(action);
		}

		protected int CheckLogin() => !Connected ? GwError.NotConnected : (!LoggedIn ? GwError.NotLoggedIn : GwError.None);

		protected int DoLogin(string accountId, string password, out GwLoginInfo info)
		{
			info = null;
			int err = Gateway.Login(accountId, password);
			if (err == GwError.None)
			{
				AccountID = accountId ?? "";
				info = new GwLoginInfo { AccountID = AccountID, TradingDay = TradingDay, FrontID = FrontID, SessionID = SessionID, MaxOrderRef = "0" };
			}
			return err;
		}

		protected abstract void Attach();
		protected abstract void Detach();
		protected abstract void RaiseConnected();

		/// <summary>
		/// A request the gateway keeps no state for: it is answered on the callback thread with
		/// the login check's result.
		/// </summary>
		public int Request(Action<int> answer, bool needLogin = true)
		{
			if (!Connected) return GwError.NotConnected;
			int err = needLogin ? CheckLogin() : GwError.None;
			Post(() => answer(err));
			return GwError.None;
		}
	}

	public sealed partial class TraderSession : GwSession
	{
		IGwTraderListener listener;

		public TraderSession(string adapter, string workPath) : base(adapter, workPath) { }

		public void RegisterListener(IGwTraderListener l) => listener = l;

		protected override void Attach() => Gateway.Attach(this);
		protected override void Detach() => Gateway.Detach(this);
		protected override void RaiseConnected() => listener?.OnConnected();

		public int Login(string accountId, string password, int requestId)
		{
			if (!Connected) return GwError.NotConnected;
			int err = DoLogin(accountId, password, out var info);
			Post(() => listener?.OnRspLogin(info, err, requestId));
			return GwError.None;
		}

		public int Logout(Action<int> answer)
		{
			if (!Connected) return GwError.NotConnected;
			int err = CheckLogin();
			if (err == GwError.None) AccountID = null;
			Post(() => answer(err));
			return GwError.None;
		}

		public int ChangePassword(string oldPassword, string newPassword, Action<int> answer)
		{
			if (!Connected) return GwError.NotConnected;
			int err = CheckLogin();
			if (err == GwError.None) err = Gateway.ChangePassword(AccountID, oldPassword, newPassword);
			Post(() => answer(err));
			return GwError.None;
		}

		/// <summary>
		/// Sends an order. The answer is OnRspOrderInsert; an accepted order then comes as
		/// OnRtnOrder, and a fill as OnRtnTrade followed by the order's new state.
		/// </summary>
		public int InsertOrder(GwOrderRequest request, int requestId)
		{
			if (!Connected) return GwError.NotConnected;
			int err = CheckLogin();
			GwOrder accepted = null, after = null;
			GwTrade fill = null;
			if (err == GwError.None) err = Gateway.InsertOrder(this, request, out accepted, out after, out fill);
			Post(() =>
			{
				listener?.OnRspOrderInsert(request, accepted, err, requestId);
				if (accepted != null) listener?.OnRtnOrder(accepted);
			});
			if (fill != null) Gateway.NotifyFill(after, fill);
			else if (after != null) Post(() => listener?.OnRtnOrder(after));
			return GwError.None;
		}

		/// <summary>Cancels an order by system id, or by reference within a session (0: this one).</summary>
		public int CancelOrder(string orderSysId, string orderRef, int sessionId, int requestId)
		{
			if (!Connected) return GwError.NotConnected;
			int err = CheckLogin();
			GwOrder cancelled = null;
			if (err == GwError.None) err = Gateway.CancelOrder(AccountID, orderSysId, orderRef, sessionId == 0 ? SessionID : sessionId, out cancelled);
			Post(() =>
			{
				listener?.OnRspOrderAction(cancelled, err, requestId);
				if (cancelled != null) listener?.OnRtnOrder(cancelled);
			});
			return GwError.None;
		}

		/// <summary>Answers with the rows of the gateway's state of one kind (none for GwQuery.None).</summary>
		public int Query(GwQuery kind, string instrumentId, Action<IReadOnlyList<object>, int> answer)
		{
			if (!Connected) return GwError.NotConnected;
			int err = CheckLogin();
			IReadOnlyList<object> rows = err == GwError.None ? Gateway.Query(kind, AccountID, instrumentId) : new List<object>();
			Post(() => answer(rows, err));
			return GwError.None;
		}

		/// <summary>Combines or splits (see SimGateway.CombAction); answers with the combined position's new state.</summary>
		public int CombAction(GwCombRequest request, Action<GwCombPosition, int> answer)
		{
			if (!Connected) return GwError.NotConnected;
			int err = CheckLogin();
			GwCombPosition comb = null;
			if (err == GwError.None) err = Gateway.CombAction(AccountID, request, out comb);
			Post(() => answer(comb, err));
			return GwError.None;
		}

		/// <summary>Exercises a long option position (see SimGateway.Exercise); answers with the exercise's id.</summary>
		public int Exercise(string exchangeId, string instrumentId, int volume, Action<string, int> answer)
		{
			if (!Connected) return GwError.NotConnected;
			int err = CheckLogin();
			string id = null;
			if (err == GwError.None) err = Gateway.Exercise(AccountID, exchangeId, instrumentId, volume, out id);
			Post(() => answer(id, err));
			return GwError.None;
		}

		/// <summary>Locks or unlocks shares of an underlying (see SimGateway.Lock); answers with the lock's id.</summary>
		public int Lock(string instrumentId, bool unlock, int volume, Action<string, int> answer)
		{
			if (!Connected) return GwError.NotConnected;
			int err = CheckLogin();
			string id = null;
			if (err == GwError.None) err = Gateway.Lock(AccountID, instrumentId, unlock, volume, out id);
			Post(() => answer(id, err));
			return GwError.None;
		}

		/// <summary>Answers with the largest volume the account could order now (funds for opens, position for closes).</summary>
		public int QueryMaxVolume(GwOrderRequest request, Action<int, int> answer)
		{
			if (!Connected) return GwError.NotConnected;
			int err = CheckLogin();
			int volume = err == GwError.None ? Gateway.MaxVolume(AccountID, request) : 0;
			Post(() => answer(volume, err));
			return GwError.None;
		}

		internal void DeliverFill(GwOrder order, GwTrade trade)
		{
			Post(() =>
			{
				listener?.OnRtnTrade(trade);
				listener?.OnRtnOrder(order);
			});
		}
	}

	public sealed class MdSession : GwSession
	{
		/// <summary>As an exchange's snapshot cycle, the front sends each subscribed instrument's current quote again this often.</summary>
		const int SnapshotCycleMs = 3000;

		IGwMdListener listener;
		readonly HashSet<string> subscribed = new HashSet<string>();
		Timer snapshotCycle;

		public MdSession(string adapter, string workPath) : base(adapter, workPath) { }

		public void RegisterListener(IGwMdListener l) => listener = l;

		protected override void Attach() => Gateway.Attach(this);
		protected override void Detach()
		{
			// Waits for a cycle under way, so that nothing is posted once the session is released.
			using (var stopped = new ManualResetEvent(false))
			{
				if (snapshotCycle != null && snapshotCycle.Dispose(stopped)) stopped.WaitOne();
			}
			Gateway.Detach(this);
		}
		protected override void RaiseConnected() => listener?.OnConnected();

		public int Login(string accountId, string password, int requestId)
		{
			if (!Connected) return GwError.NotConnected;
			int err = DoLogin(accountId, password, out var info);
			Post(() => listener?.OnRspLogin(info, err, requestId));
			return GwError.None;
		}

		/// <summary>Subscribes instruments; each one with a quote already known gets it at once, and again every snapshot cycle.</summary>
		public int Subscribe(IList<(string ExchangeID, string InstrumentID)> items, int requestId)
		{
			if (!Connected) return GwError.NotConnected;
			lock (subscribed) snapshotCycle ??= new Timer(_ => SendSnapshots(), null, SnapshotCycleMs, SnapshotCycleMs);
			for (int i = 0; i < items.Count; i++)
			{
				var (exch, inst) = items[i];
				lock (subscribed) subscribed.Add((exch ?? "") + "|" + inst);
				bool last = i == items.Count - 1;
				var quote = Gateway.LastQuote(exch, inst);
				Post(() =>
				{
					listener?.OnRspSubscribe(exch, inst, GwError.None, requestId, last);
					if (quote != null) listener?.OnRtnQuote(quote);
				});
			}
			return GwError.None;
		}

		public int Unsubscribe(IList<(string ExchangeID, string InstrumentID)> items, int requestId)
		{
			if (!Connected) return GwError.NotConnected;
			for (int i = 0; i < items.Count; i++)
			{
				var (exch, inst) = items[i];
				lock (subscribed) subscribed.Remove((exch ?? "") + "|" + inst);
				bool last = i == items.Count - 1;
				Post(() => listener?.OnRspUnsubscribe(exch, inst, GwError.None, requestId, last));
			}
			return GwError.None;
		}

		/// <summary>Answers with the last quotes the gateway holds.</summary>
		public int Query(GwQuery kind, string instrumentId, Action<IReadOnlyList<object>, int> answer)
		{
			if (!Connected) return GwError.NotConnected;
			var rows = Gateway.Query(kind, AccountID, instrumentId);
			Post(() => answer(rows, GwError.None));
			return GwError.None;
		}

		void SendSnapshots()
		{
			var gateway = Gateway;
			string[] keys;
			lock (subscribed) keys = subscribed.ToArray();
			foreach (var key in keys)
			{
				int bar = key.IndexOf('|');
				var quote = gateway?.LastQuote(key.Substring(0, bar), key.Substring(bar + 1));
				if (quote != null) Post(() => listener?.OnRtnQuote(quote));
			}
		}

		internal void Deliver(GwQuote quote)
		{
			bool wanted;
			lock (subscribed) wanted = subscribed.Contains((quote.ExchangeID ?? "") + "|" + quote.InstrumentID);
			if (wanted) Post(() => listener?.OnRtnQuote(quote));
		}
	}
}
