// Stand-in for the native trading and market-data SDK behind the C++/CLI bridges (001, 002, 011): the vendor's native libraries and gateway cannot be had here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace HSInsSDK
{
	/// <summary>A bank linked to an account.</summary>
	public sealed class GwBank
	{
		public string AccountID;
		public string BankID;
		public string BankName;
		public string BankAccount;
		internal string Password;
	}

	/// <summary>A bank transfer (In: bank to account) or a speed transfer (BankID empty; In: back from the speed counter).</summary>
	public sealed class GwTransfer
	{
		public int SerialID;
		public string AccountID;
		public string BankID;
		public string BankName;
		public string BusinessName;
		public bool In;
		public double Amount;
		public double PostBalance;
		public int Date;
		public int Time;
	}

	/// <summary>
	/// The gateway's banks, bank and speed transfers, the previous trading day's trades (from the
	/// data file), the history queries and the settlement bill.
	/// </summary>
	public sealed partial class SimGateway
	{
		readonly List<GwBank> banks = new List<GwBank>();
		readonly List<GwTransfer> transfers = new List<GwTransfer>();
		readonly List<GwTrade> pastTrades = new List<GwTrade>();
		readonly Dictionary<string, double> speedFunds = new Dictionary<string, double>();
		readonly HashSet<string> billConfirmed = new HashSet<string>();
		readonly Dictionary<string, double> startFunds = new Dictionary<string, double>();
		int lastTransferId;

		/// <summary>The weekday before today (the trading calendar has no holidays).</summary>
		public static int PreTradingDay
		{
			get
			{
				var day = DateTime.Today.AddDays(-1);
				while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday) day = day.AddDays(-1);
				return int.Parse(day.ToString("yyyyMMdd"));
			}
		}

		void LoadBanksAndPastTrades(GatewayData.AccountData a)
		{
			startFunds[a.AccountId] = a.Funds;
			foreach (var b in a.Banks)
				banks.Add(new GwBank { AccountID = a.AccountId, BankID = b.BankId, BankName = b.BankName, BankAccount = b.BankAccount, Password = b.BankPassword });
			foreach (var t in a.PreviousDayTrades)
				pastTrades.Add(new GwTrade
				{
					TradeID = "P" + (pastTrades.Count + 1), OrderSysID = "P" + (pastTrades.Count + 1), AccountID = a.AccountId, ExchangeID = t.ExchangeId, InstrumentID = t.Code,
					Side = t.Side == "sell" ? GwSide.Sell : GwSide.Buy, Offset = t.Offset == "close" ? GwOffset.Close : GwOffset.Open,
					Price = t.Price, Volume = t.Volume, TradeDate = PreTradingDay, TradeTime = t.Time,
				});
		}

		internal bool BillConfirmed(string accountId) { lock (sync) return billConfirmed.Contains(accountId ?? ""); }

		internal void ConfirmBill(string accountId) { lock (sync) billConfirmed.Add(accountId ?? ""); }

		internal List<GwBank> Banks(string accountId, string bankId)
		{
			lock (sync) return banks.Where(b => b.AccountID == accountId && (string.IsNullOrEmpty(bankId) || b.BankID == bankId)).ToList();
		}

		internal List<GwTransfer> Transfers(string accountId, bool bank, int serialId = 0)
		{
			lock (sync) return transfers.Where(t => t.AccountID == accountId && !string.IsNullOrEmpty(t.BankID) == bank && (serialId == 0 || t.SerialID == serialId)).ToList();
		}

		/// <summary>All money moved in or out of the account (bank and speed transfers).</summary>
		internal List<GwTransfer> FundFlow(string accountId)
		{
			lock (sync) return transfers.Where(t => t.AccountID == accountId).ToList();
		}

		/// <summary>
		/// Moves money between the account and one of its banks ('1' bank to account, '2' back),
		/// after checking the account's password and the bank's. Returns the transfer's serial.
		/// </summary>
		internal int BankTransfer(string accountId, string bankId, bool toAccount, double amount, string fundPassword, string bankPassword, out int serialId)
		{
			serialId = 0;
			lock (sync)
			{
				var bank = banks.FirstOrDefault(b => b.AccountID == accountId && b.BankID == bankId);
				if (bank == null) return GwError.NoAccount;
				var account = accounts[accountId];
				if (account.Password != (fundPassword ?? "") || bank.Password != (bankPassword ?? "")) return GwError.BadPassword;
				if (amount <= 0) return GwError.BadVolume;
				if (!toAccount && account.Available + 1e-9 < amount) return GwError.NoFunds;
				account.TransferCash += toAccount ? amount : -amount;
				serialId = AddTransfer(account, bank, toAccount ? "bank to account" : "account to bank", toAccount, amount);
				return GwError.None;
			}
		}

		/// <summary>
		/// Moves money to the speed counter ('0', out of the account's available funds) or back
		/// ('1', out of what the speed counter holds for the account). Returns the transfer's serial.
		/// </summary>
		internal int SpeedTransfer(string accountId, bool toSpeed, double amount, out int serialId)
		{
			serialId = 0;
			lock (sync)
			{
				if (amount <= 0) return GwError.BadVolume;
				var account = accounts[accountId];
				speedFunds.TryGetValue(accountId, out double speed);
				if (toSpeed ? account.Available + 1e-9 < amount : speed + 1e-9 < amount) return GwError.NoFunds;
				speedFunds[accountId] = speed + (toSpeed ? amount : -amount);
				account.TransferCash += toSpeed ? -amount : amount;
				serialId = AddTransfer(account, null, toSpeed ? "to speed counter" : "from speed counter", !toSpeed, amount);
				return GwError.None;
			}
		}

		int AddTransfer(GwAccount account, GwBank bank, string name, bool inward, double amount)
		{
			var t = new GwTransfer
			{
				SerialID = ++lastTransferId, AccountID = account.AccountID, BankID = bank?.BankID ?? "", BankName = bank?.BankName ?? "", BusinessName = name,
				In = inward, Amount = amount, PostBalance = account.Balance, Date = Today, Time = Now,
			};
			transfers.Add(t);
			return t.SerialID;
		}

		static bool InDates(int date, int begin, int end) => (begin <= 0 || date >= begin) && (end <= 0 || date <= end);

		/// <summary>The account's orders inserted between the dates (0: open), yyyymmdd.</summary>
		internal List<GwOrder> HistoryOrders(string accountId, int begin, int end)
		{
			lock (sync) return orders.Where(o => o.AccountID == accountId && InDates(o.InsertDate, begin, end)).Select(o => o.Copy()).ToList();
		}

		/// <summary>The account's trades between the dates, the previous day's from the data file first.</summary>
		internal List<GwTrade> HistoryTrades(string accountId, string instrumentId, int begin, int end)
		{
			lock (sync) return pastTrades.Concat(trades).Where(t => t.AccountID == accountId && (string.IsNullOrEmpty(instrumentId) || t.InstrumentID == instrumentId) && InDates(t.TradeDate, begin, end)).ToList();
		}

		internal List<GwTransfer> HistoryTransfers(string accountId, int begin, int end)
		{
			lock (sync) return transfers.Where(t => t.AccountID == accountId && !string.IsNullOrEmpty(t.BankID) && InDates(t.Date, begin, end)).ToList();
		}

		internal GwInstrument Instrument(string exchangeId, string instrumentId)
		{
			lock (sync) return instruments.TryGetValue(Key(exchangeId, instrumentId), out var i) ? i : null;
		}

		/// <summary>A trade's cash: paid for an opening buy, received for a closing sell (price × volume × multiplier).</summary>
		internal double TradeValue(GwTrade t)
		{
			lock (sync) return t.Price * t.Volume * Multiplier(Key(t.ExchangeID, t.InstrumentID));
		}

		/// <summary>
		/// The settlement bill of each settled day (before today) between the dates for which the
		/// gateway holds the account's state: the previous trading day, with its trades and the
		/// funds it closed with. None when the range holds no such day.
		/// </summary>
		internal string Bill(string accountId, int begin, int end)
		{
			int day = PreTradingDay;
			if (!InDates(day, begin, end)) return null;
			lock (sync)
			{
				if (!accounts.TryGetValue(accountId ?? "", out var account)) return null;
				var dayTrades = pastTrades.Where(t => t.AccountID == accountId).ToList();
				double cash = startFunds[accountId], held = account.PreBalance - cash;
				double flow = dayTrades.Sum(t => (t.Side == GwSide.Buy ? -1 : 1) * t.Price * t.Volume * Multiplier(Key(t.ExchangeID, t.InstrumentID)));
				var text = new StringBuilder();
				text.AppendLine("Settlement bill   account " + accountId + "   trading day " + day);
				text.AppendLine();
				text.AppendLine("Funds");
				text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  Balance b/f      {0,15:F2}", cash - flow));
				text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  Premium paid/rcv {0,15:F2}", flow));
				text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  Cash c/f         {0,15:F2}", cash));
				text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  Position cost    {0,15:F2}", held));
				text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  Balance c/f      {0,15:F2}", account.PreBalance));
				text.AppendLine();
				text.AppendLine("Trades");
				text.AppendLine("  Time     Exchange Instrument  B/S  O/C      Volume        Price           Amount");
				foreach (var t in dayTrades)
					text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0:D6}   {1,-8} {2,-10}  {3,-3}  {4,-5} {5,9} {6,12:F4} {7,16:F2}", t.TradeTime, t.ExchangeID, t.InstrumentID,
						t.Side == GwSide.Buy ? "B" : "S", t.Offset == GwOffset.Open ? "O" : "C", t.Volume, t.Price, t.Price * t.Volume * Multiplier(Key(t.ExchangeID, t.InstrumentID))));
				text.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} trade(s)", dayTrades.Count));
				return text.ToString();
			}
		}
	}

	public sealed partial class TraderSession
	{
		/// <summary>Runs work for the logged-in account and answers with its result on the callback thread.</summary>
		int Run<T>(Func<string, (int, T)> work, Action<T, int> answer)
		{
			if (!Connected) return GwError.NotConnected;
			int err = CheckLogin();
			T result = default;
			if (err == GwError.None) (err, result) = work(AccountID);
			Post(() => answer(result, err));
			return GwError.None;
		}

		public int QueryBanks(string bankId, Action<List<GwBank>, int> answer) => Run(a => (GwError.None, Gateway.Banks(a, bankId)), answer);
		public int QueryTransfers(int serialId, Action<List<GwTransfer>, int> answer) => Run(a => (GwError.None, Gateway.Transfers(a, true, serialId)), answer);
		public int QueryFundFlow(Action<List<GwTransfer>, int> answer) => Run(a => (GwError.None, Gateway.FundFlow(a)), answer);

		/// <summary>Checks the bank's password: the balance query answers with the account's last bank transfer's serial.</summary>
		public int QueryBankBalance(string bankId, string fundPassword, string bankPassword, Action<int, int> answer)
			=> Run(a =>
			{
				var bank = Gateway.Banks(a, bankId).FirstOrDefault();
				if (bank == null) return (GwError.NoAccount, 0);
				if (bank.Password != (bankPassword ?? "") || Gateway.Login(a, fundPassword) != GwError.None) return (GwError.BadPassword, 0);
				return (GwError.None, Gateway.Transfers(a, true).Select(t => t.SerialID).LastOrDefault());
			}, answer);

		public int BankTransfer(string bankId, bool toAccount, double amount, string fundPassword, string bankPassword, Action<int, int> answer)
			=> Run(a => (Gateway.BankTransfer(a, bankId, toAccount, amount, fundPassword, bankPassword, out int id), id), answer);

		public int SpeedTransfer(bool toSpeed, double amount, Action<int, int> answer)
			=> Run(a => (Gateway.SpeedTransfer(a, toSpeed, amount, out int id), id), answer);

		public int HistoryOrders(int begin, int end, Action<List<GwOrder>, int> answer) => Run(a => (GwError.None, Gateway.HistoryOrders(a, begin, end)), answer);
		public int HistoryTrades(string instrumentId, int begin, int end, Action<List<GwTrade>, int> answer) => Run(a => (GwError.None, Gateway.HistoryTrades(a, instrumentId, begin, end)), answer);
		public int HistoryTransfers(int begin, int end, Action<List<GwTransfer>, int> answer) => Run(a => (GwError.None, Gateway.HistoryTransfers(a, begin, end)), answer);

		/// <summary>The instrument of a trade and the trade's cash, for delivery rows.</summary>
		public GwInstrument Instrument(string exchangeId, string instrumentId) => Gateway?.Instrument(exchangeId, instrumentId);
		public double TradeValue(GwTrade trade) => Gateway?.TradeValue(trade) ?? 0;

		public int Bill(int begin, int end, Action<string, int> answer) => Run(a => (GwError.None, Gateway.Bill(a, begin, end)), answer);

		/// <summary>Confirms the account's bill; the answer tells whether it is confirmed.</summary>
		public int ConfirmBill(Action<bool, int> answer) => Run(a => { Gateway.ConfirmBill(a); return (GwError.None, Gateway.BillConfirmed(a)); }, answer);
	}
}
