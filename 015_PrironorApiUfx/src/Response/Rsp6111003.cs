/*
 * Holds one reply record for an order withdrawal, filled by Parser from an IT2UnPacker. The record
 * carries the error fields, a new entrust number and date, and details of the order being
 * withdrawn. Properties ending in Old describe that earlier order. EntrustNo carries the number
 * this reply reports. ReportNoOld, OrderId, OrigOrderId, SeatNo and RequestID are never assigned
 * by Parser.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6111003 : IApiRsp
    {
        public Rsp6111003()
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
        /// <summary>
        ///  <value>波段委托唯一编号</value>
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        ///  <value>被撤委托的委托编号</value>
        /// </summary>
        public int EntrustNoOld { get; set; }
        /// <summary>
        ///  <value>撤单交易市场</value>
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        ///  <value>撤单股票代码</value>
        /// </summary>
        public string StockCode { get; set; }
        public string MoneyType { get; set; }
        /// <summary>
        /// EntrustStatusOld is a single char code read with GetChar.
        /// </summary>
        public char EntrustStatusOld { get; set; }
        /// <summary>
        /// Parser never assigns ReportNoOld, OrderId, OrigOrderId or SeatNo, so they stay 0 or null
        /// after parsing.
        /// </summary>
        public int ReportNoOld { get; set; }

        public string OrderId { get; set; }

        public string OrigOrderId { get; set; }

        public string SeatNo { get; set; }

        public int InitDate { get; set; }
        public int DirectNo { get; set; }
        public int EntrustNo { get; set; }

        #region IApiRsp 成员

        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            InitDate = unPacker.GetInt("init_date");
            DirectNo = unPacker.GetInt("direct_no");
            EntrustNo = unPacker.GetInt("entrust_no");
            EntrustReference = unPacker.GetStr("pt_entrust_reference");
            // SessionNo comes from pt_session_no, not from a field named session_no.
            SessionNo = unPacker.GetInt("pt_session_no");
            // EntrustNoOld and EntrustNo come from two separate wire fields, entrust_no_old and
            // entrust_no. Parser does not compare them.
            EntrustNoOld = unPacker.GetInt("entrust_no_old");
            ExchangeType = unPacker.GetStr("exchange_type");
            StockCode = unPacker.GetStr("stock_code");
            MoneyType = unPacker.GetStr("money_type");
            EntrustStatusOld = unPacker.GetChar("entrust_status_old");
        }

        #endregion
    }
}
