/*
 * Adapts the caller's generic trade, query and subscription requests to numbered request and
 * response types, all sent with RequestHelper.Execute on T2Comm. Each method copies User
 * credentials and request fields into a request object, then maps each response object back into
 * the generic result type. It hands that result to the caller's callback together with an isLast
 * flag. Paged queries carry a PositionStr cursor. When a batch ends and the server still returns a
 * cursor, the request is updated and queued on PagingData together with the method's own
 * MethodBase, and the caller is told more data follows. Shared state is read and written across
 * calls: _server.Version chooses extended response types, _positionStrDictionary remembers the
 * trade-query cursor, and CodeCount and CombiCodeCount tally delivered contract rows. Subscribe
 * registers push handlers on T2Suber and converts each push with the same kind of field mapping.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using TextTable;
using Prironor.Api.TradeApi.Extend;
using Prironor.Api.TradeApi.FutuImpl;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.VELMENIA.Request;
using Prironor.Api.Ufx.VELMENIA.Response;
using Prironor.Api.Ufx.Request;
using Prironor.Api.Ufx.Response;
using Prironor.Api.Ufx.T2Conn;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using Req8105002 = Prironor.Api.Ufx.VELMENIA.Request.Req8105002;
using Req8105003 = Prironor.Api.Ufx.VELMENIA.Request.Req8105003;
using Req8105008 = Prironor.Api.Ufx.VELMENIA.Request.Req8105008;
using Req8106000 = Prironor.Api.Ufx.VELMENIA.Request.Req8106000;
using Rsp8105002 = Prironor.Api.Ufx.VELMENIA.Response.Rsp8105002;
using Rsp8105003 = Prironor.Api.Ufx.VELMENIA.Response.Rsp8105003;
using Rsp8105008 = Prironor.Api.Ufx.VELMENIA.Response.Rsp8105008;
using Rsp8106000 = Prironor.Api.Ufx.VELMENIA.Response.Rsp8106000;
using Req8021008=Prironor.Api.Ufx.VELMENIA.Request.Req8021008;
using Req8020010=Prironor.Api.Ufx.VELMENIA.Request.Req8020010;
using Rsp8021008 = Prironor.Api.Ufx.VELMENIA.Response.Rsp8021008;
using Rsp8020010 = Prironor.Api.Ufx.VELMENIA.Response.Rsp8020010;

namespace TradeGateway
{
	/// <summary>
	/// The overrides share one shape. Fields from the caller and from User go into a request,
	/// RequestHelper runs it on T2Comm, and a delegate casts the returned object with "as" to the
	/// matching response type. It then copies fields into the generic result and invokes the
	/// caller's callback with the isEnd flag or a corrected one. Each method returns whatever
	/// Execute returns.
	/// </summary>
	internal class UfxVelmeniaTradeApi : ClientTradeApiUfxVELMENIAImpl
	{
		/// <summary>
		/// Keeps no state of its own; the user and server configuration go straight to the base
		/// constructor.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public UfxVelmeniaTradeApi(UserBase user, ServerConfig serverConfig)
			: base(user, serverConfig)
		{
		}

		/// <summary>
		/// Sends only the request ID and User's operator branch and entrust way, with no password
		/// or token, and returns the system status, init date and current date and time. The
		/// callback is invoked directly, so a null callback throws NullReferenceException once the
		/// response delegate runs.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqSysLogin(ReqSysLogin req, Action<RspSysLogin, bool> callback)
		{
			// Every query here passes -1 for both trailing RequestHelper arguments. Only
			// ReqEntrust, ReqWithdraw and EntrustChange put req.SubSysId in the last position.
			return new RequestHelper<Req330000, Rsp330000>(new Req330000
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp330000 rsp = obj as Rsp330000;
				RspSysLogin result = new RspSysLogin();
				result.RequestID = rsp.RequestID;
				result.ErrorNo = rsp.ErrorNo;
				result.ErrorInfo = rsp.ErrorInfo;
				result.InitDate = rsp.InitDate;
				result.SysStatus = rsp.SysStatus;
				result.CurrDate = rsp.CurrDate;
				result.CurrTime = rsp.CurrTime;
				callback(result, isEnd);
			}), -1, -1).Execute(T2Comm);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryAvailableStrategyInfo(ReqStrategyInfo req, Action<RspStrategy, bool> callback)
		{
			return -1;
		}

		/// <summary>
		/// Pages through the strategy list for one product account and combination. The request
		/// carries the cursor from req.PositionStr, and each response's PositionStr becomes the
		/// cursor for the next page.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryStrategyInfo(ReqStrategyInfo req, Action<RspStrategy, bool> callback)
		{
			// StackFrame(0) is the frame of the running method, so method is this method's own
			// MethodBase. NoInlining keeps that frame from being merged into a caller. It is
			// captured here, outside the delegate, because inside the delegate frame 0 would be
			// the anonymous method instead.
			MethodBase method = new StackFrame(0).GetMethod();
			// Example for RequestNum: req.RequestNum of 0 or -5 sends 1000, and 200 sends 200.
			// Note that ProdAccount is filled from req.TraderId, while TraderId comes from
			// User.TraderID.
			return new RequestHelper<Req8021008, Rsp8021008>(new Req8021008
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				UserToken = User.UserToken,
				BranchNo = User.BranchNo,
				OperatorNo = User.OperatorNo,
				Password = User.Password,
				TraderId = User.TraderID,
				ProdAccount = req.TraderId,
				PtcombiNo = req.CombiNo,
				RequestNum = ((req.RequestNum > 0) ? req.RequestNum : 1000),
				PositionStr = req.PositionStr
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8021008 rsp = obj as Rsp8021008;
				RspStrategy result = new RspStrategy();
				result.ErrorNo = rsp.ErrorNo;
				result.ErrorInfo = rsp.ErrorInfo;
				result.OperatorNo = rsp.OperatorNo;
				result.BranchNo = rsp.BranchNo;
				result.TraderId = rsp.TraderId;
				result.ProductAccount = rsp.ProdAccount;
				result.ProductName = rsp.ProductName;
				result.CombiName = rsp.CombiName;
				result.CombiNo = rsp.PtcombiNo;
				result.PositionStr = rsp.PositionStr;
				// isLast starts as the batch-end flag. If the batch ended and the server returned
				// a non-empty cursor, the cursor is written into req, and req, this method and the
				// same callback are passed to PagingData.EnterQueue, while this record is reported
				// as not last. Only a batch end with a null or empty cursor reaches the caller
				// with isLast true. The other paged methods below use the same rule.
				bool isLast = isEnd;
				if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
				{
					isLast = false;
					// req is changed in place, so the caller's own request object now holds the
					// newest cursor.
					req.PositionStr = rsp.PositionStr;
					PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				// The current record is delivered after queuing. isLast is false whenever another
				// page is pending.
				callback(result, isLast);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Lists the trade accounts linked to req.TraderId. It pages the same way as
		/// QryStrategyInfo, but the page size is fixed rather than taken from req.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqAccInfoRelation(ReqAccInfoRelation req, Action<RspAccInfoRelation, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			Req8020010 nreq = new Req8020010();
			nreq.RequestID = req.RequestID;
			nreq.OpBranchNo = User.OpBranchNo;
			nreq.OpEntrustWay = User.OpEntrustWay;
			nreq.BranchNo = User.BranchNo;
			nreq.OperatorNo = User.OperatorNo;
			nreq.Password = User.Password;
			nreq.UserToken = User.UserToken;
			nreq.TraderId = req.TraderId;
			// Page size is always 1000; any size the caller set is ignored.
			nreq.RequestNum = 1000;
			nreq.PositionStr = req.PositionStr;
			return new RequestHelper<Req8020010, Rsp8020010>(nreq, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8020010 rsp = obj as Rsp8020010;
				RspAccInfoRelation result = new RspAccInfoRelation();
				result.RequestID = rsp.RequestID;
				result.ErrorNo = rsp.ErrorNo;
				result.ErrorInfo = rsp.ErrorInfo;
				// ServiceConfigIP is copied from User rather than from the response.
				result.ServiceConfigIP = User.ServiceConfigIP;
				result.OperatorNo = rsp.OperatorNo;
				// The password returned is the one just sent, which is User.Password, not a value
				// read from the response.
				result.Password = nreq.Password;
				result.TraderId = rsp.TraderId;
				result.TraderName = rsp.TraderName;
				result.BranchNo = rsp.BranchNo;
				result.AccountName = rsp.TraderAccountName;
				result.AssetProp = rsp.EnAssetProp;
				result.PtunitStatus = rsp.TraderacctStatus;
				// The response has no broker or access-platform field, so AccessPlatType is set to
				// the NUL char and BrokerId to an empty string. TraderAccountName fills both
				// AccountName and ClientName.
				result.AccessPlatType = '\0';
				result.BrokerId = "";
				result.FundAccount = rsp.TraderAccount;
				result.ClientName = rsp.TraderAccountName;
				result.SubsysId = rsp.SubsysId;
				result.PositionStr = rsp.PositionStr;
				bool isLast = isEnd;
				if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
				{
					isLast = false;
					req.PositionStr = rsp.PositionStr;
					PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				callback(result, isLast);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Queries historical orders between BeginDate and EndDate, 500 rows per page, filtered by
		/// trader, fund account, product account and combination. The cursor test is split so that
		/// the final page also writes a system log line.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryHisOrder(ReqHisOrderField req, Action<RspHisOrder, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			return new RequestHelper<Req8020008, Rsp8020008>(new Req8020008
			{
				RequestID = req.RequestId,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				Password = User.Password,
				OperatorNo = User.OperatorNo,
				TraderId = req.TraderId,
				TraderAccount = req.FundAccount,
				ProdAccount = req.ProdAccount,
				PtcombiNo = req.CombiNo,
				BeginDate = req.BeginDate,
				EndDate = req.EndDate,
				RequestNum = 500,
				PositionStr = req.PositionStr
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8020008 rsp = obj as Rsp8020008;
				bool isLast = isEnd;
				// Only the batch end is examined. Records inside a batch keep isLast false
				// whatever their cursor holds.
				if (isEnd)
				{
					if (!string.IsNullOrEmpty(rsp.PositionStr))
					{
						isLast = false;
						req.PositionStr = rsp.PositionStr;
						PagingData.GetInstance().EnterQueue(this, method, req, callback);
					}
					else
					{
						// The final page writes a log line made of a fixed text from Texts
						// followed by the method. The paging branch above logs nothing.
						isLast = true;
						NLogger.LogSysInfo(Texts.DP0UubCSFk(3078) + method, "");
					}
				}
				RspHisOrder result = new RspHisOrder();
				result.RequestID = rsp.RequestID;
				result.ExchageType = rsp.ExchangeType;
				result.InitDate = rsp.InitDate;
				result.ClearDate = rsp.ClearDate;
				result.EntrustTime = rsp.EntrustTime;
				result.EntrustNo = rsp.EntrustNo;
				result.Code = rsp.FutuCode;
				result.EntrustBs = rsp.EntrustBs;
				result.FuturesDirection = rsp.FuturesDirection;
				result.EntrustPrice = rsp.FutuEntrustPrice;
				result.EntrustAmount = rsp.EntrustAmount;
				result.BusinessAmount = rsp.BusinessAmount;
				result.BusinessBalance = rsp.BusinessBalance;
				result.EntrustStatus = rsp.EntrustStatus;
				result.CurrEntrustMargin = rsp.CurrEntrustMargin;
				result.HedgeType = rsp.HedgeType;
				result.ForcedropReason = rsp.ForcedropReason;
				// ErrorMessage is filled from the response's ErrorInfo.
				result.ErrorMessage = rsp.ErrorInfo;
				result.EntrustProp = rsp.PtEntrustProp;
				result.EntrustType = rsp.EntrustType;
				result.ArbitCode = rsp.ArbitCode;
				result.FexMinVolume = rsp.FexMinVolume;
				result.TraderId = rsp.TraderId;
				result.FundAccount = rsp.TraderAccount;
				result.ProdAccount = rsp.ProdAccount;
				result.CombiNo = rsp.PtcombiNo;
				result.WeaveType = rsp.WeaveType;
				// callback?.Invoke skips delivery when no callback was given. The paging step
				// above has already run by then, so a null callback is still queued with req.
				callback?.Invoke(result, isLast);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Queries historical fills between BeginDate and EndDate, using the same 500-row paging
		/// and end-of-data log as QryHisOrder. Unlike QryHisOrder, the request sends no product
		/// account or combination filter, though the response's values are still mapped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryHisTrade(ReqHisTradeField req, Action<RspHisTrade, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			return new RequestHelper<Req8020009, Rsp8020009>(new Req8020009
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				Password = User.Password,
				OperatorNo = User.OperatorNo,
				TraderId = req.TraderId,
				TraderAccount = req.FundAccount,
				BeginDate = req.BeginDate,
				EndDate = req.EndDate,
				RequestNum = 500,
				PositionStr = req.PositionStr
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8020009 rsp = obj as Rsp8020009;
				bool isLast = isEnd;
				if (isEnd)
				{
					if (!string.IsNullOrEmpty(rsp.PositionStr))
					{
						isLast = false;
						req.PositionStr = rsp.PositionStr;
						PagingData.GetInstance().EnterQueue(this, method, req, callback);
					}
					else
					{
						isLast = true;
						NLogger.LogSysInfo(Texts.DP0UubCSFk(3078) + method, "");
					}
				}
				RspHisTrade result = new RspHisTrade();
				result.RequestID = rsp.RequestID;
				result.InitDate = rsp.InitDate;
				result.ClearDate = rsp.ClearDate;
				result.BusinessId = rsp.BusinessId;
				result.BusinessTime = rsp.BusinessTime;
				result.EntrustNo = rsp.EntrustNo;
				result.Code = rsp.FutuCode;
				result.EntrustBs = rsp.EntrustBs;
				result.FuturesDirection = rsp.FuturesDirection;
				result.HedgeType = rsp.HedgeType;
				result.BusinessPrice = rsp.FutuBusinessPrice;
				result.BusinessAmount = rsp.BusinessAmount;
				result.BusinessAmount = rsp.BusinessAmount;
				result.BusinessFare = rsp.BusinessFare;
				result.TraderId = rsp.TraderId;
				result.FundAccount = rsp.TraderAccount;
				result.ProdAccount = rsp.ProdAccount;
				result.CombiNo = rsp.PtcombiNo;
				callback?.Invoke(result, isLast);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Places one order in a single call with no paging. Order fields come from req, and
		/// credentials and token come from User. req.SubSysId is passed to RequestHelper in the
		/// last position where queries pass -1.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqEntrust(ReqEntrustField req, Action<RspEntrust, bool> callback)
		{
			// The MIFID and manual-order fields further down are read through a cast to
			// ReqLMEStrategyVerify. A ReqEntrustField that is not a ReqLMEStrategyVerify therefore
			// throws InvalidCastException before anything is sent. The algorithm id type is
			// narrowed to ushort here, but to int in ReqWithdraw and EntrustChange.
			return new RequestHelper<Req8105002, Rsp8105002>(new Req8105002
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				OperatorNo = User.OperatorNo,
				Password = User.Password,
				UserToken = User.UserToken,
				ExchangeType = req.ExchangeType,
				WeaveType = req.Weave_type,
				ArbitCode = req.ArbitCode,
				FutuCode = req.EntrustCode,
				SecondCode = req.SecondCode,
				EntrustBs = req.EntrustBs,
				FuturesDirection = req.EntrustKp,
				HedgeType = req.Hedge,
				EntrustAmount = req.EntrustAmount,
				FutuEntrustPrice = req.EntrustPrice,
				SpringPrice = req.SpringPrice,
				PtEntrustProp = req.EntrustProp,
				TimeCondition = req.Time_condition,
				VolumeCondition = req.Volume_condition,
				FexMinVolume = req.Fex_min_volume,
				ValidDate = req.ValidDate,
				DirectNo = req.DirectNo,
				PtcombiNo = req.CombiNo,
				PtEntrustReference = req.EntrustReference,
				TraderId = req.TraderId,
				TraderAccount = req.FundAccount,
				ProdAccount = req.ProdAccount,
				ManualOrderIndicator = (char)((ReqLMEStrategyVerify)req).ManualOrderIndicator,
				MifidAlgorithmId = ((ReqLMEStrategyVerify)req).MifidAlgorithmId,
				MifidAlgorithmIdType = (ushort)((ReqLMEStrategyVerify)req).MifidAlgorithmIdType
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8105002 rsp = obj as Rsp8105002;
				RspEntrust result = new RspEntrust();
				result.RequestID = rsp.RequestID;
				result.ErrorInfo = rsp.ErrorInfo;
				result.ErrorNo = rsp.ErrorNo;
				result.EntrustNo = rsp.EntrustNo;
				result.EntrustReference = rsp.PtEntrustReference;
				// If the server echoes no reference (null, empty or whitespace), the reference the
				// caller sent is returned instead.
				if (string.IsNullOrWhiteSpace(result.EntrustReference))
				{
					result.EntrustReference = req.EntrustReference;
				}
				result.ExchangeType = rsp.ExchangeType;
				result.EntrustCode = rsp.FutuCode;
				result.EntrustBs = rsp.EntrustBs;
				result.EntrustKp = rsp.FuturesDirection;
				result.HedgeType = rsp.HedgeType;
				result.EntrustAmount = rsp.EntrustAmount;
				result.EntrustPrice = rsp.FutuEntrustPrice;
				result.EntrustStatus = rsp.EntrustStatus;
				result.EntrustTime = rsp.EntrustTime;
				result.SecondCode = rsp.SecondCode;
				result.ArbitCode = rsp.ArbitCode;
				// Fund account, trader, broker, product account and combination are echoed from
				// the request, not read from the response.
				result.FundAccount = req.FundAccount;
				result.TraderId = req.TraderId;
				result.BrokerId = req.BrokerId;
				result.ProdAccount = req.ProdAccount;
				result.CombiNo = req.CombiNo;
				// A blank code in the reply falls back to req.EntrustCode. Example: reply "" with
				// req.EntrustCode "X1" gives "X1".
				if (string.IsNullOrWhiteSpace(result.EntrustCode))
				{
					result.EntrustCode = req.EntrustCode;
				}
				result.WeaveType = rsp.WeaveType;
				callback?.Invoke(result, isEnd);
			}), -1, req.SubSysId).Execute(T2Comm);
		}

		/// <summary>
		/// Cancels an order identified by EntrustNo, reference, session number and init date. It is
		/// sent once with req.SubSysId, and, like ReqEntrust, it reads the manual-order and
		/// algorithm fields through a cast to ReqLMEStrategyVerify.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqWithdraw(ReqWithdrawField req, Action<RspWithdraw, bool> callback)
		{
			return new RequestHelper<Req8105003, Rsp8105003>(new Req8105003
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				OperatorNo = User.OperatorNo,
				Password = User.Password,
				UserToken = User.UserToken,
				ExchangeType = req.ExchangeType,
				EntrustNo = req.EntrustNo,
				PtEntrustReference = req.EntrustReference,
				PtSessionNo = req.SessionNo,
				ConfirmId = req.ConfirmId,
				InitDate = req.InitDate,
				TraderId = req.TraderId,
				TraderAccount = req.FundAccount,
				ProdAccount = req.ProdAccount,
				ManualOrderIndicator = (char)((ReqLMEStrategyVerify)req).ManualOrderIndicator,
				MifidAlgorithmId = ((ReqLMEStrategyVerify)req).MifidAlgorithmId,
				MifidAlgorithmIdType = (int)((ReqLMEStrategyVerify)req).MifidAlgorithmIdType
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8105003 rsp = obj as Rsp8105003;
				RspWithdraw result = new RspWithdraw();
				result.RequestID = rsp.RequestID;
				// A zero order number in the reply falls back to the request's. Example: reply 0
				// with req.EntrustNo 7 gives 7, and reply 9 gives 9. OldEntrustNo always holds the
				// request's number.
				result.EntrustNo = ((rsp.EntrustNo == 0) ? req.EntrustNo : rsp.EntrustNo);
				result.OldEntrustNo = req.EntrustNo;
				// EntrustReference here holds the reply's withdraw reference, not the original
				// order reference.
				result.EntrustReference = rsp.WithdrawReference;
				result.ExchangeType = rsp.ExchangeType;
				// A blank reply code is replaced by req.EntrustCode.
				result.EntrustCode = (string.IsNullOrWhiteSpace(rsp.FutuCode) ? req.EntrustCode : rsp.FutuCode);
				result.WithdrawAmount = rsp.WithdrawAmount;
				result.EntrustStatus = rsp.EntrustStatus;
				result.EntrustTime = rsp.EntrustTime;
				result.ErrorNo = rsp.ErrorNo;
				result.ErrorInfo = rsp.ErrorInfo;
				callback?.Invoke(result, isEnd);
			}), -1, req.SubSysId).Execute(T2Comm);
		}

		/// <summary>
		/// Amends the price, amount or trigger price of an existing order identified by EntrustNo,
		/// reference and session. It is sent once with req.SubSysId and uses the same
		/// ReqLMEStrategyVerify cast as ReqEntrust.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int EntrustChange(ReqEntrustField req, Action<RspEntrust, bool> callback)
		{
			return new RequestHelper<Req8105008, Rsp8105008>(new Req8105008
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				BranchNo = User.BranchNo,
				OperatorNo = User.OperatorNo,
				Password = User.Password,
				UserToken = User.UserToken,
				ExchangeType = req.ExchangeType,
				EntrustNo = req.EntrustNo,
				PtEntrustReference = req.EntrustReference,
				PtSessionNo = req.SessionNo,
				WithdrawReference = req.WithdrawReference,
				InitDate = req.InitDate,
				EntrustAmount = req.EntrustAmount,
				FutuEntrustPrice = req.EntrustPrice,
				SpringPrice = req.SpringPrice,
				ConfirmId = req.ConfirmId,
				TraderId = req.TraderId,
				TraderAccount = req.FundAccount,
				ProdAccount = req.ProdAccount,
				ManualOrderIndicator = (char)((ReqLMEStrategyVerify)req).ManualOrderIndicator,
				MifidAlgorithmId = ((ReqLMEStrategyVerify)req).MifidAlgorithmId,
				MifidAlgorithmIdType = (int)((ReqLMEStrategyVerify)req).MifidAlgorithmIdType
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8105008 rsp = obj as Rsp8105008;
				RspEntrust result = new RspEntrust();
				result.RequestID = rsp.RequestID;
				result.ErrorInfo = rsp.ErrorInfo;
				result.ErrorNo = rsp.ErrorNo;
				// Here EntrustNo keeps the original order number from req, and NewEntrustNo
				// carries the number the reply returned. In ReqEntrust, EntrustNo is the server's
				// number.
				result.EntrustNo = req.EntrustNo;
				result.NewEntrustNo = rsp.EntrustNo;
				result.EntrustReference = rsp.PtEntrustReference;
				if (string.IsNullOrWhiteSpace(result.EntrustReference))
				{
					result.EntrustReference = req.EntrustReference;
				}
				result.ExchangeType = rsp.ExchangeType;
				result.EntrustCode = rsp.FutuCode;
				// Side, open/close direction, hedge, amount and price are echoed from the request,
				// so they show what was asked for, not what the reply confirms.
				result.EntrustBs = req.EntrustBs;
				result.EntrustKp = req.EntrustKp;
				result.HedgeType = req.Hedge;
				result.EntrustAmount = req.EntrustAmount;
				result.EntrustPrice = req.EntrustPrice;
				result.EntrustStatus = rsp.EntrustStatus;
				result.EntrustTime = rsp.EntrustTime;
				result.SessionNo = rsp.PtSessionNo;
				result.FundAccount = req.FundAccount;
				result.BrokerId = req.BrokerId;
				result.TraderId = req.TraderId;
				result.ProdAccount = req.ProdAccount;
				result.CombiNo = req.CombiNo;
				result.InitDate = req.InitDate;
				// A blank reply code falls back to req.EntrustCode, as in ReqEntrust.
				if (string.IsNullOrWhiteSpace(result.EntrustCode))
				{
					result.EntrustCode = req.EntrustCode;
				}
				callback?.Invoke(result, isEnd);
			}), -1, req.SubSysId).Execute(T2Comm);
		}

		/// <summary>
		/// Queries one fund snapshot for req.TradeUnit in req.MoneyType, with no paging. OpStation
		/// is filled from User.FrontAddress.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
		{
			return new RequestHelper<Req8106000, Rsp8106000>(new Req8106000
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
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8106000 rsp = obj as Rsp8106000;
				RspFutuQryFund result = new RspFutuQryFund();
				result.RequestID = rsp.RequestID;
				result.ErrorNo = rsp.ErrorNo;
				result.ErrorInfo = rsp.ErrorInfo;
				result.TraderId = rsp.TraderId;
				result.FundAccount = rsp.TraderAccount;
				result.MoneyType = rsp.MoneyType;
				result.CurrentBalance = rsp.CurrentBalance;
				result.EnableBalance = rsp.EnableBalance;
				result.FrozenBalance = rsp.FrozenBalance;
				result.UnfrozenBalance = rsp.UnfrozenBalance;
				result.EntrustBalance = rsp.EntrustBalance;
				result.HoldIncome = rsp.HoldIncome;
				result.HoldIncomeFloat = rsp.HoldIncomeFloat;
				result.BeginEquityBalance = rsp.BeginEquityBalance;
				result.EquityBalance = rsp.EquityBalance;
				result.DropIncome = rsp.DropIncome;
				result.DropIncomeFloat = rsp.DropIncomeFloat;
				result.BusinessFare = rsp.BusinessFare;
				result.HoldMargin = rsp.HoldMargin;
				result.ClientRiskRate = rsp.ClientRiskRate;
				result.PreEntrustBalance = rsp.PreEntrustBalance;
				result.FetchBalance = rsp.FetchBalance;
				result.FutuImpawnBalance = rsp.FutuImpawnBalance;
				result.InPremium = rsp.InPremium;
				result.OutPremium = rsp.OutPremium;
				result.EntrustFare = rsp.EntrustFare;
				result.MarketBalance = rsp.MarketBalance;
				result.DynaMarketValue = rsp.DynaMarketValue;
				result.InBalance = rsp.InBalance;
				result.OutBalance = rsp.OutBalance;
				// BranchNo comes from User, not from the response. The callback is invoked
				// directly, so it must not be null.
				result.BranchNo = User.BranchNo;
				callback(result, isEnd);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Queries orders. The request is built once, and _server.Version then picks one of two
		/// response types. Both branches apply the same paging rule and the same ConvertOrder
		/// mapping.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryOrder(ReqQryField req, Action<RspQryOrder, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			Req8106001 orderReq = new Req8106001();
			orderReq.RequestID = req.RequestID;
			orderReq.UserToken = User.UserToken;
			orderReq.OpBranchNo = User.OpBranchNo;
			orderReq.OpEntrustWay = User.OpEntrustWay;
			orderReq.BranchNo = User.BranchNo;
			orderReq.OperatorNo = User.OperatorNo;
			orderReq.Password = User.Password;
			orderReq.TraderId = req.TraderId;
			orderReq.TraderAccount = req.TradeUnit;
			orderReq.ExchangeType = req.ExchangeType;
			orderReq.FutuCode = req.Code;
			orderReq.EnEntrustStatus = req.EnEntrustStatus;
			orderReq.SortDirection = req.QueryDirection;
			orderReq.EntrustNo = req.EntrustNo;
			orderReq.EntrustType = req.EntrustType;
			// A RequestNum of 0 sends 500 rows. Any other value, including a negative one, is sent
			// unchanged.
			orderReq.RequestNum = ((req.RequestNum == 0) ? 500 : req.RequestNum);
			orderReq.PositionStr = req.PositionStr;
			orderReq.DirectNo = req.DirectNo;
			orderReq.EntrustSerialNo = req.SerialNo;
			orderReq.RetransType = req.RetransType;
			orderReq.ArbitCode = req.ArbitCode;
			orderReq.PtcombiNo = req.CombiNo;
			orderReq.WeaveType = req.WeaveType;
			orderReq.InitDate = req.InitDate;
			// _server.Version is compared with two fixed strings from Texts. On a match, the
			// extended Rsp8106001Ext response type is requested.
			if (_server.Version == Texts.DP0UubCSFk(6) || _server.Version == Texts.DP0UubCSFk(12))
			{
				return new RequestHelper<Req8106001, Rsp8106001Ext>(orderReq, new Action<object, bool>(delegate(object obj, bool isEnd)
				{
					Rsp8106001Ext rsp = obj as Rsp8106001Ext;
					bool isLast = isEnd;
					if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
					{
						isLast = false;
						req.PositionStr = rsp.PositionStr;
						PagingData.GetInstance().EnterQueue(this, method, req, callback);
					}
					// The extended response goes through the same ConvertOrder mapping as the
					// plain one.
					RspQryOrder result = ConvertOrder(rsp);
					callback?.Invoke(result, isLast);
				}), -1, -1).Execute(T2Comm);
			}
			// Any other version uses the plain Rsp8106001 response type.
			return new RequestHelper<Req8106001, Rsp8106001>(orderReq, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8106001 rsp = obj as Rsp8106001;
				bool isLast = isEnd;
				if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
				{
					isLast = false;
					req.PositionStr = rsp.PositionStr;
					PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				RspQryOrder result = ConvertOrder(rsp);
				callback?.Invoke(result, isLast);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Queries fills. Besides the usual paging, the last cursor is kept in
		/// _positionStrDictionary keyed by the request's FunctionID. A stored cursor replaces
		/// req.PositionStr on every later call, so a new call resumes from the stored cursor rather
		/// than from the caller's.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryBusiness(ReqQryField req, Action<RspQryBusiness, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			Req8106002 treq = new Req8106002();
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
			treq.RequestNum = ((req.RequestNum == 0) ? 500 : req.RequestNum);
			treq.PositionStr = req.PositionStr;
			treq.BusinessSerialNo = req.BusinessSerialNo;
			treq.RetransType = req.RetransType;
			treq.PtcombiNo = req.CombiNo;
			// When a cursor is stored for this FunctionID it is sent; otherwise the caller's
			// PositionStr is sent.
			if (_positionStrDictionary.ContainsKey(treq.FunctionID))
			{
				treq.PositionStr = _positionStrDictionary[treq.FunctionID];
			}
			return new RequestHelper<Req8106002, Rsp8106002>(treq, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8106002 rsp = obj as Rsp8106002;
				bool isLast = isEnd;
				// The dictionary is updated only at a batch end with a non-empty cursor. An empty
				// cursor leaves the previous entry in place, so the next call sends that stored
				// cursor again.
				if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
				{
					isLast = false;
					if (_positionStrDictionary.ContainsKey(treq.FunctionID))
					{
						_positionStrDictionary[treq.FunctionID] = rsp.PositionStr;
					}
					else
					{
						_positionStrDictionary.Add(treq.FunctionID, rsp.PositionStr);
					}
					req.PositionStr = rsp.PositionStr;
					PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				RspQryBusiness result = new RspQryBusiness();
				result.UserInfo = User;
				result.InitDate = rsp.InitDate;
				result.BusinessId = rsp.BusinessId;
				result.BusinessTime = rsp.BusinessTime;
				result.EntrustCode = rsp.FutuCode;
				// CodeName is set to an empty string rather than looked up.
				result.CodeName = string.Empty;
				result.ExchangeType = rsp.ExchangeType;
				result.EntrustBs = rsp.EntrustBs;
				result.EntrustKp = rsp.FuturesDirection;
				result.BusinessPrice = rsp.FutuBusinessPrice;
				result.BusinessAmount = rsp.BusinessAmount;
				result.BusinessFare = rsp.BusinessFare;
				result.BusinessBalance = rsp.BusinessBalance;
				result.EntrustNo = rsp.EntrustNo;
				result.EntrustReference = rsp.PtEntrustReference;
				result.SessionNo = rsp.PtSessionNo;
				result.HedgeType = rsp.HedgeType;
				result.TraderId = rsp.TraderId;
				result.ProdAccount = rsp.ProdAccount;
				result.FundAccount = rsp.TraderAccount;
				result.BrokerId = rsp.BrokerId;
				result.AccessPlatType = rsp.AccessPlatType;
				result.CombiNo = rsp.PtcombiNo;
				result.JoinInitDate = rsp.JoinInitDate;
				result.PositionStr = rsp.PositionStr;
				result.CurrDate = rsp.CurrDate;
				// Times above six digits are divided by 1000. Example: 143025000 becomes 143025,
				// while 143025 is left as is.
				if (result.BusinessTime > 999999)
				{
					result.BusinessTime /= 1000;
				}
				callback?.Invoke(result, isLast);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Queries positions with the usual paging. The response object itself is patched (account
		/// and cursor) before the cursor test and the mapping, so both see the patched values.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryHold(ReqQryField req, Action<RspQryHold, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			Req8106003 treq = new Req8106003();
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
			// RequestNum is sent exactly as given. Unlike QryOrder, no default is applied.
			treq.RequestNum = req.RequestNum;
			// A NUL HedgeFlag is sent as '1'; any other char is sent unchanged.
			treq.HedgeFlag = ((req.HedgeFlag == '\0') ? '1' : req.HedgeFlag);
			treq.PositionStr = req.PositionStr;
			return new RequestHelper<Req8106003, Rsp8106003>(treq, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8106003 rsp = obj as Rsp8106003;
				// An empty account in the reply is filled with the account the request was sent
				// for, so FundAccount below is never blank because of the reply alone.
				if (string.IsNullOrEmpty(rsp.TraderAccount))
				{
					rsp.TraderAccount = treq.TraderAccount;
				}
				// The cursor is trimmed first, so a cursor of only spaces, such as "   ", becomes
				// empty and ends paging. A null cursor stays null.
				rsp.PositionStr = rsp.PositionStr?.Trim();
				bool isLast = isEnd;
				if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
				{
					isLast = false;
					req.PositionStr = rsp.PositionStr;
					PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				RspQryHold result = new RspQryHold();
				result.UserInfo = User;
				result.EntrustCode = rsp.FutuCode;
				result.MoneyType = rsp.MoneyType;
				// HoldAmount is the sum of real and old amounts cast to int, while CurrentAmount
				// takes only the real part. Example: real 3 and old 2 give HoldAmount 5 and
				// CurrentAmount 3.
				result.HoldAmount = (int)(rsp.RealCurrentAmount + rsp.OldCurrentAmount);
				result.EnableAmount = rsp.EnableAmount;
				result.CurrentAmount = (int)rsp.RealCurrentAmount;
				result.RealEnableAmount = rsp.RealEnableAmount;
				result.EntrustBs = rsp.EntrustBs;
				// EntrustKp is set to '1' for every position row.
				result.EntrustKp = '1';
				// AveragePrice takes AverageHoldPrice, while CostPrice takes the reply's
				// AveragePrice field.
				result.AveragePrice = rsp.AverageHoldPrice;
				result.CostPrice = rsp.AveragePrice;
				result.HoldIncome = rsp.HoldIncome;
				result.HoldIncomeFloat = rsp.HoldIncomeFloat;
				result.LastPrice = rsp.FutuLastPrice;
				result.HoldMargin = rsp.HoldMargin;
				// A space hedge type becomes '0'. Any other value, including NUL, passes through.
				result.Hedge = ((rsp.HedgeType != ' ') ? rsp.HedgeType : '0');
				result.PositionStr = rsp.PositionStr;
				result.RealOpenBalance = rsp.RealOpenBalance;
				result.OldCurrentAmount = rsp.OldCurrentAmount;
				result.TASPositionPrice = rsp.TasAverageHoldPrice;
				result.TASPositionVolumn = rsp.TasCurrentAmount;
				result.ExchangeType = rsp.ExchangeType;
				result.TraderId = rsp.TraderId;
				result.BrokerId = rsp.BrokerId;
				result.ProdAccount = rsp.ProdAccount;
				result.FundAccount = rsp.TraderAccount;
				result.AccessPlatType = rsp.AccessPlatType;
				callback?.Invoke(result, isLast);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Queries per-lot position detail with the usual paging. The request filters only by
		/// exchange, code and side, with no trader or account. Each row carries User.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryHoldDetail(ReqQryHoldDetail req, Action<RspFutuQryHoldDetail, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			return new RequestHelper<Req8106004, Rsp8106004>(new Req8106004
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				OperatorNo = User.OperatorNo,
				Password = User.Password,
				UserToken = User.UserToken,
				BranchNo = User.BranchNo,
				ExchangeType = req.ExchangeType,
				FutuCode = req.Code,
				EntrustBs = req.EntrustBs,
				RequestNum = req.RequestNum,
				PositionStr = req.PositionStr
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8106004 rsp = obj as Rsp8106004;
				RspFutuQryHoldDetail result = new RspFutuQryHoldDetail();
				result.RequestID = rsp.RequestID;
				result.ErrorNo = rsp.ErrorNo;
				result.ErrorInfo = rsp.ErrorInfo;
				result.OpenDate = rsp.OpenDate;
				result.SerialNo = rsp.SerialNo;
				result.BranchNo = rsp.BranchNo;
				result.FundAccount = rsp.TraderAccount;
				result.ExchangeType = rsp.ExchangeType;
				result.FutuCode = rsp.FutuCode;
				result.EntrustBs = rsp.EntrustBs;
				result.HedgeType = rsp.HedgeType;
				result.MoneyType = rsp.MoneyType;
				result.BeginAmount = rsp.BeginAmount;
				result.CurrentAmount = rsp.CurrentAmount;
				result.BusinessAmount = rsp.BusinessAmount;
				result.FutuOpenPrice = rsp.FutuOpenPrice;
				result.SquarePrice = rsp.SquarePrice;
				result.HoldMargin = rsp.HoldMargin;
				result.HoldIncome = rsp.HoldIncome;
				result.HoldIncomeFloat = rsp.HoldIncomeFloat;
				result.DropAmount = rsp.DropAmount;
				result.DropBalance = rsp.DropBalance;
				result.BusinessId = rsp.BusinessId;
				result.AmountPerHand = rsp.AmountPerHand;
				result.MarginPerHand = rsp.MarginPerHand;
				result.ArbitholdId = rsp.ArbitholdId;
				result.PositionStr = rsp.PositionStr;
				result.TraderId = rsp.TraderId;
				result.ProdAccount = rsp.ProdAccount;
				result.User = User;
				bool isLast = isEnd;
				if (isEnd && !string.IsNullOrEmpty(rsp.PositionStr))
				{
					isLast = false;
					req.PositionStr = rsp.PositionStr;
					PagingData.GetInstance().EnterQueue(this, method, req, callback);
				}
				// The callback is invoked directly, so it must not be null.
				callback(result, isLast);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Fetches one snapshot quote for req.Code in a single call. The reply is mapped by
		/// ConvertSnapshot and isEnd is passed through unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
		{
			return new RequestHelper<Req8020022, Rsp8020022>(new Req8020022
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				OperatorNo = User.OperatorNo,
				Password = User.Password,
				UserToken = User.UserToken,
				FutuCode = req.Code
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				RspQryHQSnapshot result = ConvertSnapshot(obj as Rsp8020022);
				callback?.Invoke(result, isEnd);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Sends the same request and uses the same mapping as QryCodeQuote. The combination code
		/// travels in FutuCode.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryCombineCodeQuote(ReqQryField req, Action<RspQryHQSnapshot, bool> callback)
		{
			return new RequestHelper<Req8020022, Rsp8020022>(new Req8020022
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				OperatorNo = User.OperatorNo,
				Password = User.Password,
				UserToken = User.UserToken,
				FutuCode = req.Code
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				RspQryHQSnapshot result = ConvertSnapshot(obj as Rsp8020022);
				callback?.Invoke(result, isEnd);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Fund query on the main account. Unlike QryFund, the request sends no TraderId,
		/// FundAccount is read from the reply's FundAccount, and fewer balance fields are mapped.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryMainAccountFund(ReqQryField req, Action<RspFutuQryFund, bool> callback)
		{
			return new RequestHelper<Req8106010, Rsp8106010>(new Req8106010
			{
				RequestID = req.RequestID,
				MoneyType = req.MoneyType,
				TraderAccount = req.TradeUnit,
				OperatorNo = User.OperatorNo,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				OpStation = User.FrontAddress,
				BranchNo = User.BranchNo,
				Password = User.Password,
				UserToken = User.UserToken
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8106010 rsp = obj as Rsp8106010;
				RspFutuQryFund result = new RspFutuQryFund();
				result.RequestID = rsp.RequestID;
				result.ErrorNo = rsp.ErrorNo;
				result.ErrorInfo = rsp.ErrorInfo;
				result.TraderId = rsp.TraderId;
				result.FundAccount = rsp.FundAccount;
				result.MoneyType = rsp.MoneyType;
				result.CurrentBalance = rsp.CurrentBalance;
				result.EnableBalance = rsp.EnableBalance;
				result.FetchBalance = rsp.FetchBalance;
				result.FrozenBalance = rsp.FrozenBalance;
				result.UnfrozenBalance = rsp.UnfrozenBalance;
				result.MarketBalance = rsp.MarketBalance;
				result.HoldIncome = rsp.HoldIncome;
				result.HoldIncomeFloat = rsp.HoldIncomeFloat;
				result.BeginEquityBalance = rsp.BeginEquityBalance;
				result.EquityBalance = rsp.EquityBalance;
				result.DropIncome = rsp.DropIncome;
				result.DropIncomeFloat = rsp.DropIncomeFloat;
				result.BusinessFare = rsp.BusinessFare;
				result.OutBalance = rsp.OutBalance;
				result.InBalance = rsp.InBalance;
				result.HoldMargin = rsp.HoldMargin;
				result.ClientRiskRate = rsp.ClientRiskRate;
				result.FutuImpawnBalance = rsp.FutuImpawnBalance;
				// BranchNo comes from User. The callback is invoked directly and must not be null.
				result.BranchNo = User.BranchNo;
				callback(result, isEnd);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Pages through the contract list for an exchange and code. CodeCount is raised once for
		/// every response record across all pages, and the final page logs the method and the
		/// running count.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryCodeInfo(ReqCodeInfoField req, Action<RspQryHQSnapshot, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			return new RequestHelper<Req8106011, Rsp8106011>(new Req8106011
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
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8106011 rsp = obj as Rsp8106011;
				// Nothing in this method resets CodeCount, so the logged figure includes records
				// from earlier calls made while the count kept running.
				int codeCount = CodeCount;
				CodeCount = codeCount + 1;
				bool isLast = isEnd;
				if (isEnd)
				{
					if (!string.IsNullOrEmpty(rsp.PositionStr))
					{
						isLast = false;
						req.PositionStr = rsp.PositionStr;
						PagingData.GetInstance().EnterQueue(this, method, req, callback);
					}
					else
					{
						isLast = true;
						// The log line joins two fixed texts from Texts with the method and the
						// current CodeCount.
						NLogger.LogSysInfo(Texts.DP0UubCSFk(3126) + method + Texts.DP0UubCSFk(3166) + CodeCount, "");
					}
				}
				// TransformData.FutuCodeInfoToHQCode does the field mapping. The paging decision
				// above does not depend on its result.
				RspQryHQSnapshot result = Prironor.Api.TradeApi.Extend.TransformData.FutuCodeInfoToHQCode(rsp);
				callback?.Invoke(result, isLast);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Pages through combination contracts for an exchange and arbitrage code. Each row becomes
		/// a snapshot that carries only code, price step, amount limits, exchange and fixed product
		/// markers.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int QryFutuCombineCode(ReqCombineCodeQry req, Action<RspQryHQSnapshot, bool> callback)
		{
			MethodBase method = new StackFrame(0).GetMethod();
			return new RequestHelper<Req8106012, Rsp8106012>(new Req8106012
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
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8106012 rsp = obj as Rsp8106012;
				RspQryHQSnapshot result = new RspQryHQSnapshot();
				result.Code = rsp.ArbitCode;
				// TickSize and PriceStep both take the reply's FutuPriceStep.
				result.TickSize = rsp.FutuPriceStep;
				result.PriceStep = rsp.FutuPriceStep;
				result.MaxLimitedAmount = rsp.MaxLimitAmount;
				// A zero minimum becomes 1. Example: MinLimitAmount 0 gives 1, and 5 gives 5.
				result.MinLimitedAmount = ((rsp.MinLimitAmount == 0) ? 1 : rsp.MinLimitAmount);
				result.ExchangeType = rsp.ExchangeType;
				result.OriginalExchangeType = rsp.ExchangeType;
				// ProductType '3' and BusiType.Futures are the same for every row.
				result.ProductType = '3';
				result.BusiType = BusiType.Futures;
				// CodeName depends on whether ExchangeType contains one of two fixed texts from
				// Texts, and the first test wins. With a null or empty exchange, or neither text
				// present, CodeName keeps its default.
				if (!string.IsNullOrEmpty(rsp.ExchangeType) && rsp.ExchangeType.IndexOf(Texts.DP0UubCSFk(2846)) != -1)
				{
					result.CodeName = Texts.DP0UubCSFk(3194);
				}
				else if (!string.IsNullOrEmpty(rsp.ExchangeType) && rsp.ExchangeType.IndexOf(Texts.DP0UubCSFk(2838)) != -1)
				{
					result.CodeName = Texts.DP0UubCSFk(3210);
				}
				// CombiCodeCount counts every row, filtered or not, and nothing in this method
				// resets it.
				int codeCount = CombiCodeCount;
				CombiCodeCount = codeCount + 1;
				bool isLast = isEnd;
				if (isEnd)
				{
					if (!string.IsNullOrEmpty(rsp.PositionStr))
					{
						isLast = false;
						req.PositionStr = rsp.PositionStr;
						PagingData.GetInstance().EnterQueue(this, method, req, callback);
					}
					else
					{
						isLast = true;
						NLogger.LogSysInfo(Texts.DP0UubCSFk(3226) + method + Texts.DP0UubCSFk(3276) + CombiCodeCount, "");
					}
				}
				// Only rows whose ArbitStatus is 'N' are delivered as data. Other rows invoke the
				// callback with null and the same isLast, so a filtered-out final row still
				// reports the end. Callers must accept a null result.
				if (rsp.ArbitStatus == 'N')
				{
					callback?.Invoke(result, isLast);
				}
				else
				{
					callback?.Invoke(null, isLast);
				}
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Queries the trader's risk threshold. It uses dimension level 1, dimension type '3', a
		/// fixed risk index id from Texts and query flag '0', with req.TraderId as the dimension
		/// id. No User credentials are sent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqQryOperatorLimit(ReqOperatorLimitQry req, Action<RspOperatorLimitQry, bool> callback)
		{
			return new RequestHelper<Req8302400, Rsp8302400>(new Req8302400
			{
				RequestID = req.RequestID,
				DimLevel = 1,
				DimType = '3',
				DimId = req.TraderId,
				RiskIndexId = Texts.DP0UubCSFk(2228),
				RiskQryFlag = '0'
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8302400 rsp = obj as Rsp8302400;
				RspOperatorLimitQry result = new RspOperatorLimitQry();
				result.RequestID = rsp.RequestID;
				result.ErrorNo = rsp.ErrorNo;
				result.ErrorInfo = rsp.ErrorInfo;
				result.TraderId = rsp.DimId;
				result.TradeLimit = rsp.ThresholdValue;
				// The available limit is the threshold minus the warning value. Example: threshold
				// 100 and warning 30 give 70.
				result.EnanbleLimit = rsp.ThresholdValue - rsp.RiskWarnValue;
				callback(result, isEnd);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Queries the trading status of an exchange and code type in a single call. The callback
		/// is invoked directly and must not be null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int ReqExchangeStatusQry(ReqExchangeStatusQry req, Action<RspFutuExchangeStatusQry, bool> callback)
		{
			return new RequestHelper<Req8020026, Rsp8020026>(new Req8020026
			{
				RequestID = req.RequestID,
				OpBranchNo = User.OpBranchNo,
				OpEntrustWay = User.OpEntrustWay,
				OperatorNo = User.OperatorNo,
				Password = User.Password,
				UserToken = User.UserToken,
				ExchangeType = req.ExchangeType,
				FutucodeType = req.FutuCodeType
			}, new Action<object, bool>(delegate(object obj, bool isEnd)
			{
				Rsp8020026 rsp = obj as Rsp8020026;
				RspFutuExchangeStatusQry result = new RspFutuExchangeStatusQry();
				result.RequestID = rsp.RequestID;
				result.ErrorNo = rsp.ErrorNo;
				result.ErrorInfo = rsp.ErrorInfo;
				result.FutuExchType = rsp.ExchangeType;
				result.FutuCodeType = rsp.FutucodeType;
				result.EntradeFlag = rsp.EntradeFlag;
				callback(result, isEnd);
			}), -1, -1).Execute(T2Comm);
		}

		/// <summary>
		/// Registers three push subscriptions on T2Suber: orders, fills and exchange status. Each
		/// one converts the push and forwards it to its callback. The method returns -1 when there
		/// is no subscriber or the summed Subscriber results are zero or less, and 0 otherwise.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int Subscribe(Action<PushOrderRtn> orderRtn, Action<PushTradeRtn> tradeRtn, Action<RspExchangeStatus> exchStatusRtn, Action<RspClientNotice> clientNoticeRtn)
		{
			if (T2Suber == null)
			{
				return -1;
			}
			// Sum of the three Subscriber return values. Example: results 0, 0 and 1 give 1, so
			// the method returns 0; results 0, 0 and 0 give 0, so it returns -1.
			int subscribed = 0;
			Sub10000 orderSub = new Sub10000();
			orderSub.BranchNo = User.BranchNo;
			orderSub.OpBranchNo = User.OpBranchNo;
			orderSub.OpEntrustWay = User.OpEntrustWay;
			orderSub.Password = User.Password;
			orderSub.UserToken = User.UserToken;
			orderSub.OperatorNo = User.OperatorNo;
			// This is the same version test as QryOrder. A match subscribes to the extended order
			// push type.
			if (_server.Version == Texts.DP0UubCSFk(6) || _server.Version == Texts.DP0UubCSFk(12))
			{
				subscribed += T2Suber.Subscriber<Push10000Ext>(orderSub, delegate(IApiRsp rsppush)
				{
					Push10000Ext push = rsppush as Push10000Ext;
					// A push of any other type is dropped without calling orderRtn.
					if (push != null)
					{
						// The extended push goes through the same ConvertPushOrder mapping as the
						// plain push.
						PushOrderRtn orderData = ConvertPushOrder(push);
						orderRtn?.Invoke(orderData);
					}
				}, true);
			}
			else
			{
				subscribed += T2Suber.Subscriber<Push10000>(orderSub, delegate(IApiRsp rsppush)
				{
					Push10000 push = rsppush as Push10000;
					if (push != null)
					{
						PushOrderRtn orderData = ConvertPushOrder(push);
						orderRtn?.Invoke(orderData);
					}
				}, true);
			}
			// The fill subscription uses the same user fields as the order subscription.
			Sub10001 tradeSub = new Sub10001();
			tradeSub.BranchNo = User.BranchNo;
			tradeSub.OpBranchNo = User.OpBranchNo;
			tradeSub.OpEntrustWay = User.OpEntrustWay;
			tradeSub.Password = User.Password;
			tradeSub.UserToken = User.UserToken;
			tradeSub.OperatorNo = User.OperatorNo;
			// Each fill push is copied into a PushTradeRtn. The Pt-prefixed reference and session
			// fields map to EntrustReference and SessionNo.
			subscribed += T2Suber.Subscriber<Push10001>(tradeSub, delegate(IApiRsp rsppush)
			{
				Push10001 push = rsppush as Push10001;
				PushTradeRtn tradeData = new PushTradeRtn();
				tradeData.TopicName = push.TopicName;
				tradeData.IssueType = push.IssueType;
				tradeData.InitDate = push.InitDate;
				tradeData.TraderId = push.TraderId;
				tradeData.BrokerId = push.BrokerId;
				tradeData.ProdAccount = push.ProdAccount;
				tradeData.FundAccount = push.FundAccount;
				tradeData.AccessPlatType = push.AccessPlatType;
				tradeData.BranchNo = push.BranchNo;
				tradeData.Code = push.FutuCode;
				tradeData.CodeName = push.FutuName;
				tradeData.EntrustStatus = push.EntrustStatus;
				tradeData.BusinessAmountTot = push.BusinessAmountTot;
				tradeData.EntrustBs = push.EntrustBs;
				tradeData.HedgeType = push.HedgeType;
				tradeData.FuturesDirection = push.FuturesDirection;
				tradeData.EntrustNo = push.EntrustNo;
				tradeData.BusinessId = push.BusinessId;
				tradeData.BusinessTime = push.BusinessTime;
				tradeData.CurrDate = push.CurrDate;
				tradeData.CurrTime = push.CurrTime;
				tradeData.EntrustAmount = push.EntrustAmount;
				tradeData.EntrustPrice = push.FutuEntrustPrice;
				tradeData.BusinessPrice = push.FutuBusinessPrice;
				tradeData.BusinessAmount = push.BusinessAmount;
				tradeData.BusinessFare = push.BusinessFare;
				tradeData.BusinessMargin = push.BusinessMargin;
				tradeData.CodeType = push.FutucodeType;
				tradeData.SerialNo = push.SerialNo;
				tradeData.MoneyType = push.MoneyType;
				tradeData.BusinessBalance = push.BusinessBalance;
				tradeData.ExchangeType = push.ExchangeType;
				tradeData.PtinvestAccount = push.PtinvestAccount;
				tradeData.OperatorNo = push.OperatorNo;
				tradeData.OrganProp = push.OrganProp;
				tradeData.ErrorNo = push.ErrorNo;
				tradeData.ErrorInfo = push.ErrorInfo;
				tradeData.RequestID = push.RequestID;
				tradeData.EntrustReference = push.PtEntrustReference;
				tradeData.BusinessSerialNo = push.BusinessSerialNo;
				tradeData.SessionNo = push.PtSessionNo;
				tradeData.EntrustSerialNo = push.EntrustSerialNo;
				tradeData.CombiNo = push.CombiNo;
				tradeData.JoinInitDate = push.JoinInitDate;
				tradeRtn?.Invoke(tradeData);
			}, true);
			// The exchange status subscription is registered with no user fields set.
			Sub10012 exchStatusSub = new Sub10012();
			subscribed += T2Suber.Subscriber<Push10012>(exchStatusSub, delegate(IApiRsp rsppush)
			{
				// A direct cast is used here, so a push of another type throws
				// InvalidCastException instead of being skipped.
				Push10012 push = (Push10012)rsppush;
				RspExchangeStatus statusData = new RspExchangeStatus();
				statusData.EnTradeFlag = push.EntradeFlag;
				statusData.ExchStatus = push.ExchStatus;
				statusData.CodeType = push.FutucodeType;
				statusData.ExchangeType = push.ExchangeType;
				statusData.ProductType = push.FutuProductType;
				exchStatusRtn?.Invoke(statusData);
			}, true);
			// A total of zero or less counts as failure even if some of the individual calls
			// returned a positive value.
			if (subscribed <= 0)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Maps a quote reply into a snapshot and builds five bid levels and five offer levels.
		/// OpenInterest and HoldAmount both come from BearAmount, with HoldAmount cast to long.
		/// BuyPx/BuyAmount and SalePx/SaleAmount repeat the first-level values.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private RspQryHQSnapshot ConvertSnapshot(Rsp8020022 rsp)
		{
			RspQryHQSnapshot result = new RspQryHQSnapshot
			{
				ExchangeType = rsp.ExchangeType,
				Code = rsp.FutuCode,
				UpPx = rsp.UplimitedPrice,
				DownPx = rsp.DownlimitedPrice,
				PrevSettlement = rsp.PreSquarePrice,
				Settlement = rsp.SquarePrice,
				OpenPx = rsp.FutuOpenPrice,
				LastPx = rsp.FutuLastPrice,
				BuyPx = rsp.HighBuyPrice,
				BuyAmount = rsp.HighBuyAmount,
				SalePx = rsp.LowSellPrice,
				SaleAmount = rsp.LowSellAmount,
				HighPx = rsp.FutuHighPrice,
				LowPx = rsp.FutuLowPrice,
				ClosePx = rsp.FutuClosePrice,
				PreClosePx = rsp.PreClosePrice,
				BusinessAmount = rsp.BusinessAmount,
				OpenInterest = rsp.BearAmount,
				HoldAmount = (long)rsp.BearAmount,
				PreOpenInterest = rsp.PreBearAmount,
				BusinessBalance = rsp.BusinessBalance,
				PreDelta = rsp.PreDelta,
				CurrDelta = rsp.CurrDelta,
				UpdateTime = rsp.UpdateTime,
				BidGrd = new List<FiveRangeHQ>()
			};
			// Bid level one comes from HighBuyPrice and HighBuyAmount, and levels two to five from
			// BuyPrice2..5. Each count is cast to uint, and index 0 holds level one.
			result.BidGrd.Add(new FiveRangeHQ
			{
				EntrustPx = rsp.HighBuyPrice,
				EntrustCount = (uint)rsp.HighBuyAmount
			});
			result.BidGrd.Add(new FiveRangeHQ
			{
				EntrustPx = rsp.BuyPrice2,
				EntrustCount = (uint)rsp.BuyAmount2
			});
			result.BidGrd.Add(new FiveRangeHQ
			{
				EntrustPx = rsp.BuyPrice3,
				EntrustCount = (uint)rsp.BuyAmount3
			});
			result.BidGrd.Add(new FiveRangeHQ
			{
				EntrustPx = rsp.BuyPrice4,
				EntrustCount = (uint)rsp.BuyAmount4
			});
			result.BidGrd.Add(new FiveRangeHQ
			{
				EntrustPx = rsp.BuyPrice5,
				EntrustCount = (uint)rsp.BuyAmount5
			});
			// Offer level one comes from LowSellPrice and LowSellAmount, and levels two to five
			// from SalePrice2..5, in the same order and with the same uint casts.
			result.OfferGrp = new List<FiveRangeHQ>();
			result.OfferGrp.Add(new FiveRangeHQ
			{
				EntrustPx = rsp.LowSellPrice,
				EntrustCount = (uint)rsp.LowSellAmount
			});
			result.OfferGrp.Add(new FiveRangeHQ
			{
				EntrustPx = rsp.SalePrice2,
				EntrustCount = (uint)rsp.SaleAmount2
			});
			result.OfferGrp.Add(new FiveRangeHQ
			{
				EntrustPx = rsp.SalePrice3,
				EntrustCount = (uint)rsp.SaleAmount3
			});
			result.OfferGrp.Add(new FiveRangeHQ
			{
				EntrustPx = rsp.SalePrice4,
				EntrustCount = (uint)rsp.SaleAmount4
			});
			result.OfferGrp.Add(new FiveRangeHQ
			{
				EntrustPx = rsp.SalePrice5,
				EntrustCount = (uint)rsp.SaleAmount5
			});
			return result;
		}

		/// <summary>
		/// Maps one order row for QryOrder. EntrustCode takes ArbitCode when ArbitCode is
		/// non-blank, and FutuCode otherwise. Example: ArbitCode "" with FutuCode "X1" gives "X1".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private RspQryOrder ConvertOrder(Rsp8106001 rsp)
		{
			RspQryOrder result = new RspQryOrder();
			result.UserInfo = User;
			result.EntrustNo = rsp.EntrustNo;
			result.EntrustTime = rsp.EntrustTime;
			result.EntrustStatus = rsp.EntrustStatus;
			result.EntrustCode = (string.IsNullOrWhiteSpace(rsp.ArbitCode) ? rsp.FutuCode : rsp.ArbitCode);
			result.CodeName = string.Empty;
			result.ExchangeType = rsp.ExchangeType;
			result.EntrustBs = rsp.EntrustBs;
			result.EntrustKp = rsp.FuturesDirection;
			result.EntrustPrice = rsp.FutuEntrustPrice;
			result.BusinessAmount = rsp.BusinessAmount;
			result.EntrustAmount = rsp.EntrustAmount;
			// The resting amount is the entrusted amount minus the filled and withdrawn amounts.
			// Example: 10 entrusted, 3 filled and 2 withdrawn give 5.
			result.GuadanAmount = rsp.EntrustAmount - rsp.BusinessAmount - rsp.WithdrawAmount;
			result.WithdrawAmount = rsp.WithdrawAmount;
			result.Hedge = rsp.HedgeType;
			result.ErrorMessage = rsp.PtErrorMsg;
			result.ErrorNo = rsp.ErrorNo;
			result.ErrorInfo = rsp.ErrorInfo;
			result.BatchNo = rsp.BatchNo;
			result.EntrustType = rsp.EntrustType;
			result.EntrustReference = rsp.PtEntrustReference;
			result.SessionNo = rsp.PtSessionNo;
			result.DirectNo = rsp.DirectNo;
			result.InitDate = rsp.InitDate;
			// Times above six digits are divided by 1000, as in QryBusiness. Example: 93015000
			// becomes 93015.
			if (result.EntrustTime > 999999)
			{
				result.EntrustTime /= 1000;
			}
			result.TraderId = rsp.TraderId;
			result.ProdAccount = rsp.ProdAccount;
			result.FundAccount = rsp.TraderAccount;
			result.BrokerId = rsp.BrokerId;
			result.AccessPlatType = rsp.AccessPlatType;
			result.CombiNo = rsp.PtcombiNo;
			result.PositionStr = rsp.PositionStr;
			result.WeaveType = rsp.WeaveType;
			result.EntrustProp = rsp.PtEntrustProp;
			result.VolumeCondition = rsp.VolumeCondition;
			result.FexMinVolume = rsp.FexMinVolume;
			result.TimeCondition = rsp.TimeCondition;
			result.ValidDate = rsp.ValidDate;
			result.SpringPrice = rsp.SpringPrice;
			result.ConfirmId = rsp.ConfirmId;
			result.CurrDate = rsp.CurrDate;
			return result;
		}

		/// <summary>
		/// Copies an order push into a PushOrderRtn field by field. FutuEntrustPrice maps to
		/// EntrustPrice, PtEntrustReference to EntrustReference, PtSessionNo to SessionNo, and
		/// EntrustSerialNo to SerialNo.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected PushOrderRtn ConvertPushOrder(Push10000 push)
		{
			return new PushOrderRtn
			{
				TopicName = push.TopicName,
				IssueType = push.IssueType,
				InitDate = push.InitDate,
				TraderId = push.TraderId,
				BrokerId = push.BrokerId,
				ProdAccount = push.ProdAccount,
				FundAccount = push.FundAccount,
				AccessPlatType = push.AccessPlatType,
				BranchNo = push.BranchNo,
				EntrustNo = push.EntrustNo,
				MoneyType = push.MoneyType,
				FuturesDirection = push.FuturesDirection,
				EntrustBs = push.EntrustBs,
				HedgeType = push.HedgeType,
				EntrustStatus = push.EntrustStatus,
				EntrustType = push.EntrustType,
				ForcedropReason = push.ForcedropReason,
				VolumeCondition = push.VolumeCondition,
				TimeCondition = push.TimeCondition,
				BatchNo = push.BatchNo,
				OrigEntrustNo = push.OrigEntrustNo,
				EntrustTime = push.EntrustTime,
				ReportTime = push.ReportTime,
				FeedbackTime = push.FeedbackTime,
				EntrustMargin = push.EntrustMargin,
				EntrustFare = push.EntrustFare,
				ExchEntrustMargin = push.ExchEntrustMargin,
				CurrEntrustMargin = push.CurrEntrustMargin,
				CurrEntrustFare = push.CurrEntrustFare,
				CurrExchEntrustMargin = push.CurrExchEntrustMargin,
				EntrustPrice = push.FutuEntrustPrice,
				BusinessBalance = push.BusinessBalance,
				EntrustPrice2 = push.EntrustPrice2,
				EntrustAmount = push.EntrustAmount,
				BusinessAmount = push.BusinessAmount,
				WithdrawAmount = push.WithdrawAmount,
				FexMinVolume = push.FexMinVolume,
				OperatorNo = push.OperatorNo,
				ExchangeType = push.ExchangeType,
				PtinvestAccount = push.PtinvestAccount,
				Code = push.FutuCode,
				CodeName = push.FutuName,
				EntrustProp = push.EntrustProp,
				ConfirmId = push.ConfirmId,
				ErrorMessage = push.ErrorMessage,
				OrganProp = push.OrganProp,
				DirectNo = push.DirectNo,
				WeaveType = push.WeaveType,
				ArbitCode = push.ArbitCode,
				SecondCode = push.SecondCode,
				SpringPrice = push.SpringPrice,
				ValidData = push.ValidData,
				RealMode = push.RealMode,
				ErrorNo = push.ErrorNo,
				ErrorInfo = push.ErrorInfo,
				RequestID = push.RequestID,
				EntrustReference = push.PtEntrustReference,
				SessionNo = push.PtSessionNo,
				SerialNo = push.EntrustSerialNo,
				CombiNo = push.CombiNo,
				CurrDate = push.CurrDate
			};
		}
	}
}
