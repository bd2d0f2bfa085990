/*
 * A lock-guarded first-in first-out list of disposable items with an upper size. Consumers pop the
 * oldest item and may wait a bounded time for one to arrive. Push appends and signals an
 * auto-reset event when the list goes from empty to one item. Pop checks the list first and only
 * then waits on that event, so each signal releases at most one waiting consumer. Count is a
 * snapshot updated under the lock by the mutating calls.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace Prironor.Api.Ufx.Comm
{
  internal class T2Pool<T> where T : IDisposable
    {
        private object _monitor = new object();
        /// <summary>
        /// Auto-reset: a Set wakes one waiter, or stays signalled until the next WaitOne if nobody
        /// is waiting. A later Pop can therefore wake to a list that is already empty again.
        /// </summary>
        public AutoResetEvent _Event;

        private List<T> _ItemList;
        /// <summary>
        /// Capacity used when no size is given.
        /// </summary>
        private int _maxCount = 1000;
        public int Count { get; set; }

        public T2Pool()
        {
            this._ItemList = new List<T>();
            this._Event = new AutoResetEvent(false);
        }

        public T2Pool(int maxCount)
        {
            this._ItemList = new List<T>();
            this._Event = new AutoResetEvent(false);
            this._maxCount = maxCount;
        }

        /// <summary>
        /// 当前对象池中对象个数
        /// </summary>
        /// <returns></returns>
        public int GetCount()
        {
            int retValue;
            lock (this._monitor)
            {

                retValue = this._ItemList.Count;
            }
            return retValue;
        }

        /// <summary>
        /// 删除连接池前几个值
        /// </summary>
        /// <param name="count"></param>
        public void Remove(int count)
        {
            lock (this._monitor)
            {
                // Items are removed only if more than count remain, so with 3 items Remove(3) or
                // Remove(5) removes nothing. Removed items are not disposed.
                if (this._ItemList.Count > count)
                {
                    for (int i = 0; i < count; ++i)
                    {
                        this._ItemList.RemoveAt(0);
                    }
                }

                this.Count = this._ItemList.Count;
            }
        }

        /// <summary>
        /// 弹出一条数据
        /// </summary>
        /// <param name="timeOut"></param>
        /// <returns></returns>
        public T Pop(int timeOut)
        {
            lock (this._monitor)
            {
                if (this._ItemList.Count > 0)
                {
                    T retValue = this._ItemList[0];

                    this._ItemList.RemoveAt(0);

                    this.Count = this._ItemList.Count;
                    return retValue;
                }
            }

            // With an empty list, a zero or negative timeout returns default(T) at once.
            if (timeOut <= 0)
            {
                return default(T);
            }

            if (this._Event.WaitOne(timeOut, false))
            {
                lock (this._monitor)
                {
                    if (this._ItemList.Count > 0)
                    {
                        T obj = this._ItemList[0];

                        this._ItemList.RemoveAt(0);

                        this.Count = this._ItemList.Count;

                        return obj;
                    }
                }

               
                // The event fired but another consumer took the item first, so the call returns
                // default(T).
                this.Count = 0;
                return default(T);
            }

            return default(T);
        }


        public T Pop()
        {
            // Waits up to 100 milliseconds.
            return this.Pop(100);
        }


        public int Push(T item)
        {
            if (item == null)
            {
                return 0;
            }

            lock (this._monitor)
            {
                // At capacity the item is disposed here and -6 is returned, so the caller must not
                // use it afterwards.
                if (this._ItemList.Count >= this._maxCount)
                {
                    item.Dispose();
                    return -6;
                }
          
                // An item already in the list is not added twice, yet the call still returns 0.
                if (!this._ItemList.Contains(item))
                {
                    this._ItemList.Add(item);
                }

                // Signals only on the empty-to-one transition. While items are already queued,
                // consumers find them on their first check without waiting.
                if (this._ItemList.Count == 1)
                {
                    this._Event.Set();
                }

                this.Count = this._ItemList.Count;
                return 0;
            }

        }


        /// <summary>
        /// Returns -1 when the list was already empty and 0 otherwise. Cleared items are not
        /// disposed, and the event is not reset.
        /// </summary>
        public int Clear()
        {
            lock (this._monitor)
            {
                this.Count = 0;
                if(this._ItemList.Count == 0)
                {
                    return -1;
                }

                this._ItemList.Clear();
            }
            return 0;
        }


    }
}
