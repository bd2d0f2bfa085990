/*
 * Computes a rolling Parkinson volatility from daily high/low ranges: the squared ln(high/low)
 * values of the last period bars are summed, scaled by 1/(4*period*ln2), square-rooted and
 * multiplied by sqrt(tradingDays). It returns high.Count - period + 1 values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// Parkinson波动率
    /// </summary>
    public class ParkinsonHVEstimator : IRealizedVol
    {
        public List<double> CalcRV(List<double> open, List<double> close, List<double> high, List<double> low, int period, int tradingDays = 245)
        {
            var result = new List<double>();

            if (period <= 0 || period > high.Count) return result;

            double high_low_log = 0.0;
            double Vk = 0.0;

            // With period 10, C = 1/(40*0.693), about 0.0361.
            double C = 1.0 / (4 * period * Math.Log(2));

            //年化处理参数 按照交易日数换算
            double AnnualLize = Math.Sqrt(tradingDays);
            int count = 0;
            for (int i = 0; i < high.Count; i++)
            {
                high_low_log = Math.Log(high[i] / low[i]);
                Vk += high_low_log * high_low_log;
                count += 1;

                if (count >= period)
                {
                    result.Add(Math.Sqrt(C * Vk) * AnnualLize);

                    // Removes the oldest bar of the window just recorded.
                    high_low_log = Math.Log(high[i - period + 1] / low[i - period + 1]);
                    Vk -= high_low_log * high_low_log;
                    count -= 1;
                }
            }
            return result;
        }
    }
}
