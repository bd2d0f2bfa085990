using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;


namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	///     跨券商ETF基金一篮子股票下载（股票成分 T0 下载）(1.0.2.93)
	/// </summary>
	public class Req8021009 : Prironor.Api.Ufx.T2Conn.IApiReq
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
		/// 交易参数 [string][100]
		/// </summary>
		public string TraderId { get; set; }

		/// <summary>
		/// 篮子商品代码 [string][6]
		/// 篮子商品代码
		/// </summary>
		public string PtcombiNo { get; set; }

		/// <summary>
		/// 需取多少数据 [integer]
		/// </summary>
		public int RequestNum { get; set; }

		/// <summary>
		/// 开始行位置 [string][100]
		/// </summary>
		public string PositionStr { get; set; }


		/// <summary>
		/// 加密之后的密码
		/// </summary>
		public byte[] Pwd
		{
			// Pwd is produced fresh from Password on each access, so the latest Password is always
			// the one encrypted.
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}

		public void InitParams(IT2Packer packer, Comm.IT2DataHandler t2 = null)
		{
			// Values fill fields by position, so the twelve declarations and twelve values must
			// stay in step.
			packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("operator_no", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The encrypted password is binary, so this field is TYPE_RAW.
			packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("trader_id", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("ptcombi_no", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The request_num and position_str fields page through the result: request_num caps
			// the rows returned, and position_str gives the row to start from.
			packer.AddField("request_num", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);

			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(TraderId);
			packer.AddValue(PtcombiNo);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);

		}

		/// <summary>
		/// This number routes the request to its server function, and it must match the field list
		/// above.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8021009;
			}
		}

	}
}
