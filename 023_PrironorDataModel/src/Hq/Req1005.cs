namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 1005.数据侦听请求（预留协议，暂不实现）
    /// </summary>
    public class Req1005
    {
        /// <summary>
        /// Reserved and not implemented; the fields mirror the login request.
        /// </summary>
        public uint sdk_version = 0  ; //SDK版本号
        public string user_info = "";//用户信息
        public string app_key = "";//app_key;密钥串（可以加密）
    }
}
