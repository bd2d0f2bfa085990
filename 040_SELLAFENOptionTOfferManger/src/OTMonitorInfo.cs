/*
 * Holds the monitor settings for an option view. MarketType is stored through the ViewModelBase
 * GetValue/SetValue pair, while OptionClass and OptionExpirations sit in plain backing fields.
 * FiyAggregateClass separately groups a Name with a list of ColumnSubject entries, both stored
 * through GetValue/SetValue.
 */
using System.Collections.Generic;
using HSUCF.WPF.Core;

namespace SELLAFEN.OptionTOfferManger
{
    public class OTMonitorInfo : ViewModelBase
    {
        public OTMonitorInfo()
        {
            // Starts with an empty list so callers can add expirations without a null check; the
            // setter can still replace it, including with null.
            OptionExpirations = new List<string>();
        }
        public string MarketType
        {
            get
            {
                return GetValue<string>(() => MarketType);
            }
            set
            {
                SetValue(() => MarketType, value);
            }
        }
        private string _OptionClass;
        /// <summary>
        /// Unlike MarketType, this value and OptionExpirations are read and written through private
        /// fields and never pass through SetValue.
        /// </summary>
        public string OptionClass
        {
            get { return _OptionClass; }
            set { _OptionClass = value; }
        }
        private List<string> _OptionExpirations;
        public List<string> OptionExpirations
        {
            get { return _OptionExpirations; }
            set { _OptionExpirations = value; }
        }
    }
    public class FiyAggregateClass : ViewModelBase
    {

        public string Name
        {
            get
            {
                return GetValue(() => Name);
            }
            set
            {
                SetValue(() => Name, value);
            }
        }

        public List<ColumnSubject> Datails
        {
            get
            {
                return GetValue(() => Datails);
            }
            set
            {
                SetValue(() => Datails, value);
            }
        }
    }

}
