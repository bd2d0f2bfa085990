/*
 * Solves for implied volatility by Newton-Raphson. Each step moves sigma by (model price -
 * target)/vega, with vega = S*sqrt(t)*n(d1)*e^(-dt) computed here from CalcHelper.PDF rather than
 * by the model. It gives up with -1 when vega is not positive, when passes run out, or when the
 * final sigma is not positive.
 */
using System;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 牛顿法 计算 隐含波动率
    /// </summary>
    public class NewtonIVEstimator:IIVEstimator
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
        public double CalcIV(IOptionPricing pricingModel, double optionPrice, double S, double K, double r, double d, double t, SELLAFEN.OptionType type, double epsilon, int maxIteration = 50)
        {
            double sigma = 0;
            double valueOfCalcTestOption = 0;
            double dtmp = 0;
            double vtmp = 0;

            double sqrttimeval = Math.Sqrt(t);
            double tmp_ert = Math.Exp(-d * t);
            double tmp_lnsk = Math.Log(S / K);

            // Starting guess sqrt(|2(ln(S/K)+rt)/t|); at the money with r=0 it is 0, so the
            // at-the-money approximation sqrt(2*pi/t)*price/S is used instead.
            sigma = Math.Sqrt(Math.Abs((Math.Log(S / K) + r * t) * 2 / t));
            // For S=100, K=100, r=0.05, t=1 the guess is sqrt(0.1), about 0.316; only a zero guess
            // switches to the approximation.
            if (sigma <= 0)
            {
                sigma = Math.Sqrt(2 * Math.PI / t) * optionPrice / S;
            }
            valueOfCalcTestOption = pricingModel.CalcOptionPrice(S, K, r, d, sigma, t, type, epsilon, maxIteration);
            dtmp = CalcHelper.PDF(((tmp_lnsk + ((r - d) + sigma * sigma / 2) * t)) / ((sigma * (sqrttimeval))));
            // vega comes from the d1 of the current sigma and is recomputed after every step.
            vtmp = S * (sqrttimeval) * dtmp * tmp_ert;

            // Post-decrement: exhausting the passes leaves maxIteration at -1, while converging
            // stops before the decrement.
            while (Math.Abs(optionPrice - valueOfCalcTestOption) >= epsilon && maxIteration-- > 0)
            {

                sigma -= ((valueOfCalcTestOption) - optionPrice) / (vtmp);
                // vega is checked after sigma has already moved, so a non-positive vega ends with
                // -1.
                if (vtmp <= 0)
                {
                    return -1;
               }
                valueOfCalcTestOption = pricingModel.CalcOptionPrice(S, K, r, d, sigma, t, type, epsilon, 500);
                dtmp = CalcHelper.PDF(((tmp_lnsk + ((r - d) + sigma * sigma / 2) * t)) / ((sigma * (sqrttimeval))));
                vtmp = S * (sqrttimeval) * dtmp * tmp_ert;
            }

            // A convergence after exactly all allowed steps leaves the count at 0 and also returns
            // -1.
            if (maxIteration > 0 && sigma > 0)
            {
                return sigma;
            }
            else
            {
                return -1;
            }
        }
    }
}
