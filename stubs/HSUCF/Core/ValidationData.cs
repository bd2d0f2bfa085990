// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace HSUCF.WPF.Core
{
    /// <summary>A view model that carries one error text per property (INotifyDataErrorInfo).</summary>
    public class ValidationData : ViewModelBase, INotifyDataErrorInfo
    {
        private readonly Dictionary<string, string> _errors = new Dictionary<string, string>();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => _errors.Count > 0;

        public IEnumerable GetErrors(string propertyName)
        {
            if (propertyName != null && _errors.TryGetValue(propertyName, out string error))
                return new[] { error };
            return Enumerable.Empty<string>();
        }

        protected void NotifyPropertyChange<T>(Expression<Func<T>> propertySelector)
        {
            RaisePropertyChanged(propertySelector);
        }

        protected void NotifyPropertyChange(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        protected void SetError<T>(Expression<Func<T>> propertySelector, string error)
        {
            string name = PropertyName.Of(propertySelector);
            if (string.IsNullOrEmpty(error))
            {
                ClearError(name);
                return;
            }
            _errors[name] = error;
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(name));
        }

        protected void ClearError<T>(Expression<Func<T>> propertySelector)
        {
            ClearError(PropertyName.Of(propertySelector));
        }

        private void ClearError(string name)
        {
            if (_errors.Remove(name))
                ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(name));
        }
    }
}
