/*
 * Re-applies a Selector's SelectedValuePath whenever its ItemsSource changes: it clears the path
 * and then restores the same value. Assigning an unchanged value to a dependency property raises
 * no change, so clearing it first makes the selector reprocess the path against the new items.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using System.ComponentModel;

namespace SELLAFEN.Common
{
    public class SelectorValuePersistBehavior : Behavior<Selector>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(Selector)).
                AddValueChanged(AssociatedObject, SelectorValueChanged);
        }

        /// <summary>
        /// Removes the handler the descriptor holds, matching the registration in OnAttached.
        /// </summary>
        protected override void OnDetaching()
        {
            DependencyPropertyDescriptor.FromProperty(ItemsControl.ItemsSourceProperty, typeof(Selector)).
                RemoveValueChanged(AssociatedObject, SelectorValueChanged);
            base.OnDetaching();
        }

        void SelectorValueChanged(object sender, System.EventArgs e)
        {
            string val = AssociatedObject.SelectedValuePath;
            // Blanking the path first makes the next assignment a real property change.
            AssociatedObject.SelectedValuePath = "";
            AssociatedObject.SelectedValuePath = val;
        }
    }
}
