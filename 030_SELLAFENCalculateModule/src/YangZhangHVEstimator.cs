/*
 * Computes a rolling Yang-Zhang volatility over windows of period bars starting at bar 1. Running
 * sums and sums of squares of ln(open/previous close) and ln(close/open) give two sample
 * variances, and a running sum of Rogers-Satchell terms gives a third. The result is
 * sqrt(overnight variance + k*open-to-close variance + (1-k)*mean Rogers-Satchell
 * term)*sqrt(tradingDays). After each recorded window the oldest bar is subtracted from all five
 * sums, and the list holds open.Count - period values.
 */
using SELLAFEN.CalculateModule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELLAFEN.CalculateModule
{
    public class YangZhangHVEstimator : IRealizedVol
    {
        public List<double> CalcRV(List<double> open, List<double> close, List<double> high, List<double> low, int period, int tradingDays = 245)
        {
            var result = new List<double>();

            // period must exceed 1 because A and k divide by period - 1.
            if (period <= 1 || period > open.Count) return result;

            //Rogers&Satchell 方差
            double rs = 0.0;
            double Vrs = 0.0;
            //open方差
            double open_log = 0.0;
            double Vo = 0.0;
            double Vop = 0.0;
            //close方差
            double close_log = 0.0;
            double Vc = 0.0;
            double Vcp = 0.0;

            // k weights the open-to-close variance; with period 20, k = 0.34/(1.34 + 21/19), about
            // 0.139.
            double k = 0.34 / (1.34 + (period + 1) / (double)(period - 1));
            double A = 1.0 / (period - 1);
            // A*V2 - B*V1^2 is the sample variance from a running sum V1 and sum of squares V2,
            // e.g. period=20 gives A about 0.0526, B about 0.00263.
            double B = A / period;
            // C folds the (1-k) weight and the 1/period mean into one factor, about 0.043 for
            // period 20.
            double C = (1 - k) / period;
         

            //年化处理参数 按照交易日数换算
            double AnnualLize = Math.Sqrt(tradingDays);
            int count = 0;
            int lastIndex = 0;
            for (int i = 1; i < open.Count; i++)
            {
                rs = Math.Log(high[i] / close[i]) * Math.Log(high[i] / open[i])
                    + Math.Log(low[i] / close[i]) * Math.Log(low[i] / open[i]);
                Vrs += rs;
                open_log = Math.Log(open[i] / close[i - 1]);
                Vo += open_log;
                Vop += open_log * open_log;
                close_log = Math.Log(close[i] / open[i]);
                Vc += close_log;
                Vcp += close_log * close_log;

                count += 1;
                if (count >= period)
                {
                    result.Add(AnnualLize * Math.Sqrt(A * Vop - B * Vo * Vo + k * (A * Vcp - B * Vc * Vc) + C * Vrs));
                    // lastIndex is at least 1, so close[lastIndex - 1] stays in range.
                    lastIndex = i - period + 1;

                    rs = Math.Log(high[lastIndex] / close[lastIndex]) * Math.Log(high[lastIndex] / open[lastIndex])
                    + Math.Log(low[lastIndex] / close[lastIndex]) * Math.Log(low[lastIndex] / open[lastIndex]);
                    Vrs -= rs;
                    open_log = Math.Log(open[lastIndex] / close[lastIndex - 1]);
                    Vo -= open_log;
                    Vop -= open_log * open_log;
                    close_log = Math.Log(close[lastIndex] / open[lastIndex]);
                    Vc -= close_log;
                    Vcp -= close_log * close_log;
                    count -= 1;
                }
            }
            return result;
        }
    }
   
}
