// Stand-in for the IUV quote platform: not served by any package registry.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace IUV.Common.Datastructure
{
    /// <summary>A timer whose callback runs on a task queue.</summary>
    public interface ITaskTimer
    {
        /// <summary>Re-arms the timer: first run after dueTime ms, then every period ms (-1: once).</summary>
        void Change(int dueTime, int period);
    }

    /// <summary>
    /// Runs the actions given to it one at a time, in the order given, off the caller's thread. An action
    /// that throws is traced and the queue goes on with the next one.
    /// </summary>
    public class TaskQueue<T>
    {
        private readonly Queue<Action> pending = new Queue<Action>();
        private bool running;

        public void Call(Action<T> action, T param = default(T))
        {
            lock (pending)
            {
                pending.Enqueue(() => action(param));
                if (running)
                {
                    return;
                }

                running = true;
            }

            Task.Run(() => Drain());
        }

        /// <summary>A timer that queues callback(state) after dueTime ms, then every period ms (-1: once).</summary>
        public ITaskTimer CreateTimer(Action<T> callback, T state, int dueTime, int period)
        {
            return new QueueTimer(this, callback, state, dueTime, period);
        }

        private void Drain()
        {
            while (true)
            {
                Action next;
                lock (pending)
                {
                    if (pending.Count == 0)
                    {
                        running = false;
                        return;
                    }

                    next = pending.Dequeue();
                }

                try
                {
                    next();
                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.ToString());
                }
            }
        }

        private class QueueTimer : ITaskTimer
        {
            private readonly Timer timer;

            public QueueTimer(TaskQueue<T> queue, Action<T> callback, T state, int dueTime, int period)
            {
                timer = new Timer(_ => queue.Call(callback, state), null, dueTime, period);
            }

            public void Change(int dueTime, int period)
            {
                timer.Change(dueTime, period);
            }
        }
    }
}
