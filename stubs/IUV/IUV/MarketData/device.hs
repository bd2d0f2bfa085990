// Stand-in for the IUV quote platform: not served by any package registry.
// The option classes of the platform's markets (read by 029 IUVMarketHelper.GetInitOptionClass):
// 50ETF (510050) options, quoted by the platform's H5 source in market XSHG. MarketType is the
// platform's market type the screens open on (the first of IUVMarketHelper.GetIuvMarketType).
[
  { "Name": "510050", "IUVName": "50ETF", "IUVMarketCode": "XSHG", "CTPMarketCode": "XSHG", "MarketType": "UZ", "MainName": "50ETF",
    "MarketCode": "XSHG", "UnderlyingCode": "510050", "UnderlyingMarketCode": "XSHG", "UnderlyingMarketType": "UZ",
    "MainMarketCode": "XSHG", "MainMarketType": "UZ" }
]
