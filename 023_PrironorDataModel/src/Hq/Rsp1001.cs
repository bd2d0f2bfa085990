using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 1001.通讯登录响应
     /// </summary>
	public class Rsp1001
	{
		public List<Rsp1001_1> finance_mic_grp=  null  ; //交易所代码组
        /// <summary>
        /// 0 means login succeeded; nonzero codes such as 1203 for a wrong password come with text
        /// in error_info.
        /// </summary>
        public uint error_no = 0  ; //错误返回码 用户ID 非法：1201 ，非法ID标识的用户无法登录 密码错误：1203 ，错误原因：1、密码错误 用户锁定：1206 ，用户当前被锁定，不允许登录 接入的数量超限：1208 ，同一时间内，接入的数量超限 不在交易时间：1209 ，系统当前不在通信允许登录的时间 无权限登录：1211 ，该用户无该车站操作权限
        /// <summary>
        /// Use this interval for heartbeats instead of a fixed one.
        /// </summary>
        public uint heartbeat_interval = 0  ; //建议的心跳间隔周期
	    
	    public string error_info  = "";//错误信息
	    public string user_info  = "";//用户信息
	    
        public Rsp1001()
        {
            finance_mic_grp = new List<Rsp1001_1>();
        }
	}
    /// <summary>
    /// 1001.通讯登录响应 重复组
    /// </summary>
	public class Rsp1001_1
	{
		public string finance_mic  = "";
	}
}
