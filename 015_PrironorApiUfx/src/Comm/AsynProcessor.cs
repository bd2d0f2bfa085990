/*
 * Hands messages from producer threads to one background thread, which passes each one to
 * OnReceived in arrival order. PushMessage enqueues under qLock and signals an auto-reset event;
 * the worker wakes, drains the queue until it is empty, and after each callback either hands the
 * message to OnMessageDone or disposes it. Start must be called once after construction. Stop sets
 * a flag and signals the worker so it exits, and Dispose stops the worker, releases the event and
 * clears the queue.
 */
using Prironor.Log;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Prironor.Api.Ufx.Comm
{
    internal class AsynProcessor : IDisposable
    {
        /// <summary>
        /// Guards pendingMsgs between pushing threads, the worker thread and Dispose.
        /// </summary>
        private object qLock = new object();

        /// <summary>
        /// With -1, WaitOne blocks until signalled; a positive value makes the worker wake
        /// periodically and recheck IsStoped.
        /// </summary>
        private int timeout = -1;
        private Thread t;
        private string t2name;
        /// <summary>
        /// Auto-reset, so several pushes before the worker wakes collapse into one signal; the
        /// drain loop in DealMethod covers this.
        /// </summary>
        private AutoResetEvent doEvent;
        private Queue<IT2ESBMessage> pendingMsgs;
        public event OnReceivedEventHandler OnReceived = null;
        /// <summary>
        /// When set, it receives every processed message and the worker does not dispose it.
        /// </summary>
        public event OnMessageDoneDelegate OnMessageDone = null;
        private bool IsStoped { get; set; }
        public int Timeout { get { return timeout; } set { timeout = value; } }

        /// <summary>
        /// 设置连接T2所在的线程号
        /// 当应用程序有多个连接时，需考虑线程优先级情况
        /// 注意只能在线程启动前被设置
        /// </summary>
        public int ThreadIndex { get; set; }

        /// <summary>
        /// The thread is created here but runs only after Start.
        /// </summary>
        public AsynProcessor(string name)
        {
            //添加T2名称
            t2name = name;
            pendingMsgs = new Queue<IT2ESBMessage>(10);
            this.t = new Thread(new ThreadStart(DealMethod));//初始化
            // Background, so a thread still waiting does not keep the process alive.
            this.t.IsBackground = true;

            doEvent = new AutoResetEvent(false);
        }

        /// <summary>
        /// 异步处理者对象清理
        /// </summary>
        public void Dispose()
        {
            if (t != null)
            {
                // Stop has to run before the event is disposed, because it signals doEvent.
                Stop();
                t = null;
            }
            if (doEvent != null)
            {
                doEvent.Dispose();//Releases all resources used by the WaitHandle.
                doEvent = null;
            }
            lock (qLock)
            {
                if (pendingMsgs != null)
                {
                    pendingMsgs.Clear();
                    pendingMsgs = null;
                }
            }
        }

        /// <summary>
        ///[内部方法] 启动异步线程 
        /// </summary>
        public void Start()
        {
            // Thread.Start throws if it is called a second time, so call this once.
            this.t.Start();//执行线程
        }

        /// <summary>
        ///[内部方法] 线程停止 
        /// </summary>
        public void Stop()
        {
            //增加退出优化
            IsStoped = true;
            doEvent.Set();
        }

        /// <summary>
        /// 异步缓存队列推送，由OnReceived回调或发送队列进行调用，转异步处理
        /// </summary>
        /// <param name="msg">消息实体</param>
        /// <returns>返回剩余待处理消息大小</returns>
        public int PushMessage(IT2ESBMessage msg)
        {
            int pendingCount = pendingMsgs.Count;
            if (msg != null)
            {
                lock (qLock)
                {
                    pendingMsgs.Enqueue(msg);
                    pendingCount = pendingMsgs.Count;
                }
                // Logs on every push while the backlog exceeds 200, starting with the 201st queued
                // message.
                if (pendingCount > 200)
                {
                    NLogger.LogSysInfo(string.Format("Warning: 发现消息积压，积压数: {0}, 连接名:{1}, 当前线程{2}", pendingCount,
                        t2name == null ? "" : t2name, Thread.CurrentThread.ManagedThreadId), "");
                }
                doEvent.Set();//Signal the event to stop waiting
            }

            // For a null msg nothing is queued and the current count is returned.
            return pendingCount;
        }

        /// <summary>
        /// 异步缓存队列处理者，推送方法所在线程，通过回调/输出响应返回调用者
        /// </summary>
        private void DealMethod()
        {
            while (!IsStoped)
            {
                IT2ESBMessage msg = null;//消息对象
                int pendingCount = 0;
                if (doEvent.WaitOne(Timeout))//如果是true
                {
                    // Stop also signals the event, so a wake-up after Stop exits without
                    // processing what is still queued.
                    if (IsStoped)
                    {
                        return;//退出该函数
                    }
                    do
                    {
                        lock (qLock)
                        {
                            // Null after Dispose, which ends the drain.
                            if (pendingMsgs == null)
                            {
                                break;
                            }
                            pendingCount = pendingMsgs.Count;//获取队列的数量
                            if (pendingCount > 0)
                            {
                                msg = pendingMsgs.Dequeue();
                                // pendingCount now holds what remains, e.g. 3 queued gives 2, so
                                // the loop repeats until a dequeue leaves 0.
                                pendingCount--;
                            }
                        }
                        if (msg != null)
                        {
                            try
                            {
                                // Handler exceptions are logged, so one bad message does not end
                                // the worker thread.
                                OnReceived(this, msg);
                            }
                            catch (Exception ex)
                            {
                                NLogger.LogSysInfo(string.Format("OnReceived 处理异常: {0}, 连接名:{1}", ex,
                                    t2name == null ? "" : t2name), "");
                            }
                            //处置采用了Delegate机制
                            //一种是发送队列，一种是OnReceived，都需要处理
                            if (OnMessageDone != null)
                            {
                                // Ownership passes to OnMessageDone, and the message is not
                                // disposed here.
                                OnMessageDone(this, msg);
                            }
                            else if (msg != null)
                            {
                                msg.Dispose();
                            }
                        }

                    } while (pendingCount > 0);
                }
            }
        }
    }
}
