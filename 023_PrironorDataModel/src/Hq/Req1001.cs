namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 1001.通讯登录请求
     /// </summary>
	public class Req1001
    {
        /// <summary>
        /// The version is sent as a uint, so its encoding has to be agreed with the server.
        /// </summary>
        public uint sdk_version = 0  ; //SDK版本号
	    
	    public string user_info  = "";//用户信息
	    public string app_key  = "";//app_key;密钥串（可以加密）
	                    
    }
}
