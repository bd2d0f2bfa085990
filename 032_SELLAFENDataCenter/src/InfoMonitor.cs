/*
 * Base for monitors that refresh positions on a timer: InitFinished registers UpdateHold with
 * SELLAFENContext.Timer every six seconds, and Dispose expires that task.
 */
using System;
using IUV.Core;
using HSUCF.Log;
using Amib.Threading;

namespace SELLAFEN.DataCenter
{
    public abstract class InfoMonitor : Region
    {
        public IntervalTask IntervalTask { get; private set; }


        public virtual void UpdateHold()
        {
        }

        public void InitFinished()
        {
            if (IntervalTask == null)
            {
                // The check is repeated under a lock on this, so concurrent calls create only one
                // interval task.
                lock (this)
                {
                    if (IntervalTask == null)
                    {
                        IntervalTask = SELLAFENContext.Timer.AddIntervalAction(TimeSpan.FromSeconds(6.0), UpdateHold);
                    }
                }
            }
        }

        public void Dispose()
        {
            IntervalTask?.Expired();
        }
    }
}
