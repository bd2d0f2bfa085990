/*
 * Holds one row of a fund-flow listing. Parser copies twenty-one named fields into properties:
 * business date, serial number, flag and name, amounts and balances, currency, and stock details.
 * It passes 0, an empty string or a space as the fallbacks. Parser assigns neither RequestID nor
 * BeforBalance, so both keep whatever the caller set or their defaults.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp332252 : IApiRsp
	{
		public int RequestID { get; set; }

		public int ErrorNo { get; set; }

		public string ErrorInfo { get; set; }

		public int BusinessDate { get; set; }

		public int SerialNo { get; set; }

		public int BusinessFlag { get; set; }

		public string BusinessName { get; set; }

		public double OccurBalance { get; set; }

		public double PostBalance { get; set; }

		public string MoneyType { get; set; }

		public string Remark { get; set; }

		public char EntrustBs { get; set; }

		public int OccurAmount { get; set; }

		public string ExchangeType { get; set; }

		public string StockAccount { get; set; }

		public string StockCode { get; set; }

		public string StockName { get; set; }

		public double BusinessPrice { get; set; }

		public int BusinessTime { get; set; }

		public char AssetProp { get; set; }

		public string PositionStr { get; set; }

		public string BankNo { get; set; }

		public double BeforBalance { get; set; }

		#region IApiRsp Members

		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.BusinessDate = unPacker.GetInt("business_date", 0);
			this.SerialNo = unPacker.GetInt("serial_no", 0);
			// business_flag is read as an int, unlike the char flags such as entrust_bs and
			// asset_prop in this class.
			this.BusinessFlag = unPacker.GetInt("business_flag", 0);
			this.BusinessName = unPacker.GetStr("business_name", "");
			this.OccurBalance = unPacker.GetDouble("occur_balance", 0);
			this.PostBalance = unPacker.GetDouble("post_balance", 0);
			this.MoneyType = unPacker.GetStr("money_type", "");
			this.Remark = unPacker.GetStr("remark", "");
			this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			// occur_amount is an int count while occur_balance above is a double, so quantities
			// and money amounts use different types.
			this.OccurAmount = unPacker.GetInt("occur_amount", 0);
			this.ExchangeType = unPacker.GetStr("exchange_type", "");
			this.StockAccount = unPacker.GetStr("stock_account", "");
			this.StockCode = unPacker.GetStr("stock_code", "");
			this.StockName = unPacker.GetStr("stock_name", "");
			// Parser stores each value as read and derives nothing from it, such as a product of
			// price and amount.
			this.BusinessPrice = unPacker.GetDouble("business_price", 0);
			this.BusinessTime = unPacker.GetInt("business_time", 0);
			this.AssetProp = unPacker.GetChar("asset_prop", ' ');
			this.PositionStr = unPacker.GetStr("position_str", "");
			this.BankNo = unPacker.GetStr("bank_no", "");
		}

		#endregion
	}
}
