/*
 * Holds the reply to a quote-request order, which carries the error pair and three identifiers.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// EntrustNo, ForquoteReference and SessionNo identify the request. Parser does not set
    /// RequestID.
    /// </summary>
    public class Rsp338218:IApiRsp
    {
        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 恒生合同序号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 询价合同序号
        /// </summary>
        public string ForquoteReference { get; set; }
        /// <summary>
        /// 交易节点号
        /// </summary>
        public int SessionNo { get; set; }

        /// <summary>
        /// Reads five fields: ForquoteReference is a string, while EntrustNo and SessionNo are
        /// ints.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorInfo = unPacker.GetStr("error_info", "");

            ErrorNo = unPacker.GetInt("error_no", 0);


            EntrustNo = unPacker.GetInt("entrust_no", 0);

            ForquoteReference = unPacker.GetStr("forquote_reference", "");

            SessionNo = unPacker.GetInt("session_no", 0);

        }
    }
}
