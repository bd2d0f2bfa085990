using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Prironor.Api.HQAPI.Api;
using Prironor.Api.HQAPI.Services;
using Prironor.Business.Core.Pub;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using Xunit;

namespace Prironor.Tests.PluginKLinesRisk
{
    /// <summary>
    /// Daily K-lines through HQServiceMgr's history connection, opened from the shipped
    /// HisQuoteServer entry as the start opens it (BusinessContext → InitHisHqService), and 018's
    /// historical volatility over them (OptionGreeksCalc). The data is the H5 stand-in's
    /// H5Quotes.json: 50ETF (510050) with 60 daily candles before today and today's minutes.
    /// </summary>
    [Collection("SqlQueueService")]
    public class KLineTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private static readonly Lazy<QuoteApi> history = new Lazy<QuoteApi>(() =>
        {
            HQServiceMgr.GetInstance().InitHisHqService();
            return HQServiceMgr.GetInstance().GetQuoteApi(BusiType.History);
        });

        private static uint Date(DateTime day)
        {
            return uint.Parse(day.ToString("yyyyMMdd"));
        }

        [Fact]
        public void HistoricalVolatilityComesFromTheDailyKLinesOfTheHistoryServer()
        {
            QuoteApi api = history.Value;
            Assert.True(SpinWait.SpinUntil(() => api.Info.Status == ApiStatus.Connected, Wait), "history quote API not connected");

            // The window OptionGreeksCalc asks for: twice the day count in calendar days up to today.
            var req = new ReqKLinesStruct { CandleMode = KlinesMode.ByCount, CandlePeriod = KLinesType.Day, Code = "510050", HqTypeCode = "1".SelfTypeToH5(),
                StartData = Date(DateTime.Today.AddDays(-60)), EndData = Date(DateTime.Today) };
            var answers = new BlockingCollection<RspKLines>();
            HQServiceMgr.GetInstance().QryKLines(req, answers.Add);
            RspKLines klines;
            Assert.True(answers.TryTake(out klines, Wait), "no K-lines");
            Assert.Equal(("510050", "1"), (klines.Code, klines.ExchangeType));
            Assert.True(klines.Candle.Count >= 31, "day candles: " + klines.Candle.Count);
            // today's candle closes at the last price
            Assert.Equal((Date(DateTime.Today), 3.050), (klines.Candle.Last().Date, klines.Candle.Last().ClosePx));

            var got = new BlockingCollection<double>();
            OptionGreeksCalc.GetInstance().GetHistoryVolatility("510050", "1", 30, got.Add);
            // The H5 query returns -1 (answers come only through its callback), so the constant
            // 0.2 is reported as well as the K-line result.
            double first, second;
            Assert.True(got.TryTake(out first, Wait), "no volatility");
            Assert.True(got.TryTake(out second, Wait), "no second volatility");
            Assert.Contains(0.2, new[] { first, second });
            double vol = first == 0.2 ? second : first;

            double[] closes = klines.Candle.Skip(klines.Candle.Count - 31).Select(c => c.ClosePx).ToArray();
            double[] r = closes.Skip(1).Select((c, i) => Math.Log(c / closes[i])).ToArray();
            double mean = r.Average();
            double expected = Math.Sqrt(252) * Math.Sqrt(r.Sum(x => (x - mean) * (x - mean)) / (r.Length - 1));
            Assert.Equal(expected, vol, 6);

            // The synchronous overload (060's quote conversion) answers 0.2 at first, then the computed value.
            OptionGreeksCalc.GetInstance().GetHistoryVolatility("510050", "1", 30);
            Assert.True(SpinWait.SpinUntil(() => Math.Abs(OptionGreeksCalc.GetInstance().GetHistoryVolatility("510050", "1", 30) - expected) < 1e-6, Wait),
                "synchronous volatility: " + OptionGreeksCalc.GetInstance().GetHistoryVolatility("510050", "1", 30));
        }
    }
}
