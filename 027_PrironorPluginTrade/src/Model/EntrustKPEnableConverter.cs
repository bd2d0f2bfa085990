/*
 * Decides whether a control is enabled from the instrument code in the first binding value, and
 * keeps the HsComboBox passed as the second value in step with that decision. When
 * BusinessUtility.HQIsKpEnable rejects the last quote, the combo box's selection is cleared and
 * false is returned; otherwise an empty selection is reset to the first item.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows;
using HSUCF.WPF.Controls;
using Prironor.Business.Core.Services;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.Model
{
    public class EntrustKPEnableConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Unresolved bindings leave the control enabled.
            if (values == null || values.Contains(DependencyProperty.UnsetValue))
            {
                return true;
            }
            if (values.Length == 2 && values[0] != null)
            {
                var _code = values[0].ToString();
                // The quote is looked up by code alone, with an empty exchange type.
                var hq = PublicDataService.GetInstance().GetLastHQ(_code, "");
                HsComboBox firstElem = values[1] as HsComboBox;
                // With no quote at all the check is skipped, so an unknown code counts as enabled
                // and the combo box still receives a default selection.
                if (hq != null && !BusinessUtility.HQIsKpEnable(hq))
                {
                    firstElem.SelectedIndex = -1;
                    return false;
                }
                else
                {
                    if (firstElem.SelectedIndex == -1)
                        firstElem.SelectedIndex = 0;
                }
            }
            return true;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
