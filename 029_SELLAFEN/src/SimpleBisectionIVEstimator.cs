/*
 * Finds implied volatility by bisection on prices from an IOptionPricing model. It first rejects
 * prices that do not exceed the intrinsic value against the forward. It then treats volatility 10
 * as the upper bound and 0 as the lower, pricing the midpoint and moving one bound to it. The
 * search ends when the price matches within 1e-8, the iteration budget runs out, or 60 passes land
 * close but not within epsilon.
 */
using System;

namespace SELLAFEN
{
    public class SimpleBisectionIVEstimator:IIVEstimator
    {
        /// <summary>
        /// 二分法求隐含波动率
        /// </summary>
        public double CalcIV(
                    IOptionPricing pricingModel, 
                    double optionPrice, // 期权价格
                    double S,           // 标的价格
                    double K,           // 行权价 
                    double r,           // 无风险利率
                    double d,           // 分红收益
                    double t,           // 期权是期
                    OptionType type,    // 期权类型
                    double epsilon,     // 精度
                    int maxIteration=200)
        {
            int tmpMaxIteration = maxIteration; //最大迭代数
            double sigma = 10;//被收敛值波动率
            double highVol = double.NaN;
            double higPri = double.NaN;
            double oVal = double.NaN;
            // Forward price of the underlying. Example: S 100, r 0.03, d 0 and t 1 give S0 ≈
            // 103.05, so a call with strike 100 needs a price above about 3.05 to be solved.
            double S0 = S * Math.Exp((r - d) * t);
            double intrinsicVal = type == OptionType.CALL ? S0 - K : K - S0;
            {
                if (optionPrice - intrinsicVal <= 0.00000001)
                    return double.NaN;
            }
            int decreasingAccuracyCount = 0;
            double lastHighVol = 10;
            double lastLowVol = 0;
            pricingModel.CalcOptionPrice(S, K, r, d, lastHighVol, t, type, epsilon);
            do
            {
                if (double.IsNaN(oVal))
                {
                    // This runs only on the first pass. The price at sigma 10 is the ceiling, so a
                    // target above it returns 10 immediately.
                    oVal = pricingModel.CalcOptionPrice(S, K, r, d, sigma, t, type, epsilon);
                }

                {
                    if (optionPrice > oVal)
                    {
                        if (maxIteration == tmpMaxIteration)
                            return 10;
                        else
                            return sigma;
                    }
                    if (optionPrice == oVal)
                        return sigma;
                }
                if (maxIteration == tmpMaxIteration)
                {
                    // The first midpoint is 5; the halved price is overwritten by the pricing call
                    // just below.
                    highVol = sigma / 2.0;
                    higPri = oVal / 2.0;
                }
                higPri = pricingModel.CalcOptionPrice(S, K, r, d, highVol, t, type, epsilon);
                if(higPri == optionPrice)
                    return highVol;

                // A price too high at the midpoint means volatility is too high, so the midpoint
                // becomes the upper bound; otherwise it becomes the lower bound. The early and
                // final returns below give this new midpoint, not the one just priced.
                if (higPri > optionPrice)
                {
                    if (!double.IsNaN(highVol))
                        lastHighVol = highVol;
                    highVol = (lastHighVol + lastLowVol) / 2.0;
                }
                else
                {
                    if (!double.IsNaN(highVol))
                        lastLowVol = highVol;
                    highVol = (lastHighVol + lastLowVol) / 2.0;
                }
                maxIteration -= 1;
                if (Math.Abs(optionPrice - higPri) >= epsilon && Math.Abs(optionPrice - higPri) <= epsilon * 20)
                {
                    decreasingAccuracyCount++;
                }

                if (decreasingAccuracyCount >= 60)
                    return highVol;

            } while (Math.Abs(optionPrice - higPri) >= 0.00000001 && maxIteration >= 0);
            // The loop continues while the counter is 0 or more, so a budget of 200 allows up to
            // 201 passes. Ending with the counter at 0 or below yields NaN.
            if (maxIteration > 0)
                return highVol;
            return double.NaN;
        }
    }
}
