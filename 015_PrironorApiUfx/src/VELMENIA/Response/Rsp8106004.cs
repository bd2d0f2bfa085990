/*
 * Holds one record of the reply to UFX function 8106004. Its fields cover open date, contract
 * number, account identifiers, direction, quantities, open and close prices, margins, profits,
 * split figures, combination details and settle date. Parser copies thirty-three values from the
 * supplied unpacker by field name, each with a fallback of 0, an empty string or a space. Parser
 * does not set RequestID, ErrorNo or ErrorInfo from IApiRsp.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// Ufx MTRM服务 响应
    /// </summary>
    public class Rsp8106004 : IApiRsp
    {
        #region IApiRsp 成员
        /// <summary>
        /// 请求ID
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误原因
        /// </summary>
        public string ErrorInfo { get; set; }
        #endregion


        /// <summary>
        /// 开仓日期
        /// </summary>
        public int OpenDate { get; set; }
        /// <summary>
        /// 合同编号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 机构代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public string TraderAccount { get; set; }
        /// <summary>
        /// 交易用户
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 产品账户
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 期货代码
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
        /// 货币类别
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 期初持仓量
        /// </summary>
        public int BeginAmount { get; set; }
        /// <summary>
        /// 当前持仓量
        /// </summary>
        public int CurrentAmount { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 开仓价格
        /// </summary>
        public double FutuOpenPrice { get; set; }
        /// <summary>
        /// 平仓价格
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
        /// 拆分数量
        /// </summary>
        public int DropAmount { get; set; }
        /// <summary>
        /// 拆分保证金
        /// </summary>
        public double DropBalance { get; set; }
        /// <summary>
        /// 成交序号
        /// </summary>
        public string BusinessId { get; set; }
        /// <summary>
        /// 开仓每手金额
        /// </summary>
        public double AmountPerHand { get; set; }
        /// <summary>
        /// 开仓每手保证金
        /// </summary>
        public double MarginPerHand { get; set; }
        /// <summary>
        /// 反向交易业务标志
        /// </summary>
        public int SplitSerialNo { get; set; }
        /// <summary>
        /// 套利标志
        /// </summary>
        public char ArbitrageType { get; set; }
        /// <summary>
        /// 期货组合方向
        /// </summary>
        public char FutuCombineType { get; set; }
        /// <summary>
        /// 组合合约号
        /// </summary>
        public string ArbitholdId { get; set; }
        /// <summary>
        /// 腿位
        /// </summary>
        public int FutulegNo { get; set; }
        /// <summary>
        /// 维持保证金(参考，支持整数手)
        /// </summary>
        public double MaintainMargin { get; set; }
        /// <summary>
        /// 维持保证金比例
        /// </summary>
        public double MaintainMarginPerHand { get; set; }
        /// <summary>
        /// 交割日期
        /// </summary>
        public int SettleDate { get; set; }
        /// <summary>
        /// 查询可用持仓情况标志
        /// </summary>
        public string PositionStr { get; set; }
       
        /// <summary>
        /// Each line pairs a property with its wire name and a getter that matches the property's
        /// type: GetInt, GetStr, GetChar or GetDouble. A renamed or retyped property needs its line
        /// changed to match.
        /// </summary>
        public void Parser(IT2UnPacker unPacker,IT2DataHandler t2 =null)
        {
            // OpenDate and SettleDate are ints read with GetInt and fallback 0. The method does
            // not convert or check them as dates.
            OpenDate = unPacker.GetInt("open_date", 0);
            // SerialNo is an int here, while BusinessId further down is a string, and the getter
            // for each follows that type.
            SerialNo = unPacker.GetInt("serial_no", 0);
            BranchNo = unPacker.GetInt("branch_no", 0);
            TraderAccount = unPacker.GetStr("trader_account", "");
            TraderId = unPacker.GetStr("trader_id", "");
            ProdAccount = unPacker.GetStr("prod_account", "");
            ExchangeType = unPacker.GetStr("exchange_type", "");
            FutuCode = unPacker.GetStr("futu_code", "");
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            HedgeType = unPacker.GetChar("hedge_type", ' ');
            MoneyType = unPacker.GetStr("money_type", "");
            BeginAmount = unPacker.GetInt("begin_amount", 0);
            // BeginAmount, CurrentAmount and BusinessAmount are whole-number quantities read with
            // GetInt.
            CurrentAmount = unPacker.GetInt("current_amount", 0);
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            // Prices, margins and profit values come in as doubles with fallback 0.
            FutuOpenPrice = unPacker.GetDouble("futu_open_price", 0);
            SquarePrice = unPacker.GetDouble("square_price", 0);
            HoldMargin = unPacker.GetDouble("hold_margin", 0);
            HoldIncome = unPacker.GetDouble("hold_income", 0);
            HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
            // DropAmount is an int and DropBalance a double, so the two split figures use
            // different getters.
            DropAmount = unPacker.GetInt("drop_amount", 0);
            DropBalance = unPacker.GetDouble("drop_balance", 0);
            BusinessId = unPacker.GetStr("business_id", "");
            AmountPerHand = unPacker.GetDouble("amount_per_hand", 0);
            MarginPerHand = unPacker.GetDouble("margin_per_hand", 0);
            SplitSerialNo = unPacker.GetInt("split_serial_no", 0);
            // ArbitrageType and FutuCombineType are single characters that fall back to a space.
            ArbitrageType = unPacker.GetChar("arbitrage_type", ' ');
            FutuCombineType = unPacker.GetChar("futu_combine_type", ' ');
            // ArbitholdId is a string and FutulegNo an int. No link between them is checked here.
            ArbitholdId = unPacker.GetStr("arbithold_id", "");
            FutulegNo = unPacker.GetInt("futuleg_no", 0);
            MaintainMargin = unPacker.GetDouble("maintain_margin", 0);
            MaintainMarginPerHand = unPacker.GetDouble("maintain_margin_per_hand", 0);
            SettleDate = unPacker.GetInt("settle_date", 0);
            // PositionStr is the last value read, with an empty-string fallback.
            PositionStr = unPacker.GetStr("position_str", "");
        }
    }
}
