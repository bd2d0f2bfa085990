using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using SELLAFEN.OptionBase;
using Xunit;

namespace Prironor.Tests.Sellafen
{
    /// <summary>
    /// Option class 510050 (options in market TSTO, underlying 510050 at 3.0) served by a small quote
    /// source. Option prices are Black-Scholes prices at r = 5% for the volatility named in each line,
    /// valued on 2026-01-01 (73 days to 2026-03-15, 140 days to 2026-05-21).
    /// </summary>
    public class OptionBaseTests
    {
        private const string OptionMarket = "TSTO";

        static OptionBaseTests()
        {
            string dir = IUVUserContext.MarketDataFilePath;
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "device.hs"),
                "[{\"Name\":\"510050\",\"IUVMarketCode\":\"TSTO\",\"MarketType\":\"TSTO\",\"UnderlyingCode\":\"510050\",\"UnderlyingMarketCode\":\"TSTS\"}," +
                "{\"Name\":\"510300\",\"IUVMarketCode\":\"TSTO\",\"MarketType\":\"TSTO\",\"UnderlyingCode\":\"510300\",\"UnderlyingMarketCode\":\"TSTS\"}]");
            IuvContext.QuoteAdapter.Register(new ChainSource());
            OptionShotManager.Instance.ValuationDate = new DateTime(2026, 1, 1);
            OptionShotManager.Instance.InterestRate = 0.05;
        }

        [Fact]
        public void OptionChainOfAClassComesFromTheQuoteAdapterInExpiryAndStrikeOrder()
        {
            var helper = SELLAFENOptionHelper.Instance;

            var chain = helper.GetOptionListOfBread(helper.GetOptionInfo("510050"));

            Assert.Equal(new[] { "10000005", "10000001", "10000002", "10000003", "10000004" }, chain.Select(o => o.ProdCode));
        }

        [Fact]
        public void IVSnapshotsRecoverTheVolatilityOfTheOptionPrices()
        {
            var iv = OptionShotManager.Instance.GetIVSnapShot("510050").ToDictionary(s => s.ProdCode);

            var call = iv[IVManager.TopicString_IV + "10000001"];
            Assert.Equal(IVManager.MarketCode_IV, call.MarketCode);
            Assert.Equal(0.20, call.TheoIV, 2);
            Assert.Equal(0.25, call.IVBidInfos[0].IV, 2);
            Assert.Equal(0.562, call.Delta, 2);
            Assert.Equal(0.30, iv[IVManager.TopicString_IV + "10000003"].TheoIV, 2);

            var put = iv[IVManager.TopicString_IV + "10000002"];
            Assert.Equal(0.20, put.TheoIV, 2);
            Assert.True(put.Delta < 0);
        }

        [Fact]
        public void IVSnapshotsOfOneExpiryUseThatExpirysTime()
        {
            var iv = OptionShotManager.Instance.GetIVSnapShot("510050", null, 20260521);

            var only = Assert.Single(iv);
            Assert.Equal(IVManager.TopicString_IV + "10000004", only.ProdCode);
            Assert.Equal(0.20, only.TheoIV, 2);
        }

        [Fact]
        public void PriceBelowIntrinsicValueHasNoImpliedVolatility()
        {
            var iv = OptionShotManager.Instance.GetIVSnapShot("510050", null, 20260315).Single(s => s.ProdCode == IVManager.TopicString_IV + "10000005");

            Assert.Equal(0, iv.TheoIV);
            Assert.Equal(0, iv.Delta);
        }

        [Fact]
        public void MonthsOfAClassCarryTheUnderlying()
        {
            var months = OptionShotManager.Instance.GetMonthsInfos("510050");

            Assert.Equal(new[] { "202603", "202605" }, months.Select(m => m.ExpireMonth));
            Assert.All(months, m => Assert.Equal("510050", m.Underlying.ProdCode));
        }

        private sealed class ChainSource : VirtualQuoteBase
        {
            private readonly List<QuoteSnapshot> underlyings = new List<QuoteSnapshot>()
            {
                new QuoteSnapshot() { ProdCode = "510050", MarketCode = "TSTS", LastPrice = 3.0m },
                new QuoteSnapshot() { ProdCode = "510300", MarketCode = "TSTS", LastPrice = 4.0m },
            };

            private readonly List<QuoteSnapshot> options = new List<QuoteSnapshot>()
            {
                Option("10000001", "C", 3.0m, 20260315, 0.1221m, 0.1485m), // 20%, bid at 25%
                Option("10000002", "P", 3.0m, 20260315, 0.0922m, 0m),      // 20%
                Option("10000003", "C", 3.2m, 20260315, 0.0943m, 0m),      // 30%
                Option("10000004", "C", 3.0m, 20260521, 0.1770m, 0m),      // 20%
                Option("10000005", "C", 2.5m, 20260315, 0.4000m, 0m),      // under intrinsic
                Option("20000001", "C", 4.0m, 20260315, 0.1000m, 0m, "510300"),
                Option("30000001", "C", 3.0m, 20260315, 0.1221m, 0m, "510050", "OTHER"),
            };

            private static QuoteSnapshot Option(string code, string callPut, decimal strike, int expire, decimal last, decimal bid,
                string underlying = "510050", string market = OptionMarket)
            {
                var o = new QuoteSnapshot()
                {
                    ProdCode = code, MarketCode = market, CallPut = callPut, ExercisePrice = strike, ExpireDate = expire,
                    LastPrice = last, Underlying = underlying,
                };
                if (bid > 0)
                {
                    o.BidInfos.Add(new BidOfferInfo() { No = 1, Price = bid });
                }

                return o;
            }

            public override IList<QuoteSnapshot> GetUnderlyingList(List<string> marketCodes)
            {
                return marketCodes.Contains(OptionMarket) ? underlyings : new List<QuoteSnapshot>();
            }

            public override IList<QuoteSnapshot> GetProductList(OptionFilterParam filter)
            {
                return options.Where(o => filter.MarketCodes.Contains(o.MarketCode)).ToList();
            }

            public override QuoteSnapshot GetSnapshot(string prodCode, string marketCode, object targetObj = null, Action<QuoteSnapshot> callback = null)
            {
                return underlyings.Concat(options).FirstOrDefault(s => s.ProdCode == prodCode && s.MarketCode == marketCode);
            }

            public override IList<QuoteSnapshot> GetSnapshot(IList<QuoteCode> codes, object targetObj = null, Action<IList<QuoteSnapshot>> callback = null)
            {
                return underlyings.Concat(options).Where(s => codes.Contains(new QuoteCode(s.ProdCode, s.MarketCode))).ToList();
            }
        }
    }
}
