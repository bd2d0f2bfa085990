/*
 * Fits least-squares polynomials of degree 2 or 3 to paired x and y samples with MathNet's QR
 * solver, and evaluates the returned coefficients, constant term first, at a chosen x.
 */
using System;

namespace SELLAFEN.OptionVolatilitySmile
{
    public class CurveFitting
    {
        public static double[] Polynomial3(double[] x, double[] y)
        {
            return MathNet.Numerics.Fit.Polynomial(x, y, 3, MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR);
        }

        public static double[] Polynomial2(double[] x, double[] y)
        {
            return MathNet.Numerics.Fit.Polynomial(x, y, 2, MathNet.Numerics.LinearRegression.DirectRegressionMethod.QR);
        }

        /// <summary>
        /// Needs four coefficients; for example p = {1,0,2,0} at x = 3 gives 19.
        /// </summary>
        public static double Pow3(double[] p, double x)
        {
            return p[0] + p[1] * x + p[2] * Math.Pow(x, 2) + p[3] * Math.Pow(x, 3);
        }

        public static double Pow2(double[] p, double x)
        {
            return p[0] + p[1] * x + p[2] * Math.Pow(x, 2);
        }
    }
}
