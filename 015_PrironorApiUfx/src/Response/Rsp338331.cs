using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
 /// <summary>
 /// 返回结果集定义
 /// </summary>
public class Rsp338331 : IApiRsp
	{
		// 错误码 F
		public int ErrorNo { get; set; }
		// 返回信息 C
		public string ErrorInfo { get; set; }
		// 额外字符串 C128
		public string PositionStr { get; set; }
		// 交易市场 C2
		public string FutuExchType { get; set; }
		// 期货代码 C12
		public string FutuCode { get; set; }
		// 规则编号 I9
		public int RuleNo { get; set; }


		#region IT2DataParser 成员

        /// <summary>
        /// Parser never sets RequestID. It stays as assigned by the caller.
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 解析返回结果
        /// </summary>
        /// <param name="unPacker">unPacker</param>
        /// <param name="t2">回调参数</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Each field falls back to 0 or "" when absent from the record.
            ErrorNo = unPacker.GetInt("error_no", 0); 
 	        ErrorInfo = unPacker.GetStr("error_info", ""); 
 	        PositionStr = unPacker.GetStr("position_str", ""); 
 	        FutuExchType = unPacker.GetStr("futu_exch_type", ""); 
 	        FutuCode = unPacker.GetStr("futu_code", ""); 
 	        // RuleNo is 0 when the record has no "rule_no" field.
 	        RuleNo = unPacker.GetInt("rule_no", 0); 
        }

        #endregion
    }
}
