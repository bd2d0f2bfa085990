/*
 * Fills properties for one order record from an unpacked reply: date, time and number, exchange,
 * account, stock, side, prices, amounts, type, property, status, cancel text and PositionStr.
 * Parser reads only these record fields, not error_no or error_info, so ErrorNo and ErrorInfo keep
 * their initial values.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp339303 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public int EntrustDate { get; set; }
		public int EntrustTime { get; set; }
		public int EntrustNo { get; set; }
		public string ExchangeType { get; set; }
		public string StockAccount { get; set; }
		public string StockCode { get; set; }
		public string StockName { get; set; }
        public char EntrustBs { get; set; }
		public double EntrustPrice { get; set; }
		public double BusinessPrice { get; set; }
		public int EntrustAmount { get; set; }
		public double BusinessBalance { get; set; }
		public int BusinessAmount { get; set; }
		public int WithdrawAmount { get; set; }
        public char EntrustType { get; set; }
		public string EntrustProp { get; set; }
        public char EntrustStatus { get; set; }
		public string CancelInfo { get; set; }
		public string PositionStr { get; set; }
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			EntrustDate = unPacker.GetInt("entrust_date", 0);
			EntrustTime = unPacker.GetInt("entrust_time", 0);
			EntrustNo = unPacker.GetInt("entrust_no", 0);
			ExchangeType = unPacker.GetStr("exchange_type", "");
			StockAccount = unPacker.GetStr("stock_account", "");
			StockCode = unPacker.GetStr("stock_code", "");
			StockName = unPacker.GetStr("stock_name", "");
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			// EntrustPrice and EntrustAmount are read before BusinessPrice, which differs from the
			// declaration order. Each read names its field, so the sequence does not decide which
			// property gets which value.
			EntrustPrice = unPacker.GetDouble("entrust_price", 0);
			EntrustAmount = unPacker.GetInt("entrust_amount", 0);
			BusinessPrice = unPacker.GetDouble("business_price", 0);
			BusinessBalance = unPacker.GetDouble("business_balance", 0);
			BusinessAmount = unPacker.GetInt("business_amount", 0);
			WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            // EntrustType and EntrustStatus are single chars with a space default, but EntrustProp
            // is a string, so the three use different read calls.
            EntrustType = unPacker.GetChar("entrust_type", ' ');
			EntrustProp = unPacker.GetStr("entrust_prop", "");
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
			CancelInfo = unPacker.GetStr("cancel_info", "");
			PositionStr = unPacker.GetStr("position_str", "");
		}
	}
}
