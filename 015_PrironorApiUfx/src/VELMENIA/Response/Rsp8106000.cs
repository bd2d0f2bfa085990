/*
 * Holds one fund record: account identifiers and currency, then balances, income and equity, fees,
 * margins, risk rate, premiums, market values, bank transfers and pledge amounts. Parser copies
 * each value from the T2 unpacker by field name, with money values as doubles defaulting to 0.0.
 * One read depends on another: the opening pledge amount defaults to the current pledge amount
 * read just before it, so those two reads must stay in order. RequestID, ErrorNo, ErrorInfo,
 * BrokerId and AccessPlatType are not written by Parser.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 资金查询
    ///</summary>
    public class Rsp8106000 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public Int32 ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public String TraderAccount { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public String TraderId { get; set; }
        /// <summary>
        /// 货币类型
        /// </summary>
        public String MoneyType { get; set; }
        /// <summary>
        /// 当前资金余额
        /// </summary>
        public Double CurrentBalance { get; set; }
        /// <summary>
        /// 资金可用余额
        /// </summary>
        public Double EnableBalance { get; set; }
        /// <summary>
        /// 已冻结金额
        /// </summary>
        public Double FrozenBalance { get; set; }
        /// <summary>
        /// 已解冻金额
        /// </summary>
        public Double UnfrozenBalance { get; set; }
        /// <summary>
        /// 买入成交总额
        /// </summary>
        public Double EntrustBalance { get; set; }
        /// <summary>
        /// 总计盈亏
        /// </summary>
        public Double HoldIncome { get; set; }
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public Double HoldIncomeFloat { get; set; }
        /// <summary>
        /// 初始权益
        /// </summary>
        public Double BeginEquityBalance { get; set; }
        /// <summary>
        /// 当前权益
        /// </summary>
        public Double EquityBalance { get; set; }
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public Double DropIncome { get; set; }
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public Double DropIncomeFloat { get; set; }
        /// <summary>
        /// 已扣手续费
        /// </summary>
        public Double BusinessFare { get; set; }
        /// <summary>
        /// 占用保证金
        /// </summary>
        public Double HoldMargin { get; set; }
        /// <summary>
        /// 风险度
        /// </summary>
        public Double ClientRiskRate { get; set; }
        /// <summary>
        /// 可申购节余
        /// </summary>
        public Double PreEntrustBalance { get; set; }
        /// <summary>
        /// 可取金额
        /// </summary>
        public Double FetchBalance { get; set; }
        /// <summary>
        /// 权利金支出
        /// </summary>
        public Double OutPremium { get; set; }
        /// <summary>
        /// 权利金收入
        /// </summary>
        public Double InPremium { get; set; }
        /// <summary>
        /// 动态市值
        /// </summary>
        public Double DynaMarketValue { get; set; }
        /// <summary>
        /// 买入持仓市值
        /// </summary>
        public Double MarketBalance { get; set; }
        /// <summary>
        /// 银行转账转入金额
        /// </summary>
        public Double InBalance { get; set; }
        /// <summary>
        /// 银行转账转出金额
        /// </summary>
        public Double OutBalance { get; set; }
        /// <summary>
        /// 质押金额
        /// </summary>
        public Double FutuImpawnBalance { get; set; }
        /// <summary>
        /// 初始质押金额
        /// </summary>
        public Double BeginFutuImpawnBalance { get; set; }
        /// <summary>
        /// 委托成交占用保证金
        /// </summary>
        public Double EntrustMargin { get; set; }
        /// <summary>
        /// 委托成交占用手续费
        /// </summary>
        public Double EntrustFare { get; set; }
        /// <summary>
        /// 委托成交占用权利金
        /// </summary>
        public Double EntrustPremium { get; set; }

        #region IApiRsp 成员
        /// <summary>
        /// BrokerId is a public field rather than a property and starts as an empty string. Parser
        /// does not assign it, so it stays empty until other code sets it.
        /// </summary>
        public string BrokerId = string.Empty;
        /// <summary>
        /// AccessPlatType is a plain char field holding '\0' until set from outside. Unlike the
        /// character codes read from the unpacker, it gets no space default here.
        /// </summary>
        public char AccessPlatType;
        /// <summary>
        /// Reads thirty fields: three strings, then twenty-seven doubles. No balance is derived
        /// from another; for example, EnableBalance is taken as sent rather than computed from
        /// CurrentBalance and FrozenBalance.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Account and currency identifiers are strings defaulting to empty.
            this.TraderAccount = unPacker.GetStr("trader_account", "");
            this.TraderId = unPacker.GetStr("trader_id", "");
            this.MoneyType = unPacker.GetStr("money_type", "");
            // Each balance is stored exactly as the unpacker returns it. A 0.0 may be either a
            // sent zero or the default.
            this.CurrentBalance = unPacker.GetDouble("current_balance", 0.0);
            this.EnableBalance = unPacker.GetDouble("enable_balance", 0.0);
            this.FrozenBalance = unPacker.GetDouble("frozen_balance", 0.0);
            this.UnfrozenBalance = unPacker.GetDouble("unfrozen_balance", 0.0);
            this.EntrustBalance = unPacker.GetDouble("entrust_balance", 0.0);
            // Total and floating holding income are read separately. HoldIncome is not the sum of
            // any other properties here.
            this.HoldIncome = unPacker.GetDouble("hold_income", 0.0);
            this.HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0.0);
            // Opening and current equity are independent reads. Their difference is not computed
            // here.
            this.BeginEquityBalance = unPacker.GetDouble("begin_equity_balance", 0.0);
            this.EquityBalance = unPacker.GetDouble("equity_balance", 0.0);
            this.DropIncome = unPacker.GetDouble("drop_income", 0.0);
            this.DropIncomeFloat = unPacker.GetDouble("drop_income_float", 0.0);
            this.BusinessFare = unPacker.GetDouble("business_fare", 0.0);
            this.HoldMargin = unPacker.GetDouble("hold_margin", 0.0);
            // ClientRiskRate is copied, not calculated from HoldMargin and EquityBalance.
            this.ClientRiskRate = unPacker.GetDouble("client_risk_rate", 0.0);
            this.PreEntrustBalance = unPacker.GetDouble("pre_entrust_balance", 0.0);
            this.FetchBalance = unPacker.GetDouble("fetch_balance", 0.0);
            // EntrustMargin, EntrustPremium and EntrustFare are read independently and are not
            // added into any other property.
            this.EntrustMargin = unPacker.GetDouble("entrust_margin", 0.0);
            this.EntrustPremium = unPacker.GetDouble("entrust_premium", 0.0);
            this.EntrustFare = unPacker.GetDouble("entrust_fare", 0.0);
            this.OutPremium = unPacker.GetDouble("out_premium", 0.0);
            this.InPremium = unPacker.GetDouble("in_premium", 0.0);
            this.DynaMarketValue = unPacker.GetDouble("dyna_market_value", 0.0);
            this.MarketBalance = unPacker.GetDouble("market_balance", 0.0);
            // Transfer-in and transfer-out amounts are kept as two separate positive-or-zero
            // fields as sent, not netted.
            this.InBalance = unPacker.GetDouble("in_balance", 0.0);
            this.OutBalance = unPacker.GetDouble("out_balance", 0.0);
            this.FutuImpawnBalance = unPacker.GetDouble("futu_impawn_balance", 0.0);
            // The default here is the FutuImpawnBalance assigned by the read just above, not 0.0,
            // so that read must stay first. For example, if futu_impawn_balance is 5000.0 and the
            // unpacker falls back for begin_futu_impawn_balance, BeginFutuImpawnBalance becomes
            // 5000.0. If the two reads were swapped, the default would be whatever
            // FutuImpawnBalance held before the call: 0.0 on a new object or the previous record's
            // value on a reused one.
            this.BeginFutuImpawnBalance = unPacker.GetDouble("begin_futu_impawn_balance", this.FutuImpawnBalance);
        }
        #endregion
    }
}
