/*
 * Computes a rolling Garman-Klass volatility extended with the overnight move. Each bar from index
 * 1 adds ln(open/previous close)^2 + 0.5*ln(high/low)^2 - (2ln2-1)*ln(close/open)^2 to a running
 * sum. Once period bars are in, sqrt(sum/period)*sqrt(tradingDays) is recorded and the oldest
 * bar's term is subtracted. The output holds high.Count - period values, e.g. 10 bars with period
 * 5 give 5, and period equal to high.Count gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 欧加权历史波动率
    /// </summary>
    public class GKYangZhangHVEstimator : IRealizedVol
    {
        public List<double> CalcRV(List<double> open, List<double> close, List<double> high, List<double> low, int period, int tradingDays = 245)
        {
            var result = new List<double>();

            if (period <= 0 || period > high.Count) return result;

            double high_low_log = 0.0;
            double close_open_log = 0.0;
            double close_open_pre_log = 0.0; //yz

            double Vpp = 0.0;

            //低频修正量
            double C = 2 * Math.Log(2) - 1;

            //年化处理参数 按照交易日数换算
            double AnnualLize = Math.Sqrt(tradingDays);

            int count = 0;
            for (int i = 1; i < high.Count; i++)
            {
                high_low_log = Math.Log(high[i] / low[i]);
                close_open_log = Math.Log(close[i] / open[i]);
                close_open_pre_log = Math.Log(open[i] / close[i - 1]);//yz

                Vpp += close_open_pre_log * close_open_pre_log + 0.5 * high_low_log * high_low_log - C * close_open_log * close_open_log;
                count += 1;

                if (count >= period)
                {
                    result.Add(Math.Sqrt(Vpp / period) * AnnualLize);

                    // lastIndex is at least 1 here, so close[lastIndex - 1] stays in range.
                    int lastIndex = i - period + 1;
                    high_low_log = Math.Log(high[lastIndex] / low[lastIndex]);
                    close_open_log = Math.Log(close[lastIndex] / open[lastIndex]);
                    close_open_pre_log = Math.Log(open[lastIndex] / close[lastIndex - 1]);

                    Vpp -= close_open_pre_log * close_open_pre_log + 0.5 * high_low_log * high_low_log - C * close_open_log * close_open_log;
                    count -= 1;
                }
            }
            return result;
        }
    }

}
