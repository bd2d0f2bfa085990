using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;


namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// 1010303    概念债券配对转出 (1.0.2.93)
	/// </summary>
	public class Req8021001 : Prironor.Api.Ufx.T2Conn.IApiReq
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
		/// 用户令牌 
		/// 用户令牌(CA数字认证挑战字符串)
		/// </summary>
		public string UserToken { get; set; }

		/// <summary>
		/// 产品账户 [string][8]
		/// 产品在托管机构的账户账号
		/// </summary>
		public string ModelName { get; set; }

		/// <summary>
		/// 权限类型 [char][1]
		/// 权限类型：0-只读、1-可读写
		/// </summary>
		public char PowerType { get; set; }

		/// <summary>
		/// 备注 [string][256]
		/// </summary>
		public string Remark { get; set; }


		/// <summary>
		/// 加密之后的密码
		/// </summary>
		public byte[] Pwd
		{
			// Pwd is recomputed on every read, so a change to Password after construction is
			// picked up the next time InitParams runs.
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}

		public void InitParams(IT2Packer packer, Comm.IT2DataHandler t2 = null)
		{
			// Fields are declared first and values added after in the same order, so the Nth
			// AddValue fills the Nth AddField; reordering either list alone shifts every value
			// into the wrong field.
			packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("operator_no", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The password goes out as raw encrypted bytes, which is why it is declared TYPE_RAW
			// rather than as a string.
			packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The server field is model_code in the sibling requests, but here model_name is sent,
			// carrying ModelName.
			packer.AddField("model_name", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("power_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("remark", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);

			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(ModelName);
			packer.AddValue(PowerType);
			packer.AddValue(Remark);

		}

		/// <summary>
		/// This number selects the back-office function the gateway runs, and it must match the
		/// field list packed above.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8021001;
			}
		}

	}
}
