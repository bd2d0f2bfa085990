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
        public void UnderlyingVolatilityOfTheSugarClassComesFromItsDaySeriesAndIVSeries()
        {
            // 041 OptionUnderlyingVolatilityRegion: the class's series (SR{4,30}) and its IV series
            // (SHSR{4,30}) over two years to yesterday, asked by KLinePeriod.Month, the platform's
            // day for these callers: the realized windows annualize day bars by 245 trading days.
            long start = Day(DateTime.Now.AddYears(-2)), end = Day(DateTime.Now.AddDays(-1));
            var data = new SELLAFEN.OptionUnderlyingVolatility.GetBaseData();

            var days = data.GetAllSubjectKLine(start, end)["SR"];
            var iv = data.GetAllSubjectAMKLine(start, end)["SR"];

            Assert.Equal(IuvContext.QuoteAdapter.GetKLineByRange("SR701", "XZCE", start, end, KLinePeriod.Day).Select(k => (k.Date, k.ClosePrice)), days.Select(k => (k.Date, k.ClosePrice)));
            Assert.Equal(130, days.Count);
            // The 20-day close-to-close volatility stays near the future's daily figure (about 14%).
            Assert.InRange(Vols(days, 20, LFHVEstimator.CloseToClose).Average(), 0.08, 0.22);
            Assert.Equal((130, 0.1871m), (iv.Count, iv.Last().ClosePrice));
        }

        [Fact]
        public void IVCorrelationOfTheSugarClassPairsItsFutureWithItsIVSeries()
        {
            // 033 HistoryImpliedVolatilityCorrelationRegion: the class's series (SR01) and its IV
            // series (AMSR101 on "510050") over a year; each window's realized volatility is
            // correlated with the IV of the same days.
            long start = Day(DateTime.Now.AddYears(-1)), end = Day(DateTime.Now.AddDays(-1));
            var data = new SELLAFEN.HistoryImpliedVolatilityCorrelation.GetBaseData();

            var days = data.GetAllSubjectKLine(start, end)["SR"];
            var iv = data.GetAllSubjectAMKLine(start, end)["SR"];

            Assert.Equal(130, days.Count);
            Assert.Equal(days.Select(k => k.Date), iv.Select(k => k.Date));
            var vols = Vols(days, 22, new LFHVEstimator());
            var correlation = MathNet.Numerics.Statistics.Correlation.Pearson(vols, iv.Skip(iv.Count - vols.Count).Select(k => (double)k.ClosePrice));
            Assert.InRange(correlation, -1, 1);
        }

        [Fact]
        public void ConeUnderlyingVolatilityAndStatisticsOfThe50ETFClassComeFrom510050AndItsIVSeries()
        {
            // The screens open on the 50ETF class (510050): the cone (006) asks 510050000, the
            // underlying volatility (041) 510050{4,30} and its IV series SH510050{4,30}, the
            // statistics (035) 51005099 and the IV series 99510050.
            long start = Day(DateTime.Now.AddYears(-1)), end = Day(DateTime.Now.AddDays(-1));
            var etf = IuvContext.QuoteAdapter.GetKLineByRange("510050", "XSHG", start, end, KLinePeriod.Day).Select(k => (k.Date, k.ClosePrice));
            var data = new SELLAFEN.OptionUnderlyingVolatility.GetBaseData();

            Assert.Equal(60, etf.Count());
            Assert.Equal(etf, new SELLAFEN.OptionVolatilityVertebral.GetBaseData().GetAllSubjectKLine(start, end)["510050"].Select(k => (k.Date, k.ClosePrice)));
            Assert.Equal(etf, data.GetAllSubjectKLine(start, end)["510050"].Select(k => (k.Date, k.ClosePrice)));
            Assert.Equal(0.2025m, data.GetAllSubjectAMKLine(start, end)["510050"].Last().ClosePrice);
            using (var region = new OptionStatisticsIVRegion())
            {
                region.Init("510050");
                var deadline = DateTime.Now + Wait;
                while (region.CurrentIV == 0 && DateTime.Now < deadline)
                {
                    Thread.Sleep(20);
                }

                Assert.Equal((0.2256, 0.1958, 0.2025), (region.YearIVHigh, region.YearIVLow, region.CurrentIV));
                Assert.True(region.YearHistoryIVHigh > region.YearHistoryIVLow && region.YearHistoryIVLow > 0);
            }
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
