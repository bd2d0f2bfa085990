/*
 * A validation rule that rejects a null minimum quantity or one that parses below 0.999999.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace Prironor.AlgoOrder.Official.Common
{
    public class MinnumValidationRule : ValidationRule
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value == null)
            {
                return new ValidationResult(false, "0.000001 <= 最小单量 <= 9999 股数");
            }
            double re;
            // Text that fails to parse as a double passes. So 0.5 fails, 1 passes, and non-numeric
            // text passes.
            if (Double.TryParse(value.ToString(), out re) && re < 0.999999)
            {
                return new ValidationResult(false, "0.000001 <= 最小单量 <= 9999  股数");
            }
            return new ValidationResult(true, null);
        }
    }
}
