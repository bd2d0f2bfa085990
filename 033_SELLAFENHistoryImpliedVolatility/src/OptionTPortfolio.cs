/*
 * Holds a named portfolio of date-range columns and the add/remove logic for them. OnAdd creates a
 * column with a default one-year range through AddDateTimeItem, appends it and selects it.
 * OnRemove drops the selected column and selects the last remaining one. Update is wired to each
 * new column's action event, so a column can remove itself or toggle its IsModify flag by passing
 * a flag string.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using HSUCF.WPF.Core;
using Newtonsoft.Json;

namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
public class OptionTPortfolio: Region
{
        private object _owner;

        private Guid _id;

        private bool _isAdd;

        private DateTime _startDateTime;

        private DateTime _endDateTime;

        /// <summary>
        /// 属性Name的描述
        /// </summary>
        public string Name
        {
            get { return GetValue(() => Name); }
            set { SetValue(() => Name, value); }
        }

        public OptionTPortfolio()
        {
            // Each new instance gets a fresh Guid; the public setter lets an assigned or
            // deserialized value replace it.
            Id = Guid.NewGuid();
            IntervalItems = new ObservableCollection<ColumnSubject>();
        }


        public ColumnSubject AddDateTimeItem()
        {
            // The default range runs from one year before now to one day before now, both keeping
            // the current time of day. The item is returned without being added to IntervalItems.
            var columnSubject = new ColumnSubject
            {
                ColumnName = "列名称",
                StartDate = DateTime.Now.AddYears(-1),
                EndDate = DateTime.Now.AddDays(-1)
            };
            // Subscribing Update lets the column call back with a flag string that chooses removal
            // or a change of its IsModify state.
            columnSubject.action += Update;
            return columnSubject;
        }

        /// <summary>
        /// 属性IntervalItems的描述
        /// </summary>
        public ObservableCollection<ColumnSubject> IntervalItems
        {
            get { return GetValue(() => IntervalItems); }
            set { SetValue(() => IntervalItems, value); }
        }

        /// <summary>
        /// 属性IntervalItem的描述
        /// </summary>
        public ColumnSubject IntervalItem
        {
            get { return GetValue(() => IntervalItem); }
            set { SetValue(() => IntervalItem, value); }
        }

        /// <summary>
        /// JsonIgnore keeps Owner, and the two commands below, out of Json.NET serialization.
        /// </summary>
        [JsonIgnore()]
        public object Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public bool IsAdd
        {
            get { return _isAdd; }
            set { _isAdd = value; }
        }

        public DateTime StartDateTime
        {
            get { return _startDateTime; }
            set { _startDateTime = value; }
        }

        public DateTime EndDateTime
        {
            get { return _endDateTime; }
            set { _endDateTime = value; }
        }

        /// <summary>
        /// 属性AddCommand的描述
        /// </summary>
        [JsonIgnore()]
        public ICommand AddCommand
        {
            // A new RelayCommand is created on every read of this property.
            get { return new RelayCommand(OnAdd); }
        }

        /// <summary>
        /// 属性RemoveCommand的描述
        /// </summary>
        [JsonIgnore()]
        public ICommand RemoveCommand
        {
            get { return new RelayCommand(OnRemove); }
        }

        public void OnAdd()
        {
            try
            {
                var columnSubject = AddDateTimeItem();
                IntervalItems.Add(columnSubject);
                IntervalItem = IntervalItems.LastOrDefault();
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so the command does not pass the exception on
                // to its caller.
                SELLAFENUserContext.Logger.LogException(e);
            }
        }

        private void OnRemove()
        {
            try
            {
                // Removing a null selection, or an item not in the collection, leaves
                // IntervalItems unchanged. Afterwards the last item, or null when the collection
                // is empty, becomes selected.
                IntervalItems.Remove(IntervalItem);
                IntervalItem = IntervalItems.LastOrDefault();
            }
            catch (Exception e)
            {
                SELLAFENUserContext.Logger.LogException(e);
            }

        }

        /// <summary>
        /// The flag selects the action. "Remove" deletes the subject and selects the first
        /// remaining item, whereas OnRemove selects the last. "End" clears IsModify, and any other
        /// value, including null, sets it.
        /// </summary>
        public void Update(ColumnSubject subject, string flag)
        {
            if (subject == null)
                return;
            if (flag == "Remove")
            {
                IntervalItems.Remove(subject);
                IntervalItem = IntervalItems.FirstOrDefault();
            }
            else if (flag == "End")
            {
                subject.IsModify = false;

            }
            else
            {
                subject.IsModify = true;
            }
            
        }
}
}
