/*
 * Holds one reply record with error fields and identifiers of an order, filled by Parser from an
 * IT2UnPacker. Parser fills ten properties. ReportNo, SeatNo, OrderId, OrigOrderId and RequestID
 * keep their defaults unless other code sets them.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6111002 : IApiRsp
    {
        public Rsp6111002()
        {
        }

        public int RequestID { get; set; }

        /// <summary>
        ///错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string EntrustReference { get; set; }
        public int SessionNo { get; set; } 
        public int BatchNo { get; set; } 
        public int EntrustTime { get; set; }
        public string CombiNo { get; set; }
        /// <summary>
        /// Parser does not assign ReportNo, SeatNo, OrderId or OrigOrderId. They stay 0 or null
        /// after parsing.
        /// </summary>
        public int ReportNo { get; set; }
        public string SeatNo { get; set; }

        public int InitDate { get; set; }
        public int DirectNo { get; set; }
        public int EntrustNo { get; set; }
        public string OrderId { get; set; }
        public string OrigOrderId { get; set; }

        #region IApiRsp 成员

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            // InitDate and EntrustTime are stored as raw integers with no date or time conversion.
            InitDate = unPacker.GetInt("init_date");
            DirectNo = unPacker.GetInt("direct_no");
            EntrustNo = unPacker.GetInt("entrust_no");
            // The prefixed wire names pt_entrust_reference and pt_session_no map to the unprefixed
            // properties EntrustReference and SessionNo.
            EntrustReference = unPacker.GetStr("pt_entrust_reference");
            SessionNo = unPacker.GetInt("pt_session_no");
            BatchNo = unPacker.GetInt("batch_no");
            EntrustTime = unPacker.GetInt("entrust_time");
            // CombiNo is read from ptcombi_no.
            CombiNo = unPacker.GetStr("ptcombi_no");
        }

        #endregion
    }
}
