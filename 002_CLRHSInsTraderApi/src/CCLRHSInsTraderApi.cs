/*
 * Proxies the trader API onto the SDK's TraderSession, which it creates in the constructor
 * together with the SpiBridge listener registered on it. Each request either goes straight to a
 * session call, or goes through one of the helpers Answer, NoRows or Rows. It returns the
 * session's result, or Closed once ReleaseApi has cleared the session. Answers come back on
 * session callbacks. They become field records for the SPI that RegisterSpi stored in the bridge,
 * with the request id passed through and the last flag set. Static converters translate gateway
 * records into field records using the program's code constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HSInsSDK;

namespace CLRHSInsTraderApi
{
	/// <summary>
	/// The trader API proxy: each request goes to the SDK's trader session, and the session's
	/// answers come back to the registered CCLRHSInsTraderSpi as field records.
	/// </summary>
	public partial class CCLRHSInsTraderApi
	{
		// Codes of the program: direction 1 buy / 2 sell, offset 1 open / else close,
		// order status 2 reported, 6 cancelled, 8 filled, 9 rejected.
		internal const sbyte Buy = (sbyte)'1', Sell = (sbyte)'2', Open = (sbyte)'1', Close = (sbyte)'2';
		/// <summary>
		/// Status maps every gateway state to one of these four codes.
		/// </summary>
		internal const sbyte Reported = (sbyte)'2', Cancelled = (sbyte)'6', Filled = (sbyte)'8', Rejected = (sbyte)'9';
		// The gateway keeps one hedge type besides speculation ('0', the one the order panels
		// send): covered ('4'); its orders, trades and positions are reported with the one they have.
		internal const sbyte Speculation = (sbyte)'0', Covered = (sbyte)'4';

		/// <summary>
		/// Null after ReleaseApi; every request then returns Closed and GetTradingDay returns 0.
		/// </summary>
		private TraderSession session;
		/// <summary>
		/// One bridge per API; it receives every session callback and forwards it to whichever SPI
		/// is registered at that moment.
		/// </summary>
		private readonly SpiBridge bridge = new SpiBridge();

		/// <summary>
		/// The bridge is registered before any SPI exists, and its forwarding goes through Spi?, so
		/// callbacks arriving before RegisterSpi are dropped.
		/// </summary>
		public CCLRHSInsTraderApi(string apiName, string workPath)
		{
			session = new TraderSession(apiName, workPath);
			session.RegisterListener(bridge);
		}

		public void RegisterSpi(CCLRHSInsTraderSpi spi) => bridge.Spi = spi;
		public void RegisterFront(string address) => session?.RegisterFront(address);
		/// <summary>With a FENS server the front is found through it; here the server itself is the front.</summary>
		public void RegisterFensServer(string address, string accountId) => session?.RegisterFront(address);
		/// <summary>
		/// The config and apiParam are not passed on; without a session the result is -1.
		/// </summary>
		public unsafe int Init(CSHSInsConfigField config, void* apiParam) => session?.Init() ?? -1;
		public int GetTradingDay() => session?.TradingDay ?? 0;
		public string GetApiErrorMsg(int nErrorCode) => GwSession.ErrorMessage(nErrorCode);
		/// <summary>
		/// Release comes before clearing the field, so later calls fall through their null checks
		/// instead of reaching a released session.
		/// </summary>
		public void ReleaseApi()
		{
			session?.Release();
			session = null;
		}

		CCLRHSInsTraderSpi Spi => bridge.Spi;
		/// <summary>
		/// The value every request returns when there is no session.
		/// </summary>
		int Closed => GwError.NotConnected;

		/// <summary>
		/// ErrorMsg is empty on success and otherwise the gateway's text for the code.
		/// </summary>
		internal static CSHSInsRspInfoField RspInfo(int error)
			=> new CSHSInsRspInfoField { ErrorID = error, ErrorMsg = error == GwError.None ? "" : GwError.Message(error) };

		/// <summary>A reply record carrying the request's values (members of the same name and type).</summary>
		internal static T Echo<T>(object req) where T : new()
		{
			// A null request still yields a default record, so callers can always set members on
			// the reply.
			var rsp = new T();
			if (req == null) return rsp;
			// Only public properties are copied, matched by name and exact type. A string
			// InstrumentID is copied, but a member of the same name with another type, or a
			// read-only target, is skipped.
			foreach (var p in typeof(T).GetProperties())
			{
				var src = req.GetType().GetProperty(p.Name);
				if (src != null && src.PropertyType == p.PropertyType && p.CanWrite) p.SetValue(rsp, src.GetValue(req));
			}
			return rsp;
		}

		/// <summary>A request the gateway keeps no state for, answered with the login check.</summary>
		int Answer<T>(object req, int id, Action<T, CSHSInsRspInfoField, int, bool> rsp, bool needLogin = true) where T : new()
			=> session?.Request(err => rsp(Echo<T>(req), RspInfo(err), id, true), needLogin) ?? Closed;

		/// <summary>A query of a kind of state the gateway does not keep: it answers with no rows.</summary>
		int NoRows<T>(int id, Action<T, CSHSInsRspInfoField, int, bool> rsp) where T : class
			=> session?.Query(GwQuery.None, null, (rows, err) => rsp(null, RspInfo(err), id, true)) ?? Closed;

		/// <summary>A query answered from the gateway's state, one reply per row (one empty reply when none).</summary>
		int Rows<TRow, T>(GwQuery kind, string instrumentId, int id, Func<TRow, T> convert, Action<T, CSHSInsRspInfoField, int, bool> rsp) where T : class
			=> Rows<TRow, T>(kind, instrumentId, id, rows => rows.Select(convert), rsp);

		/// <summary>As above, with the replies made from all the rows at once.</summary>
		int Rows<TRow, T>(GwQuery kind, string instrumentId, int id, Func<IEnumerable<TRow>, IEnumerable<T>> convert, Action<T, CSHSInsRspInfoField, int, bool> rsp) where T : class
			=> session?.Query(kind, instrumentId, (rows, err) =>
			{
				// ToList fixes the count before anything is sent, so the last flag can mark the
				// final reply. Cast requires that the query kind delivers TRow records.
				var replies = convert(rows.Cast<TRow>()).ToList();
				// No rows still produce one reply, with a null record, marked last, carrying the
				// query's error.
				if (replies.Count == 0) { rsp(null, RspInfo(err), id, true); return; }
				// Every reply carries the same error; with three rows the flags are false, false,
				// true.
				for (int i = 0; i < replies.Count; i++) rsp(replies[i], RspInfo(err), id, i == replies.Count - 1);
			}) ?? Closed;

		// Session and password
		public int ReqAuthenticate(CSHSInsReqAuthenticateField req, int nRequestID) => Answer<CSHSInsRspAuthenticateField>(req, nRequestID, (r, i, n, l) => Spi?.OnRspAuthenticate(r, i, n, l), false);
		/// <summary>
		/// The login is answered by the bridge's OnRspLogin with this request id.
		/// </summary>
		public int ReqOperLogin(CSHSInsReqOperLoginField req, int nRequestID) => session?.Login(req.OperatorID, req.Password, nRequestID) ?? Closed;
		/// <summary>
		/// The logout reply is an empty record with only the error filled.
		/// </summary>
		public int ReqOperLogout(CSHSInsReqOperLogoutField req, int nRequestID) => session?.Logout(err => Spi?.OnRspOperLogout(new CSHSInsRspOperLogoutField(), RspInfo(err), nRequestID, true)) ?? Closed;
		public int ReqOperPasswordUpdate(CSHSInsReqOperPasswordUpdateField req, int nRequestID)
			=> session?.ChangePassword(req.Password, req.NewPassword, err => Spi?.OnRspOperPasswordUpdate(Echo<CSHSInsRspOperPasswordUpdateField>(req), RspInfo(err), nRequestID, true)) ?? Closed;

		// Orders
		public int ReqOrderInsert(CSHSInsReqOrderInsertField req, int nRequestID) => session?.InsertOrder(ToGateway(req), nRequestID) ?? Closed;
		/// <summary>
		/// The cancel is answered by the bridge's OnRspOrderAction.
		/// </summary>
		public int ReqOrderAction(CSHSInsReqOrderActionField req, int nRequestID) => session?.CancelOrder(req.OrderSysID, req.OrderRef, req.SessionID, nRequestID) ?? Closed;
		/// <summary>
		/// The request is built with volume 0, since only the limit is being asked for.
		/// </summary>
		public int ReqQueryMaxOrderVolume(CSHSInsReqQueryMaxOrderVolumeField req, int nRequestID)
			=> session?.QueryMaxVolume(ToGateway(req.ExchangeID, req.InstrumentID, req.Direction, req.OffsetFlag, req.OrderCommand, req.OrderPrice, 0), (volume, err) =>
			{
				var rsp = Echo<CSHSInsRspQueryMaxOrderVolumeField>(req);
				rsp.MaxOrderVolume = volume;
				// Both the volume and the unit volume take the same value from the session.
				rsp.MaxOrderVolumeUnit = volume;
				Spi?.OnRspQueryMaxOrderVolume(rsp, RspInfo(err), nRequestID, true);
			}) ?? Closed;

		// Queries answered from the gateway's state
		public int ReqQryOrder(CSHSInsReqQryOrderField req, int nRequestID) => Rows<GwOrder, CSHSInsOrderField>(GwQuery.Orders, req.InstrumentID, nRequestID, ToOrder, (r, i, n, l) => Spi?.OnRspQryOrder(r, i, n, l));
		public int ReqQryTrade(CSHSInsReqQryTradeField req, int nRequestID) => Rows<GwTrade, CSHSInsTradeField>(GwQuery.Trades, req.InstrumentID, nRequestID, ToTrade, (r, i, n, l) => Spi?.OnRspQryTrade(r, i, n, l));
		/// <summary>
		/// Positions feed both this query and the detail query below through different converters.
		/// </summary>
		public int ReqQryInvestorPosition(CSHSInsReqQryInvestorPositionField req, int nRequestID) => Rows<GwPosition, CSHSInsRspQryInvestorPositionField>(GwQuery.Positions, req.InstrumentID, nRequestID, ToPosition, (r, i, n, l) => Spi?.OnRspQryInvestorPosition(r, i, n, l));
		public int ReqQryInvestorPositionDetail(CSHSInsReqQryInvestorPositionDetailField req, int nRequestID) => Rows<GwPosition, CSHSInsRspQryInvestorPositionDetailField>(GwQuery.Positions, req.InstrumentID, nRequestID, ToPositionDetail, (r, i, n, l) => Spi?.OnRspQryInvestorPositionDetail(r, i, n, l));
		/// <summary>
		/// Account-kind queries pass no instrument filter.
		/// </summary>
		public int ReqQryTradingAccount(CSHSInsReqQryTradingAccountField req, int nRequestID) => Rows<GwAccount, CSHSInsRspQryTradingAccountField>(GwQuery.Account, null, nRequestID, ToTradingAccount, (r, i, n, l) => Spi?.OnRspQryTradingAccount(r, i, n, l));
		/// <summary>
		/// This query and the investor info query both give the account id as user name.
		/// </summary>
		public int ReqQryAccount(CSHSInsReqQryAccountField req, int nRequestID) => Rows<GwAccount, CSHSInsRspQryAccountField>(GwQuery.Account, null, nRequestID, a => new CSHSInsRspQryAccountField { AccountID = a.AccountID, UserName = a.AccountID }, (r, i, n, l) => Spi?.OnRspQryAccount(r, i, n, l));
		public int ReqQryInvestorInfo(CSHSInsReqQryInvestorInfoField req, int nRequestID) => Rows<GwAccount, CSHSInsRspQryInvestorInfoField>(GwQuery.Account, null, nRequestID, a => new CSHSInsRspQryInvestorInfoField { AccountID = a.AccountID, UserName = a.AccountID }, (r, i, n, l) => Spi?.OnRspQryInvestorInfo(r, i, n, l));
		public int ReqQryInstrument(CSHSInsReqQryInstrumentField req, int nRequestID) => Rows<GwInstrument, CSHSInsRspQryInstrumentField>(GwQuery.Instruments, req.InstrumentID, nRequestID, ToInstrument, (r, i, n, l) => Spi?.OnRspQryInstrument(r, i, n, l));
		public int ReqQryCombActionPosition(CSHSInsReqQryCombActionPositionField req, int nRequestID) => Rows<GwCombPosition, CSHSInsRspQryCombActionPositionField>(GwQuery.CombPositions, req.InstrumentID, nRequestID, ToCombPosition, (r, i, n, l) => Spi?.OnRspQryCombActionPosition(r, i, n, l));
		/// <summary>The combined volume per legs, direction and hedge type: the gateway's combined positions summed.</summary>
		public int ReqQryInvestorPositionCombine(CSHSInsReqQryInvestorPositionCombineField req, int nRequestID)
			=> Rows<GwCombPosition, CSHSInsRspQryInvestorPositionCombineField>(GwQuery.CombPositions, req.InstrumentID, nRequestID, rows => rows.GroupBy(c => (c.ExchangeID, c.InstrumentID, c.Direction, c.HedgeType)).Select(g => new CSHSInsRspQryInvestorPositionCombineField
			{
				AccountID = g.First().AccountID, ExchangeID = g.Key.ExchangeID, InstrumentID = g.Key.InstrumentID, Direction = g.Key.Direction, HedgeType = g.Key.HedgeType, PositionVolume = g.Sum(c => c.Volume),
			}), (r, i, n, l) => Spi?.OnRspQryInvestorPositionCombine(r, i, n, l));
		public int ReqQryDepthMarketData(CSHSInsReqQryDepthMarketDataField req, int nRequestID) => Rows<GwQuote, CSHSInsDepthMarketDataField>(GwQuery.Quotes, req.InstrumentID, nRequestID, ToDepthMarketData, (r, i, n, l) => Spi?.OnRspQryDepthMarketData(r, i, n, l));
		// Lock type '2' (unlock) asks for the locked shares, any other (lock) for the free ones.
		public int ReqQueryLockVolume(CSHSInsReqQueryLockVolumeField req, int nRequestID)
			=> Rows<GwPosition, CSHSInsRspQueryLockVolumeField>(GwQuery.Underlyings, req.UnderlyingInstrID, nRequestID, p => new CSHSInsRspQueryLockVolumeField
			{
				AccountID = p.AccountID,
				ExchangeID = p.ExchangeID,
				UnderlyingInstrID = p.InstrumentID,
				LockType = req.LockType,
				AvailablePositionVolume = req.LockType == (sbyte)'2' ? p.Locked : p.Free,
			}, (r, i, n, l) => Spi?.OnRspQueryLockVolume(r, i, n, l));
		// The gateway keeps only the lock orders it granted: they are filled.
		public int ReqQryLock(CSHSInsReqQryLockField req, int nRequestID)
			=> Rows<GwLock, CSHSInsLockField>(GwQuery.Locks, req.UnderlyingInstrID, nRequestID, k => new CSHSInsLockField
			{
				AccountID = k.AccountID,
				LockOrderSysID = k.LockOrderSysID,
				ExchangeID = k.ExchangeID,
				UnderlyingInstrID = k.InstrumentID,
				LockType = (sbyte)(k.Unlock ? '2' : '1'),
				OrderVolume = k.Volume,
				OrderStatus = Filled,
				TradingDay = k.InsertDate,
				InsertTime = k.InsertTime,
			}, (r, i, n, l) => Spi?.OnRspQryLock(r, i, n, l));

		// Further queries: those answered by NoRows are of kinds the gateway keeps no state for
		public int ReqQryExercise(CSHSInsReqQryExerciseField req, int nRequestID) => Rows<GwExercise, CSHSInsExerciseField>(GwQuery.Exercises, req.InstrumentID, nRequestID, ToExercise, (r, i, n, l) => Spi?.OnRspQryExercise(r, i, n, l));
		public int ReqQryCombActionInstrument(CSHSInsReqQryCombActionInstrumentField req, int nRequestID) => NoRows<CSHSInsRspQryCombActionInstrumentField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryCombActionInstrument(r, i, n, l));
		public int ReqQryCombAction(CSHSInsReqQryCombActionField req, int nRequestID) => NoRows<CSHSInsCombActionField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryCombAction(r, i, n, l));
		public int ReqQryCoveredShort(CSHSInsReqQryCoveredShortField req, int nRequestID) => Rows<GwCoveredShort, CSHSInsRspQryCoveredShortField>(GwQuery.CoveredShorts, null, nRequestID, ToCoveredShort, (r, i, n, l) => Spi?.OnRspQryCoveredShort(r, i, n, l));
		public int ReqQryExerciseAssign(CSHSInsReqQryExerciseAssignField req, int nRequestID) => Rows<GwAssignment, CSHSInsRspQryExerciseAssignField>(GwQuery.Assignments, req.InstrumentID, nRequestID, ToAssignments, (r, i, n, l) => Spi?.OnRspQryExerciseAssign(r, i, n, l));
		/// <summary>
		/// The session's own transfer query is used, filtered by serial id, with rows passed to
		/// Reply.
		/// </summary>
		public int ReqQryTransfer(CSHSInsReqQryTransferField req, int nRequestID) => session?.QueryTransfers(req.TransferSerialID, (rows, err) => Reply(rows, ToTransfer, err, nRequestID, (r, i, n, l) => Spi?.OnRspQryTransfer(r, i, n, l))) ?? Closed;
		public int ReqQryFundFlow(CSHSInsReqQryFundFlowField req, int nRequestID) => session?.QueryFundFlow((rows, err) => Reply(rows, ToFundFlow, err, nRequestID, (r, i, n, l) => Spi?.OnRspQryFundFlow(r, i, n, l))) ?? Closed;
		public int ReqQryBillContent(CSHSInsReqQryBillContentField req, int nRequestID) => QueryBillContent(req, nRequestID);
		public int ReqQryCombVolume(CSHSInsReqQryCombVolumeField req, int nRequestID) => QueryCombVolume(req, nRequestID);
		public int ReqQryInstrumentStatus(CSHSInsReqQryInstrumentStatusField req, int nRequestID) => NoRows<CSHSInsInstrumentStatusField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryInstrumentStatus(r, i, n, l));
		public int ReqQryExchangeTime(CSHSInsReqQryExchangeTimeField req, int nRequestID) => NoRows<CSHSInsRspQryExchangeTimeField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryExchangeTime(r, i, n, l));
		public int ReqQryHisOrder(CSHSInsReqQryHisOrderField req, int nRequestID) => session?.HistoryOrders(req.BeginDate, req.EndDate, (rows, err) => Reply(rows, ToHisOrder, err, nRequestID, (r, i, n, l) => Spi?.OnRspQryHisOrder(r, i, n, l))) ?? Closed;
		public int ReqQryHisTrade(CSHSInsReqQryHisTradeField req, int nRequestID) => session?.HistoryTrades(req.InstrumentID, req.BeginDate, req.EndDate, (rows, err) => Reply(rows, ToHisTrade, err, nRequestID, (r, i, n, l) => Spi?.OnRspQryHisTrade(r, i, n, l))) ?? Closed;
		public int ReqQryHisTransfer(CSHSInsReqQryHisTransferField req, int nRequestID) => session?.HistoryTransfers(req.BeginDate, req.EndDate, (rows, err) => Reply(rows, ToHisTransfer, err, nRequestID, (r, i, n, l) => Spi?.OnRspQryHisTransfer(r, i, n, l))) ?? Closed;
		/// <summary>
		/// Deliveries come from the same history trade query as ReqQryHisTrade, differing only in
		/// the converter.
		/// </summary>
		public int ReqQryHisDeliver(CSHSInsReqQryHisDeliverField req, int nRequestID) => session?.HistoryTrades(req.InstrumentID, req.BeginDate, req.EndDate, (rows, err) => Reply(rows, ToHisDeliver, err, nRequestID, (r, i, n, l) => Spi?.OnRspQryHisDeliver(r, i, n, l))) ?? Closed;
		public int ReqQryOptOffsetResult(CSHSInsReqQryOptOffsetResultField req, int nRequestID) => NoRows<CSHSInsRspQryOptOffsetResultField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryOptOffsetResult(r, i, n, l));
		public int ReqQryOptionSelfClose(CSHSInsReqQryOptionSelfCloseField req, int nRequestID) => QrySelfCloses(req, nRequestID);
		public int ReqQryQuote(CSHSInsReqQryQuoteField req, int nRequestID) => QryQuotes(req, nRequestID);
		public int ReqQryTradingAccountRisk(CSHSInsReqQryTradingAccountRiskField req, int nRequestID) => NoRows<CSHSInsTradingAccountRiskField>(nRequestID, (r, i, n, l) => Spi?.OnRspQryTradingAccountRisk(r, i, n, l));
		public int ReqQryClientNotice(CSHSInsReqQryClientNoticeField req, int nRequestID) => session?.QueryNotices((rows, err) => Notices(rows, err, nRequestID)) ?? Closed;
		public int ReqQueryExerciseVolume(CSHSInsReqQueryExerciseVolumeField req, int nRequestID) => NoRows<CSHSInsRspQueryExerciseVolumeField>(nRequestID, (r, i, n, l) => Spi?.OnRspQueryExerciseVolume(r, i, n, l));
		/// <summary>
		/// The account id is read from the session when the callback runs, not when the request is
		/// made.
		/// </summary>
		public int ReqQueryBankBalance(CSHSInsReqQueryBankBalanceField req, int nRequestID) => session?.QueryBankBalance(req.BankID, req.FundPassword, req.BankPassword, (serial, err) => Spi?.OnRspQueryBankBalance(new CSHSInsRspQueryBankBalanceField { AccountID = session?.AccountID, TransferSerialID = serial }, RspInfo(err), nRequestID, true)) ?? Closed;
		public int ReqQueryBankAccount(CSHSInsReqQueryBankAccountField req, int nRequestID) => session?.QueryBanks(req.BankID, (rows, err) => Reply(rows, ToBankAccount, err, nRequestID, (r, i, n, l) => Spi?.OnRspQueryBankAccount(r, i, n, l))) ?? Closed;

		// Combinations, exercises and locks, kept by the gateway
		public int ReqCombActionInsert(CSHSInsReqCombActionInsertField req, int nRequestID)
			=> session?.CombAction(new GwCombRequest
			{
				ExchangeID = req.ExchangeID,
				InstrumentID = req.InstrumentID,
				CombStrategyID = req.CombStrategyID,
				CombPositionID = req.CombPositionID,
				Split = req.CombDirection == (sbyte)'1',
				Volume = req.OrderVolume,
				HedgeType = req.HedgeType,
				Direction = req.Direction,
			}, (comb, err) =>
			{
				var rsp = Echo<CSHSInsRspCombActionInsertField>(req);
				if (comb != null)
				{
					rsp.CombPositionID = comb.CombPositionID;
					// The order id is the position id plus the summed totals: position C1 with 3
					// combined and 1 split gives C1-4.
					rsp.CombOrderSysID = comb.CombPositionID + "-" + (comb.TotalCombVolume + comb.TotalSplitVolume);
					// Filled only when the session returned a combined position; otherwise the
					// echoed request values stay as they are.
					rsp.OrderStatus = Filled;
				}
				Spi?.OnRspCombActionInsert(rsp, RspInfo(err), nRequestID, true);
			}) ?? Closed;
		public int ReqExerciseOrderInsert(CSHSInsReqExerciseOrderInsertField req, int nRequestID)
			=> session?.Exercise(req.ExchangeID, req.InstrumentID, req.OrderVolume, req.ExerciseType == Abandon, req.HedgeType, (ex, err) => Spi?.OnRspExerciseOrderInsert(ToExerciseAnswer(req, ex), RspInfo(err), nRequestID, true)) ?? Closed;
		public int ReqLockInsert(CSHSInsReqLockInsertField req, int nRequestID)
			=> session?.Lock(req.UnderlyingInstrID, req.LockType == (sbyte)'2', req.OrderVolume, (id, err) =>
			{
				var rsp = Echo<CSHSInsRspLockInsertField>(req);
				rsp.AccountID = session?.AccountID;
				rsp.LockOrderSysID = id;
				// A null lock id is the only thing that makes the reply Rejected.
				rsp.OrderStatus = id == null ? Rejected : Filled;
				Spi?.OnRspLockInsert(rsp, RspInfo(err), nRequestID, true);
			}) ?? Closed;

		// Further requests: those answered by Answer are of kinds the gateway keeps no state for (answered after the login check)
		public int ReqExerciseOrderAction(CSHSInsReqExerciseOrderActionField req, int nRequestID)
			=> session?.CancelExercise(string.IsNullOrEmpty(req.ExerciseOrderSysID) ? req.BrokerOrderID : req.ExerciseOrderSysID, (ex, err) => Spi?.OnRspExerciseOrderAction(ToExerciseActionAnswer(req, ex), RspInfo(err), nRequestID, true)) ?? Closed;
		public int ReqForQuoteInsert(CSHSInsReqForQuoteInsertField req, int nRequestID) => Answer<CSHSInsRspForQuoteInsertField>(req, nRequestID, (r, i, n, l) => Spi?.OnRspForQuoteInsert(r, i, n, l));
		public int ReqTransfer(CSHSInsReqTransferField req, int nRequestID) => Transfer(req, nRequestID);
		/// <summary>
		/// The request record is not passed on; only the id is.
		/// </summary>
		public int ReqBillConfirm(CSHSInsReqBillConfirmField req, int nRequestID) => ConfirmBill(nRequestID);
		public int ReqFundTrans(CSHSInsReqFundTransField req, int nRequestID) => FundTrans(req, nRequestID);
		public int ReqOptionSelfCloseInsert(CSHSInsReqOptionSelfCloseInsertField req, int nRequestID) => SetSelfClose(req, nRequestID);
		public int ReqOptionSelfCloseAction(CSHSInsReqOptionSelfCloseActionField req, int nRequestID) => Answer<CSHSInsRspOptionSelfCloseActionField>(req, nRequestID, (r, i, n, l) => Spi?.OnRspOptionSelfCloseAction(r, i, n, l));
		public int ReqQuoteInsert(CSHSInsReqQuoteInsertField req, int nRequestID) => InsertQuote(req, nRequestID);
		public int ReqQuoteAction(CSHSInsReqQuoteActionField req, int nRequestID) => CancelQuote(req, nRequestID);

		/// <summary>
		/// Commands 6 to 25 count as market orders except 20: 6 and 25 are market, 5, 20 and 26 are
		/// not.
		/// </summary>
		static bool IsMarket(int orderCommand) => orderCommand >= 6 && orderCommand <= 25 && orderCommand != 20;

		/// <summary>
		/// Any direction but Sell is sent as Buy, and any offset but Open as Close.
		/// </summary>
		static GwOrderRequest ToGateway(string exchangeId, string instrumentId, sbyte direction, sbyte offset, int orderCommand, double price, int volume) => new GwOrderRequest
		{
			ExchangeID = exchangeId,
			InstrumentID = instrumentId,
			Side = direction == Sell ? GwSide.Sell : GwSide.Buy,
			Offset = offset == Open ? GwOffset.Open : GwOffset.Close,
			Market = IsMarket(orderCommand),
			Price = price,
			Volume = volume,
		};

		static GwOrderRequest ToGateway(CSHSInsReqOrderInsertField req)
		{
			var r = ToGateway(req.ExchangeID, req.InstrumentID, req.Direction, req.OffsetFlag, req.OrderCommand, req.OrderPrice, req.OrderVolume);
			r.AccountID = req.AccountID;
			r.OrderRef = req.OrderRef;
			// Hedge type 4 marks a covered order; any other hedge type is sent as uncovered.
			r.Covered = req.HedgeType == Covered;
			// The combined position id is sent only with offset 6, which the mapping above sends
			// as a close.
			r.CombPositionID = req.OffsetFlag == (sbyte)'6' ? req.CombPositionID : null;
			return r;
		}

		/// <summary>
		/// States other than filled, cancelled and rejected are reported as Reported.
		/// </summary>
		static sbyte Status(GwOrderStatus s) => s == GwOrderStatus.Filled ? Filled : s == GwOrderStatus.Cancelled ? Cancelled : s == GwOrderStatus.Rejected ? Rejected : Reported;

		/// <summary>
		/// Shared by the order query and the order push, so both report an order the same way.
		/// </summary>
		internal static CSHSInsOrderField ToOrder(GwOrder o) => new CSHSInsOrderField
		{
			AccountID = o.AccountID,
			OrderSysID = o.OrderSysID,
			BrokerOrderID = o.OrderSysID,
			SessionID = o.SessionID,
			OrderRef = o.OrderRef,
			ExchangeID = o.ExchangeID,
			InstrumentID = o.InstrumentID,
			Direction = o.Side == GwSide.Buy ? Buy : Sell,
			OffsetFlag = o.Offset == GwOffset.Open ? Open : Close,
			HedgeType = o.Covered ? Covered : Speculation,
			OrderPrice = o.Price,
			OrderVolume = o.Volume,
			OrderStatus = Status(o.Status),
			TradeVolume = o.TradedVolume,
			CancelVolume = o.Status == GwOrderStatus.Cancelled ? o.Volume - o.TradedVolume : 0,
			TradingDay = o.InsertDate,
			InsertDate = o.InsertDate,
			InsertTime = o.InsertTime,
			ErrorMsg = o.StatusMsg,
		};

		/// <summary>
		/// Shared by the trade query and the trade push.
		/// </summary>
		internal static CSHSInsTradeField ToTrade(GwTrade t) => new CSHSInsTradeField
		{
			AccountID = t.AccountID,
			TradeID = t.TradeID,
			OrderSysID = t.OrderSysID,
			BrokerOrderID = t.OrderSysID,
			SessionID = t.SessionID,
			OrderRef = t.OrderRef,
			ExchangeID = t.ExchangeID,
			InstrumentID = t.InstrumentID,
			Direction = t.Side == GwSide.Buy ? Buy : Sell,
			OffsetFlag = t.Offset == GwOffset.Open ? Open : Close,
			HedgeType = t.Covered ? Covered : Speculation,
			TradeVolume = t.Volume,
			TradePrice = t.Price,
			TradingDay = t.TradeDate,
			TradeDate = t.TradeDate,
			TradeTime = t.TradeTime,
		};

		static CSHSInsRspQryInvestorPositionField ToPosition(GwPosition p) => new CSHSInsRspQryInvestorPositionField
		{
			AccountID = p.AccountID,
			ExchangeID = p.ExchangeID,
			InstrumentID = p.InstrumentID,
			Direction = p.Side == GwSide.Buy ? Buy : Sell,
			HedgeType = p.Covered ? Covered : Speculation,
			PositionVolume = p.Volume,
			TodayPositionVolume = p.TodayVolume,
			YdPositionVolume = p.Volume - p.TodayVolume,
			AvailablePositionVolume = p.Free,
			TodayAvailablePositionVolume = Math.Min(p.TodayVolume, p.Free),
			OpenCost = p.OpenCost,
			PositionCost = p.OpenCost,
		};

		static CSHSInsRspQryInvestorPositionDetailField ToPositionDetail(GwPosition p) => new CSHSInsRspQryInvestorPositionDetailField
		{
			AccountID = p.AccountID,
			ExchangeID = p.ExchangeID,
			InstrumentID = p.InstrumentID,
			Direction = p.Side == GwSide.Buy ? Buy : Sell,
			HedgeType = p.Covered ? Covered : Speculation,
			CurrentPositionVolume = p.Volume,
			YdPositionVolume = p.Volume - p.TodayVolume,
			PositionPrice = p.Volume == 0 ? 0 : p.OpenCost / p.Volume,
		};

		static CSHSInsRspQryCombActionPositionField ToCombPosition(GwCombPosition c) => new CSHSInsRspQryCombActionPositionField
		{
			AccountID = c.AccountID,
			ExchangeID = c.ExchangeID,
			InstrumentID = c.InstrumentID,
			CombStrategyID = c.CombStrategyID,
			CombPositionID = c.CombPositionID,
			HedgeType = c.HedgeType,
			Direction = c.Direction,
			AvailablePositionVolume = c.Volume,
			TotalCombVolume = c.TotalCombVolume,
			TotalSplitVolume = c.TotalSplitVolume,
		};

		static CSHSInsRspQryTradingAccountField ToTradingAccount(GwAccount a) => new CSHSInsRspQryTradingAccountField
		{
			AccountID = a.AccountID,
			YdBalance = a.PreBalance,
			Equity = a.Balance,
			AvailableBalance = a.Available,
			WithdrawBalance = a.Available,
			FrozenBalance = a.FrozenCash,
			CloseProfit = a.CloseProfit,
		};

		static CSHSInsRspQryInstrumentField ToInstrument(GwInstrument i) => new CSHSInsRspQryInstrumentField
		{
			ExchangeID = i.ExchangeID,
			InstrumentID = i.InstrumentID,
			InstrumentName = i.InstrumentName,
			ProductType = i.ProductType,
			PriceTick = i.PriceTick,
			VolumeMultiple = i.VolumeMultiple,
			MinLimitOrderVolume = i.LotSize,
			UnderlyingInstrID = i.UnderlyingID,
			ExercisePrice = i.StrikePrice,
			// A futures option (product type '2') is typed '1' call / '2' put, a stock option 'C' / 'P'.
			OptionsType = i.StrikePrice <= 0 ? (sbyte)0 : i.ProductType == (sbyte)'2' ? (sbyte)(i.Put ? '2' : '1') : (sbyte)(i.Put ? 'P' : 'C'),
			ExpireDate = i.ExpireDate,
			BeginExerciseDate = i.ExpireDate,
			EndExerciseDate = i.ExpireDate,
		};

		static CSHSInsDepthMarketDataField ToDepthMarketData(GwQuote q)
		{
			// The base conversion fills the record from the quote, and the two limit prices are
			// then set from the gateway's quote on top of it.
			CSHSInsDepthMarketDataField field = SolsaRio.CSolsaRio.ToField(q);
			field.UpperLimitPrice = q.UpLimit;
			field.LowerLimitPrice = q.DownLimit;
			return field;
		}

		/// <summary>Turns the session's callbacks into the SPI's field records.</summary>
		private sealed partial class SpiBridge : IGwTraderListener
		{
			/// <summary>
			/// Set by RegisterSpi; every forwarding method reads it through ?., so callbacks with
			/// no SPI registered are dropped.
			/// </summary>
			public CCLRHSInsTraderSpi Spi;

			public void OnConnected() => Spi?.OnFrontConnected();
			public void OnDisconnected(int reason) => Spi?.OnFrontDisconnected(reason);

			public void OnRspLogin(GwLoginInfo info, int error, int requestId)
			{
				// A failed login passes a null record along with the error.
				CSHSInsRspOperLoginField rsp = info == null ? null : new CSHSInsRspOperLoginField
				{
					OperatorID = info.AccountID,
					UserID = info.AccountID,
					TradingDay = info.TradingDay,
					FrontID = info.FrontID,
					SessionID = info.SessionID,
					MaxOrderRef = info.MaxOrderRef,
					PreTradingDay = info.PreTradingDay,
					// '1': the previous day's bill waits for the account's confirmation.
					BillConfirmFlag = (sbyte)(info.BillConfirmed ? '0' : '1'),
				};
				Spi?.OnRspOperLogin(rsp, RspInfo(error), requestId, true);
			}

			public void OnRspOrderInsert(GwOrderRequest request, GwOrder order, int error, int requestId)
			{
				// The reply is built from the request the session sent, so it reports the order's
				// values even when no order was created.
				var rsp = new CSHSInsRspOrderInsertField
				{
					AccountID = request.AccountID,
					OrderRef = request.OrderRef,
					ExchangeID = request.ExchangeID,
					InstrumentID = request.InstrumentID,
					Direction = request.Side == GwSide.Buy ? Buy : Sell,
					OffsetFlag = request.Offset == GwOffset.Open ? Open : Close,
					HedgeType = request.Covered ? Covered : Speculation,
					OrderPrice = request.Price,
					OrderVolume = request.Volume,
					OrderStatus = order == null ? Rejected : Status(order.Status),
					OrderSysID = order?.OrderSysID,
					BrokerOrderID = order?.OrderSysID,
					SessionID = order?.SessionID ?? 0,
					InsertTime = order?.InsertTime ?? 0,
				};
				Spi?.OnRspOrderInsert(rsp, RspInfo(error), requestId, true);
			}

			public void OnRspOrderAction(GwOrder order, int error, int requestId)
			{
				// A failed cancel passes a null record along with the error.
				CSHSInsRspOrderActionField rsp = order == null ? null : new CSHSInsRspOrderActionField
				{
					AccountID = order.AccountID,
					OrderSysID = order.OrderSysID,
					ExchangeID = order.ExchangeID,
					InstrumentID = order.InstrumentID,
					FrontID = order.FrontID,
					SessionID = order.SessionID,
					OrderRef = order.OrderRef,
					OrderStatus = Status(order.Status),
				};
				Spi?.OnRspOrderAction(rsp, RspInfo(error), requestId, true);
			}

			/// <summary>
			/// Pushes reuse the query converters, so a pushed order, trade or exercise matches its
			/// query row.
			/// </summary>
			public void OnRtnOrder(GwOrder order) => Spi?.OnRtnOrder(ToOrder(order));
			public void OnRtnTrade(GwTrade trade) => Spi?.OnRtnTrade(ToTrade(trade));
			public void OnRtnExercise(GwExercise exercise) => Spi?.OnRtnExercise(ToExercise(exercise));
		}
	}
}
