/*
 * Holds one fill record from a query reply, filled by Parser from an IT2UnPacker. Parser makes
 * thirty-one reads and assigns each to its own property, copying values as sent and deriving
 * nothing. ReportNo, OrderId, OrigOrderId, CurrTime and RequestID are declared but not assigned by
 * Parser. They keep their defaults unless other code sets them.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    public class Rsp6111502 : IApiRsp
    {
        /// <summary>
        /// Leaves every property at its default. Parser supplies the values.
        /// </summary>
        public Rsp6111502()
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
        /// 委托序号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 分支机构
        /// </summary>
        public int BranchNo { get; set; }
        /// <summary>
        /// 客户账户
        /// </summary>
        public string PtinvestAccount { get; set; }
        /// <summary>
        /// 交易单元
        /// </summary>
        public string TradeUnit { get; set; }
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
        /// 成交价格
        /// </summary>
        public double BusinessPrice { get; set; }
        /// <summary>
        /// 成交数量
        /// </summary>
        public int BusinessAmount { get; set; }
        /// <summary>
        /// 成交时间
        /// </summary>
        public int BusinessTime { get; set; }
        /// <summary>
        /// 成交类别
        /// </summary>
        public char RealType { get; set; }
        /// <summary>
        /// 成交状态
        /// </summary>
        public char RealStatus { get; set; }
        /// <summary>
        /// 成交次数
        /// </summary>
        public int BusinessTimes { get; set; }
        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 发生金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 委托属性
        /// </summary>
        public string PtEntrustProp { get; set; }
        /// <summary>
        /// 委托属性
        /// </summary>
        public string EntrustProp { get; set; }
        /// <summary>
        /// 成交编号
        /// </summary>
        public int BusinessNo { get; set; }
        /// <summary>
        /// 成交ID
        /// </summary>
        public string BusinessId { get; set; }
        /// <summary>
        /// 合同编号
        /// </summary>
        public int DirectNo { get; set; }
        /// <summary>
        /// SchemeNo, SchemedetailNo and PositionStr are strings copied as received and not
        /// interpreted here.
        /// </summary>
        public string SchemeNo { get; set; }
        public string SchemedetailNo { get; set; }
        public string PositionStr { get; set; }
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
        public int BusinessSerialNo { get; set; }
        /// <summary>
        /// 产品代码
        /// </summary>
        public string CombiNo { get; set; }
        /// <summary>
        /// 申报编号
        /// </summary>
        public int ReportNo { get; set; }
        /// <summary>
        /// 原始ID
        /// </summary>
        public string OrderId { get; set; }
        /// <summary>
        /// 发送时生成的唯一编号
        /// </summary>
        public string OrigOrderId { get; set; }
        /// <summary>
        /// 当前系统时间
        /// </summary>
        public int CurrTime { get; set; }


        #region IApiRsp 成员

        /// <summary>
        /// Each read is independent, so their order does not affect the result. Adding a field
        /// needs a property plus a read with the getter that matches its type.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            ErrorNo = unPacker.GetInt("error_no");
            ErrorInfo = unPacker.GetStr("error_info");
            // InitDate and BusinessTime are raw integers with no date or time conversion.
            InitDate = unPacker.GetInt("init_date");
            // SerialNo comes from serial_no and BusinessSerialNo comes from business_serial_no.
            // They are two separate fields.
            SerialNo = unPacker.GetInt("serial_no");
            BranchNo = unPacker.GetInt("branch_no");
            PtinvestAccount = unPacker.GetStr("ptinvest_account");
            TradeUnit = unPacker.GetStr("trade_unit");
            ExchangeType = unPacker.GetStr("exchange_type");
            StockCode = unPacker.GetStr("stock_code");
            // EntrustBs, RealType and RealStatus are single-character codes read with GetChar.
            EntrustBs = unPacker.GetChar("entrust_bs");
            BusinessPrice = unPacker.GetDouble("business_price");
            // BusinessAmount is not checked against any order quantity. BusinessTimes is read
            // separately as its own integer.
            BusinessAmount = unPacker.GetInt("business_amount");
            BusinessTime = unPacker.GetInt("business_time");
            RealType = unPacker.GetChar("real_type");
            RealStatus = unPacker.GetChar("real_status");
            BusinessTimes = unPacker.GetInt("business_times");
            EntrustNo = unPacker.GetInt("entrust_no");
            // BusinessBalance is taken as sent. With BusinessPrice 8.2 and BusinessAmount 500, the
            // value is whatever business_balance carried, not a computed 4100.
            BusinessBalance = unPacker.GetDouble("business_balance");
            StockName = unPacker.GetStr("stock_name");
            // PtEntrustProp and EntrustProp come from the distinct fields pt_entrust_prop and
            // entrust_prop.
            PtEntrustProp = unPacker.GetStr("pt_entrust_prop");
            EntrustProp = unPacker.GetStr("entrust_prop");
            // BusinessNo is an integer from business_no. BusinessId is a separate string from
            // business_id, and neither is derived from the other.
            BusinessNo = unPacker.GetInt("business_no");
            BusinessId = unPacker.GetStr("business_id");
            DirectNo = unPacker.GetInt("direct_no");
            SchemeNo = unPacker.GetStr("scheme_no");
            SchemedetailNo = unPacker.GetStr("schemedetail_no");
            PositionStr = unPacker.GetStr("position_str");
            // The prefixed wire fields pt_entrust_reference and pt_session_no fill
            // EntrustReference and SessionNo.
            EntrustReference = unPacker.GetStr("pt_entrust_reference");
            SessionNo = unPacker.GetInt("pt_session_no");
            BusinessSerialNo = unPacker.GetInt("business_serial_no");
            // CombiNo is read from ptcombi_no. This is the last read, so ReportNo, OrderId,
            // OrigOrderId and CurrTime remain unset.
            CombiNo = unPacker.GetStr("ptcombi_no");
        }

        #endregion
    }
}
