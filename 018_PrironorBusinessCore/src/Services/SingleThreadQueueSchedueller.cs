/*
 * Runs queued actions one at a time, in the order they were added, on a single background thread
 * that the constructor starts. StopSchedueller closes the queue and waits until every action
 * already added has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Threading;

namespace Prironor.Business.Core.Services
{
    public class SingleThreadQueueSchedueller
    {
        public SingleThreadQueueSchedueller()
        {
            _queue = new BlockingCollection<Action>();
            _thread = new Thread(WorkThread) { IsBackground = true, Name = "Single Thread Queue Schedueller" };
            _thread.Start();
        }

        public void StopSchedueller()
        {
            _queue.CompleteAdding();
            _thread.Join();
        }

        public void AddAction(Action action)
        {
            _queue.Add(action);
        }

        private void WorkThread()
        {
            foreach (var action in _queue.GetConsumingEnumerable())
            {
                // An exception from one action is discarded, so the loop keeps running the
                // remaining actions.
                try
                {
                    action();
                }
                catch { }
            }
        }

        private readonly BlockingCollection<Action> _queue;
        private readonly Thread _thread;
    }
}
