/*
 * Holds one fill record from a trade query: account identifiers, order number, third-party
 * reference and session, fill sequence number, market, contract and currency, codes, and the
 * fill's price, type, time, amount, fee, id, margin and money amount. It also holds the
 * combination number, several dates, position strings, close income figures, the operator and the
 * exchange futures account. Parser copies thirty-two fields from the T2 unpacker by name in one
 * pass. Compared with Rsp8020009 it adds curr_date, drop_income, drop_income_float, operator_no,
 * futures_account and instr_no_str, and lacks serial_no and clear_date.
 */
using System;
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.VELMENIA.Response
{
    /// <summary>
    /// 成交查询
    ///</summary>
    public class Rsp8106002 : IApiRsp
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
        public String TraderId { get; set; }
        /// <summary>
        /// 产品资产账户
        /// </summary>
        public String ProdAccount { get; set; }
        /// <summary>
        /// 交易账户
        /// </summary>
        public String TraderAccount { get; set; }
        /// <summary>
        /// 委托编号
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
        /// 币种
        /// </summary>
        public String MoneyType { get; set; }
        /// <summary>
        /// 开平仓方向
        /// </summary>
        public Char FuturesDirection { get; set; }
        /// <summary>
        /// 买卖标志
        /// </summary>
        public Char EntrustBs { get; set; }
        /// <summary>
        /// 投机套保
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
        /// 成交数量
        /// </summary>
        public Int32 BusinessAmount { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        public Double BusinessFare { get; set; }
        /// <summary>
        /// 我方成交编码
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
        /// 头寸合约串
        /// </summary>
        public String PositionStr { get; set; }
        /// <summary>
        /// 当前日期
        /// </summary>
        public Int32 CurrDate { get; set; }
        /// <summary>
        /// 平仓盈亏
        /// </summary>
        public Double DropIncome { get; set; }
        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public Double DropIncomeFloat { get; set; }
        /// <summary>
        /// 成交员编号
        /// </summary>
        public String OperatorNo { get; set; }
        /// <summary>
        /// 交易所期货账号
        /// </summary>
        public String FuturesAccount { get; set; }
        /// <summary>
        /// 持仓合约序列串
        /// </summary>
        public String InstrNoStr { get; set; }

        #region IApiRsp 成员
        /// <summary>
        /// BrokerId is a public field starting as an empty string. Parser never writes it.
        /// </summary>
        public string BrokerId = string.Empty;
        /// <summary>
        /// AccessPlatType is a char field left at '\0' unless set outside Parser.
        /// </summary>
        public char AccessPlatType;
        /// <summary>
        /// Reads thirty-two fields, each into one property, with no computation. BusinessBalance is
        /// not derived from FutuBusinessPrice and BusinessAmount: for 3 lots at 4000.0 this object
        /// does not produce 12000.0 itself, but holds only what the record carried.
        /// </summary>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
            // The trader, product and trading account strings default to empty.
            this.TraderId = unPacker.GetStr("trader_id", "");
            this.ProdAccount = unPacker.GetStr("prod_account", "");
            this.TraderAccount = unPacker.GetStr("trader_account", "");
            // EntrustNo is read from the same entrust_no field name as the order and order-query
            // responses, so the same integer appears in each.
            this.EntrustNo = unPacker.GetInt("entrust_no", 0);
            this.PtEntrustReference = unPacker.GetStr("pt_entrust_reference", "");
            this.PtSessionNo = unPacker.GetInt("pt_session_no", 0);
            // BusinessSerialNo is an integer sequence number defaulting to 0, separate from the
            // string BusinessId read later.
            this.BusinessSerialNo = unPacker.GetInt("business_serial_no", 0);
            this.ExchangeType = unPacker.GetStr("exchange_type", "");
            this.FutuCode = unPacker.GetStr("futu_code", "");
            this.MoneyType = unPacker.GetStr("money_type", "");
            // The three direction and hedge codes are characters defaulting to a space.
            this.FuturesDirection = unPacker.GetChar("futures_direction", ' ');
            this.EntrustBs = unPacker.GetChar("entrust_bs", ' ');
            this.HedgeType = unPacker.GetChar("hedge_type", ' ');
            // Fill price is a double default 0.0, and it is stored unrounded.
            this.FutuBusinessPrice = unPacker.GetDouble("futu_business_price", 0.0);
            this.EntrustType = unPacker.GetChar("entrust_type", ' ');
            this.BusinessTime = unPacker.GetInt("business_time", 0);
            // BusinessAmount is an integer count defaulting to 0.
            this.BusinessAmount = unPacker.GetInt("business_amount", 0);
            this.BusinessFare = unPacker.GetDouble("business_fare", 0.0);
            // BusinessId is a string, so it can hold identifiers that do not fit the integer
            // sequence number.
            this.BusinessId = unPacker.GetStr("business_id", "");
            this.BusinessMargin = unPacker.GetDouble("business_margin", 0.0);
            this.BusinessBalance = unPacker.GetDouble("business_balance", 0.0);
            this.PtcombiNo = unPacker.GetStr("ptcombi_no", "");
            // JoinInitDate, BusinessDate and InitDate are independent integer dates defaulting to
            // 0.
            this.JoinInitDate = unPacker.GetInt("join_init_date", 0);
            this.BusinessDate = unPacker.GetInt("business_date", 0);
            this.InitDate = unPacker.GetInt("init_date", 0);
            this.PositionStr = unPacker.GetStr("position_str", "");
            // CurrDate is read separately from the three dates above and is not compared with
            // them.
            this.CurrDate = unPacker.GetInt("curr_date", 0);
            // Close income and its floating counterpart are copied as sent and not computed from
            // the fill price.
            this.DropIncome = unPacker.GetDouble("drop_income", 0.0);
            this.DropIncomeFloat = unPacker.GetDouble("drop_income_float", 0.0);
            // OperatorNo and FuturesAccount are strings defaulting to empty.
            this.OperatorNo = unPacker.GetStr("operator_no", "");
            this.FuturesAccount = unPacker.GetStr("futures_account", "");
            // InstrNoStr is the last read and is kept as the raw string.
            this.InstrNoStr = unPacker.GetStr("instr_no_str", "");
        }
        #endregion
    }
}
