/*
 * Holds one futures fund query reply as a flat set of money figures for a fund account and
 * currency. Parser fills nearly every property from the T2 unpacker by field name, with two kinds
 * of exception: Premium is computed locally from premium income and outlay, and two
 * opening-balance reads receive a value already read in the same call as their second argument.
 * Because of these, some reads in Parser depend on their order, unlike the other reply classes
 * here.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货资金查询
    /// </summary>
    public class Rsp338300 : IApiRsp
    {
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 货币类别
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 当前余额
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
        /// 持仓盈亏
        /// </summary>
        public double HoldIncome { get; set; }

        /// <summary>
        /// 持仓浮动盈亏
        /// </summary>
        public double HoldIncomeFloat { get; set; }

        /// <summary>
        /// 期初权益
        /// </summary>
        public double BeginEquityBalance { get; set; }

        /// <summary>
        /// 当前权益
        /// </summary>
        public double EquityBalance { get; set; }

        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }

        /// <summary>
        /// 平仓浮动盈亏
        /// </summary>
        public double DropIncomeFloat { get; set; }

        /// <summary>
        /// 当前手续费
        /// </summary>
        public double BusinessFare { get; set; }

        /// <summary>
        /// 客户持有保证
        /// </summary>
        public double HoldMargin { get; set; }

        /// <summary>
        /// 客户风险度
        /// </summary>
        public double ClientRiskRate { get; set; }

        /// <summary>
        /// 交易所持有保证
        /// </summary>
        public double ExchHoldMargin { get; set; }

        /// <summary>
        /// 交易所风险度
        /// </summary>
        public double ExchRiskRate { get; set; }

        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 可取金额
        /// </summary>
        public double FetchBalance { get; set; }

        /// <summary>
        /// 前日委托金额
        /// </summary>
        public double PreEntrustBalance { get; set; }

        /// <summary>
        /// 利息
        /// </summary>
        public double InterestBalance { get; set; }

        /// <summary>
        /// 权利金支出
        /// </summary>
        public double OutPremium { get; set; }

        /// <summary>
        /// 权利金收入
        /// </summary>
        public double InPremium { get; set; }

        /// <summary>
        /// 市值
        /// </summary>
        public double MarketValue { get; set; }

        /// <summary>
        /// 动态市值
        /// </summary>
        public double DynaMarketValue { get; set; }

        /// <summary>
        /// 市场资金
        /// </summary>
        public double MarketBalance { get; set; }

        /// <summary>
        /// 当前总盈亏
        /// </summary>
        public double TotalIncome { get; set; }

        /// <summary>
        /// 静态权益
        /// </summary>
        public double StaticBalance { get; set; }

        /// <summary>
        /// 可参与质押金额
        /// </summary>
        public double ImpawnEnableBalance { get; set; }

        /// <summary>
        /// 能源中心权益
        /// </summary>
        public double InePreHoldBalance { get; set; }

        /// <summary>
        /// 能源中心保证金
        /// </summary>
        public double IneBailBalance { get; set; }

        /// <summary>
        /// 能源中心手续费
        /// </summary>
        public double IneFrozenFare { get; set; }

        /// <summary>
        /// 能源中心委托手续费
        /// </summary>
        public double InePreFrozenFare { get; set; }

        /// <summary>
        /// 能源中心平仓盈亏
        /// </summary>
        public double IneDropProfit { get; set; }

        /// <summary>
        /// 能源中心持仓盈亏
        /// </summary>
        public double IneHoldProfit { get; set; }

        /// <summary>
        /// 深市额度
        /// </summary>
        public double PurQuotaSz { get; set; }

        /// <summary>
        /// 沪市额度
        /// </summary>
        public double PurQuotaSh { get; set; }

        /// <summary>
        /// 可用保证金
        /// </summary>
        public double EnableBailBalance { get; set; }

        /// <summary>
        /// 当日入金
        /// </summary>
        public double InBalance { get; set; }

        /// <summary>
        /// 当日出金
        /// </summary>
        public double OutBalance { get; set; }

        /// <summary>
        /// 初始金额
        /// </summary>
        public double BeginBalance { get; set; }

        /// <summary>
        /// 期初持有保证金
        /// </summary>
        public double BeginHoldMargin { get; set; }

        /// <summary>
        /// 当前委托保证金
        /// </summary>
        public double CurrEntrustMargin { get; set; }

        /// <summary>
        /// 权利金
        /// </summary>
        public double Premium { get; set; }

        /// <summary>
        /// 当前总浮动盈亏
        /// </summary>
        public double TotalIncomeFloat { get; set; }

        /// <summary>
        /// 质押出金
        /// </summary>
        public double OutImpawnBalance { get; set; }

        /// <summary>
        /// 质押入金
        /// </summary>
        public double InImpawnBalance { get; set; }

        /// <summary>
        /// 期初质押入金
        /// </summary>
        public double BeginInImpawnBalance { get; set; }

        /// <summary>
        /// 期货质押金额
        /// </summary>
        public double FutuImpawnBalance { get; set; }

        /// <summary>
        /// 期初期货质押金额
        /// </summary>
        public double BeginFutuImpawnBalance { get; set; }

        /// <summary>
        /// 期货转股质押
        /// </summary>
        public double FuSwapBalance { get; set; }

        /// <summary>
        /// 委托占用的保证金
        /// </summary>
        public double EntrustMargin { get; set; }
        /// <summary>
        /// 委托占用的手续费
        /// </summary>
        public double EntrustFare { get; set; }

        /// <summary>
        /// 委托权利金
        /// </summary>
        public double EntrustPremium { get; set; }

        /// <summary>
        /// Order matters in two places: the Premium line must follow both premium reads, and each
        /// begin_* read must follow the read whose value it receives. The other reads are
        /// independent lookups by key.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Error number and text come first, but the remaining fields are read whether or not
            // the error number is nonzero, since nothing here branches on it.
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            BranchNo = unPacker.GetInt("branch_no");
            // TradeUnit is filled from the fund_account field, so the property name and the wire
            // key differ; trace this value by its key, not by its name.
            TradeUnit = unPacker.GetStr("fund_account");
            MoneyType = unPacker.GetStr("money_type");
            // All amounts from here on are read as double, so balances and margins are subject to
            // binary floating-point rounding.
            CurrentBalance = unPacker.GetDouble("current_balance");
            BeginBalance = unPacker.GetDouble("begin_balance");
            EnableBalance = unPacker.GetDouble("enable_balance");
            FetchBalance = unPacker.GetDouble("fetch_balance");
            FrozenBalance = unPacker.GetDouble("frozen_balance");
            PreEntrustBalance = unPacker.GetDouble("pre_entrust_balance");
            EntrustBalance = unPacker.GetDouble("entrust_balance");
            // These three entrust_* reads fill what open orders tie up: margin, premium and fees,
            // going to EntrustMargin, EntrustPremium and EntrustFare.
            EntrustMargin = unPacker.GetDouble("entrust_margin");
            EntrustPremium = unPacker.GetDouble("entrust_premium");
            EntrustFare = unPacker.GetDouble("entrust_fare");
            HoldIncome = unPacker.GetDouble("hold_income");
            HoldIncomeFloat = unPacker.GetDouble("hold_income_float");
            BeginEquityBalance = unPacker.GetDouble("begin_equity_balance");
            EquityBalance = unPacker.GetDouble("equity_balance");
            InterestBalance = unPacker.GetDouble("interest_balance");
            DropIncome = unPacker.GetDouble("drop_income");
            DropIncomeFloat = unPacker.GetDouble("drop_income_float");
            BusinessFare = unPacker.GetDouble("business_fare");
            // hold_margin is the client-side holding margin and exch_hold_margin the exchange-side
            // one; they are separate fields and neither is derived from the other here.
            HoldMargin = unPacker.GetDouble("hold_margin");
            ExchHoldMargin = unPacker.GetDouble("exch_hold_margin");
            // Both risk rates are copied as sent; nothing here computes them from margin and
            // equity.
            ClientRiskRate = unPacker.GetDouble("client_risk_rate");
            ExchRiskRate = unPacker.GetDouble("exch_risk_rate");
            OutPremium = unPacker.GetDouble("out_premium");
            InPremium = unPacker.GetDouble("in_premium");
            // Premium is derived, not read: premium income minus premium outlay, using the two
            // values just read. For example, in_premium 1500 and out_premium 400 give 1100; if
            // outlay exceeds income, the result is negative. Moving this line above either read
            // would use a stale value, which is 0 on a fresh instance.
            Premium = InPremium - OutPremium;
            // Market value and its dynamic counterpart are read separately; no relation between
            // them is enforced here.
            MarketValue = unPacker.GetDouble("market_value");
            DynaMarketValue = unPacker.GetDouble("dyna_market_value");
            MarketBalance = unPacker.GetDouble("market_balance");
            // Pledge outflow and inflow; the in_impawn_balance value read here is reused below as
            // the second argument to a GetDouble call.
            OutImpawnBalance = unPacker.GetDouble("out_impawn_balance");
            InImpawnBalance = unPacker.GetDouble("in_impawn_balance");
            ImpawnEnableBalance = unPacker.GetDouble("impawn_enable_balance");
            InePreHoldBalance = unPacker.GetDouble("ine_pre_hold_balance");
            IneBailBalance = unPacker.GetDouble("ine_bail_balance");
            IneFrozenFare = unPacker.GetDouble("ine_frozen_fare");
            InePreFrozenFare = unPacker.GetDouble("ine_pre_frozen_fare");
            IneDropProfit = unPacker.GetDouble("ine_drop_profit");
            IneHoldProfit = unPacker.GetDouble("ine_hold_profit");
            PurQuotaSz = unPacker.GetDouble("pur_quota_sz");
            PurQuotaSh = unPacker.GetDouble("pur_quota_sh");
            EnableBailBalance = unPacker.GetDouble("enable_bail_balance");
            // Same-day deposit and withdrawal totals; Parser does no arithmetic with them or with
            // BeginBalance.
            InBalance = unPacker.GetDouble("in_balance");
            OutBalance = unPacker.GetDouble("out_balance");

            // Must stay above the next line, which passes FutuImpawnBalance into the
            // begin_futu_impawn_balance read.
            FutuImpawnBalance = unPacker.GetDouble("futu_impawn_balance");
            // The second GetDouble argument is the value just read for futu_impawn_balance. For
            // example, if futu_impawn_balance is 20000, that 20000 is what this call receives
            // alongside the key; if this read ran before that line, the argument would be the
            // property's prior value, which is 0 on a new instance.
            BeginFutuImpawnBalance = unPacker.GetDouble("begin_futu_impawn_balance", FutuImpawnBalance);
            // Same pattern: the second argument is InImpawnBalance, read earlier in this method,
            // so that read has to stay above this line.
            BeginInImpawnBalance = unPacker.GetDouble("begin_in_impawn_balance", InImpawnBalance);
            // The key is fuswap_balance, with no underscore between fu and swap, unlike the FuSwap
            // casing of the property.
            FuSwapBalance = unPacker.GetDouble("fuswap_balance");
        }
    }
}
