using OxyPlot.Axes;

namespace SELLAFEN.OptionCombTrade
{
    /// <summary>
    /// Tick图接口
    /// </summary>
    public interface ITickChart
    {
        /// <summary>
        /// 初始化Tick图
        /// </summary>
        void InitChart(TradePeriods tradePeriods);
        /// <summary>
        /// 重新初始化Tick图
        /// </summary>
        void ResetChart(OTGroupItem selectedGroupItem, TradePeriods tradePeriods);
        /// <summary>
        /// 更新Tick图状态
        /// </summary>
        void UpdateChart(OTGroupItem selectedGroupItem, bool draw);

    }
}
