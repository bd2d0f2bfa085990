/*
 * Manages topic subscriptions on one shared subscriber obtained from the communication helper, and
 * turns pushed data into response objects handed to per-topic callbacks. InitSubscriber must run
 * first, since Subscriber, both subscribe helpers and both cancel methods do nothing, or return an
 * error value, while no subscriber exists. Subscriber records each topic's result type and
 * callback in a concurrent dictionary keyed by topic name. The publish handler later uses that
 * same key to find which type to build and which callback to call.
 */
using Prironor.Api.Ufx.T2Conn;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Prironor.Api.Ufx.Impl
{
    public class SubscriberHelper
    {
        Prironor.Api.Ufx.T2Conn.CommunicationHelper T2Comm = null;
        Prironor.Api.Ufx.Comm.IMC2Subscriber Mc2Suber = null;
        // topic唯一标识和回调方法相关信息字典
        private ConcurrentDictionary<string, Prironor.Api.Ufx.T2Conn.SubscriberInfo> topic_dict = new ConcurrentDictionary<string, Prironor.Api.Ufx.T2Conn.SubscriberInfo>();
        public SubscriberHelper(Prironor.Api.Ufx.T2Conn.CommunicationHelper comm)
        {
            T2Comm = comm;
        }

        /// <summary>
        /// 完成订阅功能，订阅成功后师徒推送的数据，会自动通过 action 回调函数返回
        /// </summary>
        /// <param name="sub">Topic的订阅器对象</param>
        /// <param name="action">回调函数</param>
        /// <returns>订阅单号 index</returns>
        public int Subscriber<TPush>(ISubscriber sub, Action<IApiRsp> action, bool bFromNow = true)
        {
            int ret = -1;
            // Returns -1 before InitSubscriber has produced a subscriber.
            if (Mc2Suber == null)
            {
                return ret;
            }

            var topicName = sub.TopicName();

            Prironor.Api.Ufx.T2Conn.SubscriberInfo SubInfo;
            // A topic already in the dictionary is subscribed again but keeps its first callback
            // and type; the action passed in this call is ignored for it.
            if (topic_dict.TryGetValue(topicName, out SubInfo))
            {
                ret = ReSubscribe(sub, bFromNow);
            }
            else
            {
                SubInfo = new Prironor.Api.Ufx.T2Conn.SubscriberInfo(typeof(TPush), action);
                // 订阅
                ret = NewSubscribe(sub, bFromNow);
                // 本地操作topic集合
                if (ret > 0)
                {
                    topic_dict.TryAdd(topicName, SubInfo);
                }
            }

            if (ret > 0)
            {
                Prironor.Log.NLogger.LogSysInfo(string.Format("{0},订阅成功,SubIndex:{1}", topicName, ret), "sub_test"); ;
            }
            else
            {
                Prironor.Log.NLogger.LogSysInfo(string.Format("{0},订阅失败, ErrorNo={1}", topicName, ret), "Subscriber.AddSubscriber");
            }
            return ret;
        }
        public void InitSubscriber(string sub_name)
        {
            // A second call is a no-op once a subscriber exists, even with a different name.
            if (Mc2Suber != null)
            {
                return;
            }
            if (T2Comm != null)
            {
                Mc2Suber = T2Comm.GetSubscriber(sub_name, 5000, 256, 512);
                if (Mc2Suber != null)
                {
                    // Removing the handler before adding it keeps it attached once, so each push
                    // invokes it only once.
                    Mc2Suber.OnPublished -= OnReceivedPubMsgEventHandler;
                    Mc2Suber.OnPublished += OnReceivedPubMsgEventHandler;
                }
                else
                {
                    Prironor.Log.NLogger.LogSysError("MC2订阅器获取失败", "");
                }
            }
        }

        /// <summary>
        /// 该事件属于多线程回调事件
        /// </summary>
        /// <param name="subscribeID">订阅序列号</param>
        /// <param name="data">cpack对象</param>
        /// <param name="appendData">附加数据</param>
        public void OnReceivedPubMsgEventHandler(int subscribeID, byte[] data, Prironor.Api.Ufx.Comm.SubscribeRecvData appendData)
        {
            // Pushes are routed by topic name, not by subscribeID, so every subscription on one
            // topic shares the single stored callback.
            string topic_name = appendData.TopicName;
            if (string.IsNullOrEmpty(topic_name))
            {
                return;
            }
            Prironor.Api.Ufx.T2Conn.SubscriberInfo SubInfo = null;
            if (!topic_dict.TryGetValue(topic_name, out SubInfo))
            {
                return;
            }
            if (SubInfo == null)
            {
                return;
            }

            // Every record is parsed first. The unpacker is released before any callback runs, so
            // callbacks never touch it. Null or empty data produces no callback.
            List<IApiRsp> pushlist = new List<IApiRsp>();
            if (data != null && data.Length > 0)
            {
                #region 解析回调数据
                Prironor.Api.Ufx.Comm.IT2UnPacker unpacker = T2Comm.GetT2UnPacker(data);

                while ((unpacker != null) && (!unpacker.IsEOF))
                {
                    // A fresh object of the registered type is built for each record. For example,
                    // a packet with three datasets yields three objects and three callback calls.
                    IApiRsp data_obj = SubInfo.GetNewObj();
                    // 解析为对象
                    data_obj.Parser(unpacker, T2Comm.GetT2());
                    // 添加到回调返回对象
                    pushlist.Add(data_obj);

                    // 游标指向下一个数据集
                    unpacker.Next();
                }
                // 释放资源
                T2Comm.ReleaseT2UnPacker(unpacker);

                // 直接调用事先设定好的委托方法
                foreach (var dataobj in pushlist)
                {
                    // 如果注册了与结果集对象对应的回调事件，就将对象回调给客户端
                    if (SubInfo.OnPushAction != null)
                    {
                        // Runs on the thread that raised the publish event, so callbacks for
                        // different pushes can run at the same time.
                        SubInfo.OnPushAction(dataobj);
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 获取是否初始化了
        /// </summary>
        public bool IsInit()
        {
            return (Mc2Suber != null);
        }

        /// <summary>
        /// 添加订阅
        /// </summary>
        /// <returns>订阅单号索引</returns>
        private int NewSubscribe(ISubscriber SuberObj, bool bFromNow = true)
        {
            Prironor.Api.Ufx.Comm.IMC2SubscribeParameter MC2SubParam = new Prironor.Api.Ufx.Comm.MC2SubscribeParameter();
            // Replace stays false. The subscriber object then fills its own filter fields into the
            // parameter before it is sent.
            MC2SubParam.FromNow = bFromNow;
            MC2SubParam.Replace = false;
            MC2SubParam.TopicName = SuberObj.TopicName();
            SuberObj.InitFilter(MC2SubParam);
            int SubIndex = 0;
            try
            {
                if (Mc2Suber != null)
                {
                    // Waits up to 10000 on the subscribe call. Only T2Exception is caught and
                    // logged, which returns 0. Other exception types reach the caller.
                    SubIndex = Mc2Suber.Subscribe(MC2SubParam, 10000);
                }
            }
            catch (Prironor.Api.Ufx.Comm.T2Exception ex)
            {
                Prironor.Log.NLogger.LogSysError(ex, "SubscribeHelper");
            }
            return SubIndex;
        }

        /// <summary>
        /// 补订阅
        /// </summary>
        /// <returns>订阅单号索引</returns>
        private int ReSubscribe(ISubscriber SuberObj, bool bFromNow = true)
        {
            // Builds exactly the same parameters as NewSubscribe, so a repeat subscribe uses the
            // current filter and bFromNow.
            Prironor.Api.Ufx.Comm.IMC2SubscribeParameter MC2SubParam = new Prironor.Api.Ufx.Comm.MC2SubscribeParameter();
            MC2SubParam.FromNow = bFromNow;
            MC2SubParam.Replace = false;
            MC2SubParam.TopicName = SuberObj.TopicName();
            SuberObj.InitFilter(MC2SubParam);
            int SubIndex = 0;
            try
            {
                if (Mc2Suber != null)
                {
                    SubIndex = Mc2Suber.Subscribe(MC2SubParam, 10000);
                }
            }
            catch (Prironor.Api.Ufx.Comm.T2Exception ex)
            {
                Prironor.Log.NLogger.LogSysError(ex, "SubscribeHelper");
            }
            return SubIndex;
        }

        /// <summary>
        /// 取消订阅
        /// </summary>
        public void CancelSubscriber(Prironor.Api.Ufx.T2Conn.ISubscriber SuberObj)
        {
            if (Mc2Suber != null)
            {
                // Cancels by topic name only; the dictionary entry and its callback remain.
                Mc2Suber.CancelSubscribe(SuberObj.TopicName());
            }
        }

        /// <summary>
        /// 取消订阅
        /// </summary>
        public int CancelSubscriber(int SuberIndex)
        {
            // Returns -99999 when InitSubscriber has not produced a subscriber; otherwise passes
            // through the subscriber's own result.
            return (Mc2Suber != null ? Mc2Suber.CancelSubscribe(SuberIndex) : -99999);
        }
    }
}
