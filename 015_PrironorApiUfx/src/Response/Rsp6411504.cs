using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// Typed record for one row of a position detail reply.
    /// </summary>
    public class Rsp6411504 : IApiRsp
    {
        /// <summary>
        /// Never set by Parser, so it keeps whatever the caller assigns.
        /// </summary>
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// 开仓日期
        /// </summary>
        public int OpenDate { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int SerialNo { get; set; }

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
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 投保标志
        /// </summary>
        public char HedgeType { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }

        /// <summary>
        /// 期初持仓
        /// </summary>
        public int BeginAmount { get; set; }

        /// <summary>
        /// 当前数量
        /// </summary>
        public int CurrentAmount { get; set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }

        /// <summary>
        /// 开仓均价
        /// </summary>
        public double FutuOpenPrice { get; set; }

        /// <summary>
        /// 最近成交价
        /// </summary>
        public double SquarePrice { get; set; }

        /// <summary>
        /// 持仓保证金
        /// </summary>
        public double HoldMargin { get; set; }

        /// <summary>
        /// 持仓盈亏
        /// </summary>
        public double HoldIncome { get; set; }

        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public double HoldIncomeFloat { get; set; }

        /// <summary>
        /// 昨可平仓数量
        /// </summary>
        public double PreDropAmount { get; set; }

        /// <summary>
        /// 累计平仓数量
        /// </summary>
        public int DropAmount { get; set; }

        /// <summary>
        /// 累计平仓资金
        /// </summary>
        public double DropBalance { get; set; }

        /// <summary>
        /// 成交编号
        /// </summary>
        public string BusinessId { get; set; }

        /// <summary>
        /// 每手数量
        /// </summary>
        public int AmountPerHand { get; set; }

        /// <summary>
        /// 每手保证金
        /// </summary>
        public double MarginPerHand { get; set; }

        /// <summary>
        /// 套利持仓编码
        /// </summary>
        public string ArbitholdId { get; set; }

        /// <summary>
        /// 持仓串
        /// </summary>
        public string PositionStr { get; set; }

        /// <summary>
        /// 账户
        /// </summary>
        public string FuturesAccount { get; set; }

        /// <summary>
        /// 品种交易分类
        /// </summary>
        public string FutucodeType { get; set; }

        /// <summary>
        /// 期初持仓保证金
        /// </summary>
        public double BeginHoldMargin { get; set; }

        /// <summary>
        /// 期初交易所持仓保证金
        /// </summary>
        public double BeginExchHoldMargin { get; set; }

        /// <summary>
        /// 交易所持仓保证金
        /// </summary>
        public double ExchHoldMargin { get; set; }

        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public double DropIncome { get; set; }

        /// <summary>
        /// 逐日持仓盈亏
        /// </summary>
        public double RealHoldIncome { get; set; }

        /// <summary>
        /// 逐日浮动盈亏
        /// </summary>
        public double RealHoldIncomeFloat { get; set; }

        /// <summary>
        /// 期初可用持仓保证金
        /// </summary>
        public double OldUnfrozenMargin { get; set; }

        /// <summary>
        /// 可用持仓保证金
        /// </summary>
        public double RealUnfrozenMargin { get; set; }

        /// <summary>
        /// 开仓保证金
        /// </summary>
        public double RealOpenMargin { get; set; }

        /// <summary>
        /// 期初可用交易所持仓保证金
        /// </summary>
        public double OldUnfrozenExchMargin { get; set; }

        /// <summary>
        /// 可用交易所持仓保证金
        /// </summary>
        public double RealUnfrozenExchMargin { get; set; }

        /// <summary>
        /// 开仓交易所保证金
        /// </summary>
        public double RealExchOpenMargin { get; set; }

        /// <summary>
        /// 合约乘数
        /// </summary>
        public int FutulegNo { get; set; }

        /// <summary>
        /// 交割标志
        /// </summary>
        public char DeliverFlag { get; set; }

        /// <summary>
        /// 每手交易所保证金
        /// </summary>
        public double ExchMarginPerHand { get; set; }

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
        /// 标的代码
        /// </summary>
        public string UnderlyingCode { get; set; }

        /// <summary>
        /// Reads one detail row by field name. FuturesAccount, FutucodeType, the begin and exchange
        /// margin fields, DropIncome, RealHoldIncome, RealHoldIncomeFloat, the unfrozen and open
        /// margin fields, FutulegNo, DeliverFlag, ExchMarginPerHand, FutuProductType, FoptType,
        /// ExercisePrice and UnderlyingCode are never read here and keep their defaults. The t2
        /// handler is not used.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            // Kept as an int, as the gateway sends it, not converted to a date value.
            OpenDate = unPacker.GetInt("open_date");
            SerialNo = unPacker.GetInt("serial_no");
            BranchNo = unPacker.GetInt("branch_no");
            TradeUnit = unPacker.GetStr("trade_unit");
            ExchangeType = unPacker.GetStr("exchange_type");
            FutuCode = unPacker.GetStr("futu_code");
            EntrustBs = unPacker.GetChar("entrust_bs");
            HedgeType = unPacker.GetChar("hedge_type");
            MoneyType = unPacker.GetStr("money_type");
            BeginAmount = unPacker.GetInt("begin_amount");
            CurrentAmount = unPacker.GetInt("current_amount");
            BusinessAmount = unPacker.GetInt("business_amount");
            FutuOpenPrice = unPacker.GetDouble("futu_open_price");
            SquarePrice = unPacker.GetDouble("square_price");
            HoldMargin = unPacker.GetDouble("hold_margin");
            HoldIncome = unPacker.GetDouble("hold_income");
            HoldIncomeFloat = unPacker.GetDouble("hold_income_float");
            // Read with GetDouble, unlike the other amount fields read with GetInt. The property
            // is declared double to match.
            PreDropAmount = unPacker.GetDouble("pre_drop_amount");
            DropAmount = unPacker.GetInt("drop_amount");
            DropBalance = unPacker.GetDouble("drop_balance");
            BusinessId = unPacker.GetStr("business_id");
            AmountPerHand = unPacker.GetInt("amount_per_hand");
            MarginPerHand = unPacker.GetDouble("margin_per_hand");
            ArbitholdId = unPacker.GetStr("arbithold_id");
            PositionStr = unPacker.GetStr("position_str");
        }
    }
}
