namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 1007.订阅响应（预留协议，暂不使用）
    /// </summary>
    public class Rsp1007
    {
        /// <summary>
        /// Reserved; the codes are the same as in Rsp1005.
        /// </summary>
        public uint error_no = 0  ; //错误返回码 用户ID 非法：1201 密码错误：1203 用户锁定：1206 接入的数量超限：20201 不在交易时间：1209 无权限登录：1211
        public string error_info = "";//错误信息
        public string user_info = "";//用户信息
    }
}
