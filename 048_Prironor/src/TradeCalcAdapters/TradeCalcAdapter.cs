using CCalcMgrBridge;
using TradeCalcAdapters;
using TradeCalcNotifications;

namespace TradeCalcAdapters {
  /// <summary>
  /// Adapter whose query method does no calculation; it only keeps the sink handed to RegisterSpi.
  /// </summary>
  class TradeCalcAdapter : CCLRTradeCalcAdapterApi {
    public CCLRTradeCalcAdapterSpi Spi;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void RegisterSpi(CCLRTradeCalcAdapterSpi spi) {
      Spi = spi;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int ReqQueryMaxOrderVolume(CSCalcReqQueryMaxOrderVolumeField request, int requestId) {
      // Always returns zero without touching the request or using Spi.
      return 0;
    }
  }
}
