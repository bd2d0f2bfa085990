/*
 * Builds the request for function 8105008: a flat set of settable properties that InitParams
 * writes into an IT2Packer as one row. The code first declares every field with a name and wire
 * type, then appends values in the same order, so the AddField list and the AddValue list must
 * stay aligned one to one. The password is never packed as text. The Pwd getter turns Password
 * into bytes and passes them through Crypto.EncodeExCSharp, and that result is sent as a raw
 * field. RequestID is kept on the object but is not written to the packer.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	public class Req8105008 : IApiReq
	{
		public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public int BranchNo { get; set; }

		public string TradeUnit { get; set; }

		public string OperatorNo { get; set; }

		/// <summary>
		/// Recomputed from the current Password on every read, so Password only has to be set
		/// before InitParams runs. The string is first converted by PwdString2Byte, then encoded by
		/// Crypto.EncodeExCSharp.
		/// </summary>
		public byte[] Pwd
		{
			get
			{
				return Crypto.EncodeExCSharp(Password.PwdString2Byte());
			}
		}

		public string Password { get; set; }

		public char PasswordType { get; set; }

		public string UserToken { get; set; }

		public string TraderId { get; set; }

		public string ProdAccount { get; set; }

		public string BrokerId { get; set; }

		public char AccessPlatType { get; set; }

		public string FundAccount { get; set; }

		public string ExchangeType { get; set; }

		public int EntrustNo { get; set; }

		public string PtEntrustReference { get; set; }

		public int PtSessionNo { get; set; }

		public string WithdrawReference { get; set; }

		public int InitDate { get; set; }

		public int EntrustAmount { get; set; }

		public double FutuEntrustPrice { get; set; }

		public double SpringPrice { get; set; }

		public string ConfirmId { get; set; }

		/// <summary>
		/// Read-only and constant for this type; it equals the number in the class name.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8105008;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// Every field is declared with the same trailing arguments, 16000000 and 4; only the
			// name and wire type differ. The order of these calls sets the column order of the
			// packed row.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Declared as raw because the value supplied for it is Pwd, the encoded byte array,
			// not the Password string.
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("password_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("pt_entrust_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("pt_session_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("withdraw_reference", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("init_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("entrust_amount", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("futu_entrust_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			packer.AddField("spring_price", T2PackerFieldType.TYPE_DOUBLE, 16000000, 4);
			packer.AddField("confirm_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// The 24 values follow exactly the 24 field declarations above. For example, the
			// seventh value, Pwd, lands in the seventh field, password. Inserting or moving a
			// field without doing the same for its value shifts every later value into the wrong
			// column. Every value is added unconditionally, so an unset int goes out as 0 and an
			// unset char as '\0'.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(OperatorNo);
			// Reading Pwd here runs the encoding again, so the packed bytes reflect Password as it
			// is at this moment.
			packer.AddValue(Pwd);
			packer.AddValue(PasswordType);
			packer.AddValue(UserToken);
			packer.AddValue(TraderId);
			packer.AddValue(ProdAccount);
			packer.AddValue(BrokerId);
			packer.AddValue(AccessPlatType);
			packer.AddValue(FundAccount);
			packer.AddValue(ExchangeType);
			packer.AddValue(EntrustNo);
			packer.AddValue(PtEntrustReference);
			packer.AddValue(PtSessionNo);
			packer.AddValue(WithdrawReference);
			packer.AddValue(InitDate);
			packer.AddValue(EntrustAmount);
			packer.AddValue(FutuEntrustPrice);
			packer.AddValue(SpringPrice);
			packer.AddValue(ConfirmId);
		}
	}
}
