/*
 * Contract for solving implied volatility from an option price using a supplied pricing model.
 */
namespace SELLAFEN.IVValue
{
    interface IImpliedVolatilityCalculator
    {
        /// <summary>
        /// steps defaults to 500 when omitted.
        /// </summary>
        double CalcIV(SELLAFEN.IOptionPricing p,double v, double s, double k, double r, double t, double q, SELLAFEN.OptionType type,double optPirce,int steps=500);
    }

   
    
}
