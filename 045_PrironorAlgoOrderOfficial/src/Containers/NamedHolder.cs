/*
 * Generic holder pairing one value of type T, read and replaced through GetValue and SetValue,
 * with a settable Name.
 */
using Prironor.Log;

namespace Containers
{
    class NamedHolder<T>
    {
        private T _value;

        public T GetValue()
        {
            return this._value;
        }

        public void SetValue(T value)
        {
            this._value = value;
        }

        public string Name { get; set; }
    }
}
