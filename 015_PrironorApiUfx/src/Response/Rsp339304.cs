/*
 * Copies one unpacked record into properties: date, serial number, stock and account, side, price,
 * time, status and count, entrust number, amounts, balances, fees, exchange fees, remark, report
 * number, exchange rate and identifiers. Parser passes 0, an empty string or a space as defaults.
 * It does not read error_no or error_info, so ErrorNo and ErrorInfo keep their initial values.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp339304 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public int InitDate { get; set; }
		public int SerialNo { get; set; }
		public string ExchangeType { get; set; }
		public string StockAccount { get; set; }
		public string StockCode { get; set; }
		public string StockName { get; set; }
        public char EntrustBs { get; set; }
		public double BusinessPrice { get; set; }
		public int BusinessTime { get; set; }
        /// <summary>
        /// BusinessStatus is a char read with GetChar, while BusinessTimes is an int; Parser reads
        /// the two one after the other near its start.
        /// </summary>
        public char BusinessStatus { get; set; }
		public int BusinessTimes { get; set; }
		public int EntrustNo { get; set; }
		public double BusinessBalance { get; set; }
		public int BusinessAmount { get; set; }
		public int OccurAmount { get; set; }
		public double OccurBalance { get; set; }
		public double PostBalance { get; set; }
		public int PostAmount { get; set; }
		public double Fare0 { get; set; }
		public double Fare1 { get; set; }
		public double Fare2 { get; set; }
		public double Fare3 { get; set; }
		public double Farex { get; set; }
		public string Remark { get; set; }
		public int ReportNo { get; set; }
		public double ExchangeRate { get; set; }
		public string PositionStr { get; set; }
		public string OrderId { get; set; }
		public string BusinessId { get; set; }
		public double ExchangeFare { get; set; }
		public double ExchangeFare0 { get; set; }
		public double ExchangeFare1 { get; set; }
		public double ExchangeFare2 { get; set; }
		public double ExchangeFare3 { get; set; }
		public double ExchangeFare4 { get; set; }
		public double ExchangeFare5 { get; set; }
		public double ExchangeFare6 { get; set; }
		public double ExchangeFarex { get; set; }
		public double ClearFare0 { get; set; }
		public double StandardFare0 { get; set; }
		public int CurrTime { get; set; }
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			InitDate = unPacker.GetInt("init_date", 0);
			SerialNo = unPacker.GetInt("serial_no", 0);
			// Reads do not follow the declaration order: BusinessTimes and BusinessStatus come
			// right after SerialNo, and BusinessTime is read only after EntrustNo.
			BusinessTimes = unPacker.GetInt("business_times", 0);
            BusinessStatus = unPacker.GetChar("business_status", ' ');
			ExchangeType = unPacker.GetStr("exchange_type", "");
			StockAccount = unPacker.GetStr("stock_account", "");
			StockCode = unPacker.GetStr("stock_code", "");
			StockName = unPacker.GetStr("stock_name", "");
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			BusinessPrice = unPacker.GetDouble("business_price", 0);
			// The amount fields are ints and the balance fields are doubles, so changing a
			// property's type means changing its read call from GetInt to GetDouble or back.
			OccurAmount = unPacker.GetInt("occur_amount", 0);
			BusinessBalance = unPacker.GetDouble("business_balance", 0);
			BusinessAmount = unPacker.GetInt("business_amount", 0);
			OccurBalance = unPacker.GetDouble("occur_balance", 0);
			PostBalance = unPacker.GetDouble("post_balance", 0);
			PostAmount = unPacker.GetInt("post_amount", 0);
			EntrustNo = unPacker.GetInt("entrust_no", 0);
			BusinessTime = unPacker.GetInt("business_time", 0);
			// Fare0 to Fare3 and Farex, then ExchangeFare with ExchangeFare0 to ExchangeFare6 and
			// ExchangeFarex, are separate doubles, each read from its own field with a default of
			// 0. No totals are computed here.
			Fare0 = unPacker.GetDouble("fare0", 0);
			Fare1 = unPacker.GetDouble("fare1", 0);
			Fare2 = unPacker.GetDouble("fare2", 0);
			Fare3 = unPacker.GetDouble("fare3", 0);
			Farex = unPacker.GetDouble("farex", 0);
			Remark = unPacker.GetStr("remark", "");
			ReportNo = unPacker.GetInt("report_no", 0);
			ExchangeRate = unPacker.GetDouble("exchange_rate", 0);
			// PositionStr, OrderId and BusinessId are strings copied as they come, with an empty
			// default.
			PositionStr = unPacker.GetStr("position_str", "");
			OrderId = unPacker.GetStr("order_id", "");
			BusinessId = unPacker.GetStr("business_id", "");
			ExchangeFare = unPacker.GetDouble("exchange_fare", 0);
			ExchangeFare0 = unPacker.GetDouble("exchange_fare0", 0);
			ExchangeFare1 = unPacker.GetDouble("exchange_fare1", 0);
			ExchangeFare2 = unPacker.GetDouble("exchange_fare2", 0);
			ExchangeFare3 = unPacker.GetDouble("exchange_fare3", 0);
			ExchangeFare4 = unPacker.GetDouble("exchange_fare4", 0);
			ExchangeFare5 = unPacker.GetDouble("exchange_fare5", 0);
			ExchangeFare6 = unPacker.GetDouble("exchange_fare6", 0);
			ExchangeFarex = unPacker.GetDouble("exchange_farex", 0);
			ClearFare0 = unPacker.GetDouble("clear_fare0", 0);
			StandardFare0 = unPacker.GetDouble("standard_fare0", 0);
		}
	}
}
