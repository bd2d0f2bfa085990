using System;
using Prironor.Common.Extend;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>SyncCmdManager calls TimeToLong on a DateTime; Prironor.Common's Util has it as a plain static.</summary>
    internal static class DateTimeExtend
    {
        public static long TimeToLong(this DateTime time)
        {
            return Util.TimeToLong(time);
        }
    }
}
