/*
 * Carries two strings, Content and CheckTabData, read in Parser from "content" and
 * "check_tab_data" and stored unparsed; ErrorNo, ErrorInfo and RequestID are left for code outside
 * Parser to set.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp8020006 : IApiRsp
    {
        public int RequestID { get; set; }

        public int ErrorNo { get; set; }

        public string ErrorInfo { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 多选框数据
        /// </summary>
        public string CheckTabData { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            Content = unPacker.GetStr("content");
            CheckTabData = unPacker.GetStr("check_tab_data");
        }
    }
}
