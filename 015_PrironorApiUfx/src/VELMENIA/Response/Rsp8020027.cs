using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 查询客户授权信息 (Rsp8020027)
    /// </summary>
    public class Rsp8020027 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 资金账户
        /// </summary>
        /// <remarks>string</remarks>
        public string TraderAccount { get; set; }

        /// <summary>
        /// 授权人
        /// </summary>
        /// <remarks>string</remarks>
        public string DictaterName { get; set; }

        /// <summary>
        /// 授权人身份证号
        /// </summary>
        /// <remarks>string</remarks>
        public string IdNo { get; set; }

        /// <summary>
        /// 授权人电话
        /// </summary>
        /// <remarks>string</remarks>
        public string Telephone { get; set; }

        /// <summary>
        /// 授权码
        /// </summary>
        /// <remarks>string</remarks>
        public string AuthCode { get; set; }

        /// <summary>
        /// 摩擦账户名
        /// </summary>
        /// <remarks>string</remarks>
        public string TraderAccountName { get; set; }

        /// <summary>
        /// 解析返回数据
        /// </summary>
        /// <param name="unPacker">解包器</param>
        /// <param name="t2">通讯对象</param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Every authorisation field is a string that defaults to empty when missing, never
            // null.
            TraderAccount = unPacker.GetStr("trader_account", "");
            DictaterName = unPacker.GetStr("dictater_name", "");
            // These hold personal identity and contact data from the reply, which callers should
            // avoid logging.
            IdNo = unPacker.GetStr("id_no", "");
            Telephone = unPacker.GetStr("telephone", "");
            // The authorisation code is stored as returned, with no check on its format.
            AuthCode = unPacker.GetStr("auth_code", "");
            TraderAccountName = unPacker.GetStr("trader_account_name", "");
        }
    }
}
