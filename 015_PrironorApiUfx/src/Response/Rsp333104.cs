using Prironor.Api.Ufx.T2Conn;
using Prironor.Api.Ufx.Comm;

namespace Prironor.Api.Ufx.Response
{
    /// <summary>
    /// 123.2.4 证券持仓查询
    /// </summary>
    public class Rsp333104:IApiRsp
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
        /// 营业部号
        /// </summary>
        public int           BranchNo            { get; set; }


		/// <summary>
		/// 交易单元
		/// </summary>
		public string        TradeUnit            { get; set; }
		/// <summary>
		/// 市场代码
		/// </summary>
        public string        ExchangeType        { get; set; }

        /// <summary>
        /// 股东账号
        /// </summary> 
		public string        PtinvestAccount { get; set; }
		/// <summary>
		/// 证券代码
		/// </summary>
		public string        StockCode           { get; set; }

        /// <summary>
        /// 证券名称
        /// </summary> 
		public string        StockName           { get; set; }
		/// <summary>
		/// 证券类型
		/// </summary>
		public string        StockType           { get; set; }
        /// <summary>
        /// 证券余额     
        /// </summary>
		public int           HoldAmount          { get; set; }
		/// <summary>
		/// 证券余额
		/// </summary>
		public int           CurrentAmount        { get; set; }
		/// <summary>
		/// 可用数量
		/// </summary>
		public int           EnableAmount         { get; set; }

		/// <summary>
		/// 今日买入
		/// </summary>
		public int           RealBuyAmount        { get; set; }
		/// <summary>
		/// 今日卖出
		/// </summary>
		public int          RealSellAmount      { get; set; }
		/// <summary>
		/// 未达成买入
		/// </summary>
		public int           UncomeBuyAmount     { get; set; }
		/// <summary>
		/// 未达成卖出
		/// </summary>
		public int           UncomeSellAmount    { get; set; }
		/// <summary>
		/// 冻结数量
		/// </summary>
		public int           EntrustSellAmount   { get; set; }

		/// <summary>
		/// 市价
		/// </summary>
		public double        LastPrice          { get; set; }
		/// <summary>
		/// 成本价
		/// </summary>
		public double        CostPrice            { get; set; }
		/// <summary>
		/// 保本价
		/// </summary>
		public double       KeepCostPrice     { get; set; }
		/// <summary>
		/// 盈亏成本
		/// </summary>
		public double        IncomeBalance      { get; set; }
		/// <summary>
		/// 证券属性
		/// </summary>
		public char          HandFlag             { get; set; }
		/// <summary>
		/// 证券市值
		/// </summary>
		public double       MarketValue        { get; set; }
		/// <summary>
		/// 平均买入价
		/// </summary>
		public double      AvBuyPrice           { get; set; }
		/// <summary>
		/// 平均盈亏
		/// </summary>
		public double       AvIncomeBalance    { get; set; }
		/// <summary>
		/// 买入成本
		/// </summary>
		public double       CostBalance          { get; set; }
		/// <summary>
		/// 退市标志
		/// </summary>
		public char          DelistFlag           { get; set; }
		/// <summary>
		/// 退市日期
		/// </summary>
		public int           DelistDate         { get; set; }
		/// <summary>
		/// 面值
		/// </summary>
		public double        ParValue            { get; set; }     
		/// <summary>
		/// 冻结数量
		/// </summary>
		public int           FrozenAmount         { get; set; }
		/// <summary>
		/// 参考盈亏
		/// </summary>
		public double        ProfitRatio          { get; set; }
		/// <summary>
		/// 持仓标识
		/// </summary>
		public string        PositionStr           { get; set; }
        /// <summary>
        /// 无税盈亏
        /// </summary>
        public double        IncomeBalanceNofare        { get; set; }


        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="unPacker"></param>
        /// <param name="t2"></param>
        public void Parser(IT2UnPacker unPacker,IT2DataHandler t2=null)
        {
			// BranchNo, PositionStr aside, is never read, so it stays 0 for every record this
			// parser fills.
			ErrorNo =  unPacker.GetInt("error_no",0);
			ErrorInfo =  unPacker.GetStr("error_info","");
			// TradeUnit maps to fund_account and PtinvestAccount to stock_account, the same
			// mapping used by the trade query record.
			TradeUnit =  unPacker.GetStr("fund_account","");
			ExchangeType =  unPacker.GetStr("exchange_type","");
			PtinvestAccount =  unPacker.GetStr("stock_account","");
			StockCode =  unPacker.GetStr("stock_code","");
			StockName =  unPacker.GetStr("stock_name","");
			StockType =  unPacker.GetStr("stock_type","");
			// HoldAmount and CurrentAmount are read from separate fields even though both carry
			// the same description; they may differ.
			HoldAmount =  unPacker.GetInt("hold_amount",0);
			CurrentAmount =  unPacker.GetInt("current_amount",0);
			EnableAmount =  unPacker.GetInt("enable_amount",0);
			RealBuyAmount =  unPacker.GetInt("real_buy_amount",0);
			RealSellAmount =  unPacker.GetInt("real_sell_amount",0);
			UncomeBuyAmount =  unPacker.GetInt("uncome_buy_amount",0);
			UncomeSellAmount =  unPacker.GetInt("uncome_sell_amount",0);
			// EntrustSellAmount and FrozenAmount are both labelled as frozen quantity but come
			// from different fields, entrust_sell_amount and frozen_amount.
			EntrustSellAmount =  unPacker.GetInt("entrust_sell_amount",0);
			LastPrice =  unPacker.GetDouble("last_price",0);
			CostPrice =  unPacker.GetDouble("cost_price",0);
			KeepCostPrice =  unPacker.GetDouble("keep_cost_price",0);
			IncomeBalance =  unPacker.GetDouble("income_balance",0);
			// Flags default to a space when absent, so HandFlag and DelistFlag read as ' ' rather
			// than '\0'.
			HandFlag =  unPacker.GetChar("hand_flag",' ');
			MarketValue =  unPacker.GetDouble("market_value",0);
			AvBuyPrice =  unPacker.GetDouble("av_buy_price",0);
			AvIncomeBalance =  unPacker.GetDouble("av_income_balance",0);
			CostBalance =  unPacker.GetDouble("cost_balance",0);
			PositionStr =  unPacker.GetStr("position_str","");
			DelistFlag =  unPacker.GetChar("delist_flag",' ');
			// DelistDate is an integer date; a missing value gives 0, which callers should not
			// treat as a real date.
			DelistDate =  unPacker.GetInt("delist_date",0);
			ParValue =  unPacker.GetDouble("par_value",0);
			IncomeBalanceNofare =  unPacker.GetDouble("income_balance_nofare",0);
			FrozenAmount =  unPacker.GetInt("frozen_amount",0);
			// ProfitRatio is read as a double with a 0 default, so an absent value and a true zero
			// ratio cannot be told apart.
			ProfitRatio =  unPacker.GetDouble("profit_ratio",0);
        }
    }
}
