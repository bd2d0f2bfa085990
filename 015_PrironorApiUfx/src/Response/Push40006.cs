/*
 * Holds one trade push, filled by Parser from the unpacker's current row by field name. Each read
 * passes a default of an empty string, 0, 0.0 or a space character. Each assignment stands alone,
 * so their order has no effect on the result. The unpacker is not advanced and t2 is not used, so
 * Parser reads whichever row is current when it is called.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 成交推送
    /// </summary>
    public class Push40006 : IApiRsp
    {
        public string TopicName { get; set; }
        public int IssueType { get; set; }
        public int InitDate { get; set; }
        public int BranchNo { get; set; }
        public string OperatorNo { get; set; }
        public string TradeUnit { get; set; }
        public char RealType { get; set; }
        public char RealStatus { get; set; }
        public string ExchangeType { get; set; }
        public string StockCode { get; set; }

        /// <summary>
        /// 股份性质
        /// </summary>
        public string StockType { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        public char EntrustBs { get; set; }
        public char EntrustStatus { get; set; }
        public int EntrustNo { get; set; }
        public int BusinessNo { get; set; }
        public string BusinessId { get; set; }
        public int BusinessAmount { get; set; }
        public double BusinessPrice { get; set; }
        /// <summary>
        /// Taken as sent in business_balance; it is not computed here from BusinessAmount and
        /// BusinessPrice.
        /// </summary>
        public double BusinessBalance { get; set; }
        public int BusinessTime { get; set; }
        public int EntrustAmount { get; set; }
        public double EntrustPrice { get; set; }
        public char EntrustType { get; set; }
        public int BatchNo { get; set; }
        public char OfFlag { get; set; }
        public string CodeName { get; set; }
        public string EntrustProp { get; set; }
        public string PtEntrustReference { get; set; }
        public int PtSessionNo { get; set; }
        public int EntrustSerialNo { get; set; }
        public int BusinessSerialNo { get; set; }
        public string CombiNo { get; set; }
        public string ReportSeat { get; set; }
        public int ReportNo { get; set; }
        public string ReportAccount { get; set; }
        public int RecordNo { get; set; }
        public char ReportBs { get; set; }
        public string ExternCode { get; set; }
        public int ReportTime { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }
        public int RequestID { get; set; }
        /// <summary>
        /// pt_business_no 业务号
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// orig_business_no  原业务号
        /// </summary>
        public string OrigOrderId { get; set; }
        /// <summary>
        /// clear_balance 清算金额
        /// </summary>
        public double ClearBalance { get; set; }
        public bool IsEnd = false;
        /// <summary>
        /// Parser leaves these properties untouched: CodeName, ReportSeat, ReportNo, ReportAccount,
        /// RecordNo, ReportBs, ExternCode, ReportTime, ErrorNo, ErrorInfo, RequestID, OrderId,
        /// OrigOrderId, ClearBalance and IsEnd. They keep their earlier values, which on a new
        /// instance are null, 0, 0.0, '\0' or false.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            InitDate = unPacker.GetInt("init_date", 0);
            TopicName = unPacker.GetStr("topic_name", "");
            IssueType = unPacker.GetInt("issue_type", 0);
            BranchNo = unPacker.GetInt("branch_no", 0);
            OperatorNo = unPacker.GetStr("operator_no", "");
            TradeUnit = unPacker.GetStr("trade_unit", "");
            // Char fields read with a space default, so a space here can mean either a sent space
            // or the default argument.
            RealType = unPacker.GetChar("real_type", ' ');
            RealStatus = unPacker.GetChar("real_status", ' ');
            //交易所代码
            ExchangeType = unPacker.GetStr("exchange_type", "");
            //证券代码
            StockCode = unPacker.GetStr("stock_code", "");
            //证券类别
            StockType = unPacker.GetStr("stock_type", "");
            //证券名称
            StockName = unPacker.GetStr("stock_name", "");
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            //委托序号
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            //成交序号
            BusinessNo = unPacker.GetInt("business_no", 0);
            //成交编号
            BusinessId = unPacker.GetStr("business_id", "");
            //成交数量
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            //成交价格
            BusinessPrice = unPacker.GetDouble("business_price", 0.0);
            //成交金额
            BusinessBalance = unPacker.GetDouble("business_balance", 0.0);
            //成交时间
            BusinessTime = unPacker.GetInt("business_time", 0);
            //委托数量
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            //委托价格
            EntrustPrice = unPacker.GetDouble("entrust_price", 0.0);
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            BatchNo = unPacker.GetInt("batch_no", 0);
            OfFlag = unPacker.GetChar("of_flag", ' ');
            // EntrustProp is read from pt_entrust_prop, not entrust_prop.
            EntrustProp = unPacker.GetStr("pt_entrust_prop", "");
            PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            EntrustSerialNo = unPacker.GetInt("entrust_serial_no", 0);
            BusinessSerialNo = unPacker.GetInt("business_serial_no", 0);
            // CombiNo comes from the key ptcombi_no, the same key that Push40005 reads into
            // Combi_no.
            CombiNo = unPacker.GetStr("ptcombi_no", "");
        }
    }
}
