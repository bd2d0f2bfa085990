// Stand-in for the HTradeCalendar trading-calendar library: not served by the package registry here.
// It holds no exchange holiday list, so every weekday counts as a trading day.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace HTradeCalendar
{
    public static class TradeDate
    {
        /// <summary>Trading days from startDate to endDate, both included (dates as yyyyMMdd).</summary>
        public static List<int> GetTradeDateList(int startDate, int endDate)
        {
            List<int> days = new List<int>();
            for (DateTime day = ToDate(startDate); day <= ToDate(endDate); day = day.AddDays(1))
            {
                if (IsWeekday(day)) days.Add(int.Parse(day.ToString("yyyyMMdd")));
            }
            return days;
        }

        public static int GetTradeDateNum(int startDate, int endDate)
        {
            return GetTradeDateList(startDate, endDate).Count;
        }

        public static bool IsTradeDate(int date)
        {
            return IsWeekday(ToDate(date));
        }

        private static bool IsWeekday(DateTime day)
        {
            return day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday;
        }

        private static DateTime ToDate(int date)
        {
            return DateTime.ParseExact(date.ToString(), "yyyyMMdd", CultureInfo.InvariantCulture);
        }
    }
}
