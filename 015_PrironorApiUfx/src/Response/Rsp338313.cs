using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
 /// <summary>
 /// 返回结果集定义
 /// </summary>
public class Rsp338313 : IApiRsp
	{
		// 错误码 F
		public int ErrorNo { get; set; }
		// 返回信息 C
		public string ErrorInfo { get; set; }
		// 交易市场 C2
		public string FutuExchType { get; set; }
		// 交易所状态 C1
		public char ExchStatus { get; set; }
		// 启用委托状态 C1
		public char ExchangeStatus { get; set; }
		// 是否允许申报 C1
		public char EntradeFlag { get; set; }
		// 返回字符串 C
		public string PositionStr { get; set; }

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
            // Only six fields are read here. PositionStr is never filled by this parser and stays
            // null.
            ErrorNo = unPacker.GetInt("error_no", 0); 
 	        ErrorInfo = unPacker.GetStr("error_info", ""); 
 	        FutuExchType = unPacker.GetStr("futu_exch_type", ""); 
 	        // ExchStatus and ExchangeStatus come from two different fields, "exch_status" and
 	        // "exchange_status".
 	        ExchStatus = unPacker.GetChar("exch_status", ' '); 
 	        ExchangeStatus = unPacker.GetChar("exchange_status", ' '); 
 	        EntradeFlag = unPacker.GetChar("entrade_flag", ' '); 
        }

        #endregion
    }
}
