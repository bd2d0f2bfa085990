using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response {
	/// <summary>
	///账户资金查询
	///</summary>
	public class Rsp8106000 : IApiRsp {

        /// <summary>
        ///请求ID
        ///</summary>
        public int RequestID { get; set; }
        /// <summary>
        ///错误码
        ///</summary>
        public int ErrorNo { get; set; }
        /// <summary>
        ///错误信息
        ///</summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        ///交易单元
        ///</summary>
        public string TradeUnit { get; set; }
        /// <summary>
        ///交易员代码
        ///</summary>
        public string TraderId { get; set; }
        /// <summary>
        ///产品账户
        ///</summary>
        public string ProdAccount { get; set; }
        /// <summary>
        ///经纪代码
        ///</summary>
        public string BrokerId { get; set; }
        /// <summary>
        ///接入平台类型
        ///</summary>
        public char AccessPlatType { get; set; }
        /// <summary>
        ///资金账户
        ///</summary>
        public string FundAccount { get; set; }
        /// <summary>
        ///货币代码
        ///</summary>
        public string MoneyType { get; set; }
        /// <summary>
        ///当前余额
        ///</summary>
        public double CurrentBalance { get; set; }
        /// <summary>
        ///可用余额
        ///</summary>
        public double EnableBalance { get; set; }
        /// <summary>
        ///冻结金额
        ///</summary>
        public double FrozenBalance { get; set; }
        /// <summary>
        ///解冻金额
        ///</summary>
        public double UnfrozenBalance { get; set; }
        /// <summary>
        ///委托冻结
        ///</summary>
        public double EntrustBalance { get; set; }
        /// <summary>
        ///持仓盈亏
        ///</summary>
        public double HoldIncome { get; set; }
        /// <summary>
        ///浮动盈亏
        ///</summary>
        public double HoldIncomeFloat { get; set; }
        /// <summary>
        ///期初权益
        ///</summary>
        public double BeginEquityBalance { get; set; }
        /// <summary>
        ///结果权益
        ///</summary>
        public double EquityBalance { get; set; }
        /// <summary>
        ///平仓盈亏
        ///</summary>
        public double DropIncome { get; set; }
        /// <summary>
        ///平仓浮动盈亏
        ///</summary>
        public double DropIncomeFloat { get; set; }
        /// <summary>
        ///手续费
        ///</summary>
        public double BusinessFare { get; set; }
        /// <summary>
        ///冻结保证金(总保证金，平仓冻结保证金和开仓冻结保证金)
        ///</summary>
        public double HoldMargin { get; set; }
        /// <summary>
        ///风险度
        ///</summary>
        public double ClientRiskRate { get; set; }

        /// <summary>
        /// Reads one account funds record per call. The header fields are left to the caller. Every
        /// amount below defaults to 0 when absent, so 0 may mean either a true zero or a missing
        /// field.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null) {
			TradeUnit = unPacker.GetStr("trade_unit", "");
			TraderId = unPacker.GetStr("trader_id", "");
			ProdAccount = unPacker.GetStr("prod_account", "");
			BrokerId = unPacker.GetStr("broker_id", "");
			// AccessPlatType is a single-char code. Absent means a space.
			AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
			FundAccount = unPacker.GetStr("fund_account", "");
			MoneyType = unPacker.GetStr("money_type", "");
			// Balances are read as double, so sums of several of them can carry small rounding
			// differences. Compare them with a tolerance, not with ==.
			CurrentBalance = unPacker.GetDouble("current_balance", 0);
			EnableBalance = unPacker.GetDouble("enable_balance", 0);
			FrozenBalance = unPacker.GetDouble("frozen_balance", 0);
			UnfrozenBalance = unPacker.GetDouble("unfrozen_balance", 0);
			// EntrustBalance is read separately from FrozenBalance and HoldMargin. This code does
			// not add them up, and does not check any relation between them.
			EntrustBalance = unPacker.GetDouble("entrust_balance", 0);
			HoldIncome = unPacker.GetDouble("hold_income", 0);
			HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
			BeginEquityBalance = unPacker.GetDouble("begin_equity_balance", 0);
			EquityBalance = unPacker.GetDouble("equity_balance", 0);
			DropIncome = unPacker.GetDouble("drop_income", 0);
			DropIncomeFloat = unPacker.GetDouble("drop_income_float", 0);
			BusinessFare = unPacker.GetDouble("business_fare", 0);
			// HoldMargin is the total frozen margin, covering both open and close freezes, as the
			// summary says. Do not add open or close freezes from other replies on top of it.
			HoldMargin = unPacker.GetDouble("hold_margin", 0);
			// ClientRiskRate is stored exactly as sent. No scaling to a percentage is done here.
			ClientRiskRate = unPacker.GetDouble("client_risk_rate", 0);

		}
	}
}
