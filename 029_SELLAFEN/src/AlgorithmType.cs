/*
 * Two execution algorithms, TWAP and PoV, each carrying a display Description.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum AlgorithmType
    {
        [Description("时间加权算法TWAP")]
        TWAP,
        [Description("比例成交算法PoV")]
        PoV
    }
}
