/*
 * Maps the trader request surface onto an SDK TraderSession. Some ReqXxx methods call a matching
 * session operation directly: login, password change, order insert, cancel and the max-volume
 * query. The others go through helpers that turn the session's completion callback into the spi's
 * OnRspXxx. Answer echoes the request, ErrorOnly echoes it only on failure, Rows streams query
 * rows, and NoRows sends one empty reply. Pushed events and the login, insert and cancel answers
 * reach the spi through SpiBridge, whose Spi field RegisterSpi sets. Once ReleaseApi nulls the
 * session, the request methods shown return GwError.NotConnected.
 */
using System;
using System.Collections.Generic;
using HSInsSDK;
using static OBVITIX.GatewayFields;

namespace OBVITIX
{
	/// <summary>
	/// The trader API proxy: each request goes to the SDK's trader session, and its answers come
	/// back to the registered CSHSTradeSpi. Responses named "Error" are sent only on failure.
	/// </summary>
	public partial class CSHSTradeApi
	{
		private TraderSession session;
		/// <summary>
		/// Registered with the session in the constructor. RegisterSpi only sets its Spi, so
		/// answers that arrive before a spi is registered are dropped.
		/// </summary>
		private readonly SpiBridge bridge = new SpiBridge();

		public CSHSTradeApi(string workPath)
		{
			session = new TraderSession("trade", workPath);
			session.RegisterListener(bridge);
		}

		public void RegisterSpi(CSHSTradeSpi spi) => bridge.Spi = spi;
		public void RegisterFront(string address) => session?.RegisterFront(address);

		/// <summary>Licence and key settings of the native SDK; the session needs none of them.</summary>
		public int Init(string licenseFile, string protectKey1, string encryptKey1, string protectKey2, string encryptKey2) => session?.Init() ?? GwError.NotConnected;
		public string GetApiErrorMsg(int nErrorCode) => GwSession.ErrorMessage(nErrorCode);
		public void ReleaseApi() => Y();

		/// <summary>Releases the native API (the session).</summary>
		private void Y()
		{
			session?.Release();
			session = null;
		}

		/// <summary>
		/// Read when the reply arrives, not when the request is made. A spi registered between a
		/// request and its reply therefore still gets the answer.
		/// </summary>
		CSHSTradeSpi Spi => bridge.Spi;
		/// <summary>
		/// Stands for the result of any request made after ReleaseApi has set the session to null.
		/// </summary>
		static int Closed => GwError.NotConnected;

		/// <summary>
		/// Builds a T whose same-named, same-typed properties copy the request through Echo, and
		/// always marks it as the last reply. needLogin is passed through to session.Request;
		/// ReqAuthenticate is the one caller shown here that passes false.
		/// </summary>
		int Answer<T>(object req, int id, Action<T, CSHSRspInfoField, int, bool> rsp, bool needLogin = true) where T : new()
			=> session?.Request(err => rsp(Echo<T>(req), RspInfo(err), id, true), needLogin) ?? Closed;

		/// <summary>For responses sent only on failure.</summary>
		int ErrorOnly<T>(object req, int id, Action<T, CSHSRspInfoField, int, bool> rsp) where T : new()
			=> session?.Request(err => { if (err != GwError.None) rsp(Echo<T>(req), RspInfo(err), id, true); }) ?? Closed;

		/// <summary>
		/// Ignores whatever rows the session returns for GwQuery.None. It calls the spi once with a
		/// null record, the session's error info and isLast true, so a caller waiting for the last
		/// row is still released.
		/// </summary>
		int NoRows<T>(int id, Action<T, CSHSRspInfoField, int, bool> rsp) where T : class
			=> session?.Query(GwQuery.None, null, (rows, err) => rsp(null, RspInfo(err), id, true)) ?? Closed;

		/// <summary>
		/// Casts each row to TRow, converts it and flags only the final one as last. For example, 3
		/// rows give calls with isLast false, false, true, each carrying the same error info. An
		/// empty result still gives one call with a null record, so the caller sees the end.
		/// </summary>
		int Rows<TRow, T>(GwQuery kind, string instrumentId, int id, Func<TRow, T> convert, Action<T, CSHSRspInfoField, int, bool> rsp) where T : class
			=> session?.Query(kind, instrumentId, (rows, err) =>
			{
				if (rows.Count == 0) { rsp(null, RspInfo(err), id, true); return; }
				for (int i = 0; i < rows.Count; i++) rsp(convert((TRow)rows[i]), RspInfo(err), id, i == rows.Count - 1);
			}) ?? Closed;

		// Session and password
		public int ReqAuthenticate(CSHSReqAuthenticateField req, int nRequestID) => Answer<CSHSRspAuthenticateField>(req, nRequestID, (r, i, n, l) => Spi?.OnRspAuthenticate(r, i, n, l), false);
		/// <summary>
		/// Login has no helper: the session answers through the bridge's OnRspLogin, which builds
		/// the login reply from GwLoginInfo.
		/// </summary>
		public int ReqUserLogin(CSHSReqUserLoginField req, int nRequestID) => session?.Login(req.AccountID, req.Password, nRequestID) ?? Closed;
		/// <summary>
		/// The reply record is always a fresh empty one, so only the error info tells the spi
		/// whether the change succeeded.
		/// </summary>
		public int ReqUserPasswordUpdate(CSHSReqUserPasswordUpdateField req, int nRequestID)
			=> session?.ChangePassword(req.Password, req.NewPassword, err => Spi?.OnRspUserPasswordUpdate(new CSHSRspUserPasswordUpdateField(), RspInfo(err), nRequestID, true)) ?? Closed;

		// Orders
		public int ReqOrderInsert(CSHSReqOrderInsertField req, int nRequestID)
		{
			// ToGateway truncates the volume to int and chooses market or limit from the order
			// command. OrderRef is set afterwards because ToGateway takes no parameter for it.
			var order = ToGateway(req.ExchangeID, req.InstrumentID, req.Direction, req.OffsetFlag, req.OrderCommand, req.OrderPrice, req.OrderVolume);
			order.OrderRef = req.OrderRef;
			// Success gives no reply call here: the bridge's OnRspOrderInsert reports only
			// failures, and accepted orders show up through OnRtnOrder and OnRtnTrade.
			return session?.InsertOrder(order, nRequestID) ?? Closed;
		}
		/// <summary>
		/// The order to cancel is named by system id, order ref and session id together. The answer
		/// comes back through the bridge's OnRspOrderAction.
		/// </summary>
		public int ReqOrderAction(CSHSReqOrderActionField req, int nRequestID) => session?.CancelOrder(req.OrderSysID, req.OrderRef, req.SessionID, nRequestID) ?? Closed;
		/// <summary>
		/// Volume 0 is passed to ToGateway because only the maximum is asked for. The reply echoes
		/// the request and adds the volume the session reports, whether the error code is zero or
		/// not.
		/// </summary>
		public int ReqQueryMaxOrderVolume(CSHSReqQueryMaxOrderVolumeField req, int nRequestID)
			=> session?.QueryMaxVolume(ToGateway(req.ExchangeID, req.InstrumentID, req.Direction, req.OffsetFlag, req.OrderCommand, req.OrderPrice, 0), (volume, err) =>
			{
				var rsp = Echo<CSHSRspQueryMaxOrderVolumeField>(req);
				rsp.MaxOrderVolume = volume;
				Spi?.OnRspQueryMaxOrderVolume(rsp, RspInfo(err), nRequestID, true);
			}) ?? Closed;

		// Queries answered from the gateway's state
		public int ReqQryOrder(CSHSReqQryOrderField req, int nRequestID) => Rows<GwOrder, CSHSOrderField>(GwQuery.Orders, req.InstrumentID, nRequestID, ToOrder, (r, i, n, l) => Spi?.OnRspQryOrder(r, i, n, l));
		public int ReqQryTrade(CSHSReqQryTradeField req, int nRequestID) => Rows<GwTrade, CSHSTradeField>(GwQuery.Trades, req.InstrumentID, nRequestID, ToTrade, (r, i, n, l) => Spi?.OnRspQryTrade(r, i, n, l));
		public int ReqQryPosition(CSHSReqQryPositionField req, int nRequestID) => Rows<GwPosition, CSHSRspQryPositionField>(GwQuery.Positions, req.InstrumentID, nRequestID, ToPosition, (r, i, n, l) => Spi?.OnRspQryPosition(r, i, n, l));
		/// <summary>
		/// Reads the same GwQuery.Positions rows as ReqQryPosition and converts each into a detail
		/// record. The spi therefore gets one detail per position, not per fill.
		/// </summary>
		public int ReqQryPositionDetail(CSHSReqQryPositionDetailField req, int nRequestID) => Rows<GwPosition, CSHSRspQryPositionDetailField>(GwQuery.Positions, req.InstrumentID, nRequestID, ToPositionDetail, (r, i, n, l) => Spi?.OnRspQryPositionDetail(r, i, n, l));
		/// <summary>
		/// Passes null as the instrument filter, and converts every account row the session
		/// returns.
		/// </summary>
		public int ReqQryTradingAccount(CSHSReqQryTradingAccountField req, int nRequestID) => Rows<GwAccount, CSHSRspQryTradingAccountField>(GwQuery.Account, null, nRequestID, ToTradingAccount, (r, i, n, l) => Spi?.OnRspQryTradingAccount(r, i, n, l));
		public int ReqQryInstrument(CSHSReqQryInstrumentField req, int nRequestID) => Rows<GwInstrument, CSHSRspQryInstrumentField>(GwQuery.Instruments, req.InstrumentID, nRequestID, ToInstrument, (r, i, n, l) => Spi?.OnRspQryInstrument(r, i, n, l));
		public int ReqQryDepthMarketData(CSHSReqQryDepthMarketDataField req, int nRequestID) => Rows<GwQuote, CSHSDepthMarketDataField>(GwQuery.Quotes, req.InstrumentID, nRequestID, ToDepthMarketData, (r, i, n, l) => Spi?.OnRspQryDepthMarketData(r, i, n, l));

		// Queries of kinds the gateway keeps no state for
		public int ReqQryClientNotice(CSHSReqQryClientNoticeField req, int nRequestID) => NoRows<CSHSClientNoticeField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryClientNotice(r, i, n, l));
		/// <summary>
		/// Each query of this group ignores the fields of its request and answers once with a null
		/// record and whatever error the session reports for GwQuery.None.
		/// </summary>
		public int ReqQryCombAction(CSHSReqQryCombActionField req, int nRequestID) => NoRows<CSHSCombActionField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryCombAction(r, i, n, l));
		public int ReqQryCombVolume(CSHSReqQryCombVolumeField req, int nRequestID) => NoRows<CSHSRspQryCombVolumeField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryCombVolume(r, i, n, l));
		public int ReqQryCommission(CSHSReqQryCommissionField req, int nRequestID) => NoRows<CSHSRspQryCommissionField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryCommission(r, i, n, l));
		public int ReqQryCoveredShort(CSHSReqQryCoveredShortField req, int nRequestID) => NoRows<CSHSRspQryCoveredShortField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryCoveredShort(r, i, n, l));
		public int ReqQryExercise(CSHSReqQryExerciseField req, int nRequestID) => NoRows<CSHSExerciseField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryExercise(r, i, n, l));
		public int ReqQryExerciseAssign(CSHSReqQryExerciseAssignField req, int nRequestID) => NoRows<CSHSRspQryExerciseAssignField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryExerciseAssign(r, i, n, l));
		public int ReqQryLock(CSHSReqQryLockField req, int nRequestID) => NoRows<CSHSLockField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryLock(r, i, n, l));
		public int ReqQryLockVolume(CSHSReqQryLockVolumeField req, int nRequestID) => NoRows<CSHSRspQryLockVolumeField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryLockVolume(r, i, n, l));
		public int ReqQryMargin(CSHSReqQryMarginField req, int nRequestID) => NoRows<CSHSRspQryMarginField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryMargin(r, i, n, l));
		public int ReqQryPositionCombineDetail(CSHSReqQryPositionCombineDetailField req, int nRequestID) => NoRows<CSHSRspQryPositionCombineDetailField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryPositionCombineDetail(r, i, n, l));
		public int ReqQrySysConfig(CSHSReqQrySysConfigField req, int nRequestID) => NoRows<CSHSRspQrySysConfigField>(nRequestID, (r, i, n, l) => Spi?.OnRspQrySysConfig(r, i, n, l));
		public int ReqQryTransfer(CSHSReqQryTransferField req, int nRequestID) => NoRows<CSHSRspQryTransferField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryTransfer(r, i, n, l));
		public int ReqQueryBankAccount(CSHSReqQueryBankAccountField req, int nRequestID) => NoRows<CSHSRspQueryBankAccountField>(nRequestID, (r, i, n, l) => Spi?.OnRspQueryBankAccount(r, i, n, l));
		public int ReqQueryBankBalance(CSHSReqQueryBankBalanceField req, int nRequestID) => NoRows<CSHSRspQueryBankBalanceField>(nRequestID, (r, i, n, l) => Spi?.OnRspQueryBankBalance(r, i, n, l));
		public int ReqQueryBillContent(CSHSReqQueryBillContentField req, int nRequestID) => NoRows<CSHSRspQueryBillContentField>(nRequestID, (r, i, n, l) => Spi?.OnRspQueryBillContent(r, i, n, l));
		public int ReqQueryExerciseVolume(CSHSReqQueryExerciseVolumeField req, int nRequestID) => NoRows<CSHSRspQueryExerciseVolumeField>(nRequestID, (r, i, n, l) => Spi?.OnRspQueryExerciseVolume(r, i, n, l));

		// Requests of kinds the gateway keeps no state for: answered after the login check
		public int ReqBillConfirm(CSHSReqBillConfirmField req, int nRequestID) => Answer<CSHSRspBillConfirmField>(req, nRequestID, (r, i, n, l) => Spi?.OnRspBillConfirm(r, i, n, l));
		/// <summary>
		/// Uses Answer with needLogin left at true. The reply is the request's echo plus the error
		/// info the session gives.
		/// </summary>
		public int ReqExerciseOrderAction(CSHSReqExerciseOrderActionField req, int nRequestID) => Answer<CSHSRspExerciseOrderActionField>(req, nRequestID, (r, i, n, l) => Spi?.OnRspExerciseOrderAction(r, i, n, l));
		public int ReqTransfer(CSHSReqTransferField req, int nRequestID) => Answer<CSHSRspTransferField>(req, nRequestID, (r, i, n, l) => Spi?.OnRspTransfer(r, i, n, l));
		public int ReqFundTransfer(CSHSReqFundTransferField req, int nRequestID) => Answer<CSHSRspFundTransferField>(req, nRequestID, (r, i, n, l) => Spi?.OnRspFundTransfer(r, i, n, l));
		/// <summary>
		/// The session still runs its request check. When it passes, the spi hears nothing; on
		/// failure, the echoed request comes back with the error.
		/// </summary>
		public int ReqExerciseOrderInsert(CSHSReqExerciseOrderInsertField req, int nRequestID) => ErrorOnly<CSHSRspExerciseOrderInsertField>(req, nRequestID, (r, i, n, l) => Spi?.OnRspErrorExerciseOrderInsert(r, i, n, l));
		public int ReqLockInsert(CSHSReqLockInsertField req, int nRequestID) => ErrorOnly<CSHSRspLockInsertField>(req, nRequestID, (r, i, n, l) => Spi?.OnRspErrorLockInsert(r, i, n, l));
		public int ReqCombActionInsert(CSHSReqCombActionInsertField req, int nRequestID) => ErrorOnly<CSHSRspCombActionInsertField>(req, nRequestID, (r, i, n, l) => Spi?.OnRspErrorCombActionInsert(r, i, n, l));

		/// <summary>
		/// Receives the session's events and turns them into spi calls. Each call is skipped while
		/// no spi is registered.
		/// </summary>
		private sealed class SpiBridge : IGwTraderListener
		{
			public CSHSTradeSpi Spi;

			public void OnConnected() => Spi?.OnFrontConnected();
			public void OnDisconnected(int reason) => Spi?.OnFrontDisconnected(reason);

			public void OnRspLogin(GwLoginInfo info, int error, int requestId)
			{
				// A null info gives a null record next to the error info. Otherwise only account,
				// trading day and session id are carried over, and the reply is always marked
				// last.
				CSHSRspUserLoginField rsp = info == null ? null : new CSHSRspUserLoginField
				{
					AccountID = info.AccountID,
					TradingDay = info.TradingDay,
					SessionID = info.SessionID,
				};
				Spi?.OnRspUserLogin(rsp, RspInfo(error), requestId, true);
			}

			public void OnRspOrderInsert(GwOrderRequest request, GwOrder order, int error, int requestId)
			{
				// Accepted orders produce no reply here; the spi learns of them from OnRtnOrder.
				if (error == GwError.None) return;
				// Rebuilt from the request, not from the order. Any side other than Buy becomes
				// Sell, any offset other than Open becomes Close, and the status is always
				// Rejected.
				var rsp = new CSHSRspOrderInsertField
				{
					OrderRef = request.OrderRef,
					ExchangeID = request.ExchangeID,
					InstrumentID = request.InstrumentID,
					Direction = request.Side == GwSide.Buy ? Buy : Sell,
					OffsetFlag = request.Offset == GwOffset.Open ? Open : Close,
					OrderPrice = request.Price,
					OrderVolume = request.Volume,
					OrderStatus = Rejected,
				};
				Spi?.OnRspErrorOrderInsert(rsp, RspInfo(error), requestId, true);
			}

			public void OnRspOrderAction(GwOrder order, int error, int requestId)
			{
				// A null order gives a null record. Otherwise Status maps any state other than
				// filled, cancelled or rejected to reported.
				CSHSRspOrderActionField rsp = order == null ? null : new CSHSRspOrderActionField
				{
					AccountID = order.AccountID,
					OrderSysID = order.OrderSysID,
					ExchangeID = order.ExchangeID,
					SessionID = order.SessionID,
					OrderRef = order.OrderRef,
					OrderStatus = Status(order.Status),
				};
				Spi?.OnRspOrderAction(rsp, RspInfo(error), requestId, true);
			}

			/// <summary>
			/// Pushed updates use the same ToOrder and ToTrade converters as the Orders and Trades
			/// queries, so both paths give the spi identically shaped records.
			/// </summary>
			public void OnRtnOrder(GwOrder order) => Spi?.OnRtnOrder(ToOrder(order));
			public void OnRtnTrade(GwTrade trade) => Spi?.OnRtnTrade(ToTrade(trade));
		}
	}
}
