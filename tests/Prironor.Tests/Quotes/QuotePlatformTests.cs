using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using IUV.Common.Models;
using IUV.Core;
using Prironor.Adapter;
using Prironor.Api.HQIUV;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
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
        public void AnOptionsDayKLinesAreServedUnderItsExchangeType()
        {
            // 052 and 044 key an option by its exchange type "10" (Shanghai options): its candles are
            // those of its market, 60 days before today and today.
            var got = new BlockingCollection<List<KLineData>>();
            ClientService.GetInstance().ReQryHistoryKLines(new ReqKLineField { Code = "10008003", ExchangeType = "10", KLinePeriod = Prironor.DataModel.KLines.KLinePeriod.Day, Count = 100, Direction = KLineDirection.Forward }, got.Add);
            List<KLineData> klines;
            Assert.True(got.TryTake(out klines, Wait), "no K-lines");
            Assert.Equal(61, klines.Count);
            Assert.All(klines, k => Assert.Equal(("10008003", "10"), (k.Code, k.ExchangeType)));
        }

        [Fact]
        public void TheIUVQuoteApiAnswersACandleQueryWithTheCandlesOfItsPeriodFromItsStartToItsEnd()
        {
            // 013's QuoteApiIUVImpl (made without its constructor, which merges WPF themes), asked
            // as OptionGreeksCalc asks it: the daily candles of 50ETF from 20 days ago to today.
            var api = (QuoteApiIUVImpl)RuntimeHelpers.GetUninitializedObject(typeof(QuoteApiIUVImpl));
            int start = int.Parse(DateTime.Today.AddDays(-20).ToString("yyyyMMdd"));
            int end = int.Parse(DateTime.Today.ToString("yyyyMMdd"));
            var days = IuvContext.QuoteAdapter.GetKLineByOffset("510050", "XSHG", KLinePeriod.Day, 0, 0, 100, SearchDirection.Down).Where(k => k.Date >= start).ToList();
            Assert.True(SpinWait.SpinUntil(() => IuvContext.QuoteAdapter.GetServerInfo().Status == SessionStatus.Success, Wait));
            RspKLines got = null;
            var req = new ReqKLinesStruct { Code = "510050", HqTypeCode = "1", CandlePeriod = KLinesType.Day, CandleMode = KlinesMode.ByCount, StartData = (uint)start, EndData = (uint)end };
            Assert.Equal(0, api.QryKLines(req, r => got = r));
            Assert.True(SpinWait.SpinUntil(() => got != null, Wait), "no candles");
            Assert.Equal(days.Select(k => (double)k.ClosePrice), got.Candle.Select(c => c.ClosePx));
        }

        [Fact]
        public void AnIUVSnapshotsPositionChangeIsCountedFromThePreviousPosition()
        {
            // 013's HqTool, as QuoteApiIUVImpl hands on the platform's snapshots: the IF future holds
            // 151200, 1200 more than the day before.
            var rsp = HqTool.ConvertFromQuoteShot(new QuoteSnapshot { ProdCode = "IF2612", MarketCode = "CCFX", Position = 151200, AmountDelta = 1200 });
            Assert.Equal(150000, rsp.PrevAmount);
            Assert.Equal(1200, rsp.WHouseBad);
        }

        [Fact]
        public void AnOptionsTrendEndsAtThePresentMinuteAndItsLastTickIsItsLastPrice()
        {
            // 10008001 (0.2682) walks to 15:00: during the session up to the present minute, else to the close.
            var got = new BlockingCollection<List<TrendData>>();
            ClientService.GetInstance().ReQryHistorTrends(new ReqTrendField { Code = "10008001", ExchangeType = "10" }, got.Add);
            List<TrendData> trend;
            Assert.True(got.TryTake(out trend, Wait), "no trend");
            int now = DateTime.Now.Hour * 100 + DateTime.Now.Minute;
            if (now > 930 && now < 1500)
                Assert.InRange(trend.Last().Time, 931, now);
            else
                Assert.Equal(1500, trend.Last().Time);
            var tick = IuvContext.QuoteAdapter.GetTick("10008001", "XSHG", 0, 0, SearchDirection.Forward, 0).Last();
            Assert.Equal(IuvContext.QuoteAdapter.GetSnapshot("10008001", "XSHG").LastPrice, tick.Price);
        }
    }
}
