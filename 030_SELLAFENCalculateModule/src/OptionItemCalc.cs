using System;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable InconsistentNaming
// ReSharper disable ClassWithVirtualMembersNeverInherited.Global
// ReSharper disable MemberCanBeProtected.Global

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// Per-option calculator; results of the last UpdateGreeks call stay in the greek properties
    /// and Error reflects the last call made.
    /// </summary>
    public class OptionItemCalc : IOptionCalc
    {
        #region property

        private IOptionPricing pricingModel = null;
        private IIVEstimator estimator = null;
        private PricingModel _pricingModel;

        public PricingModel OptionPricingModel
        {
            get { return _pricingModel; }
            set { _pricingModel = value; }
        }

        private IVEstimator eIVEstimator
        {
            get { return _eIVEstimator; }
            set { _eIVEstimator = value; }
        }

        private ErrorType _error;
        private double _delta;
        private double _gamma;
        private double _vega;
        private double _theta;
        private double _rho;
        private double _vanna;
        private double _vomma;
        private double _psi;
        private double _speed;
        private IVEstimator _eIVEstimator;

        /// <summary>
        /// internal error tracking
        /// </summary>
        public ErrorType Error
        {
            get { return _error; }
            private set { _error = value; }
        }

        /// <summary>
        /// option delta
        /// </summary>
        public double Delta
        {
            get { return _delta; }
            private set { _delta = value; }
        }

        /// <summary>
        /// option gamma
        /// </summary>
        public double Gamma
        {
            get { return _gamma; }
            private set { _gamma = value; }
        }

        /// <summary>
        /// option vega
        /// </summary>
        public double Vega
        {
            get { return _vega; }
            private set { _vega = value; }
        }

        /// <summary>
        /// option theta
        /// </summary>
        public double Theta
        {
            get { return _theta; }
            private set { _theta = value; }
        }

        /// <summary>
        /// option rho
        /// </summary>
        public double Rho
        {
            get { return _rho; }
            private set { _rho = value; }
        }

        public double Vanna
        {
            get { return _vanna; }
            private set { _vanna = value; }
        }

        public double Vomma
        {
            get { return _vomma; }
            private set { _vomma = value; }
        }

        public double Psi
        {
            get { return _psi; }
            private set { _psi = value; }
        }

        public double Speed
        {
            get { return _speed; }
            private set { _speed = value; }
        }
        #endregion

        #region funcs
        /// <summary>
        /// Always selects the simple estimator, so the Newton and Bisection branches are never
        /// reached from here. Existing estimators are kept. Without a model from SetPricingModel,
        /// the one OptionPricingModel names is created (BSM unless it is set to BAW).
        /// </summary>
        private void InitEstimator()
        {
            if (pricingModel == null)
            {
                pricingModel = GetOptionCalc.GetOptionPricoing(OptionPricingModel);
            }
            eIVEstimator = IVEstimator.Simple;
            if (estimator == null)
            {
                switch (eIVEstimator)
                {
                    case IVEstimator.Simple:
                        estimator = new SimpleBisectionIVEstimator();
                        break;

                    case IVEstimator.Newton:
                        estimator = new NewtonIVEstimator();
                        break;

                    case IVEstimator.Bisection:
                        estimator = new BisectionIVEstimator();
                        break;

                    default: estimator = new SimpleBisectionIVEstimator(); break;
                }
            }
        }

        /// <summary>
        /// Set the option pricing model
        /// </summary>
        /// <param name="model"></param>
        public void SetPricingModel(IOptionPricing model)
        {
            this.pricingModel = model;
        }

        /// <summary>
        /// 內含價值
        /// </summary>
        public virtual double GetInnerValue(double S, double K, OptionType type)
        {
            if (type == OptionType.Call)
            {
                return Math.Max(S - K, 0);
            }
            else
            {
                return Math.Max(K - S, 0);
            }
        }

        /// <summary>
        /// theoretical option price
        /// </summary>
        /// <param name="S">underlying security price</param>
        /// <param name="K">option strike price</param>
        /// <param name="r">risk free interest rate(%) continuous compound</param>
        /// <param name="d">dividend yield(%) continuous compound</param>
        /// <param name="sigma">implied volatility (%)</param>
        /// <param name="t">years to maturity</param>
        /// <param name="type">call/put</param>
        /// <param name="epsilon">error bound</param>
        /// <returns>option price</returns>
        public virtual double GetTheroeticalPrice(double S, double K, double r, double d, double sigma, double t, OptionType type, double epsilon = 0.001)
        {
            // The dividend yield is always forced to zero, so every formula below runs without
            // dividends.
            if (d != 0.0)
                d = 0.0;

            // A near-zero volatility short-circuits to intrinsic value before input validation, so
            // Error is left unchanged on this path.
            if (Math.Abs(sigma) < 0.00000001)
            {
                return GetInnerValue(S, K, type);
            }

            if ((S < 0) || (K < 0) || (r < 0) || (sigma < 0))
            {
                Error = ErrorType.INVALID_OPTION_INFO;
                return 0;
            }

            if (t <= 0)
            {
                Error = ErrorType.INVALID_MATURITY_TIME;
                return 0;
            }

            // InitEstimator also creates the pricing model when none was set through
            // SetPricingModel.
            if (pricingModel == null)
            {
                InitEstimator();
            }

            // 500 is passed as the iteration limit for the pricing model.
            double price = pricingModel.CalcOptionPrice(S, K, r, d, sigma, t, type, epsilon, 500);

            // A negative price from the model is treated as a failure and reported as zero.
            if (price < 0)
            {
                Error = ErrorType.CALCULATION_ERR;
                return 0;
            }

            Error = ErrorType.NO_ERR;
            return price;
        }

        /// <summary>
        /// update option greeks
        /// </summary>
        /// <param name="S">underlying security price</param>
        /// <param name="K">option strike price</param>
        /// <param name="r">risk free interest rate(%)</param>
        /// <param name="d">dividend yield(%)</param>
        /// <param name="sigma">implied volatility (%)</param>
        /// <param name="t">years to maturity</param>
        /// <param name="type">call/put</param>
        /// <returns>0: successful, -1: failure</returns>
        public virtual double UpdateGreeks(double S, double K, double r, double d, double sigma, double t, OptionType type)
        {
            // A NaN volatility, e.g. from a failed GetIV, propagates NaN to every greek so stale
            // values are not shown.
            if (double.IsNaN(sigma))
            {
                Delta = double.NaN;
                Rho = double.NaN;
                Theta = double.NaN;
                Psi = double.NaN;

                Gamma = double.NaN;
                Vega = double.NaN;
                Vanna = double.NaN;
                Vomma = double.NaN;

                Speed = double.NaN;

                return double.NaN;
            }

            if (d != 0.0)
                d = 0.0;

            // Unlike pricing, S and K must be strictly positive because both Log(S / K) and the
            // Gamma denominator need them.
            if ((S <= 0) || (K <= 0) || (r < 0) || (sigma < 0))
            {
                Error = ErrorType.INVALID_OPTION_INFO;
                return -1;
            }

            // With zero volatility every greek is reported as 0 and Error is not updated.
            if (sigma <= 0.00000001)
            {
                Delta = 0.0;
                Rho = 0.0;
                Theta = 0.0;
                Psi = 0.0;

                Gamma = 0.0;
                Vega = 0.0;
                Vanna = 0.0;
                Vomma = 0.0;

                Speed = 0.0;

                return 0;
            }

            if (t <= 0)
            {
                Error = ErrorType.INVALID_MATURITY_TIME;
                return -1;
            }

            double exp1 = Math.Exp(-d * t);
            double exp2 = Math.Exp(-r * t);
            double tsq = Math.Sqrt(t);

            // Standard d1 = (ln(S/K) + (r - d + sigma^2/2) t) / (sigma sqrt t); e.g. S = K, r = 0,
            // sigma = 0.2, t = 1 gives d1 = 0.1 and d2 = -0.1.
            double d1_pdf = (Math.Log(S / K) + (r - d + ((sigma * sigma) / 2.0)) * t) / (sigma * tsq);
            double d1_cdf = CalcHelper.CDF(d1_pdf);

            // Equals -d1 times the normal density at d1, i.e. the derivative of the density with
            // respect to d1; it feeds Speed.
            double d1_dd1S_pdf = -1.0 * d1_pdf * Math.Exp(-0.5 * Math.Pow(d1_pdf, 2)) / Math.Sqrt(2 * Math.PI);
            double d1_dd1_pdf = Math.Exp(-0.5 * Math.Pow(d1_pdf, 2)) / Math.Sqrt(2 * Math.PI);

            double d2_pdf = d1_pdf - sigma * tsq;
            double d2_cdf = CalcHelper.CDF(d2_pdf);

            if (type == OptionType.Call)
            {
                Delta = d1_cdf * exp1;
                Rho = K * t * exp2 * d2_cdf;
                Theta = (-S * d1_dd1_pdf * sigma * exp1 / (2 * tsq)) + d * S * d1_cdf * exp1 - r * K * exp2 * d2_cdf;
                Psi = -S * t * exp1 * d1_cdf;
            }
            else
            {
                Delta = (d1_cdf - 1) * exp1;
                Rho = -K * t * exp2 * (1 - d2_cdf);
                Theta = (-S * d1_dd1_pdf * sigma * exp1 / (2 * tsq)) - d * S * (1 - d1_cdf) * exp1 + r * K * exp2 * (1 - d2_cdf);
                Psi = S * t * exp1 * (1 - d1_cdf);
            }

            // Gamma and Vega do not depend on call or put, so they are computed once for both.
            Gamma = d1_dd1_pdf * exp1 / (S * sigma * tsq);
            Vega = S * tsq * d1_dd1_pdf * exp1;

            Vanna = -exp1 * d1_dd1_pdf * d2_pdf / sigma;
            Vomma = S * exp1 * d1_dd1_pdf * tsq * d1_pdf * d2_pdf / sigma;

            // Speed = -Gamma/S * (d1/(sigma sqrt t) + 1): the first term divides -d1 times the
            // density by (S sigma sqrt t)^2, the second is -Gamma/S.
            Speed = d1_dd1S_pdf * exp1 / Math.Pow(S * sigma * tsq, 2.0) - Gamma / S;

            Error = ErrorType.NO_ERR;
            return 0;
        }

        /// <summary>
        /// implied volatility
        /// </summary>
        /// <param name="optionPrice">option price</param>
        /// <param name="S">underlying security price</param>
        /// <param name="K">option strike price</param>
        /// <param name="r">risk free interest rate(%)</param>
        /// <param name="d">dividend yield(%)</param>
        /// <param name="t">years to maturity</param>
        /// <param name="type">call/put</param>
        /// <param name="epsilon">error bound</param>
        /// <returns>implied volatility</returns>
        public virtual double GetIV(double optionPrice, double S, double K, double r, double d, double t, OptionType type, double epsilon)
        {
            if (d != 0.0) d = 0.0;
            if ((S <= 0) || (K <= 0) || (r < 0))
            {
                Error = ErrorType.INVALID_OPTION_INFO;
                return double.NaN;
            }

            if (t <= 0)
            {
                Error = ErrorType.INVALID_MATURITY_TIME;
                return double.NaN;
            }

            // Prices below intrinsic value or essentially zero have no volatility solution and are
            // rejected.
            if ((optionPrice < GetInnerValue(S, K, type)) || (optionPrice <= 0.00000001))
            {
                Error = ErrorType.INVALID_OPTION_PRICE;
                return double.NaN;
            }

            if (estimator == null)
            {
                InitEstimator();
            }

            // InitEstimator has created the pricing model if SetPricingModel was never called.
            double sigma = estimator.CalcIV(pricingModel, optionPrice, S, K, r, d, t, type, epsilon, 500);

            if (double.IsNaN(sigma) || sigma < 0)
            {
                Error = ErrorType.CALCULATION_ERR;
                return double.NaN;
            }

            Error = ErrorType.NO_ERR;
            return sigma;
        }

        /// <summary>
        /// Linear first-order estimate: each IV is the base iv shifted by the price difference
        /// divided by the current Vega. prices[0] is the reference price for iv, and UpdateGreeks
        /// must have run first so Vega is current.
        /// </summary>
        public virtual List<double> GetOtherIVs(List<double> prices, double iv)
        {
            // The base iv is always the first element, even when the input is rejected.
            var ivs = new List<double>(new double[] { iv });

            if ((prices == null) || (prices.Count < 1) || (Vega <= 0.00000001))
            {
                Error = ErrorType.INVALID_OPTION_INFO;
                return ivs;
            }

            for (int i = 1; i < prices.Count; i++)
            {
                if ((prices[i] > 0) && (iv > 0))
                {
                    // E.g. prices 2.0 and 2.5 with Vega 25 and iv 0.20 give 0.20 + 0.5 / 25 =
                    // 0.22.
                    ivs.Add(((prices[i] - prices[0]) / Vega) + ivs[0]);
                }
                else
                {
                    ivs.Add(double.NaN);
                }
            }

            Error = ErrorType.NO_ERR;
            return ivs;
        }

        /// <summary>
        /// calculate time value
        /// </summary>
        /// <param name="optionPrice">option price</param>
        /// <param name="S">underlying security price</param>
        /// <param name="K">option strike price</param>
        /// <param name="type">call/put</param>
        /// <returns>time value</returns>
        public virtual double GetTimeValue(double optionPrice, double S, double K, OptionType type)
        {
            if ((optionPrice <= 0) || (S <= 0) || (K <= 0))
            {
                Error = ErrorType.INVALID_OPTION_INFO;
                return -1;
            }

            Error = ErrorType.NO_ERR;
            // Can return a negative value when the price is below intrinsic value; -1 is also the
            // error return, so check Error.
            return optionPrice - GetInnerValue(S, K, type);
        }

        /// <summary>
        /// calculate pnl = innerValue - premium
        /// </summary>
        /// <param name="optionPrice">option premium</param>
        /// <param name="S">underlying security price</param>
        /// <param name="K">option strike price</param>
        /// <param name="type">call/put</param>
        /// <returns>pnl at expiration</returns>
        public virtual double GetPNL(double optionPrice, double S, double K, OptionType type)
        {
            // Zero inputs are accepted here, unlike GetTimeValue; -1 also collides with a real
            // loss of 1, so check Error.
            if (optionPrice < 0 || (S < 0) || (K < 0))
            {
                Error = ErrorType.INVALID_OPTION_INFO;
                return -1;
            }

            Error = ErrorType.NO_ERR;
            return GetInnerValue(S, K, type) - optionPrice;
        }

        #endregion
    }
}
