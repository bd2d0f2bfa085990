/*
 * Holds one fund-account record and fills it from a T2 unpacker. Parser first reads the account
 * identity: trading and fund accounts, broker, platform and asset codes, trader and operator. It
 * then reads the currency and all balance, profit-and-loss, margin and risk figures. Text falls
 * back to an empty string, one-char codes to a space and every amount to 0d, and RequestID,
 * ErrorNo and ErrorInfo are not touched.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    ///     资金信息应答
    /// </summary>
    public class Rsp8106010 : IApiRsp
    {
        /// <summary>
        ///     请求ID
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///     错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        ///     错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        ///     交易账号
        /// </summary>
        public string TraderAccount { get; set; }

        /// <summary>
        ///     资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        ///     经纪公司
        /// </summary>
        public string BrokerId { get; set; }

        /// <summary>
        ///     接入平台类别
        /// </summary>
        public char AccessPlatType { get; set; }

        /// <summary>
        ///     资产属性
        /// </summary>
        public char AssetProp { get; set; }

        /// <summary>
        ///     交易员ID
        /// </summary>
        public string TraderId { get; set; }

        /// <summary>
        ///     操作员代码
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        ///     资金币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        ///     当前资金
        /// </summary>
        public double CurrentBalance { get; set; }

        /// <summary>
        ///     可用资金
        /// </summary>
        public double EnableBalance { get; set; }

        /// <summary>
        ///     可取资金
        /// </summary>
        public double FetchBalance { get; set; }

        /// <summary>
        ///     冻结资金
        /// </summary>
        public double FrozenBalance { get; set; }

        /// <summary>
        ///     解冻资金
        /// </summary>
        public double UnfrozenBalance { get; set; }

        /// <summary>
        ///     持仓盈亏
        /// </summary>
        public double HoldIncome { get; set; }

        /// <summary>
        ///     平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }

        /// <summary>
        ///     成交费用
        /// </summary>
        public double BusinessFare { get; set; }

        /// <summary>
        ///     持仓保证金
        /// </summary>
        public double HoldMargin { get; set; }

        /// <summary>
        ///     资金转出
        /// </summary>
        public double OutBalance { get; set; }

        /// <summary>
        ///     资金转入
        /// </summary>
        public double InBalance { get; set; }

        /// <summary>
        ///     当日浮动盈亏
        /// </summary>
        public double HoldIncomeFloat { get; set; }

        /// <summary>
        ///     昨日权益
        /// </summary>
        public double BeginEquityBalance { get; set; }

        /// <summary>
        ///     当日权益
        /// </summary>
        public double EquityBalance { get; set; }

        /// <summary>
        ///     质押资金
        /// </summary>
        public double FutuImpawnBalance { get; set; }

        /// <summary>
        ///     浮动盈亏
        /// </summary>
        public double DropIncomeFloat { get; set; }

        /// <summary>
        ///     客户风险度
        /// </summary>
        public double ClientRiskRate { get; set; }

        /// <summary>
        ///     已转市值
        /// </summary>
        public double MarketBalance { get; set; }

        /// <summary>
        /// All balances are read as independent doubles and none is recomputed from the others; for
        /// example, EnableBalance is not checked against CurrentBalance minus FrozenBalance.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // TraderAccount and FundAccount come from separate keys and are stored separately, and
            // neither is derived from the other.
            TraderAccount = unPacker.GetStr("trader_account", "");
            FundAccount = unPacker.GetStr("fund_account", "");
            BrokerId = unPacker.GetStr("broker_id", "");
            // AccessPlatType and AssetProp are single-char codes with ' ' as fallback.
            AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
            AssetProp = unPacker.GetChar("asset_prop", ' ');
            TraderId = unPacker.GetStr("trader_id", "");
            OperatorNo = unPacker.GetStr("operator_no", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // Money figures are doubles, so values such as 1000000.01 carry binary floating-point
            // rounding, and sums over them can show small residues.
            CurrentBalance = unPacker.GetDouble("current_balance", 0d);
            EnableBalance = unPacker.GetDouble("enable_balance", 0d);
            FetchBalance = unPacker.GetDouble("fetch_balance", 0d);
            FrozenBalance = unPacker.GetDouble("frozen_balance", 0d);
            UnfrozenBalance = unPacker.GetDouble("unfrozen_balance", 0d);
            // The 0d fallback lies inside the range of real profit-and-loss values, so a missing
            // figure reads as zero profit.
            HoldIncome = unPacker.GetDouble("hold_income", 0d);
            DropIncome = unPacker.GetDouble("drop_income", 0d);
            BusinessFare = unPacker.GetDouble("business_fare", 0d);
            HoldMargin = unPacker.GetDouble("hold_margin", 0d);
            // Transfers out and in are kept as two fields and are not netted. For out 200 and in
            // 500, the properties hold 200 and 500, not a net 300.
            OutBalance = unPacker.GetDouble("out_balance", 0d);
            InBalance = unPacker.GetDouble("in_balance", 0d);
            HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0d);
            // Yesterday's and today's equity are read separately, and the day's change is not
            // computed here.
            BeginEquityBalance = unPacker.GetDouble("begin_equity_balance", 0d);
            EquityBalance = unPacker.GetDouble("equity_balance", 0d);
            FutuImpawnBalance = unPacker.GetDouble("futu_impawn_balance", 0d);
            DropIncomeFloat = unPacker.GetDouble("drop_income_float", 0d);
            // ClientRiskRate is taken as sent, with no scaling to or from a percentage.
            ClientRiskRate = unPacker.GetDouble("client_risk_rate", 0d);
            MarketBalance = unPacker.GetDouble("market_balance", 0d);
        }
    }
}
