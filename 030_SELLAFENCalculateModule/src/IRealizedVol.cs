using System.Collections.Generic;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 已实现波动率（过往波动率）的计算，常见计算方式有ATR， 收盘价计算等
    /// </summary>
    public interface IRealizedVol
    {
        /// <summary>
        /// 计算年化历史波动率
        /// </summary>
        /// <param name="close">收盘价序列</param>
        /// <param name="period">周期长度</param>
        /// <param name="tradingDays">一年的交易天数，默认245</param>
        /// <returns>返回波动率序列（从period至最新阶段的RV）</returns>
        List<double> CalcRV(List<double> open, List<double> close,
                            List<double> high, List<double> low,
                            int period, int tradingDays = 245);
    }
}
