/*
 * Generic base for calculated series: every member is a no-op or returns a new empty list, so
 * subclasses override what they use, and LastValue can be set only by this class and its
 * subclasses.
 */
using System.Collections.Generic;

namespace SELLAFEN.CalculateModule
{
    public class CalcValueBase<T>
    {
        public T LastValue { get; protected set; }

        public virtual void Add(T value) { }

        public virtual void Update(T value) { }

        public virtual void Add(List<T> list) { }

        public virtual List<T> GetValueList()
        {
            return new List<T>();
        }

        public virtual List<double> GetDoubleValueList()
        {
            return new List<double>();
        }

        public virtual void ClearValueList()
        { }

    }
}
