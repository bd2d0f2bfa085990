/*
 * Internal contract for solving implied volatility from an option price, given a pricing model
 * from the SELLAFEN namespace, a tolerance and an iteration cap.
 */
using SELLAFEN;

namespace SELLAFEN.CalculateModule
{
    internal interface IImpliedVolCalc
    {
        double CalcIV(global::SELLAFEN.IOptionPricing pricing, double optionPrice,
            double S, double K, double r, double d, double t, OptionType type,
            double epsilon, int maxIteration = 500);
    }
}
