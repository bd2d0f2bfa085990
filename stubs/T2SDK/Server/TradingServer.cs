// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using hundsun.t2sdk;

namespace T2SDKStandard
{
    /// <summary>
    /// A server-side view of one connection: its MC1.0 issue subscriptions and MC2 topic
    /// subscriptions, and the futures operator last logged in on it.
    /// </summary>
    internal sealed class ServerSession
    {
        public IServerClient Client;
        public string Name;
        public FutuOperator Operator;
        public readonly List<Mc10Sub> Mc10Subs = new List<Mc10Sub>();
        public readonly List<TopicSub> TopicSubs = new List<TopicSub>();
    }

    internal sealed class Mc10Sub
    {
        public int IssueType;
        public string Account;
        public string ExchangeType;
        public readonly List<string> Codes = new List<string>();
    }

    internal sealed class TopicSub
    {
        public int Index;
        public object Subscriber;
        public string Topic;
        public List<KeyValuePair<string, string>> Filters;
        public byte[] FilterData;
        public byte[] AppData;
    }

    /// <summary>
    /// The in-process trading server behind the stand-in connection. It keeps accounts, funds,
    /// positions, orders and trades in memory, starting from the data file, answers the function
    /// ids the trade implementations send from that state, sends the 620000 heartbeat, and
    /// publishes order and trade changes on the topics subscribed. Requests are handled one at a
    /// time on the server's own thread.
    /// </summary>
    public sealed partial class TradingServer : IDisposable
    {
        private static readonly object sharedLock = new object();
        private static TradingServer shared;

        private readonly object gate = new object();
        private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private readonly List<ServerSession> sessions = new List<ServerSession>();
        private readonly Dictionary<int, Func<Call, List<Row>>> handlers = new Dictionary<int, Func<Call, List<Row>>>();
        private readonly Timer heartbeat;
        private readonly ServerDataFile data;
        private int nextTopicIndex;

        /// <summary>
        /// The data file used by the shared server: T2Server.json beside this assembly.
        /// </summary>
        public static string DefaultDataFile
        {
            get
            {
                var dir = Path.GetDirectoryName(typeof(TradingServer).Assembly.Location);
                return Path.Combine(string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir, "T2Server.json");
            }
        }

        /// <summary>
        /// The server every stand-in connection talks to, loaded on first use.
        /// </summary>
        public static TradingServer Shared
        {
            get
            {
                lock (sharedLock)
                {
                    if (shared == null)
                        shared = new TradingServer(DefaultDataFile);
                    return shared;
                }
            }
        }

        /// <summary>
        /// The "host:port" the server answers at, from the data file.
        /// </summary>
        public string Address { get; private set; }

        public int TradingDate { get; private set; }

        public TradingServer(string dataFile)
        {
            data = ServerDataFile.Load(dataFile);
            Address = string.IsNullOrWhiteSpace(data.Address) ? "127.0.0.1:9100" : data.Address.Trim();
            TradingDate = data.TradingDate > 0 ? data.TradingDate : Today();
            LoadState(data);
            RegisterHandlers();
            var worker = new Thread(() =>
            {
                foreach (var a in work.GetConsumingEnumerable())
                    a();
            }) { IsBackground = true, Name = "T2 trading server" };
            worker.Start();
            int period = Math.Max(1, data.HeartbeatSeconds) * 1000;
            heartbeat = new Timer(_ => SendHeartbeats(), null, period, period);
        }

        public void Dispose()
        {
            heartbeat.Dispose();
            work.CompleteAdding();
        }

        internal static int Today()
        {
            var n = DateTime.Now;
            return n.Year * 10000 + n.Month * 100 + n.Day;
        }

        internal static int Now()
        {
            var n = DateTime.Now;
            return n.Hour * 10000 + n.Minute * 100 + n.Second;
        }

        internal static string Key(string exchangeType, string code)
        {
            return (exchangeType ?? "").Trim().ToUpperInvariant() + "|" + (code ?? "").Trim().ToUpperInvariant();
        }

        private static string Host(string address)
        {
            var a = (address ?? "").Trim();
            int colon = a.LastIndexOf(':');
            var host = colon > 0 ? a.Substring(0, colon) : a;
            host = host.Trim().Trim('[', ']');
            return string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase) ? "127.0.0.1" : host;
        }

        /// <summary>
        /// True when one of the "host:port" entries (separated by ';' or ',') names this server's
        /// host.
        /// </summary>
        internal bool Answers(string servers)
        {
            var mine = Host(Address);
            return (servers ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(s => string.Equals(Host(s), mine, StringComparison.OrdinalIgnoreCase));
        }

        internal ServerSession Attach(IServerClient client, string name)
        {
            var s = new ServerSession { Client = client, Name = name };
            lock (gate)
            {
                sessions.Add(s);
            }
            return s;
        }

        internal void Detach(ServerSession s)
        {
            lock (gate)
            {
                sessions.Remove(s);
            }
        }

        private void SendHeartbeats()
        {
            List<ServerSession> all;
            lock (gate)
            {
                all = sessions.ToList();
            }
            foreach (var s in all)
            {
                var m = new CT2BizMessage();
                m.SetFunction(620000);
                m.SetPacketType(0);
                s.Client.Request(m);
            }
        }

        internal void Post(ServerSession s, CT2BizMessage msg, int handle, bool sync)
        {
            if (work.IsAddingCompleted)
                return;
            work.Add(() => Handle(s, msg, handle, sync));
        }

        /// <summary>
        /// One request in, one answer out (answers to the server's heartbeat get none).
        /// </summary>
        private void Handle(ServerSession s, CT2BizMessage msg, int handle, bool sync)
        {
            if (msg.GetPacketType() == 1)
                return;
            int function = msg.GetFunction();
            var answer = msg;
            answer.SetPacketType(1);
            answer.SetReturnCode(0);
            answer.SetErrorNo(0);
            answer.SetErrorInfo("");
            bool mc10 = function == 620001 || function == 620002;
            var body = mc10 ? (msg.KeyInfoBytes ?? msg.ContentBytes) : msg.ContentBytes;
            byte[] packed;
            try
            {
                List<Row> rows;
                lock (gate)
                {
                    Func<Call, List<Row>> h;
                    if (mc10)
                        rows = Mc10Subscribe(s, msg, ReqRow.Read(body), function == 620001);
                    else if (handlers.TryGetValue(function, out h))
                        rows = h(new Call(s, msg, ReqRow.Read(body)));
                    else
                        throw new ServerError(Err.NotServed, "function " + function + " is not served by the stand-in trading server");
                }
                packed = Row.Pack(rows);
            }
            catch (Exception ex)
            {
                // a refused request, or a fault while handling one: either way the caller gets an
                // error answer and the server goes on with the next request
                var e = ex as ServerError ?? new ServerError(Err.ServerFault, "server fault: " + ex.Message);
                answer.SetReturnCode(1);
                answer.SetErrorNo(e.ErrorNo);
                answer.SetErrorInfo(e.Message);
                packed = Row.Pack(new List<Row> { new Row().Set("error_no", e.ErrorNo).Set("error_info", e.Message) });
            }
            answer.ContentBytes = packed;
            if (mc10)
                answer.KeyInfoBytes = packed;
            s.Client.Answer(handle, sync, answer);
            if (mc10 && function == 620001 && answer.GetReturnCode() == 0)
            {
                lock (gate)
                {
                    PushQuotes(s, msg.GetIssueType() != 0 ? msg.GetIssueType() : ReqRow.Read(body)[0].Int("issue_type"), null);
                    PushNotices(s, msg.GetIssueType() != 0 ? msg.GetIssueType() : ReqRow.Read(body)[0].Int("issue_type"));
                }
            }
        }

        // ---- MC1.0: 620001 subscribe / 620002 unsubscribe, 620003 pushes ----

        private List<Row> Mc10Subscribe(ServerSession s, CT2BizMessage msg, List<ReqRow> rows, bool subscribe)
        {
            int issue = msg.GetIssueType() != 0 ? msg.GetIssueType() : rows[0].Int("issue_type");
            var account = rows[0].Str("fund_account");
            if (account.Length == 0)
                account = rows[0].Str("trader_account");
            var codes = rows.Select(r => r.Has("futu_code") ? r.Str("futu_code") : r.Str("stock_code")).Where(c => c.Length > 0).ToList();
            var sub = s.Mc10Subs.FirstOrDefault(x => x.IssueType == issue && x.Account == account);
            if (subscribe)
            {
                if (sub == null)
                {
                    sub = new Mc10Sub { IssueType = issue, Account = account };
                    s.Mc10Subs.Add(sub);
                }
                sub.ExchangeType = rows[0].Str("exchange_type");
                foreach (var c in codes)
                {
                    if (!sub.Codes.Contains(c))
                        sub.Codes.Add(c);
                }
            }
            else if (sub != null)
            {
                if (codes.Count == 0)
                    s.Mc10Subs.Remove(sub);
                else
                    sub.Codes.RemoveAll(codes.Contains);
            }
            return new List<Row>
            {
                new Row().Set("error_no", 0).Set("error_info", "").Set("issue_type", issue)
                    .Set("subscibe_result", subscribe ? "1" : "0")
                    .Set("result_info", (subscribe ? "subscribed " : "unsubscribed ") + (codes.Count == 0 ? "account " + account : string.Join(",", codes))),
            };
        }

        // ---- MC2 topics ----

        internal int Subscribe(ServerSession s, object subscriber, string topic, List<KeyValuePair<string, string>> filters, byte[] appData)
        {
            var filterRow = new Row();
            foreach (var f in filters)
                filterRow.Set(f.Key, f.Value);
            lock (gate)
            {
                var sub = new TopicSub
                {
                    Index = ++nextTopicIndex,
                    Subscriber = subscriber,
                    Topic = topic,
                    Filters = filters.ToList(),
                    FilterData = Row.Pack(new List<Row> { filterRow }),
                    AppData = appData,
                };
                s.TopicSubs.Add(sub);
                return sub.Index;
            }
        }

        internal int CancelSubscription(ServerSession s, object subscriber, int index, string topic)
        {
            lock (gate)
            {
                int n = s.TopicSubs.RemoveAll(t => t.Subscriber == subscriber
                    && (index <= 0 || t.Index == index)
                    && (topic == null || t.Topic == topic));
                return n > 0 || index <= 0 ? 0 : -1;
            }
        }

        /// <summary>
        /// A filter matches when the row has no such field or the row's value is one of the
        /// filter's values (several are separated by 0x02).
        /// </summary>
        private static bool Matches(TopicSub sub, Row row)
        {
            foreach (var f in sub.Filters)
            {
                var v = row.Get(f.Key);
                if (v == null)
                    continue;
                var text = v is char c ? c.ToString() : PackData.ToText(v);
                if (!f.Value.Split('\u0002').Any(x => string.Equals(x.Trim(), text.Trim(), StringComparison.OrdinalIgnoreCase)))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Sends the row to every subscription on one of the topics whose filters it passes.
        /// Called with the gate held.
        /// </summary>
        private void Publish(Row row, params string[] topics)
        {
            Publish(row, null, topics);
        }

        /// <summary>The same, to the connections <paramref name="to"/> accepts (null: all).</summary>
        private void Publish(Row row, Func<ServerSession, bool> to, params string[] topics)
        {
            foreach (var s in sessions)
            {
                if (to != null && !to(s))
                    continue;
                foreach (var sub in s.TopicSubs)
                {
                    if (!topics.Contains(sub.Topic) || !Matches(sub, row))
                        continue;
                    var copy = new Row();
                    foreach (var f in row.Fields)
                        copy.Set(f.Key, f.Value);
                    copy.Set("topic_name", sub.Topic);
                    s.Client.Publish(sub.Subscriber, sub.Index, sub.Topic, Row.Pack(new List<Row> { copy }), sub.FilterData, sub.AppData);
                }
            }
        }
    }

    /// <summary>
    /// One request being handled: the connection, the message and its rows.
    /// </summary>
    internal sealed class Call
    {
        public readonly ServerSession Session;
        public readonly CT2BizMessage Msg;
        public readonly List<ReqRow> Rows;

        public Call(ServerSession session, CT2BizMessage msg, List<ReqRow> rows)
        {
            Session = session;
            Msg = msg;
            Rows = rows;
        }

        public ReqRow R { get { return Rows[0]; } }
    }
}
