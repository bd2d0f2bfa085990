/*
 * Turns a monitor parameter's stored key into its display text by looking it up in the shared
 * StaticModel. The converter parameter chooses which lookup table is used.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using Prironor.Common.Utilities;
using Prironor.Common.Constants;
using Prironor.Plugin.RiskMonitor.Model;

namespace Prironor.Plugin.RiskMonitor.Convert
{
    public class MonitorParamConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // In both tables the key is the bound value's string form.
            if (parameter.ToString() == "MarketName")
                return MtObjectLocator.GetOrDefault<StaticModel>().MonitorDict[value.ToString()];
            else if (parameter.ToString() == "NumValue")//方向
                return MtObjectLocator.GetOrDefault<StaticModel>().CompareDirectionDict[value.ToString()];

            // Any other parameter passes the value through unchanged, so the binding shows the raw
            // value.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

}
