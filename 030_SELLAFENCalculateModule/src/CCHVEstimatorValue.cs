/*
 * Turns a stream of closing prices into an annualised close-to-close volatility series. Each Add
 * feeds the log return of the two newest closes into a VREstimatorValue of the same period. Once
 * period + 1 closes are held, the square root of that estimator's LastValue, scaled by
 * √tradingDays, becomes LastValue and is appended to the result list. The oldest close is then
 * dropped, so one new value follows every later Add.
 */
using System;
using System.Collections.Generic;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 标准差估算波动率值 (close to close estimators)
    /// 简化版
    /// </summary>
    public class CCHVEstimatorValue<T> : CalcValueBase<T> where T : struct
    {

        #region Public 构造方法
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="period">计算周期</param>
        /// <param name="tradingDays">年交易天数</param>
        public CCHVEstimatorValue(int period, int tradingDays = 245)
        {
            this.period = period;
            this.sqrtDays = Math.Sqrt(252);
            VolList = new List<T>();
            this.closeList = new List<T>();
            // Annualising factor; for the default 245 trading days it is about 15.65, which
            // multiplies the per-period volatility.
            this.sqrtDays = Math.Sqrt(tradingDays);
            vrValue = new VREstimatorValue<T>(period);
        }
        #endregion

        #region Public 重写方法
        /// <summary>
        /// 添加新值
        /// </summary>
        /// <param name="value">新值</param>
        public override void Add(T value)
        {
            this.closeList.Add(value);
            int threadCount = this.closeList.Count;
            if (closeList.Count > 1)
            {
                // Log return ln(newest / previous), computed through dynamic so T must support
                // division; the first close yields no return because it has no predecessor.
                vrValue.Add((T)Convert.ChangeType(Math.Log((dynamic)closeList[threadCount - 1] / (dynamic)closeList[threadCount - 2]), typeof(T)));
            }
            // With period 20, the first volatility appears on the 21st close, when 20 returns have
            // been fed to vrValue.
            if (threadCount >= this.period + 1)
            {
                this.LastValue = (T)Convert.ChangeType(Math.Sqrt(Convert.ToDouble(vrValue.LastValue)) * this.sqrtDays, typeof(T));
                // Removing the oldest close leaves period closes, so the next Add again meets the
                // threshold and emits a value.
                closeList.RemoveAt(0); //去掉第一个 
                VolList.Add(this.LastValue);
            }
        }
        /// <summary>
        /// 获列列表值
        /// </summary>
        /// <returns></returns>
        public override List<T> GetValueList()
        {
            return VolList;
        }
        #endregion


        #region Private 变量
        private double sqrtDays;
        /// <summary>
        /// 计算区间
       /// </summary>
        private int period;
        /// <summary>
        /// 波动率结果
        /// </summary>
        private List<T> VolList;
        /// <summary>
        /// 收盘集合
        /// </summary>
        private List<T> closeList;
        private VREstimatorValue<T> vrValue;
        #endregion
    }
}
