/*
 * Copies one unpacked record into properties: branch, dates, bank number and name, entrust number,
 * type and status flags, money type, balance and bank error text. Parser reads error_no and
 * error_info along with the other fields and fills every declared property except RequestID.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp339204 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public int BranchNo { get; set; }
		public int InitDate { get; set; }
		public int CurrDate { get; set; }
		public int EntrustTime { get; set; }
		public string BankNo { get; set; }
		public string BankName { get; set; }
		public int EntrustNo { get; set; }
        public char BusinessType { get; set; }
		public string TransType { get; set; }
        public char SourceFlag { get; set; }
		public string MoneyType { get; set; }
		public double OccurBalance { get; set; }
        public char EntrustStatus { get; set; }
        public char BktransStatus { get; set; }
		public string BankErrorInfo { get; set; }
		public string PositionStr { get; set; }
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			BranchNo = unPacker.GetInt("branch_no", 0);
			InitDate = unPacker.GetInt("init_date", 0);
			CurrDate = unPacker.GetInt("curr_date", 0);
			EntrustTime = unPacker.GetInt("entrust_time", 0);
			BankNo = unPacker.GetStr("bank_no", "");
			BankName = unPacker.GetStr("bank_name", "");
			EntrustNo = unPacker.GetInt("entrust_no", 0);
            // BusinessType, SourceFlag, EntrustStatus and BktransStatus are single characters read
            // with GetChar and a space default, while TransType and MoneyType are strings.
            BusinessType = unPacker.GetChar("business_type", ' ');
			TransType = unPacker.GetStr("trans_type", "");
            SourceFlag = unPacker.GetChar("source_flag", ' ');
			MoneyType = unPacker.GetStr("money_type", "");
			OccurBalance = unPacker.GetDouble("occur_balance", 0);
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            BktransStatus = unPacker.GetChar("bktrans_status", ' ');
			ErrorNo = unPacker.GetInt("error_no", 0);
			// BankErrorInfo comes from its own field, bank_error_info, and is stored apart from
			// ErrorInfo.
			BankErrorInfo = unPacker.GetStr("bank_error_info", "");
			PositionStr = unPacker.GetStr("position_str", "");
		}
	}
}
