/*
 * Turns a stream of prices into a rolling, annualized close-to-close volatility series. Each Add
 * stores the price and feeds the log of its ratio to the previous price into a VREstimatorValue
 * built with the same period. Once period + 1 prices are held, it takes the square root of that
 * estimator's latest value, scales it by the square root of the day count, records the result and
 * drops the oldest price.
 */
using System;
using System.Collections.Generic;

namespace SELLAFEN
{
    public class CCHVEstimatorValue<T> : CalcValueBase<T> where T : struct
    {
        /// <summary>
        /// The constructor replaces this value with the square root of its day-count argument.
        /// </summary>
        double _YearFix = Math.Sqrt(245d); //年化修正因子
        int _Period;//样本数
        List<T> _ReturnList = new List<T>();
        List<T> _PriceList = new List<T>();
        VREstimatorValue<T> logValue;
        
        public CCHVEstimatorValue(int period, int tradingDays = SELLAFENConstant.YEAR_TRADEING_DAY)
        {
            _Period = period;
            _YearFix = Math.Sqrt(tradingDays);
            logValue = new VREstimatorValue<T>(period);
        }

        public override void Add(T value)
        {
            this._PriceList.Add(value);
            int Count = _PriceList.Count;
            if (_PriceList.Count > 1)
                logValue.Add((T)Math.Log((dynamic)_PriceList[Count - 1] / (dynamic)_PriceList[Count - 2]));

            // Example: with period 20, the first output comes on the 21st price. Removing the
            // oldest price leaves 20, so every later price adds one more output.
            if (Count >= _Period + 1)
            {
                double vv = Convert.ToDouble(logValue.LastValue);
                LastValue = (T)Convert.ChangeType(Math.Sqrt(vv) * _YearFix, typeof(T));
                _PriceList.RemoveAt(0);
                _ReturnList.Add(LastValue);
            }
        }

        public override List<T> GetValueList()
        {
            return _ReturnList;
        }
    }
}
