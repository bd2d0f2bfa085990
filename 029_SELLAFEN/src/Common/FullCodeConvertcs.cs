/*
 * A two-way converter between a code string and a FullCode. Convert passes the string to the quote
 * adapter's GetKeyboradWizard and wraps the first match as QuoteCode, or returns null when there
 * is no input or no match. ConvertBack returns the FullCode's ProdCode.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using IUV.Adapter.Quote;
using IUV.Core;
using HSUCF.Log;

namespace SELLAFEN.Common
{
    /// <summary>
    /// 全码转换
    /// </summary>
    public class FullCodeConvertcs : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value ==null)
            {
                return null;
            }
            var quote = ((IQuoteBase)IuvContext.QuoteAdapter).GetKeyboradWizard(value as string, 20, null, null);
            if (quote == null || quote.Count == 0)
            {
                return null;
            }
          // Only the first match is kept; any others are dropped.
          return new FullCode(){QuoteCode = quote[0]};
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var code = value as FullCode;
            return code.ProdCode;
        }
    }

}
