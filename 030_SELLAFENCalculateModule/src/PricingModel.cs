/*
 * Numbering starts at 1, so default(PricingModel), which is 0, matches no named model.
 */
namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 期权定价模型，默认BSM
    /// </summary>
    public enum PricingModel
    {
        BSM = 1,
        BAW = 2,
    }
}
