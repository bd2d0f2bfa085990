using System.Collections.Generic;

namespace Prironor.Common.Extend
{
    /// <summary>
    /// Reference counts by key (subscriptions shared by several callers).
    /// </summary>
    public class RefCounterMgr
    {
        private readonly Dictionary<string, int> counters = new Dictionary<string, int>();

        /// <summary>Adds one use; returns true when the key was already in use before.</summary>
        public bool Increment(string key)
        {
            lock (counters)
            {
                counters.TryGetValue(key, out int count);
                counters[key] = count + 1;
                return count > 0;
            }
        }

        /// <summary>Drops one use; returns true when no use is left (the caller may release).</summary>
        public bool Decrement(string key)
        {
            lock (counters)
            {
                if (!counters.TryGetValue(key, out int count) || count <= 1)
                {
                    counters.Remove(key);
                    return true;
                }
                counters[key] = count - 1;
                return false;
            }
        }

        public bool IsAlreadyUsed(string key)
        {
            lock (counters)
            {
                return counters.TryGetValue(key, out int count) && count > 0;
            }
        }
    }
}
