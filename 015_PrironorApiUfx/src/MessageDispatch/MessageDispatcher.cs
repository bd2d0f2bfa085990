/*
 * Runs one background thread that drains a queue of IT2ESBMessage items and hands each one to
 * subscribers. Producers call Enqueue from any thread: it adds the message under a shared lock and
 * sets an AutoResetEvent. The worker then wakes and takes messages one at a time until the queue
 * is empty, raising Received and then Dispatched for each. Start must be called once before any
 * message is handled, and Stop or Dispose ends the loop. When no Dispatched subscriber exists, the
 * worker disposes each message itself.
 */
using System;
using System.Threading;
using System.Collections.Generic;

using MessageDispatch.Handlers;
using Prironor.Api.Ufx;
using Prironor.Api.Ufx.Comm;
using Prironor.Log;

namespace MessageDispatch
{
    class MessageDispatcher : IDisposable
    {
        public event OnReceivedEventHandler Received;
        /// <summary>
        /// Subscribers get each message after Received has run and take over disposing it; with
        /// none subscribed, the worker disposes the message.
        /// </summary>
        public event EsbMessageHandler Dispatched;

        private bool isQuit;
        private int waitTimeout;
        private int mode;

        private string name;         //名称
        private Thread worker;         //线程
        private AutoResetEvent signal; //信号
        private Queue<IT2ESBMessage> queue; //即时请求队列
        private object syncRoot;         //临界区(锁定)

        public MessageDispatcher(string name)
        {
            this.syncRoot = new object();
            // -1 makes the worker wait on the signal with no time limit; a positive value lets
            // WaitOne return false after that many milliseconds, and the loop then just rechecks
            // isQuit.
            this.waitTimeout = -1;

            this.name = name;
            this.queue = new Queue<IT2ESBMessage>(10);
            this.worker = new Thread(new ThreadStart(this.Run));
            this.worker.IsBackground = true;
            // Created unsignaled; a Set made by Enqueue before Start stays pending, so messages
            // queued early are handled as soon as the thread runs.
            this.signal = new AutoResetEvent(false);


        }
        #region Destroy
        /// <summary>
        /// 析构资源
        /// </summary>
        public void Dispose()
        {
            if (this.worker != null)
            {
                // Stop calls signal.Set, so it has to run before the signal is disposed below.
                this.Stop();
                this.worker = null;
            }

            if (this.signal != null)
            {
                this.signal.Dispose();
                this.signal = null;
            }

            lock (this.syncRoot)
            {
                if (this.queue != null)
                {
                    this.queue.Clear();
                    this.queue = null;
                }
            }
        }
        #endregion
        #region 资源操作

        /// <summary>
        /// 启动线程
        /// </summary>
        public void Start()
        {
            // A Thread can be started only once; a second call throws.
            this.worker.Start();
        }
        /// <summary>
        /// 退出线程
        /// </summary>
        public void Stop()
        {
            this.isQuit = true;
            // Wakes the worker if it is blocked in WaitOne; after such a wake it returns at once,
            // so messages still queued are not handled.
            this.signal.Set();
        }

        public int WaitTimeout { get { return this.waitTimeout; } set { this.waitTimeout = value; } }

        public int Mode { get { return this.mode; } set { this.mode = value; } }

        /// <summary>
        /// 发送回调请求
        /// </summary>
        /// <param name="esbmsg">响应体</param>
        public int Enqueue(IT2ESBMessage esbmsg)
        {
            int count = this.queue.Count;
            if (esbmsg != null)
            {
                lock (this.syncRoot)
                {
                    this.queue.Enqueue(esbmsg);
                    count = this.queue.Count;
                }
                // Past 200 queued messages, for example on the 201st, this only logs; the message
                // stays queued and the count is still returned.
                if (count > 200)
                {
                    NLogger.LogSysInfo(
                        string.Format(@"吞吐量过高:{0},corrname={1},当前线程={2}", count, name ?? "", Thread.CurrentThread.ManagedThreadId),
                        GetType().Name);
                }
                // One Set per message, but the AutoResetEvent does not count them, so several Sets
                // may wake the worker only once; Run drains the whole queue per wake for that
                // reason.
                this.signal.Set();
            }
            return count;
        }
        private void Run()
        {
            while (!this.isQuit)
            {
                IT2ESBMessage esbmsg = null;
                int pendingCount = 0;
                if (this.signal.WaitOne(this.waitTimeout))
                {
                    if (this.isQuit)
                    {
                        return;
                    }
                    {
                        do
                        {
                            lock (this.syncRoot)
                            { //出队 esbmsg
                                // After Dispose the queue is null, so draining stops here.
                                if (this.queue == null)
                                {
                                    break;
                                }
                                pendingCount = this.queue.Count;
                                if (pendingCount > 0)
                                {
                                    esbmsg = this.queue.Dequeue();
                                    // This is the number left after this dequeue. For example,
                                    // with 3 queued, pendingCount becomes 2, and the loop repeats until it
                                    // is 0.
                                    pendingCount--;
                                }
                            }

                            if (esbmsg != null)
                            {
                                // 响应者: 接收响应数据
                                if (this.Received != null)
                                {
                                    // Exceptions from Received are logged rather than rethrown, so
                                    // one failing handler does not end the worker thread.
                                    try
                                    {
                                        this.Received(this, esbmsg);
                                    }
                                    catch (Exception ex)
                                    {
                                        NLogger.LogSysInfo(string.Format("Received 处理异常: {0}, corrname={1}", ex, name ?? ""),
                                            GetType().Name);
                                    }
                                }
                                if (this.Dispatched != null)
                                {
                                    this.Dispatched(this, esbmsg);
                                }
                                else if (esbmsg != null)
                                {
                                    esbmsg.Dispose();
                                }
                            }
                        } while (pendingCount > 0);
                    }
                }
            }
        }

        #endregion
    }
}
namespace MessageDispatch.Handlers
{
    /// <summary>
    /// Signature of the Dispatched event; sender is the dispatcher raising it.
    /// </summary>
    delegate void EsbMessageHandler(object sender, IT2ESBMessage esbmsg);

}
