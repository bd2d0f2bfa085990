using System;
using System.Collections.Concurrent;
using CCalcMgrBridge;
using TradeCalcAdapters;
using TradeCalcNotifications;

namespace TradeCalcAdapters {
  /// <summary>
  /// Adapter the engine asks for the counter's figures. It keeps the sink handed to RegisterSpi, and the
  /// accounts' funds and the instruments' contract multiples that TradeCalcGateway pushes, to answer
  /// the max-volume query.
  /// </summary>
  class TradeCalcAdapter : CCLRTradeCalcAdapterApi {
    public CCLRTradeCalcAdapterSpi Spi;
    private readonly ConcurrentDictionary<string, CSCalcTradingAccountField> accounts = new ConcurrentDictionary<string, CSCalcTradingAccountField>();
    private readonly ConcurrentDictionary<string, double> volumeMultiples = new ConcurrentDictionary<string, double>();

    public void OnRtnTradingAccount(CSCalcTradingAccountField account) {
      accounts[account.FundAccount ?? ""] = account;
    }

    public void OnRtnInstrument(CSCalcInstrumentField instrument) {
      volumeMultiples[instrument.ExchangeID + "." + instrument.InstrumentID] = instrument.VolumeMultiple;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void RegisterSpi(CCLRTradeCalcAdapterSpi spi) {
      Spi = spi;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int ReqQueryMaxOrderVolume(CSCalcReqQueryMaxOrderVolumeField request, int requestId) {
      // The whole volume the account's available funds pay for at the order price: each unit costs the
      // price times the contract multiple (1 for an instrument not pushed). No price or no funds known: 0.
      CSCalcTradingAccountField account;
      if (request == null || request.OrderPrice <= 0 || !accounts.TryGetValue(request.FundAccount ?? "", out account))
        return 0;
      double multiple;
      if (!volumeMultiples.TryGetValue(request.ExchangeID + "." + request.InstrumentID, out multiple) || multiple <= 0)
        multiple = 1;
      double volume = Math.Floor(account.AvailableBalance / (request.OrderPrice * multiple));
      return volume <= 0 ? 0 : volume >= int.MaxValue ? int.MaxValue : (int)volume;
    }
  }
}
