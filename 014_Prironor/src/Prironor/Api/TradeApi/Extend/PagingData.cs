/*
 * Runs reflection calls later on one background thread. A caller enqueues an owner object, a
 * MethodBase and its arguments, and the consumer thread invokes them one at a time in the order
 * they were added. The single instance is created by the static field initializer, whose private
 * constructor starts that thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Collections.Concurrent;
using System.Reflection;
using Prironor.Log;

namespace Prironor.Api.TradeApi.Extend
{
    public class PageParamInfo
    {
        public Object owner { get; set; }
        public MethodBase method { get; set; }
        public Object[] param { get; set; }
    };


    public class PagingData
    {
        
        static PagingData instance = new PagingData();
        public static PagingData GetInstance()
        {
            return instance;
        }

        private PagingData()
        {
            this.Queue = new BlockingCollection<PageParamInfo>();
            this.PagingThread = new Thread(SubsequentPaging);
            // As a background thread, the endless consuming loop does not keep the process alive
            // at exit.
            this.PagingThread.IsBackground = true;
            this.PagingThread.Start();
        }

        BlockingCollection<PageParamInfo> Queue;
        Thread PagingThread;
        
  
        /// <summary>
        /// 后续分页查询
        /// </summary>
        private void SubsequentPaging()
        {
            // Blocks while the queue is empty; the loop ends only after CompleteAdding has been
            // called and the remaining items are taken.
            foreach (var item in Queue.GetConsumingEnumerable())
            {
                if (item != null)
                {
                    try
                    {
                        item.method.Invoke(item.owner, item.param);
                    }
                    catch (Exception ex)
                    {
                        // A failing call is logged and does not stop the later queued calls.
                        NLogger.LogSysError(ex, "PagingData.SubsequentPaging");
                    }
                }
            }
        }

        /// <summary>
        /// Packs exactly two arguments, so the method must take two parameters; it runs later on
        /// the paging thread, not on the caller's thread.
        /// </summary>
        public void EnterQueue(Object owner,MethodBase method, Object para1, Object para2)
        {
            PageParamInfo pdata = new PageParamInfo();
            pdata.owner = owner;
            pdata.method = method;
            pdata.param = new object[] { para1, para2 };
            Queue.Add(pdata);
        }
        public void EnterQueue(PageParamInfo pdata)
        {
            Queue.Add(pdata);
        }

        ~PagingData()
        {
            Queue.CompleteAdding();
        }
    }

    
}
