// Native types of the mixed-mode image, declared empty: the glue only holds pointers to them and reads them by byte offset.
internal enum InitProgress { NotStarted, Initializing, Initialized }

/// <summary>
/// None of these structs has fields: code only passes pointers to them and casts those pointers to
/// reach data at byte offsets.
/// </summary>
internal struct allocator { }
internal struct StringAllocator { }
internal struct StringPair { }
internal struct StringPairAlt { }
/// <summary>
/// stringReset and stringAssign read this through casts: the first 4 bytes hold the heap buffer
/// address when capacity is 16 or more, otherwise the characters sit inline; size and capacity come
/// through the same pointer cast to StringPair*.
/// </summary>
internal struct StdString { }
internal struct StringValue { internal struct _Bxty { } }
internal struct exception_ptr { }
internal struct SelectTag { }
internal struct NoInitTag { }
internal struct ArgsTag { }
internal struct NativeBlockA { }
internal struct NativeBlockB { }
internal struct NativeBlockC { }
internal struct NativeBlockD { }
internal struct NativeBlockE { }
internal struct SLIST_HEADER { }
internal struct SLIST_ENTRY { }
internal struct tm { }
internal struct _SYSTEMTIME { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct _GUID { }
internal struct __std_exception_data { }
internal struct ThrowInfo { }
internal struct FrameInfo { }
internal struct LoadSupport { }
internal struct MessageRoot { }
internal struct CDate { }
internal struct CEvent { internal enum EWAIT { WAIT_SIGNALED, WAIT_TIMEOUT, WAIT_FAILED } }
internal struct CThread { }
internal struct RspInfoField { }
internal struct CmdField { }
internal struct CmdDBField { }
internal struct CmdStatusField { }
internal struct CmdRiskField { }
internal struct CmdInsert { }
internal struct CmdAction { }
internal struct RspCmdInsert { }
internal struct RspCmdAction { }
internal struct MarketDataReq { }
internal struct SStapiSubscribeMarketField { }
internal struct CsapiDBAdapter { }
/// <summary>
/// tradeAdapterDestroy frees the TradeAdapterRoot that sits 4 bytes into this struct, and
/// mdAdapterDestroy does the same for StMdAdapter.
/// </summary>
internal struct StTradeAdapter { }
internal struct StTradeSpiBase { }
internal struct StMdAdapter { }
internal struct CTradeSpiBridge { }
internal struct TradeAdapterRoot { }
internal struct MdAdapterRoot { }
internal struct DbAdapterRoot { }
internal struct CmdSpiRoot { }

namespace CMDBridge
{
    /// <summary>
    /// GetTradeCmdFrm casts a GCHandle value to this pointer type, so such a pointer names a
    /// managed engine object, not struct memory.
    /// </summary>
    public struct StTradeCmdFrm { }
    public struct NativeCmdSpi { }
    public struct NativeCmdAdapter { }
    public struct ThostFtdcMdSpi { }
    public struct StTradeSpi { }
    public struct CmdOrderField { }
}
