/*
 * Holds one exercise order record and fills it in Parser from a T2 unpacker. Parser reads each
 * property once by field name, in declaration order, passing 0, an empty string or a space as the
 * default depending on the type. Many properties are single-char flags read with GetChar, while
 * the two pre-frozen amounts at the end are doubles. ErrorNo is read first but nothing stops on
 * it, and RequestID is left alone.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
 /// <summary>
 /// 返回结果集定义
 /// </summary>
public class Rsp338328 : IApiRsp
	{
		// 错误码 C
		public int ErrorNo { get; set; }
		// 返回信息 C
		public string ErrorInfo { get; set; }
		// 资金账户 C12
		public string FundAccount { get; set; }
		// 股东代码 C10
		public string FuturesAccount { get; set; }
		// 交易市场 C2
		public string FutuExchType { get; set; }
		// 期货代码 C12
		public string FutuCode { get; set; }
		// 套保类型 C1
		public char HedgeType { get; set; }
		// 委托属性 C
		public string EntrustProp { get; set; }
		// 手数系数 I
		public int AmountPerHand { get; set; }
		// 行权编号 I
		public int ExerciseNo { get; set; }
		// 委托状态 C1
		public char EntrustStatus { get; set; }
		// 委托确认编号 C22
		public string ConfirmId { get; set; }
		// 持仓标志 C1
		public char PositionFlag { get; set; }
		// 行权委托方向 C1
		public char FuturesDirection { get; set; }
		// 取消指定申请状态 C
		public char ApplyFlag { get; set; }
		// 指定申请数量 I
		public int ApplyAmount { get; set; }
		// 自动行权 C
		public char AutoDropFlag { get; set; }
		// 申请锁定标识 C
		public char ApplyReserveFlag { get; set; }
		// 申请锁定标识_期权 C
		public char ApplyReserveFoptFlag { get; set; }
		// 委托场合 C
		public string EntrustOccasion { get; set; }
		// 委托合同序号 C
		public string ExerciseReference { get; set; }
		// 行权委托时间 I
		public int ExerciseTime { get; set; }
		// 返回消息类型 C
		public char ExecReportType { get; set; }
		// 应答会话标识 I
		public int SessionNo { get; set; }
		// 返回字符串 C
		public string PositionStr { get; set; }
		// 行权预冻结保证金 N20.4
		public double ExecPreFrozenMargin { get; set; }
		// 行权预冻结手续费 N20.4
		public double ExecPreFrozenFare { get; set; }

		#region IT2DataParser 成员

        /// <summary>
        /// Parser never assigns this.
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
 	        FundAccount = unPacker.GetStr("fund_account", ""); 
 	        FuturesAccount = unPacker.GetStr("futures_account", ""); 
 	        FutuExchType = unPacker.GetStr("futu_exch_type", ""); 
 	        FutuCode = unPacker.GetStr("futu_code", ""); 
 	        HedgeType = unPacker.GetChar("hedge_type", ' '); 
 	        // EntrustProp is read as a string, while EntrustStatus and the other status fields
 	        // below are single chars.
 	        EntrustProp = unPacker.GetStr("entrust_prop", ""); 
 	        AmountPerHand = unPacker.GetInt("amount_per_hand", 0); 
 	        // ExerciseNo is an int with a default of 0; ExerciseReference, read later, is a
 	        // separate string.
 	        ExerciseNo = unPacker.GetInt("exercise_no", 0); 
 	        EntrustStatus = unPacker.GetChar("entrust_status", ' '); 
 	        ConfirmId = unPacker.GetStr("confirm_id", ""); 
 	        PositionFlag = unPacker.GetChar("position_flag", ' '); 
 	        FuturesDirection = unPacker.GetChar("futures_direction", ' '); 
 	        // ApplyFlag, AutoDropFlag, ApplyReserveFlag and ApplyReserveFoptFlag are chars, and
 	        // ApplyAmount among them is an int.
 	        ApplyFlag = unPacker.GetChar("apply_flag", ' '); 
 	        ApplyAmount = unPacker.GetInt("apply_amount", 0); 
 	        AutoDropFlag = unPacker.GetChar("auto_drop_flag", ' '); 
 	        ApplyReserveFlag = unPacker.GetChar("apply_reserve_flag", ' '); 
 	        ApplyReserveFoptFlag = unPacker.GetChar("apply_reserve_fopt_flag", ' '); 
 	        EntrustOccasion = unPacker.GetStr("entrust_occasion", "");
            ExerciseReference = unPacker.GetStr("exercise_reference", "");
            // ExerciseTime is an int and is not converted to a time type.
            ExerciseTime = unPacker.GetInt("exercise_time", 0);
 	        ExecReportType = unPacker.GetChar("exec_report_type", ' '); 
 	        // SessionNo is read from session_no as an int.
 	        SessionNo = unPacker.GetInt("session_no", 0); 
 	        PositionStr = unPacker.GetStr("position_str", ""); 
            // ExecPreFrozenMargin and ExecPreFrozenFare, both noted N20.4, are read into doubles.
            ExecPreFrozenMargin = unPacker.GetDouble("exec_pre_frozen_margin", 0);
 	        ExecPreFrozenFare = unPacker.GetDouble("exec_pre_frozen_fare", 0); 
        }

        #endregion
    }
}
