/*
 * Computes a rolling Garman-Klass volatility from each bar's own open, high, low and close. Each
 * bar adds 0.5*ln(high/low)^2 - (2ln2-1)*ln(close/open)^2 to a running sum, and each full window
 * of period bars records sqrt(sum/period)*sqrt(tradingDays) before the oldest term is removed.
 * Starting at bar 0, it returns high.Count - period + 1 values, e.g. 6 for 10 bars with period 5.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 加权历史波动率
    /// </summary>
    public class GarmanKlassHVEstimator : IRealizedVol
    {
        public List<double> CalcRV(List<double> open, List<double> close, List<double> high, List<double> low, int period, int tradingDays = 245)
        {
            var result = new List<double>();

            if (period <= 0 || period > high.Count) return result;


            double high_low_log = 0.0;
            double close_open_log = 0.0;

            double Vpp = 0.0;

            //低频修正量
            double C = 2 * Math.Log(2) - 1;

            //年化处理参数 按照交易日数换算
            double AnnualLize = Math.Sqrt(tradingDays);

            int count = 0;
            for (int i = 0; i < high.Count; i++)
            {
                high_low_log = Math.Log(high[i] / low[i]);
                close_open_log = Math.Log(close[i] / open[i]);

                Vpp += 0.5 * high_low_log * high_low_log - C * close_open_log * close_open_log;
                count += 1;

                if (count >= period)
                {
                    result.Add(Math.Sqrt(Vpp / period) * AnnualLize);

                    // lastIndex is the first bar of the window just recorded.
                    int lastIndex = i - period + 1;
                    high_low_log = Math.Log(high[lastIndex] / low[lastIndex]);
                    close_open_log = Math.Log(close[lastIndex] / open[lastIndex]);

                    Vpp -= 0.5 * high_low_log * high_low_log - C * close_open_log * close_open_log;
                    count -= 1;
                }
            }
            return result;
        }
    }
}
