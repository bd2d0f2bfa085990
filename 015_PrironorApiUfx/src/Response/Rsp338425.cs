/*
 * Parses one unpacked record into the same Fuswap fields that Rsp338423 carries: account, dates,
 * time, serial number, flags, status and AskBalance. Parser does not read error_no or error_info.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338425 : IApiRsp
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
		/// <summary>
		/// Single-character flags are read through GetChar with a space as default, integers
		/// through GetInt with 0, and AskBalance through GetDouble.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			FundAccount = unPacker.GetStr("fund_account", "");
			InitDate = unPacker.GetInt("init_date", 0);
			CurrDate = unPacker.GetInt("curr_date", 0);
			FuswapTime = unPacker.GetInt("fuswap_time", 0);
			SerialNo = unPacker.GetInt("serial_no", 0);
            FuswapFlag = unPacker.GetChar("fuswap_flag", ' ');
            FuswapType = unPacker.GetChar("fuswap_type", ' ');
			AskBalance = unPacker.GetDouble("ask_balance", 0);
            FuswapStatus = unPacker.GetChar("fuswap_status", ' ');
		}
	}
}
