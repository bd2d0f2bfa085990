/*
 * Prices an option of a given OptionType; maxIteration defaults to 500 when omitted.
 */
namespace SELLAFEN
{
    public interface IOptionPricing
    {
        double CalcOptionPrice(double S, double K, double r, double d, double sigma, double t, OptionType type, double epsilon, int maxIteration = 500);
    }
}
