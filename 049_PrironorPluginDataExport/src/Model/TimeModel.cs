namespace Prironor.Plugin.DataExport.Model
{
    /// <summary>
    /// 试验模式
    /// </summary>
    public enum TimeModel
    {
        /// <summary>
        /// 计时试验
        /// </summary>
        Timer = 1,
        /// <summary>
        /// 定时时间试验
        /// </summary>
        TimeList = 2
    }
}
