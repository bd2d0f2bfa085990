/*
 * Maintains a sample variance incrementally from a running sum, mean and last input, without
 * storing inputs. Add folds in a new value, and Update swaps the last input for another at the
 * same count. Both append the result. Arithmetic is dynamic and is resolved on T's runtime type.
 */
using System.Collections.Generic;
using IUV.Common.Models;

namespace SELLAFEN
{
    // Running sample variance of the added values; Update replaces the last added value.
    public class TTVREstimatorValue<T> : CalcValueBase<T> where T : struct
    {
        private int _count = 0;
        /// <summary>
        /// The last input, which Update backs out of the sum and the variance.
        /// </summary>
        private dynamic _prevClose = 0;
        private dynamic _currRangeSum = 0;
        private List<T> _valueList = new List<T>();
        /// <summary>
        /// The mean after the latest Add or Update, used as the old mean in the next step.
        /// </summary>
        private dynamic _prevDivisorValue = 0;
        private dynamic _prevComponent4 = 0;
        private dynamic _prevComponent5 = 0;


        public override void Add(T value)
        {
            _count += 1;

            T z = value;
            _currRangeSum += z;
            dynamic thisDivisor = _currRangeSum / _count;
            dynamic prevDivisor = _prevDivisorValue;

            if (_count == 1)
            {
                _prevDivisorValue = thisDivisor;
                _prevComponent4 = 0;
                _prevClose = z;
                LastValue = _prevComponent4;
                _valueList.Add(LastValue);            
                return;
            }

            dynamic thisComponent5 = (thisDivisor - z) * (thisDivisor - z);
            // Together these terms add n(n-1)d² to the squared-deviation sum, where d is the shift
            // in the mean. For inputs 2 then 4, the mean is 3, both terms are 1, and the variance
            // is (0+1+1)/1 = 2.
            dynamic thisComponent4 = (_count - 1) * (thisDivisor - prevDivisor) * (thisDivisor - prevDivisor);

            _prevComponent4 = ((_count - 2) * _prevComponent4 + thisComponent4 + thisComponent5) / (_count - 1);
            LastValue = _prevComponent4;      
            _prevClose = z;
            _prevDivisorValue = thisDivisor;
            _valueList.Add(LastValue);
        }      

        public override List<T> GetValueList()
        {
            return _valueList;
        }

        public override void Update(T value)
        {
            // Drops the result for the input being replaced. This needs at least one prior Add, or
            // RemoveAt gets -1.
            this._valueList.RemoveAt(_valueList.Count - 1);

            dynamic x = _prevClose;
            T z = value;

            this._currRangeSum += z - x;
            dynamic thisDivisor = this._currRangeSum / this._count;
            dynamic prevDivisor = _prevDivisorValue;

            dynamic removedComponent = (thisDivisor - x) * (thisDivisor - x);
            dynamic thisComponent5 = (thisDivisor - z) * (thisDivisor - z);
            // The old deviations are re-centred on the new mean, and x's squared deviation is
            // swapped for z's. Replacing 4 in 2,4 with 6 gives mean 4 and variance (2+2+4-0)/1 =
            // 8.
            dynamic thisComponent4 = this._count * (thisDivisor - prevDivisor) * (thisDivisor - prevDivisor);

            // With _count of 1 a single point has a variance of 0.
            this._prevComponent4 = this._count == 1 ? 0 : ((this._count - 1) * this._prevComponent4 + thisComponent4 + thisComponent5 - removedComponent) / (this._count - 1);
            LastValue = this._prevComponent4;
            this._prevDivisorValue = thisDivisor;
            this._prevClose = z;
            this._valueList.Add(LastValue);
        }

        public override void ClearValueList()
        {
            // Keeps only the latest result, while the running sum, count and variance carry on.
            _valueList.Clear();
            _valueList.Add(LastValue);
        }
    }
}
