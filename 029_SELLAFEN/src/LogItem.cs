/*
 * One log entry: when it was logged, its HSLogLevel and the message text, all freely settable.
 */
using System;
using System.Runtime.CompilerServices;
using HSUCF.Log;

namespace SELLAFEN
{
    public class LogItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LogItem()
        {
        }
        public DateTime LogTime { get; set; }
        public HSLogLevel LogLevel { get; set; }
        public string LogInfo { get; set; }
    }
}
