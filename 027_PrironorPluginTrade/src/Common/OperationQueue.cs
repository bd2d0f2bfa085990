/*
 * Runs queued callbacks and timers one at a time on thread-pool threads. Deadlines are timed
 * against the exchange clock that PublicDataService reports for the queue's exchange type. Call
 * overloads add one-shot items and CreateTimer adds reusable ones; all items live in one linked
 * list that also serves as the lock for all shared state. Each wake-up runs ThreadEntry, which
 * fires every item whose expire tick has passed. It then registers a single new wait timed to the
 * nearest remaining deadline, capped at one minute. Stop ends that cycle and drops all items, and
 * Dispose also releases the event.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

using Prironor.Business.Core.Services;

namespace Prironor.Plugin.Trade.Common
{
    /// <summary>
    /// 一个线程完成的操作队列，单次操作受线程执行顺序影响有较大延时
    /// </summary>
    [DebuggerNonUserCode]
    public class OperationQueue<T> : IDisposable
    {
        /// <summary>
        /// Exchange type passed to PublicDataService whenever the current exchange time is read;
        /// every deadline in the queue is measured on that clock.
        /// </summary>
        private string exchangeType = null;
        /// <summary>
        /// One queued entry, returned to callers as both a call handle and a timer handle. expire
        /// is an absolute tick count on the exchange clock, and Int64.MaxValue means dormant. For
        /// period, Int64.MinValue marks a one-shot item removed after it runs and a positive value
        /// is a repeat interval in ticks. Any other period leaves the item in the list but dormant
        /// after it fires.
        /// </summary>
        internal class ItemType : IOperationCall, IOperationTimer
        {
            public readonly OperationQueue<T> queue;
            public Int64 expire;
            public Int64 period;
            public OperationQueue<T>.OperationCallback callback;
            public T arg;

            private string exchangeType = null;

            public ItemType(OperationQueue<T> queue, string exchangeType)
                : base()
            {
                this.queue = queue;
                this.exchangeType = exchangeType;
            }

            /// <summary>
            /// Fills expire and period without locking or signalling, so it is called only on a new
            /// item before it is appended or inside Change. A negative dueTime makes the item
            /// dormant. A negative period becomes -1 and period 0 stays 0; both make the item
            /// dormant again after one firing.
            /// </summary>
            public void Set(int dueTime, int period)
            {
                if (dueTime < 0)
                {
                    this.expire = Int64.MaxValue;
                }
                else
                {
                    this.expire = PublicDataService.GetInstance().GetCurrentExchangeTime(exchangeType).AddMilliseconds(dueTime).Ticks;
                }

                if (period < 0)
                {
                    this.period = -1;
                }
                else
                {
                    // Milliseconds become ticks: 500 ms gives 5,000,000 ticks.
                    this.period = period * TimeSpan.TicksPerMillisecond;
                }
            }

            /// <summary>
            /// Reschedules under the queue lock. The worker is woken only when the new settings can
            /// make the item due, since a dormant item changes no wait time.
            /// </summary>
            public void Change(int dueTime, int period)
            {
                lock (this.queue.items)
                {
                    this.Set(dueTime, period);

                    if (dueTime >= 0 || period > 0)
                    {
                        this.queue.SetEvent();
                    }
                }
            }

            /// <summary>
            /// Schedules a single firing dueTime ms from now, but only if the item is dormant. A
            /// Notify made while a firing is already pending keeps the earlier deadline, so
            /// repeated notifications coalesce into one callback.
            /// </summary>
            public void Notify(int dueTime)
            {
                if (dueTime < 0)
                {
                    throw new ArgumentException("dueTime 不能小于0", "dueTime");
                }

                lock (this.queue.items)
                {
                    this.period = -1;

                    if (this.expire == Int64.MaxValue)
                    {
                        this.expire = PublicDataService.GetInstance().GetCurrentExchangeTime(exchangeType).AddMilliseconds(dueTime).Ticks;
                        this.queue.SetEvent();
                    }
                }
            }

            /// <summary>
            /// Cancels a pending Notify or timer firing but keeps the item in the list, so a later
            /// Notify, Change or Active can revive it.
            /// </summary>
            public void ResetNotify()
            {
                lock (this.queue.items)
                {
                    this.expire = Int64.MaxValue;
                    this.period = -1;
                }
            }

            /// <summary>
            /// Same effect as ResetNotify: the item stays queued but dormant until Active, Notify
            /// or Change.
            /// </summary>
            public void Pause()
            {
                lock (this.queue.items)
                {
                    this.expire = Int64.MaxValue;
                    this.period = -1;
                }
            }

            public void Active()
            {
                lock (this.queue.items)
                {
                    // expire 0 is earlier than any current time, so the next scan fires the item
                    // once and then leaves it dormant because period is -1.
                    this.expire = 0;
                    this.period = -1;
                }

                this.queue.SetEvent();
            }

            /// <summary>
            /// Unlinks the item so the worker does not fire it again; a callback already running is
            /// not interrupted.
            /// </summary>
            public void Cancel()
            {
                this.queue.RemoveTimer(this);
            }

            /// <summary>
            /// Disposing a handle only removes it from the queue, the same as Cancel; the queue
            /// keeps running.
            /// </summary>
            public void Dispose()
            {
                this.queue.RemoveTimer(this);
            }

            public override string ToString()
            {
                if (this.arg != null)
                {
                    return this.arg.ToString();
                }
                else
                {
                    // Without an argument the item is described by its deadline as a DateTime and
                    // by its callback method.
                    return new DateTime(this.expire).ToString() + " => " + this.callback.Method.ToString();
                }
            }
        }

        public delegate void OperationCallback(T arg);

        /// <summary>
        /// Pending items in insertion order. The list is also the lock object for every item and
        /// queue field, which is why ItemType methods lock on queue.items.
        /// </summary>
        private readonly LinkedList<ItemType> items = new LinkedList<ItemType>();
        private readonly object singleLoker = new object();

        /// <summary>
        /// Exposes the items list itself, so outside code locking on it blocks the worker and every
        /// scheduling call while it holds the lock.
        /// </summary>
        public object SyncRoot
        {
            get
            {
                return this.items;
            }
        }

        /// <summary>
        /// Auto-reset event that wakes the worker. Several Sets before the worker runs collapse
        /// into one full scan.
        /// </summary>
        private readonly AutoResetEvent workingEvent = new AutoResetEvent(false);

        /// <summary>
        /// Set once by Stop and checked under the lock by AppendItem and by the worker between
        /// items.
        /// </summary>
        private bool stopped = false;
        /// <summary>
        /// The registered wait currently pending; ThreadEntry replaces it each time it finishes and
        /// Stop unregisters it.
        /// </summary>
        private RegisteredWaitHandle currentWait;

        public OperationQueue(string exchangeType)
        {
            // executeOnlyOnce is true, so each registration invokes ThreadEntry once. This first
            // wait has no timeout and fires only when the event is set.
            this.currentWait = ThreadPool.RegisterWaitForSingleObject(this.workingEvent, ThreadEntry, null, Timeout.Infinite, true);
            this.exchangeType = exchangeType;
        }

        /// <summary>
        /// Queues callback to run once on the worker's next scan, with the default value of T as
        /// its argument.
        /// </summary>
        public IOperationCall Call(OperationQueue<T>.OperationCallback callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            OperationQueue<T>.ItemType item = new ItemType(this, exchangeType);

            item.expire = 0;
            // Int64.MinValue marks a one-shot item that the worker unlinks before invoking it.
            item.period = Int64.MinValue;
            item.callback = callback;

            this.AppendItem(item);

            return item;
        }

        public IOperationCall Call(OperationQueue<T>.OperationCallback callback, T state)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            OperationQueue<T>.ItemType item = new ItemType(this, exchangeType);
            item.expire = 0;
            item.period = Int64.MinValue;
            item.callback = callback;
            item.arg = state;

            this.AppendItem(item);

            return item;
        }

        /// <summary>
        /// dueTime is added to the exchange time at the moment of the call. A negative value gives
        /// a deadline already past, so the item runs on the next scan.
        /// </summary>
        public IOperationCall Call(OperationQueue<T>.OperationCallback callback, T state, int dueTime)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            OperationQueue<T>.ItemType item = new ItemType(this, exchangeType);
            item.expire = PublicDataService.GetInstance().GetCurrentExchangeTime(exchangeType).AddMilliseconds(dueTime).Ticks;
            item.period = Int64.MinValue;
            item.callback = callback;
            item.arg = state;

            this.AppendItem(item);

            return item;
        }

        /// <summary>
        /// expire is compared directly with exchange-clock ticks, so the DateTime must be expressed
        /// on that same clock.
        /// </summary>
        public IOperationCall Call(OperationQueue<T>.OperationCallback callback, T state, DateTime expire)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            OperationQueue<T>.ItemType item = new ItemType(this, exchangeType);

            item.expire = expire.Ticks;
            item.period = Int64.MinValue;
            item.callback = callback;
            item.arg = state;

            this.AppendItem(item);

            return item;
        }

        /// <summary>
        /// Creates a dormant timer that does nothing until Change, Notify or Active schedules it.
        /// It stays queued after each firing until Cancel, Dispose or RemoveTimer.
        /// </summary>
        public IOperationTimer CreateTimer(OperationQueue<T>.OperationCallback callback, T state)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }

            OperationQueue<T>.ItemType item = new ItemType(this, exchangeType);

            item.Set(-1, -1);
            item.callback = callback;
            item.arg = state;

            this.AppendItem(item);

            return item;
        }

        /// <summary>
        /// The timer first fires dueTime ms from now and then every period ms. A period of 0 or
        /// below makes it fire once and go dormant but stay queued, and a negative dueTime leaves
        /// it dormant from the start.
        /// </summary>
        public IOperationTimer CreateTimer(OperationQueue<T>.OperationCallback callback, T state, int dueTime, int period)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }
            OperationQueue<T>.ItemType item = new ItemType(this, exchangeType);

            item.Set(dueTime, period);
            item.callback = callback;
            item.arg = state;

            this.AppendItem(item);

            return item;
        }

        /// <summary>
        /// Returns false for handles not created by an OperationQueue&lt;T&gt; and for items not
        /// currently in this list.
        /// </summary>
        public bool RemoveTimer(IOperationTimer timer)
        {
            OperationQueue<T>.ItemType item = timer as OperationQueue<T>.ItemType;
            if (item == null)
            {
                return false;
            }

            lock (this.items)
            {
                return this.items.Remove(item);
            }
        }

        /// <summary>
        /// After Stop the item is dropped without error, so Call and CreateTimer still return a
        /// handle that never fires.
        /// </summary>
        private void AppendItem(OperationQueue<T>.ItemType item)
        {
            lock (this.items)
            {
                if (this.stopped)
                {
                    return;
                }

                this.items.AddLast(item);
            }

            // Signals outside the lock; the worker rescans the whole list whenever it wakes.
            this.SetEvent();
        }

        private void SetEvent()
        {
            workingEvent.Set();
        }

        /// <summary>
        /// Worker body, run by the thread pool when the event is set or the last computed timeout
        /// elapses. timeOut is not consulted because every wake-up does the same full scan.
        /// </summary>
        private void ThreadEntry(object state, bool timeOut)
        {
            int timeout;
            lock (this.items)
            {
                while (true)
                {
                    // Snapshot of now for this pass. It is refreshed after each callback, so later
                    // items are judged against the time after earlier callbacks ran.
                    Int64 curtime = PublicDataService.GetInstance().GetCurrentExchangeTime(exchangeType).Ticks;

                    LinkedListNode<ItemType> next;
                    // next is captured before the lock is released for a callback, because the
                    // list can change while it is open.
                    for (LinkedListNode<ItemType> node = this.items.First; node != null; node = next)
                    {
                        if (this.stopped)
                        {
                            return;
                        }

                        next = node.Next;

                        // A node unlinked while the lock was open has List and Next both null, so
                        // the pass stops there. Any items still due then give a zero wait below,
                        // and the outer loop scans again.
                        if (node.List == null)
                        {
                            continue;
                        }

                        ItemType item = node.Value;
                        // Items not yet due are left alone; dormant items never pass this test
                        // because their expire is Int64.MaxValue.
                        if (curtime < item.expire)
                        {
                            continue;
                        }

                        // One-shot items are unlinked before the callback, so a callback that
                        // throws is not run again.
                        if (item.period == Int64.MinValue)
                        {
                            this.items.Remove(node);
                        }
                        else if (item.period > 0)
                        {
                            // Advances to the first period boundary after now, so missed firings
                            // are skipped rather than run back to back. Example with period 300,
                            // expire 1000 and curtime 1700: (700 / 300 + 1) * 300 = 900, so expire
                            // becomes 1900.
                            item.expire += ((curtime - item.expire) / item.period + 1) * item.period;
                        }
                        else
                        {
                            // Period 0 or -1: the item fires this once and then waits dormant for
                            // the next Change, Notify or Active.
                            item.expire = Int64.MaxValue;
                        }

                        try
                        {
                            // The lock is released while the callback runs, so the callback and
                            // other threads can use the queue without blocking. The finally
                            // re-enters the lock before the list is touched again.
                            Monitor.Exit(this.items);

                            try
                            {
                                item.callback(item.arg);
                            }
                            catch (ThreadAbortException)
                            {
                                // A thread abort inside the callback is cancelled so the pool
                                // thread can finish the scan and register the next wait. Any other
                                // exception is discarded and the scan continues.
                                Thread.ResetAbort();
                            }
                            catch (Exception)
                            {
                            }
                        }
                        finally
                        {
                            curtime = PublicDataService.GetInstance().GetCurrentExchangeTime(exchangeType).Ticks;
                            Monitor.Enter(this.items);
                        }
                    }

                    // Stop may have run while a callback held the lock open; returning without
                    // registering a new wait ends the worker.
                    if (this.stopped)
                    {
                        return;   /// inactive
                    }

                    // Smallest remaining wait in ticks over all non-dormant items; items already
                    // due give zero or a negative value.
                    Int64 minWait = Int64.MaxValue;
                    for (LinkedListNode<ItemType> node = this.items.First; node != null; node = node.Next)
                    {
                        if (node.Value.expire == Int64.MaxValue)
                        {
                            continue;
                        }

                        Int64 wait = node.Value.expire - curtime;
                        if (wait < minWait)
                        {
                            minWait = wait;
                        }
                    }

                    /// [MSDN] If timeout is -1, the parameter is set to INFINITE, an infinite time-out interval.
                    if (minWait == Int64.MaxValue)
                    {
                        // Nothing is scheduled, so the next run happens only when the event is
                        // set.
                        timeout = Timeout.Infinite;
                    }
                    else
                    {
                        // Ticks become milliseconds clamped to 0..60000, so the worker wakes at
                        // least once a minute even for far deadlines. Example: 25,000,000 ticks
                        // give 2500 ms.
                        timeout = (int)Math.Max(0, Math.Min(minWait / TimeSpan.TicksPerMillisecond, 60 * 1000));

                        if (timeout <= 0)
                        {
                            // An item is already due, or less than a millisecond remains, so the
                            // loop scans again at once instead of registering a zero wait.
                            continue;
                        }

                        if (timeout > 60 * 1000)
                        {
                            timeout = 60 * 1000;
                        }
                    }

                    // Registered under the lock, so Stop always unregisters the current handle.
                    this.currentWait = ThreadPool.RegisterWaitForSingleObject(this.workingEvent, ThreadEntry, null, timeout, true);
                    break;
                }
            }
        }

        /// <summary>
        /// Drops every item, including timers whose handles callers still hold, but leaves the
        /// queue running for new items.
        /// </summary>
        public void Clear()
        {
            lock (this.items)
            {
                this.items.Clear();
            }
        }

        /// <summary>
        /// Only the first call changes anything; later calls return at once.
        /// </summary>
        public void Stop()
        {
            lock (this.items)
            {
                if (this.stopped)
                {
                    return;
                }

                this.stopped = true;

                // Unregistering the pending wait keeps it from invoking ThreadEntry again; a scan
                // already in progress sees stopped and returns.
                this.currentWait.Unregister(this.workingEvent);
                this.items.Clear();

                this.workingEvent.Set();
            }
        }

        /// <summary>
        /// Disposes the event only after Stop has unregistered the wait that uses it; both steps
        /// run under the same lock.
        /// </summary>
        public void Dispose()
        {
            lock (this.items)
            {
                this.Stop();

                this.workingEvent.Dispose();
            }
        }
    }
}
