/*
 * Builds the request for function 8106002 with operator credentials, role_type, account
 * identifiers, and fields for code, sort direction, request count, position string, retrans type,
 * business serial number and ptcombi number. InitParams declares 22 fields and then appends 22
 * values in the same order, so the two lists must be edited together. The password is packed as
 * the raw bytes produced by Pwd, not as the Password string. RequestID is not written to the
 * packer.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	public class Req8106002 : IApiReq
	{
		public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public string OperatorNo { get; set; }

		public char RoleType { get; set; }

		/// <summary>
		/// Derived freshly from Password each time it is read, through PwdString2Byte and then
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

		public string UserToken { get; set; }

		public int BranchNo { get; set; }

		public string TradeUnit { get; set; }

		public string TraderId { get; set; }

		public string ProdAccount { get; set; }

		public string BrokerId { get; set; }

		public char AccessPlatType { get; set; }

		public string FundAccount { get; set; }

		public string ExchangeType { get; set; }

		public string FutuCode { get; set; }

		public char SortDirection { get; set; }

		public int RequestNum { get; set; }

		public string PositionStr { get; set; }

		public char RetransType { get; set; }

		public int BusinessSerialNo { get; set; }

		public string PtcombiNo { get; set; }

		/// <summary>
		/// Constant id for this request type, read-only.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8106002;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// 22 declarations with identical trailing arguments; position six is the raw password
			// column, which takes Pwd below.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("role_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("password", T2PackerFieldType.TYPE_RAW, 16000000, 4);
			packer.AddField("user_token", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("trade_unit", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("trader_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("prod_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("broker_id", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("access_plat_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("fund_account", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("exchange_type", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("futu_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("retrans_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("business_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// 22 values mirroring the field order above, so the sixth value, Pwd, fills password
			// and the last, PtcombiNo, fills ptcombi_no. Unset ints and chars are still packed, as
			// 0 and '\0'.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(OperatorNo);
			packer.AddValue(RoleType);
			packer.AddValue(Pwd);
			packer.AddValue(UserToken);
			packer.AddValue(BranchNo);
			packer.AddValue(TradeUnit);
			packer.AddValue(TraderId);
			packer.AddValue(ProdAccount);
			packer.AddValue(BrokerId);
			packer.AddValue(AccessPlatType);
			packer.AddValue(FundAccount);
			packer.AddValue(ExchangeType);
			packer.AddValue(FutuCode);
			packer.AddValue(SortDirection);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
			packer.AddValue(RetransType);
			// BusinessSerialNo is an int and its field is TYPE_INT; keeping these types paired
			// matters because each value is placed purely by position.
			packer.AddValue(BusinessSerialNo);
			packer.AddValue(PtcombiNo);
		}
	}
}
