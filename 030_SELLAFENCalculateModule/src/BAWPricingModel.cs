/*
 * Prices American options with the Barone-Adesi–Whaley quadratic approximation, using the held
 * BSPricingModel instance for the European price at each step. CalcOptionPrice rescales the
 * tolerance, then sends calls to basiccalc and everything else to basicput. Each of those computes
 * a quadratic root, seeds a critical price from its infinite-expiry value, and refines it by
 * Newton iteration in the matching Calc…CriticalPrice method. It then returns either the European
 * price plus the early-exercise premium A2·(S/x)^q or the intrinsic value. Calls with d <= 0
 * return the European price directly.
 */
using System;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// BA近似法定价模型
    /// </summary>
    public class BAWPricingModel : IOptionPricing
    {
        /// <summary>
        /// BS定价模型
        /// </summary>
        private BSPricingModel BSPricingModelPath = new BSPricingModel();
        /// <summary>
        /// 期权BAW定价模型计算
        /// </summary>
        /// <param name="S"></param>
        /// <param name="K"></param>
        /// <param name="r"></param>
        /// <param name="d"></param>
        /// <param name="sigma"></param>
        /// <param name="t"></param>
        /// <param name="type"></param>
        /// <param name="epsilon"></param>
        /// <param name="maxIteration"></param>
        /// <returns></returns>
        public double CalcOptionPrice(double S, double K, double r, double d, double sigma, double t, OptionType type, double epsilon, int maxIteration = 50)
        {
            // Divides epsilon by 10 to the power of (digits in its integer part − 1), so any
            // tolerance below 1 is unchanged and, for example, 250 becomes 2.5.
            epsilon = epsilon / Math.Pow(10, ((int)epsilon).ToString().Length - 1);
            // Any OptionType other than Call is priced as a put.
            if (type == OptionType.Call)
            {
                return basiccalc(S, K, r, d, sigma, t, epsilon, maxIteration);
            }
            else
            {
                return basicput(S, K, r, d, sigma, t, epsilon, maxIteration);
            }
        }
        /// <summary>
        /// 认购计算
        /// </summary>
        /// <param name="S"></param>
        /// <param name="K"></param>
        /// <param name="r"></param>
        /// <param name="d"></param>
        /// <param name="sigma"></param>
        /// <param name="t"></param>
        /// <param name="epsilon"></param>
        /// <param name="maxIteration"></param>
        /// <returns></returns>
        private double basiccalc(double S, double K, double r, double d, double sigma, double t, double epsilon, int maxIteration)
        {
            if (d <= 0)
            {//分红率不大于0时退回BS定价模型
                // The fixed 500 passed as the iteration limit here and in the other BSPricingModel
                // calls is used in place of this method's maxIteration.
                return this.BSPricingModelPath.CalcOptionPrice(S, K, r, d, sigma, t, OptionType.Call, epsilon, 500);
            }
            double b = r - d;
            double sigmaSqrtT = Math.Sqrt(t);
            double sigmaSq = sigma * sigma;
            double M = 2 * b / sigmaSq;
            double N = 8 * r / sigmaSq;
            double temp = (M - 1) * (M - 1);
            // This is the positive root for a finite expiry. At r = 0 the divisor 1 - e^(-rt) is
            // zero, so the term takes its limit 8 / (sigma²·t).
            double q2 = 0.5 * (1 - M + Math.Sqrt(temp + (r == 0 ? 8 / (sigmaSq * t) : N / (1 - Math.Exp(-r * t)))));
            // This is the infinite-expiry root, with e^(-rt) taken as 0. Example: r = 0.05, d =
            // 0.02, sigma = 0.2 give M = 1.5, N = 10 and q2Inf ≈ 1.3508.
            double q2Inf = 0.5 * (1 - M + Math.Sqrt(temp + N));
            // This is the perpetual critical price. With q2Inf ≈ 1.3508 it is K / 0.2597 ≈ 3.85·K.
            double Sstar_inf = K / (1 - 1 / q2Inf);
            double h2 = -(b * t + 2 * sigma * sigmaSqrtT) * (K / (Sstar_inf - K));
            // When Sstar_inf > K and b·t + 2σ√t > 0, h2 is negative, so the seed lies strictly
            // between K and Sstar_inf.
            double Sstar = K + (Sstar_inf - K) * (1 - Math.Exp(h2));
            double x = CalcCallCriticalPrice(K, r, d, q2, sigma, t, epsilon, maxIteration, Sstar);
            // Below the critical price the option is held and the premium is added; at or above
            // it, immediate exercise value is returned.
            if (S < x)
            {
                // d1 here is evaluated at the critical price x, not at the spot S, as the premium
                // coefficient A2 requires.
                double d1 = (Math.Log(x / K) + (b + sigmaSq / 2) * t) / (sigmaSqrtT * sigma);
                double A2 = (x * (1 - Math.Exp((b - r) * t) * CalcHelper.CDF(d1)) / q2);
                return this.BSPricingModelPath.CalcOptionPrice(S, K, r, d, sigma, t, OptionType.Call, epsilon, 500) + A2 * Math.Pow(S / x, q2);
            }
            else
            {
                return Math.Max(S - K, 0);
            }
        }

        /// <summary>
        /// 迭代获取最优解
        /// </summary>
        /// <param name="K"></param>
        /// <param name="r"></param>
        /// <param name="d"></param>
        /// <param name="q2"></param>
        /// <param name="sigma"></param>
        /// <param name="t"></param>
        /// <param name="epsilon"></param>
        /// <param name="maxIteration"></param>
        /// <param name="S1"></param>
        /// <returns></returns>
        private double CalcCallCriticalPrice(double K, double r, double d, double q2, double sigma, double t, double epsilon, int maxIteration, double S1)
        {
            // Newton iteration on x − K = c(x) + (1 − e^(-dt)·N(d1(x)))·x / q2, starting from the
            // seed S1.
            double b = r - d;
            double sigmaSqrt = Math.Sqrt(t);
            double drift = (b + sigma * sigma * 0.5) * t;
            double Si = S1;
            double sigmaSqrtT = sigmaSqrt * sigma;
            double h1_temp = Math.Exp(-d * t);
            // Because i starts at 1, the loop runs at most maxIteration − 1 times, for example 49
            // with the default 50.
            for (int i = 1; i < maxIteration; ++i)
            {
                double d1 = (Math.Log(Si / K) + drift) / sigmaSqrtT;
                double q1 = CalcHelper.PDF(d1);
                double Q1 = CalcHelper.CDF(d1);
                double c = this.BSPricingModelPath.CalcOptionPrice(Si, K, r, d, sigma, t, OptionType.Call, epsilon, 500);
                double left = Si - K;
                double fx = c + (1 - h1_temp * Q1) * Si / q2; //求左端点值
                // Here q1 is the normal density of d1, not a quadratic root; dividing by sigma and
                // sigmaSqrt gives σ√t.
                double fx_first = h1_temp * Q1 * (1 - 1 / q2) + (1 - h1_temp * q1 / sigma / sigmaSqrt) / q2; //求左端点微分
                double xb = Si; //上一个左端点值
                // This is the linearized solution of x − K = fx + fx_first·(x − Si), solved for x.
                Si = (K + fx - fx_first * Si) / (1 - fx_first); //左端点值迭代
                if (Si <= 0)
                {
                    // A non-positive estimate would make Math.Log in the next step undefined, so
                    // the previous estimate is returned.
                    return xb; //左端点小于0直接返回
                }
                // The error is measured from values at the pre-update estimate, while the updated
                // estimate is returned.
                double epsilon1 = Math.Abs(left - fx) / K;
                if (epsilon1 < epsilon)
                {
                    return Si;
                }
            }
            // If the tolerance is never met, the last estimate is returned unchanged.
            return Si;
        }

        /// <summary>
        /// 认沽计算
        /// </summary>
        /// <param name="S"></param>
        /// <param name="K"></param>
        /// <param name="r"></param>
        /// <param name="d"></param>
        /// <param name="sigma"></param>
        /// <param name="t"></param>
        /// <param name="epsilon"></param>
        /// <param name="maxIteration"></param>
        /// <returns></returns>
        private double basicput(double S, double K, double r, double d, double sigma, double t, double epsilon, int maxIteration)
        {
            // Unlike calls, puts have no fallback for d <= 0 and always go through the
            // approximation.
            double b = r - d;
            double sigmaSqrtT = Math.Sqrt(t);
            double sigmaSq = sigma * sigma;
            double M = 2 * b / sigmaSq;
            double N = 8 * r / sigmaSq;
            double temp = (M - 1) * (M - 1);
            // The minus before the square root selects the negative root, so q1 < 0.
            double q1 = 0.5 * (1 - M - Math.Sqrt(temp + (r == 0 ? 8 / (sigmaSq * t) : N / (1 - Math.Exp(-r * t)))));
            double q1Inf = 0.5 * (1 - M - Math.Sqrt(temp + N));
            // Since q1Inf < 0, Sstar_inf lies below K. With the same inputs as the call example,
            // q1Inf ≈ −1.8508 and Sstar_inf ≈ 0.649·K.
            double Sstar_inf = K / (1 - 1 / q1Inf);
            double h1 = (b * t - 2 * sigma * sigmaSqrtT) * (K / (K - Sstar_inf));
            // This seeds the estimate between Sstar_inf and K, moving toward K as h1 rises toward
            // 0.
            double Sstar = Sstar_inf + (K - Sstar_inf) * Math.Exp(h1);
            double x = CalcPutCriticalPrice(K, r, d, q1, sigma, t, epsilon, maxIteration, Sstar);
            // Above the critical price the put is held and the premium is added; at or below it, K
            // − S is returned.
            if (S > x)
            {
                double d1 = (Math.Log(x / K) + (b + sigmaSq * 0.5) * t) / (sigmaSqrtT * sigma);
                // The numerator is positive and q1 is negative, so the leading minus makes the
                // premium positive.
                double A2 = -(x * (1 - Math.Exp((b - r) * t) * CalcHelper.CDF(-d1)) / q1);

                return this.BSPricingModelPath.CalcOptionPrice(S, K, r, d, sigma, t, OptionType.Put, epsilon, 500) + A2 * Math.Pow(S / x, q1);
            }
            else
            {
                return Math.Max(K - S, 0);
            }
        }

        /// <summary>
        /// 迭代获取最优解
        /// </summary>
        /// <param name="K"></param>
        /// <param name="r"></param>
        /// <param name="d"></param>
        /// <param name="q1"></param>
        /// <param name="sigma"></param>
        /// <param name="t"></param>
        /// <param name="epsilon"></param>
        /// <param name="maxIteration"></param>
        /// <param name="S1"></param>
        /// <returns></returns>
        private double CalcPutCriticalPrice(double K, double r, double d, double q1, double sigma, double t, double epsilon, int maxIteration, double S1)
        {
            double b = r - d;
            double sigmaSqrt = Math.Sqrt(t);
            double Si = S1;
            double drift = (b + sigma * sigma * 0.5) * t;
            double sigmaSqrtT = sigmaSqrt * sigma;
            double h1_temp = Math.Exp(-d * t);
            for (int i = 1; i < maxIteration; ++i)
            {
                double d1 = (Math.Log(Si / K) + drift) / sigmaSqrtT;
                double q1_temp = CalcHelper.PDF(-d1);
                double Q1 = CalcHelper.CDF(-d1);
                double p = this.BSPricingModelPath.CalcOptionPrice(Si, K, r, d, sigma, t, OptionType.Put, epsilon, 500);
                double left = K - Si;
                double fx = p - (1 - h1_temp * Q1) * Si / q1; //求右端点值
                double fx_first = -h1_temp * Q1 * (1 - 1 / q1) - (1 + h1_temp * q1_temp / sigma / sigmaSqrt) / q1; //求右端点微分
                double xb = Si; //上一个右端点值
                // This is the linearized solution of K − x = fx + fx_first·(x − Si), solved for x.
                Si = (K - fx + fx_first * Si) / (1 + fx_first); //右端点值迭代
                if (Si <= 0)
                {
                    return xb; //右端点小于0直接返回
                }
                // The same relative test as the call, scaled by K.
                double epsilon1 = Math.Abs(left - fx) / K;
                if (epsilon1 < epsilon)
                {
                    return Si;
                }
            }
            return Si;
        }
    }
}
