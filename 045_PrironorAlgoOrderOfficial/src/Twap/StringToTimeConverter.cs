using System;
using System.Globalization;
using System.Windows.Data;

namespace Prironor.AlgoOrder.Official.Twap
{
    public class StringToTimeConverter : IValueConverter
    {
        /// <summary>
        /// Shows a DateTime as four digits with no separator, e.g. 9:05 becomes "0905"; any other
        /// value, null included, shows "0900".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
            {
                DateTime? d = value as DateTime?;
                if (d != null)
                {
                    return d.Value.Hour.ToString("00") + d.Value.Minute.ToString("00");    

                }
            }
            return "0900";
           
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime dt;
            // Input must match "HHmm" (as shown by Convert) or "HH:mm:ss"; on a failed parse dt keeps default(DateTime), so the
            // bound time becomes midnight of year 1 rather than raising an error.
            DateTime.TryParseExact(value.ToString(), new[] { "HHmm", "HH:mm:ss" }, CultureInfo.CurrentCulture,
            System.Globalization.DateTimeStyles.None, out dt);

            return dt;
        }

    }
}
