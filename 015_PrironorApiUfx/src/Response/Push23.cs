using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 推送返回2.3
    /// </summary>
    public class Push23 : IApiRsp
    {
        /// <summary>
        /// 查询结束返回
        /// </summary>
        public bool IsEnd;

        /// <summary>
        /// 话题名称
        /// </summary>
        public string TopicNmae { get; set; }

        /// <summary>
        /// 问题类型
        /// </summary>
        public int IssueType { get; set; }

        /// <summary>
        /// 初始日期
        /// </summary>
        public int InitDate { get; set; }

        /// <summary>
        /// 算法委托ID
        /// </summary>
        public string AlgoOrdid { get; set; }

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
        public string TradeUnit { get; set; }

        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }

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
        /// 方案号
        /// </summary>
        public string SchemeNo { get; set; }

        /// <summary>
        /// 方案明细号
        /// </summary>
        public string SchemedetailNo { get; set; }

        /// <summary>
        /// 委托序号
        /// </summary>
        public int DirectNo { get; set; }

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
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }

        /// <summary>
        /// 成交价格
        /// </summary>
        public double BusinessPrice { get; set; }

        /// <summary>
        /// 撤单数量
        /// </summary>
        public int WithdrawAmount { get; set; }

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }

        /// <summary>
        /// 错误编码
        /// </summary>
        public int ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 报盘时间
        /// </summary>
        public int ReportTime { get; set; }

        /// <summary>
        /// 请求编码
        /// </summary>
        public int RequestID { get; set; }

        /// <summary>
        /// 批量号
        /// </summary>
        public int Batch_no { get; set; }

        /// <summary>
        /// 委托参考
        /// </summary>
        public string Pt_entrust_reference { get; set; }

        /// <summary>
        /// 场内委托中心的系统编码
        /// </summary>
        public int Pt_session_no { get; set; }

        /// <summary>
        /// 委托流水号
        /// </summary>
        public int Entrust_serial_no { get; set; }

        /// <summary>
        /// 组合交易编码
        /// </summary>
        public string Combi_no { get; set; }

        /// <summary>
        /// 上报账户标识
        /// </summary>
        public string ReportAccount { get; set; }

        /// <summary>
        /// 上报委托号
        /// </summary>
        public int ReportNo { get; set; }

        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; }

        /// <summary>
        /// 解析实体
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // This report carries fewer fields than Push12; any property not assigned below keeps
            // its default value.
            ErrorNo = unPacker.GetInt("error_no", 0);
            ErrorInfo = unPacker.GetStr("error_info", "");
            // The fund_account field is stored in TradeUnit; there is no FundAccount property on
            // this type.
            TradeUnit = unPacker.GetStr("fund_account", "");
            BranchNo = unPacker.GetInt("branch_no", 0);
            StockCode = unPacker.GetStr("stock_code", "");
            EntrustPrice = unPacker.GetDouble("entrust_price", 0d);
            // Amounts are read directly as int, so a fractional value depends on how GetInt
            // handles it.
            EntrustAmount = unPacker.GetInt("entrust_amount", 0);
            // A missing direction, order type or status character becomes a space.
            EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            EntrustNo = unPacker.GetInt("entrust_no", 0);
            BusinessAmount = unPacker.GetInt("business_amount", 0);
            BusinessPrice = unPacker.GetDouble("business_price", 0d);
            WithdrawAmount = unPacker.GetInt("withdraw_amount", 0);
            EntrustType = unPacker.GetChar("entrust_type", ' ');
            EntrustStatus = unPacker.GetChar("entrust_status", ' ');
            ReportNo = unPacker.GetInt("report_no", 0);
            // The snake_case property names must stay as they are, because callers bind to them by
            // name.
            Batch_no = unPacker.GetInt("batch_no", 0);
            ExchangeType = unPacker.GetStr("exchange_type", "");
            ReportAccount = unPacker.GetStr("report_account", "");
            // ReportTime is the raw integer from the gateway.
            ReportTime = unPacker.GetInt("report_time", 0);
            // AlgoOrdid, SchemeNo, SchemedetailNo, DirectNo, Pt_session_no, Entrust_serial_no and
            // Combi_no are not filled by this parser.
            EntrustProp = unPacker.GetStr("entrust_prop", "");
            Pt_entrust_reference = unPacker.GetStr("pt_entrust_reference", "");
        }
    }
}
