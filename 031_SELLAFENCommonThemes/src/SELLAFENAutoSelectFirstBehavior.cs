/*
 * Gives a WPF Selector a first-item selection whenever it has none: once on attach, and again each
 * time ItemsSource or DataContext changes. Both changes are watched through
 * DependencyPropertyDescriptor.AddValueChanged, which keeps a strong reference to the handler.
 * OnDetaching must therefore remove each watch with the same handler to release the behavior.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using SELLAFEN.Common.Themes;

namespace SELLAFEN.Common.Themes
{
    /// <summary>
    /// 自动选中控件第一个项
    /// </summary>
    public class SELLAFENAutoSelectFirstBehavior : Behavior<Selector>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            // An existing selection is left as it is; only an unselected control is moved to index
            // 0.
            if ((AssociatedObject.Items != null) && AssociatedObject.SelectedItem == null)
            {
                AssociatedObject.SelectedIndex = 0;
            }

            DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(Selector)).AddValueChanged(AssociatedObject, OnItemsSourceOrDataContextChanged);
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.DataContextProperty, typeof(Selector)).AddValueChanged(AssociatedObject, OnItemsSourceOrDataContextChanged);
        }

        protected override void OnDetaching()
        {
            DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(Selector)).RemoveValueChanged(AssociatedObject, OnItemsSourceOrDataContextChanged);
            DependencyPropertyDescriptor.FromProperty(FrameworkElement.DataContextProperty, typeof(Selector)).RemoveValueChanged(AssociatedObject, OnItemsSourceOrDataContextChanged);
            base.OnDetaching();
        }

        private void OnItemsSourceOrDataContextChanged(object o, EventArgs s)
        {
            // A selection that survived the change is kept, so a choice already made isn't reset.
            if (AssociatedObject.SelectedItem == null)
            {
                AssociatedObject.SelectedIndex = 0;
            }
        }
    }
}
