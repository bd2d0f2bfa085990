/*
 * Holds an option class code and its list of CMOptionExpiration entries, both set and read through
 * plain properties with no checks.
 */
using System.Collections.Generic;

namespace SELLAFEN.CalculateModule
{
    public class CMOptionClass
    {
        private string _optionClassCode;

        private List<CMOptionExpiration> _optionExpirations;

        public string OptionClassCode
        {
            get { return _optionClassCode; }
            set { _optionClassCode = value; }
        }

        /// <summary>
        /// The getter returns the stored list itself, so callers that edit it change this object;
        /// it stays null until assigned.
        /// </summary>
        public List<CMOptionExpiration> OptionExpirations
        {
            get { return _optionExpirations; }
            set { _optionExpirations = value; }
        }

    }
}
