/*
 * Holds one order record from a query reply, filled by Parser from an IT2UnPacker. Parser makes
 * thirty-seven reads and assigns each to its own property: integers, strings, doubles and
 * single-character codes. It copies values as sent and derives nothing. OperatorNo, ReportNo,
 * MeetingSeq, OrderId, OrigOrderId, StockType, OpStation and RequestID are declared but not
 * assigned by Parser. They stay 0 or null unless other code sets them.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6111501 : IApiRsp
    {
        /// <summary>
        /// Leaves every property at its default. Parser supplies the values.
        /// </summary>
        public Rsp6111501()
        {
        }

        /// <summary>
        /// Parser does not assign RequestID.
        /// </summary>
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
        /// 委托日期
        /// </summary>
        public int InitDate { get; set; }
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 操作员
        /// </summary>
        public string OperatorNo { get; set; }
        /// <summary>
        /// 客户账户
        /// </summary>
        public string PtinvestAccount { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
        /// <summary>
        /// 委托批次号
        /// </summary>
        public int BatchNo { get; set; }
        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 委托方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 委托价格
        /// </summary>
        public double EntrustPrice { get; set; }
        /// <summary>
        /// 委托数量
        /// </summary>
        public int EntrustAmount { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 成交价格
        /// </summary>
        public double BusinessPrice { get; set; }
        /// <summary>
        /// 委托类别
        /// </summary>
        public char EntrustType { get; set; }
        /// <summary>
        /// 委托状态
        /// </summary>
        public char EntrustStatus { get; set; }
        /// <summary>
        /// 委托时间
        /// </summary>
        public int EntrustTime { get; set; }
        /// <summary>
        /// 委托有效日期
        /// </summary>
        public int EntrustDate { get; set; }
        /// <summary>
        /// 委托属性
        /// </summary>
        public string PtEntrustProp { get; set; }
        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 撤单说明
        /// </summary>
        public string CancelInfo { get; set; }
        /// <summary>
        /// 撤单数量
        /// </summary>
        public int WithdrawAmount { get; set; }
        /// <summary>
        /// 合同编号
        /// </summary>
        public int DirectNo { get; set; }
        /// <summary>
        /// SchemeNo and SchemedetailNo are strings read with GetStr from scheme_no and
        /// schemedetail_no.
        /// </summary>
        public string SchemeNo { get; set; }
        public string SchemedetailNo { get; set; }
        /// <summary>
        /// 发生金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 是否允许撤单
        /// </summary>
        public char WithdrawFlag { get; set; }
        /// <summary>
        /// 申报时间
        /// </summary>
        public int ReportTime { get; set; }
        /// <summary>
        /// 资产属性
        /// </summary>
        public char AssetProp { get; set; }
        /// <summary>
        /// 资金分组属性
        /// </summary>
        public char CashgroupProp { get; set; }
        /// <summary>
        /// 自定义备注
        /// </summary>
        public string EntrustReference { get; set; }
        /// <summary>
        /// 委托唯一编号
        /// </summary>
        public int SessionNo { get; set; }
        /// <summary>
        /// 委托唯一顺序号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 产品代码
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// PositionStr is an opaque string copied from position_str and not interpreted here.
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 申报编号
        /// </summary>
        public int ReportNo { get; set; }
        /// <summary>
        /// Parser does not assign MeetingSeq, OrderId, OrigOrderId, StockType or OpStation.
        /// </summary>
        public string MeetingSeq { get; set; }
        /// <summary>
        /// 委托订单ID，成交时返回
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 提交时生成，用于回传委托回报的唯一订单号
        /// </summary>
        public string OrigOrderId { get; set; }
        /// <summary>
        /// 证券类别
        /// </summary>
        public string StockType { get; set; }
        /// <summary>
        /// 委托站点
        /// </summary>
        public string OpStation { get; set; }

        #region IApiRsp 成员

        /// <summary>
        /// Each read is independent, so reordering the lines does not change the result. A new
        /// field needs its own property and a matching typed getter.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            // InitDate, EntrustTime, EntrustDate and ReportTime are stored as raw integers. This
            // class does no date or time conversion.
            InitDate = unPacker.GetInt("init_date");
            BranchNo = unPacker.GetInt("branch_no");
            PtinvestAccount = unPacker.GetStr("ptinvest_account");
            TradeUnit = unPacker.GetStr("trade_unit");
            BatchNo = unPacker.GetInt("batch_no");
            EntrustNo = unPacker.GetInt("entrust_no");
            ExchangeType = unPacker.GetStr("exchange_type");
            StockCode = unPacker.GetStr("stock_code");
            // EntrustBs, EntrustType, EntrustStatus, WithdrawFlag, AssetProp and CashgroupProp are
            // single-character codes read with GetChar.
            EntrustBs = unPacker.GetChar("entrust_bs");
            EntrustPrice = unPacker.GetDouble("entrust_price");
            // Quantities are stored as received. For EntrustAmount 1000 and BusinessAmount 300,
            // the remaining 700 is not computed here; a caller must subtract it.
            EntrustAmount = unPacker.GetInt("entrust_amount");
            BusinessAmount = unPacker.GetInt("business_amount");
            BusinessPrice = unPacker.GetDouble("business_price");
            EntrustType = unPacker.GetChar("entrust_type");
            EntrustStatus = unPacker.GetChar("entrust_status");
            EntrustTime = unPacker.GetInt("entrust_time");
            EntrustDate = unPacker.GetInt("entrust_date");
            // PtEntrustProp and EntrustProp share the same summary text but come from two separate
            // fields, pt_entrust_prop and entrust_prop.
            PtEntrustProp = unPacker.GetStr("pt_entrust_prop");
            EntrustProp = unPacker.GetStr("entrust_prop");
            StockName = unPacker.GetStr("stock_name");
            CancelInfo = unPacker.GetStr("cancel_info");
            // WithdrawAmount is read on its own and is not checked against EntrustAmount or
            // BusinessAmount.
            WithdrawAmount = unPacker.GetInt("withdraw_amount");
            DirectNo = unPacker.GetInt("direct_no");
            SchemeNo = unPacker.GetStr("scheme_no");
            SchemedetailNo = unPacker.GetStr("schemedetail_no");
            // BusinessBalance is taken as sent. With BusinessPrice 10.5 and BusinessAmount 300,
            // the value is whatever business_balance carried, not a computed 3150.
            BusinessBalance = unPacker.GetDouble("business_balance");
            WithdrawFlag = unPacker.GetChar("withdraw_flag");
            ReportTime = unPacker.GetInt("report_time");
            AssetProp = unPacker.GetChar("asset_prop");
            CashgroupProp = unPacker.GetChar("cashgroup_prop");
            // The prefixed wire fields pt_entrust_reference and pt_session_no fill
            // EntrustReference and SessionNo.
            EntrustReference = unPacker.GetStr("pt_entrust_reference");
            SessionNo = unPacker.GetInt("pt_session_no");
            // SerialNo is read from entrust_serial_no, not from serial_no.
            SerialNo = unPacker.GetInt("entrust_serial_no");
            // CombiNo is read from ptcombi_no.
            CombiNo = unPacker.GetStr("ptcombi_no");
            // PositionStr is the last read. Properties declared after DirectNo that are not named
            // above remain unset.
            PositionStr = unPacker.GetStr("position_str");
        }

        #endregion
    }
}
