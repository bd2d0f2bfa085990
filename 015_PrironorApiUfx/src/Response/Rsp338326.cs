/*
 * Holds one position-detail record and fills it in Parser from a T2 unpacker. Parser reads every
 * declared property once, in declaration order, each by its field name with a default of 0, an
 * empty string or a space depending on the type. No value is derived or checked. ErrorNo is read
 * first but nothing stops on it, and the t2 argument and RequestID are left alone.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
 /// <summary>
 /// 返回结果集定义
 /// </summary>
public class Rsp338326 : IApiRsp
	{
		// 错误码 C
		public int ErrorNo { get; set; }
		// 返回信息 C
		public string ErrorInfo { get; set; }
		// 起息日期 I9
		public int InitDate { get; set; }
		// 开仓日期 I9
		public int OpenDate { get; set; }
		// 流水号 I
		public int SerialNo { get; set; }
		// 交易市场 C2
		public string FutuExchType { get; set; }
		// 股东代码 C10
		public string FuturesAccount { get; set; }
		// 期货代码 C12
		public string FutuCode { get; set; }
		// 买卖方向 C1
		public char EntrustBs { get; set; }
		// 套保类型 C1
		public char HedgeType { get; set; }
		// 币种 C3
		public string MoneyType { get; set; }
		// 昨持仓手数 I9
		public int BeginAmount { get; set; }
		// 期货开仓价 N15.4
		public double FutuOpenPrice { get; set; }
		// 期货平仓均价 N15.4
		public double SquarePrice { get; set; }
		// 昨日开仓保证金 F
		public double BeginHoldMargin { get; set; }
		// 昨日开仓交易所保证金 F
		public double BeginExchHoldMargin { get; set; }
		// 持仓盈亏(逐笔浮动) F
		public double HoldIncomeFloat { get; set; }
		// 实际持仓盈亏 F
		public double RealHoldIncome { get; set; }
		// 组合持仓编号 I
		public string ArbitholdId { get; set; }
		// 点差标志 C1
		public char WeaveType { get; set; }
		// 组合编号 I
		public int FutulegNo { get; set; }
		// 流水号 I
		public string BusinessId { get; set; }
		// 手数系数 I
		public int AmountPerHand { get; set; }
		// 交割标记 C
		public char DeliverFlag { get; set; }
		// 交割日期 I9
		public int DeliverDate { get; set; }
		// 保证金系数 F
		public double MarginPerHand { get; set; }
		// 交易所保证金系数 F
		public double ExchMarginPerHand { get; set; }
		// 返回字符串 C128
		public string PositionStr { get; set; }

		#region IT2DataParser 成员

        /// <summary>
        /// Parser does not assign this property.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 解析返回结果
        /// </summary>
        /// <param name="unPacker">unPacker</param>
        /// <param name="t2">回调参数</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no", 0); 
 	        ErrorInfo = unPacker.GetStr("error_info", ""); 
 	        // InitDate, OpenDate and, later, DeliverDate are read as ints rather than date types.
 	        InitDate = unPacker.GetInt("init_date", 0); 
 	        OpenDate = unPacker.GetInt("open_date", 0); 
 	        SerialNo = unPacker.GetInt("serial_no", 0); 
 	        FutuExchType = unPacker.GetStr("futu_exch_type", ""); 
 	        FuturesAccount = unPacker.GetStr("futures_account", ""); 
 	        FutuCode = unPacker.GetStr("futu_code", ""); 
 	        EntrustBs = unPacker.GetChar("entrust_bs", ' '); 
 	        HedgeType = unPacker.GetChar("hedge_type", ' '); 
 	        MoneyType = unPacker.GetStr("money_type", ""); 
 	        BeginAmount = unPacker.GetInt("begin_amount", 0); 
 	        // Prices, margins and income figures go through GetDouble into doubles.
 	        FutuOpenPrice = unPacker.GetDouble("futu_open_price", 0); 
 	        SquarePrice = unPacker.GetDouble("square_price", 0); 
 	        BeginHoldMargin = unPacker.GetDouble("begin_hold_margin", 0); 
 	        BeginExchHoldMargin = unPacker.GetDouble("begin_exch_hold_margin", 0); 
 	        HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0); 
 	        RealHoldIncome = unPacker.GetDouble("real_hold_income", 0); 
 	        // ArbitholdId and BusinessId are read as strings with GetStr, while FutulegNo and
 	        // SerialNo are read as ints.
 	        ArbitholdId = unPacker.GetStr("arbithold_id", ""); 
 	        WeaveType = unPacker.GetChar("weave_type", ' '); 
 	        FutulegNo = unPacker.GetInt("futuleg_no", 0); 
 	        BusinessId = unPacker.GetStr("business_id", ""); 
 	        // AmountPerHand, MarginPerHand and ExchMarginPerHand are stored as read, and Parser
 	        // does no arithmetic with them.
 	        AmountPerHand = unPacker.GetInt("amount_per_hand", 0); 
 	        DeliverFlag = unPacker.GetChar("deliver_flag", ' '); 
 	        DeliverDate = unPacker.GetInt("deliver_date", 0); 
 	        MarginPerHand = unPacker.GetDouble("margin_per_hand", 0); 
 	        ExchMarginPerHand = unPacker.GetDouble("exch_margin_per_hand", 0); 
 	        // PositionStr is the last field read.
 	        PositionStr = unPacker.GetStr("position_str", ""); 
        }

        #endregion
    }
}
