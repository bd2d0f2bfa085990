/*
 * Serves the account's market-maker quotes from the gateway object of the session's front. Each
 * request runs through OnGateway on the session's callback thread after the login check. Each
 * handler answers even when the check failed, then with a null gateway and the check's error.
 * Replies and query rows build the bid and ask order ids the same way, so an inserted quote and
 * its later query row carry matching ids.
 */
using System;
using HSInsSDK;

namespace CLRHSInsTraderApi
{
	/// <summary>The account's market-maker quotes, kept by the gateway: the query lists them, an insert adds one, an action withdraws one.</summary>
	public partial class CCLRHSInsTraderApi
	{
		/// <summary>
		/// A request on what the gateway keeps for the account: the work runs on the session's
		/// callback thread with the gateway, the session and the login check's error (the gateway
		/// is null when the check failed).
		/// </summary>
		int OnGateway(Action<SimGateway, TraderSession, int> work)
		{
			// The session is copied into a local, so the callback keeps this session even if
			// ReleaseApi clears the field; with no session the request returns Closed and the work
			// never runs.
			var s = session;
			// The gateway is looked up by the session's front address only when the login check
			// passed; otherwise the work gets null plus the check's error.
			return s?.Request(err => work(err == GwError.None ? SimGateway.ForFront(s.FrontAddress) : null, s, err)) ?? Closed;
		}

		/// <summary>
		/// When the login check failed, gw?. hands Reply null rows together with that check's
		/// error.
		/// </summary>
		int QryQuotes(CSHSInsReqQryQuoteField req, int nRequestID)
			=> OnGateway((gw, s, err) => Reply(gw?.AccountQuotes(s.AccountID, req.InstrumentID, req.QuoteSysID), ToQuote, err, nRequestID, (r, i, n, l) => Spi?.OnRspQryQuote(r, i, n, l)));

		int InsertQuote(CSHSInsReqQuoteInsertField req, int nRequestID)
			=> OnGateway((gw, s, err) =>
			{
				// kept stays null when the login check failed; otherwise it is what the gateway
				// hands back.
				GwMmQuote kept = null;
				if (gw != null)
				{
					// err is replaced by the gateway's own result, so the reply reports the
					// insert's error, not the login check's.
					err = gw.InsertQuote(s.AccountID, s.SessionID, new GwMmQuote
					{
						QuoteRef = req.QuoteRef, ExchangeID = req.ExchangeID, InstrumentID = req.InstrumentID, ForQuoteSysID = req.ForQuoteSysID,
						BidPrice = req.BidOrderPrice, BidVolume = req.BidOrderVolume, BidOffset = req.BidOffsetFlag, BidHedge = req.BidHedgeType, BidOrderRef = req.BidOrderRef,
						AskPrice = req.AskOrderPrice, AskVolume = req.AskOrderVolume, AskOffset = req.AskOffsetFlag, AskHedge = req.AskHedgeType, AskOrderRef = req.AskOrderRef,
					}, out kept);
				}
				var rsp = Echo<CSHSInsRspQuoteInsertField>(req);
				rsp.AccountID = s.AccountID;
				// The status follows only whether a quote came back, not err.
				rsp.OrderStatus = kept == null ? Rejected : Reported;
				if (kept != null)
				{
					rsp.QuoteSysID = kept.QuoteSysID;
					rsp.QuoteBrokerID = kept.QuoteSysID;
					rsp.QuoteRef = kept.QuoteRef;
					// Leg ids are the quote id plus B or S: quote Q7 gives Q7B and Q7S, as ToQuote
					// builds them.
					rsp.BidOrderSysID = kept.QuoteSysID + "B";
					rsp.AskOrderSysID = kept.QuoteSysID + "S";
					rsp.SessionID = kept.SessionID;
					rsp.InsertTime = kept.InsertTime;
				}
				Spi?.OnRspQuoteInsert(rsp, RspInfo(err), nRequestID, true);
			});

		int CancelQuote(CSHSInsReqQuoteActionField req, int nRequestID)
			=> OnGateway((gw, s, err) =>
			{
				GwMmQuote cancelled = null;
				if (gw != null) err = gw.CancelQuote(s.AccountID, req.QuoteSysID, req.QuoteRef, req.InstrumentID, out cancelled);
				var rsp = Echo<CSHSInsRspQuoteActionField>(req);
				rsp.AccountID = s.AccountID;
				// Without a cancelled quote the reply holds only the echoed request values and the
				// account; no status is set here.
				if (cancelled != null)
				{
					rsp.QuoteSysID = cancelled.QuoteSysID;
					rsp.QuoteRef = cancelled.QuoteRef;
					rsp.SessionID = cancelled.SessionID;
					rsp.InsertTime = cancelled.InsertTime;
					rsp.OrderStatus = Cancelled;
				}
				Spi?.OnRspQuoteAction(rsp, RspInfo(err), nRequestID, true);
			});

		static CSHSInsQuoteField ToQuote(GwMmQuote q) => new CSHSInsQuoteField
		{
			AccountID = q.AccountID,
			ExchangeID = q.ExchangeID,
			InstrumentID = q.InstrumentID,
			QuoteSysID = q.QuoteSysID,
			QuoteBrokerID = q.QuoteSysID,
			QuoteRef = q.QuoteRef,
			ForQuoteSysID = q.ForQuoteSysID,
			OrderStatus = Status(q.Status),
			BidOffsetFlag = q.BidOffset,
			BidHedgeType = q.BidHedge,
			BidOrderPrice = q.BidPrice,
			BidOrderVolume = q.BidVolume,
			BidOrderRef = q.BidOrderRef,
			BidOrderSysID = q.QuoteSysID + "B",
			BidBrokerOrderID = q.QuoteSysID + "B",
			AskOffsetFlag = q.AskOffset,
			AskHedgeType = q.AskHedge,
			AskOrderPrice = q.AskPrice,
			AskOrderVolume = q.AskVolume,
			AskOrderRef = q.AskOrderRef,
			AskOrderSysID = q.QuoteSysID + "S",
			AskBrokerOrderID = q.QuoteSysID + "S",
			SessionID = q.SessionID,
			TradingDay = q.InsertDate,
			InsertDate = q.InsertDate,
			InsertTime = q.InsertTime,
		};
	}
}
