// Stand-in for the SmartThreadPool library (Amib.Threading): not served by the package registry here.
using System.Collections.Generic;
using System.Threading;

namespace Amib.Threading
{
    public delegate void Action();
    public delegate void Action<T1, T2>(T1 arg1, T2 arg2);
    public delegate void Action<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3);
    public delegate void Action<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);

    public enum WorkItemPriority { Normal }

    public enum CallToPostExecute { Always }

    public class STPStartInfo
    {
        public string ThreadPoolName { get; set; }
        public CallToPostExecute CallToPostExecute { get; set; }
        public bool DisposeOfStateObjects { get; set; }
        public int IdleTimeout { get; set; }
        public int MaxWorkerThreads { get; set; }
        public int MinWorkerThreads { get; set; }
        public bool FillStateWithArgs { get; set; }
        public bool StartSuspended { get; set; }

        public void AsReadOnly() { }
    }

    /// <summary>Runs queued work items on the runtime's thread pool, at most MaxWorkerThreads at a time;
    /// items queued while the pool is suspended wait for Start.</summary>
    public class SmartThreadPool
    {
        private readonly object locker = new object();
        private readonly Queue<System.Action> pending = new Queue<System.Action>();
        private readonly int maxWorkers;
        private int running;
        private bool started;

        /// <summary>
        /// Only MaxWorkerThreads and StartSuspended are read; this stub runs work on the runtime's
        /// shared pool, not on threads of its own as SmartThreadPool does, so the other settings
        /// have no effect.
        /// </summary>
        public SmartThreadPool(STPStartInfo info)
        {
            maxWorkers = info.MaxWorkerThreads > 0 ? info.MaxWorkerThreads : 25;
            started = !info.StartSuspended;
        }

        public void Start()
        {
            lock (locker) started = true;
            Pump();
        }

        public void QueueWorkItem(Action action) { Enqueue(() => action()); }
        /// <summary>
        /// Priority is ignored here; SmartThreadPool runs higher-priority items first, while this
        /// stub runs them in queue order.
        /// </summary>
        public void QueueWorkItem(Action action, WorkItemPriority priority) { Enqueue(() => action()); }
        public void QueueWorkItem<T>(System.Action<T> action, T arg) { Enqueue(() => action(arg)); }
        public void QueueWorkItem<T1, T2>(Action<T1, T2> action, T1 arg1, T2 arg2) { Enqueue(() => action(arg1, arg2)); }
        public void QueueWorkItem<T1, T2, T3>(Action<T1, T2, T3> action, T1 arg1, T2 arg2, T3 arg3) { Enqueue(() => action(arg1, arg2, arg3)); }
        public void QueueWorkItem<T1, T2, T3, T4>(Action<T1, T2, T3, T4> action, T1 arg1, T2 arg2, T3 arg3, T4 arg4) { Enqueue(() => action(arg1, arg2, arg3, arg4)); }

        private void Enqueue(System.Action work)
        {
            lock (locker) pending.Enqueue(work);
            Pump();
        }

        private void Pump()
        {
            lock (locker)
            {
                while (started && running < maxWorkers && pending.Count > 0)
                {
                    System.Action work = pending.Dequeue();
                    running++;
                    ThreadPool.QueueUserWorkItem(_ =>
                    {
                        try { work(); }
                        finally
                        {
                            lock (locker) running--;
                            Pump();
                        }
                    });
                }
            }
        }
    }
}
