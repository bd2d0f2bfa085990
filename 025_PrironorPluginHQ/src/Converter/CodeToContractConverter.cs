/*
 * Multi-binding converter that finds the snapshot whose Code matches the bound code in the bound
 * snapshot collection, and splits a snapshot back into exchange and code values for two-way
 * bindings.
 */
using Prironor.DataModel.Hq.Rsponse;
using System;
using System.Linq;
using System.Windows.Data;
using System.Collections.ObjectModel;

namespace Prironor.Plugin.HQ.Converter
{
    /// <summary>
    /// 将当前动态合约转换为合约数据
    /// </summary>
    public class CodeToContractConverter : IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        /************************************************
         * values[0]:交易所代码
         * values[1]:合约代码
         * values[2]:行情数据
         * 
         ***********************************************/

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var exchange = values[0];
            var code = values[1] as string;
            var Hqs = values[2] as ObservableCollection<RspQryHQSnapshot>;
            if (Hqs == null)
            {
                return null;
            }

            // Matching is exact string equality on Code: a non-string code becomes null and
            // matches only snapshots with a null Code, and no match yields null.
            return Hqs.FirstOrDefault(x => x.Code == code);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            var code = value as RspQryHQSnapshot;
            if (code != null)
            {
                return new object[]{code.ExchangeType, code.Code};
            }

            // Any value that is not a snapshot, null included, pushes empty strings back to both
            // bound sources.
            return new object[]{"",""};
        }

        #endregion
    }
}
