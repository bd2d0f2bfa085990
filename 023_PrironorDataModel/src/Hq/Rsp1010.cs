/*
 * Mirrors the authorization-keyword request on the response side: an auth string plus a list of
 * exchange code entries, which the constructor starts as an empty list rather than null.
 */
using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 1010.授权关键字响应
     /// </summary>
	public class Rsp1010
	{
        public string auth_string = "";//授权字符串，与finance_mic_grp协议重复
		public List<Rsp1010_1> finance_mic_grp=  null  ; //交易所代码组
        
        public Rsp1010()
        {
            finance_mic_grp = new List<Rsp1010_1>();
        }
	}
    /// <summary>
    /// 1010.授权关键字响应 重复组
    /// </summary>
	public class Rsp1010_1
	{
		public string finance_mic  = "";
	}
}
