/*
 * Checks OptionUtility's Black-Scholes prices, Greeks and implied volatility against reference
 * values for one at-the-money case with no dividend.
 */
using System;
using Prironor.Common.Utilities;
using Xunit;

namespace Prironor.Tests.Common
{
    public class OptionGreeksTests
    {
        // S=100, K=100, r=5%, sigma=20%, T=1 year, no dividend: call 10.4506, put 5.5735
        private const double S = 100, K = 100, R = 0.05, V = 0.2, T = 1, Q = 0;

        [Fact]
        public void PricesMatchBlackScholesAndParity()
        {
            double call = OptionUtility.OptionPriceCall(S, K, R, V, T, Q);
            double put = OptionUtility.OptionPricePut(S, K, R, V, T, Q);
            Assert.Equal(10.4506, call, 3);
            Assert.Equal(5.5735, put, 3);
            // Put-call parity with Q = 0: C − P = S − K·e^(−rT) = 100 − 100·e^(−0.05) ≈ 4.8771,
            // which is 10.4506 − 5.5735.
            Assert.Equal(S - K * Math.Exp(-R * T), call - put, 6);
        }

        [Fact]
        public void GreeksHaveTheirTextbookValues()
        {
            Assert.Equal(0.6368, OptionUtility.CalcDeltaCall(S, K, R, V, T, Q), 3);
            Assert.Equal(-0.3632, OptionUtility.CalcDeltaPut(S, K, R, V, T, Q), 3);
            Assert.Equal(0.01876, OptionUtility.CalcGamMaCall(S, K, R, V, T, Q), 4);
            // vega per 1% of volatility, theta per calendar day, rho per 1% of rate
            Assert.Equal(0.3752, OptionUtility.CalcVegaCall(S, K, R, V, T, Q), 3);
            // The yearly theta of −6.414 divided by 365 gives about −0.01757 per calendar day.
            Assert.Equal(-6.414 / 365, OptionUtility.CalcThetaCall(S, K, R, V, T, Q), 4);
            Assert.Equal(0.5323, OptionUtility.CalcRhoCall(S, K, R, V, T, Q), 3);
        }

        [Fact]
        public void ImpliedVolatilityRecoversTheVolatilityWithinItsBounds()
        {
            double put = OptionUtility.OptionPricePut(3.0, 3.1, 0.03, 0.35, 0.25, 0);
            // A round trip: the put priced at volatility 0.35 must invert back to 0.35; the
            // argument after the price is the search's upper bound, 3 here.
            Assert.Equal(0.35, OptionUtility.InverseVolPut(3.0, 3.1, 0.03, 0.25, put, 3, 0, 0), 4);
            double call = OptionUtility.OptionPriceCall(S, K, R, V, T, Q);
            Assert.Equal(0.2, OptionUtility.InverseVolCall(S, K, R, T, call, 3, 0, Q), 4);
            // a price above what the top volatility gives stops at the top bound
            Assert.Equal(0.5, OptionUtility.InverseVolCall(S, K, R, T, 60, 0.5, 0, Q), 6);
        }
    }
}
