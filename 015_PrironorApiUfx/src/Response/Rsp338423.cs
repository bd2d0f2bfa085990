/*
 * Maps one unpacked Fuswap record onto properties: account, dates and time, serial number, three
 * single-character flags and AskBalance. Parser reads only these record fields, not error_no or
 * error_info, and each GetChar read defaults to a space.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338423 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public string FundAccount { get; set; }
		public int InitDate { get; set; }
		public int CurrDate { get; set; }
		public int FuswapTime { get; set; }
		public int SerialNo { get; set; }
        public char FuswapFlag { get; set; }
        public char FuswapType { get; set; }
		public double AskBalance { get; set; }
        public char FuswapStatus { get; set; }
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			FundAccount = unPacker.GetStr("fund_account", "");
			InitDate = unPacker.GetInt("init_date", 0);
			CurrDate = unPacker.GetInt("curr_date", 0);
			FuswapTime = unPacker.GetInt("fuswap_time", 0);
			SerialNo = unPacker.GetInt("serial_no", 0);
            FuswapFlag = unPacker.GetChar("fuswap_flag", ' ');
            FuswapType = unPacker.GetChar("fuswap_type", ' ');
			// AskBalance is the only floating-point field and is read with GetDouble, with a
			// default of 0.
			AskBalance = unPacker.GetDouble("ask_balance", 0);
            FuswapStatus = unPacker.GetChar("fuswap_status", ' ');
		}
	}
}
