namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 1005.数据侦听响应（预留协议，暂不实现）
    /// </summary>
    public class Rsp1005
    {
        /// <summary>
        /// Here 20201 stands for too many connections, where the login reply uses 1208.
        /// </summary>
        public uint error_no = 0  ; //错误返回码 用户ID 非法：1201 密码错误：1203 用户锁定：1206 接入的数量超限：20201 不在交易时间：1209 无权限登录：1211
        public string error_info = "";//错误信息
        public string user_info = "";//用户信息
    }
}
