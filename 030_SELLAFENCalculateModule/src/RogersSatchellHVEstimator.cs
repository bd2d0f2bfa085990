/*
 * Computes a rolling Rogers-Satchell volatility. Each bar contributes ln(high/close)*ln(high/open)
 * + ln(low/close)*ln(low/open), and every full window of period bars records
 * sqrt(sum/period)*sqrt(tradingDays) before the oldest bar's term is subtracted. It returns
 * open.Count - period + 1 values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELLAFEN.CalculateModule
{
    /// <summary>
    /// RogersSatchellHVEstimator
    /// </summary>
    public class RogersSatchellHVEstimator : IRealizedVol
    {
        public List<double> CalcRV(List<double> open, List<double> close, List<double> high, List<double> low, int period, int tradingDays = 245)
        {
            var result = new List<double>();

            if (period <= 0 || period > open.Count) return result;

            double Vk = 0.0;

            //年化处理参数 按照交易日数换算
            double AnnualLize = Math.Sqrt(tradingDays);
            int count = 0;
            int lastIndex = 0;
            // The loop is bounded by open.Count, so high, low and close must hold at least as many
            // entries.
            for (int i = 0; i < open.Count; i++)
            {
                Vk += (Math.Log(high[i] / close[i]) * Math.Log(high[i] / open[i]) +
                       Math.Log(low[i] / close[i]) * Math.Log(low[i] / open[i]));
                count += 1;
                if (count >= period)
                {
                    result.Add(Math.Sqrt(Vk / period) * AnnualLize);
                    lastIndex = i - period + 1;
                    Vk -= (Math.Log(high[lastIndex] / close[lastIndex]) * Math.Log(high[lastIndex] / open[lastIndex]) +
                           Math.Log(low[lastIndex] / close[lastIndex]) * Math.Log(low[lastIndex] / open[lastIndex]));
                    count -= 1;
                }
            }
            return result;
        }
    }
}
