using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using Prironor.DataModel.Common;

namespace Prironor.Common.Public
{
    /// <summary>
    /// Session-wide state of the client: the trading day, the program version, the offset of
    /// the server clock and the shell's windows.
    /// </summary>
    public static class PBoxContext
    {
        // Created on first use, so the session state can be read where WPF is not loaded.
        private static Dictionary<ConstPluginID, Window> windows;
        private static readonly object windowsLock = new object();

        /// <summary>交易日 (yyyyMMdd); 0 until the first login sets it.</summary>
        public static int TradeDate { get; set; }

        /// <summary>客户端版本: the version of the program that was started.</summary>
        public static string AppVersion { get; set; } = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version.ToString();

        /// <summary>Server clock minus local clock, in ticks.</summary>
        public static long WebDiffTime { get; set; }

        public static Window MainWindow { get; set; }

        /// <summary>消息通知窗口 (added with AddWindow under ConstPluginID.OptionTrade_Notise).</summary>
        public static Window WinClientNotice
        {
            get { return GetWindow(ConstPluginID.OptionTrade_Notise); }
        }

        public static Window ConditianWnd { get; set; }

        /// <summary>The order windows 056 shows again, kept (AddWindow) under the ids that open them.</summary>
        public static Window GroupOrderWnd => GetWindow(ConstPluginID.PLUGIN_STRATEGY_GROUPORDER);
        public static Window OrderIceberg => GetWindow(ConstPluginID.PLUGIN_STRATEGY_ICEBERG);
        public static Window OrderBatch => GetWindow(ConstPluginID.PLUGIN_STRATEGY_BATCH);

        /// <summary>Raised when a screen asks the shell for the risk settings window.</summary>
        public static event Action RiskConfigWndRequested;

        /// <summary>Raised when a screen asks the shell for the login window of a business type.</summary>
        public static event Action<int> LoginWindowRequested;

        public static void ShowRiskConfigWnd()
        {
            RiskConfigWndRequested?.Invoke();
        }

        public static void ShowLoginWindow(int busiType)
        {
            LoginWindowRequested?.Invoke(busiType);
        }

        /// <summary>Keeps a shell window under its plugin id (a later one replaces it).</summary>
        public static void AddWindow(ConstPluginID id, Window window)
        {
            lock (windowsLock)
            {
                if (windows == null)
                    windows = new Dictionary<ConstPluginID, Window>();
                windows[id] = window;
            }
        }

        public static Window GetWindow(ConstPluginID id)
        {
            lock (windowsLock)
            {
                Window w;
                return windows != null && windows.TryGetValue(id, out w) ? w : null;
            }
        }
    }
}
