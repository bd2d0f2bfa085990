// Stand-in for the HSUCF host framework: not served by any package registry.
using System.Windows;

namespace HSUCF.WPF.Controls
{
    public enum MessageTypes
    {
        Info,
        Success,
        Warning,
        Error
    }

    /// <summary>The host's short notice; shown as a WPF message box with the icon of its type.</summary>
    public static class HsMessage
    {
        public static void Show(string message, MessageTypes type = MessageTypes.Info)
            => Show(null, message, type);

        public static void Show(Window owner, string message, MessageTypes type = MessageTypes.Info, string caption = null,
            WindowStartupLocation startupLocation = WindowStartupLocation.CenterOwner)
        {
            HsMessageBox.Show(owner, message, caption ?? string.Empty, MessageBoxButton.OK, IconOf(type));
        }

        private static MessageBoxImage IconOf(MessageTypes type)
        {
            switch (type)
            {
                case MessageTypes.Warning: return MessageBoxImage.Warning;
                case MessageTypes.Error: return MessageBoxImage.Error;
                default: return MessageBoxImage.Information;
            }
        }
    }
}
