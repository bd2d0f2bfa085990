/*
 * Holds one column's name and start and end dates as a bindable view model that can be saved as
 * JSON. The delete callback and the delete command are left out of the JSON. Deleting is not done
 * here: the command passes the object to whatever owner assigned action.
 */
using HSUCF.WPF.Core;
using Newtonsoft.Json;
using System;
using System.Windows.Input;

namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    public class ColumnSubject:ViewModelBase
    {
        /// <summary>
        /// The owner sets this callback. If it is null, the delete command does nothing.
        /// </summary>
        [JsonIgnore]
        public Action<ColumnSubject, string> action { get; set; }

        public ColumnSubject()
        {
            // New columns start out with IsModify set to true.
            IsModify = true;
        }
        public string ColumnName
        {
            get { return GetValue(() => ColumnName); }
            set { SetValue(() => ColumnName, value); }
        }
        public DateTime StartDate
        {
            get { return GetValue(() => StartDate); }
            set { SetValue(() => StartDate, value); }
        }
        public DateTime EndDate
        {
            get { return GetValue(() => EndDate); }
            set { SetValue(() => EndDate, value); }
        }
        public bool IsModify
        {
            get { return GetValue(() => IsModify); }
            set { SetValue(() => IsModify, value); }
        }
        [JsonIgnore]
        public ICommand DeleteCommand
        {
            // Each read of this property creates a new RelayCommand bound to OnDelete.
            get { return new RelayCommand(OnDelete); }
        }

        public void OnDelete()
        {
            // Passes this instance and the fixed tag "删除" (delete), so one owner callback can tell
            // which column is affected and which operation is wanted.
            this.action?.Invoke(this, "删除");
        }
    }
}
