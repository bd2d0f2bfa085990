using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 备兑方向
    /// </summary>
    public enum CoveredDirection
    {
        /// <summary>
        /// Values are set explicitly, so reordering the members keeps open at 0 and close at 1.
        /// </summary>
        [Description("备兑开仓")]
        CoveredOpen = 0,
        [Description("备兑平仓")]
        CoveredClose = 1,
        // Names other SELLAFEN parts use for these values.
        COVERED = CoveredOpen,
        Cover = CoveredOpen,
        Covered = CoveredOpen,
    }
}
