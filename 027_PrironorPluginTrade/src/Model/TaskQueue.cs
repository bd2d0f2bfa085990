using System;
using System.Threading;
using System.Threading.Tasks;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// Runs queued calls one after another, in the order they were queued, off the caller's thread.
    /// </summary>
    public class TaskQueue<T>
    {
        private readonly object _lock = new object();
        private Task _tail = Task.CompletedTask;

        /// <summary>Queues a call that takes no argument of its own (it gets default(T)).</summary>
        public void Call(Action<T> action)
        {
            Call(action, default(T));
        }

        public void Call(Action<T> action, T arg)
        {
            lock (_lock)
            {
                _tail = _tail.ContinueWith(_ => action(arg), TaskScheduler.Default);
            }
        }
    }

    /// <summary>
    /// A timer whose callbacks run on its TaskQueue.
    /// </summary>
    public interface ITaskTimer
    {
        bool Change(int dueTime, int period);
    }

    public class TaskQueue : TaskQueue<object>
    {
        public ITaskTimer CreateTimer(Action<object> callback, object state, int dueTime, int period)
        {
            return new QueueTimer(this, callback, state, dueTime, period);
        }

        private class QueueTimer : ITaskTimer
        {
            private readonly Timer _timer;

            public QueueTimer(TaskQueue queue, Action<object> callback, object state, int dueTime, int period)
            {
                _timer = new Timer(s => queue.Call(callback, s), state, dueTime, period);
            }

            public bool Change(int dueTime, int period) => _timer.Change(dueTime, period);
        }
    }
}
