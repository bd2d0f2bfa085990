/*
 * Builds the request for function 8106000: operator credentials plus account identifiers and a
 * money_type string, packed as one row by InitParams. There are fourteen fields, declared first
 * and then filled in the same order. The password is sent as the encoded bytes from Pwd, typed
 * raw. Unlike the 8105008 and 8105009 requests, no password_type field is declared or sent.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	public class Req8106000 : IApiReq
	{
		public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public string OperatorNo { get; set; }

		/// <summary>
		/// Computed on each read from Password through PwdString2Byte and Crypto.EncodeExCSharp, so
		/// it always follows the latest Password value.
		/// </summary>
		public byte[] Pwd
		{
			get
			{
				return Crypto.EncodeExCSharp(Password.PwdString2Byte());
			}
		}

		public string Password { get; set; }

		public string UserToken { get; set; }

		public int BranchNo { get; set; }

		public string TradeUnit { get; set; }

		public string MoneyType { get; set; }

		public string TraderId { get; set; }

		public string ProdAccount { get; set; }

		public string BrokerId { get; set; }

		public char AccessPlatType { get; set; }

		public string FundAccount { get; set; }

		/// <summary>
		/// Constant id for this request type, read-only.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8106000;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Fourteen declarations sharing the same trailing 16000000 and 4 arguments; their
			// order fixes the column order the values below must follow.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("money_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values go in the same order as the fields, so position five is Pwd for the raw
			// password field and position nine is MoneyType for money_type. Every property is
			// added whether set or not, so default values (0, '\0', null) are packed as they are.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(OperatorNo);
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(MoneyType);
			packer.AddValue(TraderId);
			packer.AddValue(ProdAccount);
			packer.AddValue(BrokerId);
			packer.AddValue(AccessPlatType);
			packer.AddValue(FundAccount);
		}
	}
}
