/*
 * Static numeric helpers: a standard normal density written two equivalent ways, a polynomial
 * approximation of the cumulative normal built on that density, and decimal rounding that sends
 * midpoints toward positive infinity.
 */
using System;

namespace SELLAFEN
{
    public class CalcHelper
    {
        public static double CDF(double d)
        {
            // Math.Sign throws on NaN, so NaN has to return here, before the sign step below.
            if (double.IsNaN(d)) return double.NaN;
            double A1 = 1;
            var t = 1 / (1 + 0.2316419 * Math.Abs(d));
            var a1 = 0.319381530;
            var a2 = -0.356563782;
            var a3 = 1.781477937;
            var a4 = -1.821255978;
            var a5 = 1.330274429;
            A1 = NDF(d) * (a1 * t + a2 * t * t + a3 * t * t * t + a4 * t * t * t * t + a5 * t * t * t * t * t) - 0.5;
            // A1 so far is the upper tail minus 0.5; folding by sign gives 1 minus the tail for
            // positive d, the tail itself for negative d, and exactly 0.5 at d = 0.
            A1 = 0.5 - A1 * Math.Sign(d);
            return A1;
        }

        public static double PDF(double d)
        {
            return 1.0 / Math.Sqrt(2 * Math.PI) * Math.Exp(-d * d * 0.5);
        }

        public static double NDF(double x)
        {
            // 8 * Atan(1) is 2π, so this returns the same density as PDF.
            return Math.Exp(-x * x / 2) / Math.Sqrt(8 * Math.Atan(1));
        }

        public static double Round(double value, int decimals)
        {
            // https://msdn.microsoft.com/zh-cn/library/system.midpointrounding(v=vs.110).aspx

            // Negative values round to the nearest unit with midpoints going toward positive
            // infinity, e.g. Round(-1.25, 1) = -1.2 rather than -1.3.
            if (value < 0)
            {
                return Math.Floor(value * Math.Pow(10, decimals) + 0.5) / Math.Pow(10, decimals);
            }
            // Non-negative midpoints also go up, e.g. Round(1.25, 1) = 1.3.
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
        }
    }
}
