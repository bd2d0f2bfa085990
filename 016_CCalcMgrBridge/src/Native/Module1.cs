// The factory the bridge calls; the engine now comes from its managed stand-in and the pointer is a GCHandle to it.
using System.Runtime.InteropServices;
using NativeEngines.TradeCalc;

internal static unsafe class Module1
{
    internal static NativeRuntime.CTradeCalcApi* CreateTradeCalcApi() =>
        (NativeRuntime.CTradeCalcApi*)GCHandle.ToIntPtr(GCHandle.Alloc(new TradeCalcEngine()));
}
