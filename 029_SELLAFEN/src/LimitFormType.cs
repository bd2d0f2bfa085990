/*
 * Price limit offset form: minimum tick units or a percentage.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    /// <summary>
    /// 限价类型
    /// </summary>
    public enum LimitFormType
    {
        [Description("最小变动单位")]
        MinimumUnitVariation,
        [Description("百分比")]
        Percentage
    }
}
