/*
 * Subscription with the same shape as the others: TopicName gives the push topic and InitFilter
 * adds filters to the parameter object it is handed. Here too only the operator number becomes a
 * filter.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
	public class Sub40010 : ISubscriber
	{
        public int OpBranchNo
		{
			get;
			set;
		}
		public char OpEntrustWay
		{
			get;
			set;
		}
		public string OpStation
		{
			get;
			set;
		}
		public int BranchNo
		{
			get;
			set;
		}
		public string Password
		{
			get;
			set;
		}
		public string UserToken
		{
			get;
			set;
		}
		public int IssueType
		{
			get;
			set;
		}
		public string OperatorNo
		{
			get;
			set;
		}
		public string TradeUnit
		{
			get;
			set;
		}
		/// <summary>
		/// TradeUnit is not written as a filter, so pushes are narrowed by operator number alone.
		/// </summary>
		public void InitFilter(IMC2SubscribeParameter param)
		{
			param.SetFilter("operator_no", this.OperatorNo);
		}
		public string TopicName()
		{
			return "secu.pboxtaskdetailpush";
		}
	}
}
