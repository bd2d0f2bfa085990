/*
 * Finds the volatility at which a pricing model reproduces a given option price, by narrowing a
 * bracket that starts at [0.01, 3]. Each pass reprices both bracket ends and returns early when
 * the target lies outside or on an end. It then picks a trial volatility by interpolation or
 * halving, reprices it, and replaces the end on the same side of the target. The loop stops when
 * the trial price is within epsilon, when a trial repeats, after 60 near misses, or when the pass
 * count runs out.
 */
using System;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 二分法 计算 隐含波动率
    /// </summary>

    public class BisectionIVEstimator:IIVEstimator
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
            // The untouched count tells the first pass apart from later ones in the out-of-bracket
            // checks.
            int inputMaxIteration = maxIteration;
            // 中间参数
            double leftIV = 0.01;
            double rightIV = 3;
            double middleIV = double.NaN;
            double testOptionPrice = double.NaN;
            // Holds the previous trial so that a repeated trial ends the search.
            double lastMiddleIV = double.NaN;
            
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

            do
            {
                // Both end prices are recomputed every pass, two model calls besides the trial.
                double S1 = pricingModel.CalcOptionPrice(S, K, r, d, leftIV , t, type, epsilon, 500);
                double S2 = pricingModel.CalcOptionPrice(S, K, r, d, rightIV , t, type, epsilon, 500);
   
           // A target below the left-end price returns 0 on the first pass and the current left
           // end on later passes.
           if (optionPrice < S1)
                {
                    
                    if (maxIteration == inputMaxIteration)
                    {
                        return 0;
                    }
                   return leftIV;
                }
                
                if (optionPrice == S1)
                {
                    return leftIV;
                }
   
                // Likewise a target above the right-end price returns 10 on the first pass,
                // otherwise the current right end.
                if (optionPrice > S2)
                {
                    if (maxIteration == inputMaxIteration)
                    {
                        return 10;
                    }
                    return rightIV;
                }

                if (optionPrice == S2)
                {
                    return rightIV;
                }


                // The first pass is even when maxIteration is 200, so it interpolates: with S1=1,
                // S2=11 and a target of 6, the trial is 3 - 2.99*5/10 = 1.505.
                if (S2 != S1)
                {
         
                    //新设定的 求中间值的 方式 
                    //中间IV=左侧IV+（期权价-左侧价格）/（右侧价格-左侧价格）*（右侧IV-左侧IV）
                    // Odd passes halve the bracket instead, so an end that interpolation leaves in
                    // place (deep in the money) still moves.
                    if( maxIteration % 2 == 0 )
                        middleIV = rightIV - (rightIV - leftIV) * (S2 - optionPrice) / (S2 - S1);
                    else
                        middleIV = (leftIV + rightIV) / 2;

                }
                else
                {
               
                   // Equal end prices at or below 1E-08 give NaN; equal larger prices fall through
                   // to halving the bracket.
                   if (S2 <= 0.00000001 )
                {
                    return double.NaN;
                }
                 if( S2 < 0)
                {
                    return double.NaN;
                }
      
                {
                    middleIV = (leftIV + rightIV) / 2;

                }
                  }

                //计算 当前波动率 对应的 期权价格
                if (middleIV == lastMiddleIV)
                {
                    // An unchanged trial means the bracket can no longer move, so it is returned
                    // as the answer.
                    return middleIV;
                }
                lastMiddleIV = middleIV;

                testOptionPrice = pricingModel.CalcOptionPrice(S, K, r, d, middleIV, t, type, epsilon, 500);


                // Both end prices on the same side of the target mean the bracket holds no
                // solution, giving NaN.
                if ((S1 - optionPrice) * (S2 - optionPrice) > 0.0)
                {
                    return double.NaN;
                }

                if (testOptionPrice == optionPrice)
                {
                    return middleIV;
                }
                else if (S1 == optionPrice)
                {
                    return leftIV;
                }
                else if (S2 == optionPrice)
                {
                    return rightIV;
                }

                // Price grows with volatility, so a trial priced too low becomes the new left end
                // and one priced too high the new right end.
                if (testOptionPrice < optionPrice)
                {
                    leftIV = middleIV;
                }
                else
                {
                    rightIV = middleIV;
                }

                maxIteration--;

                // Passes whose error sits between epsilon and 20*epsilon are counted; the 60th
                // such pass returns the trial as close enough.
                if (Math.Abs(optionPrice - testOptionPrice) >= epsilon && Math.Abs(optionPrice - testOptionPrice) <= epsilon * 20 )
                {
                    waitCount = waitCount + 1;
                }

                if (waitCount >= 60)
                {
                    return middleIV;
                }
            }
            while (Math.Abs(optionPrice - testOptionPrice) >= epsilon && maxIteration >= 0);

            // Running out of passes leaves maxIteration at -1 and gives NaN; a convergence that
            // leaves the count at 0 also gives NaN.
            if ( maxIteration > 0)
            {
                return middleIV;
            }
            else
            {
                return double.NaN;
            }
        }
    }
}
