/*
 * Reports to a WPF multi-binding whether the ItemsControl that owns the container in the first
 * value holds two or more items. A container outside any ItemsControl, or input that cannot be
 * read, gives false.
 */
using System;
using System.Globalization;
using Prironor.Common.Utilities;
using System.Windows;
using Prironor.Common.Constants;
using System.Windows.Data;
using System.Windows.Controls;

namespace Prironor.Plugin.RiskMonitor.Convert
{
    public class IsMoreThanTwoConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                DependencyObject item = (DependencyObject)values[0];
                ItemsControl itemsControl = ItemsControl.ItemsControlFromItemContainer(item);
                if (itemsControl == null)
                    return false;

                // The count must be greater than one. A list of 2 gives true and a list of 1 gives
                // false.
                return (itemsControl.Items.Count > 1);
            }
            catch
            {
                return false;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
