// Stand-in for the native trading and market-data SDK behind the C++/CLI bridges (001, 002, 011): the vendor's native libraries and gateway cannot be had here.
using System.Collections.Generic;
using System.Linq;

namespace HSInsSDK
{
	/// <summary>A market maker's two-sided quote: a bid and an ask kept together under one number.</summary>
	public sealed class GwMmQuote
	{
		public string QuoteSysID;
		/// <summary>The client's reference; the quote's number when the client gave none.</summary>
		public string QuoteRef;
		public string AccountID;
		public string ExchangeID;
		public string InstrumentID;
		public string ForQuoteSysID;
		public double BidPrice;
		public int BidVolume;
		public sbyte BidOffset;
		public sbyte BidHedge;
		public string BidOrderRef;
		public double AskPrice;
		public int AskVolume;
		public sbyte AskOffset;
		public sbyte AskHedge;
		public string AskOrderRef;
		/// <summary>Queued while it stands, Cancelled once withdrawn.</summary>
		public GwOrderStatus Status;
		public int SessionID;
		public int InsertDate;
		public int InsertTime;

		internal GwMmQuote Copy() => (GwMmQuote)MemberwiseClone();
	}

	/// <summary>
	/// The accounts' market-maker quotes: those of the data file and those inserted, each under its
	/// own number; a quote is withdrawn by its number, or by its reference within the account.
	/// </summary>
	public sealed partial class SimGateway
	{
		readonly List<GwMmQuote> mmQuotes = new List<GwMmQuote>();
		int lastQuoteId;

		/// <summary>The quotes of an account of the data file (called while the gateway is built).</summary>
		void KeepQuotes(GatewayData.AccountData a)
		{
			foreach (var q in a.Quotes)
				mmQuotes.Add(NewQuote(new GwMmQuote { QuoteRef = q.QuoteRef, AccountID = a.AccountId, ExchangeID = q.ExchangeId, InstrumentID = q.Code, BidPrice = q.BidPrice, BidVolume = q.BidVolume, BidOffset = (sbyte)'1', AskPrice = q.AskPrice, AskVolume = q.AskVolume, AskOffset = (sbyte)'1' }));
		}

		GwMmQuote NewQuote(GwMmQuote q)
		{
			q.QuoteSysID = (++lastQuoteId).ToString();
			if (string.IsNullOrEmpty(q.QuoteRef)) q.QuoteRef = q.QuoteSysID;
			q.Status = GwOrderStatus.Queued;
			q.InsertDate = Today;
			q.InsertTime = Now;
			return q;
		}

		/// <summary>Keeps a new quote of a listed instrument, both sides with a volume and a price within the day's limits, the bid below the ask.</summary>
		public int InsertQuote(string accountId, int sessionId, GwMmQuote req, out GwMmQuote kept)
		{
			kept = null;
			lock (sync)
			{
				if (req.BidVolume <= 0 || req.AskVolume <= 0) return GwError.BadVolume;
				if (req.BidPrice <= 0 || req.AskPrice <= req.BidPrice) return GwError.BadPrice;
				string key = Key(req.ExchangeID, req.InstrumentID);
				if (!instruments.ContainsKey(key)) return GwError.NoInstrument;
				if (quotes.TryGetValue(key, out var q) && ((q.UpLimit > 0 && req.AskPrice > q.UpLimit + 1e-9) || (q.DownLimit > 0 && req.BidPrice < q.DownLimit - 1e-9)))
					return GwError.OutOfLimits;
				var quote = req.Copy();
				quote.AccountID = accountId;
				quote.SessionID = sessionId;
				mmQuotes.Add(NewQuote(quote));
				kept = quote.Copy();
				return GwError.None;
			}
		}

		/// <summary>Withdraws a standing quote of the account, found by its number, or else by its reference (and instrument, when named).</summary>
		public int CancelQuote(string accountId, string quoteSysId, string quoteRef, string instrumentId, out GwMmQuote cancelled)
		{
			cancelled = null;
			lock (sync)
			{
				var quote = mmQuotes.FirstOrDefault(q => q.AccountID == accountId && (!string.IsNullOrEmpty(quoteSysId) ? q.QuoteSysID == quoteSysId
					: !string.IsNullOrEmpty(quoteRef) && q.QuoteRef == quoteRef && (string.IsNullOrEmpty(instrumentId) || q.InstrumentID == instrumentId)));
				if (quote == null) return GwError.OrderNotFound;
				if (quote.Status != GwOrderStatus.Queued) return GwError.OrderFinished;
				quote.Status = GwOrderStatus.Cancelled;
				cancelled = quote.Copy();
				return GwError.None;
			}
		}

		/// <summary>The account's quotes, optionally of one instrument or one number.</summary>
		public List<GwMmQuote> AccountQuotes(string accountId, string instrumentId, string quoteSysId)
		{
			lock (sync)
			{
				return mmQuotes.Where(q => q.AccountID == accountId && (string.IsNullOrEmpty(instrumentId) || q.InstrumentID == instrumentId)
					&& (string.IsNullOrEmpty(quoteSysId) || q.QuoteSysID == quoteSysId)).Select(q => q.Copy()).ToList();
			}
		}
	}
}
