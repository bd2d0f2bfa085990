// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Windows;
using System.Windows.Controls;

namespace HSUCF.WPF.Core
{
    public delegate void PluginOperEventHandler(PluginBase sender, PluginOperEventArgs e);

    public class PluginOperEventArgs : EventArgs
    {
    }

    /// <summary>A screen the shell hosts, docked or in a floating window.</summary>
    public class PluginBase : UserControl
    {
        public string PluginTitle { get; set; }

        /// <summary>Whether the shell wraps the plugin in a ScrollViewer.</summary>
        public bool IsAddScrollViewer { get; set; }

        public bool IsActivated { get; internal set; }

        public bool IsFloat { get; internal set; }

        public Window FloatWindow { get; internal set; }

        /// <summary>The dock item the shell placed this plugin in (a Dock.Layout.LayoutAnchorable when docked as a tab).</summary>
        public object LayoutContent { get; set; }

        public double FloatWindowWidth { get; set; } = double.NaN;

        public double FloatWindowHeight { get; set; } = double.NaN;

        public event RoutedEventHandler PluginOpened;
        public event RoutedEventHandler PluginClosed;
        public event RoutedEventHandler PluginFloated;
        public event EventHandler PluginActived;
        public event PluginOperEventHandler PluginClosing;
        public event EventHandler PluginLayoutSaved;

        protected internal virtual void OnPluginOpened(RoutedEventArgs e) => PluginOpened?.Invoke(this, e);

        protected internal virtual void OnPluginActived(EventArgs e)
        {
            IsActivated = true;
            PluginActived?.Invoke(this, e);
        }

        protected internal virtual void OnPluginClosing(PluginOperEventArgs e) => PluginClosing?.Invoke(this, e);

        protected internal virtual void OnPluginClosed(RoutedEventArgs e)
        {
            IsActivated = false;
            PluginClosed?.Invoke(this, e);
        }

        /// <summary>Raised when the shell saves its layout, so the plugin can save its own.</summary>
        protected internal virtual void OnPluginLayoutSaved(EventArgs e) => PluginLayoutSaved?.Invoke(this, e);

        protected internal virtual void OnPluginFloated(RoutedEventArgs e) => PluginFloated?.Invoke(this, e);
    }

    /// <summary>Moves a plugin between the dock and a floating window.</summary>
    public class PluginOper
    {
        public void ExecuteFloat(PluginBase plugin)
        {
            if (plugin.IsFloat)
                return;
            var window = new Window { Title = plugin.PluginTitle };
            if (!double.IsNaN(plugin.FloatWindowWidth))
                window.Width = plugin.FloatWindowWidth;
            if (!double.IsNaN(plugin.FloatWindowHeight))
                window.Height = plugin.FloatWindowHeight;
            if (plugin.Parent == null)
                window.Content = plugin;
            plugin.FloatWindow = window;
            plugin.IsFloat = true;
            window.Show();
            plugin.OnPluginFloated(new RoutedEventArgs());
        }

        public void ExecuteDock(PluginBase plugin)
        {
            if (!plugin.IsFloat)
                return;
            var window = plugin.FloatWindow;
            plugin.IsFloat = false;
            plugin.FloatWindow = null;
            if (window != null)
            {
                if (ReferenceEquals(window.Content, plugin))
                    window.Content = null;
                window.Close();
            }
        }
    }
}
