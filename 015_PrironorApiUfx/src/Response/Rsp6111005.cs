/*
 * Holds one reply record with error fields and both a new and an old entrust number, filled by
 * Parser from an IT2UnPacker. Parser assigns every property except RequestID.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6111005 : IApiRsp
    {
        public Rsp6111005()
        {
        }

        public int RequestID { get; set; }

        public string TradeUnit { get; set; }
      
        public string EntrustReference { get; set; }
        public int SessionNo { get; set; } 
        public string ExchangeType { get; set; } 
        public int ErrorNo { get; set; } 
        public string ErrorInfo { get; set; } 
        public int EntrustNo { get; set; } 
        /// <summary>
        /// OldEntrustNo is read from entrust_no_old and is stored separately from EntrustNo. The
        /// two are not compared.
        /// </summary>
        public int OldEntrustNo { get; set; }

        #region IApiRsp 成员

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            EntrustNo = unPacker.GetInt("entrust_no");
            OldEntrustNo = unPacker.GetInt("entrust_no_old");
            EntrustReference = unPacker.GetStr("pt_entrust_reference");
            // SessionNo comes from pt_session_no and EntrustReference comes from
            // pt_entrust_reference.
            SessionNo = unPacker.GetInt("pt_session_no");
            ExchangeType = unPacker.GetStr("exchange_type");
            TradeUnit = unPacker.GetStr("trade_unit");
        }

        #endregion
    }
}
