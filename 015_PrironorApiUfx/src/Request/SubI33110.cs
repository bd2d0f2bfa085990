/*
 * Request for function 620001 that packs one row of login and account fields with a fixed issue
 * type of 33110. Callers set the properties, then InitParams writes the field layout followed by
 * the values in the same order. GetKey joins the branch number and the account into one key
 * string.
 */
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
	public class SubI33110 : IApiMcReq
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
        /// <summary>
        /// Fixed function number, not settable, shared with SubI33118.
        /// </summary>
        public int FunctionID
        {
            get
            {
                return 620001;
            }
        }
        /// <summary>
        /// Constant issue type that InitParams sends in the issue_type field.
        /// </summary>
        public int IssueType
        {
            get
            {
                return 33110;
            }
        }
        /// <summary>
        /// Starts list empty and NoReportFlag at '1'. InitParams writes neither of them.
        /// </summary>
        public SubI33110()
        {
            list = new List<string>();
            NoReportFlag = '1';
        }
		/// <summary>
		/// Joins the branch number and account as text with no separator. For example, branch 12
		/// with account "3456" gives "123456", and a null account gives just "12".
		/// </summary>
		public string GetKey()
		{
			return this.BranchNo + this.FundAccount;
        }
        /// <summary>
        /// Declares eight fields, then appends eight values. Values are matched to fields by
        /// position, so reordering one list without the other misaligns the row. The t2 argument is
        /// not read.
        /// </summary>
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("issue_type", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// Values follow the declaration order above, op_branch_no first and issue_type last.
			packer.AddValue(this.OpBranchNo);
			packer.AddValue(this.OpEntrustWay);
			packer.AddValue(this.OpStation);
			packer.AddValue(this.BranchNo);
			packer.AddValue(this.Password);
			packer.AddValue(this.UserToken);
			packer.AddValue(this.FundAccount);
			packer.AddValue(this.IssueType);
        }
		public void Merge(IApiMcReq req, ReqMergeType mod)
		{
		}
    }
}
