/*
 * Finds implied volatility by Newton's method. It starts from a closed-form guess, reprices
 * through the supplied model, and moves sigma by the price error divided by a vega computed here.
 * It returns -1 if vega collapses, the iterations run out or sigma ends non-positive.
 */
using System;
using System.Runtime.CompilerServices;

namespace SELLAFEN
{
	public class NewtonIVEstimator : IIVEstimator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double CalcIV(IOptionPricing pricingModel, double optionPrice, double S, double K, double r, double d, double t, OptionType type, double epsilon, int maxIteration = 50)
		{
			double sigma = 0.0;
			double price = 0.0;
			double density = 0.0;
			double vega = 0.0;
			double sqrtT = Math.Sqrt(t);
			double dividendDiscount = Math.Exp(-d * t);
			double logMoneyness = Math.Log(S / K);
			// Starting guess sqrt(2 |ln(S/K) + r t| / t); at-the-money with r = 0 this is 0, so the
			// at-the-money approximation sqrt(2 pi / t) * price / S is used instead.
			sigma = Math.Sqrt(Math.Abs(Math.Log(S / K) + r * t) * 2.0 / t);
			if (sigma <= 0.0)
			{
				sigma = Math.Sqrt(2.0 * Math.PI / t) * optionPrice / S;
			}
			price = pricingModel.CalcOptionPrice(S, K, r, d, sigma, t, type, epsilon, maxIteration);
			density = CalcHelper.PDF((logMoneyness + (r - d + sigma * sigma / 2.0) * t) / (sigma * sqrtT));
			// vega = S e^(-d t) sqrt(t) phi(d1), the sensitivity of the European price to sigma,
			// the same for calls and puts.
			vega = S * sqrtT * density * dividendDiscount;
			while (Math.Abs(optionPrice - price) >= epsilon && maxIteration-- > 0)
			{
				sigma -= (price - optionPrice) / vega;
				// Vega is checked after the step, so a near-zero vega returns -1 before the
				// resulting sigma is priced.
				if (vega <= 1E-08)
				{
					return -1.0;
				}
				price = pricingModel.CalcOptionPrice(S, K, r, d, sigma, t, type, epsilon, 500);
				density = CalcHelper.PDF((logMoneyness + (r - d + sigma * sigma / 2.0) * t) / (sigma * sqrtT));
				vega = S * sqrtT * density * dividendDiscount;
			}
			double result;
			if (maxIteration > 0 && sigma > 0.0)
			{
				result = sigma;
			}
			else
			{
				result = -1.0;
			}
			return result;
		}
	}
}
