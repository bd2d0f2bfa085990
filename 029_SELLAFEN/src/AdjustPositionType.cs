using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 调仓方式
    /// </summary>
    public enum AdjustPositionType
    {
        /// <summary>
        /// 算法调仓
        /// </summary>
        [Description("算法调仓")]
        Algorithm = 0,
        /// <summary>
        /// 价差调仓
        /// </summary>
        [Description("价差调仓")]
        Spreads = 1
    }
}
