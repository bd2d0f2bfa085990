/*
 * Holds a reply that refers to an earlier order through OrigEntrustNo, filled in Parser from named
 * fields of an IT2UnPacker. RequestID is left for the caller to set.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6500001 : IApiRsp
    {
        public int RequestID { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 委托编码
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 原委托编码
        /// </summary>
        public int OrigEntrustNo { get; set; }

        /// <summary>
        /// 委托参考
        /// </summary>
        public string EntrustReference { get; set; }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionNo { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 命令编码
        /// </summary>
        public string CmdId { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            TradeUnit = unPacker.GetStr("trade_unit");
            EntrustNo = unPacker.GetInt("entrust_no");
            // OrigEntrustNo is filled from "entrust_no_old", so the property name and the wire key
            // differ. Keep the key string unchanged if the property is renamed.
            OrigEntrustNo = unPacker.GetInt("entrust_no_old");
            EntrustReference = unPacker.GetStr("pt_entrust_reference");
            SessionNo = unPacker.GetInt("pt_session_no");
            ErrorInfo = unPacker.GetStr("error_info");
            // As in Rsp6500000, the error code is read from "resp_error_no" rather than
            // "error_no".
            ErrorNo = unPacker.GetInt("resp_error_no");
        }
    }
}
