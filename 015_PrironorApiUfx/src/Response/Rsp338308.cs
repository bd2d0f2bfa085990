using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
 /// <summary>
 /// 返回结果集定义
 /// </summary>
public class Rsp338308 : IApiRsp
	{
		// 错误码 F
		public int ErrorNo { get; set; }
		// 返回信息 C
		public string ErrorInfo { get; set; }
		// 当前请求服务器时间 C19
		public string CurrDatetime { get; set; }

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
            // A field missing from the record leaves 0 or "" here. CurrDatetime is kept as the raw
            // text the server sends and is not parsed into a date.
            ErrorNo = unPacker.GetInt("error_no", 0); 
 	        ErrorInfo = unPacker.GetStr("error_info", ""); 
 	        CurrDatetime = unPacker.GetStr("curr_datetime", ""); 
        }

		#endregion
	}
}
