/*
 * Orders DateTime values earliest first, for use by sorts or sorted collections.
 */
namespace Scheduling
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    internal class DateTimeComparer : IComparer<DateTime>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(DateTime c, DateTime d)
        {
            // Equal dates fall through to 1, so Compare never returns 0.
            if (c < d)
            {
                return -1;
            }
            return 1;
        }
    }
}
