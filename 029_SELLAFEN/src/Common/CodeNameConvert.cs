/*
 * Shows a product's name for a bound code by asking the quote adapter held by IuvContext. A string
 * is looked up through GetKeyboradWizard, and a FullCode through GetSnapshot with its ProdCode and
 * Market. A null value shows an empty string, and every unresolved case shows the fixed fallback
 * text.
 */
using IUV.Adapter.Quote;
using IUV.Common.Models;
using IUV.Core;
using System;
using System.Windows.Data;

namespace SELLAFEN.Common
{
    /// <summary>
    /// 代码转换名称
    /// </summary>
    public class CodeNameConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            var type = value.GetType();

            if (type == typeof(string))
            {
                var code = (string)value;
                var sanps = IuvContext.QuoteAdapter.GetKeyboradWizard(code, 20, null, null);
                // Only the first returned entry's Name is used; a null or empty result falls
                // through to the fallback.
                if (sanps != null && sanps.Count > 0)
                {
                    return sanps[0].Name;
                }
            }

            // A string value never passes this type test, so it reaches the fallback when its own
            // lookup finds nothing.
            if(type == typeof(FullCode))
            {
                var snap = IuvContext.QuoteAdapter.GetSnapshot(((FullCode)value).ProdCode, ((FullCode)value).Market, null, null);
                if (snap != null)
                {
                    return snap.Name;
                }
            }
          
            
            return "名称未知";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
