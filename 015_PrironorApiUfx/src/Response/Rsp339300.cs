/*
 * Maps one unpacked record with over fifty fields onto properties: dates, client and account
 * identifiers, stock code and name, prices, amounts, balances, fees and exchange fees. Parser
 * reads every field by name with GetInt, GetStr, GetChar or GetDouble, choosing the call by the
 * property's C# type, and passes 0, an empty string or a space as the default. It does not read
 * error_no or error_info, so ErrorNo and ErrorInfo keep their initial values, and RequestID is
 * left untouched too.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp339300 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public int InitDate { get; set; }
		public int EntrustDate { get; set; }
		public int DateBack { get; set; }
		public int BusinessFlag { get; set; }
        /// <summary>
        /// EntrustBs, UncomeFlag, EntrustWay and BusinessType are chars. Changing any of them to
        /// string would mean switching its read from GetChar to GetStr, or the assignment will not
        /// compile.
        /// </summary>
        public char BusinessType { get; set; }
		public string ExchangeType { get; set; }
		public string ClientId { get; set; }
		public string FundAccount { get; set; }
		public string ClientName { get; set; }
		public string MoneyType { get; set; }
		public string StockAccount { get; set; }
		public string SeatNo { get; set; }
		public string StockCode { get; set; }
		public string StockName { get; set; }
        public char EntrustBs { get; set; }
        public char UncomeFlag { get; set; }
		public double BusinessPrice { get; set; }
		/// <summary>
		/// Amount fields such as OccurAmount, BusinessAmount and PostAmount are ints, while price
		/// and balance fields are doubles; the read method used for each must match that type.
		/// </summary>
		public int OccurAmount { get; set; }
		public double BusinessBalance { get; set; }
		public int BusinessAmount { get; set; }
		public double OccurBalance { get; set; }
		public double ClearBalance { get; set; }
		public double PostBalance { get; set; }
		public int PostAmount { get; set; }
		public int EntrustNo { get; set; }
        public char EntrustWay { get; set; }
		public int BusinessNo { get; set; }
		public int ReportTime { get; set; }
		public int BusinessTime { get; set; }
		public string BusinessName { get; set; }
		/// <summary>
		/// Fare0 to Fare3 and Farex form one group, and ExchangeFare0 to ExchangeFare6 with
		/// ExchangeFare and ExchangeFarex form another. Each is a separate double read from its own
		/// field.
		/// </summary>
		public double Fare0 { get; set; }
		public double Fare1 { get; set; }
		public double Fare2 { get; set; }
		public double Fare3 { get; set; }
		public double Farex { get; set; }
		public double Brokerage { get; set; }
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
		/// <summary>
		/// Reads follow the order in which the properties are declared, and each names its field
		/// explicitly. A new property therefore needs both a declaration and a line here before it
		/// gets filled.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			// InitDate, EntrustDate and DateBack are plain ints; no date parsing happens in this
			// class.
			InitDate = unPacker.GetInt("init_date", 0);
			EntrustDate = unPacker.GetInt("entrust_date", 0);
			DateBack = unPacker.GetInt("date_back", 0);
			BusinessFlag = unPacker.GetInt("business_flag", 0);
            BusinessType = unPacker.GetChar("business_type", ' ');
			ExchangeType = unPacker.GetStr("exchange_type", "");
			ClientId = unPacker.GetStr("client_id", "");
			FundAccount = unPacker.GetStr("fund_account", "");
			ClientName = unPacker.GetStr("client_name", "");
			MoneyType = unPacker.GetStr("money_type", "");
			StockAccount = unPacker.GetStr("stock_account", "");
			SeatNo = unPacker.GetStr("seat_no", "");
			StockCode = unPacker.GetStr("stock_code", "");
			StockName = unPacker.GetStr("stock_name", "");
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            UncomeFlag = unPacker.GetChar("uncome_flag", ' ');
			// BusinessPrice, BusinessBalance and the other money values pass 0 as the default to
			// GetDouble, where the int literal 0 converts to 0.0.
			BusinessPrice = unPacker.GetDouble("business_price", 0);
			OccurAmount = unPacker.GetInt("occur_amount", 0);
			BusinessBalance = unPacker.GetDouble("business_balance", 0);
			BusinessAmount = unPacker.GetInt("business_amount", 0);
			OccurBalance = unPacker.GetDouble("occur_balance", 0);
			ClearBalance = unPacker.GetDouble("clear_balance", 0);
			PostBalance = unPacker.GetDouble("post_balance", 0);
			PostAmount = unPacker.GetInt("post_amount", 0);
			EntrustNo = unPacker.GetInt("entrust_no", 0);
            EntrustWay = unPacker.GetChar("entrust_way", ' ');
			BusinessNo = unPacker.GetInt("business_no", 0);
			ReportTime = unPacker.GetInt("report_time", 0);
			BusinessTime = unPacker.GetInt("business_time", 0);
			BusinessName = unPacker.GetStr("business_name", "");
			Fare0 = unPacker.GetDouble("fare0", 0);
			Fare1 = unPacker.GetDouble("fare1", 0);
			Fare2 = unPacker.GetDouble("fare2", 0);
			Fare3 = unPacker.GetDouble("fare3", 0);
			Farex = unPacker.GetDouble("farex", 0);
			Brokerage = unPacker.GetDouble("brokerage", 0);
			Remark = unPacker.GetStr("remark", "");
			ReportNo = unPacker.GetInt("report_no", 0);
			// ExchangeRate is stored as received; no balance or fee in this class is converted
			// with it.
			ExchangeRate = unPacker.GetDouble("exchange_rate", 0);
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
