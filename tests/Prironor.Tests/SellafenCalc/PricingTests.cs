using System;
using SELLAFEN;
using SELLAFEN.CalculateModule;
using Xunit;
using ErrorType = SELLAFEN.CalculateModule.ErrorType;

namespace Prironor.Tests.SellafenCalc
{
    /// <summary>
    /// Pricing, greeks and implied volatility of the calc module. Reference values: S = K = 100,
    /// r = 5%, sigma = 20%, one year, no dividend (Black-Scholes call 10.4506, put 5.5735).
    /// </summary>
    public class PricingTests
    {
        private static OptionItemCalc Calc(PricingModel model)
        {
            var calc = (OptionItemCalc)GetOptionCalc.GetOptionItemCalc();
            calc.SetPricingModel(GetOptionCalc.GetOptionPricoing(model));
            return calc;
        }

        [Fact]
        public void EuropeanPricesAndGreeksMatchBlackScholes()
        {
            var calc = Calc(PricingModel.BSM);

            Assert.Equal(10.4506, calc.GetTheroeticalPrice(100, 100, 0.05, 0, 0.2, 1, OptionType.Call), 3);
            Assert.Equal(5.5735, calc.GetTheroeticalPrice(100, 100, 0.05, 0, 0.2, 1, OptionType.Put), 3);

            Assert.Equal(0, calc.UpdateGreeks(100, 100, 0.05, 0, 0.2, 1, OptionType.Call));
            Assert.Equal(0.63683, calc.Delta, 4);
            Assert.Equal(0.018762, calc.Gamma, 5);
            Assert.Equal(37.524, calc.Vega, 2);
            Assert.Equal(-6.4140, calc.Theta, 3);
            Assert.Equal(53.2325, calc.Rho, 3);

            calc.UpdateGreeks(100, 100, 0.05, 0, 0.2, 1, OptionType.Put);
            Assert.Equal(-0.36317, calc.Delta, 4);
            Assert.Equal(-1.6579, calc.Theta, 3);
        }

        [Fact]
        public void CalculatorWithoutASetModelPricesWithBlackScholes()
        {
            var calc = GetOptionCalc.GetOptionItemCalc();

            Assert.Equal(10.4506, calc.GetTheroeticalPrice(100, 100, 0.05, 0, 0.2, 1, OptionType.Call), 3);
            Assert.Equal(0.2, GetOptionCalc.GetOptionItemCalc().GetIV(5.5735, 100, 100, 0.05, 0, 1, OptionType.Put, 0.0001), 3);
        }

        [Fact]
        public void AmericanPutIsWorthTheEarlyExercisePremium()
        {
            // 4000-step binomial tree for S = K = 100, r = 5%, sigma = 30%, one year: 9.8697
            // (the European put is 9.3542).
            var american = Calc(PricingModel.BAW).GetTheroeticalPrice(100, 100, 0.05, 0, 0.3, 1, OptionType.Put);

            Assert.InRange(american, 9.8697 * 0.99, 9.8697 * 1.01);
            // With no dividend an American call is never exercised early: the BAW call is the
            // European price.
            Assert.Equal(10.4506, Calc(PricingModel.BAW).GetTheroeticalPrice(100, 100, 0.05, 0, 0.2, 1, OptionType.Call), 3);
            // At r = 0 a put is never exercised early either: the BAW put is the European price
            // (11.9235), not 0.
            Assert.Equal(11.9235, Calc(PricingModel.BAW).GetTheroeticalPrice(100, 100, 0, 0, 0.3, 1, OptionType.Put), 2);
        }

        [Fact]
        public void ImpliedVolatilityRecoversThePricingVolatility()
        {
            var calc = Calc(PricingModel.BSM);
            double call = calc.GetTheroeticalPrice(2.9, 3.0, 0.03, 0, 0.27, 0.25, OptionType.Call);
            double put = calc.GetTheroeticalPrice(2.9, 3.0, 0.03, 0, 0.27, 0.25, OptionType.Put);

            Assert.Equal(0.27, calc.GetIV(call, 2.9, 3.0, 0.03, 0, 0.25, OptionType.Call, 0.0001), 3);
            Assert.Equal(ErrorType.NO_ERR, calc.Error);
            Assert.Equal(0.27, calc.GetIV(put, 2.9, 3.0, 0.03, 0, 0.25, OptionType.Put, 0.0001), 3);
        }

        [Theory]
        [InlineData(typeof(SELLAFEN.CalculateModule.BisectionIVEstimator))]
        [InlineData(typeof(SELLAFEN.CalculateModule.NewtonIVEstimator))]
        [InlineData(typeof(SELLAFEN.CalculateModule.SimpleBisectionIVEstimator))]
        public void EachEstimatorSolvesTheAmericanPrice(Type estimatorType)
        {
            IOptionPricing baw = GetOptionCalc.GetOptionPricoing(PricingModel.BAW);
            double price = baw.CalcOptionPrice(100, 105, 0.04, 0, 0.35, 0.5, OptionType.Put, 0.0001);
            var estimator = (IIVEstimator)Activator.CreateInstance(estimatorType);

            double iv = estimator.CalcIV(baw, price, 100, 105, 0.04, 0, 0.5, OptionType.Put, 0.0001);

            Assert.Equal(0.35, iv, 3);
        }

        [Fact]
        public void NewtonEstimatorsSolveAnAtTheMoneyPriceAtZeroRate()
        {
            // S = K and r = 0 make the usual starting guess 0.
            IOptionPricing bs = GetOptionCalc.GetOptionPricoing(PricingModel.BSM);
            double price = bs.CalcOptionPrice(100, 100, 0, 0, 0.2, 1, OptionType.Call, 0.0001);

            Assert.Equal(0.2, new SELLAFEN.CalculateModule.NewtonIVEstimator().CalcIV(bs, price, 100, 100, 0, 0, 1, OptionType.Call, 0.0001), 3);
            Assert.Equal(0.2, new SELLAFEN.NewtonIVEstimator().CalcIV(new SELLAFEN.BSPricingModel(), price, 100, 100, 0, 0, 1, OptionType.CALL, 0.0001), 3);
        }

        [Fact]
        public void DeepInTheMoneyPriceAboveTheDiscountedIntrinsicValueHasItsVolatility()
        {
            // Call K = 2.70, S = 3.05, 35 days, r = 5%: 0.363043 is the Black-Scholes price at 15%,
            // above S - K e^(-rt) = 0.362914 though below the forward's S e^(rt) - K = 0.364655.
            double t = 35 / 365.0;
            var calc = Calc(PricingModel.BSM);
            Assert.Equal(0.15, calc.GetIV(0.363043, 3.05, 2.70, 0.05, 0, t, OptionType.Call, 1E-7), 2);
            Assert.Equal(ErrorType.NO_ERR, calc.Error);

            // Above the intrinsic value S - K but below its discounted value no volatility gives the price.
            Assert.True(double.IsNaN(calc.GetIV(0.3610, 3.05, 2.70, 0.05, 0, t, OptionType.Call, 1E-7)));
            Assert.Equal(ErrorType.CALCULATION_ERR, calc.Error);

            // The bisection estimators find it as well: 029's (the analysis screens', at their
            // 1E-4) and 030's (at the program's tick / 1000), where interpolation alone crept
            // from 0.01 and 029 stopped at 0.037.
            IIVEstimator screens = new SELLAFEN.BisectionIVEstimator();
            Assert.Equal(0.15, screens.CalcIV(new SELLAFEN.BSPricingModel(), 0.363043, 3.05, 2.70, 0.05, 0, t, OptionType.CALL, 1E-4), 2);
            IIVEstimator bisection = new SELLAFEN.CalculateModule.BisectionIVEstimator();
            Assert.Equal(0.15, bisection.CalcIV(GetOptionCalc.GetOptionPricoing(PricingModel.BSM), 0.363043, 3.05, 2.70, 0.05, 0, t, OptionType.CALL, 1E-7), 2);
        }

        [Fact]
        public void PriceBelowIntrinsicValueHasNoImpliedVolatility()
        {
            var calc = Calc(PricingModel.BSM);

            double iv = calc.GetIV(4.0, 105, 100, 0.05, 0, 0.5, OptionType.Call, 0.0001);

            Assert.True(double.IsNaN(iv));
            Assert.Equal(ErrorType.INVALID_OPTION_PRICE, calc.Error);
        }
    }
}
