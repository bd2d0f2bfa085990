/*
 * Converts a grid mouse event into the grid's selected item for an event-to-command binding. Only
 * a left-button event inside a data row, and not inside a CheckEdit, produces a value; anything
 * else gives null. ProvideValue returns this instance, not the shared static one from the base
 * class.
 */
using System;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Grid;
using System.Windows.Input;
using System.Windows;

namespace SELLAFEN.Common
{
    public class EventArgsToDataRowConverter : InstanceMarkupExtension<EventArgsToDataRowConverter>, IEventArgsConverter
    {
        public object Convert(object sender, object args)
        {
            // args must be a MouseButtonEventArgs; otherwise the cast gives null and the member
            // accesses below throw.
            var mouseArgs = args as MouseButtonEventArgs;

            var sourceGridControl = mouseArgs.Source as GridControl;
            //由于表格的头也是当作数据表格链接的行，所以必须要用找到LineControl,也就是数据行的区域才是正确的行
            //这样可以防止列有哪个列头的时候不会产生双击响应事件
            RowControl rowControl = VisualHelper.FindVisualParent<RowControl>((mouseArgs.OriginalSource as DependencyObject));//实现了该泛型的该效果
            // Clicks inside a check box editor are excluded, so toggling a check box does not
            // count as a row action.
            if (VisualHelper.FindVisualParent<DevExpress.Xpf.Editors.CheckEdit>(mouseArgs.OriginalSource as DependencyObject) != null
                || rowControl == null || mouseArgs.ChangedButton != MouseButton.Left)
            {
                return null;
            }
            //选中的行
            var row = sourceGridControl.SelectedItem;
            // The result is the grid's SelectedItem, not a row looked up from the click position.
            return row;
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
