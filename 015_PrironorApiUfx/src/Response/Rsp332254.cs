/*
 * Holds a fund-balance reply. Parser copies the error fields, the currency and eight balance
 * figures from the unpacker, reading the figures as doubles with 0 as fallback. Parser does not
 * fill BranchNo, PtinvestAccount, TradeUnit, TotalAsset, SumIncome, MarketValue or PositionStr, so
 * they hold their defaults unless the caller sets them.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp332254 : IApiRsp
	{
		public int RequestID { get; set; }

		public int ErrorNo { get; set; }

		public string ErrorInfo { get; set; }

		public int BranchNo { get; set; }

		public string PtinvestAccount { get; set; }

		public string TradeUnit { get; set; }

		public string MoneyType { get; set; }

		public double TotalAsset { get; set; }
		
		public double SumIncome { get; set; }

		public double MarketValue { get; set; }

		public double CurrentBalance { get; set; }

		public double EnableBalance { get; set; }

		public double FrozenBalance { get; set; }

		public double UnfrozenBalance { get; set; }

		public double FundBalance { get; set; }

		public string PositionStr { get; set; }

		public double EntrustBuyBalance { get; set; }

		public double FetchBalance { get; set; }
        /*实际买入金额*/
        public double RealBuyBalance { get; set; }

		#region IApiRsp Members

		/// <summary>
		/// Reads are by field name, so their order need not match the order in which the properties
		/// are declared.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.MoneyType = unPacker.GetStr("money_type", "");
			this.CurrentBalance = unPacker.GetDouble("current_balance", 0);
			this.EnableBalance = unPacker.GetDouble("enable_balance", 0);
			this.FetchBalance = unPacker.GetDouble("fetch_balance", 0);
			this.FrozenBalance = unPacker.GetDouble("frozen_balance", 0);
			this.UnfrozenBalance = unPacker.GetDouble("unfrozen_balance", 0);
			this.FundBalance = unPacker.GetDouble("fund_balance", 0);
			this.EntrustBuyBalance = unPacker.GetDouble("entrust_buy_balance", 0);
            // real_buy_balance is read the same way as entrust_buy_balance above, so both are 0
            // when the reply lacks them.
            this.RealBuyBalance = unPacker.GetDouble("real_buy_balance", 0);
		}

		#endregion
	}
}
