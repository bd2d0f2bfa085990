// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace HSUCF.WPF.Core
{
    /// <summary>View model with a property store keyed by property name.</summary>
    public class ViewModelBase : ObservableObject
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        protected T GetValue<T>(Expression<Func<T>> propertySelector)
        {
            return GetValue<T>(PropertyName.Of(propertySelector));
        }

        protected T GetValue<T>(string propertyName)
        {
            lock (_values)
            {
                if (_values.TryGetValue(propertyName, out object value) && value is T typed)
                    return typed;
            }
            return default(T);
        }

        protected void SetValue<T>(Expression<Func<T>> propertySelector, T value)
        {
            SetValue(PropertyName.Of(propertySelector), value);
        }

        protected void SetValue<T>(string propertyName, T value)
        {
            lock (_values)
            {
                if (_values.TryGetValue(propertyName, out object old) && Equals(old, value))
                    return;
                _values[propertyName] = value;
            }
            RaisePropertyChanged(propertyName);
        }
    }
}
