using System;
using System.Collections.Generic;

namespace SELLAFEN
{
    /// <summary>
    /// Stop returns the set of timeouts that were pending.
    /// </summary>
    public interface ITimer
    {
        /// <summary>
        /// 创建一个一次性超时
        /// </summary>
        Timeout NewTimeout(TimerTask task, TimeSpan span);

        /// <summary>
        /// 停止所有超时
        /// </summary>
        ISet<Timeout> Stop();
    }
}
