namespace GALRONOR.DBAccess
{
    /// <summary>
    /// 期权品种数据表
    /// </summary>
    public class OptionCategory
    {

        /// <summary>
        /// 品种编码
        /// </summary>
        public string category_id { get; set; }

        /// <summary>
        /// 交易所品种代码
        /// </summary>
        public string category_code { get; set; }

        /// <summary>
        /// 期权品种名称
        /// </summary>
        public string category_name { get; set; }

        /// <summary>
        /// 是否过期期权,0表示未过期，1表示过期
        /// </summary>
        public string is_deleted { get; set; }

        /// <summary>
        /// 品种简单备注
        /// </summary>
        public string category_remark { get; set; }

        /// <summary>
        /// 品种类型，同产品
        /// </summary>
        public string hqsrc_type { get; set; }

        /// <summary>
        /// 交易所类型，枚举含义同产品
        /// </summary>
        public string exchange_type { get; set; }

        /// <summary>
        /// 标的最新价
        /// </summary>
        public string last_price { get; set; }

        /// <summary>
        /// 标的前收盘价
        /// </summary>
        public string close_price { get; set; }

        /// <summary>
        /// 收盘标志
        /// </summary>
        public string close_flag { get; set; }

        /// <summary>
        /// 标的最高价
        /// </summary>
        public string high_price { get; set; }

        /// <summary>
        /// 标的最低价
        /// </summary>
        public string low_price { get; set; }

        /// <summary>
        /// 标的成交金额
        /// </summary>
        public string business_balance { get; set; }

        /// <summary>
        /// 标的成交数量
        /// </summary>
        public string business_amount { get; set; }

        /// <summary>
        /// 标的买一价
        /// </summary>
        public string buy_price1 { get; set; }

        /// <summary>
        /// 标的买二价
        /// </summary>
        public string buy_price2 { get; set; }

        /// <summary>
        /// 标的买三价
        /// </summary>
        public string buy_price3 { get; set; }

        /// <summary>
        /// 标的买四价
        /// </summary>
        public string buy_price4 { get; set; }

        /// <summary>
        /// 标的买五价
        /// </summary>
        public string buy_price5 { get; set; }

        /// <summary>
        /// 标的卖一价
        /// </summary>
        public string sale_price1 { get; set; }

        /// <summary>
        /// 标的卖二价
        /// </summary>
        public string sale_price2 { get; set; }

        /// <summary>
        /// 标的卖三价
        /// </summary>
        public string sale_price3 { get; set; }

        /// <summary>
        /// 标的卖四价
        /// </summary>
        public string sale_price4 { get; set; }

        /// <summary>
        /// 标的卖五价
        /// </summary>
        public string sale_price5 { get; set; }

        /// <summary>
        /// 标的买一量
        /// </summary>
        public string buy_amount1 { get; set; }

        /// <summary>
        /// 标的买二量
        /// </summary>
        public string buy_amount2 { get; set; }

        /// <summary>
        /// 标的买三量
        /// </summary>
        public string buy_amount3 { get; set; }

        /// <summary>
        /// 标的买四量
        /// </summary>
        public string buy_amount4 { get; set; }

        /// <summary>
        /// 标的买五量
        /// </summary>
        public string buy_amount5 { get; set; }

        /// <summary>
        /// 标的卖一量
        /// </summary>
        public string sale_amount1 { get; set; }

        /// <summary>
        /// 标的卖二量
        /// </summary>
        public string sale_amount2 { get; set; }

        /// <summary>
        /// 标的卖三量
        /// </summary>
        public string sale_amount3 { get; set; }

        /// <summary>
        /// 标的卖四量
        /// </summary>
        public string sale_amount4 { get; set; }

        /// <summary>
        /// 标的卖五量
        /// </summary>
        public string sale_amount5 { get; set; }

        /// <summary>
        /// 行情更新时间戳
        /// </summary>
        public string time_stamp { get; set; }

        /// <summary>
        /// 标的永续价
        /// </summary>
        public string last_tick_price { get; set; }





        /// <summary>
        /// 标的涨跌标志
        /// </summary>
        public string rise_fall_flag { get; set; }

        /// <summary>
        /// 标的涨跌值
        /// </summary>
        public string rise_fall_value { get; set; }

        /// <summary>
        /// 标的涨跌幅
        /// </summary>
        public string rise_fall_range { get; set; }

        /// <summary>
        /// 每手数量
        /// </summary>
        public int amount_per_hand { get; set; }


    }
}
