/*
 * Declares the callbacks an implementer supplies to receive events from a trading interface:
 * connection changes, replies to requests and unsolicited notices. The reply callbacks share one
 * shape: a result record, a CSHSRspInfoField, an Int32 request number and a one-byte Boolean
 * bIsLast. The OnRtn callbacks and OnErrRtnOrderAction instead take a single record and no request
 * number. Several record types serve both a query reply and a matching notice, so one handler can
 * process both paths. The interface holds no state and sets no call order; any ordering comes from
 * whoever invokes it.
 */
using System;
using System.Runtime.InteropServices;

namespace OBVITIX
{
    ///
    /// 交易接口回调接口
    ///
    public interface CSHSTradeSpi
    {
        /// <summary>
        /// The only callback with no parameters, so an implementation learns nothing here beyond
        /// the fact that the event occurred.
        /// </summary>
        void OnFrontConnected();

        /// <summary>
        /// nResult is a plain Int32 whose codes are not defined in this interface, so an
        /// implementation can only log or pass it on without further lookup elsewhere.
        /// </summary>
        void OnFrontDisconnected( Int32 nResult);

        /// <summary>
        /// Like every reply callback through OnRspQryClientNotice, bIsLast carries
        /// UnmanagedType.U1, which makes the interop marshaller treat the Boolean as a single byte
        /// instead of the default four-byte Win32 BOOL. Keep the attribute when editing any of
        /// these signatures, since dropping it changes the marshalled size.
        /// </summary>
        void OnRspAuthenticate( CSHSRspAuthenticateField mRspAuthenticate, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspUserLogin( CSHSRspUserLoginField mRspUserLogin, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspUserPasswordUpdate( CSHSRspUserPasswordUpdateField mRspUserPasswordUpdate, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        /// <summary>
        /// This callback, OnRspErrorExerciseOrderInsert, OnRspErrorLockInsert and
        /// OnRspErrorCombActionInsert take the same four-parameter shape as the other replies; only
        /// the name sets them apart.
        /// </summary>
        void OnRspErrorOrderInsert( CSHSRspOrderInsertField mRspOrderInsert, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspOrderAction( CSHSRspOrderActionField mRspOrderAction, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspErrorExerciseOrderInsert( CSHSRspExerciseOrderInsertField mRspExerciseOrderInsert, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspExerciseOrderAction( CSHSRspExerciseOrderActionField mRspExerciseOrderAction, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspErrorLockInsert( CSHSRspLockInsertField mRspExerciseOrderAction, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspForQuoteInsert( CSHSRspForQuoteInsertField mRspForQuoteInsert, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspErrorCombActionInsert(CSHSRspCombActionInsertField mRspCombActionInsert, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQueryMaxOrderVolume(CSHSRspQueryMaxOrderVolumeField mRspQueryMaxOrderVolume, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryLockVolume(CSHSRspQryLockVolumeField mRspQryLockVolume, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQueryExerciseVolume(CSHSRspQueryExerciseVolumeField mRspQueryExerciseVolume, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryPosition(CSHSRspQryPositionField mRspQryPosition, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryTradingAccount(CSHSRspQryTradingAccountField mRspQryTradingAccount, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        /// <summary>
        /// Receives CSHSOrderField, the same type OnRtnOrder gets, rather than a dedicated CSHSRsp
        /// record as most other queries use. OnRspQryTrade, OnRspQryExercise, OnRspQryLock and
        /// OnRspQryCombAction likewise share their record type with the matching OnRtn callback.
        /// </summary>
        void OnRspQryOrder( CSHSOrderField mRspQryOrder, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryTrade(CSHSTradeField mRspQryTrade, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryExercise(CSHSExerciseField mRspQryExercise, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryLock(CSHSLockField mRspQryLock, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryCombAction( CSHSCombActionField mRspQryCombAction, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryCombVolume(CSHSRspQryCombVolumeField mRspQryCombVolume, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryPositionCombineDetail(CSHSRspQryPositionCombineDetailField mRspQryPositionCombineDetail, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryInstrument(CSHSRspQryInstrumentField mRspQryInstrument, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryCoveredShort( CSHSRspQryCoveredShortField mRspQryCoveredShort, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryExerciseAssign(CSHSRspQryExerciseAssignField mRspQryExerciseAssign, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspTransfer(CSHSRspTransferField mRspTransfer, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryTransfer(CSHSRspQryTransferField mRspQryTransfer, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQueryBankBalance( CSHSRspQueryBankBalanceField mRspQueryBankBalance, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQueryBankAccount(CSHSRspQueryBankAccountField mRspQueryBankAccount, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        /// <summary>
        /// Parameter names here use a p prefix where most others use m; the types and order are the
        /// same as in the neighbouring replies.
        /// </summary>
        void OnRspFundTransfer(CSHSRspFundTransferField pRspFundTransfer, CSHSRspInfoField pRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQueryBillContent(CSHSRspQueryBillContentField mRspQueryBillContent, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspBillConfirm(CSHSRspBillConfirmField mRspBillConfirm, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryMargin(CSHSRspQryMarginField mRspQryMargin, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryCommission(CSHSRspQryCommissionField mRspQryCommission, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryPositionDetail(CSHSRspQryPositionDetailField mRspQryPositionDetail, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQryExchangeRate(CSHSRspQryExchangeRateField mRspQryExchangeRate, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        void OnRspQrySysConfig(CSHSRspQrySysConfigField mRspQrySysConfig, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        /// <summary>
        /// Uses CSHSDepthMarketDataField rather than a CSHSRsp-prefixed record, so its handler
        /// works with a type that other callbacks in this interface do not receive.
        /// </summary>
        void OnRspQryDepthMarketData(CSHSDepthMarketDataField mRspQryDepthMarketData, CSHSRspInfoField mRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        /// <summary>
        /// Shares CSHSClientNoticeField with OnRtnClientNotice, so a notice can arrive either as a
        /// query reply with request number and bIsLast, or pushed on its own.
        /// </summary>
        void OnRspQryClientNotice(CSHSClientNoticeField pRspQryClientNotice, CSHSRspInfoField pRspInfo, Int32 nRequestID, [MarshalAs(UnmanagedType.U1)]Boolean bIsLast);

        /// <summary>
        /// From here to the end, each callback takes one record with neither request number nor
        /// bIsLast, so nothing in these signatures ties a notice to an earlier request.
        /// </summary>
        void OnRtnTrade(CSHSTradeField mRtnTrade);

        void OnRtnOrder(CSHSOrderField mRtnOrder);

        void OnRtnExercise(CSHSExerciseField mRtnExercise);

        void OnRtnCombAction(CSHSCombActionField mRtnCombAction);

        void OnRtnLock(CSHSLockField mRtnLock);

        /// <summary>
        /// Takes CSHSOrderActionField, a different type from the CSHSRspOrderActionField passed to
        /// OnRspOrderAction, so handlers for the two cannot share a parameter type.
        /// </summary>
        void OnErrRtnOrderAction(CSHSOrderActionField mErrRtnOrderAction);

        void OnRtnClientNotice(CSHSClientNoticeField pRtnClientNotice);
    }
}
