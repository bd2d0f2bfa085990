/*
 * Holds one push message whose fields are copied by name from the unpacker's current row. Parser
 * reads each key with a default argument of an empty string, 0, 0.0 or a space character. It does
 * not advance the unpacker and does not use t2, so the row read is whichever one the unpacker is
 * on when Parser is called.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    public class Push40005 : IApiRsp
    {
        public string TopicNmae { get; set; }
        public int IssueType { get; set; }
        public int InitDate { get; set; }
        public int BranchNo { get; set; }
        public string AlgoOrdid { get; set; }
        public string OperatorNo { get; set; }
        public string TradeUnit { get; set; }
        public string StockCode { get; set; }
        public char EntrustBs { get; set; }
        public char EntrustStatus { get; set; }
        public int EntrustNo { get; set; }
        public string SchemeNo { get; set; }
        public string SchemedetailNo { get; set; }
        public int DirectNo { get; set; }
        public int EntrustAmount { get; set; }
        public double EntrustPrice { get; set; }
        public char EntrustType { get; set; }
        public int BusinessAmount { get; set; }
        public double BusinessPrice { get; set; }
        public string ExchangeType { get; set; }
        public int EntrustTime { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public int ReportTime { get; set; }
        public int RequestID { get; set; }
        public int Batch_no { get; set; }
        public string Pt_entrust_reference { get; set; }
        public int Pt_session_no { get; set; }
        public int Entrust_serial_no { get; set; }
        public string Combi_no { get; set; }
        public string ReportAccount { get; set; }
        public int ReportNo { get; set; }
        public bool IsEnd = false;

        /// <summary>
        /// Parser does not assign ExchangeType, EntrustTime, ReportAccount, ReportNo, RequestID or
        /// IsEnd. They keep whatever values they already had: null, 0 or false on a new instance.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            BranchNo = unPacker.GetInt("branch_no", 0);
            TopicNmae = unPacker.GetStr("topic_name", "");
            IssueType = unPacker.GetInt("issue_type", 0);
            InitDate = unPacker.GetInt("init_date", 0);
            AlgoOrdid = unPacker.GetStr("algo_ordid", "");
            OperatorNo = unPacker.GetStr("operator_no", "");
            TradeUnit = unPacker.GetStr("trade_unit", "");
            StockCode = unPacker.GetStr("stock_code", "");
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            SchemeNo = unPacker.GetStr("scheme_no", "");
            SchemedetailNo = unPacker.GetStr("schemedetail_no", "");
            DirectNo = unPacker.GetInt("direct_no", 0);
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            EntrustPrice = unPacker.GetDouble("entrust_price", 0.0);
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BusinessPrice = unPacker.GetDouble("business_price", 0.0);
            ReportTime = unPacker.GetInt("report_time", 0);
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            // The underscore-named properties are read from keys of the same spelling, apart from
            // Combi_no.
            Batch_no = unPacker.GetInt("batch_no", 0);
            Pt_entrust_reference = unPacker.GetStr("pt_entrust_reference", "");
            Pt_session_no = unPacker.GetInt("pt_session_no", 0);
            Entrust_serial_no = unPacker.GetInt("entrust_serial_no", 0);
            // Combi_no is read from the key ptcombi_no, not combi_no.
            Combi_no = unPacker.GetStr("ptcombi_no", "");
        }
    }
}
