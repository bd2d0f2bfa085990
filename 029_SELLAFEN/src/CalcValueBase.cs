/*
 * Declares running calculators over struct values, whose latest result is LastValue and whose
 * results form a list.
 */
using System.Collections.Generic;

namespace SELLAFEN
{
    public abstract class CalcValueBase<T> where T:struct
    {
        public T LastValue { get; set; }

        public abstract void Add(T value);        

        public abstract List<T> GetValueList();

        public abstract void Update(T value);

        public abstract void ClearValueList();
    }
}
