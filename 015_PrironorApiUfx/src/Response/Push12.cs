using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 推送返回1.2
    /// </summary>
    public class Push12 : IApiRsp
    {
        /// <summary>
        /// 查询结束返回
        /// </summary>
        public bool IsEnd;

        /// <summary>
        /// 话题名称
        /// </summary>
        public string TopicName { get; set; }

        /// <summary>
        /// 问题类型
        /// </summary>
        public int IssueType { get; set; }

        /// <summary>
        /// 初始日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 分支合并代码
        /// </summary>
        public int BranchNo { get; set; }

        /// <summary>
        /// 柜员代码
        /// </summary>
        public string OperatorNo { get; set; }

        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }

        /// <summary>
        /// 委托类型
        /// </summary>
        public char RealType { get; set; }

        /// <summary>
        /// 实时类型状态: 0:未审批 1:已审批 2:废弃 3:中报 4:已报 5:已报待撤 6:部成待撤 7:部撤 8:已撤 9:部成 a:已成 b:非法废单 e:席位审批 f:经纪审批 g:风控审批 h:私募审
        /// </summary>
        public char RealStatus { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }

        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }

        /// <summary>
        /// 证券类别
        /// </summary>
        public string StockType { get; set; }

        /// <summary>
        /// 委托买卖方向
        /// </summary>
        public char EntrustBs { get; set; }

        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }

        /// <summary>
        /// 委托编码
        /// </summary>
        public int EntrustNo { get; set; }

        /// <summary>
        /// 成交序号
        /// </summary>
        public int BusinessNo { get; set; }

        /// <summary>
        /// 成交编号
        /// </summary>
        public string BusinessId { get; set; }

        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }

        /// <summary>
        /// 成交价格
        /// </summary>
        public double BusinessPrice { get; set; }

        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }

        /// <summary>
        /// 成交时间
        /// </summary>
        public int BusinessTime { get; set; }

        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }

        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }

        /// <summary>
        /// 委托方式
        /// </summary>
        public char EntrustType { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; }

        /// <summary>
        /// 开平标志
        /// </summary>
        public char OfFlag { get; set; }

        /// <summary>
        /// 证券名称
        /// </summary>
        public string CodeName { get; set; }

        /// <summary>
        /// 错误编码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 请求编码
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 批量号
        /// </summary>
        public int BatchNo { get; set; }

        /// <summary>
        /// 委托参考号
        /// </summary>
        public string PtEntrustReference { get; set; }

        /// <summary>
        /// 场内委托中心的系统编号
        /// </summary>
        public int PtSessionNo { get; set; }

        /// <summary>
        /// 成交流水号
        /// </summary>
        public int EntrustSerialNo { get; set; }

        /// <summary>
        /// 成交流水号
        /// </summary>
        public int BusinessSerialNo { get; set; }

        /// <summary>
        /// 组合交易编码
        /// </summary>
        public string CombiNo { get; set; }

        /// <summary>
        /// 上报席位号
        /// </summary>
        public string ReportSeat { get; set; }

        /// <summary>
        /// 上报委托号
        /// </summary>
        public int ReportNo { get; set; }

        /// <summary>
        /// 上报账户标识
        /// </summary>
        public string ReportAccount { get; set; }

        /// <summary>
        /// 记录编号
        /// </summary>
        public int RecordNo { get; set; }

        /// <summary>
        /// 上报买卖方向
        /// </summary>
        public char ReportBs { get; set; }

        /// <summary>
        /// 外部编码
        /// </summary>
        public string ExternCode { get; set; }

        /// <summary>
        /// 上报时间
        /// </summary>
        public int ReportTime { get; set; }
        /// <summary>
        /// 委托ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 原始委托ID
        /// </summary>
        public string OrigOrderId { get; set; }
        /// <summary>
        /// 清算金额
        /// </summary>
        public double ClearBalance { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorMessage { get; set; }
        /// <summary>
        /// 解析实体
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // Every field has a default, so a missing tag becomes 0, blank or a space rather than
            // an error, and an order report and a trade report can be told apart only by which
            // values are non-zero.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            // The cancel reason goes into ErrorMessage, kept separate from ErrorInfo, which
            // carries the gateway's error_info field.
            ErrorMessage = unPacker.GetStr("cancel_info", "");
            InitDate = unPacker.GetInt("init_date", 0);
            BranchNo = unPacker.GetInt("branch_no", 0);
            FundAccount = unPacker.GetStr("fund_account", "");
            // Char fields default to a space, not '\0', so callers test for ' ' to spot a missing
            // flag.
            RealType = unPacker.GetChar("real_type", ' ');
            RealStatus = unPacker.GetChar("real_status", ' ');
            ExchangeType = unPacker.GetStr("exchange_type", "");
            ReportSeat = unPacker.GetStr("report_seat", "");
            ReportNo = unPacker.GetInt("report_no", 0);
            ReportAccount = unPacker.GetStr("report_account", "");
            StockCode = unPacker.GetStr("stock_code", "");
            StockType = unPacker.GetStr("stock_type", "");
            RecordNo = unPacker.GetInt("record_no", 0);
            ReportBs = unPacker.GetChar("report_bs", ' ');
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            BusinessNo = unPacker.GetInt("business_no", 0);
            // Quantities are read as int while prices and balances are read as double.
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BusinessPrice = unPacker.GetDouble("business_price", 0d);
            // BusinessTime and ReportTime are taken as plain integers, and no time conversion is
            // done here.
            BusinessTime = unPacker.GetInt("business_time", 0);
            ExternCode = unPacker.GetStr("extern_code", "");
            ReportTime = unPacker.GetInt("report_time", 0);
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            BatchNo = unPacker.GetInt("batch_no", 0);
            EntrustPrice = unPacker.GetDouble("entrust_price", 0d);
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            BusinessId = unPacker.GetStr("business_id", "");
            // The order id fields are read as strings and kept as they arrive.
            OrderId =unPacker.GetStr("order_id", "");
            OrigOrderId =unPacker.GetStr("orig_order_id", "") ;
            BusinessBalance = unPacker.GetDouble("business_balance", 0d);
            StockName = unPacker.GetStr("stock_name", "");
            EntrustProp = unPacker.GetStr("entrust_prop", "");
            PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            // TopicName, IssueType, OperatorNo, OfFlag, CodeName, RequestID, PtSessionNo, the
            // serial numbers, CombiNo and BusinessSerialNo are not set by this parser and keep
            // their defaults.
            ClearBalance = unPacker.GetDouble("clear_balance", 0d);
        }
    }
}
