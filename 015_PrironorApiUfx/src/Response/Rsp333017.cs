/*
 * Holds a reply that refers to an earlier order. Parser reads the error fields and the init date.
 * It also reads a current entrust number together with the earlier order's entrust number, report
 * number and status, plus seat, exchange, stock code, currency and order ids. Parser does not fill
 * DirectNo, EntrustReference, SessionNo or RequestID.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 333017响应解析器
	/// </summary>
	public class Rsp333017 : IApiRsp
	{
		public int RequestID { get; set; }

		public int ErrorNo { get; set; }

		public string ErrorInfo { get; set; }

		public int InitDate { get; set; }

		public int DirectNo { get; set; }

		public int EntrustNo { get; set; }

		public string EntrustReference { get; set; }

		public int SessionNo { get; set; }

		public int EntrustNoOld { get; set; }

		public string ExchangeType { get; set; }

		public string StockCode { get; set; }

		public string MoneyType { get; set; }

		public char EntrustStatusOld { get; set; }

		public int ReportNoOld { get; set; }

		public string OrderId { get; set; }

		public string OrigOrderId { get; set; }

		public string SeatNo { get; set; }

		#region IApiRsp Members

		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.InitDate = unPacker.GetInt("init_date", 0);
			this.EntrustNo = unPacker.GetInt("entrust_no", 0);
			// EntrustNo and EntrustNoOld come from separate fields, so both numbers are kept side
			// by side.
			this.EntrustNoOld = unPacker.GetInt("entrust_no_old", 0);
			this.ReportNoOld = unPacker.GetInt("report_no_old", 0);
			this.SeatNo = unPacker.GetStr("seat_no", "");
			this.ExchangeType = unPacker.GetStr("exchange_type", "");
			this.StockCode = unPacker.GetStr("stock_code", "");
			this.MoneyType = unPacker.GetStr("money_type", "");
			// entrust_status_old is a single character, passed a space as its fallback.
			this.EntrustStatusOld = unPacker.GetChar("entrust_status_old", ' ');
			this.OrderId = unPacker.GetStr("order_id", "");
			this.OrigOrderId = unPacker.GetStr("orig_order_id", "");
		}
		#endregion
	}
}
