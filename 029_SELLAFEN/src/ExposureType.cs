/*
 * Whether the benchmark exposure is given as an absolute amount or a ratio.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 基准敞口
    /// </summary>
    public enum ExposureType
    {
        [Description("基准敞口")]
        Amount,
        [Description("基准敞口比例")]
        Percent
    }
}
