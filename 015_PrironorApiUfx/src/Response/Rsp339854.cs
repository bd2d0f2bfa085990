/*
 * Holds the 资金查询 (fund query) response for one fund account and fills it from an IT2UnPacker.
 * Parser reads error_no and error_info into the IApiRsp members, then 26 account fields in
 * declaration order. Each of those wire names is the snake-case form of its property, for example
 * latefee_rate for LatefeeRate. Every money, margin, rate and income figure is a double stored as
 * received. None of them, including the available balance and the risk rates, is computed or
 * cross-checked here.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 资金查询 
    /// </summary>
    public class Rsp339854 : IApiRsp
    {
        /// <summary>
        /// RequestID is not assigned by Parser; the other two IApiRsp members are.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 客户号
        /// </summary>
        public string ClientId { get; set; }
        /// <summary>
        /// 客户名称
        /// </summary>
        public string ClientName { get; set; }
        /// <summary>
        /// 期初结存
        /// </summary>
        public double BeginBalance { get; set; }
        /// <summary>
        /// 当前结存
        /// </summary>
        public double CurrentBalance { get; set; }
        /// <summary>
        /// 累计平仓盈亏
        /// </summary>
        public double SumIncome { get; set; }
        /// <summary>
        /// 累计平仓浮动盈亏
        /// </summary>
        public double SumIncomeFloat { get; set; }
        /// <summary>
        /// 保留盈亏
        /// </summary>
        public double HoldIncome { get; set; }
        /// <summary>
        /// 保留浮动盈亏
        /// </summary>
        public double HoldIncomeFloat { get; set; }
        /// <summary>
        /// 当日平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }
        /// <summary>
        /// 当日平仓浮动盈亏
        /// </summary>
        public double DropIncomeFloat { get; set; }
        /// <summary>
        /// 客户风险度
        /// </summary>
        public double ClientRiskRate { get; set; }
        /// <summary>
        /// 交易所风险度
        /// </summary>
        public double ExchRiskRate { get; set; }
        /// <summary>
        /// 期初客户持仓保证金
        /// </summary>
        public double BeginHoldMargin { get; set; }
        /// <summary>
        /// 客户持仓保证金
        /// </summary>
        public double HoldMargin { get; set; }
        /// <summary>
        /// 期初交易所持仓保证金
        /// </summary>
        public double BeginExchHoldMargin { get; set; }
        /// <summary>
        /// 交易所持仓保证金
        /// </summary>
        public double ExchHoldMargin { get; set; }
        /// <summary>
        /// 客户追加保证金
        /// </summary>
        public double AdditionalMargin { get; set; }
        /// <summary>
        /// 累计发生滞纳金
        /// </summary>
        public double LateFee { get; set; }
        /// <summary>
        /// 累计发生日滞纳金比例
        /// </summary>
        public double LatefeeRate { get; set; }
        /// <summary>
        /// 缴款金额
        /// </summary>
        public double PaymentBalance { get; set; }
        /// <summary>
        /// 持仓市值
        /// </summary>
        public double TotalHoldBalance { get; set; }
        /// <summary>
        /// 累计发生费用
        /// </summary>
        public double TotalFare { get; set; }
        /// <summary>
        /// 当日入金金额
        /// </summary>
        public double InBalance { get; set; }
        /// <summary>
        /// 当日出金金额
        /// </summary>
        public double OutBalance { get; set; }
        /// <summary>
        /// 可用资金
        /// </summary>
        public double EnableBalance { get; set; }

        /// <summary>
        /// Overwrites every property except RequestID on each call, so a reused instance shows only
        /// the latest response.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            FundAccount = unPacker.GetStr("fund_account");
            ClientId = unPacker.GetStr("client_id");
            ClientName = unPacker.GetStr("client_name");
            // BeginBalance and CurrentBalance are read separately. The code does not derive one
            // from the other using InBalance, OutBalance or the income fields.
            BeginBalance = unPacker.GetDouble("begin_balance");
            CurrentBalance = unPacker.GetDouble("current_balance");
            SumIncome = unPacker.GetDouble("sum_income");
            SumIncomeFloat = unPacker.GetDouble("sum_income_float");
            HoldIncome = unPacker.GetDouble("hold_income");
            HoldIncomeFloat = unPacker.GetDouble("hold_income_float");
            DropIncome = unPacker.GetDouble("drop_income");
            DropIncomeFloat = unPacker.GetDouble("drop_income_float");
            // ClientRiskRate and ExchRiskRate are copied as the getter returns them. No scaling or
            // conversion is applied here.
            ClientRiskRate = unPacker.GetDouble("client_risk_rate");
            ExchRiskRate = unPacker.GetDouble("exch_risk_rate");
            // Margins come in begin and current pairs for both the client and the exchange:
            // begin_hold_margin with hold_margin, and begin_exch_hold_margin with
            // exch_hold_margin.
            BeginHoldMargin = unPacker.GetDouble("begin_hold_margin");
            HoldMargin = unPacker.GetDouble("hold_margin");
            BeginExchHoldMargin = unPacker.GetDouble("begin_exch_hold_margin");
            ExchHoldMargin = unPacker.GetDouble("exch_hold_margin");
            AdditionalMargin = unPacker.GetDouble("additional_margin");
            // LateFee and LatefeeRate are independent doubles, and the fee is not recomputed from
            // the rate here.
            LateFee = unPacker.GetDouble("late_fee");
            LatefeeRate = unPacker.GetDouble("latefee_rate");
            PaymentBalance = unPacker.GetDouble("payment_balance");
            TotalHoldBalance = unPacker.GetDouble("total_hold_balance");
            TotalFare = unPacker.GetDouble("total_fare");
            InBalance = unPacker.GetDouble("in_balance");
            OutBalance = unPacker.GetDouble("out_balance");
            // EnableBalance is taken directly from enable_balance rather than calculated from the
            // balance and margin fields above.
            EnableBalance = unPacker.GetDouble("enable_balance");
        }
    }
}
