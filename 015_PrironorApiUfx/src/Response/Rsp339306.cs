/*
 * Holds one row of the 账户资金流水情况查询 (account fund flow) response and fills it from an IT2UnPacker.
 * The caller creates the object and then calls Parser. Parser reads each field by its wire name,
 * using the typed getter that matches the property's type, and assigns the result. It makes one
 * assignment per property and does no checks or conversions of its own. Unlike the other response
 * classes here, this Parser does not read error_no or error_info, so ErrorNo and ErrorInfo keep
 * whatever values they held before the call.
 */
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 账户资金流水情况查询
    /// </summary>
    public class Rsp339306 : IApiRsp
    {
        /// <summary>
        /// RequestID, ErrorNo and ErrorInfo are the IApiRsp members, and this class's Parser
        /// assigns none of the three; only the business fields below are filled from the unpacker.
        /// </summary>
        public int RequestID { get; set; }
        public int ErrorNo { get; set; }
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 业务日期
        /// </summary>
        public int DateBack { get; set; }
        /// <summary>
        /// 合同序号
        /// </summary>
        public int SerialNo { get; set; }
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockCode { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 证券账户
        /// </summary>
        public string StockAccount { get; set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public double BusinessBalance { get; set; }
        /// <summary>
        /// 标准佣金
        /// </summary>
        public double StandardFare0 { get; set; }
        /// <summary>
        /// 佣金
        /// </summary>
        public double Fare0 { get; set; }
        /// <summary>
        /// 印花税
        /// </summary>
        public double Fare1 { get; set; }
        /// <summary>
        /// 过户费
        /// </summary>
        public double Fare2 { get; set; }
        /// <summary>
        /// 其它费用
        /// </summary>
        public double Fare3 { get; set; }
        /// <summary>
        /// Farex is read from the farex field right after fare0 to fare3. Like the other fee fields
        /// it is a double, and it is not summed with them here.
        /// </summary>
        public double Farex { get; set; }
        /// <summary>
        /// 买卖标志
        /// </summary>
        public int BusinessFlag { get; set; }
        /// <summary>
        /// 买卖标志名称
        /// </summary>
        public string BusinessName { get; set; }
        /// <summary>
        /// 成交价格
        /// </summary>
        public double BusinessPrice { get; set; }
        /// <summary>
        /// 后剩数量
        /// </summary>
        public double PostBalance { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public string ExchangeType { get; set; }
        /// <summary>
        /// 发生数量
        /// </summary>
        public int OccurAmount { get; set; }
        /// <summary>
        /// 发生金额
        /// </summary>
        public double OccurBalance { get; set; }
        /// <summary>
        /// 币种
        /// </summary>
        public string MoneyType { get; set; }
        /// <summary>
        /// 银行代码
        /// </summary>
        public string BankNo { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public char EntrustBs { get; set; }
        /// <summary>
        /// 委托编号
        /// </summary>
        public int EntrustNo { get; set; }
        /// <summary>
        /// 成交编号
        /// </summary>
        public int BusinessNo { get; set; }
        /// <summary>
        /// 申报时间
        /// </summary>
        public int ReportTime { get; set; }
        /// <summary>
        /// 成交时间
        /// </summary>
        public int BusinessTime { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { get; set; }
        /// <summary>
        /// 定位串
        /// </summary>
        public string PositionStr { get; set; }
        /// <summary>
        /// 成交标识
        /// </summary>
        public string BusinessId { get; set; }

        /// <summary>
        /// The 29 getters run in declaration order, and each wire name is the snake-case form of
        /// its property: date_back goes to DateBack, stock_code to StockCode, business_id to
        /// BusinessId, with no renames. Every parsed property is overwritten on each call, so
        /// reusing one instance for a second row replaces all 29 values. Getter results are stored
        /// as returned, with no checks.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            DateBack = unPacker.GetInt("date_back");
            SerialNo = unPacker.GetInt("serial_no");
            StockCode = unPacker.GetStr("stock_code");
            StockName = unPacker.GetStr("stock_name");
            StockAccount = unPacker.GetStr("stock_account");
            BusinessBalance = unPacker.GetDouble("business_balance");
            StandardFare0 = unPacker.GetDouble("standard_fare0");
            Fare0 = unPacker.GetDouble("fare0");
            Fare1 = unPacker.GetDouble("fare1");
            Fare2 = unPacker.GetDouble("fare2");
            Fare3 = unPacker.GetDouble("fare3");
            Farex = unPacker.GetDouble("farex");
            BusinessFlag = unPacker.GetInt("business_flag");
            BusinessName = unPacker.GetStr("business_name");
            BusinessPrice = unPacker.GetDouble("business_price");
            // PostBalance is read with GetDouble while OccurAmount just below is read with GetInt.
            // The two quantity-like fields therefore have different types on this object.
            PostBalance = unPacker.GetDouble("post_balance");
            ExchangeType = unPacker.GetStr("exchange_type");
            OccurAmount = unPacker.GetInt("occur_amount");
            OccurBalance = unPacker.GetDouble("occur_balance");
            MoneyType = unPacker.GetStr("money_type");
            BankNo = unPacker.GetStr("bank_no");
            // EntrustBs is the only field this class reads as a single char. The other flag,
            // BusinessFlag, is read as an int.
            EntrustBs = unPacker.GetChar("entrust_bs");
            EntrustNo = unPacker.GetInt("entrust_no");
            BusinessNo = unPacker.GetInt("business_no");
            // ReportTime and BusinessTime are kept as the plain ints the getter returns. No time
            // parsing or formatting happens here.
            ReportTime = unPacker.GetInt("report_time");
            BusinessTime = unPacker.GetInt("business_time");
            Remark = unPacker.GetStr("remark");
            PositionStr = unPacker.GetStr("position_str");
            BusinessId = unPacker.GetStr("business_id");
        }
    }
}
