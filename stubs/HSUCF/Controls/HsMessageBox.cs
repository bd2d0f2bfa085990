// Stand-in for the HSUCF host framework: not served by any package registry.
using System.Windows;

namespace HSUCF.WPF.Controls
{
    /// <summary>The host's message box; shows the WPF message box.</summary>
    public static class HsMessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
            => MessageBox.Show(messageBoxText);

        public static MessageBoxResult Show(string messageBoxText, string caption)
            => MessageBox.Show(messageBoxText, caption);

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
            => MessageBox.Show(messageBoxText, caption, button);

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
            => MessageBox.Show(messageBoxText, caption, button, icon);

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
            => MessageBox.Show(messageBoxText, caption, button, icon, defaultResult);

        public static MessageBoxResult Show(Window owner, string messageBoxText)
            => owner == null ? MessageBox.Show(messageBoxText) : MessageBox.Show(owner, messageBoxText);

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption)
            => owner == null ? MessageBox.Show(messageBoxText, caption) : MessageBox.Show(owner, messageBoxText, caption);

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button)
            => owner == null ? MessageBox.Show(messageBoxText, caption, button) : MessageBox.Show(owner, messageBoxText, caption, button);

        /// <param name="topmost">shows the box above every window</param>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, bool topmost)
            => topmost
                ? MessageBox.Show(messageBoxText, caption, button, MessageBoxImage.None, MessageBoxResult.None, MessageBoxOptions.DefaultDesktopOnly)
                : Show(owner, messageBoxText, caption, button);

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
            => owner == null ? MessageBox.Show(messageBoxText, caption, button, icon) : MessageBox.Show(owner, messageBoxText, caption, button, icon);

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
            => owner == null ? MessageBox.Show(messageBoxText, caption, button, icon, defaultResult) : MessageBox.Show(owner, messageBoxText, caption, button, icon, defaultResult);
    }
}
