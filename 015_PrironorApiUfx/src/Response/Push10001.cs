/*
 * Holds one pushed institution trade-report message and fills it from a T2 unpacker. Parser copies
 * named fields from the current record of unPacker into the matching properties, passing an empty
 * string, 0 or a space as the second argument of each string, numeric or char read. Parser assigns
 * only the properties it lists. The error fields, the request number and the undocumented order
 * and delta fields below are left as they are, and so is IsEnd. The t2 handler argument is not
 * read, so this message is parsed from its flat fields only.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 机构成交回报主题
    /// </summary>
    public class Push10001 : IApiRsp
    {
        /// <summary>
        /// IsEnd is a public field, not a property, and starts as false; Parser does not change it,
        /// so it stays false unless a caller sets it.
        /// </summary>
        public bool IsEnd = false;
        /// <summary>
        /// 主题名
        /// </summary>
        public string TopicName { get; set; }
        /// <summary>
        /// 推送类型
        /// </summary>
        public int IssueType { get; set; }
        /// <summary>
        /// 初始化日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 交易员代码
        /// </summary>
        public string TraderId { get; set; }
        /// <summary>
        /// 产品代码
        /// </summary>
        public string ProdAccount { get; set; }
        /// <summary>
        /// 服务商代码
        /// </summary>
        public string BrokerId { get; set; }
        /// <summary>
        /// 资金账号
        /// </summary>
        public string FundAccount { get; set; }
        /// <summary>
        /// 接入平台类型
        /// </summary>
        public char AccessPlatType { get; set; }
        /// <summary>
        /// 同步机构代码
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 期货代码
        /// </summary>
        public string FutuCode { get; set; }
        /// <summary>
        /// 期货名称
        /// </summary>
        public string FutuName { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 合约成交总数量
        /// </summary>
        public double BusinessAmountTot { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 保值类型
        /// </summary>
        public char HedgeType { get; set; }
        /// <summary>
        /// 多空方向
        /// </summary>
        public char FuturesDirection { get; set; }
        /// <summary>
        /// 委托号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 成交编号
        /// </summary>
        public string BusinessId { get; set; }
        /// <summary>
        /// 成交时间
        /// </summary>
        public int BusinessTime { get; set; }
        /// <summary>
        /// 日期
        /// </summary>
        public int CurrDate { get; set; }
        /// <summary>
        /// 时间
        /// </summary>
        public int CurrTime { get; set; }
        /// <summary>
        /// 成交价格
        /// </summary>
        public double FutuBusinessPrice { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 成交费用
        /// </summary>
        public double BusinessFare { get; set; }
        /// <summary>
        /// 成交保证金
        /// </summary>
        public double BusinessMargin { get; set; }
        /// <summary>
        /// 期货账户类型
        /// </summary>
        public string FutucodeType { get; set; }
        /// <summary>
        /// 成交序号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 交易所类型
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 产品交易编码
        /// </summary>
        public string PtinvestAccount { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 机构属性
        /// </summary>
        public char OrganProp { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 客户端请求号
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 产品委托引用
        /// </summary>
        public string PtEntrustReference { get; set; }
        /// <summary>
        /// 产品成交序号
        /// </summary>
        public int BusinessSerialNo { get; set; }
        /// <summary>
        /// 产品柜台会话号
        /// </summary>
        public int PtSessionNo { get; set; }
        /// <summary>
        /// 委托流水号
        /// </summary>
        public int EntrustSerialNo { get; set; }
        /// <summary>
        /// 组合编码
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// 期货资金账号
        /// </summary>
        public string FuturesAccount { get; set; }
        /// <summary>
        /// 申报编号
        /// </summary>
        public string ReportId { get; set; }
        /// <summary>
        /// 会员代码
        /// </summary>
        public string FirmId { get; set; }
        /// <summary>
        /// 确认编号
        /// </summary>
        public string ConfirmId { get; set; }
        /// <summary>
        /// 委托场合
        /// </summary>
        public string EntrustOccasion { get; set; }
        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; }

        /// <summary>
        /// Parser does not assign ArbitCode through DeltaDropIncomeFloat. After parsing, these
        /// strings stay null, unlike the parsed string fields, which get "" by default, and the
        /// numbers and chars keep their type defaults (0, 0.0, '\0').
        /// </summary>
        public string ArbitCode { get; set; }

        public string PositionStr { get; set; }

        public int ClientGroup { get; set; }

        public int EntrustAmount { get; set; }

        public int WithdrawAmount { get; set; }

        public double FutuEntrustPrice { get; set; }

        public int BatchNo { get; set; }

        public char EntrustType { get; set; }

        public char ForcedropReason { get; set; }

        public double FutuEntrustPrice2 { get; set; }

        public double DeltaEntrustFare { get; set; }

        public double DeltaBusinessFare { get; set; }

        public double DeltaEntrustMargin { get; set; }

        public double DeltaHoldMargin { get; set; }

        public double DeltaEntrustPremium { get; set; }

        public double DeltaPremium { get; set; }

        public double DeltaDropIncome { get; set; }

        public double DeltaDropIncomeFloat { get; set; }
        /// <summary>
        /// 解析报文
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
             // The topic name and push type come first, but they are read the same way as every
             // other field and Parser does not check them.
             TopicName = unPacker.GetStr("topic_name", "");
             IssueType = unPacker.GetInt("issue_type", 0);
             InitDate = unPacker.GetInt("init_date", 0);
             TradeUnit = unPacker.GetStr("trade_unit", "");
             TraderId = unPacker.GetStr("trader_id", "");
             ProdAccount = unPacker.GetStr("prod_account", "");
             BrokerId = unPacker.GetStr("broker_id", "");
             // AccessPlatType is read before FundAccount although it is declared after it; each
             // read names its own field, so this statement order need not follow the declaration
             // order.
             AccessPlatType = unPacker.GetChar("access_plat_type", ' ');
             FundAccount = unPacker.GetStr("fund_account", "");
             BranchNo = unPacker.GetInt("branch_no", 0);
             FutuCode = unPacker.GetStr("futu_code", "");
             FutuName = unPacker.GetStr("futu_name", "");
             // EntrustStatus, EntrustBs, HedgeType and FuturesDirection are single chars read with
             // a space as the passed default, so an unset code shows as ' ' rather than the char
             // default '\0'.
             EntrustStatus = unPacker.GetChar("entrust_status", ' ');
             // BusinessAmountTot is read as a double, while the per-trade BusinessAmount below is
             // read as an int, so the total and per-trade quantities have different numeric types.
             BusinessAmountTot = unPacker.GetDouble("business_amount_tot", 0);
             EntrustBs = unPacker.GetChar("entrust_bs", ' ');
             HedgeType = unPacker.GetChar("hedge_type", ' ');
             FuturesDirection = unPacker.GetChar("futures_direction", ' ');
             // EntrustNo is numeric but BusinessId is kept as a string, so trade identifiers are
             // compared as text, not as numbers.
             EntrustNo = unPacker.GetInt("entrust_no", 0);
             BusinessId = unPacker.GetStr("business_id", "");
             // BusinessTime, CurrDate and CurrTime stay plain ints with 0 passed as the default;
             // no conversion to a date or time type happens here.
             BusinessTime = unPacker.GetInt("business_time", 0);
             CurrDate = unPacker.GetInt("curr_date", 0);
             CurrTime = unPacker.GetInt("curr_time", 0);
             // Price, fare and margin are doubles read with GetDouble; the int literal 0 passed as
             // default is widened to 0.0.
             FutuBusinessPrice = unPacker.GetDouble("futu_business_price", 0);
             BusinessAmount = unPacker.GetInt("business_amount", 0);
             BusinessFare = unPacker.GetDouble("business_fare", 0);
             BusinessMargin = unPacker.GetDouble("business_margin", 0);
             FutucodeType = unPacker.GetStr("futucode_type", "");
             SerialNo = unPacker.GetInt("serial_no", 0);
             MoneyType = unPacker.GetStr("money_type", "");
             // BusinessBalance is read as its own field and is not recomputed from
             // FutuBusinessPrice times BusinessAmount, so it carries whatever amount the message
             // sends.
             BusinessBalance = unPacker.GetDouble("business_balance", 0);
             ExchangeType = unPacker.GetStr("exchange_type", "");
             PtinvestAccount = unPacker.GetStr("ptinvest_account", "");
             OperatorNo = unPacker.GetStr("operator_no", "");
             OrganProp = unPacker.GetChar("organ_prop", ' ');
             // PtEntrustReference, PtSessionNo and EntrustSerialNo are filled here, but Parser
             // does not read BusinessSerialNo, which is declared among them, so it keeps 0.
             PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
             PtSessionNo = unPacker.GetInt("pt_session_no", 0);
             EntrustSerialNo = unPacker.GetInt("entrust_serial_no", 0);
            // FuturesAccount and CombiNo are the last reads; CombiNo comes from the wire field
            // ptcombi_no, so its property name and field name differ.
            FuturesAccount = unPacker.GetStr("futures_account", "");
            CombiNo = unPacker.GetStr("ptcombi_no", "");

        }
    }
}
