/*
 * Holds one combination-rule record and fills it in Parser from a T2 unpacker. Each property is
 * read by field name with a default of 0, an empty string or a space.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
 /// <summary>
 /// 返回结果集定义
 /// </summary>
public class Rsp338329 : IApiRsp
	{
		// 错误码 F
		public int ErrorNo { get; set; }
		// 返回信息 C
		public string ErrorInfo { get; set; }
		// 组合到格式化串(用外部组合编号查询的话，就可以组合外部组合编号过去) C128
		public string PositionStr { get; set; }
		// 组合编号 I9
		public int CombineNo { get; set; }
		// 交易市场 C2
		public string FutuExchType { get; set; }
		// 组合套保组合编码 C
		public string ArbitCode { get; set; }
		// 委托方向 C1
		public char EntrustBs { get; set; }
		// 第二委托方向 C1
		public char SecondEntrustBs { get; set; }
		// 合约比例 I9
		public int LegMultiple { get; set; }
		// 保证金系数 N15.4
		public double CombMarginCoeff { get; set; }
		// 组合优先级 I
		public int PriorityLevel { get; set; }
		// 点差类型 C
		public char WeaveType { get; set; }


		#region IT2DataParser 成员

        /// <summary>
        /// Parser does not set this.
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
 	        PositionStr = unPacker.GetStr("position_str", ""); 
 	        CombineNo = unPacker.GetInt("combine_no", 0); 
 	        FutuExchType = unPacker.GetStr("futu_exch_type", ""); 
 	        // ArbitCode is filled from the futu_code field, and no arbit_code field is read in
 	        // this class.
 	        ArbitCode = unPacker.GetStr("futu_code", ""); 
 	        EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            // SecondEntrustBs is a second direction char read alongside EntrustBs.
            SecondEntrustBs = unPacker.GetChar("second_entrust_bs", ' ');
 	        LegMultiple = unPacker.GetInt("leg_multiple", 0); 
 	        // CombMarginCoeff is a double and LegMultiple an int, and Parser uses neither in any
 	        // calculation.
 	        CombMarginCoeff = unPacker.GetDouble("comb_margin_coeff", 0); 
 	        PriorityLevel = unPacker.GetInt("priority_level", 0); 
 	        WeaveType = unPacker.GetChar("weave_type", ' '); 
        }

        #endregion
    }
}
