/*
 * Static helpers that convert between DateTime and packed integers such as yyyyMMdd and HHmmss, or
 * colon-separated time strings. Each integer is split by dividing and taking remainders by powers
 * of ten. IntToDateTime and IntToDate fall back to the current day when the digits don't form a
 * valid date, while IntToTime and StringTimeToDate let the DateTime constructor throw.
 * GetZeroTimeCount uses DateTimeToIntHourMinuteTime to pick its branch.
 */
namespace SELLAFEN
{
    using System;

    public class DateTimeHelper
    {


        /// <summary>
        /// 将日期转换成long型
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static long DateTimeToLongDate(DateTime dateTime)
        {
            // Packs the date as yyyyMMdd, with month and day each taking two decimal places.
            return dateTime.Year * 10000 + dateTime.Month * 100 + dateTime.Day;
        }

        /// <summary>
        /// 将时间转换成long型
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static long DateTimeToLongTime(DateTime dateTime)
        {
            // Packs the time as HHmmss, so 09:05:07 becomes 90507, with no leading zero.
            return dateTime.Hour * 10000 + dateTime.Minute * 100 + dateTime.Second;
        }

        /// <summary>
        /// 将 时分秒 转换成时间, 如20:05:08
        /// 
        /// 有可能输入93400000
        /// </summary>
        /// <param name="inttime"></param>
        /// <returns></returns>
        public static DateTime IntToTime(int inttime)
        {
            //如果大于6位，则先去掉后面几位
            var index = inttime.ToString().Length;
            // Drops three trailing digits per pass until at most six remain, so 93400000 becomes
            // 93400, which is read as 9:34:00.
            while (index > 6)
            {
                inttime = inttime / 1000;
                index = inttime.ToString().Length;
            }

            var hour = inttime / 10000;
            var minute = (inttime / 100) % 100;
            var second = inttime % 100;

            // Hours, minutes or seconds out of range are not caught here, so the DateTime
            // constructor throws.
            return new DateTime(
                DateTime.Now.Year,
                DateTime.Now.Month,
                DateTime.Now.Day,
                hour,
                minute,
                second);

        }

        /// <summary>
        /// 将int型 时间 转换成 datetime
        /// </summary>
        /// <param name="inttime"></param>
        /// <returns></returns>
        public static DateTime IntToDateTime(int inttime, int intdate)
        {
            var year = intdate / 10000;
            var month = (intdate / 100) % 100;
            var day = intdate % 100;

            var hour = inttime / 10000;
            var minute = (inttime / 100) % 100;
            var second = inttime % 100;


            // The current time is kept only as the fallback for the catch below.
            var resDateTime = DateTime.Now;  //转换不成功就为当前时间吧
            try
            {
                resDateTime = new DateTime(year, month, day, hour, minute, second);
            }
            catch
            {
                // Rebuilding from its parts drops the sub-second part, so the fallback is now
                // truncated to whole seconds; a bad time alone also lands here.
                resDateTime = new DateTime(resDateTime.Year,
                    resDateTime.Month,
                    resDateTime.Day,
                    resDateTime.Hour,
                    resDateTime.Minute,
                    resDateTime.Second);
            }

            return resDateTime;
        }
        
        /// <summary>
        /// 将int型 日期 转换成 datetime
        /// </summary>
        /// <param name="intdate"></param>
        /// <returns></returns>
        public static DateTime IntToDate(int intdate)
        {
            var year = intdate / 10000;
            var month = (intdate / 100) % 100;
            var day = intdate % 100;

           
            // On an invalid yyyyMMdd value the result becomes today at midnight.
            var resDateTime = DateTime.Now;  //转换不成功就为当前时间吧
            try
            {
                resDateTime = new DateTime(year, month, day, 0, 0, 0);
            }
            catch
            {
                resDateTime = new DateTime(resDateTime.Year,
                    resDateTime.Month,
                    resDateTime.Day,
                    0,
                    0,
                    0);
            }

            return resDateTime;
        }

        /// <summary>
        /// 时间转换成Datetime
        /// </summary>
        /// <param name="intdate"></param>
        /// <returns></returns>
        public static DateTime StringTimeToDate(string intdate, DateTime date)
        {
            // Expects "H:m:s" with at least three parts; fewer parts or non-numeric text make this
            // method throw. Only the calendar day of date is used.
            var split =  intdate.Split(new char[] { ':' });
            var hour = Int32.Parse(split[0]);
            var minute = Int32.Parse(split[1]);
            var sec = Int32.Parse(split[2]);

            return new DateTime(date.Year, date.Month, date.Day, hour, minute, sec);

        }

        /// <summary>
        /// 将日期格式换成int，如时分，如 2034,表示20:34
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static int DateTimeToIntHourMinuteTime(DateTime dateTime)
        {
            // 20:34 gives 2034; seconds are ignored.
            return dateTime.Hour * 100 + dateTime.Minute;
        }

        /// <summary>
        /// 忽略 .9999这样的毫秒数
        /// 
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static int GetZeroTimeCount(DateTime dateTime)
        {
            var time = DateTimeToIntHourMinuteTime(dateTime);

            var offsetTime = 0;
            // Up to 20:00 the result is minutes since midnight, so 09:15 gives 555.
            if (time <= 2000)
            {
                offsetTime = dateTime.Hour * 60 + dateTime.Minute;
            }
            else
            {
                // After 20:00 the count goes negative toward the next midnight, so 21:30 gives
                // (21-24)*60+30 = -150 and 20:01 gives -239.
                offsetTime = (dateTime.Hour - 24) * 60 + dateTime.Minute;
            }

            return offsetTime;

        }
    }
}
