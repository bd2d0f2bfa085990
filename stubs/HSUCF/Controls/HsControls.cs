// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace HSUCF.WPF.Controls
{
    public class HsWindow : Window { }

    public class HsButton : Button
    {
        public static readonly DependencyProperty IconDataProperty = DependencyProperty.Register(
            nameof(IconData), typeof(System.Windows.Media.Geometry), typeof(HsButton), new PropertyMetadata(null));

        /// <summary>The icon drawn on the button.</summary>
        public System.Windows.Media.Geometry IconData
        {
            get { return (System.Windows.Media.Geometry)GetValue(IconDataProperty); }
            set { SetValue(IconDataProperty, value); }
        }
    }

    public class HsIconButton : Button { }

    public class HsCheckBox : CheckBox { }

    public class HsRadioButton : RadioButton { }

    public class HsToggleButton : ToggleButton { }

    public class HsListBox : ListBox { }

    public class HsContextMenu : ContextMenu { }

    public class HsTabControl : TabControl { }

    public class HsDatePicker : DatePicker
    {
        /// <summary>The picked date (SelectedDate).</summary>
        public DateTime? Value
        {
            get { return SelectedDate; }
            set { SelectedDate = value; }
        }
    }

    public class HsTextBox : TextBox
    {
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register(
            nameof(CornerRadius), typeof(CornerRadius), typeof(HsTextBox), new PropertyMetadata(default(CornerRadius)));

        public static readonly DependencyProperty BorderShadowVisibilityProperty = DependencyProperty.Register(
            nameof(BorderShadowVisibility), typeof(bool), typeof(HsTextBox), new PropertyMetadata(true));

        /// <summary>When set to true the box selects all its text.</summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register(
            nameof(IsSelected), typeof(bool), typeof(HsTextBox),
            new PropertyMetadata(false, (d, e) => { if ((bool)e.NewValue) ((HsTextBox)d).SelectAll(); }));

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public bool BorderShadowVisibility
        {
            get { return (bool)GetValue(BorderShadowVisibilityProperty); }
            set { SetValue(BorderShadowVisibilityProperty, value); }
        }

        /// <summary>The label shown before the box.</summary>
        public static readonly DependencyProperty LabelContentProperty = DependencyProperty.Register(
            nameof(LabelContent), typeof(object), typeof(HsTextBox), new PropertyMetadata(null));

        public object LabelContent
        {
            get { return GetValue(LabelContentProperty); }
            set { SetValue(LabelContentProperty, value); }
        }
    }

    /// <summary>A busy indicator: a progress bar that runs without a known end.</summary>
    public class HsProgressRing : ProgressBar
    {
        public HsProgressRing()
        {
            IsIndeterminate = true;
        }
    }

    public delegate void HsCheckedEventHandle(object sender, HsCheckedEventArgs e);

    public class HsCheckedEventArgs : EventArgs
    {
        public HsCheckedEventArgs(object checkedItem, string addedKey)
        {
            CheckedItem = checkedItem;
            AddedKey = addedKey;
        }

        public object CheckedItem { get; }

        /// <summary>The text of the item checked (its DisplayMemberPath value), empty when the check was cleared.</summary>
        public string AddedKey { get; }
    }

    /// <summary>A combo box that reports the item the user settles on (Checked) and the edits in its text.</summary>
    public class HsComboBox : ComboBox
    {
        /// <summary>The item property shown in the box.</summary>
        public string DisplayColumnNames
        {
            get { return DisplayMemberPath; }
            set { DisplayMemberPath = value; }
        }

        /// <summary>The item property that identifies an item.</summary>
        public string Key
        {
            get { return SelectedValuePath; }
            set { SelectedValuePath = value; }
        }

        public event HsCheckedEventHandle Checked;

        public event TextChangedEventHandler TextChanged
        {
            add { AddHandler(TextBoxBase.TextChangedEvent, value); }
            remove { RemoveHandler(TextBoxBase.TextChangedEvent, value); }
        }

        /// <summary>The item the user settled on (the selected item).</summary>
        public object CheckedItem
        {
            get { return SelectedItem; }
            set { SelectedItem = value; }
        }

        /// <summary>The text shown in the box.</summary>
        public string InnerText => Text;

        /// <summary>Re-reads the items, e.g. after their display texts changed.</summary>
        public void NotifyRefreshItemSource()
        {
            object selected = SelectedItem;
            Items.Refresh();
            SelectedItem = selected;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            Checked?.Invoke(this, new HsCheckedEventArgs(SelectedItem, SelectedItem == null ? string.Empty : KeyOf(SelectedItem)));
        }

        private string KeyOf(object item)
        {
            if (string.IsNullOrEmpty(DisplayMemberPath))
                return item.ToString();
            object value = item.GetType().GetProperty(DisplayMemberPath)?.GetValue(item, null);
            return value?.ToString() ?? string.Empty;
        }
    }

    /// <summary>Raised when the user changes a column-header filter; Handled means the handler filtered the rows itself.</summary>
    public class HsDataGridCustomFilterEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    /// <summary>One value a column-header filter lets through.</summary>
    public class FilterCondition
    {
        public object Value { get; set; }
    }

    public class HsDataGrid : DataGrid
    {
        /// <summary>The column-header filters in force: property name to the values allowed.</summary>
        public Dictionary<string, List<FilterCondition>> FilterConditions { get; } = new Dictionary<string, List<FilterCondition>>();

        public event EventHandler<HsDataGridCustomFilterEventArgs> CustomHeaderFilter;

        protected virtual void OnCustomHeaderFilter(HsDataGridCustomFilterEventArgs e) => CustomHeaderFilter?.Invoke(this, e);

        /// <summary>The scroll viewer in the grid's template, or null before the template is applied.</summary>
        public ScrollViewer GetScrollViewer() => this.GetVisualChild<ScrollViewer>();

        /// <summary>The grid's ScrollViewer from its template (null before the template is applied).</summary>
        public ScrollViewer DataGridScrollViewer => GetTemplateChild("DG_ScrollViewer") as ScrollViewer;
    }
}
