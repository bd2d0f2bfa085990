/*
 * Checkable exchange entry for a selector, carrying the exchange code, display name, sort order
 * and a command; only IsChecked notifies bindings.
 */
using System.ComponentModel;
using System.Windows.Input;

namespace Prironor.DataModel.Common
{
    public class HqExchangeOpr : INotifyPropertyChanged
    {

        private bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                NotifyPropertyChange("IsChecked");
            }
        }
        public string Exchange { get; set; }
        public string ExchangeName { get; set; }

        public ICommand ExchangeCmd { get; set; }

        public int SortIndex { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public, so callers can raise notifications for the plain auto-properties, which never
        /// raise any themselves.
        /// </summary>
        public void NotifyPropertyChange(string propertyName)
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
