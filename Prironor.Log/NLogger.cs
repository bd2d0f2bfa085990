/*
 * Appends timestamped log lines to daily text files, one series for system messages and one for
 * business messages. Every logging method funnels into Write with a kind (Sys or Busi), a level
 * tag, and either a detail string or an exception. Write builds the line and appends it to
 * LogDirectory/kind_yyyyMMdd.log under a shared lock. An IOException while writing is caught and
 * the line is dropped, so it never reaches the caller.
 */
using System;
using System.IO;
using System.Text;

namespace Prironor.Log
{
    /// <summary>
    /// The program's log: system messages (Sys) and business messages (Busi), one file a day each,
    /// under Log/ beside the program.
    /// </summary>
    public static class NLogger
    {
        /// <summary>
        /// Serialises appends from all threads of the process, so lines do not interleave and the
        /// directory check and append happen as one step.
        /// </summary>
        private static readonly object locker = new object();

        /// <summary>Folder the log files go to; the program's Log folder unless set.</summary>
        public static string LogDirectory { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");

        public static void LogSysError(string message, string detail = "") { Write("Sys", "ERROR", message, detail, null); }
        public static void LogSysError(Exception ex, string message = "") { Write("Sys", "ERROR", message, null, ex); }
        /// <summary>
        /// Writes the same line as the overload above; only the argument order differs.
        /// </summary>
        public static void LogSysError(string message, Exception ex) { Write("Sys", "ERROR", message, null, ex); }
        public static void LogSysFatal(string message, string detail = "") { Write("Sys", "FATAL", message, detail, null); }
        public static void LogSysFatal(Exception ex, string message = "") { Write("Sys", "FATAL", message, null, ex); }
        public static void LogSysInfo(string message, string detail = "") { Write("Sys", "INFO", message, detail, null); }
        public static void LogSysInfo(Exception ex, string message = "") { Write("Sys", "INFO", message, null, ex); }
        public static void LogSysWarn(string message, string detail = "") { Write("Sys", "WARN", message, detail, null); }
        public static void LogSysWarn(Exception ex, string message = "") { Write("Sys", "WARN", message, null, ex); }
        public static void LogSysDebug(string message, string detail = "") { Write("Sys", "DEBUG", message, detail, null); }
        public static void LogSysDebug(Exception ex, string message = "") { Write("Sys", "DEBUG", message, null, ex); }

        public static void LogBusiError(string message, string detail = "") { Write("Busi", "ERROR", message, detail, null); }
        public static void LogBusiError(Exception ex, string message = "") { Write("Busi", "ERROR", message, null, ex); }
        public static void LogBusiError(string message, Exception ex) { Write("Busi", "ERROR", message, null, ex); }
        public static void LogBusiInfo(string message, string detail = "") { Write("Busi", "INFO", message, detail, null); }
        public static void LogBusiBasic(string message, string detail = "") { Write("Busi", "BASIC", message, detail, null); }
        public static void LogBusiWarn(string message, string detail = "") { Write("Busi", "WARN", message, detail, null); }
        public static void LogBusiWarn(Exception ex, string message = "") { Write("Busi", "WARN", message, null, ex); }
        public static void LogBusiDebug(string message, string detail = "") { Write("Busi", "DEBUG", message, detail, null); }

        private static void Write(string kind, string level, string message, string detail, Exception ex)
        {
            StringBuilder line = new StringBuilder();
            // A line is the timestamp, the level in brackets and the message, then " | " and the
            // detail when one is given, such as "... [WARN] msg | detail"; an exception's ToString
            // follows on the next lines.
            line.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")).Append(" [").Append(level).Append("] ").Append(message);
            if (!string.IsNullOrEmpty(detail)) line.Append(" | ").Append(detail);
            if (ex != null) line.Append(Environment.NewLine).Append(ex);
            try
            {
                lock (locker)
                {
                    // CreateDirectory does nothing when the folder exists, and creates it again if
                    // it was deleted while the program runs.
                    Directory.CreateDirectory(LogDirectory);
                    // The file name takes the date at write time, so a new file starts each day;
                    // the line's timestamp was read earlier, so a line written just after midnight
                    // can carry the previous day's time.
                    File.AppendAllText(Path.Combine(LogDirectory, kind + "_" + DateTime.Now.ToString("yyyyMMdd") + ".log"), line.ToString() + Environment.NewLine);
                }
            }
            catch (IOException)
            {
            }
        }
    }
}
