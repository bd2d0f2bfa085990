using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using Prironor.Api.HQAPI.Api;
using Prironor.Api.HQAPI.Services;
using Prironor.Business.Core.Pub;
using Prironor.DataModel.Common;
using Prironor.DataModel.Hq.Rsponse;
using Xunit;

namespace Prironor.Tests.PluginKLinesRisk
{
    /// <summary>
    /// Daily K-lines of a code through 018 (OptionGreeksCalc's historical volatility, over
    /// HQServiceMgr's history quote connection) from the H5 stand-in's quote book (H5Quotes.json:
    /// 600000 closes 9.80, 9.88, 9.82, 9.90 on 20261207-10, then today's candle).
    /// </summary>
    [Collection("SqlQueueService")]
    public class KLineTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        [Fact]
        public void HistoricalVolatilityComesFromTheDailyKLinesOfTheCode()
        {
            var cfg = new ServerConfig { ServerKey = "h5", IP = "127.0.0.1:7710" };
            cfg.AddParams("SystemType", ((char)SystemType.H5).ToString());
            QuoteApi api = HQServiceMgr.GetInstance().InitHq(BusiType.History, null, cfg);
            Assert.True(SpinWait.SpinUntil(() => api.Info.Status == ApiStatus.Connected, Wait), "quote API not connected");
            // today's candle closes at the last price
            var snapshots = new BlockingCollection<RspQryHQSnapshot>();
            HQServiceMgr.GetInstance().QryCodeQuote(BusiType.History, "1", "600000", snapshots.Add);
            RspQryHQSnapshot today;
            Assert.True(snapshots.TryTake(out today, Wait), "no snapshot");

            var got = new BlockingCollection<double>();
            // The window (twice the day count, in calendar days back from today) starts at the
            // stand-in's 20261209 candle, or the day before when the distance is odd.
            int distance = (DateTime.Today - new DateTime(2026, 12, 9)).Days;
            int days = Math.Max(2, (distance + 1) / 2);
            int begin = int.Parse(DateTime.Today.AddDays(-2 * days).ToString("yyyyMMdd"));
            OptionGreeksCalc.GetInstance().GetHistoryVolatility("600000", "1", days, got.Add);
            // The H5 query returns -1 (answers come only through its callback), so the constant
            // 0.2 is reported as well as the K-line result.
            double first, second;
            Assert.True(got.TryTake(out first, Wait), "no volatility");
            Assert.True(got.TryTake(out second, Wait), "no second volatility");
            Assert.Contains(0.2, new[] { first, second });
            double vol = first == 0.2 ? second : first;

            var closes = new[] { (20261207, 9.80), (20261208, 9.88), (20261209, 9.82), (20261210, 9.90) }
                .Where(c => c.Item1 >= begin).Select(c => c.Item2).Append(today.LastPx).ToArray();
            double[] r = closes.Skip(1).Select((c, i) => Math.Log(c / closes[i])).ToArray();
            double mean = r.Average();
            double expected = Math.Sqrt(252) * Math.Sqrt(r.Sum(x => (x - mean) * (x - mean)) / (r.Length - 1));
            Assert.Equal(expected, vol, 6);
        }
    }
}
