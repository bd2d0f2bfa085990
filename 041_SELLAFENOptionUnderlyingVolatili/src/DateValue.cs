/*
 * Pairs one DateTime with one double value as plain settable properties with no validation; unset,
 * they are DateTime.MinValue and 0.
 */
using System;

namespace SELLAFEN.OptionUnderlyingVolatility
{
    public class DateValue
    {
        private DateTime _dateTime;

        public DateTime DateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }

        private double _value;

        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
