// Stand-in for the HSUCF host framework: not served by any package registry.
using System;
using System.Diagnostics;
using System.IO;

namespace HSUCF.Log
{
    /// <summary>Log levels, least to most severe; the upper-case and long names are the same levels.</summary>
    public enum HSLogLevel
    {
        Trace = 0,
        Debug = 1,
        DEBUG = Debug,
        Info = 2,
        INFO = Info,
        Standard = Info,
        Trade = Info,
        Notify = Info,
        Warn = 3,
        Warning = Warn,
        Error = 4,
        ERROR = Error,
        Exception = Error,
        Fatal = 5,
        FATAL = Fatal
    }

    public enum HSLogType
    {
        Console,
        HsLogAsync
    }

    /// <summary>
    /// Writes log lines at or above the IO level: appended to a daily file once a log folder is
    /// set, and also to the console for the Console type (else to the trace output while no folder is set).
    /// </summary>
    public class HsLogger
    {
        private readonly HSLogType _type;
        private readonly object _sync = new object();
        private string _logDir;
        private HSLogLevel _ioLevel = HSLogLevel.Debug;
        private bool _echoToConsole;

        public HsLogger(HSLogType type)
        {
            _type = type;
        }

        public void SetLogDir(string logDir)
        {
            _logDir = logDir;
        }

        /// <param name="echoToConsole">also write each line to the console</param>
        public void SetIoLogLevel(HSLogLevel level, bool echoToConsole = false)
        {
            _ioLevel = level;
            _echoToConsole = echoToConsole;
        }

        public void LogDebug(string message, string location = null) => WriteLog(HSLogLevel.Debug, location, message);
        public void LogInfo(string message, string location = null) => WriteLog(HSLogLevel.Info, location, message);
        public void LogWarn(string message, string location = null) => WriteLog(HSLogLevel.Warn, location, message);
        public void LogError(string message, string location = null) => WriteLog(HSLogLevel.Error, location, message);

        public void LogException(Exception exception, string location = null, HSLogLevel level = HSLogLevel.Error)
            => WriteLog(level, location, exception?.ToString());

        public void WriteLog(HSLogLevel level, string location, string message)
        {
            if (level < _ioLevel)
                return;
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level,
                string.IsNullOrEmpty(location) ? "" : location + ": ", message);
            lock (_sync)
            {
                if (_type == HSLogType.Console || _echoToConsole)
                    Console.WriteLine(line);
                if (!string.IsNullOrEmpty(_logDir))
                {
                    Directory.CreateDirectory(_logDir);
                    File.AppendAllText(Path.Combine(_logDir, DateTime.Now.ToString("yyyyMMdd") + ".log"), line + Environment.NewLine);
                }
                else if (_type != HSLogType.Console)
                {
                    Trace.WriteLine(line);
                }
            }
        }
    }
}
