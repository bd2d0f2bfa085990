/*
 * Parser reads the error code, the error text and a one-character bill_flag from the unpacker, and
 * leaves RequestID and the handler argument untouched.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp331851 : IApiRsp
	{
		public int RequestID { get; set; }

		public int ErrorNo { get; set; }

		public string ErrorInfo { get; set; }

		public char BillFlag { get; set; }

		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.BillFlag = unPacker.GetChar("bill_flag", ' ');
		}
	}
}
