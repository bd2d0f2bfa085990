using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    ///     校验输入域应答
    /// </summary>
    public class Rsp8020006 : IApiRsp
    {
        /// <summary>
        ///     请求序列号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        ///     错误码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        ///     错误描述
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        ///     校验返回内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        ///     校验表数据
        /// </summary>
        public string CheckTabData { get; set; }

        /// <summary>
        /// Only the two text fields are read. The error fields and RequestID are left unchanged.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            Content = unPacker.GetStr("content", "");
            CheckTabData = unPacker.GetStr("check_tab_data", "");
        }
    }
}
