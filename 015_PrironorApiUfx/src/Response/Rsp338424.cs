/*
 * Holds the same fields as Rsp338423 plus PositionStr, all filled from one unpacked record by
 * Parser. Error_no and error_info are not read, so ErrorNo and ErrorInfo keep their initial
 * values.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338424 : IApiRsp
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
		public string PositionStr { get; set; }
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
			// PositionStr is read last and kept as a plain string with an empty default; nothing
			// in this class interprets it.
			PositionStr = unPacker.GetStr("position_str", "");
		}
	}
}
