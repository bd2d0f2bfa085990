/*
 * Translates the native trader API's callbacks into the program's own record types. Each reply
 * handler looks up the DelegateContainer entry stored under the request id as text, handing over
 * the last-row flag. When an entry exists, it builds the record, converts exchange ids with
 * Util.ExchangeIdToLocal and casts code values to char. It then sets ErrorNo and ErrorInfo from
 * the reply info and invokes the stored callback only if it has the expected delegate type. Pushes
 * and connection changes raise events instead. The login reply also writes session facts into the
 * shared UserBase.
 */
using CLRHSInsTraderApi;
using Prironor.Api.TradeApi.Extend;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Runtime.CompilerServices;

namespace Prironor.Api.TradeApi.Message
{
	/// <summary>
	/// Receives the native trader API's callbacks for ClientTradeApiRenreFenImpl. A reply is handed to the
	/// callback registered in the DelegateContainer under its request ID (param holds the caller's own
	/// request ID); unsolicited returns are raised as the events below.
	/// </summary>
	public class RenreFenTraderSpi_Impl : CCLRHSInsTraderSpi
	{
		/// <summary>
		/// Holds the pending callbacks. While it is null, every lookup yields null and each reply
		/// handler does nothing beyond the event raising some of them do.
		/// </summary>
		private DelegateContainer _delegate;
		/// <summary>
		/// The shared user. OnRspOperLogin writes session facts into it, and several query replies
		/// attach it to their records.
		/// </summary>
		private UserBase _userBase;
		/// <summary>
		/// Only AuthCode is read from it, to fill the authenticate reply; a null config leaves that
		/// field unset.
		/// </summary>
		private ServerConfig _config;

		public event Action OnTradeFrontConnected;
		public event Action<int> OnTradeFrontDisconnected;
		/// <summary>
		/// Raised from OnRtnOrder and OnRtnTrade for every pushed record, whether or not any
		/// request is pending.
		/// </summary>
		public event Action<PushOrderRtn> OrderRtn;
		public event Action<PushTradeRtn> TradeRtn;
		/// <summary>
		/// ExerciseRtn and CombRtn are raised from OnRtnExercise and OnRtnCombAction.
		/// ClientNoticeRtn is raised only for notice replies with request id 0 that match no
		/// pending callback.
		/// </summary>
		public event Action<RspExpireSerialQry> ExerciseRtn;
		public event Action<RspCombActionField> CombRtn;
		public event Action<RspClientNotice> ClientNoticeRtn;
		// The native API has no push for these; they stay for the subscribers of ClientTradeApiRenreFenImpl.
		public event Action<RspExchangeStatus> ExchStatusRtn;
		public event Action<RspQryLockField> LockRtn;
		public event Action<RspOptOffsetSerialQry> OPtOffsetRtn;
		public event Action<PushQuoteField> QryQuoteRtn;
		public event Action<PushRiskRtn> RiskRtn;
		public event Action<PushFundTransfer> FundTransferRtn;
		/// <summary>Raised with the last row of an instrument-status query.</summary>
		public event Action ExchStatusQryEndEvent;

		/// <summary>
		/// Stores the three references as given, without checks.
		/// </summary>
		public RenreFenTraderSpi_Impl(DelegateContainer dc, UserBase user, ServerConfig config)
		{
			_delegate = dc;
			_userBase = user;
			_config = config;
		}

		/// <summary>
		/// Only raises the event; no pending callbacks are touched on connect or disconnect.
		/// </summary>
		public void OnFrontConnected()
		{
			OnTradeFrontConnected?.Invoke();
		}

		/// <summary>
		/// The native reason code is passed through unchanged to the OnTradeFrontDisconnected
		/// subscribers.
		/// </summary>
		public void OnFrontDisconnected(int nResult)
		{
			OnTradeFrontDisconnected?.Invoke(nResult);
		}

		/// <summary>
		/// AccountID comes from the reply's operator id. AuthCode comes from the local config, not
		/// from the reply.
		/// </summary>
		public void OnRspAuthenticate(CSHSInsRspAuthenticateField mRspAuthenticate, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			// The key is the native request id as text, and bIsLast is handed to the lookup too. A
			// null result, from no container or no entry, means no caller waits, and the reply is
			// dropped.
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspAuthenticateField rspAuthenticateField = new RspAuthenticateField();
				if (mRspAuthenticate != null)
				{
					rspAuthenticateField.AccountID = mRspAuthenticate.OperatorID;
					rspAuthenticateField.AppID = mRspAuthenticate.AppID;
					rspAuthenticateField.AuthCode = _config?.AuthCode;
				}
				rspAuthenticateField.ErrorNo = mRspInfo.ErrorID;
				rspAuthenticateField.ErrorInfo = mRspInfo.ErrorMsg;
				// param is unboxed to int, so an entry stored with a param of another type throws
				// InvalidCastException, and a null param throws NullReferenceException. The
				// as-cast on the callback skips the invoke silently when the stored delegate has
				// another type.
				rspAuthenticateField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspAuthenticateField, bool>)?.Invoke(rspAuthenticateField, bIsLast);
			}
		}

		/// <summary>
		/// With a null record, only the error fields and the request id are set, so the caller
		/// still gets an answer.
		/// </summary>
		public void OnRspBillConfirm(CSHSInsRspBillConfirmField mRspBillConfirm, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspBillInfoConfirm rspBillInfoConfirm = new RspBillInfoConfirm();
				if (mRspBillConfirm != null)
				{
					rspBillInfoConfirm.FundAccount = mRspBillConfirm.AccountID;
					// The confirm status is a native code; casting it to char keeps the code
					// unchanged.
					rspBillInfoConfirm.BillFlag = (char)mRspBillConfirm.BillConfirmStatus;
				}
				rspBillInfoConfirm.ErrorNo = mRspInfo.ErrorID;
				rspBillInfoConfirm.ErrorInfo = mRspInfo.ErrorMsg;
				rspBillInfoConfirm.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspBillInfoConfirm, bool>)?.Invoke(rspBillInfoConfirm, bIsLast);
			}
		}

		/// <summary>
		/// Copies the insert reply field by field. A null record still yields a record with only
		/// the error info and the request id.
		/// </summary>
		public void OnRspCombActionInsert(CSHSInsRspCombActionInsertField mRspCombActionInsert, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspCombActionInsertField rspCombActionInsertField = new RspCombActionInsertField();
				if (mRspCombActionInsert != null)
				{
					rspCombActionInsertField.AccountID = mRspCombActionInsert.AccountID;
					rspCombActionInsertField.CombOrderSysID = mRspCombActionInsert.CombOrderSysID;
					// The exchange id is mapped to the local code here, as in most handlers of
					// this class. OnRspQuoteAction and OnRspQryQuote copy it raw.
					rspCombActionInsertField.ExchangeID = Util.ExchangeIdToLocal(mRspCombActionInsert.ExchangeID);
					rspCombActionInsertField.InstrumentID = mRspCombActionInsert.InstrumentID;
					rspCombActionInsertField.CombStrategyID = mRspCombActionInsert.CombStrategyID;
					rspCombActionInsertField.CombPositionID = mRspCombActionInsert.CombPositionID;
					rspCombActionInsertField.CombDirection = (char)mRspCombActionInsert.CombDirection;
					rspCombActionInsertField.OrderVolume = mRspCombActionInsert.OrderVolume;
					rspCombActionInsertField.HedgeType = (char)mRspCombActionInsert.HedgeType;
					rspCombActionInsertField.OrderStatus = (char)mRspCombActionInsert.OrderStatus;
					rspCombActionInsertField.InsertTime = mRspCombActionInsert.InsertTime;
					rspCombActionInsertField.Direction = (char)mRspCombActionInsert.Direction;
				}
				rspCombActionInsertField.ErrorNo = mRspInfo.ErrorID;
				rspCombActionInsertField.ErrorInfo = mRspInfo.ErrorMsg;
				rspCombActionInsertField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspCombActionInsertField, bool>)?.Invoke(rspCombActionInsertField, bIsLast);
			}
		}

		/// <summary>
		/// Copies identity, status and volume of the exercise order. The code fields hedge type,
		/// status and close flag are cast to char.
		/// </summary>
		public void OnRspExerciseOrderInsert(CSHSInsRspExerciseOrderInsertField mRspExerciseOrderInsert, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspExerciseOrderInsertField rspExerciseOrderInsertField = new RspExerciseOrderInsertField();
				if (mRspExerciseOrderInsert != null)
				{
					rspExerciseOrderInsertField.AccountID = mRspExerciseOrderInsert.AccountID;
					rspExerciseOrderInsertField.ExchangeID = Util.ExchangeIdToLocal(mRspExerciseOrderInsert.ExchangeID);
					rspExerciseOrderInsertField.BrokerOrderID = mRspExerciseOrderInsert.BrokerOrderID;
					rspExerciseOrderInsertField.ExerciseOrderSysID = mRspExerciseOrderInsert.ExerciseOrderSysID;
					rspExerciseOrderInsertField.ExerciseRef = mRspExerciseOrderInsert.ExerciseRef;
					rspExerciseOrderInsertField.HedgeType = (char)mRspExerciseOrderInsert.HedgeType;
					rspExerciseOrderInsertField.InsertTime = mRspExerciseOrderInsert.InsertTime;
					rspExerciseOrderInsertField.InstrumentID = mRspExerciseOrderInsert.InstrumentID;
					rspExerciseOrderInsertField.OrderStatus = (char)mRspExerciseOrderInsert.OrderStatus;
					rspExerciseOrderInsertField.OrderVolume = mRspExerciseOrderInsert.OrderVolume;
					rspExerciseOrderInsertField.SessionID = mRspExerciseOrderInsert.SessionID;
					rspExerciseOrderInsertField.CloseFlag = (char)mRspExerciseOrderInsert.CloseFlag;
				}
				rspExerciseOrderInsertField.ErrorNo = mRspInfo.ErrorID;
				rspExerciseOrderInsertField.ErrorInfo = mRspInfo.ErrorMsg;
				rspExerciseOrderInsertField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspExerciseOrderInsertField, bool>)?.Invoke(rspExerciseOrderInsertField, bIsLast);
			}
		}

		/// <summary>
		/// Copies the lock type, volume, status and the underlying account and instrument ids. The
		/// other reply fields are not read.
		/// </summary>
		public void OnRspLockInsert(CSHSInsRspLockInsertField mRspExerciseOrderAction, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspLockInsertField rspLockInsertField = new RspLockInsertField();
				if (mRspExerciseOrderAction != null)
				{
					rspLockInsertField.AccountID = mRspExerciseOrderAction.AccountID;
					rspLockInsertField.ExchangeID = Util.ExchangeIdToLocal(mRspExerciseOrderAction.ExchangeID);
					rspLockInsertField.LockOrderSysID = mRspExerciseOrderAction.LockOrderSysID;
					rspLockInsertField.LockType = (char)mRspExerciseOrderAction.LockType;
					rspLockInsertField.InsertTime = mRspExerciseOrderAction.InsertTime;
					rspLockInsertField.OrderVolume = mRspExerciseOrderAction.OrderVolume;
					rspLockInsertField.OrderStatus = (char)mRspExerciseOrderAction.OrderStatus;
					rspLockInsertField.UnderlyingAccountID = mRspExerciseOrderAction.UnderlyingAccountID;
					rspLockInsertField.UnderlyingInstrID = mRspExerciseOrderAction.UnderlyingInstrID;
				}
				rspLockInsertField.ErrorNo = mRspInfo.ErrorID;
				rspLockInsertField.ErrorInfo = mRspInfo.ErrorMsg;
				rspLockInsertField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspLockInsertField, bool>)?.Invoke(rspLockInsertField, bIsLast);
			}
		}

		/// <summary>
		/// Maps the native order reply onto the client's entrust record, including side, offset,
		/// hedge, price, volume, status and insert time.
		/// </summary>
		public void OnRspOrderInsert(CSHSInsRspOrderInsertField mRspOrderInsert, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspEntrust rspEntrust = new RspEntrust();
				if (mRspOrderInsert != null)
				{
					rspEntrust.FundAccount = mRspOrderInsert.AccountID;
					int EntrustNo = 0;
					// BrokerOrderID becomes EntrustNo only when it parses as an int. "1024" gives
					// 1024, while "A12" or an empty id leaves EntrustNo at its default.
					if (int.TryParse(mRspOrderInsert.BrokerOrderID, out EntrustNo))
					{
						rspEntrust.EntrustNo = EntrustNo;
					}
					rspEntrust.EntrustReference = mRspOrderInsert.OrderRef;
					rspEntrust.EntrustCode = mRspOrderInsert.InstrumentID;
					rspEntrust.ExchangeType = Util.ExchangeIdToLocal(mRspOrderInsert.ExchangeID);
					rspEntrust.EntrustBs = (char)mRspOrderInsert.Direction;
					rspEntrust.EntrustKp = (char)mRspOrderInsert.OffsetFlag;
					rspEntrust.HedgeType = (char)mRspOrderInsert.HedgeType;
					rspEntrust.EntrustPrice = mRspOrderInsert.OrderPrice;
					rspEntrust.EntrustAmount = mRspOrderInsert.OrderVolume;
					rspEntrust.EntrustStatus = (char)mRspOrderInsert.OrderStatus;
					rspEntrust.EntrustTime = mRspOrderInsert.InsertTime;
				}
				rspEntrust.ErrorNo = mRspInfo.ErrorID;
				rspEntrust.ErrorInfo = mRspInfo.ErrorMsg;
				rspEntrust.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspEntrust, bool>)?.Invoke(rspEntrust, bIsLast);
			}
		}

		public void OnRspExerciseOrderAction(CSHSInsRspExerciseOrderActionField mRspExerciseOrderAction, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspExerciseOrderActionField rspExerciseOrderActionField = new RspExerciseOrderActionField();
				if (mRspExerciseOrderAction != null)
				{
					rspExerciseOrderActionField.AccountID = mRspExerciseOrderAction.AccountID;
					rspExerciseOrderActionField.ExchangeID = Util.ExchangeIdToLocal(mRspExerciseOrderAction.ExchangeID);
					rspExerciseOrderActionField.ExerciseOrderSysID = mRspExerciseOrderAction.ExerciseOrderSysID;
					rspExerciseOrderActionField.ExerciseRef = mRspExerciseOrderAction.ExerciseRef;
					rspExerciseOrderActionField.OrderStatus = (char)mRspExerciseOrderAction.OrderStatus;
					rspExerciseOrderActionField.SessionID = mRspExerciseOrderAction.SessionID;
				}
				rspExerciseOrderActionField.ErrorNo = mRspInfo.ErrorID;
				rspExerciseOrderActionField.ErrorInfo = mRspInfo.ErrorMsg;
				rspExerciseOrderActionField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspExerciseOrderActionField, bool>)?.Invoke(rspExerciseOrderActionField, bIsLast);
			}
		}

		/// <summary>
		/// For-quote replies get no lookup and no callback.
		/// </summary>
		public void OnRspForQuoteInsert(CSHSInsRspForQuoteInsertField mRspForQuoteInsert, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
		}

		/// <summary>
		/// param holds the caller's ReqWithdrawField here instead of an int. RequestID,
		/// OldEntrustNo and EntrustCode come from that request, and if param is anything else they
		/// fall back to 0, 0 and null.
		/// </summary>
		public void OnRspOrderAction(CSHSInsRspOrderActionField mRspOrderAction, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// The as-cast yields null instead of throwing when param is not a
				// ReqWithdrawField.
				ReqWithdrawField reqWithdrawField = onReceivedCallbackHandler.param as ReqWithdrawField;
				RspWithdraw rspWithdraw = new RspWithdraw();
				if (mRspOrderAction != null)
				{
					rspWithdraw.ConfirmId = mRspOrderAction.OrderSysID;
					rspWithdraw.ExchangeType = Util.ExchangeIdToLocal(mRspOrderAction.ExchangeID);
					rspWithdraw.SessionNo = mRspOrderAction.SessionID;
					rspWithdraw.EntrustReference = mRspOrderAction.OrderRef;
					rspWithdraw.EntrustStatus = (char)mRspOrderAction.OrderStatus;
					rspWithdraw.EntrustTime = mRspOrderAction.InsertTime;
					rspWithdraw.EntrustCode = reqWithdrawField?.EntrustCode;
					// EntrustNo is parsed from OrderSysID, and ConfirmId keeps the same id as
					// text. A non-numeric id gives 0.
					int.TryParse(mRspOrderAction.OrderSysID, out int result);
					rspWithdraw.EntrustNo = result;
					rspWithdraw.OldEntrustNo = reqWithdrawField?.EntrustNo ?? 0;
				}
				rspWithdraw.ErrorNo = mRspInfo.ErrorID;
				rspWithdraw.ErrorInfo = mRspInfo.ErrorMsg;
				rspWithdraw.RequestID = reqWithdrawField?.RequestID ?? 0;
				(onReceivedCallbackHandler.callback as Action<RspWithdraw, bool>)?.Invoke(rspWithdraw, bIsLast);
			}
		}

		/// <summary>
		/// Copies a combination order row, including its dates, source and error message. Code
		/// fields are cast to char.
		/// </summary>
		public void OnRspQryCombAction(CSHSInsCombActionField mRspQryCombAction, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryCombActionField rspQryCombActionField = new RspQryCombActionField();
				if (mRspQryCombAction != null)
				{
					rspQryCombActionField.AccountID = mRspQryCombAction.AccountID;
					rspQryCombActionField.ExchangeID = Util.ExchangeIdToLocal(mRspQryCombAction.ExchangeID);
					rspQryCombActionField.CombOrderSysID = mRspQryCombAction.CombOrderSysID;
					rspQryCombActionField.CombPositionID = mRspQryCombAction.CombPositionID;
					rspQryCombActionField.InstrumentID = mRspQryCombAction.InstrumentID;
					rspQryCombActionField.CombStrategyID = mRspQryCombAction.CombStrategyID;
					rspQryCombActionField.Direction = (char)mRspQryCombAction.Direction;
					rspQryCombActionField.CombDirection = (char)mRspQryCombAction.CombDirection;
					rspQryCombActionField.HedgeType = (char)mRspQryCombAction.HedgeType;
					rspQryCombActionField.OrderVolume = mRspQryCombAction.OrderVolume;
					rspQryCombActionField.OrderStatus = (char)mRspQryCombAction.OrderStatus;
					rspQryCombActionField.TradingDay = mRspQryCombAction.TradingDay;
					rspQryCombActionField.InsertDate = mRspQryCombAction.InsertDate;
					rspQryCombActionField.InsertTime = mRspQryCombAction.InsertTime;
					rspQryCombActionField.ErrorMsg = mRspQryCombAction.ErrorMsg;
					rspQryCombActionField.OrderSource = (char)mRspQryCombAction.OrderSource;
				}
				rspQryCombActionField.ErrorNo = mRspInfo.ErrorID;
				rspQryCombActionField.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryCombActionField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryCombActionField, bool>)?.Invoke(rspQryCombActionField, bIsLast);
			}
		}

		/// <summary>
		/// Each native row gives two callbacks: first with the long-side open, close and
		/// close-today ratios and fees, then with the short-side ones. Both carry the same bIsLast,
		/// so on the last row the caller sees the flag true twice and must expect a record after
		/// the first true.
		/// </summary>
		public void OnRspQryCommission(CSHSInsRspQryCommissionField mRspQryCommission, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspFutuAccountFares rspFutuAccountFares = new RspFutuAccountFares();
				if (mRspQryCommission != null)
				{
					rspFutuAccountFares.FundAccount = mRspQryCommission.AccountID;
					rspFutuAccountFares.ExchangeType = Util.ExchangeIdToLocal(mRspQryCommission.ExchangeID);
					rspFutuAccountFares.FutuProductType = (char)mRspQryCommission.ProductType;
					rspFutuAccountFares.FutuCode = mRspQryCommission.InstrumentID;
					rspFutuAccountFares.OpenRatio = mRspQryCommission.LongOpenCommissionRatio;
					rspFutuAccountFares.OpenFare = mRspQryCommission.LongOpenCommission;
					rspFutuAccountFares.DropRatio = mRspQryCommission.LongCloseCommissionRatio;
					rspFutuAccountFares.DropFare = mRspQryCommission.LongCloseCommission;
					rspFutuAccountFares.DropTodayRatio = mRspQryCommission.LongCloseTodayCommissionRatio;
					rspFutuAccountFares.DropTodayFare = mRspQryCommission.LongCloseTodayCommission;
				}
				rspFutuAccountFares.ErrorNo = mRspInfo.ErrorID;
				rspFutuAccountFares.ErrorInfo = mRspInfo.ErrorMsg;
				rspFutuAccountFares.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspFutuAccountFares, bool>)?.Invoke(rspFutuAccountFares, bIsLast);
				// The second record repeats the identity fields, such as account, exchange,
				// product type and code, and takes only the short-side values.
				RspFutuAccountFares rspFutuAccountFares2 = new RspFutuAccountFares();
				if (mRspQryCommission != null)
				{
					rspFutuAccountFares2.FundAccount = mRspQryCommission.AccountID;
					rspFutuAccountFares2.ExchangeType = Util.ExchangeIdToLocal(mRspQryCommission.ExchangeID);
					rspFutuAccountFares2.FutuProductType = (char)mRspQryCommission.ProductType;
					rspFutuAccountFares2.FutuCode = mRspQryCommission.InstrumentID;
					rspFutuAccountFares2.OpenRatio = mRspQryCommission.ShortOpenCommissionRatio;
					rspFutuAccountFares2.OpenFare = mRspQryCommission.ShortOpenCommission;
					rspFutuAccountFares2.DropRatio = mRspQryCommission.ShortCloseCommissionRatio;
					rspFutuAccountFares2.DropFare = mRspQryCommission.ShortCloseCommission;
					rspFutuAccountFares2.DropTodayRatio = mRspQryCommission.ShortCloseTodayCommissionRatio;
					rspFutuAccountFares2.DropTodayFare = mRspQryCommission.ShortCloseTodayCommission;
				}
				rspFutuAccountFares2.ErrorNo = mRspInfo.ErrorID;
				rspFutuAccountFares2.ErrorInfo = mRspInfo.ErrorMsg;
				rspFutuAccountFares2.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspFutuAccountFares, bool>)?.Invoke(rspFutuAccountFares2, bIsLast);
			}
		}

		/// <summary>
		/// The error fields and request id are set before the data fields; all are assigned before
		/// the callback runs.
		/// </summary>
		public void OnRspQryCoveredShort(CSHSInsRspQryCoveredShortField mRspQryCoveredShort, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryCoveredShortField rspQryCoveredShortField = new RspQryCoveredShortField();
				rspQryCoveredShortField.ErrorNo = mRspInfo.ErrorID;
				rspQryCoveredShortField.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryCoveredShortField.RequestID = (int)onReceivedCallbackHandler.param;
				if (mRspQryCoveredShort != null)
				{
					rspQryCoveredShortField.AccountID = mRspQryCoveredShort.AccountID;
					rspQryCoveredShortField.CoveredEstimateShortVolume = mRspQryCoveredShort.CoveredEstimateShortVolume;
					rspQryCoveredShortField.CoveredLockVolume = mRspQryCoveredShort.CoveredLockVolume;
					rspQryCoveredShortField.CoveredShortVolume = mRspQryCoveredShort.CoveredShortVolume;
					rspQryCoveredShortField.ExchangeID = Util.ExchangeIdToLocal(mRspQryCoveredShort.ExchangeID);
					rspQryCoveredShortField.MsgContent = mRspQryCoveredShort.MsgContent;
					rspQryCoveredShortField.UnderlyingInstrID = mRspQryCoveredShort.UnderlyingInstrID;
				}
				(onReceivedCallbackHandler.callback as Action<RspQryCoveredShortField, bool>)?.Invoke(rspQryCoveredShortField, bIsLast);
			}
		}

		/// <summary>
		/// A nonzero error is logged and answered with a record that carries only the error.
		/// Otherwise the snapshot is filled with the five bid and five ask levels, prices, volumes
		/// and limits.
		/// </summary>
		public void OnRspQryDepthMarketData(CSHSInsDepthMarketDataField mRspQryDepthMarketData, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler == null)
			{
				return;
			}
			// This path returns before any quote field is read, so the caller's record has no code
			// or prices.
			if (mRspInfo.ErrorID != 0)
			{
				NLogger.LogSysError(mRspInfo.ErrorID + mRspInfo.ErrorMsg, "");
				(onReceivedCallbackHandler.callback as Action<RspQryHQSnapshot, bool>)?.Invoke(new RspQryHQSnapshot { ErrorNo = mRspInfo.ErrorID, ErrorInfo = mRspInfo.ErrorMsg }, bIsLast);
				return;
			}
			RspQryHQSnapshot rspQryHQSnapshot = new RspQryHQSnapshot();
			if (mRspQryDepthMarketData != null)
			{
				rspQryHQSnapshot.BuyAmount = mRspQryDepthMarketData.BidVolume1;
				rspQryHQSnapshot.BuyPx = mRspQryDepthMarketData.BidPrice1;
				rspQryHQSnapshot.SaleAmount = mRspQryDepthMarketData.AskVolume1;
				rspQryHQSnapshot.SalePx = mRspQryDepthMarketData.AskPrice1;
				// Five bid levels go to BidGrd and five ask levels to OfferGrp, in level order.
				// Each level's volume fills EntrustCount as uint and TotalEntrustAmount as ulong
				// through uint. Level 1 also fills the flat BuyAmount, BuyPx, SaleAmount and
				// SalePx fields above.
				FiveRangeHQ fiveRangeHQ = new FiveRangeHQ();
				fiveRangeHQ.EntrustPx = mRspQryDepthMarketData.BidPrice1;
				fiveRangeHQ.EntrustCount = (uint)mRspQryDepthMarketData.BidVolume1;
				fiveRangeHQ.TotalEntrustAmount = (ulong)(uint)mRspQryDepthMarketData.BidVolume1;
				rspQryHQSnapshot.BidGrd.Add(fiveRangeHQ);
				FiveRangeHQ item = new FiveRangeHQ
				{
					TotalEntrustAmount = (ulong)(uint)mRspQryDepthMarketData.BidVolume2,
					EntrustCount = (uint)mRspQryDepthMarketData.BidVolume2,
					EntrustPx = mRspQryDepthMarketData.BidPrice2
				};
				rspQryHQSnapshot.BidGrd.Add(item);
				FiveRangeHQ item2 = new FiveRangeHQ
				{
					TotalEntrustAmount = (ulong)(uint)mRspQryDepthMarketData.BidVolume3,
					EntrustCount = (uint)mRspQryDepthMarketData.BidVolume3,
					EntrustPx = mRspQryDepthMarketData.BidPrice3
				};
				rspQryHQSnapshot.BidGrd.Add(item2);
				FiveRangeHQ item3 = new FiveRangeHQ
				{
					TotalEntrustAmount = (ulong)(uint)mRspQryDepthMarketData.BidVolume4,
					EntrustCount = (uint)mRspQryDepthMarketData.BidVolume4,
					EntrustPx = mRspQryDepthMarketData.BidPrice4
				};
				rspQryHQSnapshot.BidGrd.Add(item3);
				FiveRangeHQ item4 = new FiveRangeHQ
				{
					TotalEntrustAmount = (ulong)(uint)mRspQryDepthMarketData.BidVolume5,
					EntrustCount = (uint)mRspQryDepthMarketData.BidVolume5,
					EntrustPx = mRspQryDepthMarketData.BidPrice5
				};
				rspQryHQSnapshot.BidGrd.Add(item4);
				FiveRangeHQ item5 = new FiveRangeHQ
				{
					TotalEntrustAmount = (ulong)(uint)mRspQryDepthMarketData.AskVolume1,
					EntrustCount = (uint)mRspQryDepthMarketData.AskVolume1,
					EntrustPx = mRspQryDepthMarketData.AskPrice1
				};
				rspQryHQSnapshot.OfferGrp.Add(item5);
				FiveRangeHQ item6 = new FiveRangeHQ
				{
					TotalEntrustAmount = (ulong)(uint)mRspQryDepthMarketData.AskVolume2,
					EntrustCount = (uint)mRspQryDepthMarketData.AskVolume2,
					EntrustPx = mRspQryDepthMarketData.AskPrice2
				};
				rspQryHQSnapshot.OfferGrp.Add(item6);
				FiveRangeHQ item7 = new FiveRangeHQ
				{
					TotalEntrustAmount = (ulong)(uint)mRspQryDepthMarketData.AskVolume3,
					EntrustCount = (uint)mRspQryDepthMarketData.AskVolume3,
					EntrustPx = mRspQryDepthMarketData.AskPrice3
				};
				rspQryHQSnapshot.OfferGrp.Add(item7);
				FiveRangeHQ item8 = new FiveRangeHQ
				{
					TotalEntrustAmount = (ulong)(uint)mRspQryDepthMarketData.AskVolume4,
					EntrustCount = (uint)mRspQryDepthMarketData.AskVolume4,
					EntrustPx = mRspQryDepthMarketData.AskPrice4
				};
				rspQryHQSnapshot.OfferGrp.Add(item8);
				FiveRangeHQ item9 = new FiveRangeHQ
				{
					TotalEntrustAmount = (ulong)(uint)mRspQryDepthMarketData.AskVolume5,
					EntrustCount = (uint)mRspQryDepthMarketData.AskVolume5,
					EntrustPx = mRspQryDepthMarketData.AskPrice5
				};
				rspQryHQSnapshot.OfferGrp.Add(item9);
				// DataTimestamp takes UpdateTime cast to uint, while UpdateTime is also kept in
				// its native type further down.
				rspQryHQSnapshot.DataTimestamp = (uint)mRspQryDepthMarketData.UpdateTime;
				rspQryHQSnapshot.Code = mRspQryDepthMarketData.InstrumentID;
				rspQryHQSnapshot.ExchangeType = Util.ExchangeIdToLocal(mRspQryDepthMarketData.ExchangeID);
				// A local exchange code "F" is reported as "M", and a code of a single NUL char as
				// "W". Other codes pass through unchanged.
				if (rspQryHQSnapshot.ExchangeType == "F")
				{
					rspQryHQSnapshot.ExchangeType = "M";
				}
				if (rspQryHQSnapshot.ExchangeType == "\0")
				{
					rspQryHQSnapshot.ExchangeType = "W";
				}
				rspQryHQSnapshot.LastPx = mRspQryDepthMarketData.LastPrice;
				rspQryHQSnapshot.PrevSettlement = mRspQryDepthMarketData.PreSettlementPrice;
				rspQryHQSnapshot.PreClosePx = mRspQryDepthMarketData.PreClosePrice;
				rspQryHQSnapshot.OpenPx = mRspQryDepthMarketData.OpenPrice;
				rspQryHQSnapshot.HighPx = mRspQryDepthMarketData.HighestPrice;
				rspQryHQSnapshot.LowPx = mRspQryDepthMarketData.LowestPrice;
				rspQryHQSnapshot.BusinessAmount = mRspQryDepthMarketData.TradeVolume;
				rspQryHQSnapshot.BusinessBalance = mRspQryDepthMarketData.TradeBalance;
				rspQryHQSnapshot.HoldAmount = (long)mRspQryDepthMarketData.OpenInterest;
				rspQryHQSnapshot.ClosePx = mRspQryDepthMarketData.ClosePrice;
				rspQryHQSnapshot.Settlement = mRspQryDepthMarketData.SettlementPrice;
				rspQryHQSnapshot.UpPx = mRspQryDepthMarketData.UpperLimitPrice;
				rspQryHQSnapshot.DownPx = mRspQryDepthMarketData.LowerLimitPrice;
				rspQryHQSnapshot.AvgPx = mRspQryDepthMarketData.AveragePrice;
				rspQryHQSnapshot.PrevAmount = (long)mRspQryDepthMarketData.PreOpenInterest;
				rspQryHQSnapshot.PreDelta = mRspQryDepthMarketData.PreDelta;
				rspQryHQSnapshot.CurrDelta = mRspQryDepthMarketData.CurrDelta;
				rspQryHQSnapshot.UpdateTime = mRspQryDepthMarketData.UpdateTime;
				rspQryHQSnapshot.TradeStatus = mRspQryDepthMarketData.InstrumentTradeStatus.ToString();
				rspQryHQSnapshot.OpenRestriction = mRspQryDepthMarketData.OpenRestriction;
			}
			(onReceivedCallbackHandler.callback as Action<RspQryHQSnapshot, bool>)?.Invoke(rspQryHQSnapshot, bIsLast);
		}

		/// <summary>
		/// Copies the exercise row. When a record is present, PositionDirection is fixed to a
		/// space.
		/// </summary>
		public void OnRspQryExercise(CSHSInsExerciseField mRspQryExercise, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspExpireSerialQry rspExpireSerialQry = new RspExpireSerialQry();
				if (mRspQryExercise != null)
				{
					rspExpireSerialQry.AccountID = mRspQryExercise.AccountID;
					rspExpireSerialQry.ExchangeID = Util.ExchangeIdToLocal(mRspQryExercise.ExchangeID);
					rspExpireSerialQry.ExerciseOrderSysID = mRspQryExercise.ExerciseOrderSysID;
					rspExpireSerialQry.BrokerOrderID = mRspQryExercise.BrokerOrderID;
					rspExpireSerialQry.ExerciseRef = mRspQryExercise.ExerciseRef;
					rspExpireSerialQry.ExerciseType = (char)mRspQryExercise.ExerciseType;
					rspExpireSerialQry.HedgeType = (char)mRspQryExercise.HedgeType;
					rspExpireSerialQry.InsertDate = mRspQryExercise.InsertDate;
					rspExpireSerialQry.InsertTime = mRspQryExercise.InsertTime;
					rspExpireSerialQry.InstrumentID = mRspQryExercise.InstrumentID;
					rspExpireSerialQry.OrderVolume = mRspQryExercise.OrderVolume;
					rspExpireSerialQry.OrderSource = (char)mRspQryExercise.OrderSource;
					rspExpireSerialQry.OrderStatus = (char)mRspQryExercise.OrderStatus;
					rspExpireSerialQry.SessionID = mRspQryExercise.SessionID;
					rspExpireSerialQry.UnderlyingInstrID = mRspQryExercise.UnderlyingInstrID;
					// The pushed counterpart, OnRtnExercise, also copies ErrorMsg; this reply does
					// not.
					rspExpireSerialQry.PositionDirection = ' ';
				}
				rspExpireSerialQry.ErrorNo = mRspInfo.ErrorID;
				rspExpireSerialQry.ErrorInfo = mRspInfo.ErrorMsg;
				rspExpireSerialQry.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspExpireSerialQry, bool>)?.Invoke(rspExpireSerialQry, bIsLast);
			}
		}

		/// <summary>
		/// Copies the comb volume row, with MaxOrderVolumeUnit as the volume figure.
		/// </summary>
		public void OnRspQryCombVolume(CSHSInsRspQryCombVolumeField mRspQryCombVolume, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryCombVolumeField rspQryCombVolumeField = new RspQryCombVolumeField();
				if (mRspQryCombVolume != null)
				{
					rspQryCombVolumeField.AccountID = mRspQryCombVolume.AccountID;
					rspQryCombVolumeField.ExchangeID = Util.ExchangeIdToLocal(mRspQryCombVolume.ExchangeID);
					rspQryCombVolumeField.InstrumentID = mRspQryCombVolume.InstrumentID;
					rspQryCombVolumeField.CombStrategyID = mRspQryCombVolume.CombStrategyID;
					rspQryCombVolumeField.CombPositionID = mRspQryCombVolume.CombPositionID;
					rspQryCombVolumeField.CombDirection = (char)mRspQryCombVolume.CombDirection;
					rspQryCombVolumeField.MaxOrderVolumeUnit = mRspQryCombVolume.MaxOrderVolumeUnit;
				}
				rspQryCombVolumeField.ErrorNo = mRspInfo.ErrorID;
				rspQryCombVolumeField.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryCombVolumeField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryCombVolumeField, bool>)?.Invoke(rspQryCombVolumeField, bIsLast);
			}
		}

		/// <summary>
		/// The error fields and request id are set before the data, as in the covered-short
		/// handler. Option and position types are cast to char.
		/// </summary>
		public void OnRspQryExerciseAssign(CSHSInsRspQryExerciseAssignField mRspQryExerciseAssign, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryExerciseAssignField rspQryExerciseAssignField = new RspQryExerciseAssignField();
				rspQryExerciseAssignField.ErrorNo = mRspInfo.ErrorID;
				rspQryExerciseAssignField.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryExerciseAssignField.RequestID = (int)onReceivedCallbackHandler.param;
				if (mRspQryExerciseAssign != null)
				{
					rspQryExerciseAssignField.AccountID = mRspQryExerciseAssign.AccountID;
					rspQryExerciseAssignField.DeliveryVolume = mRspQryExerciseAssign.DeliveryVolume;
					rspQryExerciseAssignField.ExchangeID = Util.ExchangeIdToLocal(mRspQryExerciseAssign.ExchangeID);
					rspQryExerciseAssignField.ExerciseFrozenBalance = mRspQryExerciseAssign.ExerciseFrozenBalance;
					rspQryExerciseAssignField.ExercisePrice = mRspQryExerciseAssign.ExercisePrice;
					rspQryExerciseAssignField.ExerciseVolume = mRspQryExerciseAssign.ExerciseVolume;
					rspQryExerciseAssignField.InstrumentID = mRspQryExerciseAssign.InstrumentID;
					rspQryExerciseAssignField.OptionsType = (char)mRspQryExerciseAssign.OptionsType;
					rspQryExerciseAssignField.PositionType = (char)mRspQryExerciseAssign.PositionType;
					rspQryExerciseAssignField.SettlementBalance = mRspQryExerciseAssign.SettlementBalance;
					rspQryExerciseAssignField.UnderlyingInstrID = mRspQryExerciseAssign.UnderlyingInstrID;
				}
				(onReceivedCallbackHandler.callback as Action<RspQryExerciseAssignField, bool>)?.Invoke(rspQryExerciseAssignField, bIsLast);
			}
		}

		/// <summary>
		/// Instrument rows come back as RspQryHQSnapshot records, the type the depth-market reply
		/// also uses. Only static fields are filled: names, exercise and delivery dates,
		/// multiplier, tick and order volume limits.
		/// </summary>
		public void OnRspQryInstrument(CSHSInsRspQryInstrumentField mRspQryInstrument, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryHQSnapshot rspQryHQSnapshot = new RspQryHQSnapshot();
				if (mRspQryInstrument != null)
				{
					rspQryHQSnapshot.ExchangeType = Util.ExchangeIdToLocal(mRspQryInstrument.ExchangeID);
					rspQryHQSnapshot.Code = mRspQryInstrument.InstrumentID;
					rspQryHQSnapshot.CodeName = mRspQryInstrument.InstrumentName;
					rspQryHQSnapshot.CodeEngName = mRspQryInstrument.InstrumentEngName;
					rspQryHQSnapshot.ExePrice = mRspQryInstrument.ExercisePrice;
					rspQryHQSnapshot.ExeDate = mRspQryInstrument.ExpireDate;
					rspQryHQSnapshot.ExeBeginDate = mRspQryInstrument.BeginExerciseDate;
					rspQryHQSnapshot.ExeEndDate = mRspQryInstrument.EndExerciseDate;
					rspQryHQSnapshot.StartDeliverDate = mRspQryInstrument.BeginDeliveryDate;
					rspQryHQSnapshot.EndDeliverDate = mRspQryInstrument.EndDeliveryDate;
					rspQryHQSnapshot.ContractUnit = mRspQryInstrument.VolumeMultiple;
					rspQryHQSnapshot.TickSize = mRspQryInstrument.PriceTick;
					rspQryHQSnapshot.OptionsType = (char)mRspQryInstrument.OptionsType;
					rspQryHQSnapshot.UnderlyingCode = mRspQryInstrument.UnderlyingInstrID;
					// With an English name of 13 or more characters, the character at index 11,
					// upper-cased, becomes OptionUpdatedStatus. Any value other than 'M' logs a
					// business warning with code, name and that character; for example,
					// "ABCDEFGHIJKmNOP" gives 'M' and no warning.
					if (!string.IsNullOrEmpty(mRspQryInstrument.InstrumentEngName) && mRspQryInstrument.InstrumentEngName.Length > 12)
					{
						char c = mRspQryInstrument.InstrumentEngName.ToUpper()[11];
						rspQryHQSnapshot.OptionUpdatedStatus = c;
						if (c != 'M')
						{
							NLogger.LogBusiWarn(string.Format(ResourceUtility.LoadString("StockOCR.ETPStockCodeRestoration.Notification"), mRspQryInstrument.InstrumentID, mRspQryInstrument.InstrumentName, c), "");
						}
					}
					// When CodeName contains 购, the text before the first 购 becomes
					// UnderlyingCodeName. The text after it, cut at the first 月 with 月 appended
					// again, becomes CurrMonth: "XYZ购6月3000" gives "XYZ" and "6月". This branch
					// leaves BuyOrSale untouched.
					if (rspQryHQSnapshot.CodeName.IndexOf("购") != -1)
					{
						string[] array = rspQryHQSnapshot.CodeName.Split('购');
						string codeName = array[1];
						codeName = codeName.Split('月')[0] + "月";
						rspQryHQSnapshot.CurrMonth = codeName;
						rspQryHQSnapshot.UnderlyingCodeName = array[0];
					}
					else if (rspQryHQSnapshot.CodeName.IndexOf("沽") != -1)
					{
						// The 沽 branch splits the same way and also sets BuyOrSale. A name holding
						// both characters takes only the 购 branch.
						string[] array2 = rspQryHQSnapshot.CodeName.Split('沽');
						string currMonth = array2[1];
						currMonth = currMonth.Split('月')[0] + "月";
						rspQryHQSnapshot.CurrMonth = currMonth;
						rspQryHQSnapshot.BuyOrSale = "认沽";
						rspQryHQSnapshot.UnderlyingCodeName = array2[0];
					}
					// HqTypeCode falls back to the underlying id when ProductID is null, empty or
					// whitespace.
					rspQryHQSnapshot.HqTypeCode = (string.IsNullOrWhiteSpace(mRspQryInstrument.ProductID) ? mRspQryInstrument.UnderlyingInstrID : mRspQryInstrument.ProductID);
					// A NUL product type is reported as '7'; any other value is cast to char.
					rspQryHQSnapshot.ProductType = ((mRspQryInstrument.ProductType == '\0') ? '7' : (char)mRspQryInstrument.ProductType);
					rspQryHQSnapshot.MaxMarketAmount = mRspQryInstrument.MaxMarketOrderVolume;
					rspQryHQSnapshot.MinMarketAmount = mRspQryInstrument.MinMarketOrderVolume;
					rspQryHQSnapshot.MaxLimitedAmount = mRspQryInstrument.MaxLimitOrderVolume;
					// A minimum limit-order volume of 0 is reported as 1, while the other three
					// volume limits pass through unchanged.
					rspQryHQSnapshot.MinLimitedAmount = ((mRspQryInstrument.MinLimitOrderVolume == 0) ? 1 : mRspQryInstrument.MinLimitOrderVolume);
					rspQryHQSnapshot.TickSize = mRspQryInstrument.PriceTick;
					rspQryHQSnapshot.PriceStep = mRspQryInstrument.PriceTick;
					rspQryHQSnapshot.UnderlyingCode = mRspQryInstrument.UnderlyingInstrID;
					rspQryHQSnapshot.ExePrice = mRspQryInstrument.ExercisePrice;
					// ReportFlag and TradeStatus both come from TradingFlag, one as a char cast
					// and the other as its ToString text.
					rspQryHQSnapshot.ReportFlag = (char)mRspQryInstrument.TradingFlag;
					rspQryHQSnapshot.MarketDate = mRspQryInstrument.MarketDate;
					rspQryHQSnapshot.ExeDate = mRspQryInstrument.ExpireDate;
					rspQryHQSnapshot.TradeStatus = mRspQryInstrument.TradingFlag.ToString();
					rspQryHQSnapshot.OptionsType = (char)mRspQryInstrument.OptionsType;
				}
				(onReceivedCallbackHandler.callback as Action<RspQryHQSnapshot, bool>)?.Invoke(rspQryHQSnapshot, bIsLast);
			}
		}

		/// <summary>
		/// LockTime takes the insert time and LockVolume the order volume, and the row's own
		/// ErrorMsg is kept alongside the reply's error info.
		/// </summary>
		public void OnRspQryLock(CSHSInsLockField mRspQryLock, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryLockField rspQryLockField = new RspQryLockField();
				if (mRspQryLock != null)
				{
					rspQryLockField.AccountID = mRspQryLock.AccountID;
					rspQryLockField.ErrorMsg = mRspQryLock.ErrorMsg;
					rspQryLockField.ExchangeID = Util.ExchangeIdToLocal(mRspQryLock.ExchangeID);
					rspQryLockField.LockOrderSysID = mRspQryLock.LockOrderSysID;
					rspQryLockField.LockTime = mRspQryLock.InsertTime;
					rspQryLockField.LockType = (char)mRspQryLock.LockType;
					rspQryLockField.LockVolume = mRspQryLock.OrderVolume;
					rspQryLockField.OrderSource = (char)mRspQryLock.OrderSource;
					rspQryLockField.OrderStatus = (char)mRspQryLock.OrderStatus;
					rspQryLockField.TradingDay = mRspQryLock.TradingDay;
					rspQryLockField.UnderlyingInstrID = mRspQryLock.UnderlyingInstrID;
				}
				rspQryLockField.ErrorNo = mRspInfo.ErrorID;
				rspQryLockField.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryLockField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryLockField, bool>)?.Invoke(rspQryLockField, bIsLast);
			}
		}

		/// <summary>
		/// Like the commission reply, one native margin row yields two callbacks. The first has
		/// EntrustBs '1' with the long margin and ratio, the second '2' with the short ones, and
		/// both carry the same bIsLast. TradeUnit holds the account id.
		/// </summary>
		public void OnRspQryMargin(CSHSInsRspQryMarginField mRspQryMargin, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspFutuQryMarginInfo rspFutuQryMarginInfo = new RspFutuQryMarginInfo();
				if (mRspQryMargin != null)
				{
					rspFutuQryMarginInfo.TradeUnit = mRspQryMargin.AccountID;
					rspFutuQryMarginInfo.ExchangeType = Util.ExchangeIdToLocal(mRspQryMargin.ExchangeID);
					rspFutuQryMarginInfo.FutuCode = mRspQryMargin.InstrumentID;
					rspFutuQryMarginInfo.EntrustBs = '1';
					rspFutuQryMarginInfo.HedgeType = (char)mRspQryMargin.HedgeType;
					rspFutuQryMarginInfo.OpenMargin = mRspQryMargin.LongMargin;
					rspFutuQryMarginInfo.OpenRatio = mRspQryMargin.LongMarginRatio;
				}
				rspFutuQryMarginInfo.ErrorNo = mRspInfo.ErrorID;
				rspFutuQryMarginInfo.ErrorInfo = mRspInfo.ErrorMsg;
				rspFutuQryMarginInfo.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspFutuQryMarginInfo, bool>)?.Invoke(rspFutuQryMarginInfo, bIsLast);
				// The second record repeats the account, exchange, code and hedge type and takes
				// the short-side values.
				RspFutuQryMarginInfo rspFutuQryMarginInfo2 = new RspFutuQryMarginInfo();
				if (mRspQryMargin != null)
				{
					rspFutuQryMarginInfo2.TradeUnit = mRspQryMargin.AccountID;
					rspFutuQryMarginInfo2.ExchangeType = Util.ExchangeIdToLocal(mRspQryMargin.ExchangeID);
					rspFutuQryMarginInfo2.FutuCode = mRspQryMargin.InstrumentID;
					rspFutuQryMarginInfo2.EntrustBs = '2';
					rspFutuQryMarginInfo2.HedgeType = (char)mRspQryMargin.HedgeType;
					rspFutuQryMarginInfo2.OpenMargin = mRspQryMargin.ShortMargin;
					rspFutuQryMarginInfo2.OpenRatio = mRspQryMargin.ShortMarginRatio;
				}
				rspFutuQryMarginInfo2.ErrorNo = mRspInfo.ErrorID;
				rspFutuQryMarginInfo2.ErrorInfo = mRspInfo.ErrorMsg;
				rspFutuQryMarginInfo2.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspFutuQryMarginInfo, bool>)?.Invoke(rspFutuQryMarginInfo2, bIsLast);
			}
		}

		/// <summary>
		/// Maps an order row onto RspQryOrder. EntrustNo is parsed from BrokerOrderID, and
		/// ConfirmId keeps the system id. UserInfo carries the shared user.
		/// </summary>
		public void OnRspQryOrder(CSHSInsOrderField mRspQryOrder, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryOrder rspQryOrder = new RspQryOrder();
				if (mRspQryOrder != null)
				{
					rspQryOrder.FundAccount = mRspQryOrder.AccountID;
					rspQryOrder.ConfirmId = mRspQryOrder.OrderSysID;
					int.TryParse(mRspQryOrder.BrokerOrderID, out int result);
					rspQryOrder.EntrustNo = result;
					rspQryOrder.SessionNo = mRspQryOrder.SessionID;
					rspQryOrder.EntrustReference = mRspQryOrder.OrderRef;
					rspQryOrder.ExchangeType = Util.ExchangeIdToLocal(mRspQryOrder.ExchangeID);
					rspQryOrder.EntrustCode = mRspQryOrder.InstrumentID;
					rspQryOrder.EntrustBs = (char)mRspQryOrder.Direction;
					rspQryOrder.EntrustKp = (char)mRspQryOrder.OffsetFlag;
					// A NUL hedge type is shown as '-'; other values are cast to char.
					rspQryOrder.Hedge = ((mRspQryOrder.HedgeType == '\0') ? '-' : (char)mRspQryOrder.HedgeType);
					rspQryOrder.EntrustPrice = mRspQryOrder.OrderPrice;
					rspQryOrder.EntrustAmount = mRspQryOrder.OrderVolume;
					rspQryOrder.EntrustStatus = (char)mRspQryOrder.OrderStatus;
					rspQryOrder.BusinessAmount = mRspQryOrder.TradeVolume;
					rspQryOrder.WithdrawAmount = mRspQryOrder.CancelVolume;
					// GuadanAmount is the resting volume: 10 ordered, 3 traded and 2 cancelled
					// gives 5.
					rspQryOrder.GuadanAmount = mRspQryOrder.OrderVolume - mRspQryOrder.TradeVolume - mRspQryOrder.CancelVolume;
					rspQryOrder.BusinessPrice = mRspQryOrder.TradePrice;
					rspQryOrder.InitDate = mRspQryOrder.TradingDay;
					rspQryOrder.EntrustTime = mRspQryOrder.InsertTime;
					rspQryOrder.FexMinVolume = mRspQryOrder.MinVolume;
					rspQryOrder.SpringPrice = mRspQryOrder.SpringPrice;
					rspQryOrder.WeaveType = (char)mRspQryOrder.SwapOrderFlag;
					rspQryOrder.ForcecloseReason = (char)mRspQryOrder.ForceCloseReason;
					rspQryOrder.UnderlyingCode = mRspQryOrder.UnderlyingInstrID;
				}
				rspQryOrder.ErrorNo = mRspInfo.ErrorID;
				rspQryOrder.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryOrder.UserInfo = _userBase;
				(onReceivedCallbackHandler.callback as Action<RspQryOrder, bool>)?.Invoke(rspQryOrder, bIsLast);
			}
		}

		/// <summary>
		/// Maps one position row onto RspQryHold, with no RequestID from param. EntrustKp is
		/// cleared to NUL, HoldType repeats the direction, and UnderlyingCode comes from the
		/// underlying id.
		/// </summary>
		public void OnRspQryInvestorPosition(CSHSInsRspQryInvestorPositionField mRspQryPosition, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryHold rspQryHold = new RspQryHold();
				if (mRspQryPosition != null)
				{
					rspQryHold.FundAccount = mRspQryPosition.AccountID;
					rspQryHold.ExchangeType = Util.ExchangeIdToLocal(mRspQryPosition.ExchangeID);
					rspQryHold.EntrustCode = mRspQryPosition.InstrumentID;
					rspQryHold.EntrustBs = (char)mRspQryPosition.Direction;
					// BeginAmount takes yesterday's volume, HoldAmount the total, EnableAmount the
					// available total, RealEnableAmount today's available and CurrentAmount
					// today's volume.
					rspQryHold.BeginAmount = mRspQryPosition.YdPositionVolume;
					rspQryHold.ExchangeType = Util.ExchangeIdToLocal(mRspQryPosition.ExchangeID);
					rspQryHold.HoldAmount = mRspQryPosition.PositionVolume;
					rspQryHold.EnableAmount = mRspQryPosition.AvailablePositionVolume;
					rspQryHold.RealEnableAmount = mRspQryPosition.TodayAvailablePositionVolume;
					rspQryHold.CurrentAmount = mRspQryPosition.TodayPositionVolume;
					rspQryHold.EntrustBs = (char)mRspQryPosition.Direction;
					rspQryHold.EntrustKp = '\0';
					rspQryHold.CostBalace = mRspQryPosition.PositionCost;
					rspQryHold.OpenCost = mRspQryPosition.OpenCost;
					rspQryHold.HoldIncomeFloat = mRspQryPosition.PositionProfit;
					rspQryHold.MarketValue = mRspQryPosition.OptionsMarketValue;
					rspQryHold.HoldMargin = mRspQryPosition.PositionMargin;
					rspQryHold.Hedge = (char)mRspQryPosition.HedgeType;
					rspQryHold.HoldType = (char)mRspQryPosition.Direction;
					rspQryHold.UnderlyingCode = mRspQryPosition.UnderlyingInstrID;
				}
				rspQryHold.ErrorNo = mRspInfo.ErrorID;
				rspQryHold.ErrorInfo = mRspInfo.ErrorMsg;
				(onReceivedCallbackHandler.callback as Action<RspQryHold, bool>)?.Invoke(rspQryHold, bIsLast);
			}
		}

		/// <summary>
		/// Copies combined and split totals, margin and open date for each combination position.
		/// </summary>
		public void OnRspQryCombActionPosition(CSHSInsRspQryCombActionPositionField mRspQryPositionCombineDetail, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryPositionCombineDetailField rspQryPositionCombineDetailField = new RspQryPositionCombineDetailField();
				if (mRspQryPositionCombineDetail != null)
				{
					rspQryPositionCombineDetailField.AccountID = mRspQryPositionCombineDetail.AccountID;
					rspQryPositionCombineDetailField.CombPositionID = mRspQryPositionCombineDetail.CombPositionID;
					rspQryPositionCombineDetailField.ExchangeID = Util.ExchangeIdToLocal(mRspQryPositionCombineDetail.ExchangeID);
					rspQryPositionCombineDetailField.InstrumentID = mRspQryPositionCombineDetail.InstrumentID;
					rspQryPositionCombineDetailField.CombStrategyID = mRspQryPositionCombineDetail.CombStrategyID;
					rspQryPositionCombineDetailField.HedgeType = (char)mRspQryPositionCombineDetail.HedgeType;
					rspQryPositionCombineDetailField.Direction = (char)mRspQryPositionCombineDetail.Direction;
					rspQryPositionCombineDetailField.YdPositionVolume = mRspQryPositionCombineDetail.YdPositionVolume;
					rspQryPositionCombineDetailField.AvailablePositionVolume = mRspQryPositionCombineDetail.AvailablePositionVolume;
					rspQryPositionCombineDetailField.TotalCombVolume = mRspQryPositionCombineDetail.TotalCombVolume;
					rspQryPositionCombineDetailField.TotalSplitVolume = mRspQryPositionCombineDetail.TotalSplitVolume;
					rspQryPositionCombineDetailField.PositionMargin = mRspQryPositionCombineDetail.PositionMargin;
					rspQryPositionCombineDetailField.OpenDate = mRspQryPositionCombineDetail.OpenDate;
				}
				rspQryPositionCombineDetailField.ErrorNo = mRspInfo.ErrorID;
				rspQryPositionCombineDetailField.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryPositionCombineDetailField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryPositionCombineDetailField, bool>)?.Invoke(rspQryPositionCombineDetailField, bIsLast);
			}
		}

		/// <summary>
		/// DropAmount takes today's closed volume, FutulegNo is LegID cast to int, and ArbitholdId
		/// is the arbitrage position id.
		/// </summary>
		public void OnRspQryInvestorPositionDetail(CSHSInsRspQryInvestorPositionDetailField mRspQryPositionDetail, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspFutuQryHoldDetail rspFutuQryHoldDetail = new RspFutuQryHoldDetail();
				if (mRspQryPositionDetail != null)
				{
					rspFutuQryHoldDetail.FundAccount = mRspQryPositionDetail.AccountID;
					rspFutuQryHoldDetail.BusinessId = mRspQryPositionDetail.TradeID;
					rspFutuQryHoldDetail.OpenDate = mRspQryPositionDetail.OpenDate;
					rspFutuQryHoldDetail.ExchangeType = Util.ExchangeIdToLocal(mRspQryPositionDetail.ExchangeID);
					rspFutuQryHoldDetail.FutuCode = mRspQryPositionDetail.InstrumentID;
					rspFutuQryHoldDetail.EntrustBs = (char)mRspQryPositionDetail.Direction;
					rspFutuQryHoldDetail.HedgeType = (char)mRspQryPositionDetail.HedgeType;
					rspFutuQryHoldDetail.BusinessAmount = mRspQryPositionDetail.TradeVolume;
					rspFutuQryHoldDetail.FutuOpenPrice = mRspQryPositionDetail.PositionPrice;
					rspFutuQryHoldDetail.DropAmount = mRspQryPositionDetail.TodayCloseVolume;
					rspFutuQryHoldDetail.ArbitholdId = mRspQryPositionDetail.ArbitPositionID;
					rspFutuQryHoldDetail.FutulegNo = (int)mRspQryPositionDetail.LegID;
				}
				rspFutuQryHoldDetail.ErrorNo = mRspInfo.ErrorID;
				rspFutuQryHoldDetail.ErrorInfo = mRspInfo.ErrorMsg;
				rspFutuQryHoldDetail.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspFutuQryHoldDetail, bool>)?.Invoke(rspFutuQryHoldDetail, bIsLast);
			}
		}

		/// <summary>
		/// Maps a trade row onto RspQryBusiness, with the shared user attached as UserInfo.
		/// </summary>
		public void OnRspQryTrade(CSHSInsTradeField mRspQryTrade, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryBusiness rspQryBusiness = new RspQryBusiness();
				if (mRspQryTrade != null)
				{
					rspQryBusiness.FundAccount = mRspQryTrade.AccountID;
					rspQryBusiness.BusinessId = mRspQryTrade.TradeID;
					// EntrustNo is 0 when BrokerOrderID is not numeric.
					int.TryParse(mRspQryTrade.BrokerOrderID, out int result);
					rspQryBusiness.EntrustNo = result;
					rspQryBusiness.SessionNo = mRspQryTrade.SessionID;
					rspQryBusiness.EntrustReference = mRspQryTrade.OrderRef;
					rspQryBusiness.ExchangeType = Util.ExchangeIdToLocal(mRspQryTrade.ExchangeID);
					rspQryBusiness.EntrustCode = mRspQryTrade.InstrumentID;
					rspQryBusiness.EntrustBs = (char)mRspQryTrade.Direction;
					rspQryBusiness.EntrustKp = (char)mRspQryTrade.OffsetFlag;
					rspQryBusiness.HedgeType = (char)mRspQryTrade.HedgeType;
					rspQryBusiness.BusinessAmount = mRspQryTrade.TradeVolume;
					rspQryBusiness.BusinessPrice = mRspQryTrade.TradePrice;
					rspQryBusiness.InitDate = mRspQryTrade.TradingDay;
					rspQryBusiness.BusinessTime = mRspQryTrade.TradeTime;
				}
				rspQryBusiness.ErrorNo = mRspInfo.ErrorID;
				rspQryBusiness.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryBusiness.RequestID = (int)onReceivedCallbackHandler.param;
				rspQryBusiness.UserInfo = _userBase;
				(onReceivedCallbackHandler.callback as Action<RspQryBusiness, bool>)?.Invoke(rspQryBusiness, bIsLast);
			}
		}

		/// <summary>
		/// The branch depends only on the stored callback's delegate type: securities fund, futures
		/// fund, or else the speed record. The else branch invokes only an
		/// Action&lt;SpeedRspQryTradingAccountField, bool&gt;, so a callback of any other type gets
		/// nothing.
		/// </summary>
		public void OnRspQryTradingAccount(CSHSInsRspQryTradingAccountField mRspQryTradingAccount, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler == null)
			{
				return;
			}
			// ClientTradeApiRenreFenImpl.QryFund has three overloads; the callback's type says which record it waits for.
			if (onReceivedCallbackHandler.callback is Action<RspSecuQryFund, bool> secuCallback)
			{
				RspSecuQryFund rspSecuQryFund = new RspSecuQryFund();
				if (mRspQryTradingAccount != null)
				{
					rspSecuQryFund.TradeUnit = mRspQryTradingAccount.AccountID;
					// MoneyType is the currency code as a one-character string.
					rspSecuQryFund.MoneyType = ((char)mRspQryTradingAccount.CurrencyID).ToString();
					// TotalAsset takes FundEquity and CurrentBalance takes Equity.
					rspSecuQryFund.TotalAsset = mRspQryTradingAccount.FundEquity;
					rspSecuQryFund.CurrentBalance = mRspQryTradingAccount.Equity;
					rspSecuQryFund.EnableBalance = mRspQryTradingAccount.AvailableBalance;
					rspSecuQryFund.FetchBalance = mRspQryTradingAccount.WithdrawBalance;
					rspSecuQryFund.FrozenBalance = mRspQryTradingAccount.FrozenBalance;
					rspSecuQryFund.UnFrozenBalance = mRspQryTradingAccount.UnFrozenBalance;
				}
				rspSecuQryFund.ErrorNo = mRspInfo.ErrorID;
				rspSecuQryFund.ErrorInfo = mRspInfo.ErrorMsg;
				rspSecuQryFund.RequestID = (int)onReceivedCallbackHandler.param;
				secuCallback(rspSecuQryFund, bIsLast);
			}
			else if (onReceivedCallbackHandler.callback is Action<RspFutuQryFund, bool>)
			{
				// The Begin fields take yesterday's balance, margin and equity. PreEntrustBalance
				// takes the premium, and the ByDate profits fill the Float fields.
				RspFutuQryFund rspFutuQryFund = new RspFutuQryFund();
				if (mRspQryTradingAccount != null)
				{
					rspFutuQryFund.FundAccount = mRspQryTradingAccount.AccountID;
					rspFutuQryFund.BeginBalance = mRspQryTradingAccount.YdBalance;
					rspFutuQryFund.BeginHoldMargin = mRspQryTradingAccount.YdPositionMargin;
					rspFutuQryFund.BeginEquityBalance = mRspQryTradingAccount.YdFundEquity;
					rspFutuQryFund.EquityBalance = mRspQryTradingAccount.FundEquity;
					rspFutuQryFund.DynaMarketValue = mRspQryTradingAccount.OptionsMarketValue;
					rspFutuQryFund.MarketBalance = mRspQryTradingAccount.Equity;
					rspFutuQryFund.EnableBalance = mRspQryTradingAccount.AvailableBalance;
					rspFutuQryFund.FetchBalance = mRspQryTradingAccount.WithdrawBalance;
					rspFutuQryFund.HoldMargin = mRspQryTradingAccount.Margin;
					rspFutuQryFund.CurrEntrustMargin = mRspQryTradingAccount.FrozenMargin;
					rspFutuQryFund.ClientRiskRate = mRspQryTradingAccount.RiskDegree;
					rspFutuQryFund.PreEntrustBalance = mRspQryTradingAccount.Premium;
					rspFutuQryFund.BusinessFare = mRspQryTradingAccount.Commission;
					rspFutuQryFund.DropIncome = mRspQryTradingAccount.CloseProfit;
					rspFutuQryFund.HoldIncome = mRspQryTradingAccount.PositionProfit;
					rspFutuQryFund.DropIncomeFloat = mRspQryTradingAccount.CloseProfitByDate;
					rspFutuQryFund.HoldIncomeFloat = mRspQryTradingAccount.PositionProfitByDate;
					rspFutuQryFund.InBalance = mRspQryTradingAccount.Deposit;
					rspFutuQryFund.OutBalance = mRspQryTradingAccount.Withdraw;
					rspFutuQryFund.InImpawnBalance = mRspQryTradingAccount.FundMortgage;
					rspFutuQryFund.FutuImpawnBalance = mRspQryTradingAccount.WarrantMortgage;
					rspFutuQryFund.FrozenBalance = mRspQryTradingAccount.FrozenBalance;
					rspFutuQryFund.UnfrozenBalance = mRspQryTradingAccount.UnFrozenBalance;
					// rspFutuQryFund2 refers to the same object as rspFutuQryFund, so MoneyType
					// lands on the record that is sent.
					RspFutuQryFund rspFutuQryFund2 = rspFutuQryFund;
					char c = (char)mRspQryTradingAccount.CurrencyID;
					rspFutuQryFund2.MoneyType = c.ToString();
				}
				rspFutuQryFund.ErrorNo = mRspInfo.ErrorID;
				rspFutuQryFund.ErrorInfo = mRspInfo.ErrorMsg;
				rspFutuQryFund.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspFutuQryFund, bool>)?.Invoke(rspFutuQryFund, bIsLast);
			}
			else
			{
				// The speed record keeps the native names almost one to one and adds
				// HedgeRiskDegree. MoneyType stays a char instead of a string.
				SpeedRspQryTradingAccountField speedRspQryTradingAccountField = new SpeedRspQryTradingAccountField();
				if (mRspQryTradingAccount != null)
				{
					speedRspQryTradingAccountField.AccountID = mRspQryTradingAccount.AccountID;
					speedRspQryTradingAccountField.YdFundEquity = mRspQryTradingAccount.YdFundEquity;
					speedRspQryTradingAccountField.FundEquity = mRspQryTradingAccount.FundEquity;
					speedRspQryTradingAccountField.OptionsMarketValue = mRspQryTradingAccount.OptionsMarketValue;
					speedRspQryTradingAccountField.Equity = mRspQryTradingAccount.Equity;
					speedRspQryTradingAccountField.AvailableBalance = mRspQryTradingAccount.AvailableBalance;
					speedRspQryTradingAccountField.WithdrawBalance = mRspQryTradingAccount.WithdrawBalance;
					speedRspQryTradingAccountField.Margin = mRspQryTradingAccount.Margin;
					speedRspQryTradingAccountField.RiskDegree = mRspQryTradingAccount.RiskDegree;
					speedRspQryTradingAccountField.Premium = mRspQryTradingAccount.Premium;
					speedRspQryTradingAccountField.Commission = mRspQryTradingAccount.Commission;
					speedRspQryTradingAccountField.CloseProfit = mRspQryTradingAccount.CloseProfit;
					speedRspQryTradingAccountField.PositionProfit = mRspQryTradingAccount.PositionProfit;
					speedRspQryTradingAccountField.CloseProfitByDate = mRspQryTradingAccount.CloseProfitByDate;
					speedRspQryTradingAccountField.PositionProfitByDate = mRspQryTradingAccount.PositionProfitByDate;
					speedRspQryTradingAccountField.Deposit = mRspQryTradingAccount.Deposit;
					speedRspQryTradingAccountField.Withdraw = mRspQryTradingAccount.Withdraw;
					speedRspQryTradingAccountField.FundMortgage = mRspQryTradingAccount.FundMortgage;
					speedRspQryTradingAccountField.WarrantMortgage = mRspQryTradingAccount.WarrantMortgage;
					speedRspQryTradingAccountField.FrozenBalance = mRspQryTradingAccount.FrozenBalance;
					speedRspQryTradingAccountField.UnFrozenBalance = mRspQryTradingAccount.UnFrozenBalance;
					speedRspQryTradingAccountField.HedgeRiskDegree = mRspQryTradingAccount.HedgeRiskDegree;
					speedRspQryTradingAccountField.MoneyType = (char)mRspQryTradingAccount.CurrencyID;
				}
				speedRspQryTradingAccountField.ErrorNo = mRspInfo.ErrorID;
				speedRspQryTradingAccountField.ErrorInfo = mRspInfo.ErrorMsg;
				speedRspQryTradingAccountField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<SpeedRspQryTradingAccountField, bool>)?.Invoke(speedRspQryTradingAccountField, bIsLast);
			}
		}

		/// <summary>
		/// Copies a transfer row: serial id as entrust number, bank, business name, amount, time,
		/// status, source and remarks.
		/// </summary>
		public void OnRspQryTransfer(CSHSInsTransferField mRspQryTransfer, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspBanktransferQry rspBanktransferQry = new RspBanktransferQry();
				if (mRspQryTransfer != null)
				{
					rspBanktransferQry.EntrustNo = mRspQryTransfer.TransferSerialID;
					rspBanktransferQry.BankNo = mRspQryTransfer.BankID;
					rspBanktransferQry.BankName = mRspQryTransfer.BankName;
					rspBanktransferQry.TransName = mRspQryTransfer.BusinessName;
					rspBanktransferQry.OccurBalance = mRspQryTransfer.OccurBalance;
					rspBanktransferQry.EntrustTime = mRspQryTransfer.TransferTime;
					rspBanktransferQry.BktransStatus = (char)mRspQryTransfer.TransferStatus;
					rspBanktransferQry.SourceFlag = (char)mRspQryTransfer.TransferSource;
					rspBanktransferQry.Remark = mRspQryTransfer.Remarks;
				}
				rspBanktransferQry.ErrorNo = mRspInfo.ErrorID;
				rspBanktransferQry.ErrorInfo = mRspInfo.ErrorMsg;
				rspBanktransferQry.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspBanktransferQry, bool>)?.Invoke(rspBanktransferQry, bIsLast);
			}
		}

		/// <summary>
		/// Only bank id, bank name and bank account are copied.
		/// </summary>
		public void OnRspQueryBankAccount(CSHSInsRspQueryBankAccountField mRspQueryBankAccount, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspClientBankacctQry rspClientBankacctQry = new RspClientBankacctQry();
				if (mRspQueryBankAccount != null)
				{
					rspClientBankacctQry.BankNo = mRspQueryBankAccount.BankID;
					rspClientBankacctQry.BankName = mRspQueryBankAccount.BankName;
					rspClientBankacctQry.BankAccount = mRspQueryBankAccount.BankAccountID;
				}
				rspClientBankacctQry.ErrorNo = mRspInfo.ErrorID;
				rspClientBankacctQry.ErrorInfo = mRspInfo.ErrorMsg;
				rspClientBankacctQry.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspClientBankacctQry, bool>)?.Invoke(rspClientBankacctQry, bIsLast);
			}
		}

		/// <summary>
		/// Only the transfer serial id is copied, into SerialNo.
		/// </summary>
		public void OnRspQueryBankBalance(CSHSInsRspQueryBankBalanceField mRspQueryBankBalance, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspamtQry rspamtQry = new RspamtQry();
				if (mRspQueryBankBalance != null)
				{
					rspamtQry.SerialNo = mRspQueryBankBalance.TransferSerialID;
				}
				rspamtQry.ErrorNo = mRspInfo.ErrorID;
				rspamtQry.ErrorInfo = mRspInfo.ErrorMsg;
				rspamtQry.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspamtQry, bool>)?.Invoke(rspamtQry, bIsLast);
			}
		}

		/// <summary>
		/// The bill text of each row goes into CheckTabData, one record per row.
		/// </summary>
		public void OnRspQryBillContent(CSHSInsRspQryBillContentField mRspQueryBillContent, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspBillInfoQry rspBillInfoQry = new RspBillInfoQry();
				if (mRspQueryBillContent != null)
				{
					rspBillInfoQry.CheckTabData = mRspQueryBillContent.BillContent;
				}
				rspBillInfoQry.ErrorNo = mRspInfo.ErrorID;
				rspBillInfoQry.ErrorInfo = mRspInfo.ErrorMsg;
				rspBillInfoQry.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspBillInfoQry, bool>)?.Invoke(rspBillInfoQry, bIsLast);
			}
		}

		/// <summary>
		/// Copies the account, exchange, instrument and the unit figure for exercise volume.
		/// </summary>
		public void OnRspQueryExerciseVolume(CSHSInsRspQueryExerciseVolumeField mRspQueryExerciseVolume, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQueryExerciseVolumeField rspQueryExerciseVolumeField = new RspQueryExerciseVolumeField();
				if (mRspQueryExerciseVolume != null)
				{
					rspQueryExerciseVolumeField.AccountID = mRspQueryExerciseVolume.AccountID;
					rspQueryExerciseVolumeField.MaxOrderVolumeUnit = mRspQueryExerciseVolume.MaxOrderVolumeUnit;
					rspQueryExerciseVolumeField.ExchangeID = Util.ExchangeIdToLocal(mRspQueryExerciseVolume.ExchangeID);
					rspQueryExerciseVolumeField.InstrumentID = mRspQueryExerciseVolume.InstrumentID;
				}
				rspQueryExerciseVolumeField.ErrorNo = mRspInfo.ErrorID;
				rspQueryExerciseVolumeField.ErrorInfo = mRspInfo.ErrorMsg;
				rspQueryExerciseVolumeField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQueryExerciseVolumeField, bool>)?.Invoke(rspQueryExerciseVolumeField, bIsLast);
			}
		}

		/// <summary>
		/// Copies the lockable position volume for the underlying and lock type.
		/// </summary>
		public void OnRspQueryLockVolume(CSHSInsRspQueryLockVolumeField mRspQryLockVolume, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryLockVolumeField rspQryLockVolumeField = new RspQryLockVolumeField();
				if (mRspQryLockVolume != null)
				{
					rspQryLockVolumeField.AccountID = mRspQryLockVolume.AccountID;
					rspQryLockVolumeField.AvailablePositionVolume = mRspQryLockVolume.AvailablePositionVolume;
					rspQryLockVolumeField.ExchangeID = Util.ExchangeIdToLocal(mRspQryLockVolume.ExchangeID);
					rspQryLockVolumeField.LockType = (char)mRspQryLockVolume.LockType;
					rspQryLockVolumeField.UnderlyingInstrID = mRspQryLockVolume.UnderlyingInstrID;
				}
				rspQryLockVolumeField.ErrorNo = mRspInfo.ErrorID;
				rspQryLockVolumeField.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryLockVolumeField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryLockVolumeField, bool>)?.Invoke(rspQryLockVolumeField, bIsLast);
			}
		}

		/// <summary>
		/// The callback always gets true as the last flag, while the lookup still receives the real
		/// bIsLast. EnableAmount takes the volume unit, and MaxEntrustAmount takes the maximum
		/// volume.
		/// </summary>
		public void OnRspQueryMaxOrderVolume(CSHSInsRspQueryMaxOrderVolumeField mRspQueryMaxOrderVolume, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspCheckAmount rspCheckAmount = new RspCheckAmount();
				if (mRspQueryMaxOrderVolume != null)
				{
					rspCheckAmount.EnableAmount = mRspQueryMaxOrderVolume.MaxOrderVolumeUnit;
					rspCheckAmount.MaxEntrustAmount = mRspQueryMaxOrderVolume.MaxOrderVolume;
				}
				rspCheckAmount.ErrorNo = mRspInfo.ErrorID;
				rspCheckAmount.ErrorInfo = mRspInfo.ErrorMsg;
				rspCheckAmount.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspCheckAmount, bool>)?.Invoke(rspCheckAmount, true);
			}
		}

		/// <summary>
		/// Like the max-volume reply, the callback is always told this is the last record. Only the
		/// transfer serial id is copied.
		/// </summary>
		public void OnRspTransfer(CSHSInsRspTransferField mRspTransfer, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspBankTransfer rspBankTransfer = new RspBankTransfer();
				if (mRspTransfer != null)
				{
					rspBankTransfer.EntrustNo = mRspTransfer.TransferSerialID;
				}
				rspBankTransfer.ErrorNo = mRspInfo.ErrorID;
				rspBankTransfer.ErrorInfo = mRspInfo.ErrorMsg;
				rspBankTransfer.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspBankTransfer, bool>)?.Invoke(rspBankTransfer, true);
			}
		}

		/// <summary>
		/// The error fields are set first. Whenever a record arrives, even with a nonzero ErrorID,
		/// the session facts are copied into the reply and the shared UserBase. The callback always
		/// gets true as the last flag.
		/// </summary>
		public void OnRspOperLogin(CSHSInsRspOperLoginField mRspUserLogin, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspLogin rspLogin = new RspLogin();
				rspLogin.ErrorNo = mRspInfo.ErrorID;
				rspLogin.ErrorInfo = mRspInfo.ErrorMsg;
				rspLogin.RequestID = (int)onReceivedCallbackHandler.param;
				if (mRspUserLogin != null)
				{
					rspLogin.AccountContent = mRspUserLogin.OperatorID;
					rspLogin.OpEntrustWay = (char)mRspUserLogin.UserApplicationType;
					rspLogin.InitDate = mRspUserLogin.TradingDay;
					rspLogin.LastDate = mRspUserLogin.PreTradingDay;
					rspLogin.AccountName = mRspUserLogin.UserName;
					rspLogin.BranchNo = mRspUserLogin.BranchID;
					rspLogin.TabconfirmFlag = (char)mRspUserLogin.BillConfirmFlag;
					rspLogin.SessionNo = mRspUserLogin.SessionID;
					// The name, trading day, previous day, branch and session id go into the
					// shared user, which later query replies attach to their records.
					_userBase.AccountName = mRspUserLogin.UserName;
					_userBase.InitDate = mRspUserLogin.TradingDay;
					_userBase.LastDate = mRspUserLogin.PreTradingDay;
					_userBase.BranchNo = mRspUserLogin.BranchID;
					_userBase.SessionID = mRspUserLogin.SessionID;
					// Called only after those writes, so OrderRefMgr.Init sees the new session's
					// values.
					OrderRefMgr.GetInstance().Init(_userBase);
				}
				(onReceivedCallbackHandler.callback as Action<RspLogin, bool>)?.Invoke(rspLogin, true);
			}
		}

		/// <summary>
		/// Carries only the error info and the request id; the password-update record itself is not
		/// read.
		/// </summary>
		public void OnRspOperPasswordUpdate(CSHSInsRspOperPasswordUpdateField mRspUserPasswordUpdate, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspClientPwdMod rspClientPwdMod = new RspClientPwdMod();
				rspClientPwdMod.ErrorNo = mRspInfo.ErrorID;
				rspClientPwdMod.ErrorInfo = mRspInfo.ErrorMsg;
				rspClientPwdMod.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspClientPwdMod, bool>)?.Invoke(rspClientPwdMod, true);
			}
		}

		/// <summary>
		/// A push with no lookup: the record is converted and raised as CombRtn for any
		/// subscribers.
		/// </summary>
		public void OnRtnCombAction(CSHSInsCombActionField mRtnCombAction)
		{
			RspCombActionField obj = new RspCombActionField
			{
				AccountID = mRtnCombAction.AccountID,
				CombDirection = (char)mRtnCombAction.CombDirection,
				CombOrderSysID = mRtnCombAction.CombOrderSysID,
				CombPositionID = mRtnCombAction.CombPositionID,
				Direction = (char)mRtnCombAction.Direction,
				ExchangeID = Util.ExchangeIdToLocal(mRtnCombAction.ExchangeID),
				HedgeType = (char)mRtnCombAction.HedgeType,
				InsertDate = mRtnCombAction.InsertDate,
				InsertTime = mRtnCombAction.InsertTime,
				InstrumentID = mRtnCombAction.InstrumentID,
				OrderSource = (char)mRtnCombAction.OrderSource,
				OrderStatus = (char)mRtnCombAction.OrderStatus,
				OrderVolume = mRtnCombAction.OrderVolume,
				TradingDay = mRtnCombAction.TradingDay
			};
			CombRtn?.Invoke(obj);
		}

		/// <summary>
		/// Includes ErrorMsg, which the exercise query reply does not copy, and raises ExerciseRtn.
		/// </summary>
		public void OnRtnExercise(CSHSInsExerciseField mRtnExercise)
		{
			RspExpireSerialQry obj = new RspExpireSerialQry
			{
				AccountID = mRtnExercise.AccountID,
				ErrorMsg = mRtnExercise.ErrorMsg,
				ExchangeID = Util.ExchangeIdToLocal(mRtnExercise.ExchangeID),
				ExerciseOrderSysID = mRtnExercise.ExerciseOrderSysID,
				BrokerOrderID = mRtnExercise.BrokerOrderID,
				ExerciseRef = mRtnExercise.ExerciseRef,
				ExerciseType = (char)mRtnExercise.ExerciseType,
				HedgeType = (char)mRtnExercise.HedgeType,
				InsertDate = mRtnExercise.InsertDate,
				InsertTime = mRtnExercise.InsertTime,
				InstrumentID = mRtnExercise.InstrumentID,
				OrderSource = (char)mRtnExercise.OrderSource,
				OrderStatus = (char)mRtnExercise.OrderStatus,
				OrderVolume = mRtnExercise.OrderVolume,
				SessionID = mRtnExercise.SessionID,
				UnderlyingInstrID = mRtnExercise.UnderlyingInstrID
			};
			ExerciseRtn?.Invoke(obj);
		}

		/// <summary>
		/// Builds the pushed order update; FuturesDirection holds the offset flag.
		/// </summary>
		public void OnRtnOrder(CSHSInsOrderField mRtnOrder)
		{
			PushOrderRtn pushOrderRtn = new PushOrderRtn();
			pushOrderRtn.FundAccount = mRtnOrder.AccountID;
			pushOrderRtn.ConfirmId = mRtnOrder.OrderSysID;
			// EntrustNo is 0 when BrokerOrderID is not numeric, and ConfirmId keeps the system id.
			int.TryParse(mRtnOrder.BrokerOrderID, out int result);
			pushOrderRtn.EntrustNo = result;
			pushOrderRtn.SessionNo = mRtnOrder.SessionID;
			pushOrderRtn.EntrustReference = mRtnOrder.OrderRef;
			pushOrderRtn.ExchangeType = Util.ExchangeIdToLocal(mRtnOrder.ExchangeID);
			pushOrderRtn.Code = mRtnOrder.InstrumentID;
			pushOrderRtn.EntrustBs = (char)mRtnOrder.Direction;
			pushOrderRtn.FuturesDirection = (char)mRtnOrder.OffsetFlag;
			pushOrderRtn.HedgeType = (char)mRtnOrder.HedgeType;
			pushOrderRtn.EntrustPrice = mRtnOrder.OrderPrice;
			pushOrderRtn.EntrustAmount = mRtnOrder.OrderVolume;
			pushOrderRtn.EntrustStatus = (char)mRtnOrder.OrderStatus;
			pushOrderRtn.BusinessAmount = mRtnOrder.TradeVolume;
			pushOrderRtn.WithdrawAmount = mRtnOrder.CancelVolume;
			pushOrderRtn.BusinessPrice = mRtnOrder.TradePrice;
			pushOrderRtn.InitDate = mRtnOrder.TradingDay;
			pushOrderRtn.EntrustTime = mRtnOrder.InsertTime;
			pushOrderRtn.ReportTime = mRtnOrder.ReportTime;
			pushOrderRtn.FexMinVolume = mRtnOrder.MinVolume;
			pushOrderRtn.SpringPrice = mRtnOrder.SpringPrice;
			pushOrderRtn.WeaveType = (char)mRtnOrder.SwapOrderFlag;
			pushOrderRtn.ForcedropReason = (char)mRtnOrder.ForceCloseReason;
			pushOrderRtn.ErrorMessage = mRtnOrder.ErrorMsg;
			OrderRtn?.Invoke(pushOrderRtn);
		}

		/// <summary>
		/// Carries both the fill (volume, price, time) and the order's figures (order volume, price
		/// and status).
		/// </summary>
		public void OnRtnTrade(CSHSInsTradeField mRtnTrade)
		{
			PushTradeRtn pushTradeRtn = new PushTradeRtn();
			pushTradeRtn.FundAccount = mRtnTrade.AccountID;
			pushTradeRtn.BusinessId = mRtnTrade.TradeID;
			int.TryParse(mRtnTrade.BrokerOrderID, out int result);
			pushTradeRtn.EntrustNo = result;
			pushTradeRtn.SessionNo = mRtnTrade.SessionID;
			pushTradeRtn.EntrustReference = mRtnTrade.OrderRef;
			pushTradeRtn.ExchangeType = Util.ExchangeIdToLocal(mRtnTrade.ExchangeID);
			pushTradeRtn.Code = mRtnTrade.InstrumentID;
			pushTradeRtn.EntrustBs = (char)mRtnTrade.Direction;
			pushTradeRtn.FuturesDirection = (char)mRtnTrade.OffsetFlag;
			pushTradeRtn.HedgeType = (char)mRtnTrade.HedgeType;
			pushTradeRtn.BusinessAmount = mRtnTrade.TradeVolume;
			pushTradeRtn.BusinessPrice = mRtnTrade.TradePrice;
			pushTradeRtn.InitDate = mRtnTrade.TradingDay;
			pushTradeRtn.BusinessTime = mRtnTrade.TradeTime;
			pushTradeRtn.EntrustAmount = mRtnTrade.OrderVolume;
			pushTradeRtn.EntrustPrice = mRtnTrade.OrderPrice;
			// BusinessAmountTot is the order's cumulative traded volume, while BusinessAmount is
			// this fill alone.
			pushTradeRtn.BusinessAmountTot = mRtnTrade.TotalTradeVolume;
			pushTradeRtn.EntrustStatus = (char)mRtnTrade.OrderStatus;
			TradeRtn?.Invoke(pushTradeRtn);
		}

		/// <summary>
		/// Exchange-rate replies get no lookup and no callback.
		/// </summary>
		public void OnRspQryExchangeRate(CSHSInsRspQryExchangeRateField mRspQryExchangeRate, CSHSInsRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
		}
		/// <summary>
		/// The error info and the request id are set in the initializer, so a null record still
		/// answers the caller.
		/// </summary>
		public void OnRspFundTrans(CSHSInsRspFundTransField pRspFundTrans, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspFundTransField obj = new RspFundTransField
				{
					RequestID = (int)onReceivedCallbackHandler.param,
					ErrorNo = pRspInfo.ErrorID,
					ErrorInfo = pRspInfo.ErrorMsg
				};
				if (pRspFundTrans != null)
				{
					// The serial id is turned into text with ToString.
					obj.FundTransSerialID = pRspFundTrans.FundTransSerialID.ToString();
				}
				(onReceivedCallbackHandler.callback as Action<RspFundTransField, bool>)?.Invoke(obj, bIsLast);
			}
		}

		/// <summary>
		/// When a pending callback exists, the notice goes to it. Otherwise only a reply with
		/// request id 0 and a record is raised as ClientNoticeRtn, and other unmatched replies are
		/// dropped.
		/// </summary>
		public void OnRspQryClientNotice(CSHSInsClientNoticeField pRspQryClientNotice, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspClientNotice rspClientNotice = new RspClientNotice();
				rspClientNotice.ErrorNo = pRspInfo.ErrorID;
				rspClientNotice.ErrorInfo = pRspInfo.ErrorMsg;
				rspClientNotice.RequestID = (int)onReceivedCallbackHandler.param;
				if (pRspQryClientNotice != null)
				{
					rspClientNotice.FundAccount = pRspQryClientNotice.AccountID;
					rspClientNotice.Type = (char)pRspQryClientNotice.MsgType;
					rspClientNotice.Title = pRspQryClientNotice.MsgTitle;
					rspClientNotice.Content = pRspQryClientNotice.MsgBody;
					rspClientNotice.Date = pRspQryClientNotice.MsgDate;
					rspClientNotice.Time = pRspQryClientNotice.MsgTime;
				}
				(onReceivedCallbackHandler.callback as Action<RspClientNotice, bool>)?.Invoke(rspClientNotice, bIsLast);
			}
			else if (nRequestID == 0 && pRspQryClientNotice != null)
			{
				// A notice the counter pushes comes as a reply to no request.
				ClientNoticeRtn?.Invoke(new RspClientNotice { FundAccount = pRspQryClientNotice.AccountID, Type = (char)pRspQryClientNotice.MsgType, Title = pRspQryClientNotice.MsgTitle,
					Content = pRspQryClientNotice.MsgBody, Date = pRspQryClientNotice.MsgDate, Time = pRspQryClientNotice.MsgTime });
			}
		}

		public void OnRspOperLogout(CSHSInsRspOperLogoutField pRspOperLogout, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			// ReqLogout registers no callback: nothing waits for this reply.
		}

		/// <summary>
		/// The stored callback here takes only the record, with no last flag. A callback stored as
		/// the two-argument form is skipped by the as-cast.
		/// </summary>
		public void OnRspQryInvestorInfo(CSHSInsRspQryInvestorInfoField pRspQryInvestorInfo, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryInvestorInfo rsp = new RspQryInvestorInfo();
				if (pRspQryInvestorInfo != null)
				{
					rsp.AccountID = pRspQryInvestorInfo.AccountID;
					rsp.UserName = pRspQryInvestorInfo.UserName;
					rsp.Address = pRspQryInvestorInfo.Address;
					rsp.Telephone = pRspQryInvestorInfo.Telephone;
					rsp.IdentifiedCardType = (char)pRspQryInvestorInfo.IdentifiedCardType;
					rsp.IdentifiedCardNo = pRspQryInvestorInfo.IdentifiedCardNo;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryInvestorInfo>)?.Invoke(rsp);
			}
		}

		/// <summary>
		/// AccountName and ClientName both take the user name; AssetProp is the asset property code
		/// cast to char.
		/// </summary>
		public void OnRspQryAccount(CSHSInsRspQryAccountField pRspQryAccount, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryEnableAccount rsp = new RspQryEnableAccount();
				if (pRspQryAccount != null)
				{
					rsp.FundAccout = pRspQryAccount.AccountID;
					rsp.AccountName = pRspQryAccount.UserName;
					rsp.ClientName = pRspQryAccount.UserName;
					rsp.BranchNo = pRspQryAccount.BranchID;
					rsp.AssetProp = (char)pRspQryAccount.AssetProperty;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryEnableAccount, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// Copies both leg directions, the strategy id, the margin coefficient and the priority
		/// level of a combination instrument.
		/// </summary>
		public void OnRspQryCombActionInstrument(CSHSInsRspQryCombActionInstrumentField pRspQryCombActionInstrument, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryCombActionInstrumentField rsp = new RspQryCombActionInstrumentField();
				if (pRspQryCombActionInstrument != null)
				{
					rsp.ExchangeID = Util.ExchangeIdToLocal(pRspQryCombActionInstrument.ExchangeID);
					rsp.InstrumentID = pRspQryCombActionInstrument.InstrumentID;
					rsp.Direction = (char)pRspQryCombActionInstrument.Direction;
					rsp.SecondDirection = (char)pRspQryCombActionInstrument.SecondDirection;
					rsp.CombStrategyID = pRspQryCombActionInstrument.CombStrategyID;
					rsp.CombMarginCoeff = pRspQryCombActionInstrument.CombMarginCoeff;
					rsp.PriorityLevel = pRspQryCombActionInstrument.PriorityLevel;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryCombActionInstrumentField, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// Each row is also raised as ExchStatusRtn, and the last row raises ExchStatusQryEndEvent, which
		/// tells ClientTradeApiRenreFenImpl that the statuses it cached are complete.
		/// </summary>
		public void OnRspQryInstrumentStatus(CSHSInsInstrumentStatusField pInstrumentStatus, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			// Status rows are raised as ExchStatusRtn before the lookup and whether or not a
			// callback waits. Rows that answer no request still reach the subscribers.
			if (pInstrumentStatus != null)
			{
				ExchStatusRtn?.Invoke(new RspExchangeStatus
				{
					ExchangeType = Util.ExchangeIdToLocal(pInstrumentStatus.ExchangeID),
					Code = pInstrumentStatus.InstrumentID,
					CodeType = pInstrumentStatus.ProductID,
					ExchStatus = (char)pInstrumentStatus.InstrumentTradeStatus,
					EnTradeFlag = (char)pInstrumentStatus.TradingFlag
				});
			}
			// The lookup comes after the event, so subscribers have seen the row before the
			// caller's callback runs.
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspFutuExchangeStatusQry rsp = new RspFutuExchangeStatusQry();
				if (pInstrumentStatus != null)
				{
					rsp.FutuExchType = Util.ExchangeIdToLocal(pInstrumentStatus.ExchangeID);
					rsp.FutuCodeType = pInstrumentStatus.ProductID;
					rsp.EntradeFlag = (char)pInstrumentStatus.TradingFlag;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspFutuExchangeStatusQry, bool>)?.Invoke(rsp, bIsLast);
			}
			// Fires on the last row even when that row is null or carries an error, and whatever
			// the lookup found.
			if (bIsLast)
			{
				ExchStatusQryEndEvent?.Invoke();
			}
		}

		/// <summary>
		/// Copies the exchange's current time and its difference as the native reply gives them.
		/// </summary>
		public void OnRspQryExchangeTime(CSHSInsRspQryExchangeTimeField pRspQryExchangeTime, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspFutuExchangeTimeQry rsp = new RspFutuExchangeTimeQry();
				if (pRspQryExchangeTime != null)
				{
					rsp.FutuExchType = Util.ExchangeIdToLocal(pRspQryExchangeTime.ExchangeID);
					rsp.CurrTime = pRspQryExchangeTime.CurrTime;
					rsp.DiffTime = pRspQryExchangeTime.DiffTime;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspFutuExchangeTimeQry, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// StockAccount holds the account id, and MoneyType holds the currency as one-character
		/// text.
		/// </summary>
		public void OnRspQryFundFlow(CSHSInsRspQryFundFlowField pRspQryFundFlow, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspjourQry rsp = new RspjourQry();
				if (pRspQryFundFlow != null)
				{
					rsp.StockAccount = pRspQryFundFlow.AccountID;
					rsp.SerialNo = pRspQryFundFlow.FundSerialID;
					rsp.BusinessDate = pRspQryFundFlow.CurrDate;
					rsp.BusinessTime = pRspQryFundFlow.CurrTime;
					rsp.BusinessName = pRspQryFundFlow.BusinessName;
					rsp.OccurBalance = pRspQryFundFlow.OccurBalance;
					rsp.PostBalance = pRspQryFundFlow.PostBalance;
					rsp.MoneyType = ((char)pRspQryFundFlow.CurrencyID).ToString();
					rsp.Remark = pRspQryFundFlow.Remarks;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspjourQry, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// Maps a historical order row. EntrustNo is parsed from BrokerOrderID (0 if not numeric),
		/// and the shared user is attached only when a record is present.
		/// </summary>
		public void OnRspQryHisOrder(CSHSInsRspQryHisOrderField pRspQryHisOrder, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspHisOrder rsp = new RspHisOrder();
				if (pRspQryHisOrder != null)
				{
					rsp.FundAccount = pRspQryHisOrder.AccountID;
					rsp.ConfirmId = pRspQryHisOrder.OrderSysID;
					int.TryParse(pRspQryHisOrder.BrokerOrderID, out int entrustNo);
					rsp.EntrustNo = entrustNo;
					rsp.ExchageType = Util.ExchangeIdToLocal(pRspQryHisOrder.ExchangeID);
					rsp.Code = pRspQryHisOrder.InstrumentID;
					rsp.EntrustBs = (char)pRspQryHisOrder.Direction;
					rsp.FuturesDirection = (char)pRspQryHisOrder.OffsetFlag;
					rsp.HedgeType = (char)pRspQryHisOrder.HedgeType;
					rsp.EntrustPrice = pRspQryHisOrder.OrderPrice;
					rsp.EntrustAmount = pRspQryHisOrder.OrderVolume;
					rsp.EntrustStatus = (char)pRspQryHisOrder.OrderStatus;
					rsp.BusinessAmount = pRspQryHisOrder.TradeVolume;
					rsp.WithdrawAmount = pRspQryHisOrder.CancelVolume;
					rsp.InitDate = pRspQryHisOrder.TradingDay;
					rsp.EntrustTime = pRspQryHisOrder.InsertTime;
					rsp.ReportTime = pRspQryHisOrder.ReportTime;
					rsp.FexMinVolume = pRspQryHisOrder.MinVolume;
					rsp.SpringPrice = pRspQryHisOrder.SpringPrice;
					rsp.WeaveType = (char)pRspQryHisOrder.SwapOrderFlag;
					rsp.ForcedropReason = (char)pRspQryHisOrder.ForceCloseReason;
					rsp.ErrorMessage = pRspQryHisOrder.ErrorMsg;
					rsp.UnderlyingCode = pRspQryHisOrder.UnderlyingInstrID;
					rsp.CombPositionID = pRspQryHisOrder.CombPositionID;
					rsp.User = _userBase;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspHisOrder, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// Maps a historical trade row, including commission and combination position id. EntrustNo
		/// is 0 when BrokerOrderID is not numeric.
		/// </summary>
		public void OnRspQryHisTrade(CSHSInsRspQryHisTradeField pRspQryHisTrade, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspHisTrade rsp = new RspHisTrade();
				if (pRspQryHisTrade != null)
				{
					rsp.FundAccount = pRspQryHisTrade.AccountID;
					rsp.BusinessId = pRspQryHisTrade.TradeID;
					int.TryParse(pRspQryHisTrade.BrokerOrderID, out int entrustNo);
					rsp.EntrustNo = entrustNo;
					rsp.ExchangeType = Util.ExchangeIdToLocal(pRspQryHisTrade.ExchangeID);
					rsp.Code = pRspQryHisTrade.InstrumentID;
					rsp.EntrustBs = (char)pRspQryHisTrade.Direction;
					rsp.FuturesDirection = (char)pRspQryHisTrade.OffsetFlag;
					rsp.HedgeType = (char)pRspQryHisTrade.HedgeType;
					rsp.BusinessAmount = pRspQryHisTrade.TradeVolume;
					rsp.BusinessPrice = pRspQryHisTrade.TradePrice;
					rsp.BusinessFare = pRspQryHisTrade.Commission;
					rsp.InitDate = pRspQryHisTrade.TradingDay;
					rsp.BusinessTime = pRspQryHisTrade.TradeTime;
					rsp.UnderlyingCode = pRspQryHisTrade.UnderlyingInstrID;
					rsp.CombPositionID = pRspQryHisTrade.CombPositionID;
					rsp.User = _userBase;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspHisTrade, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// Maps a historical transfer row. The remarks go into BankErrorInfo, and the currency
		/// becomes one-character text.
		/// </summary>
		public void OnRspQryHisTransfer(CSHSInsRspQryHisTransferField pRspQryHisTransfer, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspHisTransfer rsp = new RspHisTransfer();
				if (pRspQryHisTransfer != null)
				{
					rsp.EntrustNo = pRspQryHisTransfer.TransferSerialID;
					rsp.InitDate = pRspQryHisTransfer.TradingDay;
					rsp.EntrustTime = pRspQryHisTransfer.TransferTime;
					rsp.BankNo = pRspQryHisTransfer.BankID;
					rsp.BankName = pRspQryHisTransfer.BankName;
					rsp.TransType = pRspQryHisTransfer.BusinessName;
					rsp.OccurBalance = pRspQryHisTransfer.OccurBalance;
					rsp.BktransStatus = (char)pRspQryHisTransfer.TransferStatus;
					rsp.SourceFlag = (char)pRspQryHisTransfer.TransferSource;
					rsp.MoneyType = ((char)pRspQryHisTransfer.CurrencyID).ToString();
					rsp.BankErrorInfo = pRspQryHisTransfer.Remarks;
					rsp.User = _userBase;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspHisTransfer, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// Maps a historical delivery row, with the system id as OrderId and BrokerOrderID parsed
		/// into EntrustNo.
		/// </summary>
		public void OnRspQryHisDeliver(CSHSInsRspQryHisDeliverField pRspQryHisDeliver, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspHisDeliver rsp = new RspHisDeliver();
				if (pRspQryHisDeliver != null)
				{
					rsp.FundAccount = pRspQryHisDeliver.AccountID;
					rsp.BusinessId = pRspQryHisDeliver.TradeID;
					rsp.OrderId = pRspQryHisDeliver.OrderSysID;
					int.TryParse(pRspQryHisDeliver.BrokerOrderID, out int entrustNo);
					rsp.EntrustNo = entrustNo;
					rsp.ExchangeType = Util.ExchangeIdToLocal(pRspQryHisDeliver.ExchangeID);
					rsp.StockCode = pRspQryHisDeliver.InstrumentID;
					rsp.StockName = pRspQryHisDeliver.InstrumentName;
					rsp.EntrustBs = (char)pRspQryHisDeliver.Direction;
					rsp.OpenClose = (char)pRspQryHisDeliver.OffsetFlag;
					rsp.PositionType = (char)pRspQryHisDeliver.PositionType;
					rsp.BusinessName = pRspQryHisDeliver.BusinessName;
					rsp.BusinessAmount = pRspQryHisDeliver.TradeVolume;
					rsp.BusinessPrice = pRspQryHisDeliver.TradePrice;
					rsp.BusinessBalance = pRspQryHisDeliver.TradeBalance;
					rsp.InitDate = pRspQryHisDeliver.TradingDay;
					rsp.ReportTime = pRspQryHisDeliver.ReportTime;
					rsp.BusinessTime = pRspQryHisDeliver.TradeTime;
					rsp.PostBalance = pRspQryHisDeliver.PostBalance;
					rsp.PostAmount = pRspQryHisDeliver.PostVolume;
					// The three fees go into Fare0, Fare1 and Fare2: commission, stamp duty and
					// transfer fee.
					rsp.Fare0 = pRspQryHisDeliver.Commission;
					rsp.Fare1 = pRspQryHisDeliver.StampDuty;
					rsp.Fare2 = pRspQryHisDeliver.TransferFee;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspHisDeliver, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// Copies the self-close request's volume and type as OffsetType.
		/// </summary>
		public void OnRspOptionSelfCloseInsert(CSHSInsRspOptionSelfCloseInsertField pRspOptionSelfCloseInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspOptOffsetSet rsp = new RspOptOffsetSet();
				if (pRspOptionSelfCloseInsert != null)
				{
					rsp.FundAccount = pRspOptionSelfCloseInsert.AccountID;
					rsp.FutuExchType = Util.ExchangeIdToLocal(pRspOptionSelfCloseInsert.ExchangeID);
					rsp.FutuCode = pRspOptionSelfCloseInsert.InstrumentID;
					rsp.EntrustAmount = pRspOptionSelfCloseInsert.OrderVolume;
					rsp.OffsetType = (char)pRspOptionSelfCloseInsert.SelfCloseType;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspOptOffsetSet, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// Copies only identity fields and the self-close type; the action reply's volume is not
		/// read.
		/// </summary>
		public void OnRspOptionSelfCloseAction(CSHSInsRspOptionSelfCloseActionField pRspOptionSelfCloseAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspOptOffsetAction rsp = new RspOptOffsetAction();
				if (pRspOptionSelfCloseAction != null)
				{
					rsp.FundAccount = pRspOptionSelfCloseAction.AccountID;
					rsp.FutuExchType = Util.ExchangeIdToLocal(pRspOptionSelfCloseAction.ExchangeID);
					rsp.FutuCode = pRspOptionSelfCloseAction.InstrumentID;
					rsp.OffsetType = (char)pRspOptionSelfCloseAction.SelfCloseType;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspOptOffsetAction, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// Copies the self-close result with its volume and type.
		/// </summary>
		public void OnRspQryOptOffsetResult(CSHSInsRspQryOptOffsetResultField pRspQryOptOffsetResult, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspOptOffsetResultQry rsp = new RspOptOffsetResultQry();
				if (pRspQryOptOffsetResult != null)
				{
					rsp.FundAccount = pRspQryOptOffsetResult.AccountID;
					rsp.FutuExchType = Util.ExchangeIdToLocal(pRspQryOptOffsetResult.ExchangeID);
					rsp.FutuCode = pRspQryOptOffsetResult.InstrumentID;
					rsp.EntrustAmount = pRspQryOptOffsetResult.OrderVolume;
					rsp.OffsetType = (char)pRspQryOptOffsetResult.SelfCloseType;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspOptOffsetResultQry, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// EntrustNo is parsed from BrokerOrderID (0 if not numeric). OffsetType and
		/// OffsetActionType come from the two self-close type fields.
		/// </summary>
		public void OnRspQryOptionSelfClose(CSHSInsOptionSelfCloseField pOptionSelfClose, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspOptOffsetSerialQry rsp = new RspOptOffsetSerialQry();
				if (pOptionSelfClose != null)
				{
					rsp.FundAccount = pOptionSelfClose.AccountID;
					int.TryParse(pOptionSelfClose.BrokerOrderID, out int entrustNo);
					rsp.EntrustNo = entrustNo;
					rsp.FutuExchType = Util.ExchangeIdToLocal(pOptionSelfClose.ExchangeID);
					rsp.FutuCode = pOptionSelfClose.InstrumentID;
					rsp.EntrustAmount = pOptionSelfClose.OrderVolume;
					rsp.OffsetType = (char)pOptionSelfClose.SelfCloseType;
					rsp.OffsetActionType = (char)pOptionSelfClose.SetSelfCloseType;
					rsp.EntrustStatus = (char)pOptionSelfClose.OrderStatus;
					rsp.ErrorMessage = pOptionSelfClose.ErrorMsg;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspOptOffsetSerialQry, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// Copies both legs of a quote reply, each with its offset, hedge, price, volume, ref and
		/// system id, plus the quote identifiers and status.
		/// </summary>
		public void OnRspQuoteInsert(CSHSInsRspQuoteInsertField pRspQuoteInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQuoteInsert rsp = new RspQuoteInsert();
				if (pRspQuoteInsert != null)
				{
					rsp.InstrumentID = pRspQuoteInsert.InstrumentID;
					rsp.BidOffsetFlag = (char)pRspQuoteInsert.BidOffsetFlag;
					rsp.BidHedgeType = (char)pRspQuoteInsert.BidHedgeType;
					rsp.BidOrderPrice = pRspQuoteInsert.BidOrderPrice;
					rsp.BidOrderVolume = pRspQuoteInsert.BidOrderVolume;
					rsp.BidOrderRef = pRspQuoteInsert.BidOrderRef;
					rsp.BidOrderSysID = pRspQuoteInsert.BidOrderSysID;
					rsp.AskOffsetFlag = (char)pRspQuoteInsert.AskOffsetFlag;
					rsp.AskHedgeType = (char)pRspQuoteInsert.AskHedgeType;
					rsp.AskOrderPrice = pRspQuoteInsert.AskOrderPrice;
					rsp.AskOrderVolume = pRspQuoteInsert.AskOrderVolume;
					rsp.AskOrderRef = pRspQuoteInsert.AskOrderRef;
					rsp.AskOrderSysID = pRspQuoteInsert.AskOrderSysID;
					rsp.ForQuoteSysID = pRspQuoteInsert.ForQuoteSysID;
					rsp.QuoteRef = pRspQuoteInsert.QuoteRef;
					rsp.QuoteBrokerID = pRspQuoteInsert.QuoteBrokerID;
					rsp.QuoteSysID = pRspQuoteInsert.QuoteSysID;
					rsp.SessionID = pRspQuoteInsert.SessionID;
					rsp.InsertTime = pRspQuoteInsert.InsertTime;
					rsp.OrderStatus = (char)pRspQuoteInsert.OrderStatus;
					rsp.TopOrderType = (char)pRspQuoteInsert.TopOrderType;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQuoteInsert, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// ExchangeID is copied raw here, not mapped through Util.ExchangeIdToLocal.
		/// </summary>
		public void OnRspQuoteAction(CSHSInsRspQuoteActionField pRspQuoteAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQuoteAction rsp = new RspQuoteAction();
				if (pRspQuoteAction != null)
				{
					rsp.AccountID = pRspQuoteAction.AccountID;
					rsp.ExchangeID = pRspQuoteAction.ExchangeID;
					rsp.QuoteSysID = pRspQuoteAction.QuoteSysID;
					rsp.QuoteRef = pRspQuoteAction.QuoteRef;
					rsp.QuoteActionRef = pRspQuoteAction.QuoteActionRef;
					rsp.SessionID = pRspQuoteAction.SessionID;
					rsp.InsertTime = pRspQuoteAction.InsertTime;
					rsp.OrderStatus = (char)pRspQuoteAction.OrderStatus;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQuoteAction, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// ExchangeID is copied raw here as well. Both legs' ids and broker order ids are kept as
		/// text.
		/// </summary>
		public void OnRspQryQuote(CSHSInsQuoteField pQuote, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryQuoteField rsp = new RspQryQuoteField();
				if (pQuote != null)
				{
					rsp.AccountID = pQuote.AccountID;
					rsp.ExchangeID = pQuote.ExchangeID;
					rsp.InstrumentID = pQuote.InstrumentID;
					rsp.QuoteBrokerID = pQuote.QuoteBrokerID;
					rsp.QuoteRef = pQuote.QuoteRef;
					rsp.QuoteSysID = pQuote.QuoteSysID;
					rsp.BidOffsetFlag = (char)pQuote.BidOffsetFlag;
					rsp.BidHedgeType = (char)pQuote.BidHedgeType;
					rsp.BidOrderPrice = pQuote.BidOrderPrice;
					rsp.BidOrderVolume = pQuote.BidOrderVolume;
					rsp.BidOrderRef = pQuote.BidOrderRef;
					rsp.BidOrderSysID = pQuote.BidOrderSysID;
					rsp.BidBrokerOrderID = pQuote.BidBrokerOrderID;
					rsp.AskOffsetFlag = (char)pQuote.AskOffsetFlag;
					rsp.AskHedgeType = (char)pQuote.AskHedgeType;
					rsp.AskOrderPrice = pQuote.AskOrderPrice;
					rsp.AskOrderVolume = pQuote.AskOrderVolume;
					rsp.AskOrderRef = pQuote.AskOrderRef;
					rsp.AskOrderSysID = pQuote.AskOrderSysID;
					rsp.AskBrokerOrderID = pQuote.AskBrokerOrderID;
					// BidOrderStatus and AskOrderStatus both take the quote's single OrderStatus.
					rsp.BidOrderStatus = (char)pQuote.OrderStatus;
					rsp.AskOrderStatus = (char)pQuote.OrderStatus;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryQuoteField, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// Copies a risk-warning row: account, instrument, product, risk id, flag, type and
		/// content.
		/// </summary>
		public void OnRspQryTradingAccountRisk(CSHSInsTradingAccountRiskField pTradingAccountRisk, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspRiskWarnningInfo rsp = new RspRiskWarnningInfo();
				if (pTradingAccountRisk != null)
				{
					rsp.TraderAccount = pTradingAccountRisk.AccountID;
					rsp.ExchangeType = Util.ExchangeIdToLocal(pTradingAccountRisk.ExchangeID);
					rsp.FutuCode = pTradingAccountRisk.InstrumentID;
					rsp.FutucodeType = pTradingAccountRisk.ProductID;
					rsp.FutuRiskId = pTradingAccountRisk.TradingRiskID;
					rsp.FutuRiskFlag = (char)pTradingAccountRisk.RiskFlag;
					rsp.FutuRiskType = (char)pTradingAccountRisk.TradingRiskType;
					rsp.FutuRiskContent = pTradingAccountRisk.RiskContent;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspRiskWarnningInfo, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		/// <summary>
		/// Copies combined-position volume and margin. UserInfo is set only when a record is
		/// present.
		/// </summary>
		public void OnRspQryInvestorPositionCombine(CSHSInsRspQryInvestorPositionCombineField pRspQryInvestorPositionCombine, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspCombHold rsp = new RspCombHold();
				if (pRspQryInvestorPositionCombine != null)
				{
					rsp.FundAccount = pRspQryInvestorPositionCombine.AccountID;
					rsp.ExchangeType = Util.ExchangeIdToLocal(pRspQryInvestorPositionCombine.ExchangeID);
					rsp.EntrustCode = pRspQryInvestorPositionCombine.InstrumentID;
					rsp.HedgeType = (char)pRspQryInvestorPositionCombine.HedgeType;
					rsp.EntrustBs = (char)pRspQryInvestorPositionCombine.Direction;
					rsp.HoldAmount = pRspQryInvestorPositionCombine.PositionVolume;
					rsp.HoldMargin = pRspQryInvestorPositionCombine.PositionMargin;
					rsp.UserInfo = _userBase;
				}
				rsp.ErrorNo = pRspInfo.ErrorID;
				rsp.ErrorInfo = pRspInfo.ErrorMsg;
				rsp.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspCombHold, bool>)?.Invoke(rsp, bIsLast);
			}
		}

		// ClientTradeApiRenreFenImpl sends no request of the kinds below, so no caller waits for these replies.
		public void OnRspConditionAction(CSHSInsRspConditionActionField pRspConditionAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		/// <summary>
		/// Each of these handlers ignores its arguments, so any such reply is dropped without a
		/// lookup.
		/// </summary>
		public void OnRspConditionInsert(CSHSInsRspConditionInsertField pRspConditionInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspConditionStatusAction(CSHSInsRspConditionStatusActionField pRspConditionStatusAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspOptQuoteAction(CSHSInsRspOptQuoteActionField pRspOptQuoteAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspOptQuoteInsert(CSHSInsRspOptQuoteInsertField pRspOptQuoteInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQryCFMMCTradingAccountKey(CSHSInsRspQryCFMMCTradingAccountKeyField pRspQryCFMMCTradingAccountKey, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQryCondition(CSHSInsConditionField pCondition, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQryExchange(CSHSInsRspQryExchangeField pRspQryExchange, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQryHisCombAction(CSHSInsRspQryHisCombActionField pRspQryHisCombAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQryHisExercise(CSHSInsRspQryHisExerciseField pRspQryHisExercise, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQryHisLock(CSHSInsRspQryHisLockField pRspQryHisLock, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQryOptQuote(CSHSInsOptQuoteField pOptQuote, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQryOptUnderly(CSHSInsRspQryOptUnderlyField pRspQryOptUnderly, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQryProductCombi(CSHSInsRspQryProductCombiField pRspQryProductCombi, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQryRiskSettleInvstPosition(CSHSInsRspQryRiskSettleInvstPositionField pRspQryRiskSettleInvstPosition, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQryRiskSettleProductStatus(CSHSInsRspQryRiskSettleProductStatusField pRspQryRiskSettleProductStatus, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQrySecuDepthMarket(CSHSInsRspQrySecuDepthMarketField pRspQrySecuDepthMarket, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspQryStopLoss(CSHSInsStopLossField pStopLoss, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspStopLossAction(CSHSInsRspStopLossActionField pRspStopLossAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspStopLossInsert(CSHSInsRspStopLossInsertField pRspStopLossInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspStopLossStatusAction(CSHSInsRspStopLossStatusActionField pRspStopLossStatusAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
		public void OnRspSubmitUserSystemInfo(CSHSInsRspSubmitUserSystemInfoField pRspSubmitUserSystemInfo, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast) { }
	}
}
