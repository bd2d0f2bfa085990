/*
 * Reads the error code, error text and a serial number from one unpacked record. Both integer
 * fields pass 0 as the default to GetInt.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338418 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public int SerialNo { get; set; }
		public string ErrorInfo { get; set; }
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			SerialNo = unPacker.GetInt("serial_no", 0);
		}
	}
}
