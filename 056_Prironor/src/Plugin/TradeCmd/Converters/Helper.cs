/*
 * WPF value converters and a lookup helper that turn trade-command model values into display text.
 * CmdFundAccountDispConvert calls ConvertAccountName once per leg of a combined command and joins
 * the resulting names. OrderStatusConvert asks the order's own status callback for its text.
 * FilterOrderStatusConvert picks a data-dictionary table by the order kind passed as the binding
 * parameter. Every ConvertBack throws NotSupportedException, so these bindings work one way only.
 */
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Prironor.Plugin.TradeCmd.Converters
{
    public class Helper
    {
        /// <summary>
        /// Looks the account up through the client service singleton and returns its business name.
        /// When the lookup returns null, the input string itself comes back, even if it is null.
        /// </summary>
        public static string ConvertAccountName(string fundAccount)
        {
            UserBase userbase = ClientService.GetInstance().GetUserBaseByStrAcount(fundAccount, string.Empty, '\0');
            if (userbase != null)
            {
                return userbase.BusiName;
            }
            return fundAccount;
        }
    }

    public class OrderStatusConvert : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Takes the whole OrderInfo rather than a status char, so the text comes from the
            // order's injected callback. If the order has no callback, the result is null rather
            // than empty.
            Model.OrderInfo oi = value as Model.OrderInfo;
            if (oi == null)
            {
                return string.Empty;
            }
            return oi.GetOrderStatusName();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    public class FilterOrderStatusConvert : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return string.Empty;
            }
            // Both unboxing casts require exact types: value must be a boxed char and parameter a
            // boxed OrderKind, or the casts throw.
            char status = (char)value;
            // DispSend reads the entrust-status table, and every other kind reads the
            // command-status table.
            if ((Model.OrderKind)parameter == Model.OrderKind.DispSend)
            {
                return DataDictionary.GetInstance().GetDisp<char>(DataDictionary.DictNoEntrustStatus, status);
            }
            else
            {
                return DataDictionary.GetInstance().GetDisp<char>(DataDictionary.MtDictNoCmdStatus, status);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class CmdFundAccountDispConvert : IValueConverter 
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string result = string.Empty;
            DataModel.TradeCmd.CombCmd cb = value as DataModel.TradeCmd.CombCmd;
            if (cb == null || cb.LegInfo == null)
            {
                return  string.Empty;
            }
            string sep=" \\ ";
            // first suppresses the separator before the first leg. Legs named X and Y give "X \
            // Y", one leg gives just its name, and an empty LegInfo yields an empty string.
            bool first = true;
            foreach (DataModel.TradeCmd.CombLeg leg in cb.LegInfo)
            {
                if (!first)
                {
                    result += sep;
                }
                first = false;
                result +=Helper.ConvertAccountName(leg.FundAccount);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

    }
}
