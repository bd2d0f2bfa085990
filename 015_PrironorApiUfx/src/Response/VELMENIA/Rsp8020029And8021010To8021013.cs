/*
 * Holds five reply types for broker-account futures calls: a position query, order placement,
 * order cancel, order modification and order-status query. Each implements IApiRsp and fills
 * itself in Parser from an IT2UnPacker, using lower-case, underscore-separated keys with fallbacks
 * of 0, an empty string or a space. Only the position reply reads error_no and error_info; the
 * other four read just their body fields. None of them reads RequestID or uses the IT2DataHandler
 * argument.
 */
using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response.VELMENIA
{
    /// <summary>
    /// 期货经纪账户持仓查询应答
    /// </summary>
    public class Rsp8020029 : IApiRsp
    {
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public string TraderAccount { get; set; }
		public string TraderAccountName { get; set; }
		public string TradeOper { get; set; }
		public string TradeOperName { get; set; }
		/// <summary>
		/// PositionStr holds the position_str value as an unparsed string; this class does not
		/// split it.
		/// </summary>
		public string PositionStr { get; set; }


        #region 接口接收响应数据

        /// <summary>
        /// 解析交易中心返回的t2unpaker类
        /// </summary>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
			// The error pair is read first, with 0 and an empty string as fallbacks, before the
			// account, operator and position fields.
			ErrorNo = unPacker.GetInt("error_no", 0);
			ErrorInfo = unPacker.GetStr("error_info", "");
			TraderAccount = unPacker.GetStr("trader_account", "");
			TraderAccountName = unPacker.GetStr("trader_account_name", "");
			TradeOper = unPacker.GetStr("trade_oper", "");
			TradeOperName = unPacker.GetStr("trade_oper_name", "");
			PositionStr = unPacker.GetStr("position_str", "");
        }

        #endregion
    }

	/// <summary>
	/// 期货报单应答
	/// </summary>
	public class Rsp8021010 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		/// <summary>
		/// InstrStatus is a single character with a space fallback, and it is the only status field
		/// this reply carries.
		/// </summary>
		public char InstrStatus { get; set; }
		public string InstrNoStr { get; set; }
		public string InstrDirectoperId { get; set; }
		public string TradeOper { get; set; }
		public string ProdAccount { get; set; }
		public string PtcombiNo { get; set; }
		public string TraderAccount { get; set; }
		public string ExchangeType { get; set; }
		public string MoneyType { get; set; }
		public string FutucodeType { get; set; }
		public string FutuCode { get; set; }
		public char WeaveType { get; set; }
		public char HedgeType { get; set; }
		public char EntrustBs { get; set; }
		public char FuturesDirection { get; set; }
		public double InstrAmount { get; set; }
		public double FutuEntrustPrice { get; set; }
		public char PriceType { get; set; }
		public char TimeCondition { get; set; }
		public string Remark { get; set; }


        #region 接口接收响应数据

        /// <summary>
        /// 解析交易中心返回的t2unpaker类
        /// </summary>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
			// Parser reads only body fields, starting with instr_status, and assigns them in the
			// order they are declared after the three common properties.
			InstrStatus = unPacker.GetChar("instr_status", ' ');
			InstrNoStr = unPacker.GetStr("instr_no_str", "");
			InstrDirectoperId = unPacker.GetStr("instr_directoper_id", "");
			TradeOper = unPacker.GetStr("trade_oper", "");
			ProdAccount = unPacker.GetStr("prod_account", "");
			// PtcombiNo is read from the ptcombi_no key, the same spelling the status-query reply
			// uses.
			PtcombiNo = unPacker.GetStr("ptcombi_no", "");
			TraderAccount = unPacker.GetStr("trader_account", "");
			ExchangeType = unPacker.GetStr("exchange_type", "");
			MoneyType = unPacker.GetStr("money_type", "");
			FutucodeType = unPacker.GetStr("futucode_type", "");
			FutuCode = unPacker.GetStr("futu_code", "");
			// weave_type, hedge_type, entrust_bs and futures_direction are each read as one
			// character with a space fallback, so comparisons must use char values.
			WeaveType = unPacker.GetChar("weave_type", ' ');
			HedgeType = unPacker.GetChar("hedge_type", ' ');
			EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			FuturesDirection = unPacker.GetChar("futures_direction", ' ');
			// The instruction amount and entrust price are both read as doubles with 0 as the
			// fallback.
			InstrAmount = unPacker.GetDouble("instr_amount", 0);
			FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
			// price_type and time_condition are single characters read after the price, each with
			// a space fallback.
			PriceType = unPacker.GetChar("price_type", ' ');
			TimeCondition = unPacker.GetChar("time_condition", ' ');
			Remark = unPacker.GetStr("remark", "");
        }

        #endregion
    }

	/// <summary>
	/// 期货撤单应答
	/// </summary>
	public class Rsp8021011 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public char InstrStatus { get; set; }
		public string InstrNoStr { get; set; }


        #region 接口接收响应数据

        /// <summary>
        /// 解析交易中心返回的t2unpaker类
        /// </summary>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
			// The cancel reply fills only the instruction status and its number string; every
			// other property keeps its prior value.
			InstrStatus = unPacker.GetChar("instr_status", ' ');
			InstrNoStr = unPacker.GetStr("instr_no_str", "");
        }

        #endregion
    }

	/// <summary>
	/// 期货修单应答
	/// </summary>
	public class Rsp8021012 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public char InstrStatus { get; set; }
		public string InstrNoStr { get; set; }
		public char ActionType { get; set; }
		public string CancelReason { get; set; }

        #region 接口接收响应数据

        /// <summary>
        /// 解析交易中心返回的t2unpaker类
        /// </summary>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
			InstrStatus = unPacker.GetChar("instr_status", ' ');
			InstrNoStr = unPacker.GetStr("instr_no_str", "");
			// action_type is read as one character with a space fallback, and cancel_reason as
			// text with an empty fallback.
			ActionType = unPacker.GetChar("action_type", ' ');
			CancelReason = unPacker.GetStr("cancel_reason", "");
        }

        #endregion
    }

	/// <summary>
	/// 期货订单状态查询应答
	/// </summary>
	public class Rsp8021013 : IApiRsp
	{
		public int RequestID { get; set; }
		public int ErrorNo { get; set; }
		public string ErrorInfo { get; set; }
		public int InitDate { get; set; }
		public string ProdAccount { get; set; }
		public string PtcombiNo { get; set; }
		public int CurrDate { get; set; }
		public int CurrTime { get; set; }
		public string InstrDirectoperId { get; set; }
		public string InstrDirectoperName { get; set; }
		public string TradeOper { get; set; }
		public string TradeOperName { get; set; }
		public string TraderAccount { get; set; }
		public string TraderAccountName { get; set; }
		public char InstrStatus { get; set; }
		public string ExchangeType { get; set; }
		public string InstrNoStr { get; set; }
		public string MoneyType { get; set; }
		public string FutucodeType { get; set; }
		public string FutuCode { get; set; }
		public char WeaveType { get; set; }
		public char HedgeType { get; set; }
		public char EntrustBs { get; set; }
		public char FuturesDirection { get; set; }
		public double InstrAmount { get; set; }
		public double EntrustAmount { get; set; }
		public double FutuEntrustPrice { get; set; }
		public char PriceType { get; set; }
		public double BeginBusinessAmount { get; set; }
		public double BusinessAmount { get; set; }
		public double BusinessBalance { get; set; }
		public char TimeCondition { get; set; }
		public string Remark { get; set; }
		public string CancelReason { get; set; }
		public string PositionStr { get; set; }


        #region 接口接收响应数据

        /// <summary>
        /// 解析交易中心返回的t2unpaker类
        /// </summary>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
			// This is the widest reply in the file: it has every field of the order reply plus
			// operator and account names, the current date and time, and fill figures. Parser
			// reads the trading date, accounts and current date and time first, then the operator
			// codes with their names, then the order fields.
			InitDate = unPacker.GetInt("init_date", 0);
			ProdAccount = unPacker.GetStr("prod_account", "");
			PtcombiNo = unPacker.GetStr("ptcombi_no", "");
			// curr_date and curr_time are separate ints, so a combined timestamp must be built by
			// the caller.
			CurrDate = unPacker.GetInt("curr_date", 0);
			CurrTime = unPacker.GetInt("curr_time", 0);
			InstrDirectoperId = unPacker.GetStr("instr_directoper_id", "");
			InstrDirectoperName = unPacker.GetStr("instr_directoper_name", "");
			TradeOper = unPacker.GetStr("trade_oper", "");
			TradeOperName = unPacker.GetStr("trade_oper_name", "");
			TraderAccount = unPacker.GetStr("trader_account", "");
			TraderAccountName = unPacker.GetStr("trader_account_name", "");
			InstrStatus = unPacker.GetChar("instr_status", ' ');
			ExchangeType = unPacker.GetStr("exchange_type", "");
			InstrNoStr = unPacker.GetStr("instr_no_str", "");
			MoneyType = unPacker.GetStr("money_type", "");
			FutucodeType = unPacker.GetStr("futucode_type", "");
			FutuCode = unPacker.GetStr("futu_code", "");
			WeaveType = unPacker.GetChar("weave_type", ' ');
			HedgeType = unPacker.GetChar("hedge_type", ' ');
			EntrustBs = unPacker.GetChar("entrust_bs", ' ');
			FuturesDirection = unPacker.GetChar("futures_direction", ' ');
			// instr_amount, entrust_amount and futu_entrust_price are doubles, so these quantities
			// can hold fractional values, unlike the int volumes in the strategy replies.
			InstrAmount = unPacker.GetDouble("instr_amount", 0);
			EntrustAmount = unPacker.GetDouble("entrust_amount", 0);
			FutuEntrustPrice = unPacker.GetDouble("futu_entrust_price", 0);
			PriceType = unPacker.GetChar("price_type", ' ');
			// The three business_* values are read as doubles with 0 as the fallback.
			BeginBusinessAmount = unPacker.GetDouble("begin_business_amount", 0);
			BusinessAmount = unPacker.GetDouble("business_amount", 0);
			BusinessBalance = unPacker.GetDouble("business_balance", 0);
			TimeCondition = unPacker.GetChar("time_condition", ' ');
			Remark = unPacker.GetStr("remark", "");
			// cancel_reason and position_str close the record; both are kept as plain text with
			// empty-string fallbacks.
			CancelReason = unPacker.GetStr("cancel_reason", "");
			PositionStr = unPacker.GetStr("position_str", "");
        }

        #endregion
    }
}
