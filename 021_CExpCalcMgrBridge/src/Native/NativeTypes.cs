// Native types of the mixed-mode image, declared empty: the glue only holds pointers to them and reads them by byte offset.
namespace Utilities
{
    public struct NativeCalcApi { }
    public struct NativeCalcCallbacks { }
    public struct NativeMdSpi { }
    public struct MdAdapterHandle { }
    public struct SpiHandle { }
    public struct RspCallbackContext { }
    public struct RspInfoData { }
    public struct UserInstrumentData { }
    public struct DepthMarketData { }
    public struct KLineListData { }
    public struct TrendListData { }
    public struct ReqDepthMarketData { }
    public struct ReqQryDepthMarketData { }
    public struct ModuleLoadContext { }
    public struct LoaderState { }
    public struct ErrorHandle { }
    public struct GuidData { }
    public struct UnwindFrame { }
}
