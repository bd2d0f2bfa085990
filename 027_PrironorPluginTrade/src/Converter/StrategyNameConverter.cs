/*
 * One-way converter that shows the strategy (combination) name for a combination number taken from
 * ClientService's strategy list. Blank input or no match shows an empty string.
 */
using System;
using System.Linq;
using System.Windows.Data;

using Prironor.Business.Core.Services;

namespace Prironor.Plugin.Trade.Converter
{
    class StrategyNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var strategyNo = value as string;
            if (string.IsNullOrWhiteSpace(strategyNo))
                return string.Empty;
            // GetStrategyList may return null, and ?. turns that into no match; otherwise the
            // first entry whose CombiNo equals the input supplies CombiName.
            var strategy = ClientService.GetInstance().GetStrategyList()?.FirstOrDefault(x => x.CombiNo == strategyNo);
            if (strategy == null)
                return string.Empty;
            return strategy.CombiName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
