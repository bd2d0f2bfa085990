using System.ComponentModel;

namespace SELLAFEN
{
    public enum CoveredFlag
    {
        /// <summary>
        /// Values are set explicitly to 0 and 1.
        /// </summary>
        [Description("非备兑")]
        NonCovered = 0,
        [Description("备兑")]
        Covered = 1,
        // Names other SELLAFEN parts use for these values.
        COVERED = Covered,
        Coverd = Covered,
        套保标记 = Covered,
        Uncovered = NonCovered,
        Speculation = NonCovered,
    }
}
