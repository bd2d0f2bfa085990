/*
 * Reads one unpacked record into properties: error code and text, date, serial number, business
 * flag and name, occurred and post balances, money type, remark and PositionStr.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp339200 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public int InitDate { get; set; }
		public int SerialNo { get; set; }
		public int BusinessFlag { get; set; }
		public string BusinessName { get; set; }
		public double OccurBalance { get; set; }
		public double PostBalance { get; set; }
		public string MoneyType { get; set; }
		public string Remark { get; set; }
		public string PositionStr { get; set; }
		/// <summary>
		/// Unlike the Fuswap replies, this Parser reads error_no and error_info first and then the
		/// record fields. BusinessFlag is an integer here, while MoneyType stays a string.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			InitDate = unPacker.GetInt("init_date", 0);
			SerialNo = unPacker.GetInt("serial_no", 0);
			BusinessFlag = unPacker.GetInt("business_flag", 0);
			BusinessName = unPacker.GetStr("business_name", "");
			OccurBalance = unPacker.GetDouble("occur_balance", 0);
			PostBalance = unPacker.GetDouble("post_balance", 0);
			MoneyType = unPacker.GetStr("money_type", "");
			Remark = unPacker.GetStr("remark", "");
			PositionStr = unPacker.GetStr("position_str", "");
		}
	}
}
