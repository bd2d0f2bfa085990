using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IUV.Common.Models;
using IUV.Core;
using SELLAFEN;
using SELLAFEN.CalculateModule;
using SELLAFEN.OptionAnalysisControl;
using SELLAFEN.OptionBase;
using Xunit;

namespace Prironor.Tests.SellafenAnalysis
{
    /// <summary>
    /// The requests of the analysis regions (the regions themselves are WPF views, so their data
    /// helpers and requests run here), answered by the platform's H5 source from the shipped data:
    /// 50ETF and its options on XSHG, and the sugar class SR (device.hs) on the future SR701 with
    /// its options and its at-the-money IV series 99SR0000 on XZCE (Zhengzhou, CTP name CZCE).
    /// </summary>
    public class AnalysisRegionDataTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);

        private static long Day(DateTime day)
        {
            return long.Parse(day.ToString("yyyyMMdd"));
        }

        private static List<double> Vols(IList<KLineInfo> bars, int window, LFHVEstimator estimator)
        {
            Func<Func<KLineInfo, decimal>, List<double>> of = f => bars.Select(k => (double)f(k)).ToList();
            return RealizedVolCalculator.GetLowFreqHisVol(of(k => k.OpenPrice), of(k => k.ClosePrice), of(k => k.HighPrice), of(k => k.LowPrice), window, estimator, 245);
        }

        [Fact]
        public void SmileMarketsServeTheShanghaiOptionsOfTheClassWithTheirVolatilities()
        {
            // 042 OptionVolatilitySmileRegion: underlyings and options of these markets, kept when in
            // the class's IUV market; each expiry's calls and puts are plotted by strike at their IVs.
            var markets = new List<string> { "SHSE.OTC", "SHFE.OTC", "DCE.OTC", "DLC.OTC" };
            var underlyings = IuvContext.QuoteAdapter.GetUnderlyingList(markets);
            var options = IuvContext.QuoteAdapter.GetProductList(new OptionFilterParam
            {
                MarketCodes = markets,
                UnderlyingQuoteModels = underlyings.Select(u => new QuoteCode(u.ProdCode, u.MarketCode)).ToList(),
            });
            var etf = SELLAFENOptionHelper.Instance.GetOptionInfo("510050");

            Assert.Equal("510050", Assert.Single(underlyings).ProdCode);
            var chain = options.Where(o => o.MarketCode == etf.IUVMarketCode).ToList();
            Assert.Equal(20, chain.Count);
            foreach (var month in chain.GroupBy(o => o.ExpireDate))
            {
                foreach (var side in new[] { "C", "P" })
                {
                    Assert.Equal(new[] { 2.80m, 2.90m, 3.00m, 3.10m, 3.20m }, month.Where(o => o.CallPut == side).Select(o => o.ExercisePrice).OrderBy(k => k));
                }
            }

            var iv = OptionShotManager.Instance.GetIVSnapShot(etf.Name).ToDictionary(s => s.ProdCode);
            Assert.All(chain, o => Assert.InRange(iv[IVManager.TopicString_IV + o.ProdCode].TheoIV, 0.05, 1));
        }

        [Fact]
        public void ConeOfTheSugarClassIsTheParkinsonVolatilityOfItsVarietyHistory()
        {
            // 006 OptionVolatilityVertebralRegion: the class's daily history (a CZCE class by its
            // name) over its year to yesterday, and per window the spread of the Parkinson volatility.
            long start = Day(DateTime.Now.AddYears(-1)), end = Day(DateTime.Now.AddDays(-1));

            var bars = new SELLAFEN.OptionVolatilityVertebral.GetBaseData().GetAllSubjectKLine(start, end)["SR"];

            var future = IuvContext.QuoteAdapter.GetKLineByRange("SR701", "XZCE", start, end, KLinePeriod.Day);
            Assert.Equal(130, bars.Count);
            Assert.Equal(future.Select(k => (k.Date, k.ClosePrice)), bars.Select(k => (k.Date, k.ClosePrice)));
            var ten = Vols(bars, 10, LFHVEstimator.parkinson);
            Assert.NotEmpty(ten);
            Assert.InRange(ten.Average(), 0.05, 0.4);
            Assert.Empty(Vols(bars, 270, LFHVEstimator.parkinson));
        }

        [Fact]
        public void UnderlyingVolatilityOfTheSugarClassComesFromItsMonthSeriesAndIVSeries()
        {
            // 041 OptionUnderlyingVolatilityRegion: monthly bars of the class's series (SR{4,30}) and
            // of its IV series (SHSR{4,30}) over two years to yesterday; realized windows from 5 bars.
            long start = Day(DateTime.Now.AddYears(-2)), end = Day(DateTime.Now.AddDays(-1));
            var data = new SELLAFEN.OptionUnderlyingVolatility.GetBaseData();

            var months = data.GetAllSubjectKLine(start, end)["SR"];
            var iv = data.GetAllSubjectAMKLine(start, end)["SR"];

            Assert.Equal(IuvContext.QuoteAdapter.GetKLineByRange("SR701", "XZCE", start, end, KLinePeriod.Month).Select(k => k.ClosePrice), months.Select(k => k.ClosePrice));
            Assert.InRange(months.Count, 6, 8);
            Assert.NotEmpty(Vols(months, 5, LFHVEstimator.CloseToClose));
            // Each month's IV is its last day's: the series ends at 18.71%.
            Assert.Equal(0.1871m, iv.Last().ClosePrice);
            Assert.All(iv, k => Assert.InRange(k.ClosePrice, 0.15m, 0.21m));
        }

        [Fact]
        public void StatisticsOfTheSugarClassRankItsIVAndTheVolatilityOfItsFuture()
        {
            // 035 OptionStatisticsIVRegion: the year of the class's IV series 99SR0000 and of its main
            // contract SR99 (CZCE), ranked against the IV the platform pushes once subscribed.
            using (var region = new OptionStatisticsIVRegion())
            {
                region.Init("SR");

                var deadline = DateTime.Now + Wait;
                while (region.CurrentIV == 0 && DateTime.Now < deadline)
                {
                    Thread.Sleep(20);
                }

                // The year's IV closes range from 15.85% to 20.71%; the latest (pushed) is 18.71%.
                Assert.Equal((0.2071, 0.1585, 0.1871), (region.YearIVHigh, region.YearIVLow, region.CurrentIV));
                Assert.InRange(region.YearIVPercentile.Value, 0.01, 1);
                var future = IuvContext.QuoteAdapter.GetKLineByRange("SR701", "XZCE", Day(DateTime.Now.AddYears(-1)), Day(DateTime.Now), KLinePeriod.Day);
                Func<Func<KLineInfo, decimal>, List<double>> of = f => future.Select(k => (double)f(k)).ToList();
                var hv = new YangZhangHVEstimator().CalcRV(of(k => k.OpenPrice), of(k => k.ClosePrice), of(k => k.HighPrice), of(k => k.LowPrice), 10, 245);
                Assert.Equal((hv.Max(), hv.Min()), (region.YearHistoryIVHigh, region.YearHistoryIVLow));
            }
        }
    }
}
