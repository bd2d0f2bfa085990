/*
 * Request for function 620001 with a fixed issue type of 33118 that carries a list of strings and
 * packs one row per entry. InitParams declares eleven fields, then for each string repeats the
 * same login and account values, followed by the entry and two '*' values. Merge folds another
 * request's list into this one by adding or removing entries. GetKey returns only the issue type,
 * so every instance has the key "33118".
 */
using System;
using System.Collections.Generic;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;
namespace Prironor.Api.Ufx.Request
{
	public class SubI33118 : IApiMcReq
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
		public string FundAccount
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
            get
            {
                return 33118;
            }
        }
        public List<string> list
        {
            get;
            set;
        }
        public int FunctionID
        {
            get
            {
                return 620001;
            }
        }
        /// <summary>
        /// Leaves list unassigned, so list must be set before InitParams or Merge enumerates or
        /// searches it.
        /// </summary>
        public SubI33118()
        {
            
        }

		public string GetKey()
		{
            return this.IssueType.ToString();
        }
        /// <summary>
        /// Recomputed on every read from Password through Tool.PwdString2Byte and
        /// Crypto.EncodeExCSharp, so InitParams runs the encoding once per row.
        /// </summary>
        public byte[] Pwd
        {
            get
            {
                return Crypto.EncodeExCSharp(Tool.PwdString2Byte(this.Password));
            }
        }
        public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("issue_type", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("futu_exch_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_product_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("futucode_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// With an empty list only the field layout is written and no rows. Each entry becomes
			// its own row, placed in futu_exch_type.
			foreach (string current in this.list)
			{
				packer.AddValue(this.OpBranchNo);
				packer.AddValue(this.OpEntrustWay);
				packer.AddValue(this.OpStation);
				packer.AddValue(this.BranchNo);
				packer.AddValue(this.Pwd);
				packer.AddValue(this.UserToken);
				packer.AddValue(this.FundAccount);
				packer.AddValue(this.IssueType);
				packer.AddValue(current);
				// futu_product_type and futucode_type get the literal char '*' and the string "*"
				// in every row.
				packer.AddValue('*');
				packer.AddValue("*");
			}
		}
		/// <summary>
		/// MergeAdd appends entries not already present and keeps the existing order, while
		/// MergeDel removes each matching entry. For example, [A,B] merged with [B,C] gives [A,B,C]
		/// on add and [A] on delete. Any other mode leaves the list as it was.
		/// </summary>
		public void Merge(IApiMcReq req, ReqMergeType mod)
		{
            if (mod == ReqMergeType.MergeAdd)
            {
				foreach (string current in req.list)
				{
					if (!this.list.Contains(current))
					{
						this.list.Add(current);
					}
				}
			}
			if (mod == ReqMergeType.MergeDel)
			{
				foreach (string current2 in req.list)
				{
					if (this.list.Contains(current2))
					{
						this.list.Remove(current2);
					}
				}
			}
		}
    }
}
