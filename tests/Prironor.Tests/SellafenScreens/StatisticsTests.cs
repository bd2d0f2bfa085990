using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IUV.Common.Models;
using SELLAFEN.HistoryImpliedVolatilityCorrelation;
using SELLAFEN.OptionAnalysisControl;
using Xunit;

namespace Prironor.Tests.SellafenScreens
{
    public class StatisticsTests
    {
        /// <summary>History IV/HV correlation (033): the statistics row of a deviation series.</summary>
        [Fact]
        public void DeviationStatisticsReportExtremesAndRunsBeyondTheLimit()
        {
            double[] deviations = { 0.06, 0.07, 0.00, -0.06, 0.09, -0.07, -0.08 };
            var series = deviations.Select((v, i) => new DateValue { DateTime = new DateTime(2026, 1, 5).AddDays(i), Value = v }).ToList();

            var row = new HistoryImpliedVolatilityCorrelationStatistical().GetStaticData(series, 0.05);

            Assert.Equal(9, row[0]);             // largest deviation, percent
            Assert.Equal(-8, row[1]);            // smallest deviation, percent
            Assert.Equal(Math.Round(0.01 / 7 * 100, 4), row[2]); // mean deviation, percent
            // Runs at or above +5%: 2 days then 1 day; at or below -5%: 1 day then 2 days (the last run closes the series).
            Assert.Equal(new double[] { 2, 1, 2, 1 }, row.Skip(4).Take(4));
        }

        /// <summary>Option statistics (035): a moneyness section's call and put volume totals.</summary>
        [Fact]
        public void DeltaSectionTotalsCallsAndPutsAndDropsAContractGivenTwice()
        {
            var section = new OSDeltaSection { datas = new Dictionary<string, OSOptionSimgleData>() };
            var call = new OSOptionSimgleData { Code = "C1", IsCall = true, TotalAmount = 300 };

            section.Update(call);
            section.Update(new OSOptionSimgleData { Code = "C2", IsCall = true, TotalAmount = 200 });
            section.Update(new OSOptionSimgleData { Code = "P1", IsCall = false, TotalAmount = 100 });
            Assert.Equal(new[] { 600m, 500m, 100m }, new[] { section.Count, section.BuyCount, section.SellCount });

            section.Update(call);
            Assert.Equal(new[] { 300m, 200m, 100m }, new[] { section.Count, section.BuyCount, section.SellCount });
        }

        /// <summary>Option statistics (035): the summary rows of 200 lots traded, 70 of them outflow and 50 in the second delta band.</summary>
        [Fact]
        public void OutflowAndBandSharesAreShownInPercent()
        {
            using (var data = new OptionStatisticsOptionData { TotalDealAmount = 200, TotalOutAmount = 70 })
            {
                var type = typeof(OptionStatisticsOptionData);
                ((List<OSDeltaSection>)type.GetField("_DeltaStatistics", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(data))[1].Count = 50;
                type.GetMethod("OnSummaryInfoChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(data, null);

                var header = data.DataList[0];
                Assert.Equal(("买入日交易量", "卖出日交易量", "总日交易量"), (header.BuyData, header.SellData, header.TotalData));
                Assert.Equal(("35.00%", "50(25.00%)"), (data.DataList[3].TotalData, data.DataList[8].TotalData));
            }
        }

        /// <summary>Option statistics (035): an IV update of the second option, a put whose delta stays in its band (0.40-0.60), redraws no row.</summary>
        [Fact]
        public void IVUpdateOfAnOptionStillInItsBandRedrawsNoRow()
        {
            using (var data = new OptionStatisticsOptionData())
            {
                typeof(OptionStatisticsOptionData).GetField("_Infos", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(data, new Dictionary<string, OSOptionSimgleData>
                {
                    ["C1"] = new OSOptionSimgleData { Code = "C1", IVCode = "IVC1", IsCall = true },
                    ["P1"] = new OSOptionSimgleData { Code = "P1", IVCode = "IVP1", BelongIndex = 2 },
                });

                data.UpdateIVAccount(new QuoteSnapshot { ProdCode = "IVP1", Delta = -0.5 });

                Assert.Equal(("总日交易量", null), (data.DataList[0].TotalData, data.DataList[9].TotalData));
            }
        }

        /// <summary>Option statistics (035): a call moving into the 0.40-0.60 band (50 of 200 lots, 30 of the 100 call lots) redraws that band's row as the summary does.</summary>
        [Fact]
        public void IVUpdateMovingACallIntoABandRedrawsThatBandInPercent()
        {
            using (var data = new OptionStatisticsOptionData { TotalDealAmount = 200, BuyTotalDealAmount = 100 })
            {
                var type = typeof(OptionStatisticsOptionData);
                type.GetField("_Infos", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(data, new Dictionary<string, OSOptionSimgleData> { ["C1"] = new OSOptionSimgleData { Code = "C1", IVCode = "IVC1", IsCall = true } });
                var band = ((List<OSDeltaSection>)type.GetField("_DeltaStatistics", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(data))[2];
                (band.Count, band.BuyCount) = (50, 30);

                data.UpdateIVAccount(new QuoteSnapshot { ProdCode = "IVC1", Delta = 0.5 });

                Assert.Equal(("总日交易量", "50(25.00%)", "30(30.00%)"), (data.DataList[0].TotalData, data.DataList[9].TotalData, data.DataList[9].BuyData));
            }
        }
    }
}
