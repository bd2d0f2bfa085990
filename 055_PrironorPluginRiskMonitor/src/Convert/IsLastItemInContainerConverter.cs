/*
 * Reports to a WPF multi-binding whether the container given as the first value is the last item
 * of the ItemsControl that owns it. A wrong type or missing value falls to the catch and gives
 * false.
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
    public class IsLastItemInContainerConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                DependencyObject item = (DependencyObject)values[0];
                // This is null when the object is not an item container generated by an
                // ItemsControl, so such elements are treated as not last.
                ItemsControl itemsControl = ItemsControl.ItemsControlFromItemContainer(item);
                if (itemsControl == null)
                    return false;

                // Compares the container's position with the final index. For example, with 4
                // items only the container at index 3 gives true.
                return (itemsControl.ItemContainerGenerator.IndexFromContainer(item) == itemsControl.Items.Count - 1);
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
