/*
 * Prices American options by a quadratic approximation: the European value from BSPricingModel
 * plus an early-exercise premium tied to a critical underlying price. CalcOptionPrice rescales the
 * tolerance and dispatches on OptionType. Each side seeds the critical price from its perpetual
 * limit and refines it by Newton steps that reprice the European option on every pass. It then
 * adds the premium while the option is held, or returns intrinsic value once exercise pays.
 */
using System;
using System.Runtime.CompilerServices;

namespace SELLAFEN
{
	public class BAWPricingModel : IOptionPricing
	{
		/// <summary>
		/// Shared European pricer, used for the final price and inside every critical-price step.
		/// </summary>
		private BSPricingModel bsModel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BAWPricingModel()
		{
			this.bsModel = new BSPricingModel();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double CalcOptionPrice(double S, double K, double r, double d, double sigma, double t, OptionType type, double epsilon, int maxIteration = 50)
		{
			// Divides epsilon by 10 to the power of its integer digit count minus one: anything
			// below 1 has integer part 0 and passes unchanged, while 123.4 becomes 1.234.
			epsilon /= Math.Pow(10.0, (double)(((int)epsilon).ToString().Length - 1));
			double result;
			if (type == OptionType.CALL)
			{
				result = this.CalcCallPrice(S, K, r, d, sigma, t, epsilon, maxIteration);
			}
			else
			{
				result = this.CalcPutPrice(S, K, r, d, sigma, t, epsilon, maxIteration);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private double CalcCallPrice(double S, double K, double r, double d, double sigma, double t, double epsilon, int maxIteration)
		{
			// With no dividend yield the American call is worth its European price, so that price
			// is returned directly.
			if (d <= 1E-08)
			{
				return this.bsModel.CalcOptionPrice(S, K, r, d, sigma, t, OptionType.CALL, epsilon, 500);
			}
			double carry = r - d;
			double sqrtT = Math.Sqrt(t);
			double variance = sigma * sigma;
			// n and k are the carry and rate coefficients of the quadratic whose positive root
			// becomes the premium exponent.
			double n = 2.0 * carry / variance;
			double k = 8.0 * r / variance;
			double nSquared = (n - 1.0) * (n - 1.0);
			// Finite-horizon exponent; the 1 - exp(-r*t) term is zero at r = 0, where its
			// limit 8 / (variance * t) is used.
			double exponent = 0.5 * (1.0 - n + Math.Sqrt(nSquared + (r == 0.0 ? 8.0 / (variance * t) : k / (1.0 - Math.Exp(-r * t)))));
			// Perpetual root without the 1 - exp(-r*t) factor; it only feeds the seed.
			double exponentInf = 0.5 * (1.0 - n + Math.Sqrt(nSquared + k));
			double spread = K / (1.0 - 1.0 / exponentInf) - K;
			double h = -(carry * t + 2.0 * sigma * sqrtT) * (K / spread);
			// spread is the gap from K to the perpetual critical price K/(1 - 1/exponentInf); h =
			// 0 seeds at K, and more negative h moves the seed toward that limit.
			double seed = K + spread * (1.0 - Math.Exp(h));
			double critical = this.FindCallCriticalPrice(K, r, d, exponent, sigma, t, epsilon, maxIteration, seed);
			// Below the critical price the option is held, and (S/critical)^exponent scales the
			// premium: 1 at the boundary, falling as S drops. Otherwise exercise gives intrinsic
			// value.
			if (S < critical)
			{
				double d1 = (Math.Log(critical / K) + (carry + variance / 2.0) * t) / (sqrtT * sigma);
				double premium = critical / exponent * (1.0 - Math.Exp((carry - r) * t) * CalcHelper.CDF(d1));
				return this.bsModel.CalcOptionPrice(S, K, r, d, sigma, t, OptionType.CALL, epsilon, 500) + premium * Math.Pow(S / critical, exponent);
			}
			return Math.Max(S - K, 0.0);
		}

		/// <summary>
		/// Solves critical - K = European(critical) + (1 - e^(-d t) N(d1)) critical / exponent by
		/// Newton steps, where slope is the derivative of the right side. It stops once the
		/// residual over K is below epsilon or after maxIteration - 1 passes. If a step lands at or
		/// below 1e-8, the previous value is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private double FindCallCriticalPrice(double K, double r, double d, double exponent, double sigma, double t, double epsilon, int maxIteration, double seed)
		{
			double carry = r - d;
			double sqrtT = Math.Sqrt(t);
			double drift = (carry + sigma * sigma * 0.5) * t;
			double critical = seed;
			double volSqrtT = sqrtT * sigma;
			double dividendDiscount = Math.Exp(-d * t);
			for (int j = 1; j < maxIteration; j++)
			{
				double d1 = (Math.Log(critical / K) + drift) / volSqrtT;
				double density = CalcHelper.PDF(d1);
				double cumulative = CalcHelper.CDF(d1);
				double bsPrice = this.bsModel.CalcOptionPrice(critical, K, r, d, sigma, t, OptionType.CALL, epsilon, 500);
				double left = critical - K;
				double right = bsPrice + (1.0 - dividendDiscount * cumulative) * critical / exponent;
				double slope = dividendDiscount * cumulative * (1.0 - 1.0 / exponent) + (1.0 - dividendDiscount * density / sigma / sqrtT) / exponent;
				double previous = critical;
				critical = (K + right - slope * critical) / (1.0 - slope);
				if (critical <= 1E-08)
				{
					return previous;
				}
				// The residual was measured at the previous point, so the value returned is one
				// step beyond it.
				if (Math.Abs(left - right) / K < epsilon)
				{
					return critical;
				}
			}
			return critical;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private double CalcPutPrice(double S, double K, double r, double d, double sigma, double t, double epsilon, int maxIteration)
		{
			double carry = r - d;
			double sqrtT = Math.Sqrt(t);
			double variance = sigma * sigma;
			double n = 2.0 * carry / variance;
			double k = 8.0 * r / variance;
			double nSquared = (n - 1.0) * (n - 1.0);
			// The put takes the negative root, so exponent is below zero and (S/critical)^exponent
			// shrinks as S rises.
			double exponent = 0.5 * (1.0 - n - Math.Sqrt(nSquared + (r == 0.0 ? 8.0 / (variance * t) : k / (1.0 - Math.Exp(-r * t)))));
			double exponentInf = 0.5 * (1.0 - n - Math.Sqrt(nSquared + k));
			double limit = K / (1.0 - 1.0 / exponentInf);
			double h = (carry * t - 2.0 * sigma * sqrtT) * (K / (K - limit));
			// limit lies below K; h = 0 seeds at K and negative h moves the seed down toward
			// limit.
			double seed = limit + (K - limit) * Math.Exp(h);
			double critical = this.FindPutCriticalPrice(K, r, d, exponent, sigma, t, epsilon, maxIteration, seed);
			double result;
			if (S > critical)
			{
				double d1 = (Math.Log(critical / K) + (carry + variance * 0.5) * t) / (sqrtT * sigma);
				// Because exponent is negative, -critical/exponent is positive.
				double premium = -critical / exponent * (1.0 - Math.Exp((carry - r) * t) * CalcHelper.CDF(-d1));
				result = this.bsModel.CalcOptionPrice(S, K, r, d, sigma, t, OptionType.PUT, epsilon, 500) + premium * Math.Pow(S / critical, exponent);
			}
			else
			{
				result = Math.Max(K - S, 0.0);
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private double FindPutCriticalPrice(double K, double r, double d, double exponent, double sigma, double t, double epsilon, int maxIteration, double seed)
		{
			double carry = r - d;
			double sqrtT = Math.Sqrt(t);
			double critical = seed;
			double drift = (carry + sigma * sigma * 0.5) * t;
			double volSqrtT = sqrtT * sigma;
			double dividendDiscount = Math.Exp(-d * t);
			for (int j = 1; j < maxIteration; j++)
			{
				double d1 = (Math.Log(critical / K) + drift) / volSqrtT;
				double density = CalcHelper.PDF(-d1);
				double cumulative = CalcHelper.CDF(-d1);
				double bsPrice = this.bsModel.CalcOptionPrice(critical, K, r, d, sigma, t, OptionType.PUT, epsilon, 500);
				double left = K - critical;
				double right = bsPrice - (1.0 - dividendDiscount * cumulative) * critical / exponent;
				double slope = -dividendDiscount * cumulative * (1.0 - 1.0 / exponent) - (1.0 + dividendDiscount * density / sigma / sqrtT) / exponent;
				double previous = critical;
				// Newton step for the put: the left side K - x has slope -1, hence the 1 + slope
				// denominator.
				critical = (K - right + slope * critical) / (1.0 + slope);
				if (critical <= 1E-08)
				{
					return previous;
				}
				if (Math.Abs(left - right) / K < epsilon)
				{
					return critical;
				}
			}
			return critical;
		}
	}
}
