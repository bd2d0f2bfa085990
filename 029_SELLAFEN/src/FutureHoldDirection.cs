/*
 * Futures position side, long (0) or short (1).
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 持仓方向
    /// </summary>
    public enum FutureHoldDirection{
        [Description("多头")]
        Long,
        [Description("空头")]
        Short
    }
}
