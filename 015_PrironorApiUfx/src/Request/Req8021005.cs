using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;


namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	/// 1010338    跨券商分级基金基金上折(1.0.2.93)
	/// </summary>
	public class Req8021005 : Prironor.Api.Ufx.T2Conn.IApiReq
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
		/// 预估上折基金份额 [integer]
		/// </summary>
		public int Amount { get; set; }


		/// <summary>
		/// 加密之后的密码
		/// </summary>
		public byte[] Pwd
		{
			// Pwd re-encrypts Password on each access, so setting Password later still takes
			// effect.
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}

		public void InitParams(IT2Packer packer, Comm.IT2DataHandler t2 = null)
		{
			// Values bind to fields by position, so the twelve declarations and twelve values must
			// keep the same order.
			packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("operator_no", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The encrypted password is raw binary, so it is declared TYPE_RAW instead of
			// TYPE_STRING.
			packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("model_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchange_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("stock_code_reset", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Amount is an int packed as TYPE_INT, so share counts above int.MaxValue cannot be
			// represented here.
			packer.AddField("amount", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);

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
			packer.AddValue(Amount);

		}

		/// <summary>
		/// This number selects the server function, and it must agree with the fields declared
		/// above.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8021005;
			}
		}

	}
}
