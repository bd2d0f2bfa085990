namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Stock quote with every value kept as a string except HistoryVolatility, a double; parse the
    /// string fields before doing arithmetic.
    /// </summary>
    public class CommonSecMarketInfo
    {
        /// <summary>
        /// 行情源类型
        /// </summary>
        public string hqsrc_type;

        /// <summary>
        /// 交易所类型
        /// </summary>
        public string exchange_type;

        /// <summary>
        /// 证券代码
        /// </summary>
        public string stock_code;

        /// <summary>
        /// 证券名称
        /// </summary>
        public string stock_name;

        /// <summary>
        /// 最新价 
        /// </summary>
        public string last_price;

        /// <summary>
        /// 昨收盘价 
        /// </summary>
        public string close_price;

        /// <summary>
        /// 昨日收盘价标志
        /// </summary>
        public string close_flag;

        /// <summary>
        /// 最高价 
        /// </summary>
        public string high_price;

        /// <summary>
        /// 最低价 
        /// </summary>
        public string low_price;

        /// <summary>
        /// 成交金额 
        /// </summary>
        public string business_balance;

        /// <summary>
        /// 当前成交量 
        /// </summary>
        public string business_amount;

        /// <summary>
        /// 买入价1 
        /// </summary>
        public string buy_price1;

        /// <summary>
        /// 买入价2 
        /// </summary>
        public string buy_price2;

        /// <summary>
        /// 买入价3 
        /// </summary>
        public string buy_price3 ;

        /// <summary>
        /// 买入价4 
        /// </summary>
        public string buy_price4 ;

        /// <summary>
        /// 买入价5 
        /// </summary>
        public string buy_price5 ;

        /// <summary>
        /// 卖出价1 
        /// </summary>
        public string sale_price1 ;

        /// <summary>
        /// 卖出价2 
        /// </summary>
        public string sale_price2 ;

        /// <summary>
        /// 卖出价3 
        /// </summary>
        public string sale_price3 ;

        /// <summary>
        /// 卖出价4 
        /// </summary>
        public string sale_price4 ;

        /// <summary>
        /// 卖出价5 
        /// </summary>
        public string sale_price5 ;

        /// <summary>
        /// 买量1 
        /// </summary>
        public string buy_amount1 ;

        /// <summary>
        /// 买量2 
        /// </summary>
        public string buy_amount2 ;

        /// <summary>
        /// 买量3 
        /// </summary>
        public string buy_amount3 ;

        /// <summary>
        /// 买量4 
        /// </summary>
        public string buy_amount4 ;

        /// <summary>
        /// 买量5 
        /// </summary>
        public string buy_amount5 ;

        /// <summary>
        /// 卖量1 
        /// </summary>
        public string sale_amount1 ;

        /// <summary>
        /// 卖量2 
        /// </summary>
        public string sale_amount2 ;

        /// <summary>
        /// 卖量3 
        /// </summary>
        public string sale_amount3 ;

        /// <summary>
        /// 卖量4
        /// </summary>
        public string sale_amount4 ;

        /// <summary>
        /// 卖量5
        /// </summary>
        public string sale_amount5 ;

        /// <summary>
        /// 行情时间戳
        /// </summary>
        public string time_stamp ;

        /// <summary>
        /// 最后成交价
        /// </summary>
        public string last_tick_price;

        /// <summary>
        /// 合约最新价涨跌标识
        /// </summary>
        public string riseAndFallFlag;

        /// <summary>
        /// 合约最新价涨跌
        /// </summary>
        public string riseAndFallValue;

        /// <summary>
        /// 合约最新价涨跌
        /// </summary>
        public string riseAndFallRange;

        /// <summary>
        /// 标的历史波幅
        /// </summary>
        public double HistoryVolatility;

        /// <summary>
        /// 涨停价
        /// </summary>
        public string opt_up_price;

        /// <summary>
        /// 跌停价
        /// </summary>
        public string opt_down_price;
        
    }
}
