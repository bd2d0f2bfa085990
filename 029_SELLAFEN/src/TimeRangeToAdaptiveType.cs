namespace SELLAFEN
{
    using System.ComponentModel;

    /// <summary>
    /// Time window used for adaptive behaviour. Values run from 0 to 6, while the minutes shown do
    /// not scale with the number, for example SixtyMinutes is 6. LeftAllTime is the default.
    /// </summary>
    public enum TimeRangeToAdaptiveType
    {
        [Description("剩余所有时间")]
        LeftAllTime,
        [Description("5分钟")]
        FiveMinutes,
        [Description("10分钟")]
        TenMinutes,
        [Description("15分钟")]
        FifteenMinutes,
        [Description("20分钟")]
        TwentyMinutes,
        [Description("30分钟")]
        ThirtyMinutes,
        [Description("60分钟")]
        SixtyMinutes
    }
}
