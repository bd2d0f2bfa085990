/*
 * Holds one reply record for futures-account data. Parser copies nine named fields from the
 * unpacker into the matching properties, passing 0, an empty string or a space as each field's
 * fallback value. Parser does not set RequestID, and it never reads the optional data-handler
 * argument.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp331850 : IApiRsp
	{
		public int RequestID { get; set; }

		public int ErrorNo { get; set; }

		public string ErrorInfo { get; set; }

		public string FutuExchType { get; set; }

		public string FuturesAccount { get; set; }

		public char FutuacctStatus { get; set; }

		public char FutuacctType { get; set; }

		public string FutuacctRestricts { get; set; }

		public char MainFlag { get; set; }

		/// <summary>
		/// Copied as text from position_str; Parser does not interpret it.
		/// </summary>
		public string PositionStr { get; set; }

		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.FutuExchType = unPacker.GetStr("futu_exch_type", "");
			this.FuturesAccount = unPacker.GetStr("futures_account", "");
			this.FutuacctStatus = unPacker.GetChar("futuacct_status", ' ');
			this.FutuacctType = unPacker.GetChar("futuacct_type", ' ');
			this.FutuacctRestricts = unPacker.GetStr("futuacct_restricts", "");
			this.MainFlag = unPacker.GetChar("main_flag", ' ');
			this.PositionStr = unPacker.GetStr("position_str", "");
		}
	}
}
