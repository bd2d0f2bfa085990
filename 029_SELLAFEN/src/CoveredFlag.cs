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
        Covered = 1
    }
}
