/*
 * Static facade that forwards each trade-calendar query unchanged to HTradeCalendar.TradeDate.
 * Callers get one entry point for counting and listing trading days in a range and for checking a
 * single date.
 */
using System.Collections.Generic;

namespace SELLAFEN
{
    /// <summary>
    /// 交易日历
    /// </summary>
    public static class TradeDate
    {
        /// <summary>
        /// 区间内的交易日天数
        /// </summary>
        public static int GetTradeDateNum(int startDate, int endDate)
        {
            // Dates pass through as ints exactly as given. The calendar library decides their
            // format and whether the range bounds are inclusive.
            return global::HTradeCalendar.TradeDate.GetTradeDateNum(startDate, endDate);
        }

        /// <summary>
        /// 区间内的交易日列表
        /// </summary>
        public static List<int> GetTradeDateList(int startDate, int endDate)
        {
            return global::HTradeCalendar.TradeDate.GetTradeDateList(startDate, endDate);
        }

        /// <summary>
        /// 是否为交易日
        /// </summary>
        public static bool IsTradeDate(int date)
        {
            return global::HTradeCalendar.TradeDate.IsTradeDate(date);
        }
    }
}
