// Stand-in for DevExpress WPF (grid, editors, bars, MVVM, themes): not served by the package registry here.
using System.Collections;
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A data control: the rows come from ItemsSource, SelectedItem is the current row.
    /// </summary>
    public abstract class DataControlBase : FrameworkElement
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(DataControlBase));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataControlBase),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
    }
}
