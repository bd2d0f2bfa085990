/*
 * Hands out rolling numeric IDs and keeps a lock-guarded table that maps an ID string to a
 * DelegateInfo, which pairs a callback with a parameter object. A caller takes an ID from
 * GetDelegateID and registers its handler under that ID with AddOnReceivedCallbackHandler. When a
 * reply for that ID arrives, the caller fetches the handler with GetOnReceivedCallbackHandler,
 * which by default also removes it. Dispose clears the table and sets it and both lock objects to
 * null.
 */
using System;
using System.Collections.Generic;
using Prironor.Log;
using System.Collections;
using Prironor.Api.TradeApi.Extend;


namespace  Prironor.Api.TradeApi.Extend
{
    public class DelegateContainer : IDisposable
    {
        private int maxDelegateID = 32767;
        private Hashtable delegateTable;
        private object delegateTableLock;

        public int MaxDelegateID
        {
            get
            {
                return this.maxDelegateID;
            }
            set
            {
                // Values below 1024, or equal to Int32.MaxValue, are ignored without error, so
                // setting 500 keeps the previous bound.
                if (value >= 1024 && value < Int32.MaxValue)
                {
                    this.maxDelegateID = value;
                }
            }
        }

        public DelegateContainer()
        {
            this.delegateID = 0;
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

        /// <summary>
        /// Last ID handed out, guarded by delegateIDLock and shared by GetDelegateID and GetDlgID,
        /// so calls to both methods draw from one sequence.
        /// </summary>
        private int delegateID;
        private object delegateIDLock;
        /// <summary>
        /// 获取委托的ID
        /// </summary>
        /// <returns>自动递增的委托ID</returns>
        public string GetDelegateID()
        {
            string DID;
            lock (this.delegateIDLock)
            {
                // Wrap case: with the default bound, the call after 32767 sets the counter to
                // 10000 and returns "10001".
                if (this.delegateID == this.MaxDelegateID)//如果是32767
                {
                    this.delegateID = 10000;
                }
                DID = (++this.delegateID).ToString();
            }
            return DID;
            
        }
        /// <summary>
        /// 获取委托的ID
        /// </summary>
        /// <returns>自动递增的委托ID</returns>
        public int GetDlgID()
        {
            int DID = 0;
            lock (this.delegateIDLock)
            {
                // This wrap restarts at 0, so after 32767 it returns 1; because the counter is
                // shared, a following GetDelegateID call would then return "2".
                if (this.delegateID == this.MaxDelegateID)//如果是32767
                {
                    this.delegateID = 0;
                }
                DID = ++this.delegateID;
            }
            return DID;

        }
        /// <summary>
        /// 添加委托句柄
        /// </summary>
        /// <param name="delegateID">委托代号</param>
        /// <param name="callback">返回数据委托</param>
        public void AddOnReceivedCallbackHandler(string delegateID, DelegateInfo callback)
        {
            lock (this.delegateTableLock)
            {
                // A null or empty ID or a null callback is dropped silently; an ID already present
                // is overwritten, so the latest registration wins.
                if (!string.IsNullOrEmpty(delegateID) && callback != null)
                {
                    if (!this.delegateTable.Contains(delegateID))
                    {
                        this.delegateTable.Add(
                            delegateID, callback);
                    }
                    else
                    {
                        this.delegateTable[delegateID] = callback;
                    }
                }
            }
        }

        /// <summary>
        /// 获取委托句柄，参数isEnd表示是否移除委托句柄
        /// </summary>
        /// <param name="delegateID">委托代号</param>
        /// <param name="isEnd">是否移除</param>
        /// <returns>收到的数据委托</returns>
        public DelegateInfo GetOnReceivedCallbackHandler(string delegateID, bool isEnd = true)
        {
            lock (this.delegateTableLock)
            {
                // Hashtable.Contains throws ArgumentNullException for a null key; an unknown ID
                // yields null.
                if (this.delegateTable.Contains(delegateID))
                {
                    DelegateInfo callback = this.delegateTable[delegateID] as DelegateInfo;

                                        // With the default isEnd = true the handler is taken out,
                                        // so a second lookup for the same ID returns null; passing
                                        // false leaves it registered.
                                        if (isEnd)
                                        {
                                            this.delegateTable.Remove(delegateID);
                                        }
                    return callback;
                }
                return null;
            }
        }
    }

    /// <summary>
    /// 委托信息
    /// </summary>
    public class DelegateInfo
    {
        /// <summary>
        /// 方法
        /// </summary>
        public Delegate callback { get; set; }
        /// <summary>
        /// 参数
        /// </summary>
        public object param { get; set; }

        public DelegateInfo(Delegate cb, object pm)
        {
            callback = cb;
            param   = pm;
        }
    }
}
