/*
 * Holds the 核对表数据查询 (check table data) response. Parser copies error_no and error_info into the
 * IApiRsp error members, then two string fields, content and check_tab_data, from the IT2UnPacker.
 * RequestID is left unassigned.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 核对表数据查询
    /// </summary>
    public class Rsp339851 : IApiRsp
    {
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 核对表数据
        /// </summary>
        public string CheckTabData { get; set; }


        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            Content = unPacker.GetStr("content");
            CheckTabData = unPacker.GetStr("check_tab_data");
        }
    }
}
