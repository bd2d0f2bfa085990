/*
 * Hands out sequential callback IDs and keeps a lock-guarded map from string IDs to delegates, so
 * a caller can register a callback under an ID and later fetch it when a reply arrives, once or
 * repeatedly. Both ID generators advance one shared counter under one lock, and the map has a lock
 * of its own. Dispose clears the map and drops both locks, so later calls fail on the null lock
 * objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prironor.Api.Ufx.Comm
{
    public class DelegateContainer : IDisposable
    {
        private Hashtable delegateTable;
        private object delegateTableLock;
        /// <summary>
        /// Wrap point for both ID generators; 0x7fff is 32767.
        /// </summary>
        private int maxDelegateID=0x7fff;
        private int delegateID;
        private object delegateIDLock;

        /// <summary>
        /// T2Delegate 序列ID（默认不表）
        /// </summary>
        public int MaxDelegateID
        {
            get
            {
                return maxDelegateID;
            }
            set
            {
                // A value below 0x400 (1024), or equal to int.MaxValue, is silently ignored and
                // the previous limit stays.
                if (value >= 0x400 && value < int.MaxValue)
                {
                    maxDelegateID = value;
                }
            }
        }


        public DelegateContainer()
        {
            // The counter starts at 10000, so the first call to either generator returns 10001.
            this.delegateID = 10000;
            this.delegateTable = new Hashtable(10);
            this.delegateTableLock = new object();
            this.delegateIDLock = new object();
        }


        public void Dispose()
        {
            if (this.delegateTable != null)
            {
                this.delegateTable.Clear();
                this.delegateTable = null;
            }

            if (this.delegateTableLock != null)
            {
                this.delegateTableLock = null;
            }

            if (this.delegateIDLock != null)
            {
                this.delegateIDLock = null;
            }
        }

        //生成 Delegate ID
        public string GetDelegateID()
        {
            string retValue;
            lock (this.delegateIDLock)
            {
                // Wraps only on exact equality. With the default limit, a counter at 32767 is
                // reset to 10000 and the call returns "10001".
                if (this.delegateID == this.MaxDelegateID)
                {
                    this.delegateID = 10000;
                }

                retValue = (++this.delegateID).ToString();
            }

            return retValue;
        }

        //生成 Delegate ID
        public int GetDlgID()
        {
            int retValue = 0;
            lock (this.delegateIDLock)
            {
                if (this.delegateID == this.MaxDelegateID)
                {
                    // Shares the counter with GetDelegateID but wraps to 0. After a wrap here the
                    // next value is 1, and string IDs continue from that low value too.
                    this.delegateID = 0;
                }

                retValue = ++this.delegateID;
            }

            return retValue;
        }


        /// <summary>
        /// 订阅
        /// </summary>
        /// <param name="delegateID"></param>
        /// <param name="callback"></param>
        public void AddOnReceivedCallbackHandler(string delegateID, Delegate callback)
        {
            lock (this.delegateTableLock)
            {
                // An empty or null ID, or a null callback, is ignored without error.
                if (!string.IsNullOrEmpty(delegateID) && callback != null)
                {
                    // A repeated ID overwrites the earlier callback instead of throwing, so the
                    // last registration wins.
                    if (!this.delegateTable.Contains(delegateID))
                    {
                        this.delegateTable.Add(delegateID, callback);
                    }
                    else
                    {
                        this.delegateTable[delegateID] = callback;
                    }
                }
            }
        }

        /// <summary>
        /// 获取隐射
        /// </summary>
        /// <param name="delegateID"></param>
        /// <param name="isEnd"></param>
        /// <returns></returns>
        public Delegate GetOnReceivedCallbackHandler(string delegateID, bool isEnd = true)
        {
            lock (this.delegateTableLock)
            {
                if (this.delegateTable.Contains(delegateID))
                {
                    Delegate retValue = this.delegateTable[delegateID] as Delegate;
                    // With isEnd true the entry is removed, so the lookup happens once. Pass false
                    // to keep the callback for further replies under the same ID.
                    if (isEnd)
                    {
                        this.delegateTable.Remove(delegateID);
                    }
                    return retValue;
                }

                // An unknown ID yields null, as does an ID already consumed by an earlier lookup
                // with isEnd true.
                return null;
            }
        }
    }
}
