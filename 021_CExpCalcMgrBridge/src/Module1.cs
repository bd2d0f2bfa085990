/*
 * Connects native callbacks and managed objects for a calculation engine and a market-data
 * adapter, and runs the module's load and unload bookkeeping. The Forward methods read native
 * records at fixed byte offsets, build managed field objects from them, and pass those objects to
 * the SPI object reached through a GCHandle slot in the callback context. SubscribeQuotes,
 * UnSubscribeQuotes and ReqQryMarketData2 work the other way: they turn native request records
 * into managed ones and call the market-data adapter, which is found the same way. Each slot
 * stores the GCHandle value as an int in its first four bytes, so it must be filled by the
 * matching Alloc method before any Set or Get call, and it is cleared by Free. InitializeModule,
 * ReleaseOnFailure and OnDomainUnload share DomainCount, and only the caller that brings it to
 * zero runs ResetStartup. The exit-callback methods keep a reference-counted target and set up the
 * exit lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;
using Utilities;

unsafe internal partial class Module1
{
    /// <summary>
    /// FixedAddressValueType keeps each of these statics at one address for the life of the
    /// application domain; ResetPrimaryState and its sibling Reset methods return the LoaderState
    /// fields to their default value.
    /// </summary>
    [FixedAddressValueType]
    internal static LoaderState PrimaryLoaderState;
    /// <summary>
    /// OnDomainUnload sets this to 1 through Interlocked.Exchange, so only the first caller runs
    /// the shutdown work; the flag stays at 1 until ResetUnloadInProgress writes 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int UnloadInProgress;
    [FixedAddressValueType]
    internal static LoaderState SecondaryLoaderState;
    /// <summary>
    /// OnDomainUnload does nothing while this is 0, and ResetUnloadGate sets it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int UnloadEventsRegistered;
    [FixedAddressValueType]
    internal static LoaderState TertiaryLoaderState;
    /// <summary>
    /// Only ResetInitialized writes this field here; GetInitializedFlag reports DomainStarted, not
    /// this field.
    /// </summary>
    [FixedAddressValueType]
    internal static bool Initialized;
    [FixedAddressValueType]
    internal static LoaderState QuaternaryLoaderState;
    /// <summary>
    /// _initatexit_app_domain sets this equal to the begin pointer, so the domain exit list starts
    /// with no entries.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw GCHandle value read by GetExitCallbackTarget; null means no handle is held, and
    /// SetExitCallbackTarget writes null before it stores a new target.
    /// </summary>
    [FixedAddressValueType]
    internal static void * ExitCallbackHandle;
    /// <summary>
    /// Number of open exit-callback scopes. IncrementExitCallbackRef restarts it at 0 each time it
    /// has to create a new target, and DecrementExitCallbackRef clears the target when the count
    /// comes back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int ExitCallbackRefCount;
    /// <summary>
    /// Set to 32 by _initatexit_app_domain, together with the 128-byte block that it allocates.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// Start of the domain exit-list block, stored in the form returned by EncodePointer, so it has
    /// to go through DecodePointer before it is dereferenced.
    /// </summary>
    [FixedAddressValueType]
    internal unsafe static delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Windows DecodePointer reverses EncodePointer for the current process.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling=false, CharSet=CharSet.Ansi, SetLastError=false)]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    public static extern void* DecodePointer(void* _Ptr);

    /// <summary>
    /// Windows EncodePointer mixes a pointer with a per-process value; both _initatexit methods
    /// store their exit-list begin pointers in this encoded form.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention = CallingConvention.StdCall, ExactSpelling=false, CharSet=CharSet.Ansi, SetLastError=false)]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    public static extern void* EncodePointer(void* _Ptr);

    /// <summary>
    /// C runtime strncpy copies at most p2 bytes and adds no terminator when the source fills all
    /// p2 bytes.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=false),
     SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    internal static extern sbyte* strncpy(sbyte* p0, sbyte* p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig),
     SuppressUnmanagedCodeSecurity]
    internal static extern void * AllocateBlock(uint p0);

    [MethodImpl(MethodImplOptions.PreserveSig),
     SuppressUnmanagedCodeSecurity]
    internal static extern void delete(void * p0);

    // The engine now comes from the managed stand-in; the pointer is a GCHandle to it.
    internal static NativeCalcApi* CreateExpCalcApi() => (NativeCalcApi*)GCHandle.ToIntPtr(GCHandle.Alloc(new NativeEngines.ExpCalc.ExpCalcEngine()));

    [MethodImpl(MethodImplOptions.PreserveSig),
     SuppressUnmanagedCodeSecurity]
    internal static extern void * AllocateNative(uint p0);

    [MethodImpl(MethodImplOptions.PreserveSig),
     SuppressUnmanagedCodeSecurity]
    internal static extern void FreeBlock(void * p0);

    [MethodImpl(MethodImplOptions.PreserveSig),
     SuppressUnmanagedCodeSecurity]
    internal static extern void* _getFiberPtrId();

    /// <summary>
    /// C runtime _cexit runs exit-time cleanup without ending the process; ShutdownNativeRuntime
    /// calls it only while NativeRuntimeStarted is set.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true, ExactSpelling=false),
     SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    internal static extern void _cexit();

    /// <summary>
    /// Suspends the calling thread for p0 milliseconds.
    /// </summary>
    [DllImport("KERNEL32.dll", CallingConvention=CallingConvention.StdCall, SetLastError=true, ExactSpelling=false),
     SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    internal static extern void Sleep(uint p0);

    /// <summary>
    /// C runtime abort ends the process abnormally.
    /// </summary>
    [DllImport("msvcrt.dll", CallingConvention=CallingConvention.Cdecl, CharSet=CharSet.Ansi, SetLastError=true, ExactSpelling=false),
     SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.PreserveSig),
     SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [DllImport("vcruntime140.dll", CallingConvention=CallingConvention.Cdecl, SetLastError=true, ExactSpelling=false),
     SuppressUnmanagedCodeSecurity]
    [MethodImpl(MethodImplOptions.PreserveSig)]
    internal static extern int __FrameUnwindFilter(UnwindFrame* p0);

    /// <summary>
    /// Reads the GCHandle value stored as an int in the slot's first four bytes and points that
    /// handle at val. The slot must already hold a handle from AllocMdAdapterHandle. Returns the
    /// same slot pointer so calls can be chained.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    internal unsafe static MdAdapterHandle* SetMdAdapterTarget(MdAdapterHandle *_this, CExpCalcMgrBridge.CCLRExpMdAdptApi val)
    {
        IntPtr handle = new IntPtr(*((int *)_this));
        GCHandle gCHandle = (GCHandle)handle;
        gCHandle.Target = val;
        return _this;
    }

    /// <summary>
    /// Frees the handle and then writes 0 into the slot. Once freed, the slot must be filled again
    /// by AllocMdAdapterHandle before GetMdAdapter or SetMdAdapterTarget can use it.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    internal unsafe static void FreeMdAdapterHandle(MdAdapterHandle *_this)
    {
        IntPtr handle = new IntPtr(*((int *)_this));
        GCHandle gCHandle = (GCHandle)handle;
        gCHandle.Free();
        *((int *)_this) = 0;
    }

    [SecuritySafeCritical,
     DebuggerStepThrough]
    internal unsafe static MdAdapterHandle* AllocMdAdapterHandle(MdAdapterHandle *_this)
    {
        // GCHandle.Alloc(null) makes a normal handle with no target yet, and SetMdAdapterTarget
        // fills the target in later. The handle value is narrowed to int to fit the four-byte
        // slot.
        GCHandle gCHandle = GCHandle.Alloc(null);
        IntPtr intPtr = (IntPtr)gCHandle;
        *((int *)_this) = (int)intPtr;
        return _this;
    }

    /// <summary>
    /// Same pattern as SetMdAdapterTarget for the SPI slot: the handle is read from the slot's
    /// first four bytes and retargeted to val, and the slot pointer is returned.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    internal unsafe static SpiHandle* SetSpiTarget(SpiHandle *_this, CExpCalcMgrBridge.CCLRExpCalcSpi val)
    {
        IntPtr handle = new IntPtr(*((int *)_this));
        GCHandle gCHandle = (GCHandle)handle;
        gCHandle.Target = val;
        return _this;
    }

    [SecuritySafeCritical,
     DebuggerStepThrough]
    internal unsafe static SpiHandle* AllocSpiHandle(SpiHandle *_this)
    {
        // Creates an empty normal handle for the SPI slot; SetSpiTarget must run before GetSpi
        // returns anything other than null.
        GCHandle gCHandle = GCHandle.Alloc(null);
        IntPtr intPtr = (IntPtr)gCHandle;
        *((int *)_this) = (int)intPtr;
        return _this;
    }

    /// <summary>
    /// Turns a native user-instrument response and its response info into managed fields, then
    /// calls the SPI's OnRspCreateUserInstrument with the request ID and last-response flag
    /// unchanged.
    /// </summary>
    internal unsafe static void ForwardRspCreateUserInstrument(RspCallbackContext *_context, UserInstrumentData *_pUserInstrument, RspInfoData *_pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CExpCalcMgrBridge.CSExpRspInfoField cSExpRspInfoField = new CExpCalcMgrBridge.CSExpRspInfoField();
        // The response info starts with a four-byte int error ID, and the error message is a C
        // string that starts at byte 4.
        cSExpRspInfoField.ErrorID = *((int *)_pRspInfo);
        cSExpRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte *)((byte *)_pRspInfo + 4));
        CExpCalcMgrBridge.CSExpRspUserInstrumentField cSExpRspUserInstrumentField = new CExpCalcMgrBridge.CSExpRspUserInstrumentField();
        // The six strings start at bytes 0, 32, 50, 68, 77 and 108 of the native record, and each
        // one is read by PtrCharToString up to its terminator.
        cSExpRspUserInstrumentField.TradeAddress = CCLRTools.PtrCharToString((sbyte *)_pUserInstrument);
        cSExpRspUserInstrumentField.OperatorNo = CCLRTools.PtrCharToString((sbyte *)((byte *)_pUserInstrument + 32));
        cSExpRspUserInstrumentField.UserInstrumentID = CCLRTools.PtrCharToString((sbyte *)((byte *)_pUserInstrument + 50));
        cSExpRspUserInstrumentField.ExchangeID = CCLRTools.PtrCharToString((sbyte *)((byte *)_pUserInstrument + 68));
        cSExpRspUserInstrumentField.InstrumentID = CCLRTools.PtrCharToString((sbyte *)((byte *)_pUserInstrument + 77));
        cSExpRspUserInstrumentField.ProductID = CCLRTools.PtrCharToString((sbyte *)((byte *)_pUserInstrument + 108));
        // The SPI slot sits four bytes into the callback context, and GetSpi resolves it through
        // the GCHandle stored there.
        GetSpi((SpiHandle *)((byte *)_context + 4)).OnRspCreateUserInstrument(cSExpRspUserInstrumentField, cSExpRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Reads the same native layout as ForwardRspCreateUserInstrument and delivers the result to
    /// OnRspActionUserInstrument.
    /// </summary>
    internal unsafe static void ForwardRspActionUserInstrument(RspCallbackContext *_context, UserInstrumentData *_pUserInstrument, RspInfoData *_pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CExpCalcMgrBridge.CSExpRspInfoField cSExpRspInfoField = new CExpCalcMgrBridge.CSExpRspInfoField();
        cSExpRspInfoField.ErrorID = *((int *)_pRspInfo);
        cSExpRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte *)((byte *)_pRspInfo + 4));
        CExpCalcMgrBridge.CSExpRspUserInstrumentField cSExpRspUserInstrumentField = new CExpCalcMgrBridge.CSExpRspUserInstrumentField();
        cSExpRspUserInstrumentField.TradeAddress = CCLRTools.PtrCharToString((sbyte *)_pUserInstrument);
        cSExpRspUserInstrumentField.OperatorNo = CCLRTools.PtrCharToString((sbyte *)((byte *)_pUserInstrument + 32));
        cSExpRspUserInstrumentField.UserInstrumentID = CCLRTools.PtrCharToString((sbyte *)((byte *)_pUserInstrument + 50));
        cSExpRspUserInstrumentField.ExchangeID = CCLRTools.PtrCharToString((sbyte *)((byte *)_pUserInstrument + 68));
        cSExpRspUserInstrumentField.InstrumentID = CCLRTools.PtrCharToString((sbyte *)((byte *)_pUserInstrument + 77));
        cSExpRspUserInstrumentField.ProductID = CCLRTools.PtrCharToString((sbyte *)((byte *)_pUserInstrument + 108));
        GetSpi((SpiHandle *)((byte *)_context + 4)).OnRspActionUserInstrument(cSExpRspUserInstrumentField, cSExpRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Builds a managed depth-market-data field from a native record and calls
    /// OnRspQryUserDepthMarketData. The layout here matches the one ForwardRtnMarketData reads.
    /// </summary>
    internal unsafe static void ForwardRspQryDepthMarketData(RspCallbackContext *_context, DepthMarketData *_pDepthMarketData, RspInfoData *_pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CExpCalcMgrBridge.CSExpRspInfoField cSExpRspInfoField = new CExpCalcMgrBridge.CSExpRspInfoField();
        cSExpRspInfoField.ErrorID = *((int *)_pRspInfo);
        cSExpRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte *)((byte *)_pRspInfo + 4));
        CExpCalcMgrBridge.CSExpDepthMarketDataField cSExpDepthMarketDataField = new CExpCalcMgrBridge.CSExpDepthMarketDataField();
        cSExpDepthMarketDataField.TradingDay = CCLRTools.PtrCharToString((sbyte *)_pDepthMarketData);
        cSExpDepthMarketDataField.ExchangeID = CCLRTools.PtrCharToString((sbyte *)((byte *)_pDepthMarketData + 40));
        // Casting to sbyte* first makes the +9 a byte offset, so InstrumentID starts at byte 9,
        // between TradingDay at byte 0 and ExchangeID at byte 40.
        cSExpDepthMarketDataField.InstrumentID = CCLRTools.PtrCharToString((sbyte *)_pDepthMarketData + 9);
        // The price fields are 8-byte doubles that start at byte 56 and sit 8 bytes apart.
        cSExpDepthMarketDataField.LastPrice = *((double *)((byte *)_pDepthMarketData + 56));
        cSExpDepthMarketDataField.PreSettlementPrice = *((double *)((byte *)_pDepthMarketData + 64));
        cSExpDepthMarketDataField.PreClosePrice = *((double *)((byte *)_pDepthMarketData + 72));
        cSExpDepthMarketDataField.PreOpenInterest = *((double *)((byte *)_pDepthMarketData + 80));
        cSExpDepthMarketDataField.OpenPrice = *((double *)((byte *)_pDepthMarketData + 88));
        cSExpDepthMarketDataField.HighestPrice = *((double *)((byte *)_pDepthMarketData + 96));
        cSExpDepthMarketDataField.LowestPrice = *((double *)((byte *)_pDepthMarketData + 104));
        // Volume is stored as a double and cast to int, which drops the fraction: a stored 1234.9
        // becomes 1234.
        cSExpDepthMarketDataField.Volume = (int)*((double *)((byte *)_pDepthMarketData + 112));
        cSExpDepthMarketDataField.Turnover = *((double *)((byte *)_pDepthMarketData + 120));
        cSExpDepthMarketDataField.OpenInterest = *((double *)((byte *)_pDepthMarketData + 128));
        cSExpDepthMarketDataField.ClosePrice = *((double *)((byte *)_pDepthMarketData + 136));
        cSExpDepthMarketDataField.SettlementPrice = *((double *)((byte *)_pDepthMarketData + 144));
        cSExpDepthMarketDataField.UpperLimitPrice = *((double *)((byte *)_pDepthMarketData + 152));
        cSExpDepthMarketDataField.LowerLimitPrice = *((double *)((byte *)_pDepthMarketData + 160));
        cSExpDepthMarketDataField.PreDelta = *((double *)((byte *)_pDepthMarketData + 168));
        cSExpDepthMarketDataField.CurrDelta = *((double *)((byte *)_pDepthMarketData + 176));
        // UpdateTime and UpdateMillisec are four-byte ints at bytes 184 and 188, which keeps the
        // next double aligned at 192.
        cSExpDepthMarketDataField.UpdateTime = *((int *)((byte *)_pDepthMarketData + 184));
        cSExpDepthMarketDataField.UpdateMillisec = *((int *)((byte *)_pDepthMarketData + 188));
        // Each book level takes 32 bytes (bid price, bid volume, ask price, ask volume). Level 1
        // starts at byte 192 and level 5 at 192 + 4 * 32 = 320.
        cSExpDepthMarketDataField.BidPrice1 = *((double *)((byte *)_pDepthMarketData + 192));
        cSExpDepthMarketDataField.BidVolume1 = *((double *)((byte *)_pDepthMarketData + 200));
        cSExpDepthMarketDataField.AskPrice1 = *((double *)((byte *)_pDepthMarketData + 208));
        cSExpDepthMarketDataField.AskVolume1 = *((double *)((byte *)_pDepthMarketData + 216));
        cSExpDepthMarketDataField.BidPrice2 = *((double *)((byte *)_pDepthMarketData + 224));
        cSExpDepthMarketDataField.BidVolume2 = *((double *)((byte *)_pDepthMarketData + 232));
        cSExpDepthMarketDataField.AskPrice2 = *((double *)((byte *)_pDepthMarketData + 240));
        cSExpDepthMarketDataField.AskVolume2 = *((double *)((byte *)_pDepthMarketData + 248));
        cSExpDepthMarketDataField.BidPrice3 = *((double *)((byte *)_pDepthMarketData + 256));
        cSExpDepthMarketDataField.BidVolume3 = *((double *)((byte *)_pDepthMarketData + 264));
        cSExpDepthMarketDataField.AskPrice3 = *((double *)((byte *)_pDepthMarketData + 272));
        cSExpDepthMarketDataField.AskVolume3 = *((double *)((byte *)_pDepthMarketData + 280));
        cSExpDepthMarketDataField.BidPrice4 = *((double *)((byte *)_pDepthMarketData + 288));
        cSExpDepthMarketDataField.BidVolume4 = *((double *)((byte *)_pDepthMarketData + 296));
        cSExpDepthMarketDataField.AskPrice4 = *((double *)((byte *)_pDepthMarketData + 304));
        cSExpDepthMarketDataField.AskVolume4 = *((double *)((byte *)_pDepthMarketData + 312));
        cSExpDepthMarketDataField.BidPrice5 = *((double *)((byte *)_pDepthMarketData + 320));
        cSExpDepthMarketDataField.BidVolume5 = *((double *)((byte *)_pDepthMarketData + 328));
        cSExpDepthMarketDataField.AskPrice5 = *((double *)((byte *)_pDepthMarketData + 336));
        cSExpDepthMarketDataField.AskVolume5 = *((double *)((byte *)_pDepthMarketData + 344));
        // AveragePrice, at byte 352, is the last field read from the record.
        cSExpDepthMarketDataField.AveragePrice = *((double *)((byte *)_pDepthMarketData + 352));
        GetSpi((SpiHandle *)((byte *)_context + 4)).OnRspQryUserDepthMarketData(cSExpDepthMarketDataField, cSExpRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a native K-line list into a managed list, one entry per native element, then calls
    /// OnRspCalcUserInstrumentKLine once with the whole list.
    /// </summary>
    internal unsafe static void ForwardRspCalcKLine(RspCallbackContext *_context, KLineListData *_pKLineList, RspInfoData *_pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CExpCalcMgrBridge.CSExpRspInfoField cSExpRspInfoField = new CExpCalcMgrBridge.CSExpRspInfoField();
        cSExpRspInfoField.ErrorID = *((int *)_pRspInfo);
        cSExpRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte *)((byte *)_pRspInfo + 4));
        CExpCalcMgrBridge.CSExpKLineListField cSExpKLineListField = new CExpCalcMgrBridge.CSExpKLineListField();
        cSExpKLineListField.ExchangeID = CCLRTools.PtrCharToString((sbyte *)_pKLineList);
        cSExpKLineListField.InstrumentID = CCLRTools.PtrCharToString((sbyte *)_pKLineList + 9);
        cSExpKLineListField.KLineData = new List<CExpCalcMgrBridge.CSExpKLineDataField>();
        // The element count is an int at byte 40 and is read again on every pass. A count of 0 or
        // less gives an empty list, and the SPI is still called.
        for (int i = 0; i < *((int *)((byte *)_pKLineList + 40)); i++)
        {
            // The element array address is an int at byte 44, and each element is 176 bytes long;
            // element 2, for example, starts 352 bytes past that address.
            sbyte *pKLineData = (sbyte *)(*((int *)((byte *)_pKLineList + 44)) + i * 176);
            CExpCalcMgrBridge.CSExpKLineDataField cSExpKLineDataField = new CExpCalcMgrBridge.CSExpKLineDataField();
            cSExpKLineDataField.TradingDay = CCLRTools.PtrCharToString(pKLineData);
            // Pointer arithmetic on int* counts in four-byte steps, so index 3 is byte 12 of the
            // element.
            cSExpKLineDataField.UpdateTime = *((int *)pKLineData + 3);
            cSExpKLineDataField.ExchangeID = CCLRTools.PtrCharToString(pKLineData + 16);
            cSExpKLineDataField.InstrumentID = CCLRTools.PtrCharToString(pKLineData + 25);
            // double* index 7 is byte 56. The doubles run through index 21, at byte 168, and end
            // at byte 176, which equals the element stride.
            cSExpKLineDataField.LastPrice = *((double *)pKLineData + 7);
            cSExpKLineDataField.PreSettlementPrice = *((double *)pKLineData + 8);
            cSExpKLineDataField.PreClosePrice = *((double *)pKLineData + 9);
            // PreOpenInterest, Volume and OpenInterest are stored as doubles and cast to int, so
            // any fraction is dropped.
            cSExpKLineDataField.PreOpenInterest = (int)(*((double *)pKLineData + 10));
            cSExpKLineDataField.OpenPrice = *((double *)pKLineData + 11);
            cSExpKLineDataField.HighestPrice = *((double *)pKLineData + 12);
            cSExpKLineDataField.LowestPrice = *((double *)pKLineData + 13);
            cSExpKLineDataField.Volume = (int)(*((double *)pKLineData + 14));
            cSExpKLineDataField.Turnover = *((double *)pKLineData + 15);
            cSExpKLineDataField.OpenInterest = (int)(*((double *)pKLineData + 16));
            cSExpKLineDataField.ClosePrice = *((double *)pKLineData + 17);
            cSExpKLineDataField.SettlementPrice = *((double *)pKLineData + 18);
            cSExpKLineDataField.UpperLimitPrice = *((double *)pKLineData + 19);
            cSExpKLineDataField.LowerLimitPrice = *((double *)pKLineData + 20);
            cSExpKLineDataField.AveragePrice = *((double *)pKLineData + 21);
            cSExpKLineListField.KLineData.Add(cSExpKLineDataField);
        }
        // The SPI slot is four bytes into the context, the same place the other Forward methods
        // read it from.
        GetSpi((SpiHandle *)((byte *)_context + 4)).OnRspCalcUserInstrumentKLine(cSExpKLineListField, cSExpRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Converts a native trend list into managed trend entries and calls
    /// OnRspCalcUserInstrumentTrend once with the full list.
    /// </summary>
    internal unsafe static void ForwardRspCalcTrend(RspCallbackContext *_context, TrendListData *_pTrendList, RspInfoData *_pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)] bool bIsLast)
    {
        CExpCalcMgrBridge.CSExpRspInfoField cSExpRspInfoField = new CExpCalcMgrBridge.CSExpRspInfoField();
        cSExpRspInfoField.ErrorID = *((int *)_pRspInfo);
        cSExpRspInfoField.ErrorMsg = CCLRTools.PtrCharToString((sbyte *)((byte *)_pRspInfo + 4));
        CExpCalcMgrBridge.CSExpTrendListField cSExpTrendListField = new CExpCalcMgrBridge.CSExpTrendListField();
        cSExpTrendListField.ExchangeID = CCLRTools.PtrCharToString((sbyte *)_pTrendList);
        cSExpTrendListField.InstrumentID = CCLRTools.PtrCharToString((sbyte *)_pTrendList + 9);
        cSExpTrendListField.TrendData = new List<CExpCalcMgrBridge.CSExpTrendDataField>();
        // The count is an int at byte 40, the same place the K-line list keeps its count; a count
        // of 0 or less gives an empty list.
        for (int i = 0; i < *((int *)((byte *)_pTrendList + 40)); i++)
        {
            // Trend elements are 136 bytes apart, starting at the int address stored at byte 44;
            // element 3, for example, starts at offset 408.
            sbyte *pTrendData = (sbyte *)(*((int *)((byte *)_pTrendList + 44)) + i * 136);
            CExpCalcMgrBridge.CSExpTrendDataField cSExpTrendDataField = new CExpCalcMgrBridge.CSExpTrendDataField();
            cSExpTrendDataField.TradingDay = CCLRTools.PtrCharToString(pTrendData);
            cSExpTrendDataField.UpdateTime = *((int *)pTrendData + 3);
            cSExpTrendDataField.ExchangeID = CCLRTools.PtrCharToString(pTrendData + 16);
            cSExpTrendDataField.InstrumentID = CCLRTools.PtrCharToString(pTrendData + 25);
            cSExpTrendDataField.BusinessPrice = *((double *)pTrendData + 7);
            // PreSettlementPrice is read from double index 9 (byte 72) and PreClosePrice from
            // index 8 (byte 64).
            cSExpTrendDataField.PreSettlementPrice = *((double *)pTrendData + 9);
            cSExpTrendDataField.PreClosePrice = *((double *)pTrendData + 8);
            cSExpTrendDataField.AveragePrice = *((double *)pTrendData + 10);
            cSExpTrendDataField.Change = *((double *)pTrendData + 11);
            cSExpTrendDataField.ChangePct = *((double *)pTrendData + 12);
            cSExpTrendDataField.Volume = (int)(*((double *)pTrendData + 13));
            cSExpTrendDataField.Turnover = *((double *)pTrendData + 14);
            cSExpTrendDataField.TotalVolume = (int)(*((double *)pTrendData + 15));
            // TotalTurnover at index 16 is byte 128; it ends at 136, the element stride.
            cSExpTrendDataField.TotalTurnover = *((double *)pTrendData + 16);
            cSExpTrendListField.TrendData.Add(cSExpTrendDataField);
        }
        GetSpi((SpiHandle *)((byte *)_context + 4)).OnRspCalcUserInstrumentTrend(cSExpTrendListField, cSExpRspInfoField, nRequestID, bIsLast);
    }

    /// <summary>
    /// Reads the same record layout as ForwardRspQryDepthMarketData but has no response info,
    /// request ID or last flag. The result goes to OnRtnMarketData.
    /// </summary>
    internal unsafe static void ForwardRtnMarketData(RspCallbackContext *_context, DepthMarketData *_pDepthMarketData)
    {
        CExpCalcMgrBridge.CSExpDepthMarketDataField cSExpDepthMarketDataField = new CExpCalcMgrBridge.CSExpDepthMarketDataField();
        cSExpDepthMarketDataField.TradingDay = CCLRTools.PtrCharToString((sbyte *)_pDepthMarketData);
        cSExpDepthMarketDataField.ExchangeID = CCLRTools.PtrCharToString((sbyte *)((byte *)_pDepthMarketData + 40));
        cSExpDepthMarketDataField.InstrumentID = CCLRTools.PtrCharToString((sbyte *)_pDepthMarketData + 9);
        cSExpDepthMarketDataField.LastPrice = *((double *)((byte *)_pDepthMarketData + 56));
        cSExpDepthMarketDataField.PreSettlementPrice = *((double *)((byte *)_pDepthMarketData + 64));
        cSExpDepthMarketDataField.PreClosePrice = *((double *)((byte *)_pDepthMarketData + 72));
        cSExpDepthMarketDataField.PreOpenInterest = *((double *)((byte *)_pDepthMarketData + 80));
        cSExpDepthMarketDataField.OpenPrice = *((double *)((byte *)_pDepthMarketData + 88));
        cSExpDepthMarketDataField.HighestPrice = *((double *)((byte *)_pDepthMarketData + 96));
        cSExpDepthMarketDataField.LowestPrice = *((double *)((byte *)_pDepthMarketData + 104));
        cSExpDepthMarketDataField.Volume = (int)*((double *)((byte *)_pDepthMarketData + 112));
        cSExpDepthMarketDataField.Turnover = *((double *)((byte *)_pDepthMarketData + 120));
        cSExpDepthMarketDataField.OpenInterest = *((double *)((byte *)_pDepthMarketData + 128));
        cSExpDepthMarketDataField.ClosePrice = *((double *)((byte *)_pDepthMarketData + 136));
        cSExpDepthMarketDataField.SettlementPrice = *((double *)((byte *)_pDepthMarketData + 144));
        cSExpDepthMarketDataField.UpperLimitPrice = *((double *)((byte *)_pDepthMarketData + 152));
        cSExpDepthMarketDataField.LowerLimitPrice = *((double *)((byte *)_pDepthMarketData + 160));
        cSExpDepthMarketDataField.PreDelta = *((double *)((byte *)_pDepthMarketData + 168));
        cSExpDepthMarketDataField.CurrDelta = *((double *)((byte *)_pDepthMarketData + 176));
        cSExpDepthMarketDataField.UpdateTime = *((int *)((byte *)_pDepthMarketData + 184));
        cSExpDepthMarketDataField.UpdateMillisec = *((int *)((byte *)_pDepthMarketData + 188));
        cSExpDepthMarketDataField.BidPrice1 = *((double *)((byte *)_pDepthMarketData + 192));
        cSExpDepthMarketDataField.BidVolume1 = *((double *)((byte *)_pDepthMarketData + 200));
        cSExpDepthMarketDataField.AskPrice1 = *((double *)((byte *)_pDepthMarketData + 208));
        cSExpDepthMarketDataField.AskVolume1 = *((double *)((byte *)_pDepthMarketData + 216));
        cSExpDepthMarketDataField.BidPrice2 = *((double *)((byte *)_pDepthMarketData + 224));
        cSExpDepthMarketDataField.BidVolume2 = *((double *)((byte *)_pDepthMarketData + 232));
        cSExpDepthMarketDataField.AskPrice2 = *((double *)((byte *)_pDepthMarketData + 240));
        cSExpDepthMarketDataField.AskVolume2 = *((double *)((byte *)_pDepthMarketData + 248));
        cSExpDepthMarketDataField.BidPrice3 = *((double *)((byte *)_pDepthMarketData + 256));
        cSExpDepthMarketDataField.BidVolume3 = *((double *)((byte *)_pDepthMarketData + 264));
        cSExpDepthMarketDataField.AskPrice3 = *((double *)((byte *)_pDepthMarketData + 272));
        cSExpDepthMarketDataField.AskVolume3 = *((double *)((byte *)_pDepthMarketData + 280));
        cSExpDepthMarketDataField.BidPrice4 = *((double *)((byte *)_pDepthMarketData + 288));
        cSExpDepthMarketDataField.BidVolume4 = *((double *)((byte *)_pDepthMarketData + 296));
        cSExpDepthMarketDataField.AskPrice4 = *((double *)((byte *)_pDepthMarketData + 304));
        cSExpDepthMarketDataField.AskVolume4 = *((double *)((byte *)_pDepthMarketData + 312));
        cSExpDepthMarketDataField.BidPrice5 = *((double *)((byte *)_pDepthMarketData + 320));
        cSExpDepthMarketDataField.BidVolume5 = *((double *)((byte *)_pDepthMarketData + 328));
        cSExpDepthMarketDataField.AskPrice5 = *((double *)((byte *)_pDepthMarketData + 336));
        cSExpDepthMarketDataField.AskVolume5 = *((double *)((byte *)_pDepthMarketData + 344));
        cSExpDepthMarketDataField.AveragePrice = *((double *)((byte *)_pDepthMarketData + 352));
        // Only the market-data field object is passed on, since this callback carries no response
        // info.
        GetSpi((SpiHandle *)((byte *)_context + 4)).OnRtnMarketData(cSExpDepthMarketDataField);
    }

    /// <summary>
    /// Resolves the SPI stored in the slot's GCHandle. The cast fails for a target of another type,
    /// and a slot whose handle was never targeted yields null.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static CExpCalcMgrBridge.CCLRExpCalcSpi GetSpi(SpiHandle *_gcroot)
    {
        IntPtr handle = new IntPtr(*((int *)_gcroot));
        GCHandle gCHandle = (GCHandle)handle;
        return (CExpCalcMgrBridge.CCLRExpCalcSpi)gCHandle.Target;
    }

    /// <summary>
    /// Wraps the native SPI pointer in a managed CCLRExpMdAdptSpi and registers it with the adapter
    /// whose slot is four bytes into the context.
    /// </summary>
    internal unsafe static void RegisterSpi2(NativeCalcCallbacks *_context, NativeMdSpi *pspi)
    {
        CExpCalcMgrBridge.CCLRExpMdAdptSpi cCLRExpMdAdptSpi = new CExpCalcMgrBridge.CCLRExpMdAdptSpi(pspi);
        GetMdAdapter((MdAdapterHandle *)((byte *)_context + 4)).RegisterSpi(cCLRExpMdAdptSpi);
    }

    /// <summary>
    /// Turns nCount native request records into a managed list and passes it to the adapter's
    /// SubscribeQuote. The method returns 0 whatever the adapter does.
    /// </summary>
    internal unsafe static int SubscribeQuotes(NativeCalcCallbacks *_context, ReqDepthMarketData *_reqData, int nCount)
    {
        List<CExpCalcMgrBridge.CSExpReqDepthMarketDataField> cSExpReqDepthMarketDataList = new List<CExpCalcMgrBridge.CSExpReqDepthMarketDataField>();
        // When nCount is 0 or negative, no record is read, but SubscribeQuote is still called with
        // an empty list.
        if (0 < nCount)
        {
            ReqDepthMarketData *_ref = _reqData;
            int num = nCount;
            while (true)
            {
                CExpCalcMgrBridge.CSExpReqDepthMarketDataField cSExpReqDepthMarketDataField = new CExpCalcMgrBridge.CSExpReqDepthMarketDataField();
                // Each record holds ExchangeID at byte 0 and InstrumentID at byte 9.
                cSExpReqDepthMarketDataField.ExchangeID = CCLRTools.PtrCharToString((sbyte *)_ref);
                cSExpReqDepthMarketDataField.InstrumentID = CCLRTools.PtrCharToString((sbyte *)_ref + 9);
                cSExpReqDepthMarketDataList.Add(cSExpReqDepthMarketDataField);
                // Records are 40 bytes apart; with nCount 2, for example, they are read at offsets
                // 0 and 40.
                _ref = (ReqDepthMarketData *)((byte *)_ref + 40);
                num--;
                if (num == 0)
                {
                    break;
                }
            }
        }
        // The adapter slot is four bytes into the context, found through GetMdAdapter.
        GetMdAdapter((MdAdapterHandle *)((byte *)_context + 4)).SubscribeQuote(cSExpReqDepthMarketDataList);
        return 0;
    }

    /// <summary>
    /// Reads the same 40-byte records as SubscribeQuotes and passes the list to UnSubscribeQuote,
    /// again returning 0.
    /// </summary>
    internal unsafe static int UnSubscribeQuotes(NativeCalcCallbacks *_context, ReqDepthMarketData *_reqData, int nCount)
    {
        List<CExpCalcMgrBridge.CSExpReqDepthMarketDataField> cSExpReqDepthMarketDataList = new List<CExpCalcMgrBridge.CSExpReqDepthMarketDataField>();
        if (0 < nCount)
        {
            ReqDepthMarketData *_ref = _reqData;
            int num = nCount;
            while (true)
            {
                CExpCalcMgrBridge.CSExpReqDepthMarketDataField cSExpReqDepthMarketDataField = new CExpCalcMgrBridge.CSExpReqDepthMarketDataField();
                cSExpReqDepthMarketDataField.ExchangeID = CCLRTools.PtrCharToString((sbyte *)_ref);
                cSExpReqDepthMarketDataField.InstrumentID = CCLRTools.PtrCharToString((sbyte *)_ref + 9);
                cSExpReqDepthMarketDataList.Add(cSExpReqDepthMarketDataField);
                _ref = (ReqDepthMarketData *)((byte *)_ref + 40);
                num--;
                if (num == 0)
                {
                    break;
                }
            }
        }
        GetMdAdapter((MdAdapterHandle *)((byte *)_context + 4)).UnSubscribeQuote(cSExpReqDepthMarketDataList);
        return 0;
    }

    /// <summary>
    /// Reads a single request record (ExchangeID at byte 0, InstrumentID at byte 9) and returns the
    /// adapter's ReqQryMarketData result directly, unlike the subscribe methods.
    /// </summary>
    internal unsafe static int ReqQryMarketData2(NativeCalcCallbacks *_context, ReqQryDepthMarketData *_pReqQryDepthMarketData)
    {
        CExpCalcMgrBridge.CSExpReqQryDepthMarketDataField cSExpReqQryDepthMarketDataField = new CExpCalcMgrBridge.CSExpReqQryDepthMarketDataField();
        cSExpReqQryDepthMarketDataField.ExchangeID = CCLRTools.PtrCharToString((sbyte *)_pReqQryDepthMarketData);
        cSExpReqQryDepthMarketDataField.InstrumentID = CCLRTools.PtrCharToString((sbyte *)_pReqQryDepthMarketData + 9);
        return GetMdAdapter((MdAdapterHandle *)((byte *)_context + 4)).ReqQryMarketData(cSExpReqQryDepthMarketDataField);
    }

    /// <summary>
    /// Resolves the market-data adapter from its slot; the slot must hold a live handle from
    /// AllocMdAdapterHandle that SetMdAdapterTarget has pointed at an adapter.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static CExpCalcMgrBridge.CCLRExpMdAdptApi GetMdAdapter(MdAdapterHandle *_gcroot)
    {
        IntPtr handle = new IntPtr(*((int *)_gcroot));
        GCHandle gCHandle = (GCHandle)handle;
        return (CExpCalcMgrBridge.CCLRExpMdAdptApi)gCHandle.Target;
    }

    /// <summary>
    /// Used by ReleaseOnFailure when cleanup after a failed load throws: both the original failure
    /// and the cleanup failure travel in a ChainedException.
    /// </summary>
    internal static void ThrowNestedException(Exception innerException, Exception nestedException)
    {
        throw new ChainedException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }

    /// <summary>
    /// Throws a SerializableException with the message only; InitializeModule uses the overload
    /// that takes an inner exception.
    /// </summary>
    internal static void ThrowLoadError(string errorMessage)
    {
        throw new SerializableException(errorMessage);
    }

    internal static void ThrowLoadError(string errorMessage, Exception innerException)
    {
        throw new SerializableException(errorMessage, innerException);
    }

    /// <summary>
    /// Adds the handler to the shared ShutdownHandlerStack; ReportUnloadRegistrationFailure
    /// registers OnDomainUnload this way.
    /// </summary>
    internal static void RegisterUnloadHandler(EventHandler handler)
    {
        ShutdownHandlerStack.instance.AddHandler(handler);
    }

    /// <summary>
    /// Reads the 16-byte GUID layout: a four-byte Data1, two two-byte fields at bytes 4 and 6, then
    /// eight single bytes from 8 to 15. The multi-byte fields are read in the host's byte order.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static Guid ToGuid(GuidData* _guid)
    {
        return new Guid((uint)(*((int *)_guid)), *((ushort *)((byte *)_guid + 4)), *((ushort *)((byte *)_guid + 6)), *((byte *)_guid + 8), *((byte *)_guid + 9), *((byte *)_guid + 10), *((byte *)_guid + 11), *((byte *)_guid + 12), *((byte *)_guid + 13), *((byte *)_guid + 14), *((byte *)_guid + 15));
    }

    /// <summary>
    /// True only when __scrt_native_dllmain_reason is greater than 1; reasons 0 and 1 give false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        int result;
        if (__scrt_native_dllmain_reason <= 1u)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return result != 0;
    }

    /// <summary>
    /// Ignores the cookie and returns 0 on every call.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static int KeepAliveCookie(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when process startup exists and the default domain is not yet initialized, or when
    /// domain startup exists, native init has not run and the native startup state is still its
    /// default.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeStartupReady()
    {
        int result;
        if (HasProcessStartup() && !DefaultDomainInitialized || HasDomainStartup() && !NativeInitialized && __scrt_current_native_startup_state == default(StartupState))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return (byte)result != 0;
    }

    /// <summary>
    /// Reports DomainStarted, not the Initialized field.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool GetInitializedFlag()
    {
        return DomainStarted;
    }

    /// <summary>
    /// Closes the gate that OnDomainUnload checks, so later unload events do nothing.
    /// </summary>
    internal static void ResetUnloadGate()
    {
        UnloadEventsRegistered = 0;
    }

    /// <summary>
    /// Allows OnDomainUnload's Interlocked.Exchange to succeed again for the next unload.
    /// </summary>
    internal static void ResetUnloadInProgress()
    {
        UnloadInProgress = 0;
    }

    internal static void ResetInitialized()
    {
        Initialized = false;
    }

    /// <summary>
    /// Each of these Reset methods writes default(LoaderState) into one of the four LoaderState
    /// fields.
    /// </summary>
    internal static void ResetQuaternaryState()
    {
        QuaternaryLoaderState = default(LoaderState);
    }

    internal static void ResetTertiaryState()
    {
        TertiaryLoaderState = default(LoaderState);
    }

    internal static void ResetPrimaryState()
    {
        PrimaryLoaderState = default(LoaderState);
    }

    internal static void ResetSecondaryState()
    {
        SecondaryLoaderState = default(LoaderState);
    }

    /// <summary>
    /// Records the default-domain failure message in the context's error handle, then marks the
    /// default domain initialized.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static void ReportDefaultDomainInitFailure(ModuleLoadContext* context)
    {
        // The message is stored before MarkDefaultDomainInitialized() runs, so a failure there is reported with this text.
        SetErrorMessage((ErrorHandle*)context, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        MarkDefaultDomainInitialized();
    }

    /// <summary>
    /// Records the unload-registration failure message, then registers OnDomainUnload; if
    /// registration throws, the message already describes that step.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    internal unsafe static void ReportUnloadRegistrationFailure(ModuleLoadContext* context)
    {
        SetErrorMessage((ErrorHandle*)context, "The C++ module failed to load during registration for the unload events.\n");
        RegisterUnloadHandler(new EventHandler(OnDomainUnload));
    }

    /// <summary>
    /// Runs the app exit callbacks; OnDomainUnload and ReleaseOnFailure call this after they
    /// decrement DomainCount.
    /// </summary>
    [SecurityCritical]
    internal static void RunAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// The exit callback runs first. The native runtime is shut down with _cexit only when NativeRuntimeStarted is
    /// set, and the startup state is reset alongside it so a later start begins from default. The
    /// cookie is ignored and 0 is always returned.
    /// </summary>
    [SecurityCritical]
    internal unsafe static int ShutdownNativeRuntime(void* cookie)
    {
        _exit_callback();
        // DefaultDomainInitialized and NativeInitialized are cleared on every call, whether or not
        // the native runtime was started.
        DefaultDomainInitialized = false;
        if (NativeRuntimeStarted)
        {
            _cexit();
            __scrt_current_native_startup_state = default(StartupState);
            NativeRuntimeStarted = false;
        }
        NativeInitialized = false;
        return 0;
    }

    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void OnDomainUnload(object sender, EventArgs e)
    {
        // Runs only after the unload gate is open, and Interlocked.Exchange returns 0 only to the
        // first caller, so repeated unload events do the work once.
        if (UnloadEventsRegistered != 0 && Interlocked.Exchange(ref UnloadInProgress, 1) == 0)
        {
            // The count is decremented before the app exit callbacks run, and ResetStartup() runs only for
            // the caller that brought it to zero.
            bool last = Interlocked.Decrement(ref DomainCount) == 0;
            RunAppExitCallback();
            if (last)
            {
                ResetStartup();
            }
        }
    }

    [SecurityCritical,
     DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void ReleaseOnFailure(ModuleLoadContext* context, Exception innerException)
    {
        try
        {
            bool last = Interlocked.Decrement(ref DomainCount) == 0;
            RunAppExitCallback();
            if (last)
            {
                ResetStartup();
            }
        }
        catch (Exception ex)
        {
            ThrowNestedException(innerException, ex);
        }
        catch
        {
            ThrowNestedException(innerException, null);
        }
    }

    /// <summary>
    /// Gives the load context a fresh error-message handle and returns the same pointer; it must
    /// run before InitializeModule writes a message.
    /// </summary>
    [SecurityCritical]
    internal unsafe static ModuleLoadContext* AllocModuleErrorHandle(ModuleLoadContext* context)
    {
        AllocErrorHandle((ErrorHandle*)context);
        return context;
    }

    /// <summary>
    /// Frees the error handle and zeroes its slot, so GetErrorMessage must not run on this context
    /// afterward.
    /// </summary>
    [SecurityCritical]
    internal unsafe static void FreeModuleErrorHandle(ModuleLoadContext* context)
    {
        FreeErrorHandle((ErrorHandle*)context);
    }

    /// <summary>
    /// Sets a default failure message, counts this domain and then runs CompleteStartup. On any
    /// failure it undoes the count and throws a load error built from the message the context holds
    /// at that moment.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal unsafe static void InitializeModule(ModuleLoadContext* context)
    {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            // This is the fallback text; later SetErrorMessage calls on the same context replace
            // it, and that newer text is what ends up in the thrown error.
            SetErrorMessage((ErrorHandle*)context, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment sits in a finally block after PrepareConstrainedRegions, so it cannot
            // be interrupted partway, and flag records that it actually ran.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref DomainCount);
                flag = true;
            }
            CompleteStartup(context);
        }
        catch (Exception ex)
        {
            // ReleaseOnFailure runs only when the increment happened, so DomainCount never drops
            // below the number of successful increments.
            if (flag)
            {
                ReleaseOnFailure(context, ex);
            }
            // If ReleaseOnFailure itself fails, its ChainedException escapes instead of this load
            // error.
            ThrowLoadError(GetErrorMessage((ErrorHandle*)context), ex);
        }
        catch
        {
            if (flag)
            {
                ReleaseOnFailure(context, null);
            }
            // A non-Exception throw takes the same cleanup path, with null as the inner exception.
            ThrowLoadError(GetErrorMessage((ErrorHandle*)context), (Exception)null);
        }
    }

    /// <summary>
    /// Reads the message string from the error handle stored as an int in the slot's first four
    /// bytes.
    /// </summary>
    [SecuritySafeCritical]
    internal unsafe static string GetErrorMessage(ErrorHandle* _this)
    {
        IntPtr handle = new IntPtr(*((int *)_this));
        GCHandle gCHandle = (GCHandle)handle;
        return (string)gCHandle.Target;
    }

    /// <summary>
    /// Retargets the existing handle to the new message; the slot must already hold a handle from
    /// AllocErrorHandle.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    internal unsafe static ErrorHandle* SetErrorMessage(ErrorHandle* _this, string val)
    {
        IntPtr handle = new IntPtr(*((int *)_this));
        GCHandle gCHandle = (GCHandle)handle;
        gCHandle.Target = val;
        return _this;
    }

    /// <summary>
    /// Frees the handle and writes 0 into the slot.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    internal unsafe static void FreeErrorHandle(ErrorHandle* _this)
    {
        IntPtr handle = new IntPtr(*((int *)_this));
        GCHandle gCHandle = (GCHandle)handle;
        gCHandle.Free();
        *((int *)_this) = 0;
    }

    /// <summary>
    /// Creates an empty normal handle and stores its value, narrowed to int, in the slot's first
    /// four bytes.
    /// </summary>
    [SecuritySafeCritical,
     DebuggerStepThrough]
    internal unsafe static ErrorHandle* AllocErrorHandle(ErrorHandle* _this)
    {
        GCHandle gCHandle = GCHandle.Alloc(null);
        IntPtr intPtr = (IntPtr)gCHandle;
        *((int *)_this) = (int)intPtr;
        return _this;
    }

    /// <summary>
    /// Returns the boxed GCHandle built from ExitCallbackHandle, or null when no handle is held.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    internal unsafe static ValueType GetExitCallbackTarget()
    {
        if (ExitCallbackHandle != null)
        {
            IntPtr handle = new IntPtr(ExitCallbackHandle);
            return (ValueType)GCHandle.FromIntPtr(handle);
        }
        return null;
    }

    [SecurityCritical,
     DebuggerStepThrough]
    internal unsafe static void SetExitCallbackTarget(object value)
    {
        // The stored handle is cleared before StoreExitCallbackTarget(value) runs.
        ExitCallbackHandle = null;
        StoreExitCallbackTarget(value);
    }

    /// <summary>
    /// True when ReadExitCallbackTarget returns a non-null target.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasExitCallbackTarget()
    {
        int result;
        if (ReadExitCallbackTarget() == null)
        {
            result = 0;
        }
        else
        {
            result = 1;
        }
        return (byte)result != 0;
    }

    /// <summary>
    /// When no target exists, this creates a new object as the target and restarts the count at 0,
    /// so the first call after a clear leaves the count at 1.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    internal static void IncrementExitCallbackRef()
    {
        if (!HasExitCallbackTarget())
        {
            SetExitCallbackTarget(new object());
            ExitCallbackRefCount = 0;
        }
        ExitCallbackRefCount++;
    }

    [SecurityCritical,
     DebuggerStepThrough]
    internal static void DecrementExitCallbackRef()
    {
        // Every call must match an earlier increment. ClearExitCallbackTarget() runs only when the count reaches
        // exactly 0, and an extra call drives it negative without running ClearExitCallbackTarget() again.
        ExitCallbackRefCount--;
        if (ExitCallbackRefCount == 0)
        {
            ClearExitCallbackTarget();
        }
    }

    /// <summary>
    /// Opens a scope and reports whether a target exists afterward; each call must later be paired
    /// with LeaveExitCallbackScope.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnterExitCallbackScope()
    {
        IncrementExitCallbackRef();
        return HasExitCallbackTarget();
    }

    /// <summary>
    /// Closes a scope opened by EnterExitCallbackScope.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    internal static void LeaveExitCallbackScope()
    {
        DecrementExitCallbackRef();
    }

    /// <summary>
    /// Opens an exit-callback scope. When a target exists, it allocates a 128-byte unmanaged block,
    /// stores its encoded address as both begin and end (an empty list) and records size 32.
    /// Returns 1 on that path, otherwise 0.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    internal unsafe static int _initatexit_m()
    {
        bool expected = true;
        int result = 0;
        if (EnterExitCallbackScope() == expected)
        {
            // Marshal.AllocHGlobal throws OutOfMemoryException when it cannot allocate, so this
            // step never stores a null block.
            IntPtr block = Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)EncodePointer(block.ToPointer());
            __onexitend_m = __onexitbegin_m;
            __exit_list_size = 32u;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Sets up the domain exit list the same way as _initatexit_m, but returns 1 even when no
    /// target exists and the list is left untouched.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    internal unsafe static int _initatexit_app_domain()
    {
        bool expected = true;
        if (EnterExitCallbackScope() == expected)
        {
            IntPtr block = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(block.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Gets the module that contains ModuleAnchor, which is the module whose metadata tokens
    /// ResolveFunctionPointer resolves.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetCurrentModuleHandle()
    {
        return typeof(ModuleAnchor).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the incoming pointer value as a metadata token, resolves it to a method in this
    /// module and returns that method's native entry point as a function pointer.
    /// </summary>
    [SecurityCritical,
     DebuggerStepThrough]
    internal unsafe static delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetCurrentModuleHandle();
        RuntimeMethodHandle methodHandle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr functionPointer = methodHandle.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}
