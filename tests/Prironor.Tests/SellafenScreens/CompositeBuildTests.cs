using System;
using System.Collections.Generic;
using System.Linq;
using IUV.Common.Models;
using IUV.Core;
using Xunit;

namespace Prironor.Tests.SellafenScreens
{
    /// <summary>
    /// The composite-build source (007 SELLAFEN.QuoteAdapter.Main) behind the platform adapter, as the
    /// composite monitor's (038, a WPF control) static constructor registers it, building one-minute
    /// lines of a basket from its legs' one-minute bars as the platform's own source serves them
    /// (H5Quotes.json: 510050, the call 10008003 and the put 10008008 on XSHG, sessions 09:30-11:30
    /// and 13:00-15:00, minutes up to the present one during the session, else to the close). 007 reads a leg's sessions from its snapshot's
    /// MarketInfo, pages back from the first bar's date and time until a page is empty, and
    /// combines only days whose bars reach 15:00.
    /// </summary>
    public class CompositeBuildTests
    {
        private const string Market = "XSHG";

        static CompositeBuildTests()
        {
            IuvContext.QuoteAdapter.Register(new SELLAFEN.QuoteAdapter.Main());
        }

        private static OptionCompositeBuildMonitorModel Leg(string code, int signal, int hands, bool underlying = false)
        {
            var quote = IuvContext.QuoteAdapter.GetSnapshot(code, Market);
            return new OptionCompositeBuildMonitorModel
            {
                ProdCode = code, MarketCode = Market, Mic = Market, Signal = signal, NumberOfHands = hands,
                ContractUnit = underlying ? 1 : quote.ContractUnit, IsUnderlying = underlying,
            };
        }

        /// <summary>The served one-minute closes of a leg by time.</summary>
        private static Dictionary<int, decimal> Closes(string code)
        {
            return IuvContext.QuoteAdapter.GetKLineByOffset(code, Market, KLinePeriod.min1, 0, -1, 1000).ToDictionary(k => k.Time, k => k.ClosePrice);
        }

        /// <summary>The minutes the legs share, less each session's opening one (a line is the minute that ends at its time).</summary>
        private static List<int> Minutes(params Dictionary<int, decimal>[] legs)
        {
            var sessions = IuvContext.QuoteAdapter.GetMarketList(Market).First().TradeSections;
            return legs.Select(l => l.Keys.AsEnumerable()).Aggregate((a, b) => a.Intersect(b))
                .Where(t => sessions.Any(s => t > s.OpenTime && t <= s.CloseTime)).OrderBy(t => t).ToList();
        }

        /// <summary>
        /// Whether every leg's served bars reach the close (15:00): 007 combines only such days, and the
        /// stand-in serves today's minutes alone, up to the present one, so during the session there is no line.
        /// </summary>
        private static bool Closed(params Dictionary<int, decimal>[] legs)
        {
            return legs.All(l => l.Keys.DefaultIfEmpty().Max() >= 1500);
        }

        [Fact]
        public void BasketLineIsTheUnitWeightedAverageOfItsLegs()
        {
            var legs = new List<OptionCompositeBuildMonitorModel> { Leg("10008003", 1, 1), Leg("510050", 1, 100, underlying: true) };
            var call = Closes("10008003");
            var etf = Closes("510050");

            var lines = IuvContext.QuoteAdapter.GetOptionCompositeBuildMonitorKLineByOffset(legs, KLinePeriod.min1, 0, -1, 1000);

            // (call x 10000 + 50ETF x 100) / (10000 + 1) at each minute, at the 4 places of the
            // option's quote type (the Shanghai options).
            if (!Closed(call, etf))
            {
                Assert.Empty(lines);
                return;
            }
            var minutes = Minutes(call, etf);
            Assert.NotEmpty(minutes);
            Assert.Equal(minutes, lines.Select(k => k.Time));
            Assert.Equal(minutes.Select(t => Math.Round((call[t] * 10000 + etf[t] * 100) / 10001, 4)), lines.Select(k => k.ClosePrice));
            Assert.Contains(lines, k => k.ClosePrice != Math.Round(k.ClosePrice, 3));
        }

        [Fact]
        public void LegsWhoseUnitsCancelGiveTheHandWeightedSpread()
        {
            var legs = new List<OptionCompositeBuildMonitorModel> { Leg("10008003", 1, 2), Leg("10008008", -1, 1) };
            var call = Closes("10008003");
            var put = Closes("10008008");

            var lines = IuvContext.QuoteAdapter.GetOptionCompositeBuildMonitorKLineByOffset(legs, KLinePeriod.min1, 0, -1, 1000);

            if (!Closed(call, put))
            {
                Assert.Empty(lines);
                return;
            }
            var minutes = Minutes(call, put);
            Assert.NotEmpty(minutes);
            Assert.Equal(minutes.Select(t => 2 * call[t] - put[t]), lines.Select(k => k.ClosePrice));
        }
    }
}
