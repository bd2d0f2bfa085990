/*
 * Whenever a Selector's ItemsSource is replaced, reassigns its SelectedValuePath so the control
 * runs its SelectedValuePath change handling against the new items. The watch uses
 * DependencyPropertyDescriptor and is removed on detach.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using SELLAFEN.Common.Themes;

namespace SELLAFEN.Common.Themes
{
    public class SELLAFENSelectorValuePersistBehavior : Behavior<Selector>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(Selector)).AddValueChanged(AssociatedObject, OnItemsSourceChanged);
        }

        protected override void OnDetaching()
        {
            DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(Selector)).RemoveValueChanged(AssociatedObject, OnItemsSourceChanged);
            base.OnDetaching();
        }

        private void OnItemsSourceChanged(object o, EventArgs s)
        {
            var tempValuePath = AssociatedObject.SelectedValuePath;
            // Assigning the same value again would not count as a property change, so the path is
            // cleared first to make the restore a real change.
            AssociatedObject.SelectedValuePath = "";
            AssociatedObject.SelectedValuePath = tempValuePath;
        }
    }
}
