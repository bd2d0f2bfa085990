/*
 * Prices a European call or put by the Black-Scholes formula with a continuous dividend yield d,
 * taking normal probabilities from CalcHelper.CDF; the implied volatility estimators call it over
 * and over with trial values of sigma.
 */
using System;

namespace SELLAFEN.CalculateModule
{ 
    /// <summary>
    ///　BS期权定价模型
    /// </summary>
    public class BSPricingModel : IOptionPricing
    {

        /// <summary>
        /// 计算期权价格
        /// </summary>
        /// <param name="S">标的价格</param>
        /// <param name="K">行权价</param>
        /// <param name="r">无风险利率</param>
        /// <param name="d">分红率</param>
        /// <param name="sigma">波动率</param>
        /// <param name="t">到期时间</param>
        /// <param name="type">期权类型</param>
        /// <returns></returns>
        public double CalcOptionPrice(double S, double K, double r, double d, double sigma, double t, SELLAFEN.OptionType type, double epsilon, int maxIteration=500)
        {
            double optionPrice = double.NaN;

            // A volatility at or below 1E-08 gives 0 at once, before d1 would divide by a
            // near-zero sigma*sqrt(t).
            if (sigma <= 1E-08)
            {
                return 0 ;
            }

            //计算中间变量 
            double d1 = (Math.Log(S / K) + (r - d + Math.Pow(sigma, 2) / 2) * t) / (sigma * Math.Sqrt(t));

            double Nd1 = CalcHelper.CDF(d1);
            // This is N(d2), with d2 = d1 - sigma*sqrt(t).
            double Nd2 = CalcHelper.CDF(d1 - sigma * Math.Sqrt(t));

            if (type == SELLAFEN.OptionType.CALL)
            {
                optionPrice = S * Math.Exp(-d * t) * Nd1 - K * Math.Exp(-r * t) * Nd2;
                // A NaN price comes back as -1, so callers see a negative sentinel rather than
                // NaN.
                if (double.IsNaN(optionPrice))
                {
                    return -1;
                }
                return optionPrice;
            }
            else
            {
                // The put uses 1-N(d1) and 1-N(d2) in place of N(-d1) and N(-d2).
                optionPrice = K * Math.Exp(-r * t) * (1 - Nd2) - S * Math.Exp(-d * t) * (1 - Nd1);
                if (double.IsNaN(optionPrice))
                {
                    return -1;
                }
                return optionPrice;
            }
        }

    }
}
