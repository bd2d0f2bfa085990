/*
 * Builds the request for function 8106001. It carries operator credentials, a role_type, account
 * identifiers, and a wide set of filter and position fields, all written by InitParams as one
 * 29-column row. As in the other requests, the field declarations come first and the values follow
 * in identical order, with the password packed as the encoded raw bytes from Pwd. Several char and
 * int properties here have no default other than the language's '\0' and 0, and these are packed
 * as is when left unset.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	public class Req8106001 : IApiReq
	{
		public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public string OperatorNo { get; set; }

		/// <summary>
		/// Packed as a char right after operator_no and before password, so its position in both
		/// lists must stay fixed.
		/// </summary>
		public char RoleType { get; set; }

		/// <summary>
		/// Read-only bytes derived from Password on every access by PwdString2Byte then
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

		public string EnEntrustStatus { get; set; }

		public char SortDirection { get; set; }

		public int EntrustNo { get; set; }

		public char EntrustType { get; set; }

		public int RequestNum { get; set; }

		public string PositionStr { get; set; }

		public int DirectNo { get; set; }

		public string ArbitCode { get; set; }

		public char WeaveType { get; set; }

		public char RetransType { get; set; }

		public int EntrustSerialNo { get; set; }

		public string PtcombiNo { get; set; }

		public int InitDate { get; set; }

		/// <summary>
		/// Constant id for this request type, read-only.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8106001;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// 29 field declarations, each with the same 16000000 and 4 arguments; the name and
			// wire type are the only parts that vary. The order here is the column order.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("role_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			// The raw type matches the byte array from Pwd that fills this column.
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
			packer.AddField("en_entrust_status", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("entrust_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("entrust_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("direct_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("arbit_code", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("weave_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("retrans_type", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("entrust_serial_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("ptcombi_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("init_date", T2PackerFieldType.TYPE_INT, 16000000, 4);
			// 29 values in the same order as the fields, so the sixth value, Pwd, fills the sixth
			// field, password, and the last value, InitDate, fills init_date. A change to one list
			// without the matching change to the other misaligns every later column.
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
			packer.AddValue(EnEntrustStatus);
			// SortDirection is a char and its field is TYPE_CHAR. Each value's C# type matches the
			// wire type declared for its position, for example int with TYPE_INT.
			packer.AddValue(SortDirection);
			packer.AddValue(EntrustNo);
			packer.AddValue(EntrustType);
			packer.AddValue(RequestNum);
			packer.AddValue(PositionStr);
			packer.AddValue(DirectNo);
			packer.AddValue(ArbitCode);
			packer.AddValue(WeaveType);
			packer.AddValue(RetransType);
			packer.AddValue(EntrustSerialNo);
			packer.AddValue(PtcombiNo);
			packer.AddValue(InitDate);
		}
	}
}
