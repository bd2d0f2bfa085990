/*
 * Maps one unpacked reply record onto typed properties: Parser reads the error code and text plus
 * a config number and status, passing 0 or an empty string as each read's default.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp338332 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public int ConfigNo { get; set; }
		public string ConfigStatus { get; set; }
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			ConfigNo = unPacker.GetInt("config_no", 0);
			ConfigStatus = unPacker.GetStr("config_status", "");
		}
	}
}
