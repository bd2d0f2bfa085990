/*
 * Holds one combination position record and fills it in Parser from a T2 unpacker. Each property
 * is read once by its field name, in declaration order, with a default of 0, an empty string or a
 * space. Nothing depends on ErrorNo.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
 /// <summary>
 /// 返回结果集定义
 /// </summary>
public class Rsp338323 : IApiRsp
	{
		// 错误码 F
		public int ErrorNo { get; set; }
		// 返回信息 C
		public string ErrorInfo { get; set; }
		// 交易市场 C2
		public string FutuExchType { get; set; }
		// 序列 C128
		public string PositionStr { get; set; }
		// 买卖方向 C1
		public char EntrustBs { get; set; }
		// 期货代码 C12
		public string FutuCode { get; set; }
		// 组合部分其中之一，类型为C12
		public string SecondCode { get; set; }
		// 可申报数量 I9
		public int EnableAmount { get; set; }
		// 持仓保证金 F
		public double HoldMargin { get; set; }
		// 昨持仓(进仓申报数量) I9
		public int BeginAmount { get; set; }
		// 股东代码 C10
		public string FuturesAccount { get; set; }
		// 组合方式 C12
		public string ArbitCode { get; set; }
		// 点差标志 C1
		public char WeaveType { get; set; }
		// 套保标志(套保标志) C1
		public char HedgeType { get; set; }
		// 破段(平仓)时需要将第二腿的持仓也带出来 C
		public char SecondHedgeType { get; set; }

		#region IT2DataParser 成员

        /// <summary>
        /// Parser does not assign this.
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
 	        FutuExchType = unPacker.GetStr("futu_exch_type", ""); 
 	        PositionStr = unPacker.GetStr("position_str", ""); 
 	        EntrustBs = unPacker.GetChar("entrust_bs", ' '); 
 	        FutuCode = unPacker.GetStr("futu_code", ""); 
 	        // SecondCode pairs with FutuCode, and SecondHedgeType at the end pairs with HedgeType,
 	        // so the second part gets its own code and hedge flag.
 	        SecondCode = unPacker.GetStr("second_code", ""); 
 	        EnableAmount = unPacker.GetInt("enable_amount", 0); 
 	        // HoldMargin is the only double in this record; the two amounts are ints.
 	        HoldMargin = unPacker.GetDouble("hold_margin", 0); 
 	        BeginAmount = unPacker.GetInt("begin_amount", 0); 
 	        FuturesAccount = unPacker.GetStr("futures_account", ""); 
 	        // ArbitCode is read from arbit_code as a string, unlike WeaveType, which is read next
 	        // as a char.
 	        ArbitCode = unPacker.GetStr("arbit_code", ""); 
 	        WeaveType = unPacker.GetChar("weave_type", ' '); 
 	        HedgeType = unPacker.GetChar("hedge_type", ' '); 
 	        SecondHedgeType = unPacker.GetChar("second_hedge_type", ' '); 
        }

        #endregion
    }
}
