/*
 * Holds one position-query reply as typed properties and fills them in Parser by reading named
 * fields from an IT2UnPacker. Parser is the only method. It assigns each property it covers from a
 * single getter call, with no checks, conversion or arithmetic between fields, so each value is
 * exactly what the unpacker returns for that field name. Until Parser runs, the properties keep
 * their C# defaults: 0 for numbers, '\0' for chars and null for strings. RequestID is never
 * written by Parser, so whoever builds the object has to set it.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    //持仓查询
    public class Rsp6411503 : IApiRsp
    {
        /// <summary>
        /// Parser leaves this untouched, so it stays 0 unless it is assigned outside Parser.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// Taken from the "error_no" field at the start of Parser, together with ErrorInfo. The
        /// value is stored as it is, and nothing in this class acts on a nonzero code.
        /// </summary>
        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// 分支合并号
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 品种代码
        /// </summary>
        public string FutuCode { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 期初持仓
        /// </summary>
        public int BeginAmount { get; set; }

        /// <summary>
        /// 可用数量（可平仓数量）
        /// </summary>
        public int EnableAmount { get; set; }

        /// <summary>
        /// 真实可用数量
        /// </summary>
        public int RealEnableAmount { get; set; }

        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double HoldIncomeFloat { get; set; }

        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double HoldIncome { get; set; }

        /// <summary>
        /// 持仓保证金
        /// </summary>
        public double HoldMargin { get; set; }

        /// <summary>
        /// 持仓均价
        /// </summary>
        public double AveragePrice { get; set; }

        /// <summary>
        /// 品种最新价
        /// </summary>
        public double FutuLastPrice { get; set; }

        /// <summary>
        /// 投保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 真实持仓
        /// </summary>
        public int RealAmount { get; set; }

        /// <summary>
        /// 真实开仓均价
        /// </summary>
        public double RealOpenBalance { get; set; }

        /// <summary>
        /// 昨持开仓均价
        /// </summary>
        public double OldOpenBalance { get; set; }

        /// <summary>
        /// 真实currentamount
        /// </summary>
        public int RealCurrentAmount { get; set; }

        /// <summary>
        /// 昨currentamount
        /// </summary>
        public int OldCurrentAmount { get; set; }

        /// <summary>
        /// 持仓串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 账户
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 平均持仓价
        /// </summary>
        public double AverageHoldPrice { get; set; }

        /// <summary>
        /// 品种类型
        /// </summary>
        public char FutuProductType { get; set; }

        /// <summary>
        /// 标的类型
        /// </summary>
        public char FoptType { get; set; }

        /// <summary>
        /// 行权价
        /// </summary>
        public double ExercisePrice { get; set; }

        /// <summary>
        /// 市值
        /// </summary>
        public double MarketValue { get; set; }

        /// <summary>
        /// 标的代码
        /// </summary>
        public string UnderlyingCode { get; set; }

        /// <summary>
        /// 组合用量
        /// </summary>
        public int OptcombUsedAmount { get; set; }

        /// <summary>
        /// 买开持仓
        /// </summary>
        public int RealOpenAmount { get; set; }

        /// <summary>
        /// 卖开
        /// </summary>
        public int RealDropAmount { get; set; }

        /// <summary>
        /// The t2 argument is optional. Each line pairs one wire field name with the getter that
        /// matches the property type: GetInt for int, GetDouble for double, GetChar for char and
        /// GetStr for string. If a property type changes, its getter has to change too, or the
        /// assignment will not compile.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error fields are read like the data fields and there is no early return. A reply
            // that carries an error code still fills every property below with whatever the
            // unpacker returns.
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            BranchNo = unPacker.GetInt("branch_no");
            TradeUnit = unPacker.GetStr("trade_unit");
            ExchangeType = unPacker.GetStr("exchange_type");
            FutuCode = unPacker.GetStr("futu_code");
            MoneyType = unPacker.GetStr("money_type");
            EntrustBs = unPacker.GetChar("entrust_bs");
            // BeginAmount, EnableAmount and RealEnableAmount are separate wire fields read as
            // whole numbers. None of them is computed from another here.
            BeginAmount = unPacker.GetInt("begin_amount");
            EnableAmount = unPacker.GetInt("enable_amount");
            RealEnableAmount = unPacker.GetInt("real_enable_amount");
            // Profit, margin and price values come in as doubles and are kept without rounding.
            HoldIncomeFloat = unPacker.GetDouble("hold_income_float");
            HoldIncome = unPacker.GetDouble("hold_income");
            HoldMargin = unPacker.GetDouble("hold_margin");
            AveragePrice = unPacker.GetDouble("average_price");
            FutuLastPrice = unPacker.GetDouble("futu_last_price");
            HedgeType = unPacker.GetChar("hedge_type");
            // The real_* and old_* fields are read independently. RealOpenBalance and
            // OldOpenBalance use GetDouble, while the two current-amount fields use GetInt,
            // matching their declared types.
            RealAmount = unPacker.GetInt("real_amount");
            RealOpenBalance = unPacker.GetDouble("real_open_balance");
            OldOpenBalance = unPacker.GetDouble("old_open_balance");
            RealCurrentAmount = unPacker.GetInt("real_current_amount");
            OldCurrentAmount = unPacker.GetInt("old_current_amount");
            // This is the last field read. It is stored as the raw string the unpacker returns,
            // with no parsing here.
            PositionStr = unPacker.GetStr("position_str");
        }
    }
}
