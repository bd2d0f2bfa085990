/*
 * Holds an exercise-volume reply: the account, exchange and instrument, with one int,
 * MaxOrderVolumeUnit, that reads zero until set.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsRspQueryExerciseVolumeField
    {
        public string AccountID
        {
            get;
            set;
        }
        public int MaxOrderVolumeUnit
        {
            get;
            set;
        }
        public string ExchangeID
        {
            get;
            set;
        }
        public string InstrumentID
        {
            get;
            set;
        }

    }

}
