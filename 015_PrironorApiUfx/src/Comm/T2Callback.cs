/*
 * Defines the event delegate types used by the connection layer and an SDK connection callback
 * that forwards register and close notifications to events. Heartbeat messages with function
 * number 620000 are turned into replies and sent back, and each one restarts a two-minute timer
 * whose expiry logs a warning and raises OnHeartCallEvents. Other business messages are copied
 * into a message obtained from Owner. If Owner has an asynchronous processor, the copy is queued
 * there; otherwise the wrapper goes to OnReceivedEvents and the copy is released.
 */
using hundsun.t2sdk;
using Prironor.Log;
using System;
using System.Timers;

namespace Prironor.Api.Ufx.Comm
{
    public delegate void OnRegisterEventHandler(object sender, EventArgs e);

    public delegate void OnCloseEventHandler(object sender, EventArgs e);

    public delegate void OnReceivedEventHandler(object sender, IT2ESBMessage esbmsg);

    public delegate void OnHeartCallEventHandler(object sender);

    internal delegate void OnMessageDoneDelegate(object sender, IT2ESBMessage esbmsg);

    public class T2Callback :CT2CallbackInterface
    {
        //@Override
        public override void OnConnect(CT2Connection lpConnection)
        {}

        //@Override
        public override void OnSafeConnect(CT2Connection lpConnection)
        {}

        //@Override
        public override void OnRegister(CT2Connection lpConnection)
        {
            if (OnRegisterEvents != null)
            {
                // Raised with a null sender and null arguments, so handlers cannot rely on either.
                OnRegisterEvents(null, null);
            }
        }

        //@Override
        public override void OnClose(CT2Connection lpConnection)
        {
            if (OnCloseEvents != null)
            {
                OnCloseEvents(null, null);
            }
        }

        public unsafe void OnReceived(CT2Connection lpConnection, int hSend, void* lpData, int nLength)
        { }

        //@Override
        public override unsafe void OnSent(CT2Connection lpConnection, int hSend, void* lpData, int nLength, int nQueuingData)
        { }

        //@Override
        public override void OnReceivedBiz(CT2Connection lpConnection, int hSend, String lppStr,
                CT2UnPacker lppUnPacker, int nResult)
        { }

        //@Override
        public override void OnReceivedBizEx(CT2Connection lpConnection, int hSend, CT2RespondData lpRetData, String lppStr,
                CT2UnPacker lppUnPacker, int nResult)
        { }

        //@Override
        public override void OnReceivedBizMsg(CT2Connection lpConnection, int hSend, CT2BizMessage lpMsg)
        {
            //Demo系统中的心跳功能函数号是620000：
            //收到620000函数号的数据包 ，需回复心跳响应包，也可调用t2vews.SendHeart(lpSession, nMsgNo)发送心跳响应包，
            //如果两分钟内没有收到心跳包，同样需要回复心跳响应
            if (lpMsg.GetFunction() == 620000)
            {
                // Created lazily on the first heartbeat and reused for all later ones.
                if (timer == null)
                {
                    this.timer = new Timer();
                    //回调方法
                    this.timer.Elapsed += (obj, e) => {
                        NLogger.LogSysWarn("心跳超时了" + DateTime.Now.ToLocalTime());
                        if (OnHeartCallEvents != null)
                        {
                            OnHeartCallEvents(this);
                        }
                    };
                    // 2 * 60 * 1000 gives 120000 ms, two minutes.
                    this.timer.Interval = 2 * 60 * 1000;//1s 1000；1m 1*1000*60
                    this.timer.Enabled = true;
                }

                // Stopping and restarting resets the countdown, so heartbeats every 60 s never let
                // it expire. After one expiry, System.Timers.Timer repeats by default, raising the
                // warning every two minutes until the next heartbeat.
                timer?.Stop();
                timer?.Start();

                try
                {
                    // Only T2Exception is caught and logged; any other exception leaves this
                    // callback.
                    lpMsg.ChangeReq2AnsMessage();
                    lpConnection.SendBizMsg(lpMsg, 0);
                }
                catch (T2Exception e)
                {
                    NLogger.LogSysError(e, "ChangeReq2AnsMessage");
                }

                // Heartbeats stop here and never reach the queue or OnReceivedEvents.
                return;
            }
            IT2ESBMessage esbmsg = new T2ESBMessage(lpMsg);
            // Owner must be set before any non-heartbeat message arrives, since it is dereferenced
            // here.
            IT2ESBMessage esbmsg1 = Owner.GetT2Esbmsg();//申请一条esbmsg信息，放入缓存队列
            esbmsg1.SetBuffer(esbmsg.GetBuffer());

            if (Owner.AsynProc != null)
            {
                //申请空间，自动管理缓存，调用GC收集垃圾
                Owner.AsynProc.PushMessage(esbmsg1);
                esbmsg.Dispose();
                return;
            }
            else if (OnReceivedEvents != null)
            {
                // The wrapper itself is passed on, with a null sender.
                OnReceivedEvents(null, esbmsg);
            }

            if (esbmsg1 != null)
            {
                // The copy was not queued on this path, so it goes back to Owner.
                Owner.ReleaseT2Esbmsg(esbmsg1);
            }
        }

        internal T2DataHandler Owner { get; set; }

        #region Fields ?????
        /// <summary>
        /// 回调函数注册事件 
        /// </summary>
        public event OnRegisterEventHandler OnRegisterEvents = null;

        /// <summary>
        /// 回调函数关闭事件 
        /// </summary>
        public event OnCloseEventHandler OnCloseEvents = null;

        /// <summary>
        /// 回调函数接收事件 
        /// </summary>
        public event OnReceivedEventHandler OnReceivedEvents = null;

        /// <summary>
        /// 心跳事件 
        /// </summary>
        public event OnHeartCallEventHandler OnHeartCallEvents = null;
        #endregion

        private Timer timer;
    }
}
