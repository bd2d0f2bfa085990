using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.T2Conn;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 成交查询
    /// 查询用户的委托及成交情况，包括当前成交笔数及成交数量。
    /// </summary>
    public class Rsp333102:IApiRsp
    {
        /// <summary>
        /// 请求id
        /// </summary>
        public int RequestID { get; set; }
        /// <summary>
        /// 错误代码
        /// </summary>
        public int ErrorNo { get; set; }
        /// <summary>
        /// 错误信息
        /// </summary>
        public string ErrorInfo { get; set; }
        /// <summary>
        /// 委托日期
        /// </summary>
        public int           InitDate { get; set; }


        /// <summary>
        /// 委托号
        /// </summary>
        public int           SerialNo { get; set; }
		/// <summary>
		/// 营业部号
		/// </summary>
		public int           BranchNo { get; set; }
		/// <summary>
		/// 股东代码
		/// </summary>
		public string        PtinvestAccount     { get; set; }
		/// <summary>
		/// 交易单元
		/// </summary>
		public string        TradeUnit            { get; set; }
		/// <summary>
		/// 市场代码
		/// </summary>
		public string        ExchangeType        { get; set; }
		/// <summary>
		/// 证券代码
		/// </summary>
		public string        StockCode           { get; set; }
		/// <summary>
		/// 买卖方向
		/// </summary>
		public char          EntrustBs           { get; set; }
		/// <summary>
		/// 成交价格
		/// </summary>
		public double        BusinessPrice       { get; set; }
		/// <summary>
		/// 成交数量
		/// </summary>
		public int           BusinessAmount      { get; set; }
		/// <summary>
		/// 成交时间
		/// </summary>
		public int           BusinessTime        { get; set; }
		/// <summary>
		/// 交易结算类型
		/// </summary>
		public char          RealType             { get; set; }
		/// <summary>
		/// 成交状态
		/// </summary>
		public char          RealStatus           { get; set; }
		/// <summary>
		/// 成交笔数
		/// </summary>
		public int           BusinessTimes        { get; set; }
		/// <summary>
		/// 申请序号
		/// </summary>
		public int           EntrustNo            { get; set; }
		/// <summary>
		/// 成交金额
		/// </summary>
		public double        BusinessBalance     { get; set; }
		/// <summary>
		/// 证券名称
		/// </summary>
		public string        StockName           { get; set; }
		/// <summary>
		/// 交易所委托类型
		/// </summary>
		public string        PtEntrustProp       { get; set; }
		/// <summary>
		/// 委托类型
		/// </summary>
		public string        EntrustProp         { get; set; }
		/// <summary>
		/// 场内成交编号
		/// </summary>
		public int           BusinessNo           { get; set; }
		/// <summary>
		/// 场内成交编号
		/// </summary>
		public string        BusinessId           { get; set; }
		/// <summary>
		/// 柜台委托号
		/// </summary>
		public int           DirectNo             { get; set; }
		/// <summary>
		/// 指令集编号
		/// </summary>
		public string        SchemeNo            { get; set; }
		/// <summary>
		/// 指令单元编号
		/// </summary>
		public string        SchemedetailNo      { get; set; }
		/// <summary>
		///持仓标识符
		/// </summary>  
		public string        PositionStr          { get; set; }
		/// <summary>
		/// 合同序号
		/// </summary>
		public string        EntrustReference    { get; set; }
		/// <summary>
		/// 交易节号
		/// </summary>
		public int           SessionNo           { get; set; }


        /// <summary>
        /// 成交序号
        /// </summary>
        public int           BusinessSerialNo    { get; set; }
        /// <summary>
        /// 组合编码
        /// </summary>
        public string        CombiNo              { get; set; }
        /// <summary>
        /// 合同序号
        /// </summary>
        public int           ReportNo         { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        public string        OrderId     { get; set; }
        /// <summary>
        /// 原订单编号
        /// </summary>
        public string        OrigOrderId    { get; set; }
        /// <summary>
        /// 当前时间
		///时间格式：hhmmss
        /// </summary>
        public int           CurrTime          { get; set; }
        /// <summary>
        /// 当前日期
        /// </summary>
        public int           CurrDate          { get; set; }
        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
        {
			// Error fields are read from the same record as the data; a reply that carries no
			// error_no leaves ErrorNo at 0, so a missing field and a success look the same to
			// callers.
			ErrorNo =  unPacker.GetInt("error_no",0);
			ErrorInfo =  unPacker.GetStr("error_info","");


            // InitDate, BranchNo, SchemeNo, SchemedetailNo, SessionNo, BusinessSerialNo, CombiNo,
            // PtEntrustProp and DirectNo are not read here and keep their defaults after parsing.
            SerialNo =  unPacker.GetInt("serial_no",0);
			InitDate =  unPacker.GetInt("date",0);
			ExchangeType =  unPacker.GetStr("exchange_type","");
			// TradeUnit is filled from the field named fund_account, and PtinvestAccount from
			// stock_account; the property names do not match the wire names.
			TradeUnit =  unPacker.GetStr("fund_account","");
			PtinvestAccount =  unPacker.GetStr("stock_account","");
			StockCode =  unPacker.GetStr("stock_code","");
			// Char fields default to a space rather than '\0', so an absent flag reads as ' ' and
			// must be tested against that value.
			EntrustBs =  unPacker.GetChar("entrust_bs",' ');
			BusinessPrice =  unPacker.GetDouble("business_price",0);
			BusinessAmount =  unPacker.GetInt("business_amount",0);
			BusinessTime =  unPacker.GetInt("business_time",0);
			RealType =  unPacker.GetChar("real_type",' ');
			RealStatus =  unPacker.GetChar("real_status",' ');
			BusinessTimes =  unPacker.GetInt("business_times",0);
			EntrustNo =  unPacker.GetInt("entrust_no",0);
			BusinessBalance =  unPacker.GetDouble("business_balance",0);
			StockName =  unPacker.GetStr("stock_name","");
			// ReportNo is parsed as an int; a non-numeric value in report_no would come back as
			// the default 0 or as whatever GetInt does with it.
			ReportNo =  unPacker.GetInt("report_no",0);
			EntrustProp =  unPacker.GetStr("entrust_prop","");
			EntrustReference =  unPacker.GetStr("entrust_reference","");
			BusinessNo =  unPacker.GetInt("business_no",0);
			PositionStr =  unPacker.GetStr("position_str","");
			OrderId =  unPacker.GetStr("order_id","");
            OrigOrderId = unPacker.GetStr("orig_order_id", "");
            BusinessId =  unPacker.GetStr("business_id","");
			// CurrTime is an hhmmss integer, so 9:05:07 arrives as 90507 with no leading zero.
			CurrTime =  unPacker.GetInt("curr_time",0);
			CurrDate =  unPacker.GetInt("curr_date",0);
        }
    }
}
