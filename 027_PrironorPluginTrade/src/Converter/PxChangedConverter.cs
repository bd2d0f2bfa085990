using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Prironor.Plugin.Trade.Converter
{
    /// <summary>
    /// Folds the bound prices (ClickPriceView: last, ask and bid) into one value that changes when
    /// any of them changes, so the view's CurPx callback runs on every price move.
    /// </summary>
    internal class PxChangedConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Contains(DependencyProperty.UnsetValue))
                return double.NaN;
            int hash = 17;
            foreach (object value in values)
            {
                hash = unchecked(hash * 31 + (value?.GetHashCode() ?? 0));
            }
            return (double)hash;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
