/*
 * Bridges native trader callbacks to a managed SPI object. Each CCLRHSInsTraderSpi_impl_On… method
 * reads a native response structure at fixed byte offsets and copies it into a new managed field
 * object. It then calls the matching method on whatever GetSpi returns for the slot four bytes
 * into the impl object, passing nRequestID and bIsLast along unchanged. The GcRoot methods manage
 * a GCHandle kept in an ab slot, in a fixed order: Alloc creates an empty handle, Assign sets its
 * target, GetTarget reads it and Free releases it. The CHSInsTraderSpi_On… callbacks have empty
 * bodies and forward nothing.
 */
using System;
using CLRHSInsTraderApi;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;


    unsafe partial class Module1
    {

        /// <summary>
        /// The body is empty, so this stop-loss response is received and dropped. The same holds
        /// for every CHSInsTraderSpi_ callback down to OnRtnStopLoss: none of their structures is
        /// read or passed to a managed object.
        /// </summary>
        internal static unsafe void CHSInsTraderSpi_OnRspStopLossInsert(CHSInsTraderSpi *p, CHSInsRspStopLossInsertField *pRspStopLossInsert, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRspStopLossStatusAction(CHSInsTraderSpi *p, CHSInsRspStopLossStatusActionField *pRspStopLossStatusAction, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRspStopLossAction(CHSInsTraderSpi *p, CHSInsRspStopLossActionField *pRspStopLossAction, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRspQryStopLoss(CHSInsTraderSpi *p, CHSInsStopLossField *pStopLoss, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRspQryRiskSettleInvstPosition(CHSInsTraderSpi *p, CHSInsRspQryRiskSettleInvstPositionField *pRspQryRiskSettleInvstPosition, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRspQryRiskSettleProductStatus(CHSInsTraderSpi *p, CHSInsRspQryRiskSettleProductStatusField *pRspQryRiskSettleProductStatus, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
        }

	    /// <summary>
	    /// Push notifications in the OnRtn… form take only the SPI pointer and one structure, with
	    /// no info block, request ID or bIsLast flag. Like the responses above, they are discarded
	    /// here.
	    /// </summary>
	    internal static unsafe void CHSInsTraderSpi_OnRtnOrder(CHSInsTraderSpi *p, CHSInsOrderField *pOrder)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnTrade(CHSInsTraderSpi *p, CHSInsTradeField *pTrade)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnExercise(CHSInsTraderSpi *p, CHSInsExerciseField *pExercise)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnCombAction(CHSInsTraderSpi *p, CHSInsCombActionField *pCombAction)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnLock(CHSInsTraderSpi *p, CHSInsLockField *pLock)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnInstrumentStatus(CHSInsTraderSpi *p, CHSInsInstrumentStatusField *pInstrumentStatus)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnTransfer(CHSInsTraderSpi *p, CHSInsTransferField *pTransfer)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnOptionSelfClose(CHSInsTraderSpi *p, CHSInsOptionSelfCloseField *pOptionSelfClose)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnQuote(CHSInsTraderSpi *p, CHSInsQuoteField *pQuote)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnClientNotice(CHSInsTraderSpi *p, CHSInsClientNoticeField *pClientNotice)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnTradingAccountRisk(CHSInsTraderSpi *p, CHSInsTradingAccountRiskField *pTradingAccountRisk)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnOptQuote(CHSInsTraderSpi *p, CHSInsOptQuoteField *pOptQuote)
        {
        }

	    /// <summary>
	    /// The error return for a quote action is dropped in the same way as the push notifications
	    /// around it.
	    /// </summary>
	    internal static unsafe void CHSInsTraderSpi_OnErrRtnOptQuoteAction(CHSInsTraderSpi *p, CHSInsErrOptQuoteActionField *pErrOptQuoteAction)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnCondition(CHSInsTraderSpi *p, CHSInsConditionField *pCondition)
        {
        }

	    internal static unsafe void CHSInsTraderSpi_OnRtnStopLoss(CHSInsTraderSpi *p, CHSInsStopLossField *pStopLoss)
        {
        }

        /// <summary>
        /// Runs DestructSpiImpl and frees the memory only when bit 0 of flags is set. For example,
        /// flags 1 destructs and deletes, while flags 0 or 2 only destructs. p is returned in both
        /// cases.
        /// </summary>
        internal static unsafe void* CCLRHSInsTraderSpi_impl_ScalarDeletingDestructor(CCLRHSInsTraderSpi_impl* p, uint flags)
        {
            // Destruction must come before delete, because running it afterwards would touch
            // memory that delete has already released.
            DestructSpiImpl(p);
	        if ((flags & 1) != 0) {
		        delete(p);
	        }
	        return p;
        }

        /// <summary>
        /// Reads the handle value stored as a 32-bit integer at p, converts it back to a GCHandle
        /// and casts the target to CCLRHSInsTraderSpi. A handle still holding null, as right after
        /// GcRootAlloc, yields null. A target of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        [SecuritySafeCritical()]
        internal static unsafe CCLRHSInsTraderSpi GcRootGetTarget(ab* p)
        {
            IntPtr handle = new IntPtr(*((int *)p));
            // Converting a zero value to GCHandle throws InvalidOperationException, so calling
            // this after GcRootFree has zeroed the slot fails here rather than reaching a released
            // handle.
            GCHandle gchHandle = (GCHandle)handle;
	        return ((CCLRHSInsTraderSpi)(gchHandle.Target));
        }

        /// <summary>
        /// Changes the target of the handle already in the slot instead of allocating a new one, so
        /// GcRootAlloc must have run first. The slot itself is not written, and the same p is
        /// returned so the call can be chained.
        /// </summary>
        [DebuggerStepThrough()]
        [SecurityCritical()]
        internal static unsafe ab* GcRootAssign(ab* p, CCLRHSInsTraderSpi t)
        {
            IntPtr handle = new IntPtr(*((int *)p));
            GCHandle gchHandle = (GCHandle)handle;
	        // Setting Target keeps t reachable through the handle until GcRootFree runs or another
	        // object is assigned.
	        gchHandle.Target = t;
	        return p;
        }

        /// <summary>
        /// Releases the handle, after which the managed object it held can be collected if nothing
        /// else refers to it. The slot is then zeroed.
        /// </summary>
        [SecurityCritical(), DebuggerStepThrough()]
        internal static unsafe void GcRootFree(ab* p)
        {
            IntPtr handle = new IntPtr(*((int *)p));
            GCHandle gchHandle = (GCHandle)handle;
	        // Zeroing the slot right after Free means a later GcRootGetTarget, GcRootAssign or
	        // second GcRootFree sees a zero handle and throws, instead of acting on a released
	        // one.
	        gchHandle.Free();
	        *((int *)p) = 0;
        }

        /// <summary>
        /// Allocates a normal GCHandle with no target and writes it into the slot at p.
        /// GcRootAssign fills in the target later, and until then GcRootGetTarget returns null.
        /// </summary>
        [DebuggerStepThrough()]
        [SecuritySafeCritical()]
        internal static unsafe ab* GcRootAlloc(ab* p)
        {
            IntPtr handle = (IntPtr)GCHandle.Alloc(null);
	        *((System.IntPtr*)p) = handle;
	        return p;
        }

        /// <summary>
        /// The impl pointer is advanced by four bytes to reach its ab slot, and GetSpi's result
        /// receives the call. Every forwarding method below uses the same offset, so it must match
        /// the impl object's layout.
        /// </summary>
        internal static unsafe void CCLRHSInsTraderSpi_impl_OnFrontConnected(CCLRHSInsTraderSpi_impl* p)
        {
            GetSpi(((ab*)(((byte*)p) + 4))).OnFrontConnected();
        }

        /// <summary>
        /// nReason is passed to the managed side unchanged.
        /// </summary>
        internal static unsafe void CCLRHSInsTraderSpi_impl_OnFrontDisconnected(CCLRHSInsTraderSpi_impl *p, int nReason)
        {
            GetSpi(((ab*)(((byte *)p) + 4))).OnFrontDisconnected(nReason);
        }

        /// <summary>
        /// Either native pointer may be null. The matching managed argument then stays null, so
        /// managed handlers have to check both arguments before using them.
        /// </summary>
        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspAuthenticate(CCLRHSInsTraderSpi_impl *p, CHSInsRspAuthenticateField *pRspAuthenticate, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        // ErrorID is the int at byte 0, and ErrorMsg is the string that starts right after it
	        // at byte 4. Every response method below repeats the same two reads.
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
                pRspInfo2.ErrorID = *((int *)pRspInfo);
                pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            // The offsets must match the native structure byte for byte. BrokerID starts at 0 and
            // OperatorID at 12, which leaves BrokerID bytes 0 to 11. OperatorID then runs to 30,
            // UserApplicationInfo spans 31 to 62 and AppID spans 63 to 94.
            CSHSInsRspAuthenticateField pRspAuthenticate2 = null;
	        if (pRspAuthenticate != null)
            {
		        pRspAuthenticate2 = new CSHSInsRspAuthenticateField();
		        pRspAuthenticate2.BrokerID = CCLRTools.PtrCharToString(((sbyte *)pRspAuthenticate));
		        pRspAuthenticate2.OperatorID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspAuthenticate) + 12)));
                pRspAuthenticate2.UserApplicationInfo = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspAuthenticate) + 31)));
		        pRspAuthenticate2.AppID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspAuthenticate) + 63)));
		        // AppIDType and SystemType are single bytes, copied as sbyte values rather than
		        // converted to strings. They sit at 95 and 96, directly after AppID's region.
		        pRspAuthenticate2.AppIDType = *(((sbyte *)(((byte *)pRspAuthenticate) + 95)));
		        pRspAuthenticate2.SystemType = *(((sbyte *)(((byte *)pRspAuthenticate) + 96)));
	        }
            // nRequestID and bIsLast are forwarded exactly as received, along with the two
            // converted objects.
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspAuthenticate(pRspAuthenticate2, pRspInfo2, nRequestID, bIsLast);
        }

        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspSubmitUserSystemInfo(CCLRHSInsTraderSpi_impl *p, CHSInsRspSubmitUserSystemInfoField *pRspSubmitUserSystemInfo, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
		        pRspInfo2.ErrorID = *((int *)pRspInfo);
		        pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            CSHSInsRspSubmitUserSystemInfoField pRspSubmitUserSystemInfo2 = null;
	        if (pRspSubmitUserSystemInfo != null)
            {
		        // No fields are copied, so the managed handler gets a new object with default
		        // values when the native pointer is non-null, and null when it is null.
		        pRspSubmitUserSystemInfo2 = new CSHSInsRspSubmitUserSystemInfoField();
	        }
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspSubmitUserSystemInfo(pRspSubmitUserSystemInfo2, pRspInfo2, nRequestID, bIsLast);
        }

        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspOperLogin(CCLRHSInsTraderSpi_impl *p, CHSInsRspOperLoginField *pRspOperLogin, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
		        pRspInfo2.ErrorID = *((int *)pRspInfo);
		        pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            CSHSInsRspOperLoginField pRspOperLogin2 = null;
	        if (pRspOperLogin != null)
            {
		        pRspOperLogin2 = new CSHSInsRspOperLoginField();
		        pRspOperLogin2.BrokerID = CCLRTools.PtrCharToString(((sbyte *)pRspOperLogin));
		        // BranchID is an int at 12, so BrokerID occupies bytes 0 to 11 and OperatorID
		        // starts at 16, just after BranchID's four bytes.
		        pRspOperLogin2.BranchID = *((int *)(((byte *)pRspOperLogin) + 12));
		        pRspOperLogin2.OperatorID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOperLogin) + 16)));
		        pRspOperLogin2.UserName = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOperLogin) + 35)));
		        // TradingDay and PreTradingDay are ints at 164 and 168, which leaves UserName the
		        // 129 bytes from 35 to 163.
		        pRspOperLogin2.TradingDay = *((int *)(((byte *)pRspOperLogin) + 164));
		        pRspOperLogin2.PreTradingDay = *((int *)(((byte *)pRspOperLogin) + 168));
		        pRspOperLogin2.BillConfirmFlag = *(((sbyte *)(((byte *)pRspOperLogin) + 172)));
		        // FrontID sits at 176 rather than 173. After the one-byte BillConfirmFlag at 172,
		        // 173 rounded up to a multiple of 4 is 176, matching int alignment. SessionID
		        // follows at 180.
		        pRspOperLogin2.FrontID = *((int *)(((byte *)pRspOperLogin) + 176));
        		pRspOperLogin2.SessionID = *((int *)(((byte *)pRspOperLogin) + 180));
		        // MaxOrderRef spans 184 to 216, so UserApplicationType is the single byte at 217
		        // and UserApplicationInfo starts at 218.
		        pRspOperLogin2.MaxOrderRef = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOperLogin) + 184)));
		        pRspOperLogin2.UserApplicationType = *(((sbyte *)(((byte *)pRspOperLogin) + 217)));
		        pRspOperLogin2.UserApplicationInfo = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOperLogin) + 218)));
		        pRspOperLogin2.RiskLevel = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOperLogin) + 250)));
		        pRspOperLogin2.LastMacAddress = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOperLogin) + 254)));
		        pRspOperLogin2.LastIPAddress = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOperLogin) + 286)));
		        // LastLoginTime is an int at 352. LastIPAddress before it starts at 286, leaving
		        // it 66 bytes.
		        pRspOperLogin2.LastLoginTime = *((int *)(((byte *)pRspOperLogin) + 352));
		        pRspOperLogin2.PasswordRiskType = *(((sbyte *)(((byte *)pRspOperLogin) + 356)));
		        // UserID is the last field read, at 357, right after the one-byte PasswordRiskType
		        // at 356.
		        pRspOperLogin2.UserID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOperLogin) + 357)));
	        }
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspOperLogin(pRspOperLogin2, pRspInfo2, nRequestID, bIsLast);
        }

        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspOperLogout(CCLRHSInsTraderSpi_impl *p, CHSInsRspOperLogoutField *pRspOperLogout, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
		        pRspInfo2.ErrorID = *((int *)pRspInfo);
		        pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            CSHSInsRspOperLogoutField pRspOperLogout2 = null;
	        if (pRspOperLogout != null)
            {
		        // As with OnRspSubmitUserSystemInfo, only an empty object with default values is
		        // created here.
		        pRspOperLogout2 = new CSHSInsRspOperLogoutField();
	        }
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspOperLogout(pRspOperLogout2, pRspInfo2, nRequestID, bIsLast);
        }

        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspOperPasswordUpdate(CCLRHSInsTraderSpi_impl *p, CHSInsRspOperPasswordUpdateField *pRspOperPasswordUpdate, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
		        pRspInfo2.ErrorID = *((int *)pRspInfo);
		        pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            CSHSInsRspOperPasswordUpdateField pRspOperPasswordUpdate2 = null;
	        if (pRspOperPasswordUpdate != null)
            {
		        pRspOperPasswordUpdate2 = new CSHSInsRspOperPasswordUpdateField();
		        pRspOperPasswordUpdate2.BrokerID = CCLRTools.PtrCharToString(((sbyte *)pRspOperPasswordUpdate));
		        pRspOperPasswordUpdate2.OperatorID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOperPasswordUpdate) + 12)));
		        // Password and NewPassword each take 16 bytes, from 31 and from 47, and
		        // PasswordType is the byte at 63.
		        pRspOperPasswordUpdate2.Password = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOperPasswordUpdate) + 31)));
		        pRspOperPasswordUpdate2.NewPassword = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOperPasswordUpdate) + 47)));
		        pRspOperPasswordUpdate2.PasswordType = *(((sbyte *)(((byte *)pRspOperPasswordUpdate) + 63)));
	        }
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspOperPasswordUpdate(pRspOperPasswordUpdate2, pRspInfo2, nRequestID, bIsLast);
        }

        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspQryAccount(CCLRHSInsTraderSpi_impl *p, CHSInsRspQryAccountField *pRspQryAccount, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
		        pRspInfo2.ErrorID = *((int *)pRspInfo);
		        pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            CSHSInsRspQryAccountField pRspQryAccount2 = null;
	        if (pRspQryAccount != null)
            {
		        pRspQryAccount2 = new CSHSInsRspQryAccountField();
		        // Unlike most structures here, this one begins with an int, BranchID, so AccountID
		        // starts at byte 4.
		        pRspQryAccount2.BranchID = *((int *)pRspQryAccount);
		        pRspQryAccount2.AccountID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspQryAccount) + 4)));
                pRspQryAccount2.UserName = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspQryAccount) + 23)));
		        // AssetProperty is the single byte at 151, after UserName's region from 23 to 150.
		        pRspQryAccount2.AssetProperty = *(((sbyte *)(((byte *)pRspQryAccount) + 151)));
	        }
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspQryAccount(pRspQryAccount2, pRspInfo2, nRequestID, bIsLast);
        }

        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspQryBillContent(CCLRHSInsTraderSpi_impl *p, CHSInsRspQryBillContentField *pRspQryBillContent, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
		        pRspInfo2.ErrorID = *((int *)pRspInfo);
		        pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            CSHSInsRspQryBillContentField pRspQryBillContent2 = null;
	        if (pRspQryBillContent != null)
            {
		        pRspQryBillContent2 = new CSHSInsRspQryBillContentField();
		        pRspQryBillContent2.AccountID = CCLRTools.PtrCharToString(((sbyte *)pRspQryBillContent));
		        // BillContent starts at 19, right after AccountID's region of bytes 0 to 18. The
		        // same AccountID width recurs in the account-keyed structures below.
		        pRspQryBillContent2.BillContent = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspQryBillContent) + 19)));
	        }
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspQryBillContent(pRspQryBillContent2, pRspInfo2, nRequestID, bIsLast);
        }

        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspBillConfirm(CCLRHSInsTraderSpi_impl *p, CHSInsRspBillConfirmField *pRspBillConfirm, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
		        pRspInfo2.ErrorID = *((int *)pRspInfo);
		        pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            CSHSInsRspBillConfirmField pRspBillConfirm2 = null;
	        if (pRspBillConfirm != null)
            {
		        pRspBillConfirm2 = new CSHSInsRspBillConfirmField();
		        pRspBillConfirm2.AccountID = CCLRTools.PtrCharToString(((sbyte *)pRspBillConfirm));
		        pRspBillConfirm2.BillConfirmStatus = *(((sbyte *)(((byte *)pRspBillConfirm) + 19)));
		        // ConfirmDate and ConfirmTime are ints at 20 and 24. They follow the status byte
		        // at 19, and 20 is the first multiple of 4 after it.
		        pRspBillConfirm2.ConfirmDate = *((int *)(((byte *)pRspBillConfirm) + 20));
		        pRspBillConfirm2.ConfirmTime = *((int *)(((byte *)pRspBillConfirm) + 24));
	        }
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspBillConfirm(pRspBillConfirm2, pRspInfo2, nRequestID, bIsLast);
        }

        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspQryCFMMCTradingAccountKey(CCLRHSInsTraderSpi_impl *p, CHSInsRspQryCFMMCTradingAccountKeyField *pRspQryCFMMCTradingAccountKey, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
		        pRspInfo2.ErrorID = *((int *)pRspInfo);
		        pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            CSHSInsRspQryCFMMCTradingAccountKeyField pRspQryCFMMCTradingAccountKey2 = null;
	        if (pRspQryCFMMCTradingAccountKey != null)
            {
		        pRspQryCFMMCTradingAccountKey2 = new CSHSInsRspQryCFMMCTradingAccountKeyField();
		        pRspQryCFMMCTradingAccountKey2.BrokerID = CCLRTools.PtrCharToString(((sbyte *)pRspQryCFMMCTradingAccountKey));
		        pRspQryCFMMCTradingAccountKey2.AccountID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspQryCFMMCTradingAccountKey) + 12)));
		        pRspQryCFMMCTradingAccountKey2.ParticipantID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspQryCFMMCTradingAccountKey) + 31)));
		        // KeyID is an int at 48, so ParticipantID before it spans 31 to 47. CurrentKey is
		        // read as a string starting at 52, right after KeyID.
		        pRspQryCFMMCTradingAccountKey2.KeyID = *((int *)(((byte *)pRspQryCFMMCTradingAccountKey) + 48));
		        pRspQryCFMMCTradingAccountKey2.CurrentKey = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspQryCFMMCTradingAccountKey) + 52)));
	        }
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspQryCFMMCTradingAccountKey(pRspQryCFMMCTradingAccountKey2, pRspInfo2, nRequestID, bIsLast);
        }

        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspQueryMaxOrderVolume(CCLRHSInsTraderSpi_impl *p, CHSInsRspQueryMaxOrderVolumeField *pRspQueryMaxOrderVolume, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
		        pRspInfo2.ErrorID = *((int *)pRspInfo);
		        pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            CSHSInsRspQueryMaxOrderVolumeField pRspQueryMaxOrderVolume2 = null;
	        if (pRspQueryMaxOrderVolume != null)
            {
		        pRspQueryMaxOrderVolume2 = new CSHSInsRspQueryMaxOrderVolumeField();
		        pRspQueryMaxOrderVolume2.AccountID = CCLRTools.PtrCharToString(((sbyte *)pRspQueryMaxOrderVolume));
		        // MaxOrderVolume is an int at 20, not 19. AccountID's region ends at 18, and 19
		        // rounded up to a multiple of 4 gives 20. MaxOrderVolumeUnit follows at 24.
		        pRspQueryMaxOrderVolume2.MaxOrderVolume = *((int *)(((byte *)pRspQueryMaxOrderVolume) + 20));
		        pRspQueryMaxOrderVolume2.MaxOrderVolumeUnit = *((int *)(((byte *)pRspQueryMaxOrderVolume) + 24));
		        pRspQueryMaxOrderVolume2.ExchangeID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspQueryMaxOrderVolume) + 28)));
		        pRspQueryMaxOrderVolume2.InstrumentID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspQueryMaxOrderVolume) + 33)));
		        // OrderCommand is an int at 116, after InstrumentID's region that starts at 33.
		        pRspQueryMaxOrderVolume2.OrderCommand = *((int *)(((byte *)pRspQueryMaxOrderVolume) + 116));
		        pRspQueryMaxOrderVolume2.Direction = *(((sbyte *)(((byte *)pRspQueryMaxOrderVolume) + 120)));
		        pRspQueryMaxOrderVolume2.OffsetFlag = *(((sbyte *)(((byte *)pRspQueryMaxOrderVolume) + 121)));
		        pRspQueryMaxOrderVolume2.HedgeType = *(((sbyte *)(((byte *)pRspQueryMaxOrderVolume) + 122)));
		        // OrderPrice is a double at 128. The three flag bytes end at 122, and 123 rounded
		        // up to a multiple of 8 gives 128.
		        pRspQueryMaxOrderVolume2.OrderPrice = *((double *)(((byte *)pRspQueryMaxOrderVolume) + 128));
		        // CombPositionID starts at 136, directly after the eight bytes of OrderPrice.
		        pRspQueryMaxOrderVolume2.CombPositionID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspQueryMaxOrderVolume) + 136)));
	        }
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspQueryMaxOrderVolume(pRspQueryMaxOrderVolume2, pRspInfo2, nRequestID, bIsLast);
        }

        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspOrderInsert(CCLRHSInsTraderSpi_impl *p, CHSInsRspOrderInsertField *pRspOrderInsert, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
		        pRspInfo2.ErrorID = *((int *)pRspInfo);
		        pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            CSHSInsRspOrderInsertField pRspOrderInsert2 = null;
	        if (pRspOrderInsert != null)
            {
		        pRspOrderInsert2 = new CSHSInsRspOrderInsertField();
		        pRspOrderInsert2.AccountID = CCLRTools.PtrCharToString(((sbyte *)pRspOrderInsert));
		        // The string regions are contiguous: OrderSysID spans 19 to 50 and BrokerOrderID
		        // 51 to 83, and then SessionID is an int at 84.
		        pRspOrderInsert2.OrderSysID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderInsert) + 19)));
		        pRspOrderInsert2.BrokerOrderID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderInsert) + 51)));
		        pRspOrderInsert2.SessionID = *((int *)(((byte *)pRspOrderInsert) + 84));
		        pRspOrderInsert2.OrderRef = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderInsert) + 88)));
		        pRspOrderInsert2.InstrumentID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderInsert) + 121)));
        		pRspOrderInsert2.ExchangeID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderInsert) + 202)));
		        pRspOrderInsert2.Direction = *(((sbyte *)(((byte *)pRspOrderInsert) + 207)));
		        pRspOrderInsert2.OffsetFlag = *(((sbyte *)(((byte *)pRspOrderInsert) + 208)));
		        pRspOrderInsert2.HedgeType = *(((sbyte *)(((byte *)pRspOrderInsert) + 209)));
		        // OrderPrice is a double at 216. After HedgeType at 209, 210 rounded up to a
		        // multiple of 8 gives 216.
		        pRspOrderInsert2.OrderPrice = *((double *)(((byte *)pRspOrderInsert) + 216));
		        pRspOrderInsert2.OrderVolume = *((int *)(((byte *)pRspOrderInsert) + 224));
		        pRspOrderInsert2.OrderStatus = *(((sbyte *)(((byte *)pRspOrderInsert) + 228)));
		        pRspOrderInsert2.OrderCommand = *((int *)(((byte *)pRspOrderInsert) + 232));
		        pRspOrderInsert2.InsertTime = *((int *)(((byte *)pRspOrderInsert) + 236));
		        pRspOrderInsert2.MinVolume = *((int *)(((byte *)pRspOrderInsert) + 240));
		        // SpringPrice is a double at 248. MinVolume ends at 243, and 244 rounded up to a
		        // multiple of 8 gives 248.
		        pRspOrderInsert2.SpringPrice = *((double *)(((byte *)pRspOrderInsert) + 248));
		        pRspOrderInsert2.SwapOrderFlag = *(((sbyte *)(((byte *)pRspOrderInsert) + 256)));
		        // After the one-byte SwapOrderFlag at 256, the trailing IDs are strings starting
		        // at 257, 290, 322 and 354.
		        pRspOrderInsert2.CombPositionID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderInsert) + 257)));
		        pRspOrderInsert2.ExchangeAccountID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderInsert) + 290)));
		        pRspOrderInsert2.ProductAccountID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderInsert) + 322)));
		        pRspOrderInsert2.ProductCombiID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderInsert) + 354)));
	        }
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspOrderInsert(pRspOrderInsert2, pRspInfo2, nRequestID, bIsLast);
        }

        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspOrderAction(CCLRHSInsTraderSpi_impl *p, CHSInsRspOrderActionField *pRspOrderAction, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
		        pRspInfo2.ErrorID = *((int *)pRspInfo);
		        pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            CSHSInsRspOrderActionField pRspOrderAction2 = null;
	        if (pRspOrderAction != null)
            {
		        pRspOrderAction2 = new CSHSInsRspOrderActionField();
		        pRspOrderAction2.AccountID = CCLRTools.PtrCharToString(((sbyte *)pRspOrderAction));
		        // Here BrokerOrderID comes before OrderSysID, the reverse of the insert response,
		        // so offsets cannot be copied between these two structures.
		        pRspOrderAction2.BrokerOrderID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderAction) + 19)));
		        pRspOrderAction2.OrderSysID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderAction) + 51)));
		        pRspOrderAction2.ExchangeID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderAction) + 83)));
        		pRspOrderAction2.InstrumentID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderAction) + 88)));
		        // FrontID and SessionID are consecutive ints at 172 and 176, after InstrumentID's
		        // region that starts at 88.
		        pRspOrderAction2.FrontID = *((int *)(((byte *)pRspOrderAction) + 172));
		        pRspOrderAction2.SessionID = *((int *)(((byte *)pRspOrderAction) + 176));
		        pRspOrderAction2.OrderRef = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderAction) + 180)));
		        // OrderRef and OrderActionRef each take 33 bytes, from 180 and from 213, so the
		        // status byte lands at 246.
		        pRspOrderAction2.OrderActionRef = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspOrderAction) + 213)));
		        pRspOrderAction2.OrderStatus = *(((sbyte *)(((byte *)pRspOrderAction) + 246)));
		        // InsertTime is an int at 248. After OrderStatus at 246, 247 rounded up to a
		        // multiple of 4 gives 248.
		        pRspOrderAction2.InsertTime = *((int *)(((byte *)pRspOrderAction) + 248));
	        }
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspOrderAction(pRspOrderAction2, pRspInfo2, nRequestID, bIsLast);
        }

        internal static unsafe void CCLRHSInsTraderSpi_impl_OnRspQueryExerciseVolume(CCLRHSInsTraderSpi_impl *p, CHSInsRspQueryExerciseVolumeField *pRspQueryExerciseVolume, CHSInsRspInfoField *pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
        {
            CSHSInsRspInfoField pRspInfo2 = null;
	        if (pRspInfo != null)
            {
		        pRspInfo2 = new CSHSInsRspInfoField();
		        pRspInfo2.ErrorID = *((int *)pRspInfo);
		        pRspInfo2.ErrorMsg = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspInfo) + 4)));
	        }
            CSHSInsRspQueryExerciseVolumeField pRspQueryExerciseVolume2 = null;
	        if (pRspQueryExerciseVolume != null)
            {
		        pRspQueryExerciseVolume2 = new CSHSInsRspQueryExerciseVolumeField();
		        pRspQueryExerciseVolume2.AccountID = CCLRTools.PtrCharToString(((sbyte *)pRspQueryExerciseVolume));
		        // Only four fields are copied. The int at 20 is stored as MaxOrderVolumeUnit, and
		        // ExchangeID and InstrumentID follow as strings at 24 and 29.
		        pRspQueryExerciseVolume2.MaxOrderVolumeUnit = *((int *)(((byte *)pRspQueryExerciseVolume) + 20));
		        pRspQueryExerciseVolume2.ExchangeID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspQueryExerciseVolume) + 24)));
		        pRspQueryExerciseVolume2.InstrumentID = CCLRTools.PtrCharToString(((sbyte *)(((byte *)pRspQueryExerciseVolume) + 29)));
	        }
            // As in every response above, a null native pointer reaches the managed handler as
            // null, and nRequestID and bIsLast pass through unchanged.
            GetSpi(((ab *)(((byte *)p) + 4))).OnRspQueryExerciseVolume(pRspQueryExerciseVolume2, pRspInfo2, nRequestID, bIsLast);
        }
    }
