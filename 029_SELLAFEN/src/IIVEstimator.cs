namespace SELLAFEN
{
    /// <summary>
    /// Contract for solving implied volatility from an option's observed price.
    /// </summary>
    public interface IIVEstimator
    {
        /// <summary>
        /// epsilon is the price tolerance; maxIteration caps the iterations at 500 by default.
        /// </summary>
        double CalcIV(SELLAFEN.IOptionPricing pricingModel, double optionPrice, double S, double K, double r, double d, double t, SELLAFEN.OptionType type, double epsilon, int maxIteration = 500);
    }
}
