using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonDataInterfaceCenter;
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;
using Prironor.Business.Core.Services;
using Prironor.Common.Public;
using Prironor.DataModel.Combine;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Plugin.RiskMonitor.View;

namespace Prironor.Shell
{
    /// <summary>
    /// The main window: a menu of Config/Plugins.xml that publishes OpenPlugined(id), and the tabs the
    /// opened screens are hosted in.
    /// </summary>
    public class ShellWindow : HsWindow, IHandle<OpenPlugined>, IHandle<EntrustHq>
    {
        private static readonly Dictionary<int, string> GroupNames = new Dictionary<int, string>
        {
            { 1, "Account" }, { 2, "Trade" }, { 3, "Query" }, { 4, "Strategy" }, { 5, "Analysis" }, { 9, "System" },
        };

        private readonly PluginCatalog catalog;
        private readonly PluginHost host;
        /// <summary>One tab per screen: ids listing the same type (20010 and 20140, Trade Tools) open the same one.</summary>
        private readonly Dictionary<Type, PluginBase> opened = new Dictionary<Type, PluginBase>();

        public ShellWindow(PluginCatalog catalog)
        {
            this.catalog = catalog;
            Title = "Prironor";
            // The parts call the main window's DataContext by method name (054).
            DataContext = new ShellViewModel();
            var menu = new Menu();
            foreach (var group in catalog.Entries.GroupBy(e => e.Id / 10000))
            {
                var groupItem = new MenuItem { Header = GroupNames[group.Key] };
                foreach (PluginEntry entry in group)
                {
                    int id = entry.Id;
                    var item = new MenuItem { Header = entry.Title };
                    item.Click += (s, a) => UcfContext.EventAggregator.Publish(new OpenPlugined(id));
                    groupItem.Items.Add(item);
                }
                menu.Items.Add(groupItem);
            }
            var tabs = new TabControl();
            host = new PluginHost(tabs);
            var dock = new DockPanel();
            DockPanel.SetDock(menu, Dock.Top);
            dock.Children.Add(menu);
            dock.Children.Add(tabs);
            Content = dock;
            UcfContext.EventAggregator.Subscribe(this);
            // 025's T-quote settings button asks for the risk settings (055's, as its risk monitor shows them);
            // 054's Trade Tools asks for the stock login when its stock placeholder account is picked.
            PBoxContext.RiskConfigWndRequested += () => new MonitorParamConfigWin { Owner = this }.ShowDialog();
            PBoxContext.LoginWindowRequested += busiType => { if (busiType == (int)BusiType.BUSI_STOCK) new StockLoginOption { Owner = this }.Show(); };
            // The parts' dialogs take the trade main window as their owner (CommonFields.currentMainWindow).
            CommonFields.UpdateCurrentMainWindow(this);
        }

        /// <summary>Publishers may be off the UI thread: the screen is opened on it.</summary>
        public void MsgHandle(OpenPlugined value, string srcHandleID = null)
        {
            Dispatcher.BeginInvoke(new Action(() => Open(value.Id)));
        }

        /// <summary>
        /// A double-clicked quote (025's quote lists) brings the K-line screen forward, opening it if
        /// needed, before the screen takes the quote: both go through the dispatcher, the shell first,
        /// as it subscribed first. A screen opened here was not yet subscribed, so it is handed the quote.
        /// </summary>
        public void MsgHandle(EntrustHq value, string srcHandleID = null)
        {
            if (value.Type != EntrustHqType.DblClickQuote)
                return;
            Dispatcher.BeginInvoke(new Action(() => (Open((int)ConstPluginID.PLUGIN_TRADE_FILE_KLINE) as IHandle<EntrustHq>)?.MsgHandle(value)));
        }

        /// <summary>Opens the screen of the id; returns the tab's screen when it was created now, else null.</summary>
        private PluginBase Open(int id)
        {
            PluginEntry entry = catalog.Find(id);
            Type type = entry == null ? null : PluginCatalog.Resolve(entry);
            if (type == null)
            {
                MessageBox.Show(this, (entry == null ? id.ToString() : entry.Title) + ": not available");
                return null;
            }
            if (entry.IsWindow)
            {
                // A window the parts look up by its key (018 the notice window, 056 the order windows) is kept
                // there while it lives, and shown again when its id is opened again.
                ConstPluginID key = entry.Key == null ? 0 : (ConstPluginID)Enum.Parse(typeof(ConstPluginID), entry.Key);
                Window kept = entry.Key == null ? null : PBoxContext.GetWindow(key);
                if (kept != null)
                {
                    kept.Show();
                    kept.Activate();
                    return null;
                }
                // A panel (UserControl) listed as a window is shown in one, with the current account; so are the
                // account panels a window holds (40050's combine and split tabs).
                object screen = Activator.CreateInstance(type);
                var window = screen as Window ?? new Window { Title = entry.Title, Content = screen, SizeToContent = SizeToContent.WidthAndHeight };
                HandAccount(window);
                window.Owner = this;
                if (entry.Key != null)
                {
                    PBoxContext.AddWindow(key, window);
                    window.Closed += (s, a) => PBoxContext.AddWindow(key, null);
                }
                window.Show();
                return null;
            }
            PluginBase plugin;
            PluginBase created = null;
            if (!opened.TryGetValue(type, out plugin))
            {
                plugin = created = (PluginBase)Activator.CreateInstance(type);
                if (string.IsNullOrEmpty(plugin.PluginTitle))
                    plugin.PluginTitle = entry.Title;
                opened[type] = plugin;
            }
            host.Open(plugin);
            return created;
        }

        /// <summary>Hands the current account to the element and to each account panel (IUCPlugin) inside it.</summary>
        private static void HandAccount(object element)
        {
            (element as IUCPlugin)?.UserChange(ClientService.GetInstance().CurUserBase);
            if (element is DependencyObject node)
                foreach (object child in LogicalTreeHelper.GetChildren(node))
                    HandAccount(child);
        }
    }
}
