/*
 * Runs futures account and contract queries (fund, orders, trades, holdings, holding details,
 * main-account fund, contract info and combination contracts). Each method builds a request object
 * from the caller's fields plus the session's credentials in User, and hands it to a RequestHelper
 * executed over T2Comm. A per-record delegate turns each response into the platform's response
 * type and passes it to the caller with an end flag. For paged queries, the last record of a page
 * can carry a PositionStr; the caller's req is then updated with it and re-queued through
 * PagingData with the current method. The end flag is also cleared, so the caller sees that more
 * records follow.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.VELMENIA.Request;
using Prironor.Api.Ufx.VELMENIA.Response;
using Prironor.Api.Ufx.T2Conn;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;

/// <summary>
/// Overrides the query methods of the base trade API and uses its inherited User, T2Comm,
/// _positionStrDictionary, CodeCount and CombiCodeCount members.
/// </summary>
internal class FuturesQueryService : TradeGateway.UfxVelmeniaTradeApi
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public FuturesQueryService(UserBase user, ServerConfig config)
		: base(user, config)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
	{
		// Fund query without paging: the response's isEnd is forwarded as is. BranchNo in the
		// result comes from the session user, not from the response.
		return new RequestHelper<Req8020011, Rsp8020011>(new Req8020011
		{
			RequestID = req.RequestID,
			MoneyType = req.MoneyType,
			TraderId = req.TraderId,
			TraderAccount = req.TradeUnit,
			OperatorNo = User.OperatorNo,
			OpBranchNo = User.OpBranchNo,
			OpEntrustWay = User.OpEntrustWay,
			OpStation = User.FrontAddress,
			BranchNo = User.BranchNo,
			Password = User.Password,
			UserToken = User.UserToken
		}, delegate(object obj, bool isEnd)
		{
			// The delegate receives an untyped object, and every field read below assumes it is an
			// Rsp8020011.
			Rsp8020011 rsp = obj as Rsp8020011;
			RspFutuQryFund result = new RspFutuQryFund
			{
				RequestID = rsp.RequestID,
				ErrorNo = rsp.ErrorNo,
				ErrorInfo = rsp.ErrorInfo,
				TraderId = rsp.TraderId,
				FundAccount = rsp.TraderAccount,
				MoneyType = rsp.MoneyType,
				CurrentBalance = rsp.CurrentBalance,
				EnableBalance = rsp.EnableBalance,
				FrozenBalance = rsp.FrozenBalance,
				UnfrozenBalance = rsp.UnfrozenBalance,
				EntrustBalance = rsp.EntrustBalance,
				HoldIncome = rsp.HoldIncome,
				HoldIncomeFloat = rsp.HoldIncomeFloat,
				BeginEquityBalance = rsp.BeginEquityBalance,
				EquityBalance = rsp.EquityBalance,
				DropIncome = rsp.DropIncome,
				DropIncomeFloat = rsp.DropIncomeFloat,
				BusinessFare = rsp.BusinessFare,
				HoldMargin = rsp.HoldMargin,
				ClientRiskRate = rsp.ClientRiskRate,
				BranchNo = User.BranchNo
			};
			// Invoked without a null check, so callers must pass a non-null callback here.
			callback.Invoke(result, isEnd);
		}).Execute(T2Comm);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
	{
		// Captures this method so PagingData can re-run QryOrder for the next page; NoInlining
		// keeps this frame from being merged into the caller, so GetMethod returns QryOrder
		// itself.
		MethodBase method = new StackFrame(0).GetMethod();
		Req8020012 treq = new Req8020012();
		treq.RequestID = req.RequestID;
		treq.UserToken = User.UserToken;
		treq.OpBranchNo = User.OpBranchNo;
		treq.OpEntrustWay = User.OpEntrustWay;
		treq.BranchNo = User.BranchNo;
		treq.OperatorNo = User.OperatorNo;
		treq.Password = User.Password;
		treq.TraderId = req.TraderId;
		treq.TraderAccount = req.TradeUnit;
		treq.ExchangeType = req.ExchangeType;
		treq.FutuCode = req.Code;
		treq.EnEntrustStatus = req.EnEntrustStatus;
		treq.SortDirection = req.QueryDirection;
		treq.EntrustNo = req.EntrustNo;
		treq.EntrustType = req.EntrustType;
		// A RequestNum of 0 becomes a page size of 1000, which is also the threshold the delegate
		// compares its record count against.
		treq.RequestNum = ((req.RequestNum == 0) ? 1000 : req.RequestNum);
		treq.PositionStr = req.PositionStr;
		treq.DirectNo = req.DirectNo;
		treq.EntrustSerialNo = req.SerialNo;
		treq.RetransType = req.RetransType;
		treq.ArbitCode = req.ArbitCode;
		treq.PtcombiNo = req.CombiNo;
		treq.WeaveType = req.WeaveType;
		treq.InitDate = req.InitDate;
		// Captured by the delegate and incremented once per record of this call only. A re-queued
		// call creates a fresh counter starting at 0.
		int recordCount = 0;
		return new RequestHelper<Req8020012, Rsp8020012>(treq, delegate(object obj, bool isEnd)
		{
			Rsp8020012 rsp = obj as Rsp8020012;
			bool flag = isEnd;
			int num = recordCount;
			recordCount = num + 1;
			// Another page is requested only when all three hold: this is the page's last record,
			// the server returned a position, and the page was full. With RequestNum 1000, the
			// 1000th record arriving with isEnd and PositionStr "P" re-queues req with "P". A
			// final page of 600 records ends the query even if it carries a position.
			if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr) && recordCount >= treq.RequestNum)
			{
				flag = false;
				// Mutates the caller's req object, so the re-queued call continues from the
				// server's position.
				req.PositionStr = rsp.PositionStr;
				Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
			}
			RspQryOrder rspQryOrder = new RspQryOrder();
			rspQryOrder.UserInfo = User;
			rspQryOrder.EntrustNo = rsp.EntrustNo;
			rspQryOrder.EntrustTime = rsp.EntrustTime;
			rspQryOrder.EntrustStatus = rsp.EntrustStatus;
			// The arbitrage code is reported when the server returns a non-blank one; otherwise
			// the single-contract code is used.
			rspQryOrder.EntrustCode = (string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.FutuCode : rsp.ArbitCode);
			rspQryOrder.CodeName = string.Empty;
			rspQryOrder.ExchangeType = rsp.ExchangeType;
			rspQryOrder.EntrustBs = rsp.EntrustBs;
			rspQryOrder.EntrustKp = rsp.FuturesDirection;
			rspQryOrder.EntrustPrice = rsp.FutuEntrustPrice;
			rspQryOrder.BusinessAmount = rsp.BusinessAmount;
			rspQryOrder.EntrustAmount = rsp.EntrustAmount;
			// Remaining open quantity: 10 entrusted, 3 filled and 2 withdrawn leave 5.
			rspQryOrder.GuadanAmount = rsp.EntrustAmount - rsp.BusinessAmount - rsp.WithdrawAmount;
			rspQryOrder.WithdrawAmount = rsp.WithdrawAmount;
			rspQryOrder.Hedge = rsp.HedgeType;
			rspQryOrder.ErrorMessage = rsp.PtErrorMsg;
			rspQryOrder.ErrorNo = rsp.ErrorNo;
			rspQryOrder.ErrorInfo = rsp.ErrorInfo;
			rspQryOrder.BatchNo = rsp.BatchNo;
			rspQryOrder.EntrustType = rsp.EntrustType;
			rspQryOrder.EntrustReference = rsp.PtEntrustReference;
			rspQryOrder.SessionNo = rsp.PtSessionNo;
			rspQryOrder.DirectNo = rsp.DirectNo;
			rspQryOrder.InitDate = rsp.InitDate;
			// Times above 999999 are divided by 1000 once; for 93015123 that leaves 93015 in the
			// integer part.
			if (rspQryOrder.EntrustTime > 999999)
			{
				rspQryOrder.EntrustTime /= 1000;
			}
			rspQryOrder.TraderId = rsp.TraderId;
			rspQryOrder.ProdAccount = rsp.ProdAccount;
			rspQryOrder.FundAccount = rsp.TraderAccount;
			rspQryOrder.CombiNo = rsp.PtcombiNo;
			rspQryOrder.PositionStr = rsp.PositionStr;
			rspQryOrder.WeaveType = rsp.WeaveType;
			rspQryOrder.EntrustProp = rsp.PtEntrustProp;
			rspQryOrder.SpringPrice = rsp.SpringPrice;
			rspQryOrder.VolumeCondition = rsp.VolumeCondition;
			rspQryOrder.FexMinVolume = rsp.FexMinVolume;
			rspQryOrder.TimeCondition = rsp.TimeCondition;
			rspQryOrder.ValidDate = rsp.ValidDate;
			rspQryOrder.ConfirmId = rsp.ConfirmId;
			rspQryOrder.CurrDate = rsp.CurrDate;
			// Unlike QryFund, a null callback is tolerated here, and the delegate's paging work
			// still happens.
			callback?.Invoke(rspQryOrder, flag);
		}).Execute(T2Comm);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
	{
		// Captured for PagingData re-queuing, as in QryOrder.
		MethodBase method = new StackFrame(0).GetMethod();
		Req8020013 treq = new Req8020013();
		treq.RequestID = req.RequestID;
		treq.UserToken = User.UserToken;
		treq.OpBranchNo = User.OpBranchNo;
		treq.OpEntrustWay = User.OpEntrustWay;
		treq.BranchNo = User.BranchNo;
		treq.OperatorNo = User.OperatorNo;
		treq.Password = User.Password;
		treq.TraderId = req.TraderId;
		treq.TraderAccount = req.TradeUnit;
		treq.ExchangeType = req.ExchangeType;
		treq.FutuCode = req.Code;
		treq.SortDirection = req.QueryDirection;
		// Trade queries default to 500 records per page instead of 1000.
		treq.RequestNum = ((req.RequestNum == 0) ? 500 : req.RequestNum);
		treq.PositionStr = req.PositionStr;
		treq.BusinessSerialNo = req.BusinessSerialNo;
		treq.RetransType = req.RetransType;
		treq.PtcombiNo = req.CombiNo;
		// A position stored earlier under this request's FunctionID replaces the caller's
		// PositionStr. Later calls on this instance therefore resume after the last position seen
		// rather than from req's own value.
		if (_positionStrDictionary.ContainsKey(treq.FunctionID))
		{
			treq.PositionStr = _positionStrDictionary[treq.FunctionID];
		}
		int recordCount = 0;
		return new RequestHelper<Req8020013, Rsp8020013>(treq, delegate(object obj, bool isEnd)
		{
			Rsp8020013 rsp = obj as Rsp8020013;
			bool flag = isEnd;
			int num = recordCount;
			recordCount = num + 1;
			// Any non-empty position on the last record is remembered for the FunctionID, even on
			// a short page that ends the query. The re-queue below happens only when the page was
			// full.
			if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
			{
				if (_positionStrDictionary.ContainsKey(treq.FunctionID))
				{
					_positionStrDictionary[treq.FunctionID] = rsp.PositionStr;
				}
				else
				{
					_positionStrDictionary.Add(treq.FunctionID, rsp.PositionStr);
				}
				if (recordCount >= treq.RequestNum)
				{
					flag = false;
					req.PositionStr = rsp.PositionStr;
					Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
			}
			RspQryBusiness rspQryBusiness = new RspQryBusiness();
			rspQryBusiness.UserInfo = User;
			rspQryBusiness.InitDate = rsp.InitDate;
			rspQryBusiness.BusinessId = rsp.BusinessId;
			rspQryBusiness.BusinessTime = rsp.BusinessTime;
			rspQryBusiness.EntrustCode = rsp.FutuCode;
			rspQryBusiness.CodeName = string.Empty;
			rspQryBusiness.ExchangeType = rsp.ExchangeType;
			rspQryBusiness.EntrustBs = rsp.EntrustBs;
			rspQryBusiness.EntrustKp = rsp.FuturesDirection;
			rspQryBusiness.BusinessPrice = rsp.FutuBusinessPrice;
			rspQryBusiness.BusinessAmount = rsp.BusinessAmount;
			rspQryBusiness.BusinessFare = rsp.BusinessFare;
			rspQryBusiness.BusinessBalance = rsp.BusinessBalance;
			rspQryBusiness.EntrustNo = rsp.EntrustNo;
			rspQryBusiness.EntrustReference = rsp.PtEntrustReference;
			rspQryBusiness.SessionNo = rsp.PtSessionNo;
			rspQryBusiness.HedgeType = rsp.HedgeType;
			rspQryBusiness.TraderId = rsp.TraderId;
			rspQryBusiness.ProdAccount = rsp.ProdAccount;
			rspQryBusiness.FundAccount = rsp.TraderAccount;
			rspQryBusiness.CombiNo = rsp.PtcombiNo;
			rspQryBusiness.JoinInitDate = rsp.JoinInitDate;
			rspQryBusiness.PositionStr = rsp.PositionStr;
			rspQryBusiness.CurrDate = rsp.CurrDate;
			// Same time scaling as in QryOrder: values above 999999 are divided by 1000 once.
			if (rspQryBusiness.BusinessTime > 999999)
			{
				rspQryBusiness.BusinessTime /= 1000;
			}
			callback?.Invoke(rspQryBusiness, flag);
		}).Execute(T2Comm);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
	{
		// Captured for PagingData re-queuing, as in QryOrder.
		MethodBase method = new StackFrame(0).GetMethod();
		Req8020014 treq = new Req8020014();
		treq.RequestID = req.RequestID;
		treq.UserToken = User.UserToken;
		treq.OpBranchNo = User.OpBranchNo;
		treq.OpEntrustWay = User.OpEntrustWay;
		treq.BranchNo = User.BranchNo;
		treq.OperatorNo = User.OperatorNo;
		treq.Password = User.Password;
		treq.TraderId = req.TraderId;
		treq.TraderAccount = req.TradeUnit;
		treq.ExchangeType = req.ExchangeType;
		treq.FutuCode = req.Code;
		treq.EntrustBs = req.EntrustBs;
		treq.SortDirection = req.QueryDirection;
		treq.QueryMode = req.QueryMode;
		// A RequestNum of 0 becomes 1000, both as page size and as the full-page threshold.
		treq.RequestNum = ((req.RequestNum == 0) ? 1000 : req.RequestNum);
		// A zero HedgeFlag character is replaced by '1' before sending.
		treq.HedgeFlag = ((req.HedgeFlag == 0) ? '1' : req.HedgeFlag);
		treq.PositionStr = req.PositionStr;
		int recordCount = 0;
		return new RequestHelper<Req8020014, Rsp8020014>(treq, delegate(object obj, bool isEnd)
		{
			Rsp8020014 rsp = obj as Rsp8020014;
			// An empty account in the response is filled from the request, so FundAccount in the
			// result is always set when the request had one.
			if (string.IsNullOrEmpty(rsp.TraderAccount))
			{
				rsp.TraderAccount = treq.TraderAccount;
			}
			// Trimmed before the paging check, so a position made only of spaces becomes empty and
			// does not cause another page request.
			rsp.PositionStr = rsp.PositionStr?.Trim();
			bool flag = isEnd;
			int num = recordCount;
			recordCount = num + 1;
			if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr) && recordCount >= treq.RequestNum)
			{
				flag = false;
				req.PositionStr = rsp.PositionStr;
				Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
			}
			RspQryHold rspQryHold = new RspQryHold();
			rspQryHold.UserInfo = User;
			rspQryHold.EntrustCode = rsp.FutuCode;
			rspQryHold.MoneyType = rsp.MoneyType;
			// Total holding is real current plus old current amount, cast to int. For example, 3
			// and 2 give 5, and any fractional part is dropped.
			rspQryHold.HoldAmount = (int)(rsp.RealCurrentAmount + rsp.OldCurrentAmount);
			rspQryHold.EnableAmount = rsp.EnableAmount;
			rspQryHold.CurrentAmount = (int)rsp.RealCurrentAmount;
			rspQryHold.RealEnableAmount = rsp.RealEnableAmount;
			rspQryHold.EntrustBs = rsp.EntrustBs;
			// The open/close direction is fixed at '1' for every holding record.
			rspQryHold.EntrustKp = '1';
			// The response's AverageHoldPrice feeds AveragePrice, and its AveragePrice feeds
			// CostPrice.
			rspQryHold.AveragePrice = rsp.AverageHoldPrice;
			rspQryHold.CostPrice = rsp.AveragePrice;
			rspQryHold.HoldIncome = rsp.HoldIncome;
			rspQryHold.HoldIncomeFloat = rsp.HoldIncomeFloat;
			rspQryHold.LastPrice = rsp.FutuLastPrice;
			rspQryHold.HoldMargin = rsp.HoldMargin;
			// A blank hedge type from the server is reported as '0'.
			rspQryHold.Hedge = ((rsp.HedgeType == ' ') ? '0' : rsp.HedgeType);
			rspQryHold.PositionStr = rsp.PositionStr;
			rspQryHold.RealOpenBalance = rsp.RealOpenBalance;
			rspQryHold.OldCurrentAmount = rsp.OldCurrentAmount;
			rspQryHold.TASPositionPrice = rsp.TasAverageHoldPrice;
			rspQryHold.TASPositionVolumn = rsp.TasCurrentAmount;
			rspQryHold.ExchangeType = rsp.ExchangeType;
			rspQryHold.TraderId = rsp.TraderId;
			rspQryHold.FundAccount = rsp.TraderAccount;
			callback?.Invoke(rspQryHold, flag);
		}).Execute(T2Comm);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback)
	{
		// Holding-detail query. The account is taken from req.FundAccount, and no TraderId is sent
		// in the request.
		MethodBase method = new StackFrame(0).GetMethod();
		Req8020015 nreq = new Req8020015();
		nreq.RequestID = req.RequestID;
		nreq.OpBranchNo = User.OpBranchNo;
		nreq.OpEntrustWay = User.OpEntrustWay;
		nreq.OperatorNo = User.OperatorNo;
		nreq.Password = User.Password;
		nreq.UserToken = User.UserToken;
		nreq.BranchNo = User.BranchNo;
		nreq.TraderAccount = req.FundAccount;
		nreq.ExchangeType = req.ExchangeType;
		nreq.FutuCode = req.Code;
		nreq.EntrustBs = req.EntrustBs;
		nreq.RequestNum = ((req.RequestNum == 0) ? 1000 : req.RequestNum);
		nreq.PositionStr = req.PositionStr;
		int recordCount = 0;
		// Here the result is built before the paging check. The callback is then called without a
		// null check, so it must be non-null.
		return new RequestHelper<Req8020015, Rsp8020015>(nreq, delegate(object obj, bool isEnd)
		{
			Rsp8020015 rsp = obj as Rsp8020015;
			RspFutuQryHoldDetail rspFutuQryHoldDetail = new RspFutuQryHoldDetail();
			rspFutuQryHoldDetail.RequestID = rsp.RequestID;
			rspFutuQryHoldDetail.ErrorNo = rsp.ErrorNo;
			rspFutuQryHoldDetail.ErrorInfo = rsp.ErrorInfo;
			rspFutuQryHoldDetail.OpenDate = rsp.OpenDate;
			rspFutuQryHoldDetail.SerialNo = rsp.SerialNo;
			rspFutuQryHoldDetail.BranchNo = rsp.BranchNo;
			rspFutuQryHoldDetail.FundAccount = rsp.TraderAccount;
			rspFutuQryHoldDetail.ExchangeType = rsp.ExchangeType;
			rspFutuQryHoldDetail.FutuCode = rsp.FutuCode;
			rspFutuQryHoldDetail.EntrustBs = rsp.EntrustBs;
			rspFutuQryHoldDetail.HedgeType = rsp.HedgeType;
			rspFutuQryHoldDetail.MoneyType = rsp.MoneyType;
			rspFutuQryHoldDetail.BeginAmount = rsp.BeginAmount;
			rspFutuQryHoldDetail.CurrentAmount = rsp.CurrentAmount;
			rspFutuQryHoldDetail.BusinessAmount = rsp.BusinessAmount;
			rspFutuQryHoldDetail.FutuOpenPrice = rsp.FutuOpenPrice;
			rspFutuQryHoldDetail.SquarePrice = rsp.SquarePrice;
			rspFutuQryHoldDetail.HoldMargin = rsp.HoldMargin;
			rspFutuQryHoldDetail.HoldIncome = rsp.HoldIncome;
			rspFutuQryHoldDetail.HoldIncomeFloat = rsp.HoldIncomeFloat;
			rspFutuQryHoldDetail.DropAmount = rsp.DropAmount;
			rspFutuQryHoldDetail.DropBalance = rsp.DropBalance;
			rspFutuQryHoldDetail.BusinessId = rsp.BusinessId;
			rspFutuQryHoldDetail.AmountPerHand = rsp.AmountPerHand;
			rspFutuQryHoldDetail.MarginPerHand = rsp.MarginPerHand;
			rspFutuQryHoldDetail.ArbitholdId = rsp.ArbitholdId;
			rspFutuQryHoldDetail.PositionStr = rsp.PositionStr;
			rspFutuQryHoldDetail.TraderId = rsp.TraderId;
			rspFutuQryHoldDetail.User = User;
			bool flag = isEnd;
			int num = recordCount;
			recordCount = num + 1;
			// Same full-page rule as QryOrder: last record, non-empty position and at least
			// RequestNum records received.
			if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr) && recordCount >= nreq.RequestNum)
			{
				flag = false;
				req.PositionStr = rsp.PositionStr;
				Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
			}
			callback(rspFutuQryHoldDetail, flag);
		}).Execute(T2Comm);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override int QryMainAccountFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
	{
		// Main-account fund query without paging. It fills extra balances (fetch, market, in/out,
		// pledged) and takes FundAccount from the response rather than from the request's account.
		return new RequestHelper<Req8020018, Rsp8020018>(new Req8020018
		{
			RequestID = req.RequestID,
			OperatorNo = User.OperatorNo,
			OpBranchNo = User.OpBranchNo,
			OpEntrustWay = User.OpEntrustWay,
			OpStation = User.FrontAddress,
			BranchNo = User.BranchNo,
			Password = User.Password,
			UserToken = User.UserToken,
			MoneyType = req.MoneyType,
			TraderId = req.TraderId,
			TraderAccount = req.TradeUnit
		}, delegate(object obj, bool isEnd)
		{
			Rsp8020018 rsp = obj as Rsp8020018;
			RspFutuQryFund result = new RspFutuQryFund
			{
				RequestID = rsp.RequestID,
				ErrorNo = rsp.ErrorNo,
				ErrorInfo = rsp.ErrorInfo,
				TraderId = rsp.TraderId,
				FundAccount = rsp.FundAccount,
				MoneyType = rsp.MoneyType,
				CurrentBalance = rsp.CurrentBalance,
				EnableBalance = rsp.EnableBalance,
				FetchBalance = rsp.FetchBalance,
				FrozenBalance = rsp.FrozenBalance,
				UnfrozenBalance = rsp.UnfrozenBalance,
				MarketBalance = rsp.MarketBalance,
				HoldIncome = rsp.HoldIncome,
				HoldIncomeFloat = rsp.HoldIncomeFloat,
				BeginEquityBalance = rsp.BeginEquityBalance,
				EquityBalance = rsp.EquityBalance,
				DropIncome = rsp.DropIncome,
				DropIncomeFloat = rsp.DropIncomeFloat,
				BusinessFare = rsp.BusinessFare,
				OutBalance = rsp.OutBalance,
				InBalance = rsp.InBalance,
				HoldMargin = rsp.HoldMargin,
				ClientRiskRate = rsp.ClientRiskRate,
				FutuImpawnBalance = rsp.FutuImpawnBalance,
				BranchNo = User.BranchNo
			};
			// Invoked without a null check, as in QryFund.
			callback.Invoke(result, isEnd);
		}).Execute(T2Comm);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback)
	{
		// Captured for PagingData re-queuing. The caller's RequestNum is sent unchanged, with no
		// default.
		MethodBase method = new StackFrame(0).GetMethod();
		return new RequestHelper<Req8020019, Rsp8020019>(new Req8020019
		{
			RequestID = req.RequestID,
			OpBranchNo = User.OpBranchNo,
			OpEntrustWay = User.OpEntrustWay,
			OperatorNo = User.OperatorNo,
			Password = User.Password,
			UserToken = User.UserToken,
			ExchangeType = req.ExchangeType,
			FutuCode = req.Code,
			RequestNum = req.RequestNum,
			PositionStr = req.PositionStr
		}, delegate(object obj, bool isEnd)
		{
			Rsp8020019 rsp = obj as Rsp8020019;
			// CodeCount is an inherited counter, incremented per record and not reset in this
			// method. The logged total therefore accumulates across calls on this instance.
			int codeCount = CodeCount;
			CodeCount = codeCount + 1;
			bool flag = isEnd;
			if (isEnd)
			{
				// No full-page threshold here: any position on the last record triggers another
				// page. Only an empty position ends the query and logs the total.
				if (!string.IsNullOrEmpty(rsp.PositionStr))
				{
					flag = false;
					req.PositionStr = rsp.PositionStr;
					Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				else
				{
					flag = true;
					Prironor.Log.NLogger.LogSysInfo($"期货{method.ToString()}查询结束, 总笔数:{CodeCount}", "");
				}
			}
			// Mapping of the contract record to a snapshot is delegated to TransformData.
			RspQryHQSnapshot snapshot = Prironor.Api.TradeApi.Extend.TransformData.FutuCodeInfoToHQCode(rsp);
			callback?.Invoke(snapshot, flag);
		}).Execute(T2Comm);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public override int QryFutuCombineCode(ReqCombineCodeQry req, Action<RspQryHQSnapshot, bool> callback)
	{
		// Combination-contract query; paging follows the same rule as QryCodeInfo, with its own
		// CombiCodeCount counter.
		MethodBase method = new StackFrame(0).GetMethod();
		return new RequestHelper<Req8020020, Rsp8020020>(new Req8020020
		{
			RequestID = req.RequestID,
			OpBranchNo = User.OpBranchNo,
			OpEntrustWay = User.OpEntrustWay,
			OperatorNo = User.OperatorNo,
			Password = User.Password,
			UserToken = User.UserToken,
			ExchangeType = req.ExchangeType,
			ArbitCode = req.ArbitCode,
			RequestNum = req.RequestNum,
			PositionStr = req.PositionStr
		}, delegate(object obj, bool isEnd)
		{
			Rsp8020020 rsp = obj as Rsp8020020;
			RspQryHQSnapshot rspQryHQSnapshot = new RspQryHQSnapshot();
			rspQryHQSnapshot.Code = rsp.ArbitCode;
			rspQryHQSnapshot.TickSize = rsp.FutuPriceStep;
			rspQryHQSnapshot.PriceStep = rsp.FutuPriceStep;
			rspQryHQSnapshot.MaxLimitedAmount = rsp.MaxLimitAmount;
			// A minimum order amount of 0 from the server is reported as 1.
			rspQryHQSnapshot.MinLimitedAmount = ((rsp.MinLimitAmount == 0) ? 1 : rsp.MinLimitAmount);
			rspQryHQSnapshot.ExchangeType = rsp.ExchangeType;
			rspQryHQSnapshot.OriginalExchangeType = rsp.ExchangeType;
			rspQryHQSnapshot.ProductType = '3';
			rspQryHQSnapshot.BusiType = Prironor.DataModel.Common.BusiType.费率类;
			// The '8' check runs first, so an exchange type containing both '8' and '9' is
			// labelled CF. If neither digit is present, CodeName stays unset.
			if (!string.IsNullOrEmpty(rsp.ExchangeType) && rsp.ExchangeType.IndexOf('8') != -1)
			{
				rspQryHQSnapshot.CodeName = "CF组合";
			}
			else if (!string.IsNullOrEmpty(rsp.ExchangeType) && rsp.ExchangeType.IndexOf('9') != -1)
			{
				rspQryHQSnapshot.CodeName = "SN组合";
			}
			RspQryHQSnapshot rspQryHQSnapshot2 = rspQryHQSnapshot;
			// Counts every record, including those later delivered as null because of their
			// status.
			int combiCodeCount = CombiCodeCount;
			CombiCodeCount = combiCodeCount + 1;
			bool flag = isEnd;
			if (isEnd)
			{
				if (!string.IsNullOrEmpty(rsp.PositionStr))
				{
					flag = false;
					req.PositionStr = rsp.PositionStr;
					Prironor.Api.TradeApi.Extend.PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				else
				{
					flag = true;
					Prironor.Log.NLogger.LogSysInfo($"期货{method.ToString()}查询结束, 总笔数:{CombiCodeCount}", "");
				}
			}
			// Records whose arbitrage status is not 'N' reach the callback as null, still carrying
			// the end flag. Callers must handle null snapshots to see the query's end.
			if (rsp.ArbitStatus != 'N')
			{
				callback?.Invoke(null, flag);
			}
			else
			{
				callback?.Invoke(rspQryHQSnapshot2, flag);
			}
		}).Execute(T2Comm);
	}
}
