/*
 * Keeps a WPF Selector from being left with no selection. On attach, and again whenever its
 * ItemsSource or DataContext changes, it sets SelectedIndex to 0 if SelectedItem is null. It
 * learns of those changes through DependencyPropertyDescriptor value-changed handlers, so
 * OnDetaching must remove the same two handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.ComponentModel;

namespace SELLAFEN.Common
{
    public class AutoSelectFirstBehavior : Behavior<Selector>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            // Only an empty selection is replaced, so a selection that already exists when the
            // behavior attaches is kept.
            if (AssociatedObject.Items != null && AssociatedObject.SelectedItem == null)
            {
                AssociatedObject.SelectedIndex = 0;
            }

            // The descriptor keeps these handlers until they are removed, which is why OnDetaching
            // unregisters the same pair with the same handler methods.
            DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(Selector))
                                .AddValueChanged(AssociatedObject, AssociatedObject_ItemsSourceChanged);
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.DataContextProperty, typeof(Selector))
                                .AddValueChanged(AssociatedObject, AssociatedObject_DataContextChanged);
        }

        protected override void OnDetaching()
        {
            DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(Selector))
                                .RemoveValueChanged(AssociatedObject, AssociatedObject_ItemsSourceChanged);
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.DataContextProperty, typeof(Selector))
                                .RemoveValueChanged(AssociatedObject, AssociatedObject_DataContextChanged);
            base.OnDetaching();
        }

        /// <summary>
        /// 指定绑定数据源发生改变的事件
        /// </summary>
        private void AssociatedObject_ItemsSourceChanged(object sender, System.EventArgs e)
        {
            // A new items source can leave nothing selected, so the first item is picked; an
            // existing selection is left alone.
            if (AssociatedObject.SelectedItem == null)
            {
                AssociatedObject.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 绑定对象数据源变更事件
        /// </summary>
        private void AssociatedObject_DataContextChanged(object sender, System.EventArgs e)
        {
            // Same rule as for ItemsSource: only an empty selection is replaced by the first item
            // after the DataContext changes.
            if (AssociatedObject.SelectedItem == null)
            {
                AssociatedObject.SelectedIndex = 0;
            }
        }
    }
}
