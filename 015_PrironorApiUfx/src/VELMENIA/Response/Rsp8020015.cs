using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 查询客户持仓明细 (Rsp8020015)
    /// </summary>
    public class Rsp8020015 : IApiRsp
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
        /// 建仓日期
        /// </summary>
        /// <remarks>long</remarks>
        public int OpenDate { get; set; }

        /// <summary>
        /// 开仓流水号
        /// </summary>
        /// <remarks>long</remarks>
        public int SerialNo { get; set; }

        /// <summary>
        /// 营业部代码
        /// </summary>
        /// <remarks>long</remarks>
        public int BranchNo { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        /// <remarks>string</remarks>
        public string TraderAccount { get; set; }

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
        /// 买卖方向
        /// </summary>
        /// <remarks>char</remarks>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 投机套保标志
        /// </summary>
        /// <remarks>char</remarks>
        public char HedgeType { get; set; }

        /// <summary>
        /// 币种
        /// </summary>
        /// <remarks>string</remarks>
        public string MoneyType { get; set; }

        /// <summary>
        /// 明细初始持仓
        /// </summary>
        /// <remarks>long</remarks>
        public int BeginAmount { get; set; }

        /// <summary>
        /// 明细当前持仓
        /// </summary>
        /// <remarks>long</remarks>
        public int CurrentAmount { get; set; }

        /// <summary>
        /// 当日成交数量
        /// </summary>
        /// <remarks>long</remarks>
        public int BusinessAmount { get; set; }

        /// <summary>
        /// 期货开仓均价
        /// </summary>
        /// <remarks>double</remarks>
        public double FutuOpenPrice { get; set; }

        /// <summary>
        /// 品种最新行情
        /// </summary>
        /// <remarks>double</remarks>
        public double SquarePrice { get; set; }

        /// <summary>
        /// 持仓保证金
        /// </summary>
        /// <remarks>double</remarks>
        public double HoldMargin { get; set; }

        /// <summary>
        /// 明细平仓盈亏
        /// </summary>
        /// <remarks>double</remarks>
        public double HoldIncome { get; set; }

        /// <summary>
        /// 浮动盈亏
        /// </summary>
        /// <remarks>double</remarks>
        public double HoldIncomeFloat { get; set; }

        /// <summary>
        /// 较上日减少持仓数量
        /// </summary>
        /// <remarks>long</remarks>
        public int DropAmount { get; set; }

        /// <summary>
        /// 较上日减少合约金额
        /// </summary>
        /// <remarks>double</remarks>
        public double DropBalance { get; set; }

        /// <summary>
        /// 业务序号
        /// </summary>
        /// <remarks>string</remarks>
        public string BusinessId { get; set; }

        /// <summary>
        /// 每手份数
        /// </summary>
        /// <remarks>double</remarks>
        public double AmountPerHand { get; set; }

        /// <summary>
        /// 每手保证金
        /// </summary>
        /// <remarks>double</remarks>
        public double MarginPerHand { get; set; }

        /// <summary>
        /// 拆分开仓流水号
        /// </summary>
        /// <remarks>long</remarks>
        public int SplitSerialNo { get; set; }

        /// <summary>
        /// 套利方式(1两交易组合一腿单2两交易组合二腿单)
        /// </summary>
        /// <remarks>char</remarks>
        public char ArbitrageType { get; set; }

        /// <summary>
        /// 组合合约类型(1跨市场2市场内跨期3市场内跨品种)
        /// </summary>
        /// <remarks>char</remarks>
        public char FutuCombineType { get; set; }

        /// <summary>
        /// 套利持仓编号
        /// </summary>
        /// <remarks>string</remarks>
        public string ArbitholdId { get; set; }

        /// <summary>
        /// 套利品种腿编号
        /// </summary>
        /// <remarks>long</remarks>
        public int FutulegNo { get; set; }

        /// <summary>
        /// 维持担保物比例(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double MaintainMargin { get; set; }

        /// <summary>
        /// 每手维持担保物金额(期权)
        /// </summary>
        /// <remarks>double</remarks>
        public double MaintainMarginPerHand { get; set; }

        /// <summary>
        /// 交割日期
        /// </summary>
        /// <remarks>long</remarks>
        public int SettleDate { get; set; }

        /// <summary>
        /// 位置返回串
        /// </summary>
        /// <remarks>string</remarks>
        public string PositionStr { get; set; }

        /// <summary>
        /// 解析返回数据
        /// </summary>
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">通讯对象</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Dates arrive as integers and default to 0 when missing, so 0 means "no date" and is
            // not a real calendar value.
            OpenDate = unPacker.GetInt("open_date", 0);
            // Serial numbers are held in int although documented as long, so larger values would
            // not fit.
            SerialNo = unPacker.GetInt("serial_no", 0);
            BranchNo = unPacker.GetInt("branch_no", 0);
            TraderAccount = unPacker.GetStr("trader_account", "");
            TraderId = unPacker.GetStr("trader_id", "");
            OperatorNo = unPacker.GetStr("operator_no", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            // Direction and hedge flags fall back to a space, so an absent flag never matches a
            // valid code.
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            MoneyType = unPacker.GetStr("money_type", "");
            BeginAmount = unPacker.GetInt("begin_amount", 0);
            // Current and traded amounts default to 0, which is the same as a fully closed lot
            // when the field is missing.
            CurrentAmount = unPacker.GetInt("current_amount", 0);
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            FutuOpenPrice = unPacker.GetDouble("futu_open_price", 0);
            SquarePrice = unPacker.GetDouble("square_price", 0);
            HoldMargin = unPacker.GetDouble("hold_margin", 0);
            HoldIncome = unPacker.GetDouble("hold_income", 0);
            HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
            DropAmount = unPacker.GetInt("drop_amount", 0);
            DropBalance = unPacker.GetDouble("drop_balance", 0);
            BusinessId = unPacker.GetStr("business_id", "");
            // Per-hand units are doubles, so multiply them with integer amounts in floating point;
            // for example 10 hands at 10 units each gives 100.0.
            AmountPerHand = unPacker.GetDouble("amount_per_hand", 0);
            MarginPerHand = unPacker.GetDouble("margin_per_hand", 0);
            SplitSerialNo = unPacker.GetInt("split_serial_no", 0);
            // The documented codes are 1 and 2 for the first and second leg; a space means the
            // detail is not an arbitrage leg or the field was absent.
            ArbitrageType = unPacker.GetChar("arbitrage_type", ' ');
            // The documented codes are 1 cross-market, 2 intra-market calendar and 3 intra-market
            // cross-product; a space means unknown.
            FutuCombineType = unPacker.GetChar("futu_combine_type", ' ');
            ArbitholdId = unPacker.GetStr("arbithold_id", "");
            // The leg number defaults to 0, which is not a real leg when legs are numbered from 1.
            FutulegNo = unPacker.GetInt("futuleg_no", 0);
            MaintainMargin = unPacker.GetDouble("maintain_margin", 0);
            MaintainMarginPerHand = unPacker.GetDouble("maintain_margin_per_hand", 0);
            // The settle date defaults to 0 when missing, the same as the other integer dates.
            SettleDate = unPacker.GetInt("settle_date", 0);
            // This string is passed back as the paging cursor and is not read here.
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
