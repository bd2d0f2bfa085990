/*
 * Prices a European call or put in closed form with continuous dividend yield d, taking N(d1) and
 * N(d2) from CalcHelper.CDF.
 */
using System;
using System.Runtime.CompilerServices;

namespace SELLAFEN
{
	public class BSPricingModel : IOptionPricing
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double CalcOptionPrice(double S, double K, double r, double d, double sigma, double t, OptionType type, double epsilon, int maxIteration = 500)
		{
			double price = double.NaN;
			double result;
			if (sigma == 0.0)
			{
				result = 0.0;
			}
			else
			{
				// x is d1 and x - sigma*sqrt(t) is d2; the put side uses 1 - N(.) for N(-.).
				double x = (Math.Log(S / K) + (r - d + Math.Pow(sigma, 2.0) / 2.0) * t) / (sigma * Math.Sqrt(t));
				double nd1 = CalcHelper.CDF(x);
				double nd2 = CalcHelper.CDF(x - sigma * Math.Sqrt(t));
				if (type == OptionType.CALL)
				{
					price = S * Math.Exp(-d * t) * nd1 - K * Math.Exp(-r * t) * nd2;
					// A NaN price is reported as -1, a sentinel callers can test for.
					if (double.IsNaN(price))
					{
						result = -1.0;
					}
					else
					{
						result = price;
					}
				}
				else
				{
					price = K * Math.Exp(-r * t) * (1.0 - nd2) - S * Math.Exp(-d * t) * (1.0 - nd1);
					if (double.IsNaN(price))
					{
						result = -1.0;
					}
					else
					{
						result = price;
					}
				}
			}
			return result;
		}
	}
}
