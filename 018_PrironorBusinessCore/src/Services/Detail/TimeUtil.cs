/*
 * Gives a millisecond timestamp counted from the Unix epoch using local clock time, plus two
 * millisecond span constants.
 */
using System;

namespace Prironor.Business.Core.Services.Detail
{
    public static class TimeUtil
    {
        public const int MaxTimeSpan = 15000;

        public const int MinTimeSpan = 300;

        public static long GetTimestamp()
        {
            return (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalMilliseconds;
        }
    }
}
