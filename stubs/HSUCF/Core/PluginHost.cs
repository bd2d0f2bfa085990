// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using HSUCF.WPF.Core.Dock.Layout;

namespace HSUCF.WPF.Core
{
    /// <summary>The shell's dock: shows each plugin once, as a tab, and raises its open/active/close events.</summary>
    public class PluginHost
    {
        private readonly TabControl tabs;

        public PluginHost(TabControl tabs)
        {
            this.tabs = tabs;
            tabs.SelectionChanged += (s, e) =>
            {
                if (ReferenceEquals(e.OriginalSource, tabs))
                    UpdateSelection();
            };
        }

        /// <summary>Shows the plugin (or brings its tab forward when it is already open).</summary>
        public void Open(PluginBase plugin)
        {
            TabItem tab = tabs.Items.OfType<TabItem>().FirstOrDefault(t => t.Content == plugin);
            if (tab == null)
            {
                tab = new TabItem { Header = plugin.PluginTitle, Content = plugin };
                // The plugin's dock item: its IsSelected follows the tab selection (the K-line
                // and quote screens take published codes only while selected).
                plugin.LayoutContent = new LayoutAnchorable();
                tabs.Items.Add(tab);
                plugin.OnPluginOpened(new RoutedEventArgs());
            }
            tabs.SelectedItem = tab;
            UpdateSelection();
            plugin.OnPluginActived(EventArgs.Empty);
        }

        private void UpdateSelection()
        {
            foreach (TabItem item in tabs.Items.OfType<TabItem>())
            {
                if (item.Content is PluginBase plugin && plugin.LayoutContent is LayoutAnchorable anchorable)
                    anchorable.IsSelected = ReferenceEquals(item, tabs.SelectedItem);
            }
        }

        /// <summary>Closes the plugin's tab.</summary>
        public void Close(PluginBase plugin)
        {
            TabItem tab = tabs.Items.OfType<TabItem>().FirstOrDefault(t => t.Content == plugin);
            if (tab == null)
                return;
            plugin.OnPluginClosing(new PluginOperEventArgs());
            tabs.Items.Remove(tab);
            plugin.OnPluginClosed(new RoutedEventArgs());
        }
    }
}
