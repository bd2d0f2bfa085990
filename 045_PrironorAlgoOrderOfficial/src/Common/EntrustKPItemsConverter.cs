/*
 * A multi-binding converter that builds the open/close choices for a contract code. It looks up
 * the latest quote for the code and, depending on the quote, returns one placeholder item, six
 * codes, or seven codes with '4'. The strings come from EntrustConverter.GetKp.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Data;
using Prironor.Business.Core.Services;
using Prironor.Common.Converters;
using Prironor.Common.Extend;
using Prironor.Common.Utilities;

namespace Prironor.AlgoOrder.Official.Common
{
    /// <summary>
    ///  根据行情返回可选的开平仓类型
    /// </summary>
    public class EntrustKPItemsConverter : IMultiValueConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // WPF supplies UnsetValue while a source binding is unresolved. In that case there is
            // no list yet.
            if (values == null || values.Contains(DependencyProperty.UnsetValue))
            {
                return null;
            }
            // Exactly two values are expected, but only the first one, the code, is read.
            if (values.Length == 2 && values[0] != null)
            {
                var qryCodeValue = values[0].ToString();
                // The code's text is used as the key, and the second argument is passed as an
                // empty string.
                var hqData = PublicDataService.GetInstance().GetLastHQ(qryCodeValue, "");
                var items = new List<string>();
                // When a quote exists but open/close is not enabled for it, the list holds only
                // the item for '\0'.
                if (hqData != null && !BusinessUtility.HQIsKpEnable(hqData))
                {
                    items.Add(EntrustConverter.GetKp('\0').ToString());
                }
                else if (hqData != null && !hqData.ExchangeType.IsSupportCloseToday())
                {
                    // This branch is for exchanges where close-today is unsupported. The six codes
                    // leave out '4'.
                    items.Add(EntrustConverter.GetKp('A').ToString());
                    items.Add(EntrustConverter.GetKp('B').ToString());
                    items.Add(EntrustConverter.GetKp('1').ToString());
                    items.Add(EntrustConverter.GetKp('2').ToString());
                    items.Add(EntrustConverter.GetKp('C').ToString());
                    items.Add(EntrustConverter.GetKp('D').ToString());
                }
                else
                {
                    // This branch also runs when no quote is found, because hqData is null. That
                    // yields the full seven-code list including '4'.
                    items.Add(EntrustConverter.GetKp('A').ToString());
                    items.Add(EntrustConverter.GetKp('B').ToString());
                    items.Add(EntrustConverter.GetKp('1').ToString());
                    items.Add(EntrustConverter.GetKp('2').ToString());
                    items.Add(EntrustConverter.GetKp('4').ToString());
                    items.Add(EntrustConverter.GetKp('C').ToString());
                    items.Add(EntrustConverter.GetKp('D').ToString());
                }
                return items;
            }

            // Any other value count, or a null code, returns null.
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
