/*
 * Holds one reply record with error fields and order identifiers, filled by Parser from an
 * IT2UnPacker. Parser assigns every property except RequestID.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6111004 : IApiRsp
    {
        public Rsp6111004()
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
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        public string EntrustReference { get; set; }
        public int SessionNo { get; set; } 
        public string StockCode { get; set; } 
        public int EntrustTime { get; set; } 
        public int EntrustNo { get; set; } 
        public int BatchNo { get; set; } 
        /// <summary>
        /// EntrustCode and StockCode are both read from the stock_code field, so after parsing they
        /// always hold the same value.
        /// </summary>
        public string EntrustCode { get; set; }
        public string ExchangeType { get; set; }

        #region IApiRsp 成员

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The error code here is read under resp_error_no, not error_no. Keep that key if the
            // wire format stays the same.
            ErrorNo = unPacker.GetInt("resp_error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            EntrustNo = unPacker.GetInt("entrust_no");
            BatchNo = unPacker.GetInt("batch_no");
            EntrustCode = unPacker.GetStr("stock_code");
            TradeUnit = unPacker.GetStr("trade_unit");
            EntrustReference = unPacker.GetStr("pt_entrust_reference");
            // SessionNo is read from session_no, without the pt_ prefix.
            SessionNo = unPacker.GetInt("session_no");
            StockCode = unPacker.GetStr("stock_code");
            ExchangeType = unPacker.GetStr("exchange_type");
            EntrustTime = unPacker.GetInt("entrust_time");
        }

        #endregion
    }
}
