/*
 * Maps one fill record from the T2 unpacker onto flat properties: account and operator
 * identifiers, order number and third-party reference and session, market, contract and currency,
 * direction and type codes, then price, amount, fee, margin, money amount, several dates and a
 * position string. Callers construct the object and call Parser with an unpacker. Parser copies
 * each named field into its property with a typed getter, passing an empty string, 0, 0.0 or a
 * space as the default. Parser does not write RequestID, ErrorNo or ErrorInfo.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 生成组合申请验证(无界面)
    ///</summary>
    public class Rsp8020009 : IApiRsp
    {
        /// <summary>
        /// 请求编号
        /// </summary>
        public Int32 RequestID { get; set; }
        /// <summary>
        /// 返回码
        /// </summary>
        public Int32 ErrorNo { get; set; }
        /// <summary>
        /// 返回信息
        /// </summary>
        public String ErrorInfo { get; set; }
        /// <summary>
        /// 资金账户
        /// </summary>
        public String TraderAccount { get; set; }
        /// <summary>
        /// 操作员号
        /// </summary>
        public String TraderId { get; set; }
        /// <summary>
        /// 产品资金账户
        /// </summary>
        public String ProdAccount { get; set; }
        /// <summary>
        /// 委托号
        /// </summary>
        public Int32 EntrustNo { get; set; }
        /// <summary>
        /// 第三方合同号
        /// </summary>
        public String PtEntrustReference { get; set; }
        /// <summary>
        /// 第三方会话号
        /// </summary>
        public Int32 PtSessionNo { get; set; }
        /// <summary>
        /// 成交顺序号
        /// </summary>
        public Int32 BusinessSerialNo { get; set; }
        /// <summary>
        /// 交易市场
        /// </summary>
        public String ExchangeType { get; set; }
        /// <summary>
        /// 合约代码
        /// </summary>
        public String FutuCode { get; set; }
        /// <summary>
        /// 货币类别
        /// </summary>
        public String MoneyType { get; set; }
        /// <summary>
        /// 开平仓方向
        /// </summary>
        public Char FuturesDirection { get; set; }
        /// <summary>
        /// 买卖方向
        /// </summary>
        public Char EntrustBs { get; set; }
        /// <summary>
        /// 投保类型
        /// </summary>
        public Char HedgeType { get; set; }
        /// <summary>
        /// 成交价格
        /// </summary>
        public Double FutuBusinessPrice { get; set; }
        /// <summary>
        /// 委托类型
        /// </summary>
        public Char EntrustType { get; set; }
        /// <summary>
        /// 成交时间
        /// </summary>
        public Int32 BusinessTime { get; set; }
        /// <summary>
        /// 数量
        /// </summary>
        public Int32 BusinessAmount { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        public Double BusinessFare { get; set; }
        /// <summary>
        /// 我方成交编号
        /// </summary>
        public String BusinessId { get; set; }
        /// <summary>
        /// 成交保证金
        /// </summary>
        public Double BusinessMargin { get; set; }
        /// <summary>
        /// 成交金额
        /// </summary>
        public Double BusinessBalance { get; set; }
        /// <summary>
        /// 策略组合编号
        /// </summary>
        public String PtcombiNo { get; set; }
        /// <summary>
        /// 参加交易日期
        /// </summary>
        public Int32 JoinInitDate { get; set; }
        /// <summary>
        /// 发生日期
        /// </summary>
        public Int32 BusinessDate { get; set; }
        /// <summary>
        /// 业务发生日期
        /// </summary>
        public Int32 InitDate { get; set; }
        /// <summary>
        /// 匹配序号
        /// </summary>
        public Int32 SerialNo { get; set; }
        /// <summary>
        /// 结算日期
        /// </summary>
        public Int32 ClearDate { get; set; }
        /// <summary>
        /// 持仓合约序列
        /// </summary>
        public String PositionStr { get; set; }
        #region IApiRsp 成员
        /// <summary>
        /// Copies every business field in one straight pass, with one typed read per property and
        /// no branching or computation. It has no try/catch, so anything the unpacker throws
        /// reaches the caller. Calling it again on the same object overwrites all of these
        /// properties but leaves RequestID, ErrorNo and ErrorInfo as they were.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The second argument of each Get call is the default handed to the unpacker. For
            // strings that default is the empty string, so callers should test these properties
            // for empty as well as null.
            this.TraderAccount = unPacker.GetStr("trader_account", "");
            this.TraderId = unPacker.GetStr("trader_id", "");
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            // Integer identifiers default to 0. An EntrustNo of 0 therefore cannot, from this
            // object alone, be told apart from a record that carried no entrust_no.
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            this.BusinessSerialNo = unPacker.GetInt("business_serial_no", 0);
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            this.MoneyType = unPacker.GetStr("money_type", "");
            // Direction, buy/sell, hedge and order type codes are single characters defaulting to
            // a space. Code that switches on them needs a branch for that space value.
            this.FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            this.HedgeType = unPacker.GetChar("hedge_type", ' ');
            // Price is copied as a double with a 0.0 default. It is not checked against
            // BusinessAmount or BusinessBalance.
            this.FutuBusinessPrice = unPacker.GetDouble("futu_business_price", 0.0);
            this.EntrustType = unPacker.GetChar("entrust_type", ' ');
            // BusinessTime and BusinessAmount are plain integers taken as sent. Neither is
            // converted or range-checked here.
            this.BusinessTime = unPacker.GetInt("business_time", 0);
            this.BusinessAmount = unPacker.GetInt("business_amount", 0);
            this.BusinessFare = unPacker.GetDouble("business_fare", 0.0);
            // BusinessId is a string, unlike the integer BusinessSerialNo read above, so the two
            // identifiers cannot be compared directly.
            this.BusinessId = unPacker.GetStr("business_id", "");
            this.BusinessMargin = unPacker.GetDouble("business_margin", 0.0);
            this.BusinessBalance = unPacker.GetDouble("business_balance", 0.0);
            // The ptcombi_no field name is also read by the order and order-query responses, and
            // the same string lands in each PtcombiNo.
            this.PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            // The four date values are separate integers defaulting to 0. None is derived from
            // another.
            this.JoinInitDate = unPacker.GetInt("join_init_date", 0);
            this.BusinessDate = unPacker.GetInt("business_date", 0);
            this.InitDate = unPacker.GetInt("init_date", 0);
            this.SerialNo = unPacker.GetInt("serial_no", 0);
            this.ClearDate = unPacker.GetInt("clear_date", 0);
            // The position string is stored raw and is not split or parsed here.
            this.PositionStr = unPacker.GetStr("position_str", "");
        }
        #endregion
    }
}
