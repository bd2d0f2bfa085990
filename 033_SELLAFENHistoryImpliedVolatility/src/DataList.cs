/*
 * Plain data holders with no logic: one groups three series, one list of DateValue points plus two
 * KLineInfo lists, ImpVolDataList and ClosePriceDataList; DateValue pairs a timestamp with a
 * double.
 */
using System.Collections.Generic;
using IUV.Common.Models;

namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    public class DataList
    {
       public List<DateValue> VolDataList { get; set; }

        public List<KLineInfo> ImpVolDataList { get; set; }

        public List<KLineInfo> ClosePriceDataList { get; set; }
    }

    public class DateValue
    {
        public System.DateTime DateTime { get; set; }

        public double Value { get; set; }
    }
}
