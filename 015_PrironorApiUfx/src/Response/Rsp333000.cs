/*
 * Holds a security-information reply. Parser copies forty-three named fields from the unpacker
 * into properties, covering prices, amount limits, notice text, delisting data and a run of
 * eligibility and risk flags. It passes 0, an empty string or a space as the fallbacks. Two
 * properties are filled from fields under other names. Parser does not assign CreditBalance,
 * FinUsedQuota, SloUsedQuota or RequestID.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	public class Rsp333000 : IApiRsp
	{
		public int RequestID { get; set; }

		public int ErrorNo { get; set; }

		public string ErrorInfo { get; set; }

		public int BranchNo { get; set; }

		public string PtinvestAccount { get; set; }

		public string TradeUnit { get; set; }

		public string ExchangeType { get; set; }

		public string StockCode { get; set; }

		public string StockName { get; set; }

		public string StockType { get; set; }

		public string MoneyType { get; set; }
		
		public double LastPrice { get; set; }

		public double UpPrice { get; set; }
		
		public double DownPrice { get; set; }
        public double CostPrice { get; set; }

		public int HighAmount { get; set; }

		public int LowAmount { get; set; }

		public char HandFlag { get; set; }

		public int EnableAmount { get; set; }

		public int TransmitAmount { get; set; }

		public double EnableBalance { get; set; }

		public double CreditBalance { get; set; }

		public double FinUsedQuota { get; set; }

		public double SloUsedQuota { get; set; }

		public double StockInterest { get; set; }

		public int NoticeNo { get; set; }

		public string NoticeInfo { get; set; }

		public char DelistFlag { get; set; }

		public int DelistDate { get; set; }

		public double ParValue { get; set; }

		public char WitType { get; set; }

		public char StbtransType { get; set; }

		public char StbtransStatus { get; set; }
        public char ExdividendFlag { get; set; }
        public int MarketmakerAmount { get; set; }
        public char StkcodeStatus { get; set; }
        public int FundUsedDays { get; set; }
        public int BondTerm { get; set; }
        public char EligRiskFlag { get; set; }
        public char EligInvestkindFlag { get; set; }
        public char EligTermFlag { get; set; }
        public char EnableFlag { get; set; }
        public char NeedVideoFlag { get; set; }
        public string UrlId { get; set; }
        public char BusiRiskLevel { get; set; }
        public int CorpRiskLevel { get; set; }
        public char NeedRegisteFlag { get; set; }

		#region IApiRsp Members

		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.BranchNo = unPacker.GetInt("branch_no",0);
			// TradeUnit is filled from fund_account, not from a field named after it, so code
			// reading TradeUnit gets the fund account value.
			this.TradeUnit = unPacker.GetStr("fund_account", "");
			this.ExchangeType = unPacker.GetStr("exchange_type", "");
			// PtinvestAccount likewise takes the value of stock_account.
			this.PtinvestAccount = unPacker.GetStr("stock_account", "");
			this.StockCode = unPacker.GetStr("stock_code", "");
			this.StockName = unPacker.GetStr("stock_name", "");
			this.StockType = unPacker.GetStr("stock_type", "");
			this.MoneyType = unPacker.GetStr("money_type", "");
			this.LastPrice = unPacker.GetDouble("last_price", 0);
			// up_price and down_price are read as doubles with 0 as fallback, so a caller cannot
			// tell a missing price from a price of 0.
			this.UpPrice = unPacker.GetDouble("up_price", 0);
			this.DownPrice = unPacker.GetDouble("down_price", 0);
			this.CostPrice = unPacker.GetDouble("cost_price", 0);
			// high_amount and low_amount are ints with 0 as fallback, so a missing bound reads as
			// 0.
			this.HighAmount = unPacker.GetInt("high_amount", 0);
			this.LowAmount = unPacker.GetInt("low_amount", 0);
			this.HandFlag = unPacker.GetChar("hand_flag", ' ');
			this.EnableAmount = unPacker.GetInt("enable_amount", 0);
			this.TransmitAmount = unPacker.GetInt("transmit_amount", 0);
			this.EnableBalance = unPacker.GetDouble("enable_balance", 0);
			this.StockInterest = unPacker.GetDouble("stock_interest", 0);
			this.NoticeNo = unPacker.GetInt("notice_no", 0);
			this.NoticeInfo = unPacker.GetStr("notice_info", "");
			this.DelistFlag = unPacker.GetChar("delist_flag", ' ');
			// delist_date is kept as a plain int, 0 when absent, and is not converted to a date
			// type.
			this.DelistDate = unPacker.GetInt("delist_date", 0);
			this.ParValue = unPacker.GetDouble("par_value", 0);
			this.ErrorNo = unPacker.GetInt("error_no", 0);
			this.ErrorInfo = unPacker.GetStr("error_info", "");
			this.WitType = unPacker.GetChar("wit_type", ' ');
            this.StbtransType = unPacker.GetChar("stbtrans_type", ' ');
            this.StbtransStatus = unPacker.GetChar("stbtrans_status", ' ');
            this.ExdividendFlag = unPacker.GetChar("exdividend_flag", ' ');
            this.MarketmakerAmount = unPacker.GetInt("marketmaker_amount", 0);
            this.StkcodeStatus = unPacker.GetChar("stkcode_status", ' ');
            this.FundUsedDays = unPacker.GetInt("fund_used_days", 0);
            this.BondTerm = unPacker.GetInt("bond_term", 0);
            // The elig_* flags, enable_flag and need_video_flag are single characters, each passed
            // a space as its fallback.
            this.EligRiskFlag = unPacker.GetChar("elig_risk_flag", ' ');
            this.EligInvestkindFlag = unPacker.GetChar("elig_investkind_flag", ' ');
            this.EligTermFlag = unPacker.GetChar("elig_term_flag", ' ');
            this.EnableFlag = unPacker.GetChar("enable_flag", ' ');
            this.NeedVideoFlag = unPacker.GetChar("need_video_flag", ' ');
            // url_id is copied as text; Parser does not check it.
            this.UrlId = unPacker.GetStr("url_id", "");
            this.BusiRiskLevel = unPacker.GetChar("busi_risk_level", ' ');
            // corp_risk_level is an int while busi_risk_level above is a char, so the two risk
            // levels are not directly comparable.
            this.CorpRiskLevel = unPacker.GetInt("corp_risk_level", 0);
            this.NeedRegisteFlag = unPacker.GetChar("need_registe_flag", ' ');

		}

		#endregion
	}
}
