using System;
using System.Collections.Generic;
using System.Linq;
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using Xunit;

namespace Prironor.Tests.SellafenScreens
{
    /// <summary>
    /// The composite-build source (007 SELLAFEN.QuoteAdapter.Main) joined to the platform adapter, as the
    /// composite monitor (038) joins it, building one-minute lines of a basket from its legs' one-minute
    /// bars (market TSTC, one session 09:30-09:32 on 2026-01-05).
    /// </summary>
    public class CompositeBuildTests
    {
        private const string Market = "TSTC";

        static CompositeBuildTests()
        {
            IuvContext.QuoteAdapter.Register(new LegSource());
            IuvContext.QuoteAdapter.Register(new SELLAFEN.QuoteAdapter.Main());
        }

        [Fact]
        public void BasketLineIsTheUnitWeightedAverageOfItsLegs()
        {
            var legs = new List<OptionCompositeBuildMonitorModel>
            {
                new OptionCompositeBuildMonitorModel { ProdCode = "C1", MarketCode = Market, Mic = Market, Signal = 1, ContractUnit = 10000, NumberOfHands = 1 },
                new OptionCompositeBuildMonitorModel { ProdCode = "U1", MarketCode = Market, Mic = Market, Signal = 1, ContractUnit = 1, NumberOfHands = 100, IsUnderlying = true },
            };

            var lines = IuvContext.QuoteAdapter.GetOptionCompositeBuildMonitorKLineByOffset(legs, KLinePeriod.min1);

            // (0.5 * 10000 + 3.0 * 100) / 10001 and (0.6 * 10000 + 3.1 * 100) / 10001, at the option's 3 places.
            Assert.Equal(new[] { 0.530m, 0.631m }, lines.Select(k => k.ClosePrice));
            Assert.Equal(new[] { 931, 932 }, lines.Select(k => k.Time));
        }

        [Fact]
        public void LegsWhoseUnitsCancelGiveTheHandWeightedSpread()
        {
            var legs = new List<OptionCompositeBuildMonitorModel>
            {
                new OptionCompositeBuildMonitorModel { ProdCode = "C2", MarketCode = Market, Mic = Market, Signal = 1, ContractUnit = 10000, NumberOfHands = 2 },
                new OptionCompositeBuildMonitorModel { ProdCode = "P2", MarketCode = Market, Mic = Market, Signal = -1, ContractUnit = 10000, NumberOfHands = 1 },
            };

            var lines = IuvContext.QuoteAdapter.GetOptionCompositeBuildMonitorKLineByOffset(legs, KLinePeriod.min1);

            // 2 * 0.5 - 0.3 and 2 * 0.6 - 0.35.
            Assert.Equal(new[] { 0.7m, 0.85m }, lines.Select(k => k.ClosePrice));
        }

        /// <summary>One-minute bars of the legs and the market's session, for market TSTC only.</summary>
        private sealed class LegSource : VirtualQuoteBase
        {
            private static readonly Dictionary<string, decimal[]> Closes = new Dictionary<string, decimal[]>
            {
                { "C1", new[] { 0.5m, 0.6m } }, { "U1", new[] { 3.0m, 3.1m } },
                { "C2", new[] { 0.5m, 0.6m } }, { "P2", new[] { 0.3m, 0.35m } },
            };

            public override QuoteSnapshot GetSnapshot(string prodCode, string marketCode, object targetObj = null, Action<QuoteSnapshot> callback = null)
            {
                if (marketCode != Market)
                {
                    return base.GetSnapshot(prodCode, marketCode, targetObj, callback);
                }

                var session = new TradeSection { OpenTime = 930, CloseTime = 932 };
                return new QuoteSnapshot { ProdCode = prodCode, MarketCode = marketCode, MarketInfo = new MarketInfo { MarketCode = Market, TradeSections = new List<TradeSection> { session } } };
            }

            public override IList<KLineInfo> GetKLineByOffset(string prodCode, string marketCode, KLinePeriod period = KLinePeriod.Day, int date = 0, int time = -1, int count = 200,
                SearchDirection direction = SearchDirection.Forward, RightRecoveryMode mode = RightRecoveryMode.None, Action<string, string, IList<KLineInfo>> callback = null)
            {
                if (marketCode != Market || period != KLinePeriod.min1 || !Closes.ContainsKey(prodCode))
                {
                    return new List<KLineInfo>();
                }

                // Bars before the given date and time (all of them when none is given).
                var bars = Closes[prodCode].Select((c, i) => new KLineInfo
                {
                    Date = 20260105,
                    Time = 931 + i,
                    DateTime = new DateTime(2026, 1, 5, 9, 31 + i, 0),
                    OpenPrice = c, HighPrice = c, LowPrice = c, ClosePrice = c,
                    PricePricesion = 3,
                });
                return bars.Where(k => date == 0 || k.Date * 10000L + k.Time < date * 10000L + time).TakeLast(count).ToList();
            }
        }
    }
}
