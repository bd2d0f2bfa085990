/*
 * Fills the error fields plus ArType and ArServers from one unpacked record. The single-character
 * field is read with GetChar and defaults to a space rather than an empty string.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338415 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public char ArType { get; set; }
		public string ArServers { get; set; }
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
            ArType = unPacker.GetChar("ar_type", ' ');
			ArServers = unPacker.GetStr("ar_servers", "");
		}
	}
}
