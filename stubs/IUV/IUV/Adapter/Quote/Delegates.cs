// Stand-in for the IUV quote platform: not served by any package registry.
using System.Collections.Generic;
using IUV.Common.Models;

namespace IUV.Adapter.Quote
{
    public delegate void OnQuotePublishedEventHandler(object sender, QuoteSnapshot snapshot);

    public delegate void OnServerStatusChangedEventHandler(object sender, ServerInfo serverInfo, SessionStatus status);

    public delegate void OnSessionStatusChangedEventHandler(object sender, ServerInfo serverInfo, MarketInfo marketInfo, SessionStatus status);

    public delegate void OnMarketInitializedEventHandler(object sender, ServerInfo serverInfo, MarketInfo marketInfo);

    public delegate void OnQuoteInitializedEventHandler(object sender, Adapter adapter, SessionStatus status);

    public delegate void OnQuoteDataInitializedEventHandler(object sender, List<string> marketCodeList);

    public delegate void OnReceiveSubscribeResultEventHandler(object sender, SubscribeResultInfo info);
}
