/*
 * Compares each new reading against a threshold and comparison mode taken from a
 * MonitorParamModel, and exposes the result as a bindable AlertState flag. CheckAlert writes the
 * flag on every call. The setter raises PropertyChanged only when the value flips, so listeners
 * see changes in state rather than every check.
 */
using Prironor.Plugin.RiskMonitor.ViewModel;
using System.ComponentModel;

namespace Prironor.Plugin.RiskMonitor.Model
{
    public class MonitorAlert : INotifyPropertyChanged
    {
        /// <summary>
        /// Source of CompareDirection and ThresholdValue, which CheckAlert reads on every call.
        /// </summary>
        MonitorParamModel _model;
        bool alertState;

        public bool AlertState
        {
            get { return alertState; }
            set { if (alertState != value) { alertState = value; OnPropertyChanged("AlertState"); } }
        }

        public bool CheckAlert(double new_data)
        {
            // Directions 1 to 4 select >, <, >= and <= against the threshold, and any other value
            // clears the alert. For example, with a threshold of 100 and a reading of 100,
            // direction 1 gives false but direction 3 gives true.
            switch (_model.CompareDirection)
            {
                case 1:
                    if (new_data > _model.ThresholdValue)
                    {
                        AlertState = true;
                    }
                    else
                        AlertState = false;
                    break;
                case 2:
                    if (new_data < _model.ThresholdValue)
                    {
                        AlertState = true;
                    }
                    else
                        AlertState = false;
                    break;
                case 3:
                    if (new_data >= _model.ThresholdValue)
                    {
                        AlertState = true;
                    }
                    else
                        AlertState = false;
                    break;
                case 4:
                    if (new_data <= _model.ThresholdValue)
                    {
                        AlertState = true;
                    }
                    else
                        AlertState = false;
                    break;
                default:
                    AlertState = false;
                    break;
            }
            return true;
        }

        #region INotifyPropertyChanged 成员

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
