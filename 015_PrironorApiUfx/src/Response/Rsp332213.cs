/*
 * Holds one bank record: Parser copies the error code, the error text and the bank number, name
 * and account from the unpacker, with empty text as the fallback.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp332213 : IApiRsp
	{
		public int RequestID { get; set; }

		public int ErrorNo { get; set; }

		public string ErrorInfo { get; set; }

		public string BankNo { get; set; }

		public string BankName { get; set; }

		public string BankAccount { get; set; }

		#region IApiRsp Members

		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			// bank_no is read as text here, while Rsp332200 reads a field of the same name as an
			// int.
			this.BankNo = unPacker.GetStr("bank_no", "");
			this.BankName = unPacker.GetStr("bank_name", "");
			this.BankAccount = unPacker.GetStr("bank_account", "");
		}

		#endregion
	}
}
