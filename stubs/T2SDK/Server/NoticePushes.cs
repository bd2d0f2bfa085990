// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System.Collections.Generic;
using System.Linq;
using hundsun.t2sdk;

namespace T2SDKStandard
{
    /// <summary>A client notice of an account (the data file's "notices").</summary>
    public sealed class NoticeData
    {
        /// <summary>The fund account (or futures trader account) it is for.</summary>
        public string Account { get; set; } = "";
        /// <summary>0 plain, 1 important, 2 hint, 3 institution announcement.</summary>
        public int Type { get; set; }
        public string Title { get; set; } = "";
        public string Content { get; set; } = "";
    }

    public sealed partial class TradingServer
    {
        /// <summary>MC1.0 issue type of the client notices.</summary>
        private const int NoticeIssue = 33113;

        /// <summary>
        /// 33113: on subscription, the account's notices of the data file are pushed (620003), one
        /// a message: "QH" holds date, time, account, type, title and content, split by \x01. A
        /// futures operator's number, which its login subscribes under, names its trader accounts.
        /// </summary>
        private void PushNotices(ServerSession s, int issue)
        {
            if (issue != NoticeIssue)
                return;
            foreach (var sub in s.Mc10Subs.Where(x => x.IssueType == issue))
            {
                FutuOperator op;
                operators.TryGetValue(sub.Account, out op);
                foreach (var n in data.Notices.Where(n => n.Account == sub.Account || (op != null && op.Accounts.Any(a => a.Id == n.Account))))
                {
                    var m = new CT2BizMessage();
                    m.SetFunction(620003);
                    m.SetIssueType(issue);
                    var text = string.Join("\u0001", new[] { TradingDate.ToString(), Now().ToString(), n.Account, n.Type.ToString(), n.Title, n.Content });
                    m.ContentBytes = Row.Pack(new List<Row> { new Row().Set("QH", text) });
                    s.Client.Request(m);
                }
            }
        }
    }
}
