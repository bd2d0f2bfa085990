using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 查询客户账户金额 (Rsp8020018)
    /// </summary>
    public class Rsp8020018 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        /// <remarks>string</remarks>
        public string TraderAccount { get; set; }

        /// <summary>
        /// 交易所代理编码
        /// </summary>
        /// <remarks>string</remarks>
        public string BrokerId { get; set; }

        /// <summary>
        /// 访问终端类型
        /// </summary>
        /// <remarks>char</remarks>
        public char AccessPlatType { get; set; }

        /// <summary>
        /// 交易编码
        /// </summary>
        /// <remarks>string</remarks>
        public string FundAccount { get; set; }

        /// <summary>
        /// 资产属性
        /// </summary>
        /// <remarks>char</remarks>
        public char AssetProp { get; set; }

        /// <summary>
        /// 资产单元
        /// </summary>
        /// <remarks>string</remarks>
        public string TraderId { get; set; }

        /// <summary>
        /// 操作员代码
        /// </summary>
        /// <remarks>string</remarks>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        /// <remarks>string</remarks>
        public string MoneyType { get; set; }

        /// <summary>
        /// 资金余额
        /// </summary>
        /// <remarks>double</remarks>
        public double CurrentBalance { get; set; }

        /// <summary>
        /// 可取资金
        /// </summary>
        /// <remarks>double</remarks>
        public double EnableBalance { get; set; }

        /// <summary>
        /// 可提资金
        /// </summary>
        /// <remarks>double</remarks>
        public double FetchBalance { get; set; }

        /// <summary>
        /// 冻结金额
        /// </summary>
        /// <remarks>double</remarks>
        public double FrozenBalance { get; set; }

        /// <summary>
        /// 解冻金额
        /// </summary>
        /// <remarks>double</remarks>
        public double UnfrozenBalance { get; set; }

        /// <summary>
        /// 持仓平仓盈亏
        /// </summary>
        /// <remarks>double</remarks>
        public double HoldIncome { get; set; }

        /// <summary>
        /// 持仓浮动盈亏
        /// </summary>
        /// <remarks>double</remarks>
        public double HoldIncomeFloat { get; set; }

        /// <summary>
        /// 昨日持仓平仓损益
        /// </summary>
        /// <remarks>double</remarks>
        public double DropIncome { get; set; }

        /// <summary>
        /// 昨持仓日浮动损益
        /// </summary>
        /// <remarks>double</remarks>
        public double DropIncomeFloat { get; set; }

        /// <summary>
        /// 手续费金额
        /// </summary>
        /// <remarks>double</remarks>
        public double BusinessFare { get; set; }

        /// <summary>
        /// 持仓保证金
        /// </summary>
        /// <remarks>double</remarks>
        public double HoldMargin { get; set; }

        /// <summary>
        /// 今转出资金
        /// </summary>
        /// <remarks>double</remarks>
        public double OutBalance { get; set; }

        /// <summary>
        /// 今转入资金
        /// </summary>
        /// <remarks>double</remarks>
        public double InBalance { get; set; }

        /// <summary>
        /// 手续费Optc拆分
        /// </summary>
        /// <remarks>double</remarks>
        public double FoptBalance { get; set; }

        /// <summary>
        /// 委托保证金
        /// </summary>
        /// <remarks>double</remarks>
        public double EntrustMargin { get; set; }

        /// <summary>
        /// 委托手续费
        /// </summary>
        /// <remarks>double</remarks>
        public double EntrustFare { get; set; }

        /// <summary>
        /// 市值合计
        /// </summary>
        /// <remarks>double</remarks>
        public double MarketBalance { get; set; }

        /// <summary>
        /// 期初权益
        /// </summary>
        /// <remarks>double</remarks>
        public double BeginEquityBalance { get; set; }

        /// <summary>
        /// 权益合计
        /// </summary>
        /// <remarks>double</remarks>
        public double EquityBalance { get; set; }

        /// <summary>
        /// 期货质押参考品价值
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuImpawnBalance { get; set; }

        /// <summary>
        /// 客户实时风险度
        /// </summary>
        /// <remarks>double</remarks>
        public double ClientRiskRate { get; set; }

        /// <summary>
        /// 解析返回数据
        /// </summary>
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">通讯对象</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // String fields fall back to empty and flag fields to a space, so an absent account or
            // flag never throws.
            TraderAccount = unPacker.GetStr("trader_account", "");
            BrokerId = unPacker.GetStr("broker_id", "");
            // A space default for the terminal type and the asset property means "not returned",
            // not a valid code.
            AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
            FundAccount = unPacker.GetStr("fund_account", "");
            AssetProp = unPacker.GetChar("asset_prop", ' ');
            TraderId = unPacker.GetStr("trader_id", "");
            OperatorNo = unPacker.GetStr("operator_no", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // All balances default to 0.0, so a missing field reads the same as a true zero
            // balance.
            CurrentBalance = unPacker.GetDouble("current_balance", 0);
            EnableBalance = unPacker.GetDouble("enable_balance", 0);
            FetchBalance = unPacker.GetDouble("fetch_balance", 0);
            // Frozen and unfrozen amounts are read as separate fields; no net value is worked out
            // here.
            FrozenBalance = unPacker.GetDouble("frozen_balance", 0);
            UnfrozenBalance = unPacker.GetDouble("unfrozen_balance", 0);
            HoldIncome = unPacker.GetDouble("hold_income", 0);
            HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
            DropIncome = unPacker.GetDouble("drop_income", 0);
            DropIncomeFloat = unPacker.GetDouble("drop_income_float", 0);
            BusinessFare = unPacker.GetDouble("business_fare", 0);
            HoldMargin = unPacker.GetDouble("hold_margin", 0);
            OutBalance = unPacker.GetDouble("out_balance", 0);
            InBalance = unPacker.GetDouble("in_balance", 0);
            // This is a separate fee split field and is not added into BusinessFare here.
            FoptBalance = unPacker.GetDouble("fopt_balance", 0);
            EntrustMargin = unPacker.GetDouble("entrust_margin", 0);
            EntrustFare = unPacker.GetDouble("entrust_fare", 0);
            MarketBalance = unPacker.GetDouble("market_balance", 0);
            // Both equity fields come straight from the reply; no equity is recomputed from the
            // balances here.
            BeginEquityBalance = unPacker.GetDouble("begin_equity_balance", 0);
            EquityBalance = unPacker.GetDouble("equity_balance", 0);
            FutuImpawnBalance = unPacker.GetDouble("futu_impawn_balance", 0);
            // The risk rate defaults to 0 when missing, which would read as no risk, so callers
            // should check whether the field was present.
            ClientRiskRate = unPacker.GetDouble("client_risk_rate", 0);
        }
    }
}
