/*
 * A validation rule that accepts only text parsing exactly as HH:mm:ss.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Common
{
    public class TimeValidationRule : ValidationRule
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            try
            {
                // "09:15:30" passes but "9:15:30" fails, because HH needs two digits. A null value
                // throws inside the try and is reported as invalid.
                DateTime.ParseExact(value.ToString(), "HH:mm:ss", CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return new ValidationResult(false, "时间格式错误:(例如 09:15:30)");
            }
            return new ValidationResult(true, null);
        }
    }
}
