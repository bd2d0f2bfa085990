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
    /// and 13:00-15:00, the earlier days' minutes, then today's up to the present one during the
    /// session, else to the close). 007 reads a leg's sessions from its snapshot's MarketInfo, pages
    /// back from the first bar's date and time until a page is empty, and combines only days whose
    /// bars reach 15:00, so at any hour the lines of the last full day are checked.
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

        /// <summary>The latest served one-minute bars of a leg.</summary>
        private static IList<KLineInfo> Bars(string code)
        {
            return IuvContext.QuoteAdapter.GetKLineByOffset(code, Market, KLinePeriod.min1, 0, -1, 1000);
        }

        /// <summary>The last day on which every leg's bars reach the close (15:00): the last day 007 combines.</summary>
        private static int LastFullDay(params IList<KLineInfo>[] legs)
        {
            return legs.Min(l => l.Where(k => k.Time >= 1500).Max(k => k.Date));
        }

        /// <summary>A leg's one-minute closes on a day by time.</summary>
        private static Dictionary<int, decimal> Closes(IList<KLineInfo> bars, int day)
        {
            return bars.Where(k => k.Date == day).ToDictionary(k => k.Time, k => k.ClosePrice);
        }

        /// <summary>The minutes the legs share, less each session's opening one (a line is the minute that ends at its time).</summary>
        private static List<int> Minutes(params Dictionary<int, decimal>[] legs)
        {
            var sessions = IuvContext.QuoteAdapter.GetMarketList(Market).First().TradeSections;
            return legs.Select(l => l.Keys.AsEnumerable()).Aggregate((a, b) => a.Intersect(b))
                .Where(t => sessions.Any(s => t > s.OpenTime && t <= s.CloseTime)).OrderBy(t => t).ToList();
        }

        [Fact]
        public void BasketLineIsTheUnitWeightedAverageOfItsLegs()
        {
            var legs = new List<OptionCompositeBuildMonitorModel> { Leg("10008003", 1, 1), Leg("510050", 1, 100, underlying: true) };
            var callBars = Bars("10008003");
            var etfBars = Bars("510050");
            int day = LastFullDay(callBars, etfBars);
            var call = Closes(callBars, day);
            var etf = Closes(etfBars, day);

            var lines = IuvContext.QuoteAdapter.GetOptionCompositeBuildMonitorKLineByOffset(legs, KLinePeriod.min1, 0, -1, 1000).Where(k => k.Date == day).ToList();

            // (call x 10000 + 50ETF x 100) / (10000 + 1) at each minute, at the 4 places of the
            // option's quote type (the Shanghai options).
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
            var callBars = Bars("10008003");
            var putBars = Bars("10008008");
            int day = LastFullDay(callBars, putBars);
            var call = Closes(callBars, day);
            var put = Closes(putBars, day);

            var lines = IuvContext.QuoteAdapter.GetOptionCompositeBuildMonitorKLineByOffset(legs, KLinePeriod.min1, 0, -1, 1000).Where(k => k.Date == day).ToList();

            var minutes = Minutes(call, put);
            Assert.NotEmpty(minutes);
            Assert.Equal(minutes.Select(t => 2 * call[t] - put[t]), lines.Select(k => k.ClosePrice));
        }

        [Fact]
        public void YearlyLinesGatherTheOneMinuteLinesOfEachYear()
        {
            var legs = new List<OptionCompositeBuildMonitorModel> { Leg("10008003", 1, 2), Leg("10008008", -1, 1) };
            var minuteLines = IuvContext.QuoteAdapter.GetOptionCompositeBuildMonitorKLineByOffset(legs, KLinePeriod.min1, 0, -1, 100000);

            var yearLines = IuvContext.QuoteAdapter.GetOptionCompositeBuildMonitorKLineByOffset(legs, KLinePeriod.year, 0, -1, 100);

            // One line per year of the basket's minutes (the sessions are day-only, so a year is
            // its calendar dates), opening at its first minute and closing at its last.
            var years = minuteLines.GroupBy(k => k.Date / 10000).ToList();
            Assert.NotEmpty(years);
            Assert.Equal(years.Select(y => y.Last().Date), yearLines.Select(k => k.Date));
            Assert.Equal(years.Select(y => y.First().ClosePrice), yearLines.Select(k => k.OpenPrice));
            Assert.Equal(years.Select(y => y.Last().ClosePrice), yearLines.Select(k => k.ClosePrice));
            Assert.Equal(years.Select(y => y.Max(k => k.ClosePrice)), yearLines.Select(k => k.HighPrice));
        }
    }
}
