/*
 * Subscription whose topic comes from TopicName and whose filters, set in InitFilter, are the
 * operator number and the trade unit. Neither method reads the remaining properties.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
	public class Sub40008 : ISubscriber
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
		public string TopicName()
		{
			return "futu.pboxmatchpush";
		}
		/// <summary>
		/// Both filters are copied from the current property values, so OperatorNo and TradeUnit
		/// must be assigned before this runs.
		/// </summary>
		public void InitFilter(IMC2SubscribeParameter param)
		{
			param.SetFilter("operator_no", this.OperatorNo);
			param.SetFilter("trade_unit", this.TradeUnit);
		}
	}
}
