namespace Prironor.DataModel.Hq.Request
{
    public enum KLinesType
    {
        /// <summary>
        /// 一分钟 is 1 and the rest count up by one, so 五分钟 is 2, not a minute count.
        /// </summary>
        一分钟 = 1,
        五分钟,
        十五分钟,
        三十分钟,
        六十分钟,
        日线,
        周线,
        月线,
        年线,
        十秒
    }
}
