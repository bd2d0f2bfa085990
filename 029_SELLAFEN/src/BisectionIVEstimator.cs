using System;
using System.Runtime.CompilerServices;

namespace SELLAFEN
{
	public class BisectionIVEstimator : IIVEstimator
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double CalcIV(IOptionPricing pricingModel, double optionPrice, double S, double K, double r, double d, double t, OptionType type, double epsilon, int maxIteration = 200)
		{
			int initialIteration = maxIteration;
			double lowSigma = 0.01;
			double highSigma = 3.0;
			double sigma = 0.0;
			double price = 0.0;
			double forward = S * Math.Exp((r - d) * t);
			// The lower bound of a European price is the discounted intrinsic value against the
			// forward, (F - K)e^(-rt) = S e^(-dt) - K e^(-rt) for a call.
			double intrinsic = ((type == OptionType.CALL) ? (forward - K) : (K - forward)) * Math.Exp(-r * t);
			// A price at or below this bound has no positive volatility that reproduces it.
			if (optionPrice - intrinsic <= 1E-08)
			{
				return double.NaN;
			}
			int nearCount = 0;
			double lastSigma = 0.0;
			do
			{
				double lowPrice = pricingModel.CalcOptionPrice(S, K, r, d, lowSigma, t, type, epsilon, 500);
				double highPrice = pricingModel.CalcOptionPrice(S, K, r, d, highSigma, t, type, epsilon, 500);
				if (optionPrice < lowPrice)
				{
					// Out of the starting bracket of 0.01 to 3.0 on the first pass, the sentinels
					// 0.0 and 10.0 mark below-range and above-range prices; later passes return
					// the bracket end instead.
					if (maxIteration == initialIteration)
					{
						return 0.0;
					}
					return lowSigma;
				}
				if (optionPrice == lowPrice)
				{
					return lowSigma;
				}
				if (optionPrice > highPrice)
				{
					if (maxIteration == initialIteration)
					{
						return 10.0;
					}
					return highSigma;
				}
				if (optionPrice == highPrice)
				{
					return highSigma;
				}
				if (highPrice != lowPrice)
				{
					// Even passes interpolate between the bracket prices, odd passes halve the
					// bracket, so an end that interpolation leaves in place (deep in the money,
					// where the price barely moves with the volatility) still moves.
					if (maxIteration % 2 == 0)
					{
						sigma = highSigma - (highSigma - lowSigma) * (highPrice - optionPrice) / (highPrice - lowPrice);
					}
					else
					{
						sigma = (lowSigma + highSigma) / 2.0;
					}
				}
				else
				{
					if (highPrice == 0.0)
					{
						return double.NaN;
					}
					if (highPrice < 0.0)
					{
						return double.NaN;
					}
					sigma = (lowSigma + highSigma) / 2.0;
				}
				// An unchanged estimate means the interpolation has stalled, so it is accepted.
				if (lastSigma == sigma)
				{
					return sigma;
				}
				lastSigma = sigma;
				price = pricingModel.CalcOptionPrice(S, K, r, d, sigma, t, type, epsilon, 500);
				if ((lowPrice - optionPrice) * (highPrice - optionPrice) > 0.0)
				{
					return double.NaN;
				}
				if (price == optionPrice)
				{
					return sigma;
				}
				if (lowPrice == optionPrice)
				{
					return lowSigma;
				}
				if (highPrice == optionPrice)
				{
					return highSigma;
				}
				if (price < optionPrice)
				{
					lowSigma = sigma;
				}
				else
				{
					highSigma = sigma;
				}
				maxIteration--;
				// Counts passes that land within 1 to 20 times epsilon; after 60 of them the
				// estimate is accepted rather than looping further.
				if (Math.Abs(optionPrice - price) >= epsilon && Math.Abs(optionPrice - price) <= epsilon * 20.0)
				{
					nearCount++;
				}
				if (nearCount >= 60)
				{
					return sigma;
				}
			}
			while (Math.Abs(optionPrice - price) >= 1E-08 && maxIteration >= 0);
			if (maxIteration > 0)
			{
				return sigma;
			}
			return double.NaN;
		}
	}
}
