using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;


namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// 1010340    跨券商分级基金基金下折(1.0.2.93)
	/// </summary>
	public class Req8021006 : Prironor.Api.Ufx.T2Conn.IApiReq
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
		/// 交易市场 [string][8]
		/// </summary>
		public string ExchangeType { get; set; }

		/// <summary>
		/// 基金代码 [string][6]
		/// </summary>
		public string StockCodeReset { get; set; }


		/// <summary>
		/// 加密之后的密码
		/// </summary>
		public byte[] Pwd
		{
			// Pwd encrypts the current Password on each read, with no cached copy.
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}

		public void InitParams(IT2Packer packer, Comm.IT2DataHandler t2 = null)
		{
			// Fields and values are matched positionally, so the eleven declarations and eleven
			// values must keep the same order.
			packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("operator_no", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The encrypted password is packed as raw bytes, so the field type is TYPE_RAW.
			packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("model_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchange_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// This request has no amount field, unlike its neighbours; only the fund code and
			// market identify the operation.
			packer.AddField("stock_code_reset", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);

			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(ModelCode);
			packer.AddValue(ExchangeType);
			packer.AddValue(StockCodeReset);

		}

		/// <summary>
		/// This number routes the request to its server function, and it must match the field list
		/// above.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8021006;
			}
		}

	}
}
