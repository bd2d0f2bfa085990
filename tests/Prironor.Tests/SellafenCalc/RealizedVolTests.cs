using System;
using System.Collections.Generic;
using System.Linq;
using SELLAFEN;
using SELLAFEN.CalculateModule;
using Xunit;

namespace Prironor.Tests.SellafenCalc
{
    /// <summary>
    /// Historical volatility from a daily K-line series whose closes move by exactly +1% / -1% (log)
    /// in turn and whose bars span 2% (log) from low to high.
    /// </summary>
    public class RealizedVolTests
    {
        private const int Bars = 12;

        private static List<double> Closes()
        {
            return Enumerable.Range(0, Bars).Select(i => 100 * Math.Exp(i % 2 == 0 ? 0 : 0.01)).ToList();
        }

        [Fact]
        public void CloseToCloseVolatilityOfTheKLineSeries()
        {
            var close = Closes();

            var vols = RealizedVolCalculator.GetLowFreqHisVol(close, close, close.Select(c => c * 1.01).ToList(), close.Select(c => c / 1.01).ToList(), 4);

            // Four returns +a, -a, +a, -a: sample deviation a * sqrt(4/3), times sqrt(245) a year.
            Assert.Equal(Bars - 4, vols.Count);
            Assert.All(vols, v => Assert.Equal(0.01 * Math.Sqrt(4.0 / 3) * Math.Sqrt(245), v, 6));
        }

        [Fact]
        public void YangZhangVolatilityUsesSampleVariances()
        {
            var close = Closes();

            var vols = RealizedVolCalculator.GetLowFreqHisVol(close, close, close.Select(c => c * 1.01).ToList(), close.Select(c => c / 1.01).ToList(), 4, LFHVEstimator.YZ);

            // Overnight returns +a, -a, +a, -a (sample variance a^2 * 4/3), no open-to-close move,
            // Rogers-Satchell 2 ln(1.01)^2 a bar weighted by 1 - k.
            double k = 0.34 / (1.34 + 5.0 / 3);
            Assert.All(vols, v => Assert.Equal(Math.Sqrt(0.0001 * 4 / 3 + (1 - k) * 2 * Math.Pow(Math.Log(1.01), 2)) * Math.Sqrt(245), v, 6));
        }

        [Fact]
        public void ParkinsonVolatilityComesFromTheHighLowRange()
        {
            var close = Closes();
            var high = close.Select(c => c * Math.Exp(0.01)).ToList();
            var low = close.Select(c => c * Math.Exp(-0.01)).ToList();

            var vols = RealizedVolCalculator.GetLowFreqHisVol(close, close, high, low, 5, LFHVEstimator.PK);

            // Range 0.02 on every bar: sqrt(0.02^2 / (4 ln 2)) a day.
            Assert.Equal(Bars - 5 + 1, vols.Count);
            Assert.All(vols, v => Assert.Equal(0.02 / Math.Sqrt(4 * Math.Log(2)) * Math.Sqrt(245), v, 6));
        }
    }
}
