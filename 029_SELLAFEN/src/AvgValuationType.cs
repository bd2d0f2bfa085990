/*
 * Whether valuation uses the forward or the backward average price.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum AvgValuationType
    {
        [Description("前向均价估值")]
        PreAvgValuation,
        [Description("后向均价估值")]
        BackwardAvgValuation
    }
}
