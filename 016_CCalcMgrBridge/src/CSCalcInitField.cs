/*
 * Carries an sbyte InitType and an int TradingDay as unchecked read-write properties, both zero
 * until set.
 */
namespace CCalcMgrBridge
{
    public class CSCalcInitField
    {
        private sbyte _InitType;
        public sbyte InitType
        {
            get { return _InitType; }
            set { _InitType = value; }
        }

        private int _TradingDay;
        public int TradingDay
        {
            get { return _TradingDay; }
            set { _TradingDay = value; }
        }

    }
}
