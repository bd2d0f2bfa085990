/*
 * Describes a subscription: TopicName gives the topic string, and InitFilter narrows it by writing
 * the branch number and fund account as filters onto the parameter object it is handed. Neither
 * method reads the other properties.
 */
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
	public class Sub33110 : ISubscriber
	{
        public int RequestID
		{
			get;
			set;
		}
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
		public string FundAccount
		{
			get;
			set;
		}
		public string PositionStr
		{
			get;
			set;
		}
		public char NoReportFlag
		{
			get;
			set;
		}
		public List<string> list
		{
			get;
			set;
		}
		public string TopicName()
		{
			return "futu.";
		}
		/// <summary>
		/// BranchNo is turned into text with ToString, so branch 0 becomes the filter value "0".
		/// FundAccount is passed as it stands.
		/// </summary>
		public void InitFilter(IMC2SubscribeParameter param)
		{
			param.SetFilter("branch_no", this.BranchNo.ToString());
			param.SetFilter("fund_account", this.FundAccount);
		}
	}
}
