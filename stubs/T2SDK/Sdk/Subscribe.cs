// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using hundsun.t2sdk;
using T2SDKStandard;

namespace hundsun.mcapi
{
    /// <summary>
    /// What comes with a published message: the topic, the subscription's filters (packed, one
    /// row of filter fields) and the subscription's own app data. The pointers are valid only
    /// during the OnReceived call.
    /// </summary>
    public unsafe class tagSubscribeRecvData
    {
        public string szTopicName;
        public int iFilterDataLen;
        public void* lpFilterData;
        public int iAppDataLen;
        public void* lpAppData;
    }

    /// <summary>
    /// Subscriber events; a subclass overrides them.
    /// </summary>
    public abstract class CT2SubCallbackInterface
    {
        public virtual unsafe void OnReceived(CT2SubscribeInterface lpSub, int subscribeIndex, void* lpData, int nLength, tagSubscribeRecvData lpRecvData) { }

        public virtual void OnRecvTickMsg(CT2SubscribeInterface lpSub, int subscribeIndex, string tickMsgInfo) { }
    }

    /// <summary>
    /// An empty filter: cancelling a topic with it cancels every subscription on that topic.
    /// </summary>
    public class CT2FilterInterface
    {
    }

    /// <summary>
    /// Parameters of one topic subscription. A filter value may list several accepted values
    /// separated by the character 0x02.
    /// </summary>
    public class CT2SubscribeParamInterface : IDisposable
    {
        private readonly List<KeyValuePair<string, string>> filters = new List<KeyValuePair<string, string>>();

        internal string TopicName { get; private set; }
        internal bool FromNow { get; private set; }
        internal bool Replace { get; private set; }
        internal int SendInterval { get; private set; }
        internal byte[] AppData { get; private set; }
        internal string ReturnField { get; private set; }
        internal List<KeyValuePair<string, string>> Filters { get { return filters; } }

        public CT2SubscribeParamInterface()
        {
        }

        public void SetTopicName(string name) { TopicName = name; }

        public void SetFromNow(bool fromNow) { FromNow = fromNow; }

        public void SetReplace(bool replace) { Replace = replace; }

        public void SetSendInterval(int interval) { SendInterval = interval; }

        public void SetFilter(string name, string value)
        {
            filters.RemoveAll(f => string.Equals(f.Key, name, StringComparison.OrdinalIgnoreCase));
            filters.Add(new KeyValuePair<string, string>(name, value ?? ""));
        }

        public int GetFilterCount() { return filters.Count; }

        public string GetFilterNameByIndex(int index) { return index >= 0 && index < filters.Count ? filters[index].Key : null; }

        public string GetFilterValueByIndex(int index) { return index >= 0 && index < filters.Count ? filters[index].Value : null; }

        public string GetFilterValue(string name)
        {
            foreach (var f in filters)
            {
                if (string.Equals(f.Key, name, StringComparison.OrdinalIgnoreCase))
                    return f.Value;
            }
            return null;
        }

        public void SetAppDataEx(byte[] data) { AppData = data; }

        public void SetReturnFiled(string field) { ReturnField = field; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A named subscriber on one connection. SubscribeTopicEx returns the subscription index
    /// (positive) or a negative error; published messages arrive through the callback.
    /// </summary>
    public class CT2SubscribeInterface : IDisposable
    {
        private readonly CT2Connection connection;
        private readonly CT2SubCallbackInterface callback;
        private readonly string name;
        private bool disposed;

        internal CT2SubscribeInterface(CT2Connection connection, CT2SubCallbackInterface callback, string name)
        {
            this.connection = connection;
            this.callback = callback;
            this.name = name;
        }

        public int SubscribeTopicEx(CT2SubscribeParamInterface param, int timeout, out CT2UnPacker backUnPacker, CT2Packer backPacker)
        {
            backUnPacker = null;
            if (disposed || param == null || string.IsNullOrEmpty(param.TopicName))
                return -1;
            return connection.SubscribeTopic(this, param);
        }

        public int CancelSubscribeTopic(int subscribeIndex)
        {
            return connection.CancelTopic(this, subscribeIndex, null);
        }

        public int CancelSubscribeTopicEx(string topicName, CT2FilterInterface filter)
        {
            return connection.CancelTopic(this, 0, topicName);
        }

        internal unsafe void Deliver(int index, string topic, byte[] data, byte[] filterData, byte[] appData)
        {
            if (disposed || callback == null)
                return;
            // the receiver copies from every pointer, even for empty parts, so none is null
            var d = data ?? new byte[0];
            var f = filterData ?? new byte[0];
            var a = appData ?? new byte[0];
            var one = new byte[1];
            fixed (byte* pd = d.Length > 0 ? d : one)
            fixed (byte* pf = f.Length > 0 ? f : one)
            fixed (byte* pa = a.Length > 0 ? a : one)
            {
                var recv = new tagSubscribeRecvData
                {
                    szTopicName = topic,
                    iFilterDataLen = f.Length,
                    lpFilterData = pf,
                    iAppDataLen = a.Length,
                    lpAppData = pa,
                };
                callback.OnReceived(this, index, pd, d.Length, recv);
            }
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            connection.CancelTopic(this, 0, null);
        }
    }
}
