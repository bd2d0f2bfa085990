/*
 * Holds a reply whose Parser reads only the session_id text into SessionId, with an empty-string
 * fallback.
 */
namespace Prironor.Api.Ufx.Response
{
    using System.Runtime.CompilerServices;
    using Prironor.Api.Ufx.Comm;
    using Prironor.Api.Ufx.T2Conn;

    public class Rsp331480 : IApiRsp
    {
        /// <summary>
        /// 错误代码 返回0为成功　否则为错误代码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 请求编号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 会话编号
        /// </summary>
        public string SessionId { get; set; }
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // ErrorNo, ErrorInfo and RequestID are not assigned here, so this call sets only
            // SessionId.
            this.SessionId = unPacker.GetStr("session_id", "");
        }
    }
}
