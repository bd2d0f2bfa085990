/*
 * Copies one unpacked record into properties that describe a futures product and its exchange
 * state. Parser reads each named field once, in declaration order, with an empty string or a space
 * as the default.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338341 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public string PositionStr { get; set; }
		public char FutuProductType { get; set; }
		public string FutucodeType { get; set; }
		public char EntradeFlag { get; set; }
		public string FutuExchType { get; set; }
		public char ExchStatus { get; set; }
		/// <summary>
		/// Only the six record fields are read here. ErrorNo and ErrorInfo are left as they were,
		/// which on a fresh instance means 0 and null.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			PositionStr = unPacker.GetStr("position_str", "");
            FutuProductType = unPacker.GetChar("futu_product_type", ' ');
			FutucodeType = unPacker.GetStr("futucode_type", "");
            EntradeFlag = unPacker.GetChar("entrade_flag", ' ');
			FutuExchType = unPacker.GetStr("futu_exch_type", "");
            ExchStatus = unPacker.GetChar("exch_status", ' ');
		}
	}
}
