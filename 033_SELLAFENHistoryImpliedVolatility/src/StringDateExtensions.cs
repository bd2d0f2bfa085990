/*
 * Parses compact yyyyMMdd texts with the invariant culture; malformed or null input throws instead
 * of returning a default date.
 */
using System;
using System.Globalization;

namespace SELLAFEN.HistoryImpliedVolatilityCorrelation
{
    public static class StringDateExtensions
    {
        /// <summary>The day a "yyyyMMdd" text names (midnight).</summary>
        public static DateTime ToDateTime(this string yyyyMMdd)
        {
            return DateTime.ParseExact(yyyyMMdd, "yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }
}
