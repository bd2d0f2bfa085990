/*
 * Builds the list of flag display texts offered for an exchange: six fixed entries, plus the
 * arbitrage close-today text when the exchange supports closing today. Each text is one that
 * OCFlagNameConverter.ConvertBack maps back to a flag char.
 */
namespace Prironor.Plugin.UserComb.Convert
{
    using Prironor.Common.Extend;
    using Prironor.Common.Utilities;
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// 开平状态列表转换器
    /// </summary>
    public class OCFlagNameListConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var exchangeCode = value as string;

            // A new collection is built on every call, so each binding update gets the current
            // resource strings for the current exchange.
            ObservableCollection<string> ocflagList = new ObservableCollection<string>();
            ocflagList.Add(ResourceUtility.LoadString("strAutoPriorityCloseToday"));
            ocflagList.Add(ResourceUtility.LoadString("strOpenPositions"));
            ocflagList.Add(ResourceUtility.LoadString("strClosePposition"));
            ocflagList.Add(ResourceUtility.LoadString("strAutoPriorityClose"));
            ocflagList.Add(ResourceUtility.LoadString("strAutoForbidCloseToday"));
            ocflagList.Add(ResourceUtility.LoadString("strAutoForbidClose"));
            if (exchangeCode.IsSupportCloseToday())
            {
                ocflagList.Add(ResourceUtility.LoadString("strArbCloseToday"));
            }

            return ocflagList;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
