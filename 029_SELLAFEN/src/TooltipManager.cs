/*
 * Registers an attached DialogResult property. Setting it on a visible Window copies the value
 * into that window's DialogResult, so bindings can close a dialog.
 */
namespace SELLAFEN
{
    using System.Windows;


    internal static class TooltipManager
    {
        public static readonly DependencyProperty DialogResultProperty;
   
        public static void SetDialogResult(DependencyObject element, bool? value)
        {
            element.SetValue(DialogResultProperty, value);
        }

        public static bool? GetDialogResult(DependencyObject element)
        {
            return (bool?)element.GetValue(DialogResultProperty);
        }

        private static void OnDialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = d as Window;
            if (window != null)
            {
                // The value is copied only while the window is visible. On other elements, or on
                // hidden windows, it is just stored.
                if (window.IsVisible)
                {
                    window.DialogResult = (bool?)e.NewValue;                    
                }
            }
        }

        /// <summary>
        /// The static constructor registers the property with a change callback, before either
        /// accessor can use it.
        /// </summary>
        static TooltipManager()
        {
            DialogResultProperty = DependencyProperty.RegisterAttached("DialogResult", typeof(bool?),
                typeof(TooltipManager),
                new PropertyMetadata(new PropertyChangedCallback(OnDialogResultChanged)));
        }


    }
}
