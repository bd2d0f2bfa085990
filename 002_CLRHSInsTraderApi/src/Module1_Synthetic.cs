/*
 * Declares native entry points and process-level state for code that works with the
 * CLRHSInsTraderApi native library. It also provides a bounded C-string copy and a long set of
 * response handlers with empty bodies. Every static field carries FixedAddressValueType. The
 * imports bind to KERNEL32, msvcrt and the trader DLL with explicit calling conventions, while
 * several others are marked extern with MethodImplOptions.Unmanaged and have no DllImport.
 * hs_strncpy wraps strncpy so that the copy is always terminated, and every handler takes the spi
 * pointer first and returns without reading any of its arguments.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps a static value-type field at one address for its whole lifetime,
	/// so a native pointer taken to it stays valid across garbage collections; every field below
	/// uses it.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress firstInitProgress;

	[FixedAddressValueType]
	internal static int initFlag;

	/// <summary>
	/// Typed as a pointer to unmanaged function pointers that take and return nothing; it addresses
	/// native memory rather than a managed array, so stepping through it needs pointer arithmetic
	/// in unsafe code.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	[FixedAddressValueType]
	internal static b.Progress secondInitProgress;

	/// <summary>
	/// An untyped native pointer; nothing in this class reads through it, so its target and size
	/// are not fixed here.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* moduleCookie;

	[FixedAddressValueType]
	internal static int initCount;

	[FixedAddressValueType]
	internal static int moduleState;

	[FixedAddressValueType]
	internal static b.Progress thirdInitProgress;

	[FixedAddressValueType]
	internal static bool isInitialized;

	/// <summary>
	/// Unsigned 32-bit count, so it cannot go negative; decrementing it from 0 wraps to 4294967295.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	[FixedAddressValueType]
	internal static b.Progress fourthInitProgress;

	/// <summary>
	/// Same function-pointer type as __onexitend_app_domain, declared as a separate raw pointer.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Returns the original pointer only for a value produced by EncodePointer in the same process;
	/// the reliability contract promises the call neither corrupts state nor fails, so it can run
	/// inside constrained execution regions.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public unsafe static extern void* DecodePointer(void* _Ptr);

	/// <summary>
	/// Transforms a pointer with a per-process secret so the stored value is not a usable address
	/// until it goes back through DecodePointer; the two calls work only as a pair.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public unsafe static extern void* EncodePointer(void* _Ptr);

	/// <summary>
	/// C runtime strncpy with cdecl, so the caller pops the arguments. It copies at most p2 bytes
	/// and zero-fills the rest when the source is shorter, but it leaves the destination
	/// unterminated when the source has p2 or more bytes. SetLastError makes the marshaller capture
	/// the thread's last error for Marshal.GetLastWin32Error.
	/// </summary>
	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

	/// <summary>
	/// Stdcall factory exported by the trader DLL that takes two byte-string pointers and returns a
	/// raw CHSInsSMCertApi pointer; both arguments pass through unmarshalled, so they must stay
	/// fixed for the call.
	/// </summary>
	[DllImport("CLRHSInsTraderApi.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CHSInsSMCertApi* CreateSMCertApi(sbyte* p0, sbyte* p1);

	/// <summary>
	/// No DllImport: with MethodImplOptions.Unmanaged the body is native code bound within the
	/// module rather than looked up by name in a DLL, and PreserveSig keeps the signature exactly
	/// as written.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void delete(void* p0);

	/// <summary>
	/// The @ prefix lets the C# keyword new serve as a method name; it takes a uint byte count and
	/// returns an untyped pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* @new(uint p0);

	/// <summary>
	/// Same two-string stdcall shape as CreateSMCertApi but returns a raw CHSInsTraderApi pointer;
	/// a null return reaches the caller unchanged.
	/// </summary>
	[DllImport("CLRHSInsTraderApi.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern CHSInsTraderApi* CreateTraderApi(sbyte* p0, sbyte* p1);

	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern void* _getFiberPtrId();

	/// <summary>
	/// Runs the C runtime's registered exit handlers and flushes its streams, but unlike exit it
	/// returns instead of ending the process.
	/// </summary>
	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void _cexit();

	/// <summary>
	/// Suspends the calling thread for p0 milliseconds; stdcall matches the Win32 convention of the
	/// export.
	/// </summary>
	[DllImport("KERNEL32.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void Sleep(uint p0);

	/// <summary>
	/// Ends the process abnormally and does not return, so no statement after a call to it runs.
	/// </summary>
	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void abort();

	/// <summary>
	/// Sets up the C runtime's stack-protection cookie, which must happen before any function
	/// guarded by that cookie runs.
	/// </summary>
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// Takes an _EXCEPTION_POINTERS record, the shape of a structured-exception filter, and returns
	/// its int decision.
	/// </summary>
	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// Copies a C string into a buffer of size bytes, truncating longer input, and leaves the
	/// buffer zero-terminated whenever size is nonzero. It returns 0 on every path, so the result
	/// carries no success information. Example: with size 8 and source ABCDEFGHIJ, the method
	/// writes ABCDEFG into bytes 0..6 and puts 0 at byte 7.
	/// </summary>
	internal unsafe static int hs_strncpy(sbyte* s_dest, sbyte* s_src, uint size)
	{
		// With a null destination there is nowhere to write, so it returns at once.
		if (s_dest == null)
		{
			return 0;
		}
		// A null source yields an empty string. This check comes before the size check, so with
		// size 0 it still writes one zero byte at s_dest.
		if (s_src == null)
		{
			*s_dest = 0;
			return 0;
		}
		// Guards the size - 1 below: size is unsigned, so 0 - 1 would wrap to 4294967295 and
		// become the copy limit.
		if (size == 0)
		{
			return 0;
		}
		// Copies at most size - 1 bytes to leave one slot for the terminator; with source AB and
		// size 8, strncpy zero-fills bytes 2..6.
		strncpy(s_dest, s_src, size - 1);
		// strncpy leaves no terminator when the source fills all size - 1 bytes, so the last byte
		// is set here; with size 1 this is the only write and the result is empty.
		s_dest[size - 1] = 0;
		return 0;
	}

	/// <summary>
	/// The CHSInsTraderSpi pointer arrives as an explicit instance argument, and the empty body
	/// means a connection triggers nothing here.
	/// </summary>
	internal unsafe static void OnConnected(CHSInsTraderSpi* p)
	{
	}

	/// <summary>
	/// nReason is received but never read, so every disconnect cause has the same effect, which is
	/// none.
	/// </summary>
	internal unsafe static void OnDisconnected(CHSInsTraderSpi* p, int nReason)
	{
	}

	/// <summary>
	/// First of the response handlers that share one shape: spi pointer, response record, response
	/// info, request ID and last-part flag. MarshalAs U1 passes bIsLast as a single byte, matching
	/// a native one-byte bool instead of the four-byte Win32 BOOL default.
	/// </summary>
	internal unsafe static void OnRspAuthenticate(CHSInsTraderSpi* p, CHSInsRspAuthenticateField* pRspAuthenticate, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspSubmitUserSystemInfo(CHSInsTraderSpi* p, CHSInsRspSubmitUserSystemInfoField* pRspSubmitUserSystemInfo, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// No pointer is dereferenced, so a null pRspOperLogin or pRspInfo returns without any effect.
	/// </summary>
	internal unsafe static void OnRspOperLogin(CHSInsTraderSpi* p, CHSInsRspOperLoginField* pRspOperLogin, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspOperLogout(CHSInsTraderSpi* p, CHSInsRspOperLogoutField* pRspOperLogout, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspOperPasswordUpdate(CHSInsTraderSpi* p, CHSInsRspOperPasswordUpdateField* pRspOperPasswordUpdate, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// nRequestID is not read, so replies are never matched back to the requests that caused them.
	/// </summary>
	internal unsafe static void OnRspQryAccount(CHSInsTraderSpi* p, CHSInsRspQryAccountField* pRspQryAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryBillContent(CHSInsTraderSpi* p, CHSInsRspQryBillContentField* pRspQryBillContent, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspBillConfirm(CHSInsTraderSpi* p, CHSInsRspBillConfirmField* pRspBillConfirm, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// Like every handler here, this one returns void, so no status flows back to the native
	/// caller.
	/// </summary>
	internal unsafe static void OnRspQryCFMMCTradingAccountKey(CHSInsTraderSpi* p, CHSInsRspQryCFMMCTradingAccountKeyField* pRspQryCFMMCTradingAccountKey, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQueryMaxOrderVolume(CHSInsTraderSpi* p, CHSInsRspQueryMaxOrderVolumeField* pRspQueryMaxOrderVolume, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// An order-insert reply is accepted and dropped, and nothing records its request ID or its
	/// error information.
	/// </summary>
	internal unsafe static void OnRspOrderInsert(CHSInsTraderSpi* p, CHSInsRspOrderInsertField* pRspOrderInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspOrderAction(CHSInsTraderSpi* p, CHSInsRspOrderActionField* pRspOrderAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQueryExerciseVolume(CHSInsTraderSpi* p, CHSInsRspQueryExerciseVolumeField* pRspQueryExerciseVolume, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// Handlers for exercise, lock, combination and quote actions below keep the same
	/// five-parameter shape and differ only in the record pointer type.
	/// </summary>
	internal unsafe static void OnRspExerciseOrderInsert(CHSInsTraderSpi* p, CHSInsRspExerciseOrderInsertField* pRspExerciseOrderInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspExerciseOrderAction(CHSInsTraderSpi* p, CHSInsRspExerciseOrderActionField* pRspExerciseOrderAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQueryLockVolume(CHSInsTraderSpi* p, CHSInsRspQueryLockVolumeField* pRspQueryLockVolume, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspLockInsert(CHSInsTraderSpi* p, CHSInsRspLockInsertField* pRspLockInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryCombVolume(CHSInsTraderSpi* p, CHSInsRspQryCombVolumeField* pRspQryCombVolume, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspCombActionInsert(CHSInsTraderSpi* p, CHSInsRspCombActionInsertField* pRspCombActionInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// pRspInfo is the same CHSInsRspInfoField type across all handlers, but none of them inspects
	/// it, so error replies and success replies behave alike.
	/// </summary>
	internal unsafe static void OnRspForQuoteInsert(CHSInsTraderSpi* p, CHSInsRspForQuoteInsertField* pRspForQuoteInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQuoteInsert(CHSInsTraderSpi* p, CHSInsRspQuoteInsertField* pRspQuoteInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQuoteAction(CHSInsTraderSpi* p, CHSInsRspQuoteActionField* pRspQuoteAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspOptQuoteInsert(CHSInsTraderSpi* p, CHSInsRspOptQuoteInsertField* pRspOptQuoteInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspOptQuoteAction(CHSInsTraderSpi* p, CHSInsRspOptQuoteActionField* pRspOptQuoteAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspOptionSelfCloseInsert(CHSInsTraderSpi* p, CHSInsRspOptionSelfCloseInsertField* pRspOptionSelfCloseInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspOptionSelfCloseAction(CHSInsTraderSpi* p, CHSInsRspOptionSelfCloseActionField* pRspOptionSelfCloseAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// bIsLast is ignored, so a query answered in several parts runs this empty body once per part
	/// with no accumulation between calls.
	/// </summary>
	internal unsafe static void OnRspQryInvestorPosition(CHSInsTraderSpi* p, CHSInsRspQryInvestorPositionField* pRspQryInvestorPosition, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryTradingAccount(CHSInsTraderSpi* p, CHSInsRspQryTradingAccountField* pRspQryTradingAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// The record type here is CHSInsOrderField rather than a Rsp-prefixed type, which is also true
	/// of several later query handlers; this one still reads nothing from it.
	/// </summary>
	internal unsafe static void OnRspQryOrder(CHSInsTraderSpi* p, CHSInsOrderField* pOrder, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryTrade(CHSInsTraderSpi* p, CHSInsTradeField* pTrade, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryInvestorPositionDetail(CHSInsTraderSpi* p, CHSInsRspQryInvestorPositionDetailField* pRspQryInvestorPositionDetail, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryExercise(CHSInsTraderSpi* p, CHSInsExerciseField* pExercise, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// Lock records arrive as CHSInsLockField, the same non-Rsp naming used for orders and trades.
	/// </summary>
	internal unsafe static void OnRspQryLock(CHSInsTraderSpi* p, CHSInsLockField* pLock, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryCombAction(CHSInsTraderSpi* p, CHSInsCombActionField* pCombAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryCombActionPosition(CHSInsTraderSpi* p, CHSInsRspQryCombActionPositionField* pRspQryCombActionPosition, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryQuote(CHSInsTraderSpi* p, CHSInsQuoteField* pQuote, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryInvestorPositionCombine(CHSInsTraderSpi* p, CHSInsRspQryInvestorPositionCombineField* pRspQryInvestorPositionCombine, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryInvestorInfo(CHSInsTraderSpi* p, CHSInsRspQryInvestorInfoField* pRspQryInvestorInfo, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryOptQuote(CHSInsTraderSpi* p, CHSInsOptQuoteField* pOptQuote, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryCoveredShort(CHSInsTraderSpi* p, CHSInsRspQryCoveredShortField* pRspQryCoveredShort, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryExerciseAssign(CHSInsTraderSpi* p, CHSInsRspQryExerciseAssignField* pRspQryExerciseAssign, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryOptionSelfClose(CHSInsTraderSpi* p, CHSInsOptionSelfCloseField* pOptionSelfClose, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryOptOffsetResult(CHSInsTraderSpi* p, CHSInsRspQryOptOffsetResultField* pRspQryOptOffsetResult, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// Reference-data query handlers follow, for instruments, margin, commission, exchange rates
	/// and exchanges, and each leaves its record untouched.
	/// </summary>
	internal unsafe static void OnRspQryInstrument(CHSInsTraderSpi* p, CHSInsRspQryInstrumentField* pRspQryInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryMargin(CHSInsTraderSpi* p, CHSInsRspQryMarginField* pRspQryMargin, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryCommission(CHSInsTraderSpi* p, CHSInsRspQryCommissionField* pRspQryCommission, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryExchangeRate(CHSInsTraderSpi* p, CHSInsRspQryExchangeRateField* pRspQryExchangeRate, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// The depth market data record comes as CHSInsDepthMarketDataField; since it is not copied,
	/// nothing from it outlives the call.
	/// </summary>
	internal unsafe static void OnRspQryDepthMarketData(CHSInsTraderSpi* p, CHSInsDepthMarketDataField* pDepthMarketData, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryExchange(CHSInsTraderSpi* p, CHSInsRspQryExchangeField* pRspQryExchange, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// Instrument status uses a non-Rsp record type, CHSInsInstrumentStatusField, and it is dropped
	/// like the others.
	/// </summary>
	internal unsafe static void OnRspQryInstrumentStatus(CHSInsTraderSpi* p, CHSInsInstrumentStatusField* pInstrumentStatus, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryExchangeTime(CHSInsTraderSpi* p, CHSInsRspQryExchangeTimeField* pRspQryExchangeTime, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryOptUnderly(CHSInsTraderSpi* p, CHSInsRspQryOptUnderlyField* pRspQryOptUnderly, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQrySecuDepthMarket(CHSInsTraderSpi* p, CHSInsRspQrySecuDepthMarketField* pRspQrySecuDepthMarket, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryCombActionInstrument(CHSInsTraderSpi* p, CHSInsRspQryCombActionInstrumentField* pRspQryCombActionInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// The transfer and bank handlers that follow, for transfers, balances, accounts, fund
	/// transfers and fund flow, receive their records and change no state.
	/// </summary>
	internal unsafe static void OnRspTransfer(CHSInsTraderSpi* p, CHSInsRspTransferField* pRspTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryTransfer(CHSInsTraderSpi* p, CHSInsTransferField* pTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQueryBankBalance(CHSInsTraderSpi* p, CHSInsRspQueryBankBalanceField* pRspQueryBankBalance, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQueryBankAccount(CHSInsTraderSpi* p, CHSInsRspQueryBankAccountField* pRspQueryBankAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspFundTrans(CHSInsTraderSpi* p, CHSInsRspFundTransField* pRspFundTrans, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryFundFlow(CHSInsTraderSpi* p, CHSInsRspQryFundFlowField* pRspQryFundFlow, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// The client notice record comes as CHSInsClientNoticeField and is not read or stored.
	/// </summary>
	internal unsafe static void OnRspQryClientNotice(CHSInsTraderSpi* p, CHSInsClientNoticeField* pClientNotice, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryTradingAccountRisk(CHSInsTraderSpi* p, CHSInsTradingAccountRiskField* pTradingAccountRisk, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryProductCombi(CHSInsTraderSpi* p, CHSInsRspQryProductCombiField* pRspQryProductCombi, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// History query handlers follow, for orders, trades, transfers, deliveries, exercises, locks
	/// and combination actions, and each has the same empty body.
	/// </summary>
	internal unsafe static void OnRspQryHisOrder(CHSInsTraderSpi* p, CHSInsRspQryHisOrderField* pRspQryHisOrder, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryHisTrade(CHSInsTraderSpi* p, CHSInsRspQryHisTradeField* pRspQryHisTrade, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryHisTransfer(CHSInsTraderSpi* p, CHSInsRspQryHisTransferField* pRspQryHisTransfer, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryHisDeliver(CHSInsTraderSpi* p, CHSInsRspQryHisDeliverField* pRspQryHisDeliver, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryHisExercise(CHSInsTraderSpi* p, CHSInsRspQryHisExerciseField* pRspQryHisExercise, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryHisLock(CHSInsTraderSpi* p, CHSInsRspQryHisLockField* pRspQryHisLock, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspQryHisCombAction(CHSInsTraderSpi* p, CHSInsRspQryHisCombActionField* pRspQryHisCombAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// Condition handlers close the set: insert, status action, action and query replies, all
	/// ignored in the same way.
	/// </summary>
	internal unsafe static void OnRspConditionInsert(CHSInsTraderSpi* p, CHSInsRspConditionInsertField* pRspConditionInsert, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspConditionStatusAction(CHSInsTraderSpi* p, CHSInsRspConditionStatusActionField* pRspConditionStatusAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal unsafe static void OnRspConditionAction(CHSInsTraderSpi* p, CHSInsRspConditionActionField* pRspConditionAction, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	/// <summary>
	/// Last handler: like all the others, it reads none of its five arguments, so the native side
	/// cannot tell it apart from any other handler by its effects.
	/// </summary>
	internal unsafe static void OnRspQryCondition(CHSInsTraderSpi* p, CHSInsConditionField* pCondition, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}
}
