/*
 * Holds one futures position record and fills it from a T2 unpacker. Parser is the single entry
 * point. It reads named fields one after another and copies each into a property, passing 0, an
 * empty string or a space as the default depending on the type. Parser never checks ErrorNo before
 * reading the rest, so the position fields are read even on an error answer. RequestID and the t2
 * argument take no part in the parse.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
 /// <summary>
 /// 返回结果集定义
 /// </summary>
public class Rsp338307 : IApiRsp
	{
		// 错误码 F
		public int ErrorNo { get; set; }
		// 返回信息 C
		public string ErrorInfo { get; set; }
		// 开仓日期 I9
		public int OpenDate { get; set; }
		// 流水号 I
		public int SerialNo { get; set; }
		// 客户类别 I3
		public int BranchNo { get; set; }
		// 资金账户 C12
		public string FundAccount { get; set; }
		// 交易市场 C2
		public string ExchangeType { get; set; }
		// 股东代码 C10
		public string FuturesAccount { get; set; }
        /// <summary>
        /// Read from the futucode_type field as a string with an empty-string default.
        /// </summary>
        public string FutucodeType { get; set; }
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
        // 今持仓手数 I9
        public int CurrentAmount { get; set; }
        // 手数 I9
        public int BusinessAmount { get; set; }
        // 期货开仓价 N15.4
        public double FutuOpenPrice { get; set; }
        // 期货平仓均价 N15.4
        public double SquarePrice { get; set; }
        // 昨日持仓保证金 F
        public double BeginHoldMargin { get; set; }
        // 持仓保证金总额 F
        public double HoldMargin { get; set; }
        
        /// <summary>
        /// Read from begin_exch_hold_margin. It pairs with BeginHoldMargin in the same way that
        /// ExchHoldMargin below pairs with HoldMargin.
        /// </summary>
        public double BeginExchHoldMargin { get; set; }
        
        /// <summary>
        /// Read from exch_hold_margin as a double.
        /// </summary>
        public double ExchHoldMargin { get; set; }
        
        /// <summary>
        /// Read from drop_income as a double, whereas DropAmount is read as an int.
        /// </summary>
        public double DropIncome { get; set; }
        // 持仓盈亏 F
        public double HoldIncome { get; set; }
        // 持仓盈亏(逐笔浮动) F
        public double HoldIncomeFloat { get; set; }
        
        /// <summary>
        /// Read from real_hold_income. RealHoldIncomeFloat below mirrors it the way HoldIncomeFloat
        /// mirrors HoldIncome.
        /// </summary>
        public double RealHoldIncome { get; set; }
        
        public double RealHoldIncomeFloat { get; set; }
        // 昨日平仓金额 F
        public double PreDropAmount { get; set; }
        // 今日平仓手数 I
        public int DropAmount { get; set; }
        
        // 平仓盈亏 F
        public double DropBalance { get; set; }
        //昨日解冻保证金
        public double OldUnfrozenMargin { get; set; }

        //今日解冻保证金
        public double RealUnfrozenMargin { get; set; }

        // 今日开仓保证金
        public double RealOpenMargin { get; set; }
        //昨日解冻交易所保证金
        public double OldUnfrozenExchMargin { get; set; }

        //今日解冻交易所保证金
        public double RealUnfrozenExchMargin { get; set; }

        // 今日开仓交易所保证金
        public double RealExchOpenMargin { get; set; }
        // 流水号 I
        public string BusinessId { get; set; }
        // 手数系数 I
        public int AmountPerHand { get; set; }
        // 保证金系数 F
        public double MarginPerHand { get; set; }
        //组合持仓编号 I
        public string ArbitholdId { get; set; }
        //组合编号 I
        public int FutulegNo { get; set; }
        //交割标记 C
        public char DeliverFlag { get; set; }
        // 交易所保证金系数 F
        public double ExchMarginPerHand { get; set; }

        
        /// <summary>
        /// These five properties are the last ones read in Parser, after ExchMarginPerHand. The two
        /// chars get a space default, and the code and position strings get an empty-string
        /// default.
        /// </summary>
        public char FutuProductType { get; set; }
        
        public char FoptType { get; set; }
        
        public double ExercisePrice { get; set; }
        
        public string UnderlyingCode { get; set; }
        
        public string PositionStr { get; set; }

        #region IT2DataParser 成员

        /// <summary>
        /// Parser does not assign this, so any value here comes from outside this class.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 解析返回结果
        /// </summary>
        /// <param name="unPacker">unPacker</param>
        /// <param name="t2">回调参数</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error pair is read first, but nothing here stops on a non-zero ErrorNo, and the
            // remaining reads still run.
            ErrorNo = unPacker.GetInt("error_no", 0); 
 	        ErrorInfo = unPacker.GetStr("error_info", ""); 
 	        OpenDate = unPacker.GetInt("open_date", 0); 
 	        SerialNo = unPacker.GetInt("serial_no", 0); 
 	        BranchNo = unPacker.GetInt("branch_no", 0); 
 	        FundAccount = unPacker.GetStr("fund_account", ""); 
 	        // ExchangeType is filled from the futu_exch_type field, not from a field named
 	        // exchange_type.
 	        ExchangeType = unPacker.GetStr("futu_exch_type", ""); 
 	        FuturesAccount = unPacker.GetStr("futures_account", "");
            FutucodeType = unPacker.GetStr("futucode_type", "");
 	        FutuCode = unPacker.GetStr("futu_code", ""); 
 	        // Char reads pass a space as their default argument, while numeric reads pass 0 and
 	        // string reads pass an empty string.
 	        EntrustBs = unPacker.GetChar("entrust_bs", ' '); 
 	        HedgeType = unPacker.GetChar("hedge_type", ' '); 
 	        MoneyType = unPacker.GetStr("money_type", ""); 
 	        BeginAmount = unPacker.GetInt("begin_amount", 0); 
 	        CurrentAmount = unPacker.GetInt("current_amount", 0); 
 	        BusinessAmount = unPacker.GetInt("business_amount", 0); 
 	        // Prices and margins go through GetDouble, so values noted as N15.4 are held as binary
 	        // doubles rather than decimals.
 	        FutuOpenPrice = unPacker.GetDouble("futu_open_price", 0); 
 	        SquarePrice = unPacker.GetDouble("square_price", 0); 
            BeginHoldMargin = unPacker.GetDouble("begin_hold_margin", 0);
 	        HoldMargin = unPacker.GetDouble("hold_margin", 0);
             BeginExchHoldMargin = unPacker.GetDouble("begin_exch_hold_margin", 0);
 	        ExchHoldMargin = unPacker.GetDouble("exch_hold_margin", 0);
             DropIncome = unPacker.GetDouble("drop_income", 0);
 	        HoldIncome = unPacker.GetDouble("hold_income", 0); 
 	        HoldIncomeFloat = unPacker.GetDouble("hold_income_float", 0);
             RealHoldIncome = unPacker.GetDouble("real_hold_income", 0);
 	        RealHoldIncomeFloat = unPacker.GetDouble("real_hold_income_float", 0); 
 	        // PreDropAmount is read as a double, while DropAmount on the next line is read as an
 	        // int.
 	        PreDropAmount = unPacker.GetDouble("pre_drop_amount", 0); 
 	        DropAmount = unPacker.GetInt("drop_amount", 0); 
            // The unfrozen and open margin figures, both the plain ones and the exchange ones, are
            // six separate doubles. Parser reads each one and does not derive any from the others.
            OldUnfrozenMargin = unPacker.GetDouble("old_unfrozen_margin", 0);
            RealUnfrozenMargin = unPacker.GetDouble("real_unfrozen_margin", 0); 
 	        RealOpenMargin = unPacker.GetDouble("real_open_margin", 0);
             OldUnfrozenExchMargin = unPacker.GetDouble("old_unfrozen_exch_margin", 0);
             RealUnfrozenExchMargin = unPacker.GetDouble("real_unfrozen_exch_margin", 0);
             RealExchOpenMargin = unPacker.GetDouble("real_exch_open_margin", 0);
             // From here the read order departs from the declaration order: ArbitholdId and
             // FutulegNo are read before BusinessId and AmountPerHand.
             ArbitholdId = unPacker.GetStr("arbithold_id", "");
             FutulegNo = unPacker.GetInt("futuleg_no", 0); 
             BusinessId = unPacker.GetStr("business_id", ""); 
 	        AmountPerHand = unPacker.GetInt("amount_per_hand", 0); 
             DeliverFlag = unPacker.GetChar("deliver_flag", ' '); 
 	        MarginPerHand = unPacker.GetDouble("margin_per_hand", 0);
             ExchMarginPerHand = unPacker.GetDouble("exch_margin_per_hand", 0);
             FutuProductType = unPacker.GetChar("futu_product_type", ' ');
             FoptType = unPacker.GetChar("fopt_type", ' ');
             ExercisePrice = unPacker.GetDouble("exercise_price", 0);
             UnderlyingCode = unPacker.GetStr("underlying_code", "");
             PositionStr = unPacker.GetStr("position_str", ""); 
        }

        #endregion
    }
}
