/*
 * Translates the responses and pushes of a CSHSTradeSpi trading front into the program's own
 * response and push models. Each OnRsp handler looks up the pending callback for its request
 * number in the DelegateContainer, copies the SPI record field by field into a local model, adds
 * the error number and message, and hands the result to that callback with the last-record flag.
 * The OnRtn handlers need no lookup: they build a model and raise one of the public events. The
 * shared UserBase is written during login, read to choose the fund-query model, and attached to
 * order and trade query results.
 */
using OBVITIX;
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

namespace Prironor.Api.TradeApi.FutuImpl
{
	/// <summary>
	/// Most response handlers share one contract. When the lookup result is null, the response is
	/// dropped without a trace. The stored callback is recovered with an as-cast to one exact
	/// Action type, so a callback registered with any other signature also drops the response
	/// silently. Where the request number is taken from param, param must hold a boxed int, or the
	/// unboxing cast throws. mRspInfo is read without a null check. In most handlers a null data
	/// record still yields a callback that carries only the error and request fields.
	/// </summary>
	public class SpeedTradeSpi : OBVITIX.CSHSTradeSpi
	{
		/// <summary>
		/// Registry of pending request callbacks. Handlers query it with the request number
		/// rendered as decimal text, so request 42 is looked up as "42", and pass the SPI's last
		/// flag along. Each call goes through ?., so a null container stops every response from
		/// being delivered, while the connection and push handlers keep working.
		/// </summary>
		private DelegateContainer _delegate;
		/// <summary>
		/// Account state shared by several handlers. Login overwrites its name, dates, branch and
		/// session. The fund query reads its SysType to pick the result model. Order and trade
		/// query results carry it as UserInfo. The fund-query handler dereferences it once a
		/// callback is found, and so does the login handler when a login record arrives.
		/// </summary>
		private UserBase _userBase;

		/// <summary>
		/// Push events: OnRtnCombAction raises CombRtn, OnRtnExercise raises ExerciseRtn, OnRtnLock
		/// raises LockRtn, OnRtnOrder raises OrderRtn and OnRtnTrade raises TradeRtn. Each event
		/// carries one converted record and no request number, because the OnRtn methods receive
		/// none. With no subscriber the record is built and then discarded.
		/// </summary>
		public event Action<RspCombActionField> CombRtn;
		public event Action<RspExpireSerialQry> ExerciseRtn;
		public event Action<RspQryLockField> LockRtn;
		public event Action<PushOrderRtn> OrderRtn;
		public event Action<PushTradeRtn> TradeRtn;
		public event Action<PushErrOrderActionRtn> ErrOrderActionRtn;

		/// <summary>
		/// Raised by OnRtnClientNotice with the same RspClientNotice type that the notice query
		/// hands to its callback, so one consumer can process queried and pushed notices alike.
		/// Pushed notices carry no error fields and no request number.
		/// </summary>
		public event Action<RspClientNotice> NoticeRtn;

		/// <summary>
		/// Connection state of the trading front, forwarded as is. Subscribers run synchronously on
		/// the thread that called OnFrontConnected or OnFrontDisconnected.
		/// </summary>
		public event Action OnTradeFrontConnected;
		public event Action<int> OnTradeFrontDisconnected;

		/// <summary>
		/// Stores both references without checking them. A null container only silences response
		/// delivery. A null user object surfaces later: the fund-query handler, and the login
		/// handler when a record is present, throw once their callback is found.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SpeedTradeSpi(DelegateContainer Ct, UserBase user)
		{
			_delegate = Ct;
			_userBase = user;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnFrontConnected()
		{
			// With no subscriber the ?. skips the call; the notification is not stored or
			// repeated.
			OnTradeFrontConnected?.Invoke();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnFrontDisconnected(int nResult)
		{
			// nResult is forwarded unchanged; its meaning is left to subscribers.
			OnTradeFrontDisconnected?.Invoke(nResult);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspAuthenticate(CSHSRspAuthenticateField mRspAuthenticate, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			// The auth code is masked in the console output, and only the error info and IDs are
			// printed. A null mRspAuthenticate prints empty account and app values here.
			Console.WriteLine("ErrorID = " + mRspInfo.ErrorID + "\tErrorMsg = " + mRspInfo.ErrorMsg);
			Console.WriteLine("AccountID = " + mRspAuthenticate?.AccountID);
			Console.WriteLine("AppID = " + mRspAuthenticate?.AppID);
			Console.WriteLine("AuthCode = " + "******");
			// The console lines above run even when no callback is waiting; only the conversion
			// and delivery below depend on the lookup.
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspAuthenticateField rspAuthenticateField = new RspAuthenticateField();
				if (mRspAuthenticate != null)
				{
					rspAuthenticateField.AccountID = mRspAuthenticate.AccountID;
					rspAuthenticateField.AppID = mRspAuthenticate.AppID;
					// The auth code is copied in full into the callback object; only the console
					// output masks it.
					rspAuthenticateField.AuthCode = mRspAuthenticate.AuthCode;
				}
				rspAuthenticateField.ErrorNo = mRspInfo.ErrorID;
				rspAuthenticateField.ErrorInfo = mRspInfo.ErrorMsg;
				// The delivered request number is the value stored with the callback, unboxed from
				// param, not nRequestID itself. A stored 7 becomes RequestID 7. Most handlers
				// below repeat this step.
				rspAuthenticateField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspAuthenticateField, bool>)?.Invoke(rspAuthenticateField, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspBillConfirm(CSHSRspBillConfirmField mRspBillConfirm, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// The account ID lands in FundAccount and the confirm status in BillFlag. Besides
				// the error and request data, these two fields are all the callback gets.
				RspBillInfoConfirm rspBillInfoConfirm = new RspBillInfoConfirm();
				if (mRspBillConfirm != null)
				{
					rspBillInfoConfirm.FundAccount = mRspBillConfirm.AccountID;
					rspBillInfoConfirm.BillFlag = mRspBillConfirm.BillConfirmStatus;
				}
				rspBillInfoConfirm.ErrorNo = mRspInfo.ErrorID;
				rspBillInfoConfirm.ErrorInfo = mRspInfo.ErrorMsg;
				rspBillInfoConfirm.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspBillInfoConfirm, bool>)?.Invoke(rspBillInfoConfirm, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspErrorCombActionInsert(CSHSRspCombActionInsertField mRspCombActionInsert, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Copies the rejected combination order's echo name for name. ExchangeID is the
				// only converted field, through Util.ExchangeIdToLocal, and every handler that
				// carries an exchange converts it the same way.
				RspCombActionInsertField rspCombActionInsertField = new RspCombActionInsertField();
				if (mRspCombActionInsert != null)
				{
					rspCombActionInsertField.AccountID = mRspCombActionInsert.AccountID;
					rspCombActionInsertField.CombOrderSysID = mRspCombActionInsert.CombOrderSysID;
					rspCombActionInsertField.ExchangeID = Util.ExchangeIdToLocal(mRspCombActionInsert.ExchangeID);
					rspCombActionInsertField.InstrumentID = mRspCombActionInsert.InstrumentID;
					rspCombActionInsertField.CombStrategyID = mRspCombActionInsert.CombStrategyID;
					rspCombActionInsertField.CombPositionID = mRspCombActionInsert.CombPositionID;
					rspCombActionInsertField.CombDirection = mRspCombActionInsert.CombDirection;
					rspCombActionInsertField.OrderVolume = mRspCombActionInsert.OrderVolume;
					rspCombActionInsertField.HedgeType = mRspCombActionInsert.HedgeType;
					rspCombActionInsertField.OrderStatus = mRspCombActionInsert.OrderStatus;
					rspCombActionInsertField.InsertTime = mRspCombActionInsert.InsertTime;
					rspCombActionInsertField.Direction = mRspCombActionInsert.Direction;
				}
				rspCombActionInsertField.ErrorNo = mRspInfo.ErrorID;
				rspCombActionInsertField.ErrorInfo = mRspInfo.ErrorMsg;
				rspCombActionInsertField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspCombActionInsertField, bool>)?.Invoke(rspCombActionInsertField, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspErrorExerciseOrderInsert(CSHSRspExerciseOrderInsertField mRspExerciseOrderInsert, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// The rejected exercise order's own fields are never read here. The callback
				// receives only the error number, message and request number, whatever the SPI
				// record contains.
				RspExerciseOrderInsertField rspExerciseOrderInsertField = new RspExerciseOrderInsertField();
				rspExerciseOrderInsertField.ErrorNo = mRspInfo.ErrorID;
				rspExerciseOrderInsertField.ErrorInfo = mRspInfo.ErrorMsg;
				rspExerciseOrderInsertField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspExerciseOrderInsertField, bool>)?.Invoke(rspExerciseOrderInsertField, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspErrorLockInsert(CSHSRspLockInsertField mRspExerciseOrderAction, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// The parameter is a CSHSRspLockInsertField. When it is present, nine of its
				// fields are copied, including the underlying account and instrument. ExchangeID
				// is again the only converted value.
				RspLockInsertField rspLockInsertField = new RspLockInsertField();
				if (mRspExerciseOrderAction != null)
				{
					rspLockInsertField.AccountID = mRspExerciseOrderAction.AccountID;
					rspLockInsertField.ExchangeID = Util.ExchangeIdToLocal(mRspExerciseOrderAction.ExchangeID);
					rspLockInsertField.LockOrderSysID = mRspExerciseOrderAction.LockOrderSysID;
					rspLockInsertField.LockType = mRspExerciseOrderAction.LockType;
					rspLockInsertField.InsertTime = mRspExerciseOrderAction.InsertTime;
					rspLockInsertField.OrderVolume = mRspExerciseOrderAction.OrderVolume;
					rspLockInsertField.OrderStatus = mRspExerciseOrderAction.OrderStatus;
					rspLockInsertField.UnderlyingAccountID = mRspExerciseOrderAction.UnderlyingAccountID;
					rspLockInsertField.UnderlyingInstrID = mRspExerciseOrderAction.UnderlyingInstrID;
				}
				rspLockInsertField.ErrorNo = mRspInfo.ErrorID;
				rspLockInsertField.ErrorInfo = mRspInfo.ErrorMsg;
				rspLockInsertField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspLockInsertField, bool>)?.Invoke(rspLockInsertField, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspErrorOrderInsert(CSHSRspOrderInsertField mRspOrderInsert, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Maps an order-insert rejection onto RspEntrust. Direction becomes EntrustBs and
				// OffsetFlag becomes EntrustKp. The order and trade query handlers use the same
				// naming, while the push handlers put OffsetFlag in FuturesDirection instead.
				RspEntrust rspEntrust = new RspEntrust();
				if (mRspOrderInsert != null)
				{
					rspEntrust.FundAccount = mRspOrderInsert.AccountID;
					int EntrustNo = 0;
					// BrokerOrderID is text: "00123" parses to 123. An empty or non-numeric value
					// such as "A7" fails, the assignment is skipped, and EntrustNo keeps whatever
					// value a new RspEntrust starts with. The order and trade handlers below
					// instead assign the parsed result unconditionally, which gives 0 on failure.
					if (int.TryParse(mRspOrderInsert.BrokerOrderID, out EntrustNo))
					{
						rspEntrust.EntrustNo = EntrustNo;
					}
					rspEntrust.EntrustReference = mRspOrderInsert.OrderRef;
					rspEntrust.EntrustCode = mRspOrderInsert.InstrumentID;
					rspEntrust.ExchangeType = Util.ExchangeIdToLocal(mRspOrderInsert.ExchangeID);
					rspEntrust.EntrustBs = mRspOrderInsert.Direction;
					rspEntrust.EntrustKp = mRspOrderInsert.OffsetFlag;
					rspEntrust.HedgeType = mRspOrderInsert.HedgeType;
					rspEntrust.EntrustPrice = mRspOrderInsert.OrderPrice;
					// OrderVolume is narrowed with an int cast for EntrustAmount, while OrderPrice
					// and the status and time fields are copied unchanged.
					rspEntrust.EntrustAmount = (int)mRspOrderInsert.OrderVolume;
					rspEntrust.EntrustStatus = mRspOrderInsert.OrderStatus;
					rspEntrust.EntrustTime = mRspOrderInsert.InsertTime;
				}
				rspEntrust.ErrorNo = mRspInfo.ErrorID;
				rspEntrust.ErrorInfo = mRspInfo.ErrorMsg;
				rspEntrust.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspEntrust, bool>)?.Invoke(rspEntrust, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspExerciseOrderAction(CSHSRspExerciseOrderActionField mRspExerciseOrderAction, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Copies six fields of the exercise-action echo, session ID and exercise reference
				// included, before the common error and request fields.
				RspExerciseOrderActionField rspExerciseOrderActionField = new RspExerciseOrderActionField();
				if (mRspExerciseOrderAction != null)
				{
					rspExerciseOrderActionField.AccountID = mRspExerciseOrderAction.AccountID;
					rspExerciseOrderActionField.ExchangeID = Util.ExchangeIdToLocal(mRspExerciseOrderAction.ExchangeID);
					rspExerciseOrderActionField.ExerciseOrderSysID = mRspExerciseOrderAction.ExerciseOrderSysID;
					rspExerciseOrderActionField.ExerciseRef = mRspExerciseOrderAction.ExerciseRef;
					rspExerciseOrderActionField.OrderStatus = mRspExerciseOrderAction.OrderStatus;
					rspExerciseOrderActionField.SessionID = mRspExerciseOrderAction.SessionID;
				}
				rspExerciseOrderActionField.ErrorNo = mRspInfo.ErrorID;
				rspExerciseOrderActionField.ErrorInfo = mRspInfo.ErrorMsg;
				rspExerciseOrderActionField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspExerciseOrderActionField, bool>)?.Invoke(rspExerciseOrderActionField, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspForQuoteInsert(CSHSRspForQuoteInsertField mRspForQuoteInsert, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspOrderAction(CSHSRspOrderActionField mRspOrderAction, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Unlike the other handlers, this one expects param to be the original
				// ReqWithdrawField rather than a boxed int. When param holds something else, the
				// as-cast yields null, and EntrustCode, OldEntrustNo and RequestID fall back to
				// null, 0 and 0 instead of throwing.
				ReqWithdrawField reqWithdrawField = onReceivedCallbackHandler.param as ReqWithdrawField;
				RspWithdraw rspWithdraw = new RspWithdraw();
				if (mRspOrderAction != null)
				{
					rspWithdraw.ConfirmId = mRspOrderAction.OrderSysID;
					rspWithdraw.ExchangeType = Util.ExchangeIdToLocal(mRspOrderAction.ExchangeID);
					rspWithdraw.SessionNo = mRspOrderAction.SessionID;
					rspWithdraw.EntrustReference = mRspOrderAction.OrderRef;
					rspWithdraw.EntrustStatus = mRspOrderAction.OrderStatus;
					rspWithdraw.EntrustTime = mRspOrderAction.InsertTime;
					rspWithdraw.EntrustCode = reqWithdrawField?.EntrustCode;
					// The new entrust number is parsed from OrderSysID, not from BrokerOrderID as
					// in the order handlers, and the raw text is kept in ConfirmId. "5001" gives
					// ConfirmId "5001" and EntrustNo 5001, while unparsable text gives EntrustNo
					// 0. OldEntrustNo comes from the withdraw request.
					int.TryParse(mRspOrderAction.OrderSysID, out int result);
					rspWithdraw.EntrustNo = result;
					rspWithdraw.OldEntrustNo = reqWithdrawField?.EntrustNo ?? 0;
				}
				rspWithdraw.ErrorNo = mRspInfo.ErrorID;
				rspWithdraw.ErrorInfo = mRspInfo.ErrorMsg;
				// RequestID is set outside the null check and comes from the request object, so
				// even an empty response reports the request's RequestID. It is 0 when param held
				// no ReqWithdrawField.
				rspWithdraw.RequestID = reqWithdrawField?.RequestID ?? 0;
				(onReceivedCallbackHandler.callback as Action<RspWithdraw, bool>)?.Invoke(rspWithdraw, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryCombAction(CSHSCombActionField mRspQryCombAction, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Sixteen fields are copied. The record's own ErrorMsg goes to ErrorMsg, while
				// ErrorNo and ErrorInfo come from mRspInfo. A single result can therefore carry
				// both a per-record message and a response-level error.
				RspQryCombActionField rspQryCombActionField = new RspQryCombActionField();
				if (mRspQryCombAction != null)
				{
					rspQryCombActionField.AccountID = mRspQryCombAction.AccountID;
					rspQryCombActionField.ExchangeID = Util.ExchangeIdToLocal(mRspQryCombAction.ExchangeID);
					rspQryCombActionField.CombOrderSysID = mRspQryCombAction.CombOrderSysID;
					rspQryCombActionField.CombPositionID = mRspQryCombAction.CombPositionID;
					rspQryCombActionField.InstrumentID = mRspQryCombAction.InstrumentID;
					rspQryCombActionField.CombStrategyID = mRspQryCombAction.CombStrategyID;
					rspQryCombActionField.Direction = mRspQryCombAction.Direction;
					rspQryCombActionField.CombDirection = mRspQryCombAction.CombDirection;
					rspQryCombActionField.HedgeType = mRspQryCombAction.HedgeType;
					rspQryCombActionField.OrderVolume = mRspQryCombAction.OrderVolume;
					rspQryCombActionField.OrderStatus = mRspQryCombAction.OrderStatus;
					rspQryCombActionField.TradingDay = mRspQryCombAction.TradingDay;
					rspQryCombActionField.InsertDate = mRspQryCombAction.InsertDate;
					rspQryCombActionField.InsertTime = mRspQryCombAction.InsertTime;
					rspQryCombActionField.ErrorMsg = mRspQryCombAction.ErrorMsg;
					rspQryCombActionField.OrderSource = mRspQryCombAction.OrderSource;
				}
				rspQryCombActionField.ErrorNo = mRspInfo.ErrorID;
				rspQryCombActionField.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryCombActionField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryCombActionField, bool>)?.Invoke(rspQryCombActionField, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryCommission(CSHSRspQryCommissionField mRspQryCommission, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Each commission record is split by side. This first result takes the Long*
				// figures: open, close and close-today become Open, Drop and DropToday, each as a
				// ratio and a fixed fare.
				RspFutuAccountFares rspFutuAccountFares = new RspFutuAccountFares();
				if (mRspQryCommission != null)
				{
					rspFutuAccountFares.FundAccount = mRspQryCommission.AccountID;
					rspFutuAccountFares.ExchangeType = Util.ExchangeIdToLocal(mRspQryCommission.ExchangeID);
					rspFutuAccountFares.FutuProductType = mRspQryCommission.ProductType;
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
				// The second result repeats account, exchange, product and instrument with the
				// Short* figures. The callback therefore runs twice per SPI record with the same
				// last flag, the long side always first. Three records with only the last one
				// flagged yield six calls, and the final two both report bIsLast true. A consumer
				// that stops at the first true flag sees one more record after it.
				RspFutuAccountFares rspFutuAccountFares2 = new RspFutuAccountFares();
				if (mRspQryCommission != null)
				{
					rspFutuAccountFares2.FundAccount = mRspQryCommission.AccountID;
					rspFutuAccountFares2.ExchangeType = Util.ExchangeIdToLocal(mRspQryCommission.ExchangeID);
					rspFutuAccountFares2.FutuProductType = mRspQryCommission.ProductType;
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryCoveredShort(CSHSRspQryCoveredShortField mRspQryCoveredShort, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Error and request fields are filled first here. The order of assignments does
				// not matter, because the object is delivered only after the record's seven fields
				// are copied.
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryDepthMarketData(CSHSDepthMarketDataField mRspQryDepthMarketData, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler == null)
			{
				return;
			}
			// A failed depth query is logged and the waiting callback receives an empty snapshot
			// carrying the error. The handler lookup above has already been done with this bIsLast.
			if (mRspInfo.ErrorID != 0)
			{
				// The log text joins number and message with no separator, so error 1001 with
				// message "timeout" is logged as "1001timeout".
				NLogger.LogSysError(mRspInfo.ErrorID + mRspInfo.ErrorMsg, "");
				(onReceivedCallbackHandler.callback as Action<RspQryHQSnapshot, bool>)?.Invoke(new RspQryHQSnapshot { ErrorNo = mRspInfo.ErrorID, ErrorInfo = mRspInfo.ErrorMsg }, bIsLast);
				return;
			}
			// On success the snapshot gets no ErrorNo or ErrorInfo. A null record with ErrorID 0
			// delivers a snapshot with none of the fields below filled.
			RspQryHQSnapshot rspQryHQSnapshot = new RspQryHQSnapshot();
			if (mRspQryDepthMarketData != null)
			{
				// Level one is stored twice: as the flat BuyAmount/BuyPx and SaleAmount/SalePx
				// pairs, and as the first entry of each depth list.
				rspQryHQSnapshot.BuyAmount = mRspQryDepthMarketData.BidVolume1;
				rspQryHQSnapshot.BuyPx = mRspQryDepthMarketData.BidPrice1;
				rspQryHQSnapshot.SaleAmount = mRspQryDepthMarketData.AskVolume1;
				rspQryHQSnapshot.SalePx = mRspQryDepthMarketData.AskPrice1;
				FiveRangeHQ fiveRangeHQ = new FiveRangeHQ();
				fiveRangeHQ.EntrustPx = mRspQryDepthMarketData.BidPrice1;
				// EntrustCount and TotalEntrustAmount both receive the level's volume. The ulong
				// value is widened from the same uint cast, so the two always agree: a volume of
				// 250 becomes 250u and 250ul.
				fiveRangeHQ.EntrustCount = (uint)mRspQryDepthMarketData.BidVolume1;
				fiveRangeHQ.TotalEntrustAmount = (ulong)(uint)mRspQryDepthMarketData.BidVolume1;
				// BidGrd receives bid levels one to five in order, so level one is added first.
				// Add assumes the snapshot's constructor created the list.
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
				// OfferGrp mirrors BidGrd with the five ask levels, again starting at level one,
				// and relies on its list existing in the same way.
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
				// UpdateTime is kept twice: cast to uint for DataTimestamp, and stored unchanged
				// in UpdateTime further down.
				rspQryHQSnapshot.DataTimestamp = (uint)mRspQryDepthMarketData.UpdateTime;
				rspQryHQSnapshot.Code = mRspQryDepthMarketData.InstrumentID;
				rspQryHQSnapshot.ExchangeType = Util.ExchangeIdToLocal(mRspQryDepthMarketData.ExchangeID);
				// Only this handler rewrites the converted exchange code. An exact "F" is stored
				// as "M", and a one-character NUL string as "W". Any other value, including a
				// lowercase "f", passes through. The instrument query builds the same snapshot
				// type but keeps the plain converted code.
				if (rspQryHQSnapshot.ExchangeType == "F")
				{
					rspQryHQSnapshot.ExchangeType = "M";
				}
				if (rspQryHQSnapshot.ExchangeType == "\0")
				{
					rspQryHQSnapshot.ExchangeType = "W";
				}
				// The last, previous settlement, previous close, open, high and low prices are
				// copied without conversion.
				rspQryHQSnapshot.LastPx = mRspQryDepthMarketData.LastPrice;
				rspQryHQSnapshot.PrevSettlement = mRspQryDepthMarketData.PreSettlementPrice;
				rspQryHQSnapshot.PreClosePx = mRspQryDepthMarketData.PreClosePrice;
				rspQryHQSnapshot.OpenPx = mRspQryDepthMarketData.OpenPrice;
				rspQryHQSnapshot.HighPx = mRspQryDepthMarketData.HighestPrice;
				rspQryHQSnapshot.LowPx = mRspQryDepthMarketData.LowestPrice;
				rspQryHQSnapshot.BusinessAmount = mRspQryDepthMarketData.TradeVolume;
				rspQryHQSnapshot.BusinessBalance = mRspQryDepthMarketData.TradeBalance;
				// Open interest is cast to long for HoldAmount, and PreOpenInterest likewise for
				// PrevAmount below.
				rspQryHQSnapshot.HoldAmount = (long)mRspQryDepthMarketData.OpenInterest;
				rspQryHQSnapshot.ClosePx = mRspQryDepthMarketData.ClosePrice;
				rspQryHQSnapshot.Settlement = mRspQryDepthMarketData.SettlementPrice;
				// The upper and lower limit prices become UpPx and DownPx. The average price and
				// both delta values are copied unchanged.
				rspQryHQSnapshot.UpPx = mRspQryDepthMarketData.UpperLimitPrice;
				rspQryHQSnapshot.DownPx = mRspQryDepthMarketData.LowerLimitPrice;
				rspQryHQSnapshot.AvgPx = mRspQryDepthMarketData.AveragePrice;
				rspQryHQSnapshot.PrevAmount = (long)mRspQryDepthMarketData.PreOpenInterest;
				rspQryHQSnapshot.PreDelta = mRspQryDepthMarketData.PreDelta;
				rspQryHQSnapshot.CurrDelta = mRspQryDepthMarketData.CurrDelta;
				rspQryHQSnapshot.UpdateTime = mRspQryDepthMarketData.UpdateTime;
				// TradeStatus holds the text form of InstrumentTradeStatus, produced by ToString,
				// not the raw value.
				rspQryHQSnapshot.TradeStatus = mRspQryDepthMarketData.InstrumentTradeStatus.ToString();
				rspQryHQSnapshot.OpenRestriction = mRspQryDepthMarketData.OpenRestriction;
			}
			(onReceivedCallbackHandler.callback as Action<RspQryHQSnapshot, bool>)?.Invoke(rspQryHQSnapshot, bIsLast);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryExercise(CSHSExerciseField mRspQryExercise, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Builds the same RspExpireSerialQry type that ExerciseRtn carries. Only this
				// query path sets PositionDirection, to a space, and only when a record is
				// present. The push path copies the record's ErrorMsg, but this handler does not.
				RspExpireSerialQry rspExpireSerialQry = new RspExpireSerialQry();
				if (mRspQryExercise != null)
				{
					rspExpireSerialQry.AccountID = mRspQryExercise.AccountID;
					rspExpireSerialQry.ExchangeID = Util.ExchangeIdToLocal(mRspQryExercise.ExchangeID);
					rspExpireSerialQry.ExerciseOrderSysID = mRspQryExercise.ExerciseOrderSysID;
					rspExpireSerialQry.ExerciseRef = mRspQryExercise.ExerciseRef;
					rspExpireSerialQry.ExerciseType = mRspQryExercise.ExerciseType;
					rspExpireSerialQry.HedgeType = mRspQryExercise.HedgeType;
					rspExpireSerialQry.InsertDate = mRspQryExercise.InsertDate;
					rspExpireSerialQry.InsertTime = mRspQryExercise.InsertTime;
					rspExpireSerialQry.InstrumentID = mRspQryExercise.InstrumentID;
					rspExpireSerialQry.OrderVolume = mRspQryExercise.OrderVolume;
					rspExpireSerialQry.OrderSource = mRspQryExercise.OrderSource;
					rspExpireSerialQry.OrderStatus = mRspQryExercise.OrderStatus;
					rspExpireSerialQry.SessionID = mRspQryExercise.SessionID;
					rspExpireSerialQry.UnderlyingInstrID = mRspQryExercise.UnderlyingInstrID;
					rspExpireSerialQry.PositionDirection = ' ';
				}
				rspExpireSerialQry.ErrorNo = mRspInfo.ErrorID;
				rspExpireSerialQry.ErrorInfo = mRspInfo.ErrorMsg;
				rspExpireSerialQry.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspExpireSerialQry, bool>)?.Invoke(rspExpireSerialQry, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryCombVolume(CSHSRspQryCombVolumeField mRspQryCombVolume, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Seven fields of the comb-volume answer are copied, MaxOrderVolumeUnit without
				// conversion.
				RspQryCombVolumeField rspQryCombVolumeField = new RspQryCombVolumeField();
				if (mRspQryCombVolume != null)
				{
					rspQryCombVolumeField.AccountID = mRspQryCombVolume.AccountID;
					rspQryCombVolumeField.ExchangeID = Util.ExchangeIdToLocal(mRspQryCombVolume.ExchangeID);
					rspQryCombVolumeField.InstrumentID = mRspQryCombVolume.InstrumentID;
					rspQryCombVolumeField.CombStrategyID = mRspQryCombVolume.CombStrategyID;
					rspQryCombVolumeField.CombPositionID = mRspQryCombVolume.CombPositionID;
					rspQryCombVolumeField.CombDirection = mRspQryCombVolume.CombDirection;
					rspQryCombVolumeField.MaxOrderVolumeUnit = mRspQryCombVolume.MaxOrderVolumeUnit;
				}
				rspQryCombVolumeField.ErrorNo = mRspInfo.ErrorID;
				rspQryCombVolumeField.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryCombVolumeField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryCombVolumeField, bool>)?.Invoke(rspQryCombVolumeField, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryExerciseAssign(CSHSRspQryExerciseAssignField mRspQryExerciseAssign, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Eleven exercise-assignment fields are copied, from exercise price and volume to
				// frozen and settlement balances. The error and request fields set just above do
				// not depend on the record.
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
					rspQryExerciseAssignField.OptionsType = mRspQryExerciseAssign.OptionsType;
					rspQryExerciseAssignField.PositionType = mRspQryExerciseAssign.PositionType;
					rspQryExerciseAssignField.SettlementBalance = mRspQryExerciseAssign.SettlementBalance;
					rspQryExerciseAssignField.UnderlyingInstrID = mRspQryExerciseAssign.UnderlyingInstrID;
				}
				(onReceivedCallbackHandler.callback as Action<RspQryExerciseAssignField, bool>)?.Invoke(rspQryExerciseAssignField, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryInstrument(CSHSRspQryInstrumentField mRspQryInstrument, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Fills the same RspQryHQSnapshot type as the depth query, but with contract data:
				// names, exercise and delivery dates, contract unit, tick size, order volume
				// limits and trading flags. The price and depth fields keep their initial values.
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
					rspQryHQSnapshot.OptionsType = mRspQryInstrument.OptionsType;
					rspQryHQSnapshot.UnderlyingCode = mRspQryInstrument.UnderlyingInstrID;
					// The check requires more than twelve characters, so a name of exactly twelve
					// is skipped even though index 11 exists. Index 11, upper-cased, becomes
					// OptionUpdatedStatus: a thirteen-character name whose twelfth character is
					// 'a' yields 'A'. Any value other than 'M' logs a business warning. Its text
					// comes from a resource format string filled with the instrument ID, the name
					// and the character as arguments 0 to 2.
					if (!string.IsNullOrEmpty(mRspQryInstrument.InstrumentEngName) && mRspQryInstrument.InstrumentEngName.Length > 12)
					{
						char c = mRspQryInstrument.InstrumentEngName.ToUpper()[11];
						rspQryHQSnapshot.OptionUpdatedStatus = c;
						if (c != 'M')
						{
							NLogger.LogBusiWarn(string.Format(ResourceUtility.LoadString("StockOCR.ETPStockCodeRestoration.Notification"), mRspQryInstrument.InstrumentID, mRspQryInstrument.InstrumentName, c), "");
						}
					}
					// CodeName comes from InstrumentName and must be non-null here. The name is
					// split at every 购. Text before the first 购 becomes UnderlyingCodeName, and
					// the text between the first and second 购 is cut at its first 月, with 月
					// appended back. "ABC购6月3000" gives "ABC" and "6月". A name ending in 购 gives
					// CurrMonth "月".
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
						string[] array2 = rspQryHQSnapshot.CodeName.Split('沽');
						string currMonth = array2[1];
						currMonth = currMonth.Split('月')[0] + "月";
						rspQryHQSnapshot.CurrMonth = currMonth;
						rspQryHQSnapshot.BuyOrSale = "认沽";
						rspQryHQSnapshot.UnderlyingCodeName = array2[0];
					}
					// HqTypeCode prefers ProductID. It falls back to the underlying instrument
					// when ProductID is null, empty or whitespace, so a ProductID of "  " yields
					// UnderlyingInstrID.
					rspQryHQSnapshot.HqTypeCode = (string.IsNullOrWhiteSpace(mRspQryInstrument.ProductID) ? mRspQryInstrument.UnderlyingInstrID : mRspQryInstrument.ProductID);
					// A NUL ProductType is replaced by '7'; any other value is kept.
					rspQryHQSnapshot.ProductType = ((mRspQryInstrument.ProductType == '\0') ? '7' : mRspQryInstrument.ProductType);
					rspQryHQSnapshot.MaxMarketAmount = (int)mRspQryInstrument.MaxMarketOrderVolume;
					rspQryHQSnapshot.MinMarketAmount = (int)mRspQryInstrument.MinMarketOrderVolume;
					rspQryHQSnapshot.MaxLimitedAmount = (int)mRspQryInstrument.MaxLimitOrderVolume;
					// A minimum limit volume that casts to 0 is reported as 1, so 0 becomes 1 and
					// 10 stays 10. The minimum market volume gets no such floor.
					rspQryHQSnapshot.MinLimitedAmount = (((int)mRspQryInstrument.MinLimitOrderVolume == 0) ? 1 : ((int)mRspQryInstrument.MinLimitOrderVolume));
					rspQryHQSnapshot.TickSize = mRspQryInstrument.PriceTick;
					rspQryHQSnapshot.PriceStep = mRspQryInstrument.PriceTick;
					rspQryHQSnapshot.UnderlyingCode = mRspQryInstrument.UnderlyingInstrID;
					rspQryHQSnapshot.ExePrice = mRspQryInstrument.ExercisePrice;
					rspQryHQSnapshot.ReportFlag = mRspQryInstrument.TradingFlag;
					rspQryHQSnapshot.MarketDate = mRspQryInstrument.MarketDate;
					rspQryHQSnapshot.ExeDate = mRspQryInstrument.ExpireDate;
					// TradingFlag is delivered twice: raw as ReportFlag, and as text through
					// ToString in TradeStatus.
					rspQryHQSnapshot.TradeStatus = mRspQryInstrument.TradingFlag.ToString();
					rspQryHQSnapshot.OptionsType = mRspQryInstrument.OptionsType;
				}
				(onReceivedCallbackHandler.callback as Action<RspQryHQSnapshot, bool>)?.Invoke(rspQryHQSnapshot, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryLock(CSHSLockField mRspQryLock, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Uses the same field mapping as OnRtnLock, InsertTime into LockTime and
				// OrderVolume into LockVolume. Queried and pushed locks therefore arrive in the
				// same RspQryLockField shape, and the query adds the error and request fields.
				RspQryLockField rspQryLockField = new RspQryLockField();
				if (mRspQryLock != null)
				{
					rspQryLockField.AccountID = mRspQryLock.AccountID;
					rspQryLockField.ErrorMsg = mRspQryLock.ErrorMsg;
					rspQryLockField.ExchangeID = Util.ExchangeIdToLocal(mRspQryLock.ExchangeID);
					rspQryLockField.LockOrderSysID = mRspQryLock.LockOrderSysID;
					rspQryLockField.LockTime = mRspQryLock.InsertTime;
					rspQryLockField.LockType = mRspQryLock.LockType;
					rspQryLockField.LockVolume = mRspQryLock.OrderVolume;
					rspQryLockField.OrderSource = mRspQryLock.OrderSource;
					rspQryLockField.OrderStatus = mRspQryLock.OrderStatus;
					rspQryLockField.TradingDay = mRspQryLock.TradingDay;
					rspQryLockField.UnderlyingInstrID = mRspQryLock.UnderlyingInstrID;
				}
				rspQryLockField.ErrorNo = mRspInfo.ErrorID;
				rspQryLockField.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryLockField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryLockField, bool>)?.Invoke(rspQryLockField, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryMargin(CSHSRspQryMarginField mRspQryMargin, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Margin records are split by side, like commissions. The long side is tagged
				// EntrustBs '1' and carries LongMargin and LongMarginRatio as OpenMargin and
				// OpenRatio. AccountID goes to TradeUnit here rather than FundAccount.
				RspFutuQryMarginInfo rspFutuQryMarginInfo = new RspFutuQryMarginInfo();
				if (mRspQryMargin != null)
				{
					rspFutuQryMarginInfo.TradeUnit = mRspQryMargin.AccountID;
					rspFutuQryMarginInfo.ExchangeType = Util.ExchangeIdToLocal(mRspQryMargin.ExchangeID);
					rspFutuQryMarginInfo.FutuCode = mRspQryMargin.InstrumentID;
					rspFutuQryMarginInfo.EntrustBs = '1';
					rspFutuQryMarginInfo.HedgeType = mRspQryMargin.HedgeType;
					rspFutuQryMarginInfo.OpenMargin = mRspQryMargin.LongMargin;
					rspFutuQryMarginInfo.OpenRatio = mRspQryMargin.LongMarginRatio;
				}
				rspFutuQryMarginInfo.ErrorNo = mRspInfo.ErrorID;
				rspFutuQryMarginInfo.ErrorInfo = mRspInfo.ErrorMsg;
				rspFutuQryMarginInfo.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspFutuQryMarginInfo, bool>)?.Invoke(rspFutuQryMarginInfo, bIsLast);
				// The short side follows with EntrustBs '2' and the Short* values. Each SPI record
				// thus produces two callback calls with the same last flag, long before short.
				RspFutuQryMarginInfo rspFutuQryMarginInfo2 = new RspFutuQryMarginInfo();
				if (mRspQryMargin != null)
				{
					rspFutuQryMarginInfo2.TradeUnit = mRspQryMargin.AccountID;
					rspFutuQryMarginInfo2.ExchangeType = Util.ExchangeIdToLocal(mRspQryMargin.ExchangeID);
					rspFutuQryMarginInfo2.FutuCode = mRspQryMargin.InstrumentID;
					rspFutuQryMarginInfo2.EntrustBs = '2';
					rspFutuQryMarginInfo2.HedgeType = mRspQryMargin.HedgeType;
					rspFutuQryMarginInfo2.OpenMargin = mRspQryMargin.ShortMargin;
					rspFutuQryMarginInfo2.OpenRatio = mRspQryMargin.ShortMarginRatio;
				}
				rspFutuQryMarginInfo2.ErrorNo = mRspInfo.ErrorID;
				rspFutuQryMarginInfo2.ErrorInfo = mRspInfo.ErrorMsg;
				rspFutuQryMarginInfo2.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspFutuQryMarginInfo, bool>)?.Invoke(rspFutuQryMarginInfo2, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryOrder(CSHSOrderField mRspQryOrder, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspQryOrder rspQryOrder = new RspQryOrder();
				if (mRspQryOrder != null)
				{
					rspQryOrder.FundAccount = mRspQryOrder.AccountID;
					rspQryOrder.ConfirmId = mRspQryOrder.OrderSysID;
					// Unparsable BrokerOrderID text leaves result at 0, so EntrustNo becomes 0.
					int.TryParse(mRspQryOrder.BrokerOrderID, out int result);
					rspQryOrder.EntrustNo = result;
					rspQryOrder.SessionNo = mRspQryOrder.SessionID;
					rspQryOrder.EntrustReference = mRspQryOrder.OrderRef;
					rspQryOrder.ExchangeType = Util.ExchangeIdToLocal(mRspQryOrder.ExchangeID);
					rspQryOrder.EntrustCode = mRspQryOrder.InstrumentID;
					rspQryOrder.EntrustBs = mRspQryOrder.Direction;
					rspQryOrder.EntrustKp = mRspQryOrder.OffsetFlag;
					// A NUL hedge type is shown as '-'; other values pass through. The order push
					// copies HedgeType without this substitution.
					rspQryOrder.Hedge = ((mRspQryOrder.HedgeType == '\0') ? '-' : mRspQryOrder.HedgeType);
					rspQryOrder.EntrustPrice = mRspQryOrder.OrderPrice;
					rspQryOrder.EntrustAmount = (int)mRspQryOrder.OrderVolume;
					rspQryOrder.EntrustStatus = mRspQryOrder.OrderStatus;
					rspQryOrder.BusinessAmount = (int)mRspQryOrder.TradeVolume;
					rspQryOrder.WithdrawAmount = (int)mRspQryOrder.CancelVolume;
					// The resting amount is what is neither traded nor cancelled: 10 ordered, 3
					// traded and 2 cancelled give 5. The subtraction happens before the int cast.
					rspQryOrder.GuadanAmount = (int)(mRspQryOrder.OrderVolume - mRspQryOrder.TradeVolume - mRspQryOrder.CancelVolume);
					rspQryOrder.BusinessPrice = mRspQryOrder.TradePrice;
					rspQryOrder.InitDate = mRspQryOrder.TradingDay;
					rspQryOrder.EntrustTime = mRspQryOrder.InsertTime;
					rspQryOrder.FexMinVolume = (int)mRspQryOrder.MinVolume;
					rspQryOrder.SpringPrice = mRspQryOrder.SpringPrice;
					rspQryOrder.WeaveType = mRspQryOrder.SwapOrderFlag;
					rspQryOrder.ForcecloseReason = mRspQryOrder.ForceCloseReason;
					rspQryOrder.UnderlyingCode = mRspQryOrder.UnderlyingInstrID;
				}
				rspQryOrder.ErrorNo = mRspInfo.ErrorID;
				rspQryOrder.ErrorInfo = mRspInfo.ErrorMsg;
				// UserInfo is set from _userBase, the object the login handler fills with the
				// account's name, dates, branch and session.
				rspQryOrder.UserInfo = _userBase;
				(onReceivedCallbackHandler.callback as Action<RspQryOrder, bool>)?.Invoke(rspQryOrder, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryPosition(CSHSRspQryPositionField mRspQryPosition, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Maps a position onto RspQryHold. Yesterday's volume becomes BeginAmount, total
				// volume HoldAmount, available volume EnableAmount, today's available volume
				// RealEnableAmount and today's volume CurrentAmount, each cast to int.
				RspQryHold rspQryHold = new RspQryHold();
				if (mRspQryPosition != null)
				{
					rspQryHold.FundAccount = mRspQryPosition.AccountID;
					rspQryHold.ExchangeType = Util.ExchangeIdToLocal(mRspQryPosition.ExchangeID);
					rspQryHold.EntrustCode = mRspQryPosition.InstrumentID;
					rspQryHold.EntrustBs = mRspQryPosition.Direction;
					rspQryHold.BeginAmount = (int)mRspQryPosition.YdPositionVolume;
					rspQryHold.ExchangeType = Util.ExchangeIdToLocal(mRspQryPosition.ExchangeID);
					rspQryHold.HoldAmount = (int)mRspQryPosition.PositionVolume;
					rspQryHold.EnableAmount = (int)mRspQryPosition.AvailablePositionVolume;
					rspQryHold.RealEnableAmount = (int)mRspQryPosition.TodayAvailablePositionVolume;
					rspQryHold.CurrentAmount = (int)mRspQryPosition.TodayPositionVolume;
					rspQryHold.EntrustBs = mRspQryPosition.Direction;
					// EntrustKp is always NUL for positions, and Direction feeds both EntrustBs
					// and HoldType.
					rspQryHold.EntrustKp = '\0';
					rspQryHold.CostBalace = mRspQryPosition.PositionCost;
					rspQryHold.OpenCost = mRspQryPosition.OpenCost;
					rspQryHold.HoldIncomeFloat = mRspQryPosition.PositionProfit;
					rspQryHold.MarketValue = mRspQryPosition.OptionsMarketValue;
					rspQryHold.HoldMargin = mRspQryPosition.PositionMargin;
					rspQryHold.Hedge = mRspQryPosition.HedgeType;
					rspQryHold.HoldType = mRspQryPosition.Direction;
					rspQryHold.UnderlyingCode = mRspQryPosition.UnderlyingInstrID;
				}
				rspQryHold.ErrorNo = mRspInfo.ErrorID;
				rspQryHold.ErrorInfo = mRspInfo.ErrorMsg;
				(onReceivedCallbackHandler.callback as Action<RspQryHold, bool>)?.Invoke(rspQryHold, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryPositionCombineDetail(CSHSRspQryPositionCombineDetailField mRspQryPositionCombineDetail, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Thirteen fields of a combined-position detail are copied, from combination ID
				// and strategy to volumes, margin and open date.
				RspQryPositionCombineDetailField rspQryPositionCombineDetailField = new RspQryPositionCombineDetailField();
				if (mRspQryPositionCombineDetail != null)
				{
					rspQryPositionCombineDetailField.AccountID = mRspQryPositionCombineDetail.AccountID;
					rspQryPositionCombineDetailField.CombPositionID = mRspQryPositionCombineDetail.CombPositionID;
					rspQryPositionCombineDetailField.ExchangeID = Util.ExchangeIdToLocal(mRspQryPositionCombineDetail.ExchangeID);
					rspQryPositionCombineDetailField.InstrumentID = mRspQryPositionCombineDetail.InstrumentID;
					rspQryPositionCombineDetailField.CombStrategyID = mRspQryPositionCombineDetail.CombStrategyID;
					rspQryPositionCombineDetailField.HedgeType = mRspQryPositionCombineDetail.HedgeType;
					rspQryPositionCombineDetailField.Direction = mRspQryPositionCombineDetail.Direction;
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryPositionDetail(CSHSRspQryPositionDetailField mRspQryPositionDetail, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// TradeID becomes BusinessId, PositionPrice becomes FutuOpenPrice,
				// TodayCloseVolume becomes DropAmount and LegID becomes FutulegNo. The volume and
				// leg values are cast to int.
				RspFutuQryHoldDetail rspFutuQryHoldDetail = new RspFutuQryHoldDetail();
				if (mRspQryPositionDetail != null)
				{
					rspFutuQryHoldDetail.FundAccount = mRspQryPositionDetail.AccountID;
					rspFutuQryHoldDetail.BusinessId = mRspQryPositionDetail.TradeID;
					rspFutuQryHoldDetail.OpenDate = mRspQryPositionDetail.OpenDate;
					rspFutuQryHoldDetail.ExchangeType = Util.ExchangeIdToLocal(mRspQryPositionDetail.ExchangeID);
					rspFutuQryHoldDetail.FutuCode = mRspQryPositionDetail.InstrumentID;
					rspFutuQryHoldDetail.EntrustBs = mRspQryPositionDetail.Direction;
					rspFutuQryHoldDetail.HedgeType = mRspQryPositionDetail.HedgeType;
					rspFutuQryHoldDetail.BusinessAmount = (int)mRspQryPositionDetail.TradeVolume;
					rspFutuQryHoldDetail.FutuOpenPrice = mRspQryPositionDetail.PositionPrice;
					rspFutuQryHoldDetail.DropAmount = (int)mRspQryPositionDetail.TodayCloseVolume;
					rspFutuQryHoldDetail.ArbitholdId = mRspQryPositionDetail.ArbitragePositionID;
					rspFutuQryHoldDetail.FutulegNo = (int)mRspQryPositionDetail.LegID;
					rspFutuQryHoldDetail.ArbitholdId = mRspQryPositionDetail.ArbitragePositionID;
				}
				rspFutuQryHoldDetail.ErrorNo = mRspInfo.ErrorID;
				rspFutuQryHoldDetail.ErrorInfo = mRspInfo.ErrorMsg;
				rspFutuQryHoldDetail.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspFutuQryHoldDetail, bool>)?.Invoke(rspFutuQryHoldDetail, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQrySysConfig(CSHSRspQrySysConfigField mRspQrySysConfig, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// ConfigNo is cast to int, and the configuration value is delivered as
				// ConfigStatus.
				RspFutuSysConfigQry rspFutuSysConfigQry = new RspFutuSysConfigQry();
				if (mRspQrySysConfig != null)
				{
					rspFutuSysConfigQry.ConfigNo = (int)mRspQrySysConfig.ConfigNo;
					rspFutuSysConfigQry.ConfigStatus = mRspQrySysConfig.ConfigValue;
				}
				rspFutuSysConfigQry.ErrorNo = mRspInfo.ErrorID;
				rspFutuSysConfigQry.ErrorInfo = mRspInfo.ErrorMsg;
				rspFutuSysConfigQry.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspFutuSysConfigQry, bool>)?.Invoke(rspFutuSysConfigQry, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryTrade(CSHSTradeField mRspQryTrade, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// A trade record maps much like an order record. TradeID becomes BusinessId, the
				// entrust number is parsed from BrokerOrderID with 0 on failure, and TradeTime
				// becomes BusinessTime.
				RspQryBusiness rspQryBusiness = new RspQryBusiness();
				if (mRspQryTrade != null)
				{
					rspQryBusiness.FundAccount = mRspQryTrade.AccountID;
					rspQryBusiness.BusinessId = mRspQryTrade.TradeID;
					int.TryParse(mRspQryTrade.BrokerOrderID, out int result);
					rspQryBusiness.EntrustNo = result;
					rspQryBusiness.SessionNo = mRspQryTrade.SessionID;
					rspQryBusiness.EntrustReference = mRspQryTrade.OrderRef;
					rspQryBusiness.ExchangeType = Util.ExchangeIdToLocal(mRspQryTrade.ExchangeID);
					rspQryBusiness.EntrustCode = mRspQryTrade.InstrumentID;
					rspQryBusiness.EntrustBs = mRspQryTrade.Direction;
					rspQryBusiness.EntrustKp = mRspQryTrade.OffsetFlag;
					rspQryBusiness.HedgeType = mRspQryTrade.HedgeType;
					rspQryBusiness.BusinessAmount = (int)mRspQryTrade.TradeVolume;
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryTradingAccount(CSHSRspQryTradingAccountField mRspQryTradingAccount, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler == null)
			{
				return;
			}
			// The result type depends on the account's system type: futures accounts get
			// RspFutuQryFund, all others get SpeedRspQryTradingAccountField. The registered
			// callback must take the matching type, or the as-cast drops the response.
			if (_userBase.SysType == SystemType.Futures)
			{
				RspFutuQryFund rspFutuQryFund = new RspFutuQryFund();
				if (mRspQryTradingAccount != null)
				{
					rspFutuQryFund.FundAccount = mRspQryTradingAccount.AccountID;
					// Yesterday's balance, position margin and fund equity become the Begin*
					// fields.
					rspFutuQryFund.BeginBalance = mRspQryTradingAccount.YdBalance;
					rspFutuQryFund.BeginHoldMargin = mRspQryTradingAccount.YdPositionMargin;
					rspFutuQryFund.BeginEquityBalance = mRspQryTradingAccount.YdFundEquity;
					rspFutuQryFund.EquityBalance = mRspQryTradingAccount.FundEquity;
					rspFutuQryFund.DynaMarketValue = mRspQryTradingAccount.OptionsMarketValue;
					rspFutuQryFund.MarketBalance = mRspQryTradingAccount.Equity;
					// AvailableBalance becomes EnableBalance, WithdrawBalance becomes
					// FetchBalance, Equity lands in MarketBalance and FundEquity in EquityBalance.
					// Margin and FrozenMargin become HoldMargin and CurrEntrustMargin.
					rspFutuQryFund.EnableBalance = mRspQryTradingAccount.AvailableBalance;
					rspFutuQryFund.FetchBalance = mRspQryTradingAccount.WithdrawBalance;
					rspFutuQryFund.HoldMargin = mRspQryTradingAccount.Margin;
					rspFutuQryFund.CurrEntrustMargin = mRspQryTradingAccount.FrozenMargin;
					rspFutuQryFund.ClientRiskRate = mRspQryTradingAccount.RiskDegree;
					// Premium becomes PreEntrustBalance and Commission becomes BusinessFare. The
					// two profit values become DropIncome and HoldIncome, their by-date forms
					// become the *Float fields, and the two mortgage amounts become the
					// *ImpawnBalance fields.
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
					// CurrencyID is a char turned into a one-character string, so '1' becomes "1".
					// The other branch assigns CurrencyID to MoneyType directly.
					RspFutuQryFund rspFutuQryFund2 = rspFutuQryFund;
					char c = mRspQryTradingAccount.CurrencyID;
					rspFutuQryFund2.MoneyType = c.ToString();
				}
				(onReceivedCallbackHandler.callback as Action<RspFutuQryFund, bool>)?.Invoke(rspFutuQryFund, bIsLast);
			}
			else
			{
				// Keeps the SPI field names and adds HedgeRiskDegree, which the futures branch
				// does not copy. This branch also fills the error and request fields.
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
					speedRspQryTradingAccountField.MoneyType = mRspQryTradingAccount.CurrencyID;
				}
				speedRspQryTradingAccountField.ErrorNo = mRspInfo.ErrorID;
				speedRspQryTradingAccountField.ErrorInfo = mRspInfo.ErrorMsg;
				speedRspQryTradingAccountField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<SpeedRspQryTradingAccountField, bool>)?.Invoke(speedRspQryTradingAccountField, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryTransfer(CSHSRspQryTransferField mRspQryTransfer, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// TransferSerialID becomes EntrustNo, BusinessName becomes TransName,
				// TransferStatus becomes BktransStatus and TransferSource becomes SourceFlag. Each
				// transfer record gives one callback call.
				RspBanktransferQry rspBanktransferQry = new RspBanktransferQry();
				if (mRspQryTransfer != null)
				{
					rspBanktransferQry.EntrustNo = mRspQryTransfer.TransferSerialID;
					rspBanktransferQry.BankNo = mRspQryTransfer.BankID;
					rspBanktransferQry.BankName = mRspQryTransfer.BankName;
					rspBanktransferQry.TransName = mRspQryTransfer.BusinessName;
					rspBanktransferQry.OccurBalance = mRspQryTransfer.OccurBalance;
					rspBanktransferQry.EntrustTime = mRspQryTransfer.TransferTime;
					rspBanktransferQry.BktransStatus = mRspQryTransfer.TransferStatus;
					rspBanktransferQry.SourceFlag = mRspQryTransfer.TransferSource;
					rspBanktransferQry.Remark = mRspQryTransfer.Remarks;
				}
				rspBanktransferQry.ErrorNo = mRspInfo.ErrorID;
				rspBanktransferQry.ErrorInfo = mRspInfo.ErrorMsg;
				rspBanktransferQry.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspBanktransferQry, bool>)?.Invoke(rspBanktransferQry, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQueryBankAccount(CSHSRspQueryBankAccountField mRspQueryBankAccount, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Three bank-account fields are copied: bank ID, bank name and account ID.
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQueryBankBalance(CSHSRspQueryBankBalanceField mRspQueryBankBalance, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Only TransferSerialID is copied, into SerialNo; no other field of the balance
				// record reaches the callback.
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQueryBillContent(CSHSRspQueryBillContentField mRspQueryBillContent, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				RspBillInfoQry rspBillInfoQry = new RspBillInfoQry();
				if (mRspQueryBillContent != null)
				{
					// The bill text is passed on whole in CheckTabData, one callback call per SPI
					// record.
					rspBillInfoQry.CheckTabData = mRspQueryBillContent.BillContent;
				}
				rspBillInfoQry.ErrorNo = mRspInfo.ErrorID;
				rspBillInfoQry.ErrorInfo = mRspInfo.ErrorMsg;
				rspBillInfoQry.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspBillInfoQry, bool>)?.Invoke(rspBillInfoQry, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQueryExerciseVolume(CSHSRspQueryExerciseVolumeField mRspQueryExerciseVolume, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Four fields are copied: the account, MaxOrderVolumeUnit unchanged, the converted
				// exchange and the instrument.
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryLockVolume(CSHSRspQryLockVolumeField mRspQryLockVolume, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// The lock-volume answer keeps AvailablePositionVolume and LockType, together with
				// the account, the converted exchange and the underlying instrument.
				RspQryLockVolumeField rspQryLockVolumeField = new RspQryLockVolumeField();
				if (mRspQryLockVolume != null)
				{
					rspQryLockVolumeField.AccountID = mRspQryLockVolume.AccountID;
					rspQryLockVolumeField.AvailablePositionVolume = mRspQryLockVolume.AvailablePositionVolume;
					rspQryLockVolumeField.ExchangeID = Util.ExchangeIdToLocal(mRspQryLockVolume.ExchangeID);
					rspQryLockVolumeField.LockType = mRspQryLockVolume.LockType;
					rspQryLockVolumeField.UnderlyingInstrID = mRspQryLockVolume.UnderlyingInstrID;
				}
				rspQryLockVolumeField.ErrorNo = mRspInfo.ErrorID;
				rspQryLockVolumeField.ErrorInfo = mRspInfo.ErrorMsg;
				rspQryLockVolumeField.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspQryLockVolumeField, bool>)?.Invoke(rspQryLockVolumeField, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQueryMaxOrderVolume(CSHSRspQueryMaxOrderVolumeField mRspQueryMaxOrderVolume, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// The lookup uses the real bIsLast, but the callback is always told true, so every
				// record looks final to it. EnableAmount takes MaxOrderVolumeUnit and
				// MaxEntrustAmount takes MaxOrderVolume, both cast to int.
				RspCheckAmount rspCheckAmount = new RspCheckAmount();
				if (mRspQueryMaxOrderVolume != null)
				{
					rspCheckAmount.EnableAmount = (int)mRspQueryMaxOrderVolume.MaxOrderVolumeUnit;
					rspCheckAmount.MaxEntrustAmount = (int)mRspQueryMaxOrderVolume.MaxOrderVolume;
				}
				rspCheckAmount.ErrorNo = mRspInfo.ErrorID;
				rspCheckAmount.ErrorInfo = mRspInfo.ErrorMsg;
				rspCheckAmount.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspCheckAmount, bool>)?.Invoke(rspCheckAmount, true);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspTransfer(CSHSRspTransferField mRspTransfer, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Only the transfer serial ID is copied, into EntrustNo.
				RspBankTransfer rspBankTransfer = new RspBankTransfer();
				if (mRspTransfer != null)
				{
					rspBankTransfer.EntrustNo = mRspTransfer.TransferSerialID;
				}
				rspBankTransfer.ErrorNo = mRspInfo.ErrorID;
				rspBankTransfer.ErrorInfo = mRspInfo.ErrorMsg;
				// The callback below is started through the delegate's BeginInvoke with the last
				// flag fixed to true. It is therefore queued asynchronously, and this handler does
				// not wait for it.
				rspBankTransfer.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspBankTransfer, bool>)?.BeginInvoke(rspBankTransfer, true, null, null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspUserLogin(CSHSRspUserLoginField mRspUserLogin, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// The error and request fields are set before the record is checked, so they are
				// present even when the login record is null.
				RspLogin rspLogin = new RspLogin();
				rspLogin.ErrorNo = mRspInfo.ErrorID;
				rspLogin.ErrorInfo = mRspInfo.ErrorMsg;
				rspLogin.RequestID = (int)onReceivedCallbackHandler.param;
				if (mRspUserLogin != null)
				{
					// TradingDay becomes InitDate, PreTradingDay becomes LastDate and
					// BillConfirmFlag becomes TabconfirmFlag.
					rspLogin.AccountContent = mRspUserLogin.AccountID;
					rspLogin.OpEntrustWay = mRspUserLogin.UserApplicationType;
					rspLogin.InitDate = mRspUserLogin.TradingDay;
					rspLogin.LastDate = mRspUserLogin.PreTradingDay;
					rspLogin.AccountName = mRspUserLogin.UserName;
					rspLogin.BranchNo = mRspUserLogin.BranchID;
					rspLogin.TabconfirmFlag = mRspUserLogin.BillConfirmFlag;
					rspLogin.SessionNo = mRspUserLogin.SessionID;
					// The same values also go onto the shared user object. OrderRefMgr.Init is
					// called only after SessionID and the dates are stored, so it receives the
					// updated object. A null login record skips both steps. As with the transfer,
					// the callback is then started through BeginInvoke with the last flag fixed to
					// true.
					_userBase.AccountName = mRspUserLogin.UserName;
					_userBase.InitDate = mRspUserLogin.TradingDay;
					_userBase.LastDate = mRspUserLogin.PreTradingDay;
					_userBase.BranchNo = mRspUserLogin.BranchID;
					_userBase.SessionID = mRspUserLogin.SessionID;
					OrderRefMgr.GetInstance().Init(_userBase);
				}
				(onReceivedCallbackHandler.callback as Action<RspLogin, bool>)?.BeginInvoke(rspLogin, true, null, null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspUserPasswordUpdate(CSHSRspUserPasswordUpdateField mRspUserPasswordUpdate, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Only the error number, message and request number are returned, and the callback
				// is always told the record is final.
				RspClientPwdMod rspClientPwdMod = new RspClientPwdMod();
				rspClientPwdMod.ErrorNo = mRspInfo.ErrorID;
				rspClientPwdMod.ErrorInfo = mRspInfo.ErrorMsg;
				rspClientPwdMod.RequestID = (int)onReceivedCallbackHandler.param;
				(onReceivedCallbackHandler.callback as Action<RspClientPwdMod, bool>)?.Invoke(rspClientPwdMod, true);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRtnCombAction(CSHSCombActionField mRtnCombAction)
		{
			// Pushes get no null check, so the record must be present. Fourteen fields are copied,
			// with the exchange converted as in the responses.
			RspCombActionField obj = new RspCombActionField
			{
				AccountID = mRtnCombAction.AccountID,
				CombDirection = mRtnCombAction.CombDirection,
				CombOrderSysID = mRtnCombAction.CombOrderSysID,
				CombPositionID = mRtnCombAction.CombPositionID,
				Direction = mRtnCombAction.Direction,
				ExchangeID = Util.ExchangeIdToLocal(mRtnCombAction.ExchangeID),
				HedgeType = mRtnCombAction.HedgeType,
				InsertDate = mRtnCombAction.InsertDate,
				InsertTime = mRtnCombAction.InsertTime,
				InstrumentID = mRtnCombAction.InstrumentID,
				OrderSource = mRtnCombAction.OrderSource,
				OrderStatus = mRtnCombAction.OrderStatus,
				OrderVolume = mRtnCombAction.OrderVolume,
				TradingDay = mRtnCombAction.TradingDay
			};
			CombRtn?.Invoke(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRtnExercise(CSHSExerciseField mRtnExercise)
		{
			// Fills RspExpireSerialQry as the exercise query does, but also copies the record's
			// ErrorMsg and leaves PositionDirection unset.
			RspExpireSerialQry obj = new RspExpireSerialQry
			{
				AccountID = mRtnExercise.AccountID,
				ErrorMsg = mRtnExercise.ErrorMsg,
				ExchangeID = Util.ExchangeIdToLocal(mRtnExercise.ExchangeID),
				ExerciseOrderSysID = mRtnExercise.ExerciseOrderSysID,
				ExerciseRef = mRtnExercise.ExerciseRef,
				ExerciseType = mRtnExercise.ExerciseType,
				HedgeType = mRtnExercise.HedgeType,
				InsertDate = mRtnExercise.InsertDate,
				InsertTime = mRtnExercise.InsertTime,
				InstrumentID = mRtnExercise.InstrumentID,
				OrderSource = mRtnExercise.OrderSource,
				OrderStatus = mRtnExercise.OrderStatus,
				OrderVolume = mRtnExercise.OrderVolume,
				SessionID = mRtnExercise.SessionID,
				UnderlyingInstrID = mRtnExercise.UnderlyingInstrID
			};
			ExerciseRtn?.Invoke(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRtnLock(CSHSLockField mRtnLock)
		{
			// Same mapping as OnRspQryLock, without error or request fields.
			RspQryLockField obj = new RspQryLockField
			{
				AccountID = mRtnLock.AccountID,
				ErrorMsg = mRtnLock.ErrorMsg,
				ExchangeID = Util.ExchangeIdToLocal(mRtnLock.ExchangeID),
				LockOrderSysID = mRtnLock.LockOrderSysID,
				LockTime = mRtnLock.InsertTime,
				LockType = mRtnLock.LockType,
				LockVolume = mRtnLock.OrderVolume,
				OrderSource = mRtnLock.OrderSource,
				OrderStatus = mRtnLock.OrderStatus,
				TradingDay = mRtnLock.TradingDay,
				UnderlyingInstrID = mRtnLock.UnderlyingInstrID
			};
			LockRtn?.Invoke(obj);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRtnOrder(CSHSOrderField mRtnOrder)
		{
			// An order push resembles an order query result, but it puts the instrument in Code,
			// OffsetFlag in FuturesDirection and ForceCloseReason in ForcedropReason. It adds
			// ReportTime and the record's ErrorMsg, and it computes no resting amount and sets no
			// underlying code.
			PushOrderRtn pushOrderRtn = new PushOrderRtn();
			pushOrderRtn.FundAccount = mRtnOrder.AccountID;
			pushOrderRtn.ConfirmId = mRtnOrder.OrderSysID;
			// As in the queries, unparsable BrokerOrderID text yields EntrustNo 0.
			int.TryParse(mRtnOrder.BrokerOrderID, out int result);
			pushOrderRtn.EntrustNo = result;
			pushOrderRtn.SessionNo = mRtnOrder.SessionID;
			pushOrderRtn.EntrustReference = mRtnOrder.OrderRef;
			pushOrderRtn.ExchangeType = Util.ExchangeIdToLocal(mRtnOrder.ExchangeID);
			pushOrderRtn.Code = mRtnOrder.InstrumentID;
			pushOrderRtn.EntrustBs = mRtnOrder.Direction;
			pushOrderRtn.FuturesDirection = mRtnOrder.OffsetFlag;
			pushOrderRtn.HedgeType = mRtnOrder.HedgeType;
			pushOrderRtn.EntrustPrice = mRtnOrder.OrderPrice;
			pushOrderRtn.EntrustAmount = (int)mRtnOrder.OrderVolume;
			pushOrderRtn.EntrustStatus = mRtnOrder.OrderStatus;
			pushOrderRtn.BusinessAmount = (int)mRtnOrder.TradeVolume;
			pushOrderRtn.WithdrawAmount = (int)mRtnOrder.CancelVolume;
			pushOrderRtn.BusinessPrice = mRtnOrder.TradePrice;
			pushOrderRtn.InitDate = mRtnOrder.TradingDay;
			pushOrderRtn.EntrustTime = mRtnOrder.InsertTime;
			pushOrderRtn.ReportTime = mRtnOrder.ReportTime;
			pushOrderRtn.FexMinVolume = (int)mRtnOrder.MinVolume;
			pushOrderRtn.SpringPrice = mRtnOrder.SpringPrice;
			pushOrderRtn.WeaveType = mRtnOrder.SwapOrderFlag;
			pushOrderRtn.ForcedropReason = mRtnOrder.ForceCloseReason;
			pushOrderRtn.ErrorMessage = mRtnOrder.ErrorMsg;
			// Subscribers run on the calling thread before OnRtnOrder returns, so a slow handler
			// holds up this callback.
			OrderRtn?.Invoke(pushOrderRtn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRtnTrade(CSHSTradeField mRtnTrade)
		{
			// A trade push also carries its order's volume, price and status. TotalTradeVolume
			// goes into BusinessAmountTot without a cast.
			PushTradeRtn pushTradeRtn = new PushTradeRtn();
			pushTradeRtn.FundAccount = mRtnTrade.AccountID;
			pushTradeRtn.BusinessId = mRtnTrade.TradeID;
			int.TryParse(mRtnTrade.BrokerOrderID, out int result);
			pushTradeRtn.EntrustNo = result;
			pushTradeRtn.SessionNo = mRtnTrade.SessionID;
			pushTradeRtn.EntrustReference = mRtnTrade.OrderRef;
			pushTradeRtn.ExchangeType = Util.ExchangeIdToLocal(mRtnTrade.ExchangeID);
			pushTradeRtn.Code = mRtnTrade.InstrumentID;
			pushTradeRtn.EntrustBs = mRtnTrade.Direction;
			pushTradeRtn.FuturesDirection = mRtnTrade.OffsetFlag;
			pushTradeRtn.HedgeType = mRtnTrade.HedgeType;
			pushTradeRtn.BusinessAmount = (int)mRtnTrade.TradeVolume;
			pushTradeRtn.BusinessPrice = mRtnTrade.TradePrice;
			pushTradeRtn.InitDate = mRtnTrade.TradingDay;
			pushTradeRtn.BusinessTime = mRtnTrade.TradeTime;
			pushTradeRtn.EntrustAmount = (int)mRtnTrade.OrderVolume;
			pushTradeRtn.EntrustPrice = mRtnTrade.OrderPrice;
			pushTradeRtn.BusinessAmountTot = mRtnTrade.TotalTradeVolume;
			pushTradeRtn.EntrustStatus = mRtnTrade.OrderStatus;
			TradeRtn?.Invoke(pushTradeRtn);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryExchangeRate(CSHSRspQryExchangeRateField mRspQryExchangeRate, CSHSRspInfoField mRspInfo, int nRequestID, bool bIsLast)
		{
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnErrRtnOrderAction(CSHSOrderActionField mErrRtnOrderAction)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspFundTransfer(CSHSRspFundTransferField pRspFundTransfer, CSHSRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// This callback takes only the result object. bIsLast is used for the lookup but
				// not forwarded, and a callback registered in the two-argument form is dropped by
				// the as-cast.
				RspMultiCenterFundTransField obj = new RspMultiCenterFundTransField
				{
					RequestID = (int)onReceivedCallbackHandler.param,
					ErrorNo = pRspInfo.ErrorID,
					ErrorInfo = pRspInfo.ErrorMsg
				};
				if (pRspFundTransfer != null)
				{
					obj.AccountID = pRspFundTransfer.AccountID;
					// CurrencyID and TransDirection are converted with an explicit char cast, so a
					// numeric value maps to the character with that code: 65 becomes 'A'.
					obj.CurrencyID = (char)pRspFundTransfer.CurrencyID;
					obj.LocalTransferSerialID = pRspFundTransfer.LocalTransferSerialID;
					obj.OccurBalance = pRspFundTransfer.OccurBalance;
					obj.OppositeTransferSerialID = pRspFundTransfer.OppositeTransferSerialID;
					obj.TransDirection = (char)pRspFundTransfer.TransDirection;
				}
				(onReceivedCallbackHandler.callback as Action<RspMultiCenterFundTransField>)?.Invoke(obj);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRspQryClientNotice(CSHSClientNoticeField pRspQryClientNotice, CSHSRspInfoField pRspInfo, int nRequestID, bool bIsLast)
		{
			DelegateInfo onReceivedCallbackHandler = _delegate?.GetOnReceivedCallbackHandler(nRequestID.ToString(), bIsLast);
			if (onReceivedCallbackHandler != null)
			{
				// Queried notices use the same RspClientNotice type as NoticeRtn, with the error
				// and request fields added, and MsgType cast to char.
				RspClientNotice rspClientNotice = new RspClientNotice();
				rspClientNotice.ErrorNo = pRspInfo.ErrorID;
				rspClientNotice.ErrorInfo = pRspInfo.ErrorMsg;
				rspClientNotice.RequestID = (int)onReceivedCallbackHandler.param;
				if (pRspQryClientNotice != null)
				{
					rspClientNotice.FundAccount = pRspQryClientNotice.AccountID;
					rspClientNotice.Type = (char)pRspQryClientNotice.MsgType;
					rspClientNotice.Title = pRspQryClientNotice.MsgTitle;
					rspClientNotice.Content = pRspQryClientNotice.MsgContent;
					rspClientNotice.Date = pRspQryClientNotice.MsgDate;
					rspClientNotice.Time = pRspQryClientNotice.MsgTime;
				}
				(onReceivedCallbackHandler.callback as Action<RspClientNotice, bool>)?.Invoke(rspClientNotice, bIsLast);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnRtnClientNotice(CSHSClientNoticeField pRtnClientNotice)
		{
			// Same notice mapping as the query handler, with no null check on the pushed record.
			RspClientNotice obj = new RspClientNotice
			{
				FundAccount = pRtnClientNotice.AccountID,
				Type = (char)pRtnClientNotice.MsgType,
				Title = pRtnClientNotice.MsgTitle,
				Content = pRtnClientNotice.MsgContent,
				Date = pRtnClientNotice.MsgDate,
				Time = pRtnClientNotice.MsgTime
			};
			NoticeRtn?.Invoke(obj);
		}
	}
}
