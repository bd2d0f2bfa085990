// Stand-in for the IUV quote platform: not served by any package registry.
// The option classes of the platform's markets (read by 029 IUVMarketHelper.GetInitOptionClass):
// 50ETF (510050) options, quoted by the platform's H5 source in market XSHG, and the Zhengzhou
// sugar options SR on the future SR701 in market XZCE (CTP exchange CZCE). MarketType is the
// platform's market type a screen lists the class under (IUVMarketHelper.GetIuvMarketType: "UZ",
// the one the screens open on, and "ZJ" Zhengzhou).
[
  { "Name": "510050", "IUVName": "50ETF", "IUVMarketCode": "XSHG", "CTPMarketCode": "XSHG", "MarketType": "UZ", "MainName": "50ETF",
    "MarketCode": "XSHG", "UnderlyingCode": "510050", "UnderlyingMarketCode": "XSHG", "UnderlyingMarketType": "UZ",
    "MainMarketCode": "XSHG", "MainMarketType": "UZ" },
  { "Name": "SR", "IUVName": "SR", "IUVMarketCode": "XZCE", "CTPMarketCode": "CZCE", "MarketType": "ZJ", "MainName": "SR",
    "MarketCode": "XZCE", "UnderlyingCode": "SR701", "UnderlyingMarketCode": "XZCE", "UnderlyingMarketType": "ZJ",
    "MainMarketCode": "CZCE", "MainMarketType": "ZJ" }
]
