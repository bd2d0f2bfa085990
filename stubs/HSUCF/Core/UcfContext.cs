// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Diagnostics;

namespace HSUCF.Core
{
    /// <summary>The host's log entry points.</summary>
    public class UcfContext
    {
        public static void LogDebug(string message, string source = null) => Write("DEBUG", message, source);
        public static void LogInfo(string message, string source = null) => Write("INFO", message, source);
        public static void LogWarn(string message, string source = null) => Write("WARN", message, source);
        public static void LogError(string message, string source = null) => Write("ERROR", message, source);
        public static void LogException(Exception exception, string source = null) => Write("ERROR", exception?.ToString(), source);

        private static void Write(string level, string message, string source)
        {
            Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level,
                source == null ? "" : source + ": ", message));
        }
    }
}

namespace HSUCF.WPF.Core
{
    /// <summary>The host context: message bus, plugin operations and the log.</summary>
    public class UcfContext : HSUCF.Core.UcfContext
    {
        public static IEventAggregator EventAggregator { get; set; } = new EventAggregator();

        public static PluginOper PluginOper { get; set; } = new PluginOper();
    }
}
