/*
 * Plain settable data holder for one option contract: option and market codes, call/put text, a
 * count, exercise price, integer start and end trade dates, and a timestamp.
 */
using System;

namespace SELLAFEN.OptionVolatilityVertebral
{
    public class OptionMessage
    {
        public string OptionCode { get; set; }
        public string MarketCode { get; set; }
        public string CallPut { get; set; }
        public int Count { get; set; }
        public double ExercisePrice { get; set; }
        public int StartTradeDate { get; set; }
        public int EndTradeDate { get; set; }
        public DateTime DateTime { get; set; }
    }
}
