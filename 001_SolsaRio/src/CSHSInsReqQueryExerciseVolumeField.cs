/*
 * Names one account, exchange and instrument for an exercise-volume query; all three strings start
 * null.
 */
using System.ComponentModel.Composition;

namespace CLRHSInsTraderApi
{
    public class CSHSInsReqQueryExerciseVolumeField
    {
        public string AccountID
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
