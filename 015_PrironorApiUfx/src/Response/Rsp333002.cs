/*
 * Holds the reply to an order-entry request. Parser reads the error fields, init date, entrust,
 * batch and report numbers, seat, time and the two order ids from the unpacker. Parser does not
 * fill DirectNo, EntrustReference, SessionNo, CombiNo or RequestID.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 333002响应解析器
	/// </summary>
	public class Rsp333002 : IApiRsp
	{
		public int RequestID { get; set; }

		public int ErrorNo { get; set; }

		public string ErrorInfo { get; set; }

		public int InitDate { get; set; }

		public int DirectNo { get; set; }

		public int EntrustNo { get; set; }

		public string EntrustReference { get; set; }

		public int SessionNo { get; set; }

		public int BatchNo { get; set; }

		public int EntrustTime { get; set; }

		public string CombiNo { get; set; }

		public int ReportNo { get; set; }

		public string SeatNo { get; set; }

		public string OrderId { get; set; }

		public string OrigOrderId { get; set; }

		#region IApiRsp Members

		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.InitDate = unPacker.GetInt("init_date", 0);

			// entrust_no is read as an int with 0 as fallback, so a reply without it yields
			// EntrustNo 0.
			this.EntrustNo = unPacker.GetInt("entrust_no", 0);
			this.BatchNo = unPacker.GetInt("batch_no", 0);
			this.ReportNo = unPacker.GetInt("report_no", 0);
			this.SeatNo = unPacker.GetStr("seat_no", "");
			this.EntrustTime = unPacker.GetInt("entrust_time", 0);
			// order_id and orig_order_id are strings, unlike the int entrust and report numbers.
			this.OrderId = unPacker.GetStr("order_id", "");
			this.OrigOrderId = unPacker.GetStr("orig_order_id", "");
		}

		#endregion
	}
}
