/*
 * Turns one unpacked record into a message entry with account, dates, type, title and content.
 * Parser does not read error_no or error_info, so those properties stay at their initial values.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338422 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public string PositionStr { get; set; }
		public int InitDate { get; set; }
		public int UpdateTime { get; set; }
		public string FundAccount { get; set; }
        public char MessageType { get; set; }
		public string MessageTitle { get; set; }
		public string Content { get; set; }
		/// <summary>
		/// InitDate and UpdateTime are kept as the raw integers the unpacker returns; no conversion
		/// to a date type happens here.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			PositionStr = unPacker.GetStr("position_str", "");
			InitDate = unPacker.GetInt("init_date", 0);
			UpdateTime = unPacker.GetInt("update_time", 0);
			FundAccount = unPacker.GetStr("fund_account", "");
            MessageType = unPacker.GetChar("message_type", ' ');
			MessageTitle = unPacker.GetStr("message_title", "");
			Content = unPacker.GetStr("content", "");
		}
	}
}
