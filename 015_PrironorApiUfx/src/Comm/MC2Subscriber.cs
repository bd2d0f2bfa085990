/*
 * Adapts a native subscriber object to managed subscribe and cancel calls, and re-raises the
 * callback object's publish and tick events as its own OnPublished and OnTicked events. The
 * constructor hooks the callback events at once, but SetSubscribe must supply the native
 * subscriber before Subscribe or CancelSubscribe is called. IsTicked starts true, is cleared when
 * a subscriber is attached, and is set again when a tick arrives while a listener is present.
 */
using Prironor.Log;
using System;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// mcinterface 订阅接口
    /// </summary>
    public class MC2Subscriber : IMC2Subscriber
    {

        /// <summary>
        /// 订阅回调代理
        /// </summary>
        public T2SubCallback SubCallback;
      

        /// <summary>
        ///订阅对象名
        /// </summary>
        public string Name { get; set; }
        public bool IsTicked { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name"></param>
        /// <param name="cb"></param>
        public MC2Subscriber(string name, T2SubCallback cb)
        {
            // Stays true until SetSubscribe attaches a native subscriber.
            IsTicked = true;
            this.Name = name;
            this.SubCallback = cb;
            Init();
        }

        hundsun.mcapi.CT2SubscribeInterface lpSuber = null;
        public void SetSubscribe(hundsun.mcapi.CT2SubscribeInterface lpsub)
        {
            lpSuber = lpsub;
            IsTicked = false;
        }

        public void CancelSubscribe(string topicName)
        {
            // Cancels by topic name, passing a newly created filter object with nothing set on it.
            lpSuber.CancelSubscribeTopicEx(topicName, new hundsun.mcapi.CT2FilterInterface());
        }
        /// <summary>
        /// 取消订阅
        /// </summary>
        /// <param name="subscribeID"></param>
        public int CancelSubscribe(int subscribeID)
        {
            return lpSuber.CancelSubscribeTopic(subscribeID);
        }

        public event OnReceivedPubMsgEventHandler OnPublished;
        public event OnRecvTickMsgEventHandler OnTicked;

       
        /// <summary>
        /// The timeout is cast from uint to int for the native call, so a value above int.MaxValue
        /// turns negative; 3000000000 becomes -1294967296.
        /// </summary>
        public int Subscribe(IMC2SubscribeParameter subscribeParam, uint timeout = 10000)
        {
            hundsun.mcapi.CT2SubscribeParamInterface mgrSubPara = subscribeParam.Suber;

            hundsun.t2sdk.CT2UnPacker bizUnPack = null;
            
            int ret = lpSuber.SubscribeTopicEx(mgrSubPara, (int)timeout, out bizUnPack, null);

            // The server's reply packet is not used here, so it is disposed at once.
            if (bizUnPack != null)
            {
                bizUnPack.Dispose();
            }


            // Only a positive result counts as success and is logged at debug level. A zero or
            // negative result is logged as an error and returned unchanged.
            if (ret > 0)
            {
                NLogger.LogSysDebug(subscribeParam.TopicName + "订阅成功!");
                return ret;
            }
            else
            {
                NLogger.LogSysError(subscribeParam.TopicName + "订阅失败!");
            }


            return ret;
        }


        /// <summary>
        /// Subscribes with the caller's own back packer; the server's answer packet, if any, comes
        /// back in bizUnPack and is the caller's to dispose.
        /// </summary>
        public unsafe int Subscribe(IMC2SubscribeParameter subscribeParam, uint timeout, out IT2UnPacker bizUnPack, IT2Packer bizPack = null)
        {
            hundsun.t2sdk.CT2UnPacker backUnPack = null;
            // A packer that is null or not a T2Packer sends no business packet, because the
            // as-cast yields null.
            int ret = lpSuber.SubscribeTopicEx(subscribeParam.Suber, (int)timeout, out backUnPack, (bizPack as T2Packer)?.mgrPacker);
            // The reply is wrapped without a native buffer (a null pointer and zero length), and
            // the received native unpacker is assigned afterwards. The result is null when no
            // reply came back.
            bizUnPack = backUnPack == null ? null : new T2UnPacker((void*)0, 0) { mgrUnpacker = backUnPack };
            if (ret > 0)
                NLogger.LogSysDebug(subscribeParam.TopicName + "订阅成功!");
            else
                NLogger.LogSysError(subscribeParam.TopicName + "订阅失败!");
            return ret;
        }

        /// <summary>
        /// 回调代理接收第三方事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnT2RegisterEventHandler(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 回调代理接收时间事件
        /// </summary>
        /// <param name="sender"></param>
        public void OnT2HeartCallEventHandler(object sender)
        {

        }


        private void OnReceivedPubMsgCallback(int subscribeID, byte[] data, SubscribeRecvData appendData)
        {
            if (this.OnPublished != null)
            {
                this.OnPublished(subscribeID, data, appendData);
            }
        }

        private void OnRecvTickMsgEventCallback(int subscribeID, string tickMsgInfo)
        {
            // The tick flag is set only when at least one handler is attached; otherwise the tick
            // is dropped with no effect.
            if (this.OnTicked != null)
            {
                IsTicked = true;
                this.OnTicked(subscribeID, tickMsgInfo);
            }
        }

        /// <summary>
        /// Runs from the constructor, so SubCallback must be non-null or construction throws.
        /// </summary>
        private void Init()
        {
            //事件订阅
            this.SubCallback.OnReceivedPubMsgEvent += this.OnReceivedPubMsgCallback;
            this.SubCallback.OnRecvTickMsgEvent += this.OnRecvTickMsgEventCallback;
        }

        /// <summary>
        /// Disposes only the native subscriber. The handlers added in Init stay attached to
        /// SubCallback.
        /// </summary>
        public void Dispose()
        {
            if(this.lpSuber != null)
            {
                this.lpSuber.Dispose();
                this.lpSuber = null;
            }
        }
    }
}
