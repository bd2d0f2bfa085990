/*
 * Static logging front end: Logering sends each message to an asynchronous file logger by level
 * and, when UI updates are switched on, also puts it at the top of the Logs collection.
 * SetEnableLevels sets the UI flag and rebuilds the level list from configuration strings. Logs
 * has to be assigned before UI updates are switched on, because UIUpdate inserts into it.
 */
using HSUCF.Log;
using System;
using System.Collections.Generic;
using System.Windows;

// ReSharper disable InconsistentNaming

namespace SELLAFEN.CalculateModule
{
    using System.Collections.ObjectModel;

    public static class CMLog
    {
        private static List<HSLogLevel> logLevel = new List<HSLogLevel>();
        private static bool bEnableUIUpdate = false;

        private static HsLogger _logger = new HsLogger(HSLogType.HsLogAsync);

        public static Action<HSLogLevel, string, string> UIUpdating = null;

        static void UIUpdate(HSLogLevel level, string msg)
        {
            // Invoke runs the insert on the UI thread and blocks the caller until it finishes.
            // Inserting at index 0 keeps the newest entry first.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                CMLog.Logs.Insert(0, new LogItem() { LogTime = DateTime.Now, LogLevel = level, LogInfo = msg });
            }));
        }

        static CMLog()
        {
            // The static constructor runs before first use, so files go to a "Logs" folder under
            // the application base directory, with Debug as the IO level.
            _logger.SetLogDir(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Logs"));
            _logger.SetIoLogLevel(HSLogLevel.Debug);
        }

        public static void Logering(HSLogLevel level, string msg, string location = null)
        {
            // The location is always prefixed with "SELLAFEN"; a null location yields just
            // "SELLAFEN".
            location = "SELLAFEN" + location;
            // Info and any level without its own case are written through LogInfo.
            switch (level)
            {
                case HSLogLevel.Debug:
                    _logger.LogDebug(msg, location);
                    break;

                case HSLogLevel.Warn:
                    _logger.LogWarn(msg, location);
                    break;

                case HSLogLevel.Error:
                    _logger.LogError(msg, location);
                    break;

                default:
                    _logger.LogInfo(msg, location);
                    break;
            }
            // The file write above happens whether or not the UI flag is set.
            if (bEnableUIUpdate)
            {
                UIUpdate(level, msg);
            }
        }

/// <summary>
/// Config level
/// Warn, Default
/// Debug, Debug
/// </summary>
        public static void SetEnableLevels(string strLogLevel, string strEnableUIUpdate)
        {
            bool _b = false;
            // TryParse ignores case, so "True" enables updates. Null or any other text turns them
            // off.
            if (bool.TryParse(strEnableUIUpdate, out _b))
            {
                bEnableUIUpdate = _b;
            }
            else
            {
                bEnableUIUpdate = false;
            }

            logLevel = new List<HSLogLevel>() { HSLogLevel.Error, }; // Always Error
            if (string.IsNullOrWhiteSpace(strLogLevel))
            {
                return;
            }
            // Entries are trimmed and matched case-sensitively; unknown names are skipped and
            // repeats are added again. For example, " Warn, Debug ,foo" gives [Error, Warn,
            // Debug].
            var strLogLevelArry = strLogLevel.Trim().Split(',');
            foreach (var strLevel in strLogLevelArry)
            {
                switch (strLevel.Trim())
                {
                    case "Warn": logLevel.Add(HSLogLevel.Warn); break;
                    case "Info": logLevel.Add(HSLogLevel.Info); break;
                    case "Debug": logLevel.Add(HSLogLevel.Debug); break;
                    default:
                        break;
                }
            }
        }

        private static ObservableCollection<LogItem> _logs;
        public static ObservableCollection<LogItem> Logs
        {
            get { return _logs; }
            set
            {
                _logs = value;
            }
        }
    }
}
