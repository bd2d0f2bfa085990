/*
 * Holds the reply to cancelling a futures quote order: Parser reads the error number and text,
 * order sequence number, order status, order batch reference and subsystem session number from a
 * T2 unpacker.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 期货行情询价委托撤单
    /// </summary>
    public class Rsp338224 : IApiRsp
    {
        /// <summary>
        /// 请求号
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 委托序号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }

        /// <summary>
        /// 委托批号
        /// </summary>
        public string EntrustReference { get; set; }

        /// <summary>
        /// 子系统ID
        /// </summary>
        public int SessionNo { get; set; }

        /// <summary>
        /// Copies six fields by name; entrust_status goes through GetChar, so the status is kept as
        /// one character code rather than a string. RequestID is not assigned here.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            EntrustNo = unPacker.GetInt("entrust_no");
            EntrustStatus = unPacker.GetChar("entrust_status");
            EntrustReference = unPacker.GetStr("entrust_reference");
            SessionNo = unPacker.GetInt("session_no");

        }

    }
}
