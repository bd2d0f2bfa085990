// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using hundsun.mcapi;
using T2SDKStandard;

namespace hundsun.t2sdk
{
    /// <summary>
    /// Connection events; a subclass overrides the ones it needs.
    /// </summary>
    public abstract class CT2CallbackInterface
    {
        public virtual void OnConnect(CT2Connection lpConnection) { }

        public virtual void OnSafeConnect(CT2Connection lpConnection) { }

        public virtual void OnRegister(CT2Connection lpConnection) { }

        public virtual void OnClose(CT2Connection lpConnection) { }

        public virtual unsafe void OnSent(CT2Connection lpConnection, int hSend, void* lpData, int nLength, int nQueuingData) { }

        public virtual void OnReceivedBiz(CT2Connection lpConnection, int hSend, string lppStr, CT2UnPacker lppUnPacker, int nResult) { }

        public virtual void OnReceivedBizEx(CT2Connection lpConnection, int hSend, CT2RespondData lpRetData, string lppStr, CT2UnPacker lppUnPacker, int nResult) { }

        public virtual void OnReceivedBizMsg(CT2Connection lpConnection, int hSend, CT2BizMessage lpMsg) { }
    }

    /// <summary>
    /// A connection to the trading server named by the "t2sdk/servers" setting ("host:port",
    /// several separated by ';'). Only the in-process server is reachable, at the address its data
    /// file gives (127.0.0.1); any other address fails to connect. Events and answers are
    /// delivered on the connection's own thread, in the order the server produced them.
    /// Status: 0 closed, 34 (2 connected | 32 registered) once connected.
    /// </summary>
    public class CT2Connection : IDisposable, IServerClient
    {
        public const int ErrNoServer = -1;
        public const int ErrNotConnected = -2;
        public const int ErrTimeout = -3;
        public const int ErrServerData = -4;

        private readonly CT2Configinterface config;
        private CT2CallbackInterface callback;
        private volatile int status;
        private TradingServer server;
        private ServerSession session;
        private string lastError = "";
        private string lastMcError = "";
        private int nextHandle;
        private readonly Dictionary<int, CT2BizMessage> syncAnswers = new Dictionary<int, CT2BizMessage>();
        private BlockingCollection<Action> events;
        private Thread eventThread;

        public CT2Connection(CT2Configinterface config)
        {
            this.config = config;
        }

        public int Create2BizMsg(CT2CallbackInterface callback)
        {
            this.callback = callback;
            return 0;
        }

        /// <summary>
        /// The timeout argument is not used in this stub, which attaches to the in-process server
        /// at once or fails at once; the T2 SDK waits up to that many milliseconds for the
        /// connection to open.
        /// </summary>
        public int Connect(uint timeout)
        {
            if (status != 0)
                return 0;
            string servers = config == null ? "" : config.GetString("t2sdk", "servers", "");
            try
            {
                server = TradingServer.Shared;
            }
            catch (Exception ex)
            {
                lastError = "trading server data could not be loaded: " + ex.Message;
                return ErrServerData;
            }
            if (!server.Answers(servers))
            {
                lastError = string.Format("no trading server reachable at '{0}' (the stand-in server listens at {1})", servers, server.Address);
                return ErrNoServer;
            }
            StartEvents();
            session = server.Attach(this, config == null ? "" : config.GetString("t2sdk", "login_name", ""));
            status = 2 | 32;
            callback?.OnConnect(this);
            callback?.OnSafeConnect(this);
            callback?.OnRegister(this);
            return 0;
        }

        private void StartEvents()
        {
            if (eventThread != null)
                return;
            events = new BlockingCollection<Action>();
            var queue = events;
            eventThread = new Thread(() =>
            {
                foreach (var a in queue.GetConsumingEnumerable())
                {
                    try
                    {
                        a();
                    }
                    catch (Exception)
                    {
                        // a failing handler must not stop the delivery of later events
                    }
                }
            }) { IsBackground = true, Name = "T2Connection events" };
            eventThread.Start();
        }

        public int Close()
        {
            if (status == 0)
                return 0;
            status = 0;
            server?.Detach(session);
            session = null;
            lock (syncAnswers)
            {
                Monitor.PulseAll(syncAnswers);
            }
            return 0;
        }

        public void Dispose()
        {
            Close();
            events?.CompleteAdding();
            events = null;
            eventThread = null;
        }

        public int GetStatus()
        {
            return status;
        }

        public string GetErrorMsg(int code)
        {
            switch (code)
            {
                case 0: return "";
                case ErrNoServer:
                case ErrServerData: return lastError;
                case ErrNotConnected: return "connection not open";
                case ErrTimeout: return "no answer within the timeout";
                default: return "error " + code;
            }
        }

        public string GetMCLastError()
        {
            return lastMcError;
        }

        public string GetRealAddress()
        {
            return server == null ? "" : server.Address;
        }

        public string GetSelfAddress()
        {
            return "127.0.0.1";
        }

        public string GetSelfMac()
        {
            try
            {
                var nic = NetworkInterface.GetAllNetworkInterfaces()
                    .FirstOrDefault(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.GetPhysicalAddress().GetAddressBytes().Length == 6);
                if (nic != null)
                    return string.Join("-", nic.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")));
            }
            catch (NetworkInformationException)
            {
            }
            return "00-00-00-00-00-00";
        }

        /// <summary>
        /// Sends a message; mode 1 answers through OnReceivedBizMsg, mode 0 keeps the answer for
        /// RecvBizMsg. Returns the send handle (positive) or a negative error.
        /// </summary>
        public int SendBizMsg(CT2BizMessage msg, int mode)
        {
            var s = session;
            if (status == 0 || s == null)
                return ErrNotConnected;
            int handle = Interlocked.Increment(ref nextHandle);
            server.Post(s, msg.Clone(), handle, mode == 0);
            return handle;
        }

        public int RecvBizMsg(int handle, out CT2BizMessage msg, int timeout, int flag)
        {
            var until = DateTime.UtcNow.AddMilliseconds(timeout);
            lock (syncAnswers)
            {
                while (!syncAnswers.TryGetValue(handle, out msg))
                {
                    var left = until - DateTime.UtcNow;
                    if (status == 0)
                        return ErrNotConnected;
                    if (left <= TimeSpan.Zero)
                        return ErrTimeout;
                    Monitor.Wait(syncAnswers, left);
                }
                syncAnswers.Remove(handle);
            }
            return 0;
        }

        public CT2SubscribeInterface NewSubscriber(CT2SubCallbackInterface callback, string name, int timeout, int initRecvQLen, int stepRecvQLen)
        {
            if (status == 0 || session == null)
            {
                lastMcError = GetErrorMsg(ErrNotConnected);
                return null;
            }
            return new CT2SubscribeInterface(this, callback, name);
        }

        internal int SubscribeTopic(CT2SubscribeInterface sub, CT2SubscribeParamInterface param)
        {
            var s = session;
            if (status == 0 || s == null)
            {
                lastMcError = GetErrorMsg(ErrNotConnected);
                return ErrNotConnected;
            }
            return server.Subscribe(s, sub, param.TopicName, param.Filters, param.AppData);
        }

        internal int CancelTopic(CT2SubscribeInterface sub, int index, string topic)
        {
            var s = session;
            if (s == null)
                return ErrNotConnected;
            return server.CancelSubscription(s, sub, index, topic);
        }

        private void Queue(Action a)
        {
            var q = events;
            if (q == null || q.IsAddingCompleted)
                return;
            try
            {
                q.Add(a);
            }
            catch (InvalidOperationException)
            {
            }
        }

        void IServerClient.Answer(int handle, bool sync, CT2BizMessage answer)
        {
            if (sync)
            {
                lock (syncAnswers)
                {
                    syncAnswers[handle] = answer;
                    Monitor.PulseAll(syncAnswers);
                }
                return;
            }
            Queue(() => callback?.OnReceivedBizMsg(this, handle, answer));
        }

        void IServerClient.Request(CT2BizMessage request)
        {
            Queue(() => callback?.OnReceivedBizMsg(this, 0, request));
        }

        void IServerClient.Publish(object subscriber, int index, string topic, byte[] data, byte[] filterData, byte[] appData)
        {
            var sub = (CT2SubscribeInterface)subscriber;
            Queue(() => sub.Deliver(index, topic, data, filterData, appData));
        }
    }

    /// <summary>
    /// The connection's password scrambling: the server reverses it to check a password.
    /// </summary>
    public static class CClbT2sdk
    {
        public static byte[] EncodeExCSharp(byte[] text)
        {
            return PasswordCodec.Encode(text);
        }
    }
}
