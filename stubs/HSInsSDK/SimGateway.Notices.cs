// Stand-in for the native trading and market-data SDK behind the C++/CLI bridges (001, 002, 011): the vendor's native libraries and gateway cannot be had here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace HSInsSDK
{
	/// <summary>A client notice of an account (the data file's "notices"): published at its time of the day (HHmmss; 0 at the start).</summary>
	public sealed class GwNotice
	{
		public string AccountID;
		/// <summary>The SDK's message type ('0' plain, '1' important, '2' hint, '3' announcement).</summary>
		public string Type { get; set; } = "0";
		public string Title { get; set; } = "";
		public string Body { get; set; } = "";
		public int Date;
		public int Time { get; set; }
	}

	/// <summary>A trader listener that takes the notices the gateway pushes.</summary>
	public interface IGwNoticeListener
	{
		void OnRtnNotice(GwNotice notice);
	}

	public sealed partial class SimGateway
	{
		readonly List<GwNotice> notices = new List<GwNotice>();
		readonly List<Timer> noticeTimers = new List<Timer>();

		/// <summary>Keeps the accounts' notices; one whose time is still to come today is pushed to its account's sessions then.</summary>
		void LoadNotices(GatewayData data)
		{
			int now = Now;
			foreach (var a in data.Accounts)
			{
				foreach (var n in a.Notices)
				{
					n.AccountID = a.AccountId;
					n.Date = Today;
					notices.Add(n);
					if (n.Time > now)
					{
						var due = DateTime.Today.Add(new TimeSpan(n.Time / 10000, n.Time / 100 % 100, n.Time % 100)) - DateTime.Now;
						noticeTimers.Add(new Timer(_ => PublishNotice(n), null, due > TimeSpan.Zero ? due : TimeSpan.Zero, Timeout.InfiniteTimeSpan));
					}
				}
			}
		}

		/// <summary>The account's notices published by now.</summary>
		internal List<GwNotice> Notices(string accountId)
		{
			int now = Now;
			lock (sync) return notices.Where(n => n.AccountID == accountId && n.Time <= now).ToList();
		}

		void PublishNotice(GwNotice notice)
		{
			List<TraderSession> owners;
			lock (sync) owners = traders.Where(t => t.AccountID == notice.AccountID).ToList();
			foreach (var t in owners) t.DeliverNotice(notice);
		}
	}

	public sealed partial class TraderSession
	{
		/// <summary>Answers with the logged-in account's published notices.</summary>
		public int QueryNotices(Action<IReadOnlyList<GwNotice>, int> answer)
			=> Run<IReadOnlyList<GwNotice>>(a => (GwError.None, Gateway.Notices(a)), answer);

		internal void DeliverNotice(GwNotice notice) => Post(() => (listener as IGwNoticeListener)?.OnRtnNotice(notice));
	}
}
