/*
 * Holds one row of an order listing. Parser reads thirty-one named fields from the unpacker into
 * properties: account, order number, price, amount, status, time and id fields. It passes 0, an
 * empty string or a space as the fallbacks. Each value is stored as read; Parser computes nothing
 * from the fields and does not check them against each other.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 333101响应解析器
    /// </summary>
	public class Rsp333101 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public int InitDate { get; set; }
		public int BranchNo { get; set; }
		public string OperatorNo { get; set; }
		public string PtinvestAccount { get; set; }
		public string TradeUnit { get; set; }
		public int BatchNo { get; set; }
		public int EntrustNo { get; set; }
		public string ExchangeType { get; set; }
		public string StockCode { get; set; }
		public char EntrustBs { get; set; }
		public double EntrustPrice { get; set; }
		public int EntrustAmount { get; set; }
		public int BusinessAmount { get; set; }
		public double BusinessPrice { get; set; }
		public char EntrustType { get; set; }
		public char EntrustStatus { get; set; }
		public int EntrustTime { get; set; }
		public int EntrustDate { get; set; }
		public string EntrustProp { get; set; }
		public string StockName { get; set; }
		public string CancelInfo { get; set; }
		public int WithdrawAmount { get; set; }
		public int DirectNo { get; set; }
		public string SchemeNo { get; set; }
		public string SchemedetailNo { get; set; }
		public double BusinessBalance { get; set; }
		public char WithdrawFlag { get; set; }
		public int ReportTime { get; set; }
		public char AssetProp { get; set; }
		public char CashgroupProp { get; set; }
		public string EntrustReference { get; set; }
		public int SessionNo { get; set; }
		public int SerialNo { get; set; }
		public string CombiNo { get; set; }
		public string PositionStr { get; set; }
		public int ReportNo { get; set; }
		public string MeetingSeq { get; set; }
		public string OrderId { get; set; }
		public string OrigOrderId { get; set; }
		public string StockType { get; set; }
		public string OpStation { get; set; }

		#region IApiRsp Members
		/// <summary>
		/// Of the properties, only those assigned below are filled. BranchNo, OperatorNo, DirectNo,
		/// SchemeNo, SchemedetailNo, BusinessBalance, WithdrawFlag, AssetProp, CashgroupProp,
		/// SessionNo, SerialNo and CombiNo keep their defaults.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.InitDate = unPacker.GetInt("init_date", 0);
			// As in Rsp333000, TradeUnit is filled from fund_account, and PtinvestAccount from
			// stock_account below.
			this.TradeUnit = unPacker.GetStr("fund_account", "");
			this.BatchNo = unPacker.GetInt("batch_no", 0);
			this.EntrustNo = unPacker.GetInt("entrust_no", 0);
			this.ExchangeType = unPacker.GetStr("exchange_type", "");
			this.PtinvestAccount = unPacker.GetStr("stock_account", "");
			this.StockCode = unPacker.GetStr("stock_code", "");
			this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			// Prices are doubles and amounts are ints, each with 0 as fallback, so a reply lacking
			// these fields shows BusinessAmount 0 and BusinessPrice 0.
			this.EntrustPrice = unPacker.GetDouble("entrust_price", 0);
			this.EntrustAmount = unPacker.GetInt("entrust_amount", 0);
			// BusinessAmount, EntrustAmount and WithdrawAmount are separate reads; Parser does not
			// check that they add up or derive one from another.
			this.BusinessAmount = unPacker.GetInt("business_amount", 0);
			this.BusinessPrice = unPacker.GetDouble("business_price", 0);
			this.ReportNo = unPacker.GetInt("report_no", 0);
			this.ReportTime = unPacker.GetInt("report_time", 0);
			this.EntrustType = unPacker.GetChar("entrust_type", ' ');
			// entrust_status and entrust_type above are single characters, each passed a space as
			// its fallback.
			this.EntrustStatus = unPacker.GetChar("entrust_status", ' ');
			// entrust_time, entrust_date and report_time stay plain ints with 0 as fallback and
			// are not turned into dates.
			this.EntrustTime = unPacker.GetInt("entrust_time", 0);
			this.EntrustDate = unPacker.GetInt("entrust_date", 0);
			this.EntrustProp = unPacker.GetStr("entrust_prop", "");
			this.EntrustReference = unPacker.GetStr("entrust_reference", "");
			this.StockName = unPacker.GetStr("stock_name", "");
			this.CancelInfo = unPacker.GetStr("cancel_info", "");
			this.WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
			// position_str is copied as text and is not interpreted here.
			this.PositionStr = unPacker.GetStr("position_str", "");
			this.MeetingSeq = unPacker.GetStr("meeting_seq", "");
			// order_id and orig_order_id are strings, while entrust_no and report_no are ints.
			this.OrderId = unPacker.GetStr("order_id", "");
			this.OrigOrderId = unPacker.GetStr("orig_order_id", "");
			this.StockType = unPacker.GetStr("stock_type", "");
			this.OpStation = unPacker.GetStr("op_station", "");
		}
		#endregion
	}
}
