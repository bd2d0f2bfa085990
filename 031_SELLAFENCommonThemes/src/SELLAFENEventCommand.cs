using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SELLAFEN.Common.Themes
{
    /// <summary>
    /// Runs a view model's command when an element of the SELLAFEN screens' templates is loaded
    /// (Loaded) or when the user picks an item of a selector (SelectionChanged), after the
    /// selector's bindings have taken the new item.
    /// </summary>
    public static class SELLAFENEventCommand
    {
        public static readonly DependencyProperty LoadedProperty = DependencyProperty.RegisterAttached(
            "Loaded", typeof(ICommand), typeof(SELLAFENEventCommand), new PropertyMetadata(null, OnLoadedChanged));

        public static readonly DependencyProperty SelectionChangedProperty = DependencyProperty.RegisterAttached(
            "SelectionChanged", typeof(ICommand), typeof(SELLAFENEventCommand), new PropertyMetadata(null, OnSelectionChangedChanged));

        public static ICommand GetLoaded(DependencyObject d) => (ICommand)d.GetValue(LoadedProperty);

        public static void SetLoaded(DependencyObject d, ICommand value) => d.SetValue(LoadedProperty, value);

        public static ICommand GetSelectionChanged(DependencyObject d) => (ICommand)d.GetValue(SelectionChangedProperty);

        public static void SetSelectionChanged(DependencyObject d, ICommand value) => d.SetValue(SelectionChangedProperty, value);

        private static void OnLoadedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (FrameworkElement)d;
            element.Loaded -= RunLoaded;
            element.Loaded += RunLoaded;
        }

        private static void OnSelectionChangedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var selector = (Selector)d;
            selector.SelectionChanged -= RunSelectionChanged;
            selector.SelectionChanged += RunSelectionChanged;
        }

        private static void RunLoaded(object sender, RoutedEventArgs e)
        {
            GetLoaded((DependencyObject)sender)?.Execute(null);
        }

        private static void RunSelectionChanged(object sender, RoutedEventArgs e)
        {
            // Only the selector's own change runs the command, not one bubbling from an item inside it.
            if (e.OriginalSource == sender)
            {
                GetSelectionChanged((DependencyObject)sender)?.Execute(null);
            }
        }
    }
}
