/*
 * Bar periods numbered from 1: 一分钟 is 1 and the next nine follow implicitly, ending with 十秒 at 10.
 * The English members are aliases of those values, except Time, which takes 11.
 */
namespace Prironor.DataModel.Hq.Request
{
    public enum KLinesType
    {
        一分钟 = 1,
        五分钟,
        十五分钟,
        三十分钟,
        六十分钟,
        日线,
        周线,
        月线,
        年线,
        /// <summary>
        /// 十秒 is 10, placed after 年线 rather than before 一分钟.
        /// </summary>
        十秒,
        // Names other callers use; a name that means an existing value shares it.
        Day = 日线,
        EnumDate = 日线,
        EnumHour = 六十分钟,
        EnumMinute1 = 一分钟,
        EnumMinute15 = 十五分钟,
        EnumMinute30 = 三十分钟,
        EnumMinute5 = 五分钟,
        EnumMonth = 月线,
        EnumWeek = 周线,
        EnumYear = 年线,
        FiveMinute = 五分钟,
        HalfHour = 三十分钟,
        Hour = 六十分钟,
        Min1 = 一分钟,
        Min15 = 十五分钟,
        Min30 = 三十分钟,
        Min5 = 五分钟,
        Min60 = 六十分钟,
        Month = 月线,
        OneMinute = 一分钟,
        QuarterHour = 十五分钟,
        Sec10 = 十秒,
        Time = 11,
        Week = 周线,
        Year = 年线,
    }
}
