/*
 * Holds the reply to an order submission, filled in Parser from named fields of an IT2UnPacker.
 * Each value is copied one to one without checks, and RequestID is not touched by Parser.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6500000 : IApiRsp
    {
        public int RequestID { get; set; }

        /// <summary>
        /// 批号
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }

        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 委托参考
        /// </summary>
        public string EntrustReference { get; set; }

        /// <summary>
        /// 会话编号
        /// </summary>
        public int SessionNo { get; set; }

        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }

        /// <summary>
        /// 错误号
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            TradeUnit = unPacker.GetStr("trade_unit");
            BatchNo = unPacker.GetInt("batch_no");
            EntrustNo = unPacker.GetInt("entrust_no");
            // The reference and the session number come from the "pt_" prefixed keys, the same
            // keys Rsp6500001 reads.
            EntrustReference = unPacker.GetStr("pt_entrust_reference");
            SessionNo = unPacker.GetInt("pt_session_no");
            // The error code comes from "resp_error_no", not from the "error_no" key that the
            // position and margin replies read. The error text still comes from "error_info".
            ErrorNo = unPacker.GetInt("resp_error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            EntrustTime = unPacker.GetInt("entrust_time");
        }
    }
}
