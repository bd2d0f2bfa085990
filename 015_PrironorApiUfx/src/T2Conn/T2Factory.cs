/*
 * Process-wide registry of CommunicationHelper instances keyed by connection name. The singleton
 * returns a cached helper when one exists; otherwise it builds one and caches it only if it
 * connected. Remove takes a helper out of the cache and releases its connection.
 */
namespace Prironor.Api.Ufx.T2Conn
{
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.Response;
    using System.Collections.Concurrent;
    using System.Collections.Generic;

    public class T2Factory
    {
        private static string DefaultName = "pbox";
        private static string DefaultConfig = @"Config\t2sdk.ini";
        private static T2Factory t2Factory = null;
        /// <summary>
        /// Static, so every caller shares the same cache of connections.
        /// </summary>
        private static ConcurrentDictionary<string, CommunicationHelper> t2list = new ConcurrentDictionary<string, CommunicationHelper>();
        private static object T2lock = new object();
        private UfxServerConfig _Defaultsrever;

        private T2Factory() { }

        public static T2Factory Instance()
        {
            if (t2Factory == null)
            {
                t2Factory = new T2Factory();
            }
            return t2Factory;
        }

        public CommunicationHelper GetT2Comm()
        {
            return GetT2Comm(DefaultName);
        }

        public CommunicationHelper FirstT2Comm()
        {
            // Returns whichever cached helper the enumeration yields first, and
            // ConcurrentDictionary makes no ordering promise; with an empty cache it falls back to
            // the default name.
            if (t2list.Count > 0)
            {
                foreach (var kp in t2list)
                {
                    return kp.Value;
                }
            }
            return GetT2Comm(DefaultName);
        }

        public CommunicationHelper GetT2Comm(string name)
        {
            return GetT2Comm(name, _Defaultsrever);
        }

        public CommunicationHelper GetT2Comm(string name, UfxServerConfig sever)
        {
            CommunicationHelper t2Temp;
            if (t2list.TryGetValue(name, out t2Temp))
            {
                return t2Temp;
            }

            t2Temp = new CommunicationHelper(name, sever);
            // A helper that failed to connect is still returned but not cached, so the next call
            // with that name builds and connects a new one.
            if (t2Temp.IsConnected() && !t2list.TryAdd(name, t2Temp))
            {
                string.Format("Try Add T2 {0} Failed!", name);
                Prironor.Log.NLogger.LogSysDebug(name, "T2Factory.Remove");
            }

            return t2Temp;
        }

        public void Remove(string name)
        {
            CommunicationHelper t2;
            // Release disconnects only if the helper is still connected.
            if (t2list.TryRemove(name, out t2))
            {
                t2?.Release();
                t2 = null;
                return;
            }
            string.Format("Try Remove T2 {0} Failed!", name);
            Prironor.Log.NLogger.LogSysDebug(name, "T2Factory.Remove");

        }
    }
}
