using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;


namespace Prironor.Api.Ufx.Request
{
	/// <summary>
	///     期货开平仓指令(1.0.4.16)
	/// </summary>
	public class Req8105000 : Prironor.Api.Ufx.T2Conn.IApiReq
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
		/// 交易单元 [string][20]
		/// 交易单元
		/// </summary>
		public string TradeUnit { get; set; }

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
		/// 交易市场 [string][8]
		/// </summary>
		public string ExchangeType { get; set; }

		/// <summary>
		/// 期货代码 [string][8]
		/// 期货代码
		/// </summary>
		public string FutuCode { get; set; }

		/// <summary>
		/// 买卖方向 [char][2]
		/// 买卖方向
		/// </summary>
		public char EntrustBs { get; set; }

		/// <summary>
		/// 开平方向 [char][1]
		/// 开平方向
		/// </summary>
		public char FuturesDirection { get; set; }

		/// <summary>
		/// 投机标志 [char][2]
		/// 委托类型
		/// </summary>
		public char HedgeType { get; set; }

		/// <summary>
		/// 委托价格 [double]
		/// </summary>
		public double FutuEntrustPrice { get; set; }


		/// <summary>
		/// 加密之后的密码
		/// </summary>
		public byte[] Pwd
		{
			// Pwd encrypts the current Password on each read, so it always reflects the latest
			// value.
			get
			{
				return Crypto.EncodeExCSharp(Tool.PwdString2Byte(Password));
			}
		}

		/// <summary>
		/// Unlike the other requests, trade_unit sits between branch_no and operator_no, so the
		/// positional value order must follow that placement.
		/// </summary>
		public void InitParams(IT2Packer packer, Comm.IT2DataHandler t2 = null)
		{
			packer.AddField("op_branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", Comm.T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The encrypted password is sent as raw bytes, so the field is declared TYPE_RAW.
			packer.AddField("password", Comm.T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchange_type", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", Comm.T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The entrust_bs, futures_direction and hedge_type fields are each packed as a single
			// char, so each holds exactly one character code.
			packer.AddField("entrust_bs", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("futures_direction", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("hedge_type", Comm.T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// The price is packed as a double, so decimal prices go through binary floating point
			// and may not be represented exactly.
			packer.AddField("futu_entrust_price", Comm.T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);

			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			packer.AddValue(EntrustBs);
			packer.AddValue(FuturesDirection);
			packer.AddValue(HedgeType);
			packer.AddValue(FutuEntrustPrice);

		}

		/// <summary>
		/// This number selects the futures order function, and it must agree with the fields
		/// declared above.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8105000;
			}
		}

	}
}
