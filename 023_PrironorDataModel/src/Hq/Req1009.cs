using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 1009.授权关键字请求
     /// </summary>
	public class Req1009
	{
        /// <summary>
        /// When finance_mic_grp is not empty it takes priority over this string.
        /// </summary>
        public string auth_string = "";//授权字符串，与finance_mic_grp协议重复非null时，则以finance_mic_grp优先 由用户自行拼装的字符串，后台组件按约定格式分析，如是customer_id,则指定某个用户的交易所权限交易所列表中填写交易所代码的数组 
	    
	    public List<Req1009_1> finance_mic_grp=  null  ; //交易所代码组
	    
	    public Req1009(){
	    
	    finance_mic_grp=  new List<Req1009_1>()  ;
	    }                    
	}
    /// <summary>
    /// 1009.授权关键字请求 重复组
    /// </summary>
	public class Req1009_1
	{
		public string finance_mic  = "";
		                    
    }
}
