/*
 * Whether a futures trade is on a single contract or a combination.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 期货交易类型
    /// </summary>
    public enum FutureSpreadGroupType
    {
        [Description("单合约")]
        FutureSingle,
        [Description("组合")]
        FutureGroup
    }
}
