// Stand-in for the trading-session time axis that the option modules add to OxyPlot (namespace OxyPlot.Axes): it is not part of the OxyPlot.Core package served here.
using System;
using System.Collections.Generic;

namespace OxyPlot.Axes
{
    /// <summary>One trading session: from StartTime to EndTime.</summary>
    public class TradePeriod
    {
        public TradePeriod(DateTime startTime, DateTime endTime)
        {
            StartTime = startTime;
            EndTime = endTime;
        }

        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }
    }

    /// <summary>The sessions of one trading day, in time order.</summary>
    public class TradePeriods : List<TradePeriod>
    {
    }

    /// <summary>
    /// A date-time axis that leaves out the time between sessions: X counts (in days, as DateTimeAxis does)
    /// only the time spent inside the sessions, from the start of the first one.
    /// </summary>
    public class PeriodsDateTimeAxis : DateTimeAxis
    {
        public TradePeriods TradePeriods { get; set; }

        public DataPoint CreateDataPoint(DateTime time, double y)
        {
            return new DataPoint(ToDouble(time), y);
        }

        public new double ToDouble(DateTime time)
        {
            if (TradePeriods == null || TradePeriods.Count == 0)
                return DateTimeAxis.ToDouble(time);
            TimeSpan elapsed = TimeSpan.Zero;
            foreach (TradePeriod period in TradePeriods)
            {
                if (time <= period.StartTime)
                    break;
                elapsed += (time < period.EndTime ? time : period.EndTime) - period.StartTime;
            }
            return DateTimeAxis.ToDouble(TradePeriods[0].StartTime) + elapsed.TotalDays;
        }

        public new DateTime ToDateTime(double value)
        {
            if (TradePeriods == null || TradePeriods.Count == 0)
                return DateTimeAxis.ToDateTime(value);
            TimeSpan left = TimeSpan.FromDays(value - DateTimeAxis.ToDouble(TradePeriods[0].StartTime));
            TradePeriod last = TradePeriods[0];
            foreach (TradePeriod period in TradePeriods)
            {
                TimeSpan length = period.EndTime - period.StartTime;
                if (left <= length)
                    return period.StartTime + left;
                left -= length;
                last = period;
            }
            return last.EndTime + left;
        }

        protected override string FormatValueOverride(double x)
        {
            return ToDateTime(x).ToString(StringFormat ?? "HH:mm");
        }
    }
}
