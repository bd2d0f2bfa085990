/*
 * Holds a reply carrying an entrust number, bank number, transfer direction, occasion, amount and
 * currency. Parser copies each of these from the unpacker by field name, along with the error code
 * and text. RequestID is not set here.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp332200 : IApiRsp
	{
		public int RequestID { get; set; }

		public int ErrorNo { get; set; }

		public string ErrorInfo { get; set; }

		public int EntrustNo { get; set; }

		public string EntrustOccasion { get; set; }

		public int BankNo { get; set; }

		public char TransferDirection { get; set; }

		public double OccurBalance { get; set; }

		public string MoneyType { get; set; }

		#region IApiRsp Members

		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.EntrustNo = unPacker.GetInt("entrust_no", 0);
			this.BankNo = unPacker.GetInt("bank_no", 0);
			// Unlike the other char fields in these classes, transfer_direction is given '0' as
			// its fallback rather than a space, so a caller testing for ' ' here would not match.
			this.TransferDirection = unPacker.GetChar("transfer_direction", '0');
			this.EntrustOccasion = unPacker.GetStr("entrust_occasion", "");
			this.OccurBalance = unPacker.GetDouble("occur_balance", 0);
			this.MoneyType = unPacker.GetStr("money_type", "");
		}

		#endregion
	}
}
