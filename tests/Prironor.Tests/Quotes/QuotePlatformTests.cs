using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using IUV.Common.Models;
using IUV.Core;
using Prironor.Adapter;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.KLines;
using Xunit;
using KLinePeriod = IUV.Common.Models.KLinePeriod;

namespace Prironor.Tests.Quotes
{
    /// <summary>
    /// The quote platform (IuvContext.QuoteAdapter) as the program has it after the start: the
    /// platform's own H5 source from its shipped Config/QuoteConfig.xml, and 044's IUVHQAdapter
    /// registered as App.cs does. The data is H5Quotes.json's: 50ETF (510050, XSHG) at 3.050 with
    /// 60 daily candles and today's minutes, and its 20 options (10008001-10008020).
    /// </summary>
    [Collection("SqlQueueService")]
    public class QuotePlatformTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private static readonly Lazy<IUVHQAdapter> program = new Lazy<IUVHQAdapter>(() =>
        {
            var adapter = new IUVHQAdapter();
            IuvContext.QuoteAdapter.Register(adapter);
            return adapter;
        });

        public QuotePlatformTests()
        {
            Assert.NotNull(program.Value);
        }

        private static OptionFilterParam Options(string underlying)
        {
            return new OptionFilterParam
            {
                CallPut = "A",
                MarketCodes = new List<string> { "XSHG" },
                UnderlyingQuoteModels = new List<QuoteCode> { new QuoteCode(underlying, "XSHG") },
            };
        }

        [Fact]
        public void UnderlyingsAndTheirOptionsComeFromTheQuoteData()
        {
            var underlying = Assert.Single(IuvContext.QuoteAdapter.GetUnderlyingList(new List<string> { "XSHG", "XSHE" }));
            Assert.Equal("510050", underlying.ProdCode);
            Assert.Equal(3.050m, underlying.PreClose);

            var options = IuvContext.QuoteAdapter.GetProductList(Options("510050"));
            Assert.Equal(Enumerable.Range(8001, 20).Select(i => "1000" + i), options.Select(o => o.ProdCode).OrderBy(c => c));
            // Two expiries ahead, five strikes each side.
            var expiries = options.Select(o => o.ExpireDate).Distinct().OrderBy(d => d).ToList();
            Assert.Equal(2, expiries.Count);
            Assert.True(expiries[0] >= int.Parse(DateTime.Today.ToString("yyyyMMdd")));
            var near = options.Where(o => o.ExpireDate == expiries[0]).ToList();
            Assert.Equal(new[] { 2.80m, 2.90m, 3.00m, 3.10m, 3.20m }, near.Where(o => o.CallPut == "C").Select(o => o.ExercisePrice).OrderBy(k => k));
            QuoteSnapshot call = near.Single(o => o.ProdCode == "10008003");
            Assert.Equal(("C", 3.00m, 10000, 0.1166m, 0.1161m, 0.1171m), (call.CallPut, call.ExercisePrice, call.ContractUnit, call.LastPrice, call.BuyPrice, call.SellPrice));

            var puts = IuvContext.QuoteAdapter.GetProductList(new OptionFilterParam { CallPut = "P", MarketCodes = new List<string> { "XSHG" } });
            Assert.Equal(10, puts.Count);
            Assert.Empty(IuvContext.QuoteAdapter.GetProductList(Options("510300")));
            Assert.Empty(IuvContext.QuoteAdapter.GetUnderlyingList(new List<string> { "XSHE" }));
        }

        [Fact]
        public void SnapshotOfACodeOfTheDataAndNoneForAnUnknownCode()
        {
            QuoteSnapshot etf = IuvContext.QuoteAdapter.GetSnapshot("510050", "XSHG");
            Assert.Equal((3.050m, 3.049m, 3.051m, 3.355m, 2.745m, 100), (etf.LastPrice, etf.BuyPrice, etf.SellPrice, etf.UpPrice, etf.DownPrice, etf.SharesPerHand));

            Assert.Null(IuvContext.QuoteAdapter.GetSnapshot("999999", "XSHG"));
            Assert.Empty(IuvContext.QuoteAdapter.GetSnapshot(new List<QuoteCode> { new QuoteCode("999999", "XSHG") }));
        }

        [Fact]
        public void DayAndMinuteKLinesByRangeAndByOffset()
        {
            var adapter = IuvContext.QuoteAdapter;
            long today = long.Parse(DateTime.Today.ToString("yyyyMMdd"));
            long begin = long.Parse(DateTime.Today.AddDays(-100).ToString("yyyyMMdd"));

            IList<KLineInfo> days = adapter.GetKLineByRange("510050", "XSHG", begin, today, KLinePeriod.Day);
            Assert.True(days.Count >= 41, "day candles: " + days.Count);
            Assert.Equal(days.OrderBy(k => k.Date).Select(k => k.Date), days.Select(k => k.Date));
            // The latest candle is today's, closing at the last price.
            Assert.Equal((today, 3.050m), (days.Last().Date, days.Last().ClosePrice));

            IList<KLineInfo> last31 = adapter.GetKLineByOffset("510050", "XSHG", KLinePeriod.Day, 0, 0, 31, SearchDirection.Down);
            Assert.Equal(days.Skip(days.Count - 31).Select(k => k.ClosePrice), last31.Select(k => k.ClosePrice));
            // With no anchor date the callers (042's latest 30, 005's chain) ask Backward for the most recent ones too.
            Assert.Equal(last31.Select(k => k.Date), adapter.GetKLineByOffset("510050", "XSHG", KLinePeriod.Day, 0, -1, 31, SearchDirection.Backward).Select(k => k.Date));

            IList<KLineInfo> minutes = adapter.GetKLineByRange("510050", "XSHG", today, today, KLinePeriod.Minute);
            // 09:30 to 09:37 as given, then a minute each to 11:30 and from 13:01 to the close.
            Assert.Equal((241, 1500), (minutes.Count, minutes.Last().Time));
            Assert.Equal(minutes.Skip(238).Select(k => k.Time), adapter.GetKLineByOffset("510050", "XSHG", KLinePeriod.Minute, 0, -1, 3, SearchDirection.Down).Select(k => k.Time));

            Assert.Empty(adapter.GetKLineByRange("999999", "XSHG", begin, today, KLinePeriod.Day));
            Assert.Empty(adapter.GetKLineByOffset("999999", "XSHG", KLinePeriod.Minute, 0, -1, 3, SearchDirection.Down));
        }

        [Fact]
        public void KLineScreensAndHistoricalVolatilityReadThePlatform()
        {
            // 052's K-line requests: ClientService asks the sources that handle them (IUVHQAdapter).
            var got = new BlockingCollection<List<KLineData>>();
            ClientService.GetInstance().ReQryHistoryKLines(new ReqKLineField { Code = "510050", ExchangeType = "1", KLinePeriod = Prironor.DataModel.KLines.KLinePeriod.Day, Count = 20, Direction = KLineDirection.Forward }, got.Add);
            List<KLineData> klines;
            Assert.True(got.TryTake(out klines, Wait), "no K-lines");
            Assert.Equal(20, klines.Count);
            Assert.Equal(3.050, klines.Last().ClosePx, 3);
            var none = new BlockingCollection<List<KLineData>>();
            ClientService.GetInstance().ReQryHistoryKLines(new ReqKLineField { Code = "999999", ExchangeType = "1", KLinePeriod = Prironor.DataModel.KLines.KLinePeriod.Day, Count = 20 }, none.Add);
            Assert.True(none.TryTake(out klines, Wait), "no answer for an unknown code");
            Assert.Empty(klines);

            // The 30-day historical volatility of the underlying from its last 31 daily closes.
            var closes = IuvContext.QuoteAdapter.GetKLineByOffset("510050", "XSHG", KLinePeriod.Day, 0, 0, 31, SearchDirection.Down).Select(k => (double)k.ClosePrice).ToArray();
            double[] r = closes.Skip(1).Select((c, i) => Math.Log(c / closes[i])).ToArray();
            double mean = r.Average();
            double expected = Math.Round(Math.Sqrt(252) * Math.Sqrt(r.Sum(x => (x - mean) * (x - mean)) / (r.Length - 1)), 4);
            Assert.Equal(expected, OptionUtility.GetHistoricalVolatility("510050", "1"), 4);
        }

        [Fact]
        public void IVQuoteOfAnOptionReproducesItsPrices()
        {
            QuoteSnapshot option = IuvContext.QuoteAdapter.GetSnapshot("10008003", "XSHG");
            QuoteSnapshot iv = IuvContext.QuoteAdapter.GetSnapshot(IVManager.TopicString_IV + "10008003", IVManager.MarketCode_IV);
            Assert.Equal(IVManager.MarketCode_IV, iv.MarketCode);
            double t = (DateTime.ParseExact(option.ExpireDate.ToString(), "yyyyMMdd", null) - DateTime.Today).TotalDays / 365.0;
            // The program's pricing at the quoted volatilities gives back the last, bid and ask prices.
            Assert.Equal(0.1166, OptionUtility.OptionPriceCall(3.050, 3.00, 0.05, iv.TheoIV, t, 0), 4);
            Assert.Equal(0.1161, OptionUtility.OptionPriceCall(3.050, 3.00, 0.05, iv.IVBidInfos[0].IV, t, 0), 4);
            Assert.Equal(0.1171, OptionUtility.OptionPriceCall(3.050, 3.00, 0.05, iv.IVOfferInfos[0].IV, t, 0), 4);
            Assert.Equal((double)iv.LastPrice, iv.TheoIV, 6);
            Assert.InRange(iv.Delta, 0.5, 1);

            Assert.Null(IuvContext.QuoteAdapter.GetSnapshot(IVManager.TopicString_IV + "99999999", IVManager.MarketCode_IV));
        }
    }
}
