using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 查询客户持仓 (Rsp8020014)
    /// </summary>
    public class Rsp8020014 : IApiRsp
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
        /// 营业部代码
        /// </summary>
        /// <remarks>long</remarks>
        public int BranchNo { get; set; }

        /// <summary>
        /// 资金账户号
        /// </summary>
        /// <remarks>string</remarks>
        public string TraderAccount { get; set; }

        /// <summary>
        /// 资产单元
        /// </summary>
        /// <remarks>string</remarks>
        public string TraderId { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        /// <remarks>string</remarks>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 品种代码
        /// </summary>
        /// <remarks>string</remarks>
        public string FutuCode { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        /// <remarks>string</remarks>
        public string MoneyType { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        /// <remarks>char</remarks>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 昨日总持仓
        /// </summary>
        /// <remarks>long</remarks>
        public int BeginAmount { get; set; }

        /// <summary>
        /// 可用持仓
        /// </summary>
        /// <remarks>long</remarks>
        public int EnableAmount { get; set; }

        /// <summary>
        /// 当前可用持仓(期权)
        /// </summary>
        /// <remarks>long</remarks>
        public int RealEnableAmount { get; set; }

        /// <summary>
        /// 浮动盈亏
        /// </summary>
        /// <remarks>double</remarks>
        public double HoldIncomeFloat { get; set; }

        /// <summary>
        /// 明细平仓盈亏
        /// </summary>
        /// <remarks>double</remarks>
        public double HoldIncome { get; set; }

        /// <summary>
        /// 持仓保证金
        /// </summary>
        /// <remarks>double</remarks>
        public double HoldMargin { get; set; }

        /// <summary>
        /// 持仓均价
        /// </summary>
        /// <remarks>double</remarks>
        public double AveragePrice { get; set; }

        /// <summary>
        /// 真实均价
        /// </summary>
        /// <remarks>double</remarks>
        public double AverageHoldPrice { get; set; }

        /// <summary>
        /// 品种最新收盘价
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuLastPrice { get; set; }

        /// <summary>
        /// 投机套保标志(1投机 2套保)
        /// </summary>
        /// <remarks>char</remarks>
        public char HedgeType { get; set; }

        /// <summary>
        /// 明细实际持仓
        /// </summary>
        /// <remarks>long</remarks>
        public int RealAmount { get; set; }

        /// <summary>
        /// 真实开仓金额(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double RealOpenBalance { get; set; }

        /// <summary>
        /// 昨日开仓金额(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double OldOpenBalance { get; set; }

        /// <summary>
        /// 实际当前持仓(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double RealCurrentAmount { get; set; }

        /// <summary>
        /// 昨日总持仓(期权)
        /// </summary>
        /// <remarks>long</remarks>
        public int OldCurrentAmount { get; set; }

        /// <summary>
        /// 今日套利总持仓(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double TodayArbitCurrentAmount { get; set; }

        /// <summary>
        /// 昨日套利总持仓(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double OldArbitCurrentAmount { get; set; }

        /// <summary>
        /// 今日可用套利持仓(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double TodayArbitEnableAmount { get; set; }

        /// <summary>
        /// 昨日套利可用持仓(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double OldArbitEnableAmount { get; set; }

        /// <summary>
        /// 昨日可用持仓(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double OldEnableAmount { get; set; }

        /// <summary>
        /// 维持担保物比例(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double MaintainMargin { get; set; }

        /// <summary>
        /// 期权真实盈亏(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double DropUncomeIncome { get; set; }

        /// <summary>
        /// 品种类型
        /// </summary>
        /// <remarks>char</remarks>
        public char FutuProductType { get; set; }

        /// <summary>
        /// TAS真实均价
        /// </summary>
        /// <remarks>double</remarks>
        public double TasAverageHoldPrice { get; set; }

        /// <summary>
        /// TAS明细实际持仓
        /// </summary>
        /// <remarks>double</remarks>
        public double TasCurrentAmount { get; set; }

        /// <summary>
        /// 位置返回串
        /// </summary>
        /// <remarks>string</remarks>
        public string PositionStr { get; set; }

        /// <summary>
        /// 期货全账户
        /// </summary>
        /// <remarks>string</remarks>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 解析返回数据
        /// </summary>
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">通讯对象</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Every field is read by name with a fallback, so a field missing from the reply
            // leaves 0, an empty string or a space instead of throwing; callers cannot tell a real
            // zero from an absent field.
            BranchNo = unPacker.GetInt("branch_no", 0);
            TraderAccount = unPacker.GetStr("trader_account", "");
            TraderId = unPacker.GetStr("trader_id", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            MoneyType = unPacker.GetStr("money_type", "");
            // A space stands for "no direction returned", so callers comparing against direction
            // codes must treat a space as unknown.
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            // Quantities documented as long on the wire are stored in int here, so values above
            // int range would not fit these properties.
            BeginAmount = unPacker.GetInt("begin_amount", 0);
            EnableAmount = unPacker.GetInt("enable_amount", 0);
            RealEnableAmount = unPacker.GetInt("real_enable_amount", 0);
            // Money and price fields default to 0, which reads the same as a flat or zero-priced
            // position when the field is absent.
            HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
            HoldIncome = unPacker.GetDouble("hold_income", 0);
            HoldMargin = unPacker.GetDouble("hold_margin", 0);
            AveragePrice = unPacker.GetDouble("average_price", 0);
            AverageHoldPrice = unPacker.GetDouble("average_hold_price", 0);
            FutuLastPrice = unPacker.GetDouble("futu_last_price", 0);
            // The documented values are 1 for speculation and 2 for hedging; a missing field
            // leaves a space, which matches neither.
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            RealAmount = unPacker.GetInt("real_amount", 0);
            RealOpenBalance = unPacker.GetDouble("real_open_balance", 0);
            OldOpenBalance = unPacker.GetDouble("old_open_balance", 0);
            // This count is typed double although the holding counts above are int, so compare it
            // with care against integer amounts.
            RealCurrentAmount = unPacker.GetDouble("real_current_amount", 0);
            // Unlike the other option amounts read as doubles, this one is read as an int,
            // matching its int property.
            OldCurrentAmount = unPacker.GetInt("old_current_amount", 0);
            TodayArbitCurrentAmount = unPacker.GetDouble("today_arbit_current_amount", 0);
            OldArbitCurrentAmount = unPacker.GetDouble("old_arbit_current_amount", 0);
            TodayArbitEnableAmount = unPacker.GetDouble("today_arbit_enable_amount", 0);
            OldArbitEnableAmount = unPacker.GetDouble("old_arbit_enable_amount", 0);
            OldEnableAmount = unPacker.GetDouble("old_enable_amount", 0);
            MaintainMargin = unPacker.GetDouble("maintain_margin", 0);
            DropUncomeIncome = unPacker.GetDouble("drop_uncome_income", 0);
            // A space default means the product type is unknown, so branching on this value needs
            // a case for it.
            FutuProductType = unPacker.GetChar("futu_product_type", ' ');
            TasAverageHoldPrice = unPacker.GetDouble("tas_average_hold_price", 0);
            TasCurrentAmount = unPacker.GetDouble("tas_current_amount", 0);
            // The position string is kept as returned and is not parsed here; callers pass it back
            // unchanged to page through the results.
            PositionStr = unPacker.GetStr("position_str", "");
            // An empty string here means the field was absent, since the fallback is always empty.
            FuturesAccount = unPacker.GetStr("futures_account", "");
        }
    }
}
