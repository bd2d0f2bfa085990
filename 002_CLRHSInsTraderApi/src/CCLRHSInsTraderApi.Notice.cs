using System.Collections.Generic;
using HSInsSDK;

namespace CLRHSInsTraderApi
{
	/// <summary>Client notices: the gateway's answer to the notice query, and its notice pushes.</summary>
	public partial class CCLRHSInsTraderApi
	{
		internal static CSHSInsClientNoticeField ToNotice(GwNotice n) => new CSHSInsClientNoticeField
		{
			AccountID = n.AccountID,
			MsgType = string.IsNullOrEmpty(n.Type) ? (sbyte)'0' : (sbyte)n.Type[0],
			MsgTitle = n.Title,
			MsgBody = n.Body,
			MsgDate = n.Date,
			MsgTime = n.Time,
		};

		/// <summary>One reply per published notice of the account (one empty reply when none).</summary>
		void Notices(IReadOnlyList<GwNotice> rows, int err, int nRequestID)
			=> Reply(rows, ToNotice, err, nRequestID, (r, i, n, l) => Spi?.OnRspQryClientNotice(r, i, n, l));

		/// <summary>The SDK has no notice callback of its own: a pushed notice comes as a notice reply to no request (id 0).</summary>
		private sealed partial class SpiBridge : IGwNoticeListener
		{
			public void OnRtnNotice(GwNotice notice) => Spi?.OnRspQryClientNotice(ToNotice(notice), RspInfo(GwError.None), 0, true);
		}
	}
}
