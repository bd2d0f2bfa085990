// Native types of the mixed-mode image, declared empty: the bridge only holds pointers to them.
namespace NativeRuntime
{
    public struct CTradeCalcApi { }
    public struct CCLRTradeCalcAdapterApi { }
    public struct CCLRTradeCalcAdapterSpi { }
}

