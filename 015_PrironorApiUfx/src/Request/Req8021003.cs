using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;


namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// 1010306    概念产品成立请求 (1.0.2.93)
	/// </summary>
	public class Req8021003 : Prironor.Api.Ufx.T2Conn.IApiReq
	{
		/// <summary>
		/// 请求四处理异步ID
		/// </summary>
		public int RequestID { get; set; }

		/// <summary>
		/// 操作分支机构 [integer]
		/// </summary>
		public int OpBranchNo { get; set; }


		/// <summary>
		/// 操作方式 [char][1]
		/// </summary>
		public char OpEntrustWay { get; set; }

		/// <summary>
		/// 站点地址 [string][16]
		/// </summary>
		public string OpStation { get; set; }

		/// <summary>
		/// 分支机构 [integer]
		/// </summary>
		public int BranchNo { get; set; }


		/// <summary>
		/// 操作员 [string][16]
		/// </summary>
		public string OperatorNo { get; set; }

		/// <summary>
		/// 操作密码 [string][16]
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// 密码类型 [char][1]
		/// 密码类型：0-操作密码、1-留密密码
		/// </summary>
		public char PasswordType { get; set; }

		/// <summary>
		/// 用户令牌 [string][50]
		/// 用户令牌(CA数字认证挑战字符串)
		/// </summary>
		public string UserToken { get; set; }

		/// <summary>
		/// 产品账户 [string][8]
		/// 产品在托管机构的账户账号
		/// </summary>
		public string ModelCode { get; set; }

		/// <summary>
		/// 产品账户名称 [string][64]
		/// </summary>
		public string ModelName { get; set; }

		/// <summary>
		/// 备注 [string][256]
		/// </summary>
		public string Remark { get; set; }

		/// <summary>
		/// 经办柜员 [string][8]
		/// </summary>
		public string EnOperatorNo { get; set; }


		/// <summary>
		/// 加密之后的密码
		/// </summary>
		public byte[] Pwd
		{
			// Pwd encrypts Password afresh on each read, so nothing stale is cached between calls.
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}

		public void InitParams(IT2Packer packer, Comm.IT2DataHandler t2 = null)
		{
			// Values are matched to fields by position, so the twelve AddField calls and the
			// twelve AddValue calls must stay in step.
			packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("operator_no", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The encrypted password is packed as raw bytes, not text, so this field is TYPE_RAW.
			packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("model_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("model_name", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("remark", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The en_operator_no field is separate from operator_no above, and the two must not be
			// swapped when reordering.
			packer.AddField("en_operator_no", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);

			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(ModelCode);
			packer.AddValue(ModelName);
			packer.AddValue(Remark);
			packer.AddValue(EnOperatorNo);

		}

		/// <summary>
		/// This number picks the server function, and the field list above must be the one that
		/// function expects.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8021003;
			}
		}

	}
}
