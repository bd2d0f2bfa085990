// Stand-in for CalcBsModel.dll, the native Black-Scholes library: its binary is not shipped with the source, so the 15 exports are computed here in managed code.
using System;

namespace CalcBsModel
{
    /// <summary>
    /// The 15 exports of CalcBsModel.dll: European Black-Scholes prices, greeks and implied
    /// volatility with a continuous dividend yield. Times are in years, rates and volatilities
    /// are decimals (0.2 = 20%). Theta is per calendar day; vega and rho are per 1% move.
    /// </summary>
    public static class Dll
    {
        private static double accuracy = 1e-6;

        /// <summary>Sets the precision the implied-volatility search stops at; returns it.</summary>
        public static double SetDecimalAccuracy(double dDecimalAccuracy)
        {
            if (dDecimalAccuracy > 0)
                accuracy = dDecimalAccuracy;
            return accuracy;
        }

        public static double OptionPriceCall(double s, double k, double r, double v, double t, double q)
        {
            if (t <= 0 || v <= 0)
                return Math.Max(0, s * Math.Exp(-q * Math.Max(t, 0)) - k * Math.Exp(-r * Math.Max(t, 0)));
            D(s, k, r, v, t, q, out double d1, out double d2);
            return s * Math.Exp(-q * t) * N(d1) - k * Math.Exp(-r * t) * N(d2);
        }

        public static double OptionPricePut(double s, double k, double r, double v, double t, double q)
        {
            if (t <= 0 || v <= 0)
                return Math.Max(0, k * Math.Exp(-r * Math.Max(t, 0)) - s * Math.Exp(-q * Math.Max(t, 0)));
            D(s, k, r, v, t, q, out double d1, out double d2);
            return k * Math.Exp(-r * t) * N(-d2) - s * Math.Exp(-q * t) * N(-d1);
        }

        public static double CalcDeltaCall(double s, double k, double r, double v, double t, double q)
        {
            if (t <= 0 || v <= 0) return s > k ? 1 : 0;
            D(s, k, r, v, t, q, out double d1, out _);
            return Math.Exp(-q * t) * N(d1);
        }

        public static double CalcDeltaPut(double s, double k, double r, double v, double t, double q)
        {
            if (t <= 0 || v <= 0) return s < k ? -1 : 0;
            D(s, k, r, v, t, q, out double d1, out _);
            return Math.Exp(-q * t) * (N(d1) - 1);
        }

        public static double CalcGamMaCall(double s, double k, double r, double v, double t, double q)
        {
            if (t <= 0 || v <= 0 || s <= 0) return 0;
            D(s, k, r, v, t, q, out double d1, out _);
            return Math.Exp(-q * t) * Pdf(d1) / (s * v * Math.Sqrt(t));
        }

        public static double CalcGamMaPut(double s, double k, double r, double v, double t, double q)
        {
            return CalcGamMaCall(s, k, r, v, t, q);
        }

        public static double CalcThetaCall(double s, double k, double r, double v, double t, double q)
        {
            if (t <= 0 || v <= 0) return 0;
            D(s, k, r, v, t, q, out double d1, out double d2);
            double theta = -s * Math.Exp(-q * t) * Pdf(d1) * v / (2 * Math.Sqrt(t))
                           - r * k * Math.Exp(-r * t) * N(d2) + q * s * Math.Exp(-q * t) * N(d1);
            return theta / 365.0;
        }

        public static double CalcThetaPut(double s, double k, double r, double v, double t, double q)
        {
            if (t <= 0 || v <= 0) return 0;
            D(s, k, r, v, t, q, out double d1, out double d2);
            double theta = -s * Math.Exp(-q * t) * Pdf(d1) * v / (2 * Math.Sqrt(t))
                           + r * k * Math.Exp(-r * t) * N(-d2) - q * s * Math.Exp(-q * t) * N(-d1);
            return theta / 365.0;
        }

        public static double CalcVegaCall(double s, double k, double r, double v, double t, double q)
        {
            if (t <= 0 || v <= 0) return 0;
            D(s, k, r, v, t, q, out double d1, out _);
            return s * Math.Exp(-q * t) * Pdf(d1) * Math.Sqrt(t) / 100.0;
        }

        public static double CalcVegaPut(double s, double k, double r, double v, double t, double q)
        {
            return CalcVegaCall(s, k, r, v, t, q);
        }

        public static double CalcRhoCall(double s, double k, double r, double v, double t, double q)
        {
            if (t <= 0 || v <= 0) return 0;
            D(s, k, r, v, t, q, out _, out double d2);
            return k * t * Math.Exp(-r * t) * N(d2) / 100.0;
        }

        public static double CalcRhoPut(double s, double k, double r, double v, double t, double q)
        {
            if (t <= 0 || v <= 0) return 0;
            D(s, k, r, v, t, q, out _, out double d2);
            return -k * t * Math.Exp(-r * t) * N(-d2) / 100.0;
        }

        /// <summary>Volatility in [floor, top] whose call price equals the option price (bisection).</summary>
        public static double InverseVolCall(double s, double k, double r, double t, double price, double top, double floor, double q)
        {
            return InverseVol(true, s, k, r, t, price, top, floor, q);
        }

        /// <summary>Volatility in [floor, top] whose put price equals the option price (bisection).</summary>
        public static double InverseVolPut(double s, double k, double r, double t, double price, double top, double floor, double q)
        {
            return InverseVol(false, s, k, r, t, price, top, floor, q);
        }

        private static double InverseVol(bool call, double s, double k, double r, double t, double price, double top, double floor, double q)
        {
            if (t <= 0 || s <= 0 || k <= 0 || price <= 0 || top <= floor)
                return 0;
            double lo = Math.Max(floor, 1e-8), hi = top;
            Func<double, double> f = v => (call ? OptionPriceCall(s, k, r, v, t, q) : OptionPricePut(s, k, r, v, t, q)) - price;
            // The price rises with volatility: outside the range the nearer bound is the answer.
            if (f(lo) >= 0) return lo;
            if (f(hi) <= 0) return hi;
            for (int i = 0; i < 200 && hi - lo > accuracy; i++)
            {
                double mid = (lo + hi) / 2;
                if (f(mid) > 0) hi = mid; else lo = mid;
            }
            return (lo + hi) / 2;
        }

        private static void D(double s, double k, double r, double v, double t, double q, out double d1, out double d2)
        {
            double sq = v * Math.Sqrt(t);
            d1 = (Math.Log(s / k) + (r - q + v * v / 2) * t) / sq;
            d2 = d1 - sq;
        }

        private static double Pdf(double x)
        {
            return Math.Exp(-x * x / 2) / Math.Sqrt(2 * Math.PI);
        }

        /// <summary>Standard normal distribution (Abramowitz-Stegun 26.2.17, error below 7.5e-8).</summary>
        private static double N(double x)
        {
            double t = 1 / (1 + 0.2316419 * Math.Abs(x));
            double poly = t * (0.319381530 + t * (-0.356563782 + t * (1.781477937 + t * (-1.821255978 + t * 1.330274429))));
            double p = 1 - Pdf(x) * poly;
            return x >= 0 ? p : 1 - p;
        }
    }
}
