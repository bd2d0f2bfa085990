/*
 * Holds one row of a bank-transfer entrust listing. Parser reads twenty-one field values from the
 * unpacker into properties of matching type, using 0, an empty string or a space as fallbacks.
 * PositionStr is copied through unchanged and is not interpreted. Parser does not use RequestID or
 * the handler argument.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp332250 : IApiRsp
	{
		public int RequestID { get; set; }

		public int ErrorNo { get; set; }

		public string ErrorInfo { get; set; }

		public int BranchNo { get; set; }

		public string FundAccount { get; set; }

		public string BankNo { get; set; }

		public string BankName { get; set; }

		public string TransName { get; set; }

		public int EntrustNo { get; set; }

		public char BusinessType { get; set; }

		public char SourceFlag { get; set; }

		public string MoneyType { get; set; }

		public double OccurBalance { get; set; }

		public int EntrustTime { get; set; }

		public char EntrustStatus { get; set; }

		public char BktransStatus { get; set; }

		public string CancelInfo { get; set; }

		public string BankErrorInfo { get; set; }

		public string Remark { get; set; }

		public char AssetProp { get; set; }

		public string PositionStr { get; set; }

		public string OpStation { get; set; }

		#region IApiRsp Members

		/// <summary>
		/// Each property is filled by looking up its field name in the unpacker, not by column
		/// position.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.BranchNo = unPacker.GetInt("branch_no",0);
			this.FundAccount = unPacker.GetStr("fund_account", "");
			this.BankNo = unPacker.GetStr("bank_no", "");
			this.BankName = unPacker.GetStr("bank_name", "");
			this.TransName = unPacker.GetStr("trans_name", "");
			// EntrustNo and EntrustTime are read as ints with 0 as fallback, so a reply lacking
			// either yields 0.
			this.EntrustNo = unPacker.GetInt("entrust_no", 0);
			// BusinessType, SourceFlag, EntrustStatus, BktransStatus and AssetProp are single
			// characters, each passed a space as its fallback.
			this.BusinessType = unPacker.GetChar("business_type", ' ');
			this.SourceFlag = unPacker.GetChar("source_flag", ' ');
			this.MoneyType = unPacker.GetStr("money_type", "");
			// occur_balance is read as a double with 0 as fallback, so fractional amounts are kept
			// and a missing amount reads as zero.
			this.OccurBalance = unPacker.GetDouble("occur_balance", 0);
			this.EntrustTime = unPacker.GetInt("entrust_time", 0);
			this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
			this.BktransStatus = unPacker.GetChar("bktrans_status", ' ');
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.CancelInfo = unPacker.GetStr("cancel_info", "");
			this.BankErrorInfo = unPacker.GetStr("bank_error_info", "");
			this.Remark = unPacker.GetStr("remark", "");
			this.AssetProp = unPacker.GetChar("asset_prop", ' ');
			this.PositionStr = unPacker.GetStr("position_str", "");
			this.OpStation = unPacker.GetStr("op_station", "");
		}

		#endregion
	}
}
