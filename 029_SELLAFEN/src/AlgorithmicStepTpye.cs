/*
 * Step intervals for algorithmic slicing, from five seconds to five minutes, valued 0 to 6; each
 * Description holds the label shown to users.
 */
using System.ComponentModel;

namespace SELLAFEN
{
    public enum AlgorithmicStepTpye
    {
        [Description("5秒")]
        FiveSecond,
        [Description("10秒")]
        TenSecond,
        [Description("20秒")]
        TwentySecond,
        [Description("30秒")]
        ThirtySecond,
        [Description("1分钟")]
        OneMinute,
        [Description("2分钟")]
        TwoMinute,
        [Description("5分钟")]
        FiveMinute,
    }
}
