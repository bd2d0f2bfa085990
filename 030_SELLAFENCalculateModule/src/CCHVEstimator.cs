/*
 * Computes a rolling close-to-close historical volatility: the sample standard deviation of daily
 * log returns over period returns, times sqrt(tradingDays). It yields close.Count - period values,
 * e.g. 21 closes with period 20 give one; open, high and low are not read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// 普通历史波动率
    /// </summary>
    public class CCHVEstimator : IRealizedVol
    {
        public List<double> CalcRV(List<double> open, List<double> close, List<double> high, List<double> low, int period, int tradingDays = 245)
        {
            var result = new List<double>();

            // period must exceed 1, since n divides by period - 1.
            if (period <= 1 || period > close.Count) return result;

            double close_log = 0.0;
            double sum = 0.0;
            double sumSq = 0.0;

            // n*sumSq - N*sum*sum equals (sumSq - sum*sum/period)/(period - 1), the sample
            // variance.
            double n = 1.0 / (period - 1);
            double N = n / period;

            //年化处理参数 按照交易日数换算
            double rate = Math.Sqrt(tradingDays);

            int count = 0;
            for (int i = 1; i < close.Count; i++)
            {
                close_log = Math.Log(close[i] / close[i - 1]);

                sum += close_log;
                sumSq += close_log * close_log;
                count += 1;

                if (count >= period)
                {
                    result.Add(Math.Sqrt(n * sumSq - N * sum * sum) * rate);

                    // Drops the oldest return in the window, the one from close[i-period] to
                    // close[i-period+1].
                    close_log = Math.Log(close[i - period + 1] / close[i - period]);
                    sum -= close_log;
                    sumSq -= close_log * close_log;
                    count -= 1;
                }
            }

            return result;
        }
    }
}
