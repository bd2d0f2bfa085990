/*
 * Generic statistics helpers for a covariance-based VaR: a one-pass Pearson correlation of two
 * lists, a percentage log-return spread between two value/base pairs, and a sample standard
 * deviation. Arithmetic runs on any struct T through dynamic, goes to double for Log and Sqrt,
 * then back to T via Convert.ChangeType. Bad input (unequal lengths, zero variance, zero base,
 * fewer than two items) returns default(T) instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace SELLAFEN.MultipleCombRiskManager
{
    /// <summary>
    /// 协方差法计算VaR
    /// </summary>
    class VaRCalculator
    {
        /// <summary>
        /// 计算相关系数
        /// cov/sqrt(var1*var2)
        /// </summary>
        public static T CorrCoefficient<T>(List<T> sequence1, List<T> sequence2)
            where T : struct
        {
            int count = 0;
            dynamic coMoment = default(T);
            dynamic avg1 = default(T);
            dynamic avg2 = default(T);
            dynamic sSum1 = default(T);
            dynamic sSum2 = default(T);

            using (IEnumerator<T> enumerator1 = sequence1.GetEnumerator())
            using (IEnumerator<T> enumerator2 = sequence2.GetEnumerator())
            {
                // Online update: each pair moves the running means and adds step*delta*(n-1) to
                // the squared-deviation sums. Example x = 2, 4: n=2 gives delta=2, step=1, avg=3,
                // sSum += 2, which equals (2-3)²+(4-3)².
                while (enumerator1.MoveNext())
                {
                    if (!enumerator2.MoveNext())
                        return default(T);

                    dynamic x = enumerator1.Current;
                    dynamic y = enumerator2.Current;

                    dynamic delta1 = x - avg1;
                    // count is pre-incremented here, so the second series below reuses the already
                    // updated n.
                    dynamic step1 = delta1 / ++count;
                    avg1 += step1;
                    sSum1 += step1 * delta1 * (count - 1);

                    dynamic delta2 = y - avg2;
                    dynamic step2 = delta2 / count;
                    avg2 += step2;
                    sSum2 += step2 * delta2 * (count - 1);

                    // Both deltas are taken against the means before this step, so the (n-1)/n
                    // factor keeps an exact running sum of cross deviations.
                    coMoment += delta1 * delta2 * (count - 1) / count;
                }

                // A longer second list also counts as unequal lengths.
                if (enumerator2.MoveNext())
                    return default(T);
            }

            if (sSum1 == 0 || sSum2 == 0)
                return default(T);

            // The shared n factors cancel, leaving cov/sqrt(var1*var2).
            return (T)Convert.ChangeType((double)coMoment / Math.Sqrt((double)(sSum1 * sSum2)), typeof(T));
        }

        /// <summary>
        /// 计算对数收益差(百分比)
        /// (ln(value1/base1) - ln(value2/base2)) * 100
        /// </summary>
        public static T LnReturnDifference<T>(T value1, T base1, T value2, T base2)
            where T : struct
        {
            dynamic v1 = value1;
            dynamic b1 = base1;
            dynamic v2 = value2;
            dynamic b2 = base2;

            if (b1 == 0 || b2 == 0)
                return default(T);

            // Example 110/100 and 105/100: ln(1.1) - ln(1.05) ≈ 0.0465, returned as about 4.65.
            double ln1 = Math.Log((double)(v1 / b1));
            return (T)Convert.ChangeType((ln1 - Math.Log((double)(v2 / b2))) * 100d, typeof(T));
        }

        public static T Stdev<T>(List<T> sequence)
           where T : struct
        {
            if (sequence.Count == 0 || sequence.Count == 1)
                return default(T);

            dynamic sum = default(T);
            dynamic avg = default(T);
            dynamic sSum = default(T);

            // Two passes, the mean first, then squared deviations divided by n-1. Example {2,4}:
            // mean 3, sum 2, result √2 ≈ 1.414.
            int count = sequence.Count;

            sequence.ForEach(x => sum += (dynamic)x);
            avg = sum / count;

            sequence.ForEach(x =>
                sSum += (dynamic)(((dynamic)x - avg) * (dynamic)(((dynamic)x - avg))));

            return (T)Convert.ChangeType(Math.Sqrt((double)(((dynamic)sSum) / (count - 1))), typeof(T));
        }
    }
}
