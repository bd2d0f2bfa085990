/*
 * Looks up a snapshot for a code in a multi-binding and splits a chosen snapshot back into its
 * parts. Convert matches the code against a snapshot collection. ConvertBack returns exchange
 * type, code and quote type code, or three empty strings when the value isn't a snapshot.
 */
namespace Prironor.Plugin.UserComb.Convert
{
    using Prironor.DataModel.Hq.Rsponse;
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Data;

    /// <summary>
    /// 代码到品种转换器
    /// </summary>
    public class CodeToContractConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string code = values[1] as string;

            // The collection is read from index 3, so the binding needs at least four values; if
            // that value isn't this collection type, null is returned.
            var source = values[3] as ObservableCollection <RspQryHQSnapshot>;
            if (source == null)
            {
                return null;
            }

            return source.FirstOrDefault(x => x.Code == code);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            var item = value as RspQryHQSnapshot;

            if (item != null)
            {
                return new object[] { item.ExchangeType, item.Code, item.HqTypeCode };

            }
            return new object[] { "", "", "" };
        }
    }

}
