/*
 * Keeps a sliding window of the last TVREstimatorLength inputs and produces, per input, the mean
 * squared distance of that window from the companion estimator's LastValue. Add feeds each value
 * to tvrMaObj first, so tvBefore and tvAfter bracket that update. Add computes the first result by
 * a full sum and every later result incrementally from the previous _lb_value. Update recomputes
 * the newest result by the same formula. Results accumulate in tValueList, which GetValueList
 * returns directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SELLAFEN
{
    public class TVREstimatorValue<T> : CalcValueBase<T> where T : struct
    {
        private AvgstimatorValue<T> tvrMaObj;
        private int TVREstimatorLength;
        private List<T> valueList = new List<T>();//value
        private List<T> tValueList = new List<T>();

        /// <summary>
        /// Holds the previous result between calls; the incremental formulas depend on it, and it
        /// starts as an int 0 under dynamic.
        /// </summary>
        private dynamic _lb_value = 0;

        private dynamic _ma_value = 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TVREstimatorValue(int Length)
        {
            TVREstimatorLength = Length;
            tvrMaObj = new AvgstimatorValue<T>(Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Add(T value)
        {
            //规则//
            //1，先计算Ma
            //2，Ma计算出来后
            //3，开始取出均值区间元素
            //4，等待均值区间元素集齐后
            //5，（Ma-d（均值区间元素））^2
            //

            T oid = value;
            // Arithmetic on T goes through dynamic, so operators bind at runtime.
            dynamic tvBefore = (dynamic)tvrMaObj.LastValue;
            tvrMaObj.Add(value);

            dynamic tvAfter = (dynamic)tvrMaObj.LastValue;

            valueList.Add(oid);

            // With Length 3, the first two Adds only fill the window and leave LastValue and
            // tValueList unchanged.
            if (valueList.Count < TVREstimatorLength)
            {
                return;
            }

            if (valueList.Count == TVREstimatorLength)//首次计算//
            {
                dynamic ini = default(T);

                valueList.ForEach(f =>
                  {
                      // With window 1, 2, 3 and tvAfter 2, ini is 1 + 0 + 1 = 2, so the first
                      // result is 2/3.
                      ini += (tvAfter - f) * (tvAfter - f);
                  });

                _lb_value = ini / TVREstimatorLength;

                LastValue = (T)_lb_value;

                tValueList.Add(LastValue);

                return;
            }

            // The window now holds Length+1 items, so index 0 is the value leaving it.
            T vs = valueList[0];

            dynamic ad = (tvAfter - vs) * (tvAfter - vs);
            dynamic bd = (tvAfter - oid) * (tvAfter - oid);
            dynamic cd = TVREstimatorLength * (tvAfter - tvBefore) * (tvAfter - tvBefore);
            dynamic dd = TVREstimatorLength * _lb_value;

            // Rescales the old average to a sum, corrects for the centre moving from tvBefore to
            // tvAfter, adds the new square and drops the leaving one.
            _lb_value = (dd + cd + bd - ad) / TVREstimatorLength;

            LastValue = (T)_lb_value;

            // Trims back to Length only after the leaving value was used above.
            valueList.RemoveAt(0);

            tValueList.Add(LastValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<T> GetValueList()
        {
            return tValueList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Add(List<T> list)
        {
            foreach (T d in list)
            {
                this.Add(d);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Update(T value)
        {
            dynamic newValue = value;

            dynamic tvBefore = (dynamic)tvrMaObj.LastValue;
            tvrMaObj.Update(value);

            // Before the first result, only the stored input is replaced and no output changes.
            if (valueList.Count < TVREstimatorLength)
            {//首次计算中//
                valueList.RemoveAt(valueList.Count - 1);

                valueList.Add(newValue);

                return;
            }

            T lastv = valueList.Last();
            valueList.RemoveAt(valueList.Count - 1);
            valueList.Add(newValue);

            // Drops the result of the value being replaced so the recomputed one takes its place.
            tValueList.RemoveAt(tValueList.Count - 1);

            dynamic tvAfter = (dynamic)tvrMaObj.LastValue;

            T tl = lastv;
            dynamic ad = (tvAfter - tl) * (tvAfter - tl);
            dynamic bd = (tvAfter - newValue) * (tvAfter - newValue);
            dynamic cd = TVREstimatorLength * (tvAfter - tvBefore) * (tvAfter - tvBefore);
            dynamic dd = TVREstimatorLength * _lb_value;

            _lb_value = (dd + cd + bd - ad) / TVREstimatorLength;

            LastValue = (T)_lb_value;

            tValueList.Add(LastValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ClearValueList()
        {
            tvrMaObj.ClearValueList();

            // Only the output history is reset; the window and _lb_value persist, so later Adds
            // continue incrementally, and the latest result is kept as the sole entry.
            tValueList.Clear();
            tValueList.Add(LastValue);
        }
    }
}
