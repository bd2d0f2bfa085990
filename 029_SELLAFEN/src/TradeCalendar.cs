/*
 * Plain data holders for a market's trading hours: a market type and code, plus a list of periods,
 * each with an integer begin and end.
 */
using System;
using System.Collections.Generic;

namespace SELLAFEN
{
    public class TradeTime
    {
        public List<TradeTimePeriod> Periods { get; set; }
        public String MarketType { get; set; }
        public string MarketCode { get; set; }
    }
    public class TradeTimePeriod
    {
        public int BeginTime { get; set; }
        public int EndTime { get; set; }
    }
}
