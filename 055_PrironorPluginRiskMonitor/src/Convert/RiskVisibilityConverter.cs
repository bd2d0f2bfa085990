/*
 * Shows an element when the bound value converts to true. Otherwise it collapses the element,
 * which also frees its layout space.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using Prironor.Common.Utilities;
using Prironor.Common.Constants;

namespace Prironor.Plugin.RiskMonitor.Convert
{
    public class RiskVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // System is written out because a bare Convert would resolve to this converter's own
            // method or namespace. A null value converts to false.
            if (System.Convert.ToBoolean(value))
                return Visibility.Visible;
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
