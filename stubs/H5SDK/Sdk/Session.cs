// Stand-in for the H5 quote SDK: native-backed SDK not served here, no quote server reachable.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using H5Sdk;

namespace Hundsun.H5.SDK
{
    public delegate void SessionEventHandler(ISession session);

    public delegate void SessionErrorEventHandler(ISession session, H5SDK.ErrorCode error);

    public delegate void SessionReceivedEventHandler(ISession session, IHsCommMessage message);

    /// <summary>Entry point of the SDK.</summary>
    public static class H5SDK
    {
        public enum ErrorCode
        {
            Success = 0,
            ConnectFailed = 1,
            NotConnected = 2,
            Closed = 3,
        }

        public static IH5SdkAdapter CreateH5SdkAdapter(string appKey, string appSecret, string reserved1, string reserved2, bool reserved3)
        {
            return new H5SdkAdapter(appKey, appSecret);
        }
    }

    public interface IH5SdkAdapter
    {
        void SetH5SdkParamPath(string path);
        ISessionOptions CreateSessionOptions();
        ISession CreateSession(ISessionOptions options);
        void StartAllSessions(bool wait);
    }

    public interface ISessionOptions
    {
        string UserName { get; set; }
        string Password { get; set; }
        int HeartbeatTimeout { get; set; }
        void SetServerIp(string ip, int index);
        void SetServerPort(ushort port, int index);
    }

    public interface ISession
    {
        event SessionEventHandler OnStartEvent;
        event SessionEventHandler OnCoreEvent;
        event SessionErrorEventHandler OnErrorEvent;
        event SessionErrorEventHandler OnCloseEvent;
        event SessionReceivedEventHandler OnReceivedEvent;
        bool Connected { get; }
        bool Logon { get; }
        int LoginByUser(string user, string password, object reserved);
        int AsyncConnect();
        int AsyncSend(IHsCommMessage message);
        void SwitchConnectIndex(int index);
        IHsCommMessage CreateMessage(int packetType, int functionId, int reserved);
    }

    internal sealed class H5SdkAdapter : IH5SdkAdapter
    {
        private readonly List<Session> sessions = new List<Session>();

        internal H5SdkAdapter(string appKey, string appSecret)
        {
            AppKey = appKey;
        }

        internal string AppKey { get; private set; }

        /// <summary>The SDK's own parameter file; the stand-in has no parameters to read.</summary>
        public void SetH5SdkParamPath(string path)
        {
        }

        public ISessionOptions CreateSessionOptions()
        {
            return new SessionOptions();
        }

        public ISession CreateSession(ISessionOptions options)
        {
            var s = new Session((SessionOptions)options);
            lock (sessions)
                sessions.Add(s);
            return s;
        }

        /// <summary>Connects and logs on every session; with wait false the start events come later, on the session's thread.</summary>
        public void StartAllSessions(bool wait)
        {
            List<Session> all;
            lock (sessions)
                all = new List<Session>(sessions);
            foreach (var s in all)
            {
                if (wait)
                    s.Start();
                else
                    s.Post(s.Start);
            }
        }
    }

    internal sealed class SessionOptions : ISessionOptions
    {
        internal readonly Dictionary<int, string> Ips = new Dictionary<int, string>();
        internal readonly Dictionary<int, ushort> Ports = new Dictionary<int, ushort>();

        public string UserName { get; set; } = "";
        public string Password { get; set; } = "";
        public int HeartbeatTimeout { get; set; }

        public void SetServerIp(string ip, int index) { Ips[index] = ip; }
        public void SetServerPort(ushort port, int index) { Ports[index] = port; }
    }

    /// <summary>
    /// A session with the in-process quote server. Requests are copied when sent; replies and
    /// pushes arrive in order on the session's own thread through OnReceivedEvent.
    /// </summary>
    internal sealed class Session : ISession
    {
        private readonly SessionOptions options;
        private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private int index;
        private QuoteServer server;

        public event SessionEventHandler OnStartEvent;
        public event SessionEventHandler OnCoreEvent;
        public event SessionErrorEventHandler OnErrorEvent;
        public event SessionErrorEventHandler OnCloseEvent;
        public event SessionReceivedEventHandler OnReceivedEvent;

        internal Session(SessionOptions options)
        {
            this.options = options;
            var t = new Thread(Run) { IsBackground = true, Name = "H5 session" };
            t.Start();
        }

        public bool Connected { get { return server != null; } }

        public bool Logon { get; private set; }

        internal void Post(Action a)
        {
            work.Add(a);
        }

        private void Run()
        {
            foreach (var a in work.GetConsumingEnumerable())
                a();
        }

        private string Address()
        {
            string ip;
            ushort port;
            options.Ips.TryGetValue(index, out ip);
            options.Ports.TryGetValue(index, out port);
            return (ip ?? "") + ":" + port;
        }

        private bool Connect()
        {
            server = QuoteServer.Reach(Address());
            if (server == null)
            {
                OnErrorEvent?.Invoke(this, H5SDK.ErrorCode.ConnectFailed);
                return false;
            }
            return true;
        }

        internal void Start()
        {
            if (!Connect())
                return;
            LoginByUser(options.UserName, options.Password, null);
            OnStartEvent?.Invoke(this);
        }

        /// <summary>The quote server takes any user; logging on attaches the session to it.</summary>
        public int LoginByUser(string user, string password, object reserved)
        {
            if (server == null)
                return (int)H5SDK.ErrorCode.NotConnected;
            server.Attach(this);
            Logon = true;
            return 0;
        }

        public int AsyncConnect()
        {
            Post(Start);
            return 0;
        }

        public int AsyncSend(IHsCommMessage message)
        {
            var srv = server;
            if (srv == null || !Logon)
                return (int)H5SDK.ErrorCode.NotConnected;
            var copy = ((HsCommMessage)message).Copy();
            Post(() => srv.Handle(this, copy));
            return 0;
        }

        /// <summary>Moves to another server slot: the session drops its connection and reconnects there.</summary>
        public void SwitchConnectIndex(int index)
        {
            this.index = index;
            Post(() =>
            {
                Close(H5SDK.ErrorCode.Closed);
                OnCoreEvent?.Invoke(this);
            });
        }

        internal void Close(H5SDK.ErrorCode reason)
        {
            server?.Detach(this);
            server = null;
            Logon = false;
            OnCloseEvent?.Invoke(this, reason);
        }

        public IHsCommMessage CreateMessage(int packetType, int functionId, int reserved)
        {
            return new HsCommMessage(packetType, functionId);
        }

        /// <summary>Called by the server (on this session's thread for replies, from the feed for pushes).</summary>
        internal void Deliver(HsCommMessage message)
        {
            Post(() => OnReceivedEvent?.Invoke(this, message));
        }
    }
}
