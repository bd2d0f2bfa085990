using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using HSUCF.WPF.Controls;

namespace Prironor.CustomControls.MTControl
{
    /// <summary>
    /// An editable combo box that offers contracts while the user types: its items are the
    /// Provider's suggestions for the text (the whole collection while the text is empty). Text that
    /// names an offered item exactly selects it. SelectionChanged reports the item the user settled on.
    /// </summary>
    public class MTAutoCompleteBox : HsComboBox
    {
        public static readonly DependencyProperty ProviderProperty = DependencyProperty.Register(
            "Provider", typeof(IComboSuggestionProvider), typeof(MTAutoCompleteBox), new PropertyMetadata(null));

        /// <summary>Where the offered items come from.</summary>
        public IComboSuggestionProvider Provider
        {
            get { return (IComboSuggestionProvider)GetValue(ProviderProperty); }
            set { SetValue(ProviderProperty, value); }
        }

        /// <summary>The item the user settled on (raised after the selection changed).</summary>
        public new event HsCheckedEventHandle SelectionChanged;

        /// <summary>The list that holds the offered items.</summary>
        public Selector ItemsSelector
        {
            get { return this; }
        }

        private bool updatingItems;

        public MTAutoCompleteBox()
        {
            IsEditable = true;
            IsTextSearchEnabled = false;
            StaysOpenOnEdit = true;
            TextChanged += MTAutoCompleteBox_TextChanged;
        }

        protected override void OnDropDownOpened(System.EventArgs e)
        {
            // Opened with nothing chosen: offer what fits the text (all items for empty text).
            if (SelectedItem == null)
                ShowItemsFor(Text);
            base.OnDropDownOpened(e);
        }

        private void MTAutoCompleteBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (updatingItems)
                return;
            // Text written by choosing an item is not a new search.
            if (SelectedItem != null && AutoCompleteSource.TextOf(SelectedItem, DisplayMemberPath) == Text)
                return;
            ShowItemsFor(Text);
            if (IsKeyboardFocusWithin)
                IsDropDownOpen = HasItems;
        }

        private void ShowItemsFor(string text)
        {
            IEnumerable items = AutoCompleteSource.ItemsFor(text, Provider);
            if (items == null)
                return;
            var list = items.Cast<object>().ToList();
            object exact = AutoCompleteSource.FindExact(list, text, DisplayMemberPath);

            var editor = GetTemplateChild("PART_EditableTextBox") as TextBox;
            int caret = editor?.CaretIndex ?? 0;
            updatingItems = true;
            try
            {
                ItemsSource = list;
                if (exact != null)
                {
                    // The box then shows the item's own text.
                    SelectedItem = exact;
                }
                else
                {
                    // Replacing the items may clear the text; the typed text is put back.
                    if (Text != text)
                        Text = text;
                    if (editor != null)
                        editor.CaretIndex = System.Math.Min(caret, editor.Text.Length);
                }
            }
            finally
            {
                updatingItems = false;
            }
            if (exact != null)
                RaiseSelectionChanged();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (!updatingItems)
                RaiseSelectionChanged();
        }

        private void RaiseSelectionChanged()
        {
            object item = SelectedItem;
            SelectionChanged?.Invoke(this, new HsCheckedEventArgs(item, item == null ? string.Empty : AutoCompleteSource.TextOf(item, DisplayMemberPath)));
        }
    }
}
