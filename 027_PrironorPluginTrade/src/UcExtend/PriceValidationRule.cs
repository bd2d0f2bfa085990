/*
 * Validates a price entry. Empty text and the three price-type names loaded from resources pass;
 * anything else must parse as a double.
 */
using System;
using System.Windows.Controls;

using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class PriceValidationRule : ValidationRule
    {
        /// <summary>
        /// The names are loaded when the rule instance is created and are then kept for its
        /// lifetime.
        /// </summary>
        string priceTypeOpponent = ResourceUtility.LoadString("strArbOpponetPrice");
        string priceTypeLast = ResourceUtility.LoadString("strLast");
        string priceTypeMarket = ResourceUtility.LoadString("strMarketPrice");

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string source = value.ToString();
            if (source == priceTypeOpponent || source == priceTypeLast || source == priceTypeMarket || source == string.Empty)
            {
                return new ValidationResult(true, null);
            }
            try
            {
                // Parsed with the current thread culture. For example, "12.5" passes and "12a"
                // returns an invalid result with empty error text. A null value already throws at
                // ToString above.
                double.Parse(value.ToString());
            }
            catch (Exception)
            {
                return new ValidationResult(false, "");
            }
            return new ValidationResult(true, null);
        }
    }
}
