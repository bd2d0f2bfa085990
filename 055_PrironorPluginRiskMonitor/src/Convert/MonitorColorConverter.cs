using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;
using Prironor.Common.Utilities;
using Prironor.Common.Constants;
using Prironor.Plugin.RiskMonitor.Model;

namespace Prironor.Plugin.RiskMonitor.Convert
{
    /// <summary>
    /// Picks the alert colour for a monitor parameter row; White is the neutral colour.
    /// A cell binds the rule with its AlertState and AlertColor after it, so that it is asked again when they change.
    /// </summary>
    public class MonitorColorConverter : IValueConverter, IMultiValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var monitorParam = value as MonitorParamModel;
            if (monitorParam != null)
            {
                if (monitorParam.AlertState)
                {
                    // The row's own AlertColor is used only while the alert is active.
                    return monitorParam.AlertColor;
                }
                else
                {
                    return Brushes.White;
                }
            }
            
            // Values that are not MonitorParamModel, including null, also get White.
            return Brushes.White;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return Convert(values[0], targetType, parameter, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
