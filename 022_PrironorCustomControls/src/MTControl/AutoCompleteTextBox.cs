/*
 * A WPF text box that offers suggestions in a popup list below itself. Each text change asks
 * AutoCompleteSource.ItemsFor for the Provider's items and puts them into a ListBox that cannot
 * take focus, hosted in a Popup. It then sets SelectedItem to what AutoCompleteSource.FindExact
 * finds for the text. While the popup is open, keys are caught in the preview phase, so arrows,
 * Enter and Escape act on the list before the text box sees them. TakeItem writes the chosen
 * item's text back under the takingItem flag, so that write does not start a new search.
 */
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Prironor.CustomControls.MTControl
{
    /// <summary>
    /// A text box that offers the Provider's suggestions for the typed text in a list under it.
    /// Up/Down move in the list, Enter or a click takes the item (its text goes into the box and it
    /// becomes SelectedItem), Escape closes the list. Text that names an offered item exactly
    /// selects it; other text leaves SelectedItem empty.
    /// </summary>
    public class AutoCompleteTextBox : TextBox
    {
        public static readonly DependencyProperty ProviderProperty = DependencyProperty.Register(
            "Provider", typeof(ISuggestionProvider), typeof(AutoCompleteTextBox), new PropertyMetadata(null));

        /// <summary>
        /// Two-way by default, so a binding on SelectedItem receives the item picked or matched
        /// here without setting Mode.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            "SelectedItem", typeof(object), typeof(AutoCompleteTextBox),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty DisplayMemberPathProperty = DependencyProperty.Register(
            "DisplayMemberPath", typeof(string), typeof(AutoCompleteTextBox), new PropertyMetadata(null));

        /// <summary>Where the suggestions come from.</summary>
        public ISuggestionProvider Provider
        {
            get { return (ISuggestionProvider)GetValue(ProviderProperty); }
            set { SetValue(ProviderProperty, value); }
        }

        /// <summary>The item the text names, or null.</summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>The property of an item that is shown for it (the item itself when empty).</summary>
        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }

        /// <summary>
        /// Not focusable, so keyboard focus stays in the text box while the list is shown; its
        /// selection is moved from OnPreviewKeyDown instead.
        /// </summary>
        private readonly ListBox list;
        private readonly Popup popup;
        /// <summary>
        /// True only while TakeItem writes Text, so OnTextChanged skips the search that write would
        /// otherwise start.
        /// </summary>
        private bool takingItem;

        public AutoCompleteTextBox()
        {
            list = new ListBox { MaxHeight = 240, Focusable = false };
            list.PreviewMouseLeftButtonUp += List_PreviewMouseLeftButtonUp;
            // StaysOpen false lets a click outside the popup close it; Bottom placement puts the
            // list under this box.
            popup = new Popup
            {
                Child = list,
                PlacementTarget = this,
                Placement = PlacementMode.Bottom,
                StaysOpen = false,
            };
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (takingItem)
                return;
            IEnumerable items = AutoCompleteSource.ItemsFor(Text, Provider);
            // A null result becomes an empty list, so FindExact still gets a list and the popup
            // stays closed; copying to a List gives Count and ItemsSource one snapshot.
            var offered = items == null ? new System.Collections.Generic.List<object>() : items.Cast<object>().ToList();
            list.DisplayMemberPath = DisplayMemberPath;
            list.ItemsSource = offered;
            SelectedItem = AutoCompleteSource.FindExact(offered, Text, DisplayMemberPath);
            // The list is at least as wide as the box, and it opens only when something is offered
            // and the box has keyboard focus, so text set from code while unfocused does not pop
            // it up.
            popup.MinWidth = ActualWidth;
            popup.IsOpen = offered.Count > 0 && IsKeyboardFocusWithin;
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (popup.IsOpen)
            {
                switch (e.Key)
                {
                    case Key.Down:
                        // From no selection (index -1) Down goes to 0; at the last item it stays
                        // there, e.g. with 3 items index 2 stays 2.
                        list.SelectedIndex = System.Math.Min(list.SelectedIndex + 1, list.Items.Count - 1);
                        list.ScrollIntoView(list.SelectedItem);
                        e.Handled = true;
                        return;
                    case Key.Up:
                        // Up from index 0, or from -1, gives 0.
                        list.SelectedIndex = System.Math.Max(list.SelectedIndex - 1, 0);
                        list.ScrollIntoView(list.SelectedItem);
                        e.Handled = true;
                        return;
                    case Key.Enter:
                        if (list.SelectedItem != null)
                        {
                            TakeItem(list.SelectedItem);
                            e.Handled = true;
                            return;
                        }
                        // Enter with nothing highlighted falls through to the base handler, so the
                        // text box treats it as usual.
                        break;
                    case Key.Escape:
                        popup.IsOpen = false;
                        e.Handled = true;
                        return;
                }
            }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            // Losing focus to any other control closes the list.
            popup.IsOpen = false;
        }

        private void List_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The click may land on an element inside an item; ContainerFromElement walks up to
            // its ListBoxItem, and a click outside any item takes nothing.
            var container = ItemsControl.ContainerFromElement(list, e.OriginalSource as DependencyObject) as ListBoxItem;
            if (container != null)
                TakeItem(list.ItemContainerGenerator.ItemFromContainer(container));
        }

        private void TakeItem(object item)
        {
            // The flag is reset in finally, so an exception from a setter or handler cannot leave
            // later searches switched off.
            takingItem = true;
            try
            {
                SelectedItem = item;
                Text = AutoCompleteSource.TextOf(item, DisplayMemberPath);
                // Caret goes to the end so typing continues after the taken text.
                CaretIndex = Text.Length;
            }
            finally
            {
                takingItem = false;
            }
            popup.IsOpen = false;
        }
    }
}
