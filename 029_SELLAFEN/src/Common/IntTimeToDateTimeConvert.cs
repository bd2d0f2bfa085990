/*
 * Reads an int time of day in HHmmss form as a DateTime on today's date. Any failure, including a
 * value that is not a boxed int, gives DateTime.MinValue.
 */
using System;
using System.Windows.Data;

namespace SELLAFEN.Common
{
    public class IntTimeToDateTimeConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                string timeStr = value.ToString();
                int intTime = (int)value;
                // Longer values lose their last three digits through the division by 1000, so
                // 93015500 becomes 93015, which gives 09:30:15.
                if (timeStr.Length > 6)
                {
                    intTime = intTime / 1000;
                }
                // The parts are added rather than validated, so 96000 adds 9 hours and 60 minutes
                // and lands on 10:00:00.
                DateTime result = DateTime.Now.Date;
                result = result.AddHours(intTime / 10000);
                result = result.AddMinutes(intTime / 100 % 100);
                result = result.AddSeconds(intTime % 100);

                return result;
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
