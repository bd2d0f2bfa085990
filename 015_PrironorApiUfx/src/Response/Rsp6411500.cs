/*
* [Meta]
* ProgramID = 6411502
* Description = 期货资金查询
[/Meta]
*/
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
	/// <summary>
	/// 期货资金查询[6411502]
	/// </summary>
	public class Rsp6411500 : IApiRsp
	{
		#region 扩展参数
		/// <summary>
	    /// 请求ID
	    /// </summary>
	    public int RequestID {get;set;}

	    /// <summary>
	    /// 返回码.
	    /// </summary>
	    public int ErrorNo {get;set;}

	    /// <summary>
	    /// 出错信息.
	    /// </summary>
	    public string ErrorInfo {get;set;}

		#endregion

		#region 业务参数
		/// <summary>
		/// 交易单元
		/// </summary>
		public string TradeUnit { get; set; }

		/// <summary>
		/// 币种
		/// </summary>
		public string MoneyType { get; set; }

		/// <summary>
		/// 客户资金余额
		/// </summary>
		public double CurrentBalance { get; set; }

		/// <summary>
		/// 可用金额
		/// </summary>
		public double EnableBalance { get; set; }

		/// <summary>
		/// 冻结金额
		/// </summary>
		public double FrozenBalance { get; set; }

		/// <summary>
		/// 解冻金额
		/// </summary>
		public double UnfrozenBalance { get; set; }

		/// <summary>
		/// 委托金额
		/// </summary>
		public double EntrustBalance { get; set; }

		/// <summary>
		/// 累计持仓盈亏
		/// </summary>
		public double HoldIncome { get; set; }

		/// <summary>
		/// 持仓盈亏（浮动）
		/// </summary>
		public double HoldIncomeFloat { get; set; }

		/// <summary>
		/// 期初权利金余额
		/// </summary>
		public double BeginEquityBalance { get; set; }

		/// <summary>
		/// 累计权利金余额
		/// </summary>
		public double EquityBalance { get; set; }

		/// <summary>
		/// 累计平仓盈亏
		/// </summary>
		public double DropIncome { get; set; }

		/// <summary>
		/// 累计平仓盈亏（浮动）
		/// </summary>
		public double DropIncomeFloat { get; set; }

		/// <summary>
		/// 手续费本（发生额合计）
		/// </summary>
		public double BusinessFare { get; set; }

		/// <summary>
		/// 持仓保证金
		/// </summary>
		public double HoldMargin { get; set; }

		/// <summary>
		/// 客户风险度
		/// </summary>
		public double ClientRiskRate { get; set; }

		/// <summary>
		/// 交易所持仓保证金
		/// </summary>
		public double ExchHoldMargin { get; set; }

		/// <summary>
		/// 交易所风险度
		/// </summary>
		public double ExchRiskRate { get; set; }

		/// <summary>
		/// 营业部编号
		/// </summary>
		public int BranchNo { get; set; }

		/// <summary>
		/// 可取金额
		/// </summary>
		public double FetchBalance { get; set; }

		/// <summary>
		/// 前委托金额
		/// </summary>
		public double PreEntrustBalance { get; set; }

		/// <summary>
		/// 委托手续费
		/// </summary>
		public double EntrustFare { get; set; }

		/// <summary>
		/// 手续费本（余额）
		/// </summary>
		public double InterestBalance { get; set; }

		/// <summary>
		/// 累计付出权利金
		/// </summary>
		public double OutPremium { get; set; }

		/// <summary>
		/// 累计收入权利金
		/// </summary>
		public double InPremium { get; set; }

		/// <summary>
		/// 市值（余额）
		/// </summary>
		public double MarketValue { get; set; }

		/// <summary>
		/// 市值
		/// </summary>
		public double DynaMarketValue { get; set; }

		/// <summary>
		/// 盯市损益
		/// </summary>
		public double MarketBalance { get; set; }

		/// <summary>
		/// 当日累计盈亏
		/// </summary>
		public double TotalIncome { get; set; }

		/// <summary>
		/// 静态权益
		/// </summary>
		public double StaticBalance { get; set; }

		/// <summary>
		/// 累计付出质押
		/// </summary>
		public double OutImpawnBalance { get; set; }

		/// <summary>
		/// 累计收入质押
		/// </summary>
		public double InImpawnBalance { get; set; }

		/// <summary>
		/// 可用质押金额
		/// </summary>
		public double ImpawnEnableBalance { get; set; }

		/// <summary>
		/// 预收金额（余额）
		/// </summary>
		public double InePreHoldBalance { get; set; }

		/// <summary>
		/// 交割保证金（余额）
		/// </summary>
		public double IneBailBalance { get; set; }

		/// <summary>
		/// 交收手续费
		/// </summary>
		public double IneFrozenFare { get; set; }

		/// <summary>
		/// 预交收手续费
		/// </summary>
		public double InePreFrozenFare { get; set; }

		/// <summary>
		/// 交割盈亏
		/// </summary>
		public double IneDropProfit { get; set; }

		/// <summary>
		/// 交收盈亏
		/// </summary>
		public double IneHoldProfit { get; set; }

		/// <summary>
		/// 申购额度（深圳）
		/// </summary>
		public double PurQuotaSz { get; set; }

		/// <summary>
		/// 申购额度（上海）
		/// </summary>
		public double PurQuotaSh { get; set; }

		/// <summary>
		/// 可用交割保证金
		/// </summary>
		public double EnableBailBalance { get; set; }

		/// <summary>
		/// 净入金
		/// </summary>
		public double InBalance { get; set; }

		/// <summary>
		/// 净出金
		/// </summary>
		public double OutBalance { get; set; }

		/// <summary>
		/// 期货质押金额
		/// </summary>
		public double FutuImpawnBalance { get; set; }

		/// <summary>
		/// 期初权益
		/// </summary>
		public double BeginBalance { get; set; }

		/// <summary>
		/// 期初持仓保证金
		/// </summary>
		public double BeginHoldMargin { get; set; }

		/// <summary>
		/// 委托保证金
		/// </summary>
		public double CurrEntrustMargin { get; set; }

		/// <summary>
		/// 权利金
		/// </summary>
		public double Premium { get; set; }

		/// <summary>
		/// 该委托权利金
		/// </summary>
		public double CurrEntrustPremium { get; set; }

		/// <summary>
		/// 该委托手续费
		/// </summary>
		public double CurrEntrustFare { get; set; }

		/// <summary>
		/// 累计平仓盈亏（含浮动）
		/// </summary>
		public double TotalIncomeFloat { get; set; }

		#endregion

		/// <summary>
		/// Fills this record from the funds reply; RequestID is not read here and stays as the
		/// caller set it.
		/// </summary>
		public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
		{
		    // Read the error fields first; on a failed request the balance fields below hold only
		    // their fallback values.
		    ErrorNo = unPacker.GetInt("error_no", 0);
		    ErrorInfo = unPacker.GetStr("error_info", "");
		    
		    // Trade unit and currency stay as strings; an absent column gives an empty string,
		    // never null.
		    TradeUnit = unPacker.GetStr("trade_unit", "");
		    MoneyType = unPacker.GetStr("money_type", "");
		    // All money fields fall back to 0, so a zero balance and a missing column look the
		    // same to callers.
		    CurrentBalance = unPacker.GetDouble("current_balance", 0);
		    EnableBalance = unPacker.GetDouble("enable_balance", 0);
		    FrozenBalance = unPacker.GetDouble("frozen_balance", 0);
		    UnfrozenBalance = unPacker.GetDouble("unfrozen_balance", 0);
		    EntrustBalance = unPacker.GetDouble("entrust_balance", 0);
		    // Accumulated and floating position profit come from separate columns and are kept
		    // apart, not summed.
		    HoldIncome = unPacker.GetDouble("hold_income", 0);
		    HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
		    BeginEquityBalance = unPacker.GetDouble("begin_equity_balance", 0);
		    EquityBalance = unPacker.GetDouble("equity_balance", 0);
		    // Closed profit is likewise read as both an accumulated and a floating value from two
		    // columns.
		    DropIncome = unPacker.GetDouble("drop_income", 0);
		    DropIncomeFloat = unPacker.GetDouble("drop_income_float", 0);
		    BusinessFare = unPacker.GetDouble("business_fare", 0);
		    // Client margin and exchange margin are separate columns and each has its own risk
		    // rate read just after it.
		    HoldMargin = unPacker.GetDouble("hold_margin", 0);
		    // The risk rate is stored as the reply's double without scaling, so its unit is
		    // whatever the reply uses.
		    ClientRiskRate = unPacker.GetDouble("client_risk_rate", 0);
		    ExchHoldMargin = unPacker.GetDouble("exch_hold_margin", 0);
		    ExchRiskRate = unPacker.GetDouble("exch_risk_rate", 0);
		}
	}
}
