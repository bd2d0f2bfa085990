/*
 * Declares the callback contract for the trader API: connection events, replies to requests and
 * pushed notifications, each delivered to a void method that the implementing class supplies. The
 * members fall into three groups by signature. Two handle connection events. Eighty OnRsp handlers
 * each take a payload, a shared CSHSInsRspInfoField, an int request id and a bool named bIsLast.
 * Four OnRtn handlers take only a payload. Because this is an interface, adding or changing a
 * member breaks every class that implements it until that class supplies the new signature.
 */
namespace CLRHSInsTraderApi
{
	/// <summary>
	/// Trader callbacks the bridge hands to managed code; the trade API implements them.
	/// </summary>
	public interface CCLRHSInsTraderSpi
	{
		/// <summary>
		/// Takes no arguments, so an implementation learns nothing from the call beyond the fact of
		/// the event; any context it needs must already be held in its own fields.
		/// </summary>
		void OnFrontConnected();
		/// <summary>
		/// The reason arrives as a plain int with no enum declared in this contract, so
		/// implementations that branch on it compare raw integer values.
		/// </summary>
		void OnFrontDisconnected(int nReason);
		/// <summary>
		/// First of the OnRsp handlers; from here through OnRspTransfer every signature ends with
		/// the same pRspInfo, nRequestID and bIsLast parameters, so matching a reply to the request
		/// that caused it can be written once and reused across all of them.
		/// </summary>
		void OnRspAuthenticate(CSHSInsRspAuthenticateField pRspAuthenticate, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspBillConfirm(CSHSInsRspBillConfirmField pRspBillConfirm, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspCombActionInsert(CSHSInsRspCombActionInsertField pRspCombActionInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspConditionAction(CSHSInsRspConditionActionField pRspConditionAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspConditionInsert(CSHSInsRspConditionInsertField pRspConditionInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspConditionStatusAction(CSHSInsRspConditionStatusActionField pRspConditionStatusAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspExerciseOrderAction(CSHSInsRspExerciseOrderActionField pRspExerciseOrderAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspExerciseOrderInsert(CSHSInsRspExerciseOrderInsertField pRspExerciseOrderInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspForQuoteInsert(CSHSInsRspForQuoteInsertField pRspForQuoteInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspFundTrans(CSHSInsRspFundTransField pRspFundTrans, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspLockInsert(CSHSInsRspLockInsertField pRspLockInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// Operator login and logout replies share the common OnRsp tail, so a request id issued
		/// for either can be tracked with the same bookkeeping as any other request.
		/// </summary>
		void OnRspOperLogin(CSHSInsRspOperLoginField pRspOperLogin, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspOperLogout(CSHSInsRspOperLogoutField pRspOperLogout, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// Like every OnRsp handler, this returns void, so an implementation cannot report success
		/// or failure back through the call; outcomes must be recorded in the implementer's own
		/// state.
		/// </summary>
		void OnRspOperPasswordUpdate(CSHSInsRspOperPasswordUpdateField pRspOperPasswordUpdate, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspOptQuoteAction(CSHSInsRspOptQuoteActionField pRspOptQuoteAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspOptQuoteInsert(CSHSInsRspOptQuoteInsertField pRspOptQuoteInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspOptionSelfCloseAction(CSHSInsRspOptionSelfCloseActionField pRspOptionSelfCloseAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspOptionSelfCloseInsert(CSHSInsRspOptionSelfCloseInsertField pRspOptionSelfCloseInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspOrderAction(CSHSInsRspOrderActionField pRspOrderAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspOrderInsert(CSHSInsRspOrderInsertField pRspOrderInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryAccount(CSHSInsRspQryAccountField pRspQryAccount, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryBillContent(CSHSInsRspQryBillContentField pRspQryBillContent, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryCFMMCTradingAccountKey(CSHSInsRspQryCFMMCTradingAccountKeyField pRspQryCFMMCTradingAccountKey, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// Unlike most query handlers here, whose payload type carries an Rsp prefix, this one
		/// takes a plain CSHSIns...Field type, as do several later query handlers; some of those
		/// plain types are also the payload of an OnRtn handler.
		/// </summary>
		void OnRspQryClientNotice(CSHSInsClientNoticeField pClientNotice, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// CSHSInsCombActionField is also the argument of OnRtnCombAction, so one routine can
		/// handle both a queried record and a pushed one.
		/// </summary>
		void OnRspQryCombAction(CSHSInsCombActionField pCombAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryCombActionInstrument(CSHSInsRspQryCombActionInstrumentField pRspQryCombActionInstrument, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryCombActionPosition(CSHSInsRspQryCombActionPositionField pRspQryCombActionPosition, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryCombVolume(CSHSInsRspQryCombVolumeField pRspQryCombVolume, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryCommission(CSHSInsRspQryCommissionField pRspQryCommission, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// CSHSInsConditionField appears only here in this contract, so condition records reach an
		/// implementation through query replies and never through an OnRtn handler.
		/// </summary>
		void OnRspQryCondition(CSHSInsConditionField pCondition, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryCoveredShort(CSHSInsRspQryCoveredShortField pRspQryCoveredShort, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// Two market data queries exist with different payload types: CSHSInsDepthMarketDataField
		/// here and CSHSInsRspQrySecuDepthMarketField for OnRspQrySecuDepthMarket, so code reading
		/// market data must handle both shapes.
		/// </summary>
		void OnRspQryDepthMarketData(CSHSInsDepthMarketDataField pDepthMarketData, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryExchange(CSHSInsRspQryExchangeField pRspQryExchange, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryExchangeRate(CSHSInsRspQryExchangeRateField pRspQryExchangeRate, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryExchangeTime(CSHSInsRspQryExchangeTimeField pRspQryExchangeTime, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// CSHSInsExerciseField is shared with OnRtnExercise, letting one routine process exercise
		/// records from either path.
		/// </summary>
		void OnRspQryExercise(CSHSInsExerciseField pExercise, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryExerciseAssign(CSHSInsRspQryExerciseAssignField pRspQryExerciseAssign, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryFundFlow(CSHSInsRspQryFundFlowField pRspQryFundFlow, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryHisCombAction(CSHSInsRspQryHisCombActionField pRspQryHisCombAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryHisDeliver(CSHSInsRspQryHisDeliverField pRspQryHisDeliver, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryHisExercise(CSHSInsRspQryHisExerciseField pRspQryHisExercise, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryHisLock(CSHSInsRspQryHisLockField pRspQryHisLock, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryHisOrder(CSHSInsRspQryHisOrderField pRspQryHisOrder, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryHisTrade(CSHSInsRspQryHisTradeField pRspQryHisTrade, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryHisTransfer(CSHSInsRspQryHisTransferField pRspQryHisTransfer, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryInstrument(CSHSInsRspQryInstrumentField pRspQryInstrument, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryInstrumentStatus(CSHSInsInstrumentStatusField pInstrumentStatus, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryInvestorInfo(CSHSInsRspQryInvestorInfoField pRspQryInvestorInfo, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryInvestorPosition(CSHSInsRspQryInvestorPositionField pRspQryInvestorPosition, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryInvestorPositionCombine(CSHSInsRspQryInvestorPositionCombineField pRspQryInvestorPositionCombine, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryInvestorPositionDetail(CSHSInsRspQryInvestorPositionDetailField pRspQryInvestorPositionDetail, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// CSHSInsLockField is not shared with any OnRtn handler, while the lock insert reply takes
		/// a distinct CSHSInsRspLockInsertField type.
		/// </summary>
		void OnRspQryLock(CSHSInsLockField pLock, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryMargin(CSHSInsRspQryMarginField pRspQryMargin, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryOptOffsetResult(CSHSInsRspQryOptOffsetResultField pRspQryOptOffsetResult, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryOptQuote(CSHSInsOptQuoteField pOptQuote, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryOptUnderly(CSHSInsRspQryOptUnderlyField pRspQryOptUnderly, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryOptionSelfClose(CSHSInsOptionSelfCloseField pOptionSelfClose, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// CSHSInsOrderField is shared with OnRtnOrder, so order records from a query and from a
		/// push have the same shape and can go through one handler.
		/// </summary>
		void OnRspQryOrder(CSHSInsOrderField pOrder, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryProductCombi(CSHSInsRspQryProductCombiField pRspQryProductCombi, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryQuote(CSHSInsQuoteField pQuote, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryRiskSettleInvstPosition(CSHSInsRspQryRiskSettleInvstPositionField pRspQryRiskSettleInvstPosition, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryRiskSettleProductStatus(CSHSInsRspQryRiskSettleProductStatusField pRspQryRiskSettleProductStatus, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQrySecuDepthMarket(CSHSInsRspQrySecuDepthMarketField pRspQrySecuDepthMarket, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// Stop loss records use CSHSInsStopLossField here, while the insert, action and status
		/// action replies each take their own Rsp-prefixed type.
		/// </summary>
		void OnRspQryStopLoss(CSHSInsStopLossField pStopLoss, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// CSHSInsTradeField is shared with OnRtnTrade, so trade records from a query and from a
		/// push can go through one handler.
		/// </summary>
		void OnRspQryTrade(CSHSInsTradeField pTrade, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryTradingAccount(CSHSInsRspQryTradingAccountField pRspQryTradingAccount, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryTradingAccountRisk(CSHSInsTradingAccountRiskField pTradingAccountRisk, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQryTransfer(CSHSInsTransferField pTransfer, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// This handler and the four after it spell the prefix OnRspQuery, not OnRspQry, so code
		/// that selects handlers by name pattern must match both spellings.
		/// </summary>
		void OnRspQueryBankAccount(CSHSInsRspQueryBankAccountField pRspQueryBankAccount, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQueryBankBalance(CSHSInsRspQueryBankBalanceField pRspQueryBankBalance, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQueryExerciseVolume(CSHSInsRspQueryExerciseVolumeField pRspQueryExerciseVolume, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQueryLockVolume(CSHSInsRspQueryLockVolumeField pRspQueryLockVolume, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQueryMaxOrderVolume(CSHSInsRspQueryMaxOrderVolumeField pRspQueryMaxOrderVolume, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQuoteAction(CSHSInsRspQuoteActionField pRspQuoteAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspQuoteInsert(CSHSInsRspQuoteInsertField pRspQuoteInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspStopLossAction(CSHSInsRspStopLossActionField pRspStopLossAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspStopLossInsert(CSHSInsRspStopLossInsertField pRspStopLossInsert, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspStopLossStatusAction(CSHSInsRspStopLossStatusActionField pRspStopLossStatusAction, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// Still uses the shared OnRsp tail, so it is matched to its request by nRequestID like
		/// every other reply.
		/// </summary>
		void OnRspSubmitUserSystemInfo(CSHSInsRspSubmitUserSystemInfoField pRspSubmitUserSystemInfo, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		void OnRspTransfer(CSHSInsRspTransferField pRspTransfer, CSHSInsRspInfoField pRspInfo, int nRequestID, bool bIsLast);
		/// <summary>
		/// First of the four OnRtn handlers: with no pRspInfo, request id or bIsLast, a call cannot
		/// be tied to a request through its signature, so an implementation identifies records from
		/// the payload alone.
		/// </summary>
		void OnRtnCombAction(CSHSInsCombActionField pCombAction);
		void OnRtnExercise(CSHSInsExerciseField pExercise);
		/// <summary>
		/// Receives the same CSHSInsOrderField type as OnRspQryOrder; an implementation that keeps
		/// an order table can update it from either handler.
		/// </summary>
		void OnRtnOrder(CSHSInsOrderField pOrder);
		/// <summary>
		/// Receives the same CSHSInsTradeField type as OnRspQryTrade, so trade records from both
		/// handlers can be merged into one collection without conversion.
		/// </summary>
		void OnRtnTrade(CSHSInsTradeField pTrade);
	}
}
