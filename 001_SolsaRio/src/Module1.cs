/*
 * Bridges native callbacks to a managed CCLRHSInsMdSpi object and holds the module's load, unload
 * and exit-list support. Each Impl method reads a GCHandle stored 4 bytes into the native object.
 * It copies the native struct at fixed byte offsets into a managed field object, or passes null
 * when the pointer is null, and calls the matching method on the handle's target.
 * InitializeLanguageSupport raises domainCount, keeps a failure message in a GCHandle slot, and
 * undoes the count through CleanupOnFailure when loading fails. OnDomainUnload undoes it once on
 * unload. _atexit_helper appends function pointers to a growable list whose begin and end pointers
 * are kept encoded, under a reference-counted Monitor lock that _initatexit_m and
 * _initatexit_app_domain create.
 */
using b;
using SolsaRio;
using CLRHSInsTraderApi;
using System;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

internal unsafe partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps each of these static value-type fields at one address for its
	/// whole lifetime, so native code can hold pointers to them. progressA through progressD are
	/// only written here by their Reset methods, which put them back to Progress.NotStarted.
	/// </summary>
	[FixedAddressValueType]
	internal static Progress progressA;

	/// <summary>
	/// The first OnDomainUnload that passes its guard sets this to 1 through Interlocked.Exchange,
	/// which stops later unload events from repeating the cleanup. ResetUninitialized clears it
	/// again.
	/// </summary>
	[FixedAddressValueType]
	internal static int uninitialized;

	[FixedAddressValueType]
	internal static Progress progressB;

	/// <summary>
	/// OnDomainUnload does nothing while this is 0, so unload cleanup only runs once this has been
	/// set nonzero. ResetInitialized puts it back to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int initialized;

	[FixedAddressValueType]
	internal static Progress progressC;

	[FixedAddressValueType]
	internal static bool initFlag;

	[FixedAddressValueType]
	internal static Progress progressD;

	/// <summary>
	/// End of the app-domain exit list, stored only in EncodePointer form. The used slots are the
	/// 4-byte entries from begin up to end, so begin equal to end means the list is empty.
	/// </summary>
	[FixedAddressValueType]
	internal static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// Holds a GCHandle as a raw pointer to the shared lock object. Null means no lock exists, and
	/// TryEnterLock and TryExitLock then return false.
	/// </summary>
	[FixedAddressValueType]
	internal static void* lockHandle;

	/// <summary>
	/// Counts InitializeLock calls not yet matched by TerminateLock; the handle is freed when this
	/// drops to 0.
	/// </summary>
	[FixedAddressValueType]
	internal static int lockRefCount;

	/// <summary>
	/// Capacity of the app-domain exit list in slots, not bytes; _initatexit_app_domain starts it
	/// at 32 for a 128-byte block.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Start of the list, kept in encoded form; _atexit_helper rewrites it whenever a realloc moves
	/// the block.
	/// </summary>
	[FixedAddressValueType]
	internal static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Paired with EncodePointer below: the exit-list pointers are stored encoded with a
	/// per-process value and must pass through DecodePointer before any arithmetic or dereference.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern void* DecodePointer(void* _Ptr);

	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	public static extern void* EncodePointer(void* _Ptr);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void* newArray(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void delete(void* p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void* @new(uint p0);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void deleteArray(void* p0);

	[DllImport("SolsaRio.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern CHSInsMdApi* gj(sbyte* p0, sbyte* p1);

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void* _getFiberPtrId();

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _cexit();

	[DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void Sleep(uint p0);

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void abort();

	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged)]
	internal static extern void __security_init_cookie();

	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, SetLastError = true)]
	[SuppressUnmanagedCodeSecurity]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// Bounded copy into a fixed buffer. strncpy copies at most size-1 bytes and zero-fills the
	/// rest of that span, then byte size-1 is forced to 0; with size 8 and a 10-char source, 7
	/// chars plus a terminator land in dest. A null dest writes nothing, a null source writes an
	/// empty string, and size 0 writes nothing. The result is 0 on every path, so callers cannot
	/// detect truncation from it.
	/// </summary>
	internal static int hs_strncpy(sbyte* s_dest, sbyte* s_src, uint size)
	{
		if (s_dest == null)
		{
			return 0;
		}
		if (s_src == null)
		{
			*s_dest = 0;
			return 0;
		}
		if (size == 0)
		{
			return 0;
		}
		strncpy(s_dest, s_src, size - 1);
		s_dest[size - 1] = 0;
		return 0;
	}

	/// <summary>
	/// These Spi methods take the same arguments as the Impl handlers below but have empty bodies,
	/// so calling any of them forwards nothing to a managed object.
	/// </summary>
	internal static void SpiOnFrontConnected(CHSInsMdSpi* t)
	{
	}

	internal static void SpiOnFrontDisconnected(CHSInsMdSpi* t, int nReason)
	{
	}

	internal static void SpiOnRspOperLogin(CHSInsMdSpi* t, CHSInsRspOperLoginField* pRspOperLogin, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static void SpiOnRspOperLogout(CHSInsMdSpi* t, CHSInsRspOperLogoutField* pRspOperLogout, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static void SpiOnRspQryAccount(CHSInsMdSpi* t, CHSInsRspQryAccountField* pRspQryAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static void SpiOnRspQryInstrument(CHSInsMdSpi* t, CHSInsRspQryInstrumentField* pRspQryInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static void SpiOnRspQryDepthMarketData(CHSInsMdSpi* t, CHSInsDepthMarketDataField* pDepthMarketData, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static void SpiOnRspDepthMarketDataSubscribe(CHSInsMdSpi* t, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static void SpiOnRspDepthMarketDataCancel(CHSInsMdSpi* t, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
	}

	internal static void SpiOnRtnDepthMarketData(CHSInsMdSpi* t, CHSInsDepthMarketDataField* pDepthMarketData)
	{
	}

	/// <summary>
	/// Bit 0 of A_0 picks whether the memory is freed after the destructor runs; with that bit
	/// clear, only DestructSpiImpl runs and the caller keeps the storage.
	/// </summary>
	internal static void* DeleteSpiImpl(CCLRHSInsMdSpi_impl* t, uint A_0)
	{
		DestructSpiImpl(t);
		if ((A_0 & 1) != 0)
		{
			delete(t);
		}
		return t;
	}

	/// <summary>
	/// The first 4 bytes at t hold a GCHandle value as a 32-bit int. It is turned back into a
	/// GCHandle, and its Target is cast to CCLRHSInsMdSpi, so a null target yields null and a
	/// target of another type throws InvalidCastException. The slot's lifecycle is AllocSpiHandle,
	/// then SetSpiTarget, then reads here, with FreeSpiHandle last.
	/// </summary>
	[SecuritySafeCritical]
	internal static CCLRHSInsMdSpi GetSpiTarget(m* t)
	{
		return (CCLRHSInsMdSpi)((GCHandle)new IntPtr(*(int*)t)).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static m* SetSpiTarget(m* t, CCLRHSInsMdSpi value)
	{
		// Setting Target on the rebuilt handle changes which object the shared handle refers to.
		// The int in the slot stays the same, so later GetSpiTarget calls see the new object.
		GCHandle handle = (GCHandle)new IntPtr(*(int*)t);
		handle.Target = value;
		return t;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void FreeSpiHandle(m* t)
	{
		((GCHandle)new IntPtr(*(int*)t)).Free();
		*(int*)t = 0;
	}

	/// <summary>
	/// The handle is created with a null target and its value is stored in the slot, so
	/// GetSpiTarget returns null until SetSpiTarget runs.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static m* AllocSpiHandle(m* t)
	{
		*(int*)t = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
		return t;
	}

	internal static void ImplOnFrontConnected(CCLRHSInsMdSpi_impl* t)
	{
		// Offset 4 of the impl object is its handle slot, as in every Impl method here; this
		// callback carries no data, so it goes straight to the managed target.
		GetSpiTarget((m*)((byte*)t + 4)).OnFrontConnected();
	}

	internal static void ImplOnFrontDisconnected(CCLRHSInsMdSpi_impl* t, int nReason)
	{
		GetSpiTarget((m*)((byte*)t + 4)).OnFrontDisconnected(nReason);
	}

	/// <summary>
	/// Native fields are copied into managed objects before the managed call, so the handler never
	/// reads native memory. A null native pointer becomes a null argument, not an empty object. The
	/// info record takes its error code from offset 0 and its message text from offset 4.
	/// </summary>
	internal static void ImplOnRspOperLogin(CCLRHSInsMdSpi_impl* t, CHSInsRspOperLoginField* pRspOperLogin, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField cSHSInsRspInfoField = null;
		if (pRspInfo != null)
		{
			cSHSInsRspInfoField = new CSHSInsRspInfoField();
			cSHSInsRspInfoField.ErrorID = *(int*)pRspInfo;
			cSHSInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspInfo + 4));
		}
		CSHSInsRspOperLoginField cSHSInsRspOperLoginField = null;
		if (pRspOperLogin != null)
		{
			cSHSInsRspOperLoginField = new CSHSInsRspOperLoginField();
			// Offsets must match the native struct layout byte for byte. The gap to the next
			// offset bounds each text field: BrokerID at 0 has at most 12 bytes before BranchID at
			// 12, and OperatorID at 16 runs up to UserName at 35.
			cSHSInsRspOperLoginField.BrokerID = CCLRTools.PtrCharToString((sbyte*)pRspOperLogin);
			cSHSInsRspOperLoginField.BranchID = *(int*)((byte*)pRspOperLogin + 12);
			cSHSInsRspOperLoginField.OperatorID = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspOperLogin + 16));
			cSHSInsRspOperLoginField.UserName = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspOperLogin + 35));
			// Int fields sit at 4-byte-aligned offsets such as 164 and 168, so the text field
			// before them may end in padding bytes.
			cSHSInsRspOperLoginField.TradingDay = *(int*)((byte*)pRspOperLogin + 164);
			cSHSInsRspOperLoginField.PreTradingDay = *(int*)((byte*)pRspOperLogin + 168);
			cSHSInsRspOperLoginField.BillConfirmFlag = *(sbyte*)((byte*)pRspOperLogin + 172);
			cSHSInsRspOperLoginField.FrontID = *(int*)((byte*)pRspOperLogin + 176);
			cSHSInsRspOperLoginField.SessionID = *(int*)((byte*)pRspOperLogin + 180);
			cSHSInsRspOperLoginField.MaxOrderRef = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspOperLogin + 184));
			cSHSInsRspOperLoginField.UserApplicationType = *(sbyte*)((byte*)pRspOperLogin + 217);
			cSHSInsRspOperLoginField.UserApplicationInfo = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspOperLogin + 218));
			cSHSInsRspOperLoginField.RiskLevel = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspOperLogin + 250));
			cSHSInsRspOperLoginField.LastMacAddress = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspOperLogin + 254));
			cSHSInsRspOperLoginField.LastIPAddress = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspOperLogin + 286));
			cSHSInsRspOperLoginField.LastLoginTime = *(int*)((byte*)pRspOperLogin + 352);
			cSHSInsRspOperLoginField.PasswordRiskType = *(sbyte*)((byte*)pRspOperLogin + 356);
			cSHSInsRspOperLoginField.UserID = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspOperLogin + 357));
		}
		GetSpiTarget((m*)((byte*)t + 4)).OnRspOperLogin(cSHSInsRspOperLoginField, cSHSInsRspInfoField, nRequestID, bIsLast);
	}

	internal static void ImplOnRspOperLogout(CCLRHSInsMdSpi_impl* t, CHSInsRspOperLogoutField* pRspOperLogout, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField cSHSInsRspInfoField = null;
		if (pRspInfo != null)
		{
			cSHSInsRspInfoField = new CSHSInsRspInfoField();
			cSHSInsRspInfoField.ErrorID = *(int*)pRspInfo;
			cSHSInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspInfo + 4));
		}
		CSHSInsRspOperLogoutField cSHSInsRspOperLogoutField = null;
		if (pRspOperLogout != null)
		{
			// No fields are copied from the logout record; the handler only learns whether the
			// native pointer was non-null.
			cSHSInsRspOperLogoutField = new CSHSInsRspOperLogoutField();
		}
		GetSpiTarget((m*)((byte*)t + 4)).OnRspOperLogout(cSHSInsRspOperLogoutField, cSHSInsRspInfoField, nRequestID, bIsLast);
	}

	internal static void ImplOnRspQryAccount(CCLRHSInsMdSpi_impl* t, CHSInsRspQryAccountField* pRspQryAccount, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField cSHSInsRspInfoField = null;
		if (pRspInfo != null)
		{
			cSHSInsRspInfoField = new CSHSInsRspInfoField();
			cSHSInsRspInfoField.ErrorID = *(int*)pRspInfo;
			cSHSInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspInfo + 4));
		}
		CSHSInsRspQryAccountField cSHSInsRspQryAccountField = null;
		if (pRspQryAccount != null)
		{
			cSHSInsRspQryAccountField = new CSHSInsRspQryAccountField();
			// This record starts with the int BranchID at 0, then AccountID text at 4 and UserName
			// text at 23, and a single signed byte at 151.
			cSHSInsRspQryAccountField.BranchID = *(int*)pRspQryAccount;
			cSHSInsRspQryAccountField.AccountID = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspQryAccount + 4));
			cSHSInsRspQryAccountField.UserName = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspQryAccount + 23));
			cSHSInsRspQryAccountField.AssetProperty = *(sbyte*)((byte*)pRspQryAccount + 151);
		}
		GetSpiTarget((m*)((byte*)t + 4)).OnRspQryAccount(cSHSInsRspQryAccountField, cSHSInsRspInfoField, nRequestID, bIsLast);
	}

	internal static void ImplOnRspQryInstrument(CCLRHSInsMdSpi_impl* t, CHSInsRspQryInstrumentField* pRspQryInstrument, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField cSHSInsRspInfoField = null;
		if (pRspInfo != null)
		{
			cSHSInsRspInfoField = new CSHSInsRspInfoField();
			cSHSInsRspInfoField.ErrorID = *(int*)pRspInfo;
			cSHSInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspInfo + 4));
		}
		CSHSInsRspQryInstrumentField cSHSInsRspQryInstrumentField = null;
		if (pRspQryInstrument != null)
		{
			cSHSInsRspQryInstrumentField = new CSHSInsRspQryInstrumentField();
			// Text fields start at 0, 5, 86, 215 and 279, followed by the numeric block. The
			// doubles PriceTick at 312 and ExercisePrice at 408 fall on 8-byte boundaries, and the
			// one-byte flags at 416, 417, 444 and 445 are read as sbyte.
			cSHSInsRspQryInstrumentField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)pRspQryInstrument);
			cSHSInsRspQryInstrumentField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspQryInstrument + 5));
			cSHSInsRspQryInstrumentField.InstrumentName = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspQryInstrument + 86));
			cSHSInsRspQryInstrumentField.InstrumentEngName = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspQryInstrument + 215));
			cSHSInsRspQryInstrumentField.ProductID = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspQryInstrument + 279));
			cSHSInsRspQryInstrumentField.ProductType = *(sbyte*)((byte*)pRspQryInstrument + 284);
			cSHSInsRspQryInstrumentField.MaxMarketOrderVolume = *(int*)((byte*)pRspQryInstrument + 288);
			cSHSInsRspQryInstrumentField.MinMarketOrderVolume = *(int*)((byte*)pRspQryInstrument + 292);
			cSHSInsRspQryInstrumentField.MaxLimitOrderVolume = *(int*)((byte*)pRspQryInstrument + 296);
			cSHSInsRspQryInstrumentField.MinLimitOrderVolume = *(int*)((byte*)pRspQryInstrument + 300);
			cSHSInsRspQryInstrumentField.VolumeMultiple = *(int*)((byte*)pRspQryInstrument + 304);
			cSHSInsRspQryInstrumentField.PriceTick = *(double*)((byte*)pRspQryInstrument + 312);
			cSHSInsRspQryInstrumentField.UnderlyingInstrID = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspQryInstrument + 320));
			cSHSInsRspQryInstrumentField.ExercisePrice = *(double*)((byte*)pRspQryInstrument + 408);
			cSHSInsRspQryInstrumentField.OptionsType = *(sbyte*)((byte*)pRspQryInstrument + 416);
			cSHSInsRspQryInstrumentField.TradingFlag = *(sbyte*)((byte*)pRspQryInstrument + 417);
			cSHSInsRspQryInstrumentField.MarketDate = *(int*)((byte*)pRspQryInstrument + 420);
			cSHSInsRspQryInstrumentField.ExpireDate = *(int*)((byte*)pRspQryInstrument + 424);
			cSHSInsRspQryInstrumentField.BeginExerciseDate = *(int*)((byte*)pRspQryInstrument + 428);
			cSHSInsRspQryInstrumentField.EndExerciseDate = *(int*)((byte*)pRspQryInstrument + 432);
			cSHSInsRspQryInstrumentField.BeginDeliveryDate = *(int*)((byte*)pRspQryInstrument + 436);
			cSHSInsRspQryInstrumentField.EndDeliveryDate = *(int*)((byte*)pRspQryInstrument + 440);
			cSHSInsRspQryInstrumentField.CurrencyID = *(sbyte*)((byte*)pRspQryInstrument + 444);
			cSHSInsRspQryInstrumentField.CombType = *(sbyte*)((byte*)pRspQryInstrument + 445);
		}
		GetSpiTarget((m*)((byte*)t + 4)).OnRspQryInstrument(cSHSInsRspQryInstrumentField, cSHSInsRspInfoField, nRequestID, bIsLast);
	}

	internal static void ImplOnRspQryDepthMarketData(CCLRHSInsMdSpi_impl* t, CHSInsDepthMarketDataField* pDepthMarketData, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField cSHSInsRspInfoField = null;
		if (pRspInfo != null)
		{
			cSHSInsRspInfoField = new CSHSInsRspInfoField();
			cSHSInsRspInfoField.ErrorID = *(int*)pRspInfo;
			cSHSInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspInfo + 4));
		}
		CSHSInsDepthMarketDataField cSHSInsDepthMarketDataField = null;
		if (pDepthMarketData != null)
		{
			cSHSInsDepthMarketDataField = new CSHSInsDepthMarketDataField();
			// ImplOnRtnDepthMarketData repeats this offset table exactly. Both must change
			// together when the native layout changes, since a mismatch reads the wrong bytes
			// without any error.
			cSHSInsDepthMarketDataField.TradingDay = *(int*)pDepthMarketData;
			cSHSInsDepthMarketDataField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((byte*)pDepthMarketData + 4));
			cSHSInsDepthMarketDataField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((byte*)pDepthMarketData + 85));
			cSHSInsDepthMarketDataField.LastPrice = *(double*)((byte*)pDepthMarketData + 96);
			cSHSInsDepthMarketDataField.PreSettlementPrice = *(double*)((byte*)pDepthMarketData + 104);
			cSHSInsDepthMarketDataField.PreClosePrice = *(double*)((byte*)pDepthMarketData + 112);
			cSHSInsDepthMarketDataField.OpenPrice = *(double*)((byte*)pDepthMarketData + 120);
			cSHSInsDepthMarketDataField.HighestPrice = *(double*)((byte*)pDepthMarketData + 128);
			cSHSInsDepthMarketDataField.LowestPrice = *(double*)((byte*)pDepthMarketData + 136);
			cSHSInsDepthMarketDataField.TradeVolume = *(int*)((byte*)pDepthMarketData + 144);
			cSHSInsDepthMarketDataField.TradeBalance = *(double*)((byte*)pDepthMarketData + 152);
			cSHSInsDepthMarketDataField.OpenInterest = *(int*)((byte*)pDepthMarketData + 160);
			cSHSInsDepthMarketDataField.ClosePrice = *(double*)((byte*)pDepthMarketData + 168);
			cSHSInsDepthMarketDataField.SettlementPrice = *(double*)((byte*)pDepthMarketData + 176);
			cSHSInsDepthMarketDataField.UpperLimitPrice = *(double*)((byte*)pDepthMarketData + 184);
			cSHSInsDepthMarketDataField.LowerLimitPrice = *(double*)((byte*)pDepthMarketData + 192);
			cSHSInsDepthMarketDataField.PreDelta = *(double*)((byte*)pDepthMarketData + 200);
			cSHSInsDepthMarketDataField.CurrDelta = *(double*)((byte*)pDepthMarketData + 208);
			cSHSInsDepthMarketDataField.UpdateTime = *(int*)((byte*)pDepthMarketData + 216);
			// The five book levels repeat in 32-byte steps. Level n's bid price is at 224 +
			// 32*(n-1), with its bid volume 8 bytes later, ask price 16 later and ask volume 24
			// later; level 3 gives 288, 296, 304 and 312, and level 5 starts at 352.
			cSHSInsDepthMarketDataField.BidPrice1 = *(double*)((byte*)pDepthMarketData + 224);
			cSHSInsDepthMarketDataField.BidVolume1 = *(int*)((byte*)pDepthMarketData + 232);
			cSHSInsDepthMarketDataField.AskPrice1 = *(double*)((byte*)pDepthMarketData + 240);
			cSHSInsDepthMarketDataField.AskVolume1 = *(int*)((byte*)pDepthMarketData + 248);
			cSHSInsDepthMarketDataField.BidPrice2 = *(double*)((byte*)pDepthMarketData + 256);
			cSHSInsDepthMarketDataField.BidVolume2 = *(int*)((byte*)pDepthMarketData + 264);
			cSHSInsDepthMarketDataField.AskPrice2 = *(double*)((byte*)pDepthMarketData + 272);
			cSHSInsDepthMarketDataField.AskVolume2 = *(int*)((byte*)pDepthMarketData + 280);
			cSHSInsDepthMarketDataField.BidPrice3 = *(double*)((byte*)pDepthMarketData + 288);
			cSHSInsDepthMarketDataField.BidVolume3 = *(int*)((byte*)pDepthMarketData + 296);
			cSHSInsDepthMarketDataField.AskPrice3 = *(double*)((byte*)pDepthMarketData + 304);
			cSHSInsDepthMarketDataField.AskVolume3 = *(int*)((byte*)pDepthMarketData + 312);
			cSHSInsDepthMarketDataField.BidPrice4 = *(double*)((byte*)pDepthMarketData + 320);
			cSHSInsDepthMarketDataField.BidVolume4 = *(int*)((byte*)pDepthMarketData + 328);
			cSHSInsDepthMarketDataField.AskPrice4 = *(double*)((byte*)pDepthMarketData + 336);
			cSHSInsDepthMarketDataField.AskVolume4 = *(int*)((byte*)pDepthMarketData + 344);
			cSHSInsDepthMarketDataField.BidPrice5 = *(double*)((byte*)pDepthMarketData + 352);
			cSHSInsDepthMarketDataField.BidVolume5 = *(int*)((byte*)pDepthMarketData + 360);
			cSHSInsDepthMarketDataField.AskPrice5 = *(double*)((byte*)pDepthMarketData + 368);
			cSHSInsDepthMarketDataField.AskVolume5 = *(int*)((byte*)pDepthMarketData + 376);
			cSHSInsDepthMarketDataField.AveragePrice = *(double*)((byte*)pDepthMarketData + 384);
			cSHSInsDepthMarketDataField.PreOpenInterest = *(int*)((byte*)pDepthMarketData + 392);
			cSHSInsDepthMarketDataField.InstrumentTradeStatus = *(sbyte*)((byte*)pDepthMarketData + 396);
			// OpenRestriction is read as text from 397, and the next field, IOPV, starts at 464.
			cSHSInsDepthMarketDataField.OpenRestriction = CCLRTools.PtrCharToString((sbyte*)((byte*)pDepthMarketData + 397));
			cSHSInsDepthMarketDataField.IOPV = *(double*)((byte*)pDepthMarketData + 464);
			cSHSInsDepthMarketDataField.AuctionPrice = *(double*)((byte*)pDepthMarketData + 472);
			cSHSInsDepthMarketDataField.SendingTime = *(int*)((byte*)pDepthMarketData + 480);
		}
		GetSpiTarget((m*)((byte*)t + 4)).OnRspQryDepthMarketData(cSHSInsDepthMarketDataField, cSHSInsRspInfoField, nRequestID, bIsLast);
	}

	internal static void ImplOnRspDepthMarketDataSubscribe(CCLRHSInsMdSpi_impl* t, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField cSHSInsRspInfoField = null;
		if (pRspInfo != null)
		{
			cSHSInsRspInfoField = new CSHSInsRspInfoField();
			cSHSInsRspInfoField.ErrorID = *(int*)pRspInfo;
			cSHSInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspInfo + 4));
		}
		// The subscribe result carries only the info record; nRequestID and bIsLast pass through
		// unchanged.
		GetSpiTarget((m*)((byte*)t + 4)).OnRspDepthMarketDataSubscribe(cSHSInsRspInfoField, nRequestID, bIsLast);
	}

	internal static void ImplOnRspDepthMarketDataCancel(CCLRHSInsMdSpi_impl* t, CHSInsRspInfoField* pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
	{
		CSHSInsRspInfoField cSHSInsRspInfoField = null;
		if (pRspInfo != null)
		{
			cSHSInsRspInfoField = new CSHSInsRspInfoField();
			cSHSInsRspInfoField.ErrorID = *(int*)pRspInfo;
			cSHSInsRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte*)((byte*)pRspInfo + 4));
		}
		GetSpiTarget((m*)((byte*)t + 4)).OnRspDepthMarketDataCancel(cSHSInsRspInfoField, nRequestID, bIsLast);
	}

	internal static void ImplOnRtnDepthMarketData(CCLRHSInsMdSpi_impl* t, CHSInsDepthMarketDataField* pDepthMarketData)
	{
		// The push callback has no info record or request id, so only the converted data object,
		// or null, reaches the handler.
		CSHSInsDepthMarketDataField cSHSInsDepthMarketDataField = null;
		if (pDepthMarketData != null)
		{
			cSHSInsDepthMarketDataField = new CSHSInsDepthMarketDataField();
			cSHSInsDepthMarketDataField.TradingDay = *(int*)pDepthMarketData;
			cSHSInsDepthMarketDataField.InstrumentID = CCLRTools.PtrCharToString((sbyte*)((byte*)pDepthMarketData + 4));
			cSHSInsDepthMarketDataField.ExchangeID = CCLRTools.PtrCharToString((sbyte*)((byte*)pDepthMarketData + 85));
			cSHSInsDepthMarketDataField.LastPrice = *(double*)((byte*)pDepthMarketData + 96);
			cSHSInsDepthMarketDataField.PreSettlementPrice = *(double*)((byte*)pDepthMarketData + 104);
			cSHSInsDepthMarketDataField.PreClosePrice = *(double*)((byte*)pDepthMarketData + 112);
			cSHSInsDepthMarketDataField.OpenPrice = *(double*)((byte*)pDepthMarketData + 120);
			cSHSInsDepthMarketDataField.HighestPrice = *(double*)((byte*)pDepthMarketData + 128);
			cSHSInsDepthMarketDataField.LowestPrice = *(double*)((byte*)pDepthMarketData + 136);
			cSHSInsDepthMarketDataField.TradeVolume = *(int*)((byte*)pDepthMarketData + 144);
			cSHSInsDepthMarketDataField.TradeBalance = *(double*)((byte*)pDepthMarketData + 152);
			cSHSInsDepthMarketDataField.OpenInterest = *(int*)((byte*)pDepthMarketData + 160);
			cSHSInsDepthMarketDataField.ClosePrice = *(double*)((byte*)pDepthMarketData + 168);
			cSHSInsDepthMarketDataField.SettlementPrice = *(double*)((byte*)pDepthMarketData + 176);
			cSHSInsDepthMarketDataField.UpperLimitPrice = *(double*)((byte*)pDepthMarketData + 184);
			cSHSInsDepthMarketDataField.LowerLimitPrice = *(double*)((byte*)pDepthMarketData + 192);
			cSHSInsDepthMarketDataField.PreDelta = *(double*)((byte*)pDepthMarketData + 200);
			cSHSInsDepthMarketDataField.CurrDelta = *(double*)((byte*)pDepthMarketData + 208);
			cSHSInsDepthMarketDataField.UpdateTime = *(int*)((byte*)pDepthMarketData + 216);
			cSHSInsDepthMarketDataField.BidPrice1 = *(double*)((byte*)pDepthMarketData + 224);
			cSHSInsDepthMarketDataField.BidVolume1 = *(int*)((byte*)pDepthMarketData + 232);
			cSHSInsDepthMarketDataField.AskPrice1 = *(double*)((byte*)pDepthMarketData + 240);
			cSHSInsDepthMarketDataField.AskVolume1 = *(int*)((byte*)pDepthMarketData + 248);
			cSHSInsDepthMarketDataField.BidPrice2 = *(double*)((byte*)pDepthMarketData + 256);
			cSHSInsDepthMarketDataField.BidVolume2 = *(int*)((byte*)pDepthMarketData + 264);
			cSHSInsDepthMarketDataField.AskPrice2 = *(double*)((byte*)pDepthMarketData + 272);
			cSHSInsDepthMarketDataField.AskVolume2 = *(int*)((byte*)pDepthMarketData + 280);
			cSHSInsDepthMarketDataField.BidPrice3 = *(double*)((byte*)pDepthMarketData + 288);
			cSHSInsDepthMarketDataField.BidVolume3 = *(int*)((byte*)pDepthMarketData + 296);
			cSHSInsDepthMarketDataField.AskPrice3 = *(double*)((byte*)pDepthMarketData + 304);
			cSHSInsDepthMarketDataField.AskVolume3 = *(int*)((byte*)pDepthMarketData + 312);
			cSHSInsDepthMarketDataField.BidPrice4 = *(double*)((byte*)pDepthMarketData + 320);
			cSHSInsDepthMarketDataField.BidVolume4 = *(int*)((byte*)pDepthMarketData + 328);
			cSHSInsDepthMarketDataField.AskPrice4 = *(double*)((byte*)pDepthMarketData + 336);
			cSHSInsDepthMarketDataField.AskVolume4 = *(int*)((byte*)pDepthMarketData + 344);
			cSHSInsDepthMarketDataField.BidPrice5 = *(double*)((byte*)pDepthMarketData + 352);
			cSHSInsDepthMarketDataField.BidVolume5 = *(int*)((byte*)pDepthMarketData + 360);
			cSHSInsDepthMarketDataField.AskPrice5 = *(double*)((byte*)pDepthMarketData + 368);
			cSHSInsDepthMarketDataField.AskVolume5 = *(int*)((byte*)pDepthMarketData + 376);
			cSHSInsDepthMarketDataField.AveragePrice = *(double*)((byte*)pDepthMarketData + 384);
			cSHSInsDepthMarketDataField.PreOpenInterest = *(int*)((byte*)pDepthMarketData + 392);
			cSHSInsDepthMarketDataField.InstrumentTradeStatus = *(sbyte*)((byte*)pDepthMarketData + 396);
			cSHSInsDepthMarketDataField.OpenRestriction = CCLRTools.PtrCharToString((sbyte*)((byte*)pDepthMarketData + 397));
			cSHSInsDepthMarketDataField.IOPV = *(double*)((byte*)pDepthMarketData + 464);
			cSHSInsDepthMarketDataField.AuctionPrice = *(double*)((byte*)pDepthMarketData + 472);
			cSHSInsDepthMarketDataField.SendingTime = *(int*)((byte*)pDepthMarketData + 480);
		}
		GetSpiTarget((m*)((byte*)t + 4)).OnRtnDepthMarketData(cSHSInsDepthMarketDataField);
	}

	/// <summary>
	/// Reads the same slot and makes the same cast as GetSpiTarget.
	/// </summary>
	[SecuritySafeCritical]
	internal static CCLRHSInsMdSpi GetManagedSpi(m* t)
	{
		return (CCLRHSInsMdSpi)((GCHandle)new IntPtr(*(int*)t)).Target;
	}

	internal static void ThrowNestedLoadException(Exception innerException, Exception nestedException)
	{
		// Both exceptions are kept, so the original load failure is not lost when cleanup also
		// fails.
		throw new ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
	}

	internal static void ThrowLoadException(string errorMessage)
	{
		throw new ModuleLoadException(errorMessage);
	}

	internal static void ThrowLoadException(string errorMessage, Exception innerException)
	{
		throw new ModuleLoadException(errorMessage, innerException);
	}

	internal static void RegisterUnloadHandler(EventHandler handler)
	{
		// RegisterUnloadEvents uses this to hook OnDomainUnload.
		ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
	}

	[SecuritySafeCritical]
	internal static Guid ToGuid(_GUID* guid)
	{
		// Reads the 16-byte native GUID layout: a 32-bit field at 0, two 16-bit fields at 4 and 6,
		// then eight single bytes at 8 through 15. Each is read in host byte order and passed to
		// the Guid constructor in that order.
		return new Guid((uint)(*(int*)guid), *(ushort*)((byte*)guid + 4), *(ushort*)((byte*)guid + 6), *(byte*)((byte*)guid + 8), *(byte*)((byte*)guid + 9), *(byte*)((byte*)guid + 10), *(byte*)((byte*)guid + 11), *(byte*)((byte*)guid + 12), *(byte*)((byte*)guid + 13), *(byte*)((byte*)guid + 14), *(byte*)((byte*)guid + 15));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool __scrt_is_safe_for_managed_code()
	{
		// True only when __scrt_native_dllmain_reason is greater than 1.
		return (__scrt_native_dllmain_reason > 1) ? true : false;
	}

	[SecuritySafeCritical]
	internal static int KeepAliveCallback(void* cookie)
	{
		GC.KeepAlive(int.MaxValue);
		return 0;
	}

	[SecuritySafeCritical]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool NeedsInitialization()
	{
		// True when em() holds while ce is false, or when en() holds while cl is false and native
		// startup is still uninitialized. OnNativeExit clears ce and cl and can reset that state,
		// so this can report true again after an exit.
		return ((em() && !ce) || (en() && !cl && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized)) ? true : false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool GetStartupFlag()
	{
		return cc;
	}

	internal static void ResetInitialized()
	{
		// With initialized at 0, OnDomainUnload skips all its work.
		initialized = 0;
	}

	internal static void ResetUninitialized()
	{
		// Clearing this lets the next OnDomainUnload run the cleanup again, provided initialized
		// is nonzero.
		uninitialized = 0;
	}

	internal static void ResetInitFlag()
	{
		initFlag = false;
	}

	internal static void ResetProgressD()
	{
		progressD = Progress.NotStarted;
	}

	internal static void ResetProgressC()
	{
		progressC = Progress.NotStarted;
	}

	internal static void ResetProgressA()
	{
		progressA = Progress.NotStarted;
	}

	internal static void ResetProgressB()
	{
		progressB = Progress.NotStarted;
	}

	[SecuritySafeCritical]
	internal static void InitializeDefaultDomain(LanguageSupport* t)
	{
		// The message is set before the step it describes. If the step fails,
		// InitializeLanguageSupport reads it back with GetMessage for the exception text.
		SetMessage((ao*)t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
		eq();
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void RegisterUnloadEvents(LanguageSupport* t)
	{
		// Same pattern: the message comes first, then the registration it names.
		SetMessage((ao*)t, "The C++ module failed to load during registration for the unload events.\n");
		RegisterUnloadHandler(OnDomainUnload);
	}

	[SecurityCritical]
	internal static void RunAppExitCallbacks()
	{
		_app_exit_callback();
	}

	[SecurityCritical]
	internal static int OnNativeExit(void* cookie)
	{
		// _exit_callback runs before any flag changes. _cexit and the startup-state reset happen
		// only while ci is set, and ci is cleared right after, so a second call skips them.
		// Returns 0 on every path.
		_exit_callback();
		ce = false;
		if (ci)
		{
			_cexit();
			__scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
			ci = false;
		}
		cl = false;
		return 0;
	}

	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[PrePrepareMethod]
	[SecurityCritical]
	internal static void OnDomainUnload(object A_0, EventArgs A_1)
	{
		// The Exchange makes check-and-set atomic: among repeated or concurrent unload events,
		// only the one that changes uninitialized from 0 to 1 runs the body. domainCount drops
		// once, and only the call that brings it to 0 also calls fh, after the app exit callbacks.
		// After two InitializeLanguageSupport calls the count is 2: the first unload leaves 1 and
		// skips fh, the second reaches 0.
		if (initialized != 0 && Interlocked.Exchange(ref uninitialized, 1) == 0)
		{
			bool last = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallbacks();
			if (last)
			{
				fh();
			}
		}
	}

	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static void CleanupOnFailure(LanguageSupport* t, Exception innerException)
	{
		// Same undo as OnDomainUnload but without the once-only guard; InitializeLanguageSupport
		// calls it only when countRaised is true.
		try
		{
			bool last = Interlocked.Decrement(ref domainCount) == 0;
			RunAppExitCallbacks();
			if (last)
			{
				fh();
			}
		}
		catch (Exception nestedException)
		{
			ThrowNestedLoadException(innerException, nestedException);
		}
		catch
		{
			ThrowNestedLoadException(innerException, null);
		}
	}

	[SecurityCritical]
	internal static LanguageSupport* ConstructLanguageSupport(LanguageSupport* t)
	{
		// The cast means LanguageSupport begins with the same 4-byte handle slot the ao helpers
		// use. Construct allocates it and Destruct frees it, and SetMessage and GetMessage only
		// have a live handle in between.
		AllocMessageHandle((ao*)t);
		return t;
	}

	[SecurityCritical]
	internal static void DestructLanguageSupport(LanguageSupport* t)
	{
		FreeMessageHandle((ao*)t);
	}

	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[DebuggerStepThrough]
	internal static void InitializeLanguageSupport(LanguageSupport* t)
	{
		bool countRaised = false;
		RuntimeHelpers.PrepareConstrainedRegions();
		try
		{
			SetMessage((ao*)t, "The C++ module failed to load.\n");
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
			}
			finally
			{
				// Increment sits in a finally inside a constrained region so it cannot be cut off
				// by a thread abort; countRaised then tells the handlers whether the count must be
				// undone.
				Interlocked.Increment(ref domainCount);
				countRaised = true;
			}
			// fe(t) is the step that can fail here; a failure reports the message set above unless
			// a later SetMessage replaced it first.
			fe(t);
		}
		catch (Exception e)
		{
			// The count is undone only if it was actually raised, then a ModuleLoadException with
			// the current message is thrown. If cleanup itself fails, CleanupOnFailure throws a
			// ModuleLoadExceptionHandlerException, and this throw is never reached.
			if (countRaised)
			{
				CleanupOnFailure(t, e);
			}
			ThrowLoadException(GetMessage((ao*)t), e);
		}
		catch
		{
			if (countRaised)
			{
				CleanupOnFailure(t, null);
			}
			ThrowLoadException(GetMessage((ao*)t), null);
		}
	}

	[SecuritySafeCritical]
	internal static string GetMessage(ao* t)
	{
		// Uses the same 32-bit handle-slot scheme as the Spi helpers, here holding a string. A
		// null target returns null; a non-string target throws InvalidCastException.
		return (string)((GCHandle)new IntPtr(*(int*)t)).Target;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static ao* SetMessage(ao* t, string value)
	{
		GCHandle handle = (GCHandle)new IntPtr(*(int*)t);
		handle.Target = value;
		return t;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void FreeMessageHandle(ao* t)
	{
		((GCHandle)new IntPtr(*(int*)t)).Free();
		*(int*)t = 0;
	}

	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static ao* AllocMessageHandle(ao* t)
	{
		*(int*)t = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
		return t;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static ValueType GetLockHandle()
	{
		// The GCHandle is boxed as a ValueType so that callers can tell a missing lock (null)
		// apart from a real handle.
		if (lockHandle == null)
		{
			return null;
		}
		return GCHandle.FromIntPtr(new IntPtr(lockHandle));
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void SetLockObject(object value)
	{
		// The handle is cleared before AllocLockHandle stores the new lock object.
		lockHandle = null;
		AllocLockHandle(value);
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLockCreated()
	{
		return (GetLockObject() != null) ? true : false;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void AddLockReference()
	{
		// The first reference creates the lock object and resets the count to 0 before the
		// increment, so a fresh lock always starts at 1 whatever count was left before.
		if (!IsLockCreated())
		{
			object value = new object();
			SetLockObject(value);
			lockRefCount = 0;
		}
		lockRefCount++;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void ReleaseLockReference()
	{
		// At 0 the lock handle is freed, and the next AddLockReference creates a new object.
		lockRefCount--;
		if (lockRefCount == 0)
		{
			FreeLockHandle();
		}
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void EnterLock()
	{
		// Monitor.Enter throws ArgumentNullException for a null object, so code that may run
		// before the lock exists goes through TryEnterLock instead.
		Monitor.Enter(GetLockObject());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static void ExitLock()
	{
		Monitor.Exit(GetLockObject());
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryEnterLock()
	{
		// Returns false without touching Monitor when no lock exists. True means the caller now
		// holds the lock and must release it with TryExitLock or ExitLock.
		bool result = false;
		if (IsLockCreated())
		{
			EnterLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool TryExitLock()
	{
		bool result = false;
		if (IsLockCreated())
		{
			ExitLock();
			result = true;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool InitializeLock()
	{
		// Each call must be paired with TerminateLock. The result is true whenever the lock object
		// exists after the reference is added.
		AddLockReference();
		return IsLockCreated();
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static void TerminateLock()
	{
		ReleaseLockReference();
	}

	[SecurityCritical]
	internal static int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e)
	{
		// added stays null unless the new entry is stored; that is how success (0) is told apart
		// from an OutOfMemoryException swallowed by the catch below (-1). A null func or a missing
		// lock also gives -1, and nothing is added in those cases.
		delegate*<void> added = null;
		if (func == null)
		{
			return -1;
		}
		if (TryEnterLock())
		{
			try
			{
				// The pointers are decoded only while the lock is held, so no other append through
				// this lock can move the block between decode and re-encode.
				delegate*<void>* begin = (delegate*<void>*)DecodePointer(*__ponexitbegin_e);
				delegate*<void>* end = (delegate*<void>*)DecodePointer(*__ponexitend_e);
				// used is in bytes, and shifting it right by 2 counts 4-byte entries. The list is
				// full once that count reaches capacity, which is when capacity-1 < used entries.
				int used = (int)((byte*)end - (byte*)begin);
				if (*__pexit_list_size - 1 < (uint)(used >> 2))
				{
					try
					{
						// size is the current byte size, grow is min(size, 2048) bytes, and
						// capacity gains min(count, 512) slots, which is the same amount in 4-byte
						// slots. For 32 slots the block goes from 128 to 256 bytes and capacity to
						// 64; for 600 slots it goes from 2400 to 4448 bytes and capacity to 1112.
						uint size = *__pexit_list_size * 4;
						uint grow = (size < 2048) ? size : 2048;
						IntPtr newList = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(size + grow)));
						// ReAllocHGlobal may move the block, so end is rebuilt from the new base
						// plus the saved byte offset before begin is replaced.
						end = (delegate*<void>*)((byte*)newList.ToPointer() + used);
						begin = (delegate*<void>*)newList.ToPointer();
						uint count = *__pexit_list_size;
						*__pexit_list_size = count + ((512 < count) ? 512 : count);
					}
					catch (OutOfMemoryException)
					{
						// Fallback when the doubling realloc fails: grow by only 16 bytes, which
						// matches the 4 slots added to the capacity.
						IntPtr newList = Marshal.ReAllocHGlobal(new IntPtr(begin), new IntPtr((int)(*__pexit_list_size * 4 + 16)));
						end = (delegate*<void>*)((byte*)newList.ToPointer() + used);
						begin = (delegate*<void>*)newList.ToPointer();
						*__pexit_list_size = *__pexit_list_size + 4;
					}
				}
				*end = func;
				end++;
				added = func;
				*__ponexitbegin_e = (delegate*<void>*)EncodePointer(begin);
				*__ponexitend_e = (delegate*<void>*)EncodePointer(end);
			}
			catch (OutOfMemoryException)
			{
			}
			finally
			{
				// Releases the lock both on success and after the swallowed OutOfMemoryException.
				TryExitLock();
			}
			if (added != null)
			{
				return 0;
			}
		}
		return -1;
	}

	[DebuggerStepThrough]
	[SecurityCritical]
	internal static int _initatexit_m()
	{
		// result stays 0 when the lock could not be set up, and then no list is allocated.
		int result = 0;
		if (InitializeLock())
		{
			// 128 bytes hold 32 four-byte entries, matching the capacity of 32 set below; begin
			// equal to end marks the list empty.
			IntPtr hglobal = Marshal.AllocHGlobal(128);
			__onexitbegin_m = (delegate*<void>*)EncodePointer(hglobal.ToPointer());
			__onexitend_m = __onexitbegin_m;
			__exit_list_size = 32u;
			result = 1;
		}
		return result;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static int _initatexit_app_domain()
	{
		// Unlike _initatexit_m, this returns 1 even when no lock was created and no list was
		// allocated.
		if (InitializeLock())
		{
			IntPtr hglobal = Marshal.AllocHGlobal(128);
			__onexitbegin_app_domain = (delegate*<void>*)EncodePointer(hglobal.ToPointer());
			__onexitend_app_domain = __onexitbegin_app_domain;
			__exit_list_size_app_domain = 32u;
		}
		return 1;
	}

	[DebuggerStepThrough]
	internal static ModuleHandle GetThisModuleHandle()
	{
		// ThisModule is used only to reach this module's handle.
		return typeof(ThisModule).Module.ModuleHandle;
	}

	[SecurityCritical]
	[DebuggerStepThrough]
	internal static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
	{
		// The pointer value is used as a metadata token and resolved within this module;
		// GetFunctionPointer then gives a native-callable entry point for that method.
		RuntimeMethodHandle methodHandle = GetThisModuleHandle().ResolveMethodHandle((int)methodToken);
		IntPtr functionPointer = methodHandle.GetFunctionPointer();
		return (delegate*<void*>)functionPointer.ToPointer();
	}
}
