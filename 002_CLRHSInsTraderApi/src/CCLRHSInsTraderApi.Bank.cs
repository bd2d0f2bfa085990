/*
 * Answers bank, transfer, fund-flow, history and bill requests by calling the gateway session and
 * converting each gateway row into the SDK's field record before handing it to the SPI. Row lists
 * go through Reply, which makes one callback per row and flags the last; single results call the
 * SPI once with the last flag true. Each request method returns the session's code, or Closed when
 * there is no session.
 */
using System;
using System.Collections.Generic;
using HSInsSDK;

namespace CLRHSInsTraderApi
{
	/// <summary>
	/// Banks, bank and speed transfers, fund flow, history and the settlement bill, answered from
	/// the gateway's state.
	/// </summary>
	public partial class CCLRHSInsTraderApi
	{
		// Transfer status '2' done, source '0' the client; currency '0' RMB; bill confirm '1' confirmed, '0' not.
		const sbyte TransferDone = (sbyte)'2', ClientSource = (sbyte)'0', Rmb = (sbyte)'0', Confirmed = (sbyte)'1', NotConfirmed = (sbyte)'0';
		// Bank transfer '1' bank to account; speed transfer '0' to the speed counter.
		const sbyte BankToAccount = (sbyte)'1', ToSpeed = (sbyte)'0';

		/// <summary>One reply per row (one empty reply when none), the last one flagged.</summary>
		void Reply<TRow, T>(IReadOnlyList<TRow> rows, Func<TRow, T> convert, int err, int id, Action<T, CSHSInsRspInfoField, int, bool> rsp) where T : class
		{
			// A null or empty list still gives one callback with a null record, so the client gets
			// the error info and the end of the answer.
			if (rows == null || rows.Count == 0) { rsp(null, RspInfo(err), id, true); return; }
			// With three rows only the third call has the last flag true; every row carries the
			// same error info.
			for (int i = 0; i < rows.Count; i++) rsp(convert(rows[i]), RspInfo(err), id, i == rows.Count - 1);
		}

		static CSHSInsRspQueryBankAccountField ToBankAccount(GwBank b) => new CSHSInsRspQueryBankAccountField
		{
			AccountID = b.AccountID,
			BankID = b.BankID,
			BankName = b.BankName,
			BankAccountID = b.BankAccount,
			CurrencyID = Rmb,
		};

		static CSHSInsTransferField ToTransfer(GwTransfer t) => new CSHSInsTransferField
		{
			AccountID = t.AccountID,
			TransferSerialID = t.SerialID,
			BankID = t.BankID,
			BankName = t.BankName,
			BusinessName = t.BusinessName,
			OccurBalance = t.In ? t.Amount : -t.Amount,
			PostBalance = t.PostBalance,
			TransferTime = t.Time,
			TransferStatus = TransferDone,
			TransferSource = ClientSource,
			CurrencyID = Rmb,
			OrderSourceDate = t.Date,
			TradingDay = t.Date,
		};

		static CSHSInsRspQryFundFlowField ToFundFlow(GwTransfer t) => new CSHSInsRspQryFundFlowField
		{
			AccountID = t.AccountID,
			FundSerialID = t.SerialID,
			TradingDay = t.Date,
			CurrDate = t.Date,
			CurrTime = t.Time,
			BusinessName = t.BusinessName,
			OccurBalance = t.In ? t.Amount : -t.Amount,
			PostBalance = t.PostBalance,
			CurrencyID = Rmb,
			Remarks = t.BankName,
		};

		// The history's record carries the transfer's members of the same name (all but the balance after it).
		static CSHSInsRspQryHisTransferField ToHisTransfer(GwTransfer t) => Echo<CSHSInsRspQryHisTransferField>(ToTransfer(t));

		static CSHSInsRspQryHisOrderField ToHisOrder(GwOrder o)
		{
			var rsp = Echo<CSHSInsRspQryHisOrderField>(ToOrder(o));
			// The price counts as the trade price only once something has traded; an unfilled
			// order shows 0.
			rsp.TradePrice = o.TradedVolume > 0 ? o.Price : 0;
			return rsp;
		}

		static CSHSInsRspQryHisTradeField ToHisTrade(GwTrade t)
		{
			var rsp = Echo<CSHSInsRspQryHisTradeField>(ToTrade(t));
			// Each trade stands as its own fully filled order, with order and traded volume both
			// equal to the trade's volume.
			rsp.TotalTradeVolume = t.Volume;
			rsp.OrderVolume = t.Volume;
			rsp.OrderStatus = Filled;
			return rsp;
		}

		CSHSInsRspQryHisDeliverField ToHisDeliver(GwTrade t)
		{
			var rsp = Echo<CSHSInsRspQryHisDeliverField>(ToTrade(t));
			// The lookup may give null, which leaves name and underlying null.
			var instrument = session?.Instrument(t.ExchangeID, t.InstrumentID);
			rsp.InstrumentName = instrument?.InstrumentName;
			rsp.UnderlyingInstrID = instrument?.UnderlyingID;
			// Buy with Open gives "buy open"; any side other than Buy reads "sell", any offset
			// other than Open reads "close".
			rsp.BusinessName = (t.Side == GwSide.Buy ? "buy " : "sell ") + (t.Offset == GwOffset.Open ? "open" : "close");
			rsp.TradeBalance = session?.TradeValue(t) ?? 0;
			rsp.ReportTime = t.TradeTime;
			return rsp;
		}

		int QueryBillContent(CSHSInsReqQryBillContentField req, int id)
			=> session?.Bill(req.BeginDate, req.EndDate, (bill, err) =>
				Reply(bill == null ? new string[0] : new[] { bill }, b => new CSHSInsRspQryBillContentField { AccountID = session?.AccountID, BillContent = b }, err, id, (r, i, n, l) => Spi?.OnRspQryBillContent(r, i, n, l))) ?? Closed;

		int ConfirmBill(int id)
			=> session?.ConfirmBill((confirmed, err) => Spi?.OnRspBillConfirm(new CSHSInsRspBillConfirmField
			{
				AccountID = session?.AccountID,
				BillConfirmStatus = confirmed ? Confirmed : NotConfirmed,
				ConfirmDate = SimGateway.Today,
				ConfirmTime = int.Parse(DateTime.Now.ToString("HHmmss")),
			}, RspInfo(err), id, true)) ?? Closed;

		int Transfer(CSHSInsReqTransferField req, int id)
			=> session?.BankTransfer(req.BankID, req.TransferType == BankToAccount, req.OccurBalance, req.FundPassword, req.BankPassword, (serial, err) =>
			{
				// The answer copies the request, then overwrites the account and the serial.
				var rsp = Echo<CSHSInsRspTransferField>(req);
				rsp.AccountID = session?.AccountID;
				rsp.TransferSerialID = serial;
				Spi?.OnRspTransfer(rsp, RspInfo(err), id, true);
			}) ?? Closed;

		int FundTrans(CSHSInsReqFundTransField req, int id)
			=> session?.SpeedTransfer(req.TransDirection == ToSpeed, req.OccurBalance, (serial, err) =>
				Spi?.OnRspFundTrans(new CSHSInsRspFundTransField { FundTransSerialID = serial }, RspInfo(err), id, true)) ?? Closed;
	}
}
