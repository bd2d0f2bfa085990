// Stand-in for the IUV quote platform: not served by any package registry.
// The option classes of the platform's markets (read by 029 IUVMarketHelper.GetInitOptionClass):
// 50ETF (510050) options, quoted by the platform's H5 source in market XSHG, and the Zhengzhou
// sugar options SR on the future SR701 in market XZCE (CTP exchange CZCE). MarketType is the
// platform's market type a screen lists the class under (IUVMarketHelper.GetIuvMarketType: "UZ",
// the one the screens open on, and "ZJ" Zhengzhou). The T offer board (040) finds a class's
// options by their underlying: NameMatching 2 on the markets XSHG, XSHE and XZCE (the underlying's
// code holds the class name), and the class's Markets and Underlyings. The Hang Seng Index
// options HSI (Hong Kong Futures Exchange, market XHKF, platform market HKEX) are listed under
// "EF", the platform's Hong Kong market type: the 3D smile (042) asks only foreign markets.
[
  { "Name": "510050", "IUVName": "50ETF", "IUVMarketCode": "XSHG", "CTPMarketCode": "XSHG", "MarketType": "UZ", "MainName": "50ETF",
    "MarketCode": "XSHG", "UnderlyingCode": "510050", "UnderlyingMarketCode": "XSHG", "UnderlyingMarketType": "UZ",
    "MainMarketCode": "XSHG", "MainMarketType": "UZ",
    "NameMatching": 2, "Markets": [ "XSHG" ], "Underlyings": [ "510050" ] },
  { "Name": "SR", "IUVName": "SR", "IUVMarketCode": "XZCE", "CTPMarketCode": "CZCE", "MarketType": "ZJ", "MainName": "SR",
    "MarketCode": "XZCE", "UnderlyingCode": "SR701", "UnderlyingMarketCode": "XZCE", "UnderlyingMarketType": "ZJ",
    "MainMarketCode": "CZCE", "MainMarketType": "ZJ",
    "NameMatching": 2, "Markets": [ "XZCE" ], "Underlyings": [ "SR701" ] },
  { "Name": "HSI", "IUVName": "HSI", "IUVMarketCode": "XHKF", "CTPMarketCode": "HKEX", "MarketType": "EF", "MainName": "HSI",
    "MarketCode": "XHKF", "UnderlyingCode": "HSI", "UnderlyingMarketCode": "XHKF", "UnderlyingMarketType": "EF",
    "MainMarketCode": "HKEX", "MainMarketType": "EF",
    "NameMatching": 2, "Markets": [ "XHKF" ], "Underlyings": [ "HSI" ] }
]
