/*
 * Normal-distribution helpers (density and a polynomial CDF approximation) plus rounding with
 * fixed midpoint rules, used by the option Greeks code.
 */
using System;

namespace SELLAFEN.CalculateModule
{
    public class CalcHelper
    {
        public static double CDF(double d)
        {
            // NaN has to return early, because Math.Sign throws on NaN at the last step.
            if (double.IsNaN(d))
            {
                return double.NaN;
            }

            double dAnwser = 1.0;

            double dK = 1.0 / (1.0 + 0.2316419 * Math.Abs(d));
            double a1 = 0.319381530;
            double a2 = -0.356563782;
            double a3 = 1.781477937;
            double a4 = -1.821255978;
            double a5 = 1.330274429;

            // NDF times the polynomial in dK approximates the upper tail Q(|d|). Subtracting 0.5
            // lets the next line pick the side.
            dAnwser = NDF(d) * (a1 * dK + (a2 * dK * dK) + (a3 * dK * dK * dK) + (a4 * dK * dK * dK * dK) + (a5 * dK * dK * dK * dK * dK)) - 0.5;

            // For d>0 this gives 1−Q, for d<0 it gives Q, and d=0 gives 0.5, since Math.Sign(0) is
            // 0.
            dAnwser = 0.5 - (dAnwser * Math.Sign(d));
            return dAnwser;
        }

        /// <summary>
        /// 標準正規分布
        /// </summary>
        public static double PDF(double d)
        {
            return (1.0 / Math.Sqrt(2 * Math.PI)) * Math.Exp(-d * d * 0.5);
        }

        /// <summary>
        /// (聚合)標準正規分佈
        /// </summary>
        public static double NDF(double x)
        {
            // 8·atan(1) is 2π, so this matches PDF.
            return Math.Exp(-x * x / 2) / Math.Sqrt(8 * Math.Atan(1));
        }

        public static double Round(double value, int decimals)
        {
            // Negative values round to the nearest unit with midpoints going toward positive
            // infinity, e.g. Round(-1.25, 1) = -1.2 rather than -1.3.
            if (value < 0)
            {
                return Math.Floor(value * Math.Pow(10, decimals) + 0.5) / Math.Pow(10, decimals);
            }
            else
            {
                // Non-negative midpoints go up, e.g. Round(2.5, 0) = 3.
                return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
            }
        }
    }
}
