/*
 * Two-way converter between an entrust flag character and its name, with both directions delegated
 * to EntrustConverter. The bound value must unbox to char, and the edited value must be a string.
 */
using System;
using System.Windows.Data;
using Prironor.Business.Core;
using Prironor.Common.Utilities;
using Prironor.DataModel.Hq;
using Prironor.Business.Core.Services;
using Prironor.Common.Converters;

namespace Prironor.Plugin.Trade.UcExtend
{
    public class KpFlagConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return EntrustConverter.GetKp((char)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return EntrustConverter.GetKpFromName((string)value);
        }
    }
}
