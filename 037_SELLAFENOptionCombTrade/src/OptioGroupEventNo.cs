
namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// 期权组合图形事件
    /// </summary>
    public enum OptioGroupEventNo
    {
        /// <summary>
        /// 更新历史数据
        /// </summary>
        EVENTNO_UPDATEHISDATA = 1,
        /// <summary>
        /// 初始化图
        /// </summary>
        EVENTNO_INITCHART = 2,
        /// <summary>
        /// 绘图
        /// </summary>
        EVENTNO_UPDATECHART,
        /// <summary>
        /// 所有参数绘图
        /// </summary>
        EVENTNO_ALL_UPDATECHART,
    }
}
