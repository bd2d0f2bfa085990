/*
 * Contract for solvers that compute implied volatility using a supplied option pricing model.
 */
namespace VolatilityModels
{
    using SELLAFEN;

    internal interface IImpliedVolatilitySolver
    {
        double CalcIV(IOptionPricing p, double S, double K, double rdrf, double T, double open, double bidiv, OptionType type, double inputbetav, int i = 500);
    }
}
