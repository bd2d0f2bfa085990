/*
 * Finds implied volatility by plain bisection on [0, 10]. After rejecting prices at or below the
 * discounted intrinsic value, it prices volatility 10 once and returns 10 if the target is at or
 * above that price. Otherwise it halves the bracket around the trial volatility each pass. The
 * loop ends when the trial price is within epsilon, after 60 near misses, or when the pass count
 * runs out, and the last tested volatility is returned.
 */
using System;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 简单二分法 计算 隐含波动率
    /// </summary>
    public class SimpleBisectionIVEstimator:IIVEstimator
    {
        /// <summary>
        /// 计算 隐含波动率
        /// </summary>
        /// <param name="pricingModel">期权定价模型</param>
        /// <param name="optionPrice">期权价格</param>
        /// <param name="S">标的价格</param>
        /// <param name="K">行权价</param>
        /// <param name="r">无风险利率</param>
        /// <param name="d">分红率</param>
        /// <param name="t">到期时间</param>
        /// <param name="type">期权类型</param>
        /// <param name="epsilon">精度</param>
        /// <returns></returns>
        public double CalcIV(IOptionPricing pricingModel, double optionPrice, double S, double K, double r, double d, double t, SELLAFEN.OptionType type, double epsilon, int maxIteration = 200)
        {
            double ret = 0;
            // The untouched count marks the first pass, which starts the trial at maxIV / 2.
            int inputMaxIteration = maxIteration;
            double maxIV = 10;
            double middleIV = double.NaN;
            double IV = double.NaN;
            double rightOptionPrice = double.NaN;

            //远期价格 与 内在价值
            double middleValue = S * Math.Exp((r - d) * t);
            // The discounted intrinsic value (F - K)e^(-rt) bounds a European price from below.
            double intrinsicValue = (type == SELLAFEN.OptionType.CALL ? (middleValue - K) : (K - middleValue)) * Math.Exp(-r * t);
            //如果期权价格 不高于内在价值，那么输出 NaN
            if ((optionPrice - intrinsicValue) <= 0)
            {
                return double.NaN;

            }
            int waitCount = 0;
            double rightIV = 10;
            double leftIV = 0;

            do
            {
                // The price at volatility 10 is computed only on the first pass and reused
                // afterwards.
                if (double.IsNaN(rightOptionPrice))
                {
                    rightOptionPrice = pricingModel.CalcOptionPrice(S, K, r, d, maxIV, t, type, epsilon, 500);
                }

                if (optionPrice > rightOptionPrice)
                {
                    // Both branches give 10 here, since maxIV is 10.
                    if (maxIteration == inputMaxIteration) return 10;
                    return maxIV;
                }

                if (optionPrice == rightOptionPrice)
                {
                    return maxIV;
                }

                if (maxIteration == inputMaxIteration)
                {
                    // With maxIV 10 the first trial is 5; a price there above the target makes the
                    // bracket [0, 5] and the next trial 2.5.
                    middleIV = maxIV / 2;
                }
                // Despite its name, IV holds the model price at the trial volatility.
                IV = pricingModel.CalcOptionPrice(S, K, r, d, middleIV, t, type, epsilon, 500);

                // ret keeps the volatility just tested, not the midpoint set below, and is clamped
                // to [0, 10] with values under 1E-10 set to 0.
                ret = middleIV;

                if (Math.Abs(ret) < 1E-10) ret = 0;

                if (Math.Abs(ret) > 10.0) ret = 10.0;

                if (IV == optionPrice)
                {
                    return ret;
                }

                // Price rises with volatility, so an overpriced trial becomes the right end and an
                // underpriced one the left end.
                if (IV > optionPrice)
                {
                    if (!double.IsNaN(middleIV))
                    {
                        rightIV = middleIV;
                    }
                    middleIV = (rightIV + leftIV) / 2;
                }
                else
                {
                    if (!double.IsNaN(middleIV))
                    {
                        leftIV = middleIV;
                    }
                    middleIV = (rightIV + leftIV) / 2;
                }

                maxIteration--;


                // Passes with an error between epsilon and 20*epsilon are counted; the 60th such
                // pass returns the current trial.
                if (Math.Abs(optionPrice - IV) >= epsilon && Math.Abs(optionPrice - IV) <= epsilon * 20)
                {
                    waitCount = waitCount + 1;
                }

                if (waitCount >= 60)
                {
                    return ret;
                }
            }
            while (Math.Abs(optionPrice - IV) >= epsilon && maxIteration >= 0);

            // Running out leaves maxIteration at -1 and gives NaN; convergence with the count at 0
            // does too.
            if (maxIteration > 0)
            {
                return ret;
            }
            else
            {
                return double.NaN;
            }
        }

    }
}
