/*
 * Builds the request for function 8106003: operator credentials, account identifiers and query
 * fields such as futu_code, entrust_bs, sort_direction, query_mode, request_num, hedge_flag and
 * position_str. InitParams declares 21 fields, then adds 21 values in the same order, and the
 * password goes out as the encoded raw bytes from Pwd. No role_type or password_type field is part
 * of this request.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Extend;
using Prironor.Api.Ufx.Impl;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Request
{
	public class Req8106003 : IApiReq
	{
		public int RequestID { get; set; }

		public int OpBranchNo { get; set; }

		public char OpEntrustWay { get; set; }

		public string OpStation { get; set; }

		public string OperatorNo { get; set; }

		/// <summary>
		/// Recomputed from Password on each read via PwdString2Byte and Crypto.EncodeExCSharp, so
		/// the packed bytes follow whatever Password holds when InitParams runs.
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

		public char EntrustBs { get; set; }

		public char SortDirection { get; set; }

		public char QueryMode { get; set; }

		public int RequestNum { get; set; }

		public char HedgeFlag { get; set; }

		public string PositionStr { get; set; }

		/// <summary>
		/// Constant id for this request type, read-only.
		/// </summary>
		public int FunctionID
		{
			get
			{
				return 8106003;
			}
		}

		public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
		{
			// 21 declarations, all with the same 16000000 and 4 arguments; their order sets the
			// columns that the values below fill.
			packer.AddField("op_branch_no", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("op_entrust_way", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("op_station", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			packer.AddField("operator_no", T2PackerFieldType.TYPE_STRING, 16000000, 4);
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
			packer.AddField("entrust_bs", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("sort_direction", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("query_mode", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("request_num", T2PackerFieldType.TYPE_INT, 16000000, 4);
			packer.AddField("hedge_flag", T2PackerFieldType.TYPE_CHAR, 16000000, 4);
			packer.AddField("position_str", T2PackerFieldType.TYPE_STRING, 16000000, 4);
			// Values follow the field order one for one: the fifth value, Pwd, fills the raw
			// password field, and EntrustBs, SortDirection and QueryMode fill the three
			// consecutive char fields declared for them. Every value is added unconditionally, so
			// a char left unset is packed as '\0' and an int as 0.
			packer.AddValue(OpBranchNo);
			packer.AddValue(OpEntrustWay);
			packer.AddValue(OpStation);
			packer.AddValue(OperatorNo);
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
			packer.AddValue(EntrustBs);
			packer.AddValue(SortDirection);
			packer.AddValue(QueryMode);
			packer.AddValue(RequestNum);
			// HedgeFlag sits between request_num and position_str in both lists; moving it in one
			// list alone would swap a char into an int or string column.
			packer.AddValue(HedgeFlag);
			packer.AddValue(PositionStr);
		}
	}
}
