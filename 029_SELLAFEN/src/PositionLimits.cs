/*
 * Position side for a limit: long or short positions.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum PositionLimits
    {
        [Description("多仓")]
        LongPositions,
        [Description("空仓")]
        ShortPositions
    }
}
