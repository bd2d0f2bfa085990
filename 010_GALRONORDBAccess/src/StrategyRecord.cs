namespace GALRONOR.DBAccess
{
    /// <summary>
    /// 对冲策略
    /// </summary>
    public class StrategyRecordHedge
    {
        /// <summary>
        /// 记录ID
        /// </summary>
        public int record_id { get; set; }

        /// <summary>
        /// 策略ID，和strategy表strategy_id关联
        /// </summary>
        public int strategy_id { get; set; }

        /// <summary>
        /// 策略名称
        /// </summary>
        public string strategy_name { get; set; }
        /// <summary>
        /// 委托方式 0#市价 1限价
        /// </summary>
        public int entrust_price_type { get; set; }

        /// <summary>
        /// 交易买卖方式 0买1卖
        /// </summary>
        public int entrust_bs { get; set; }
        /// <summary>
        /// 品种代码
        /// </summary>
        public string category_code { get; set; }


        /// <summary>
        /// 品种名称 
        /// </summary>
        public string category_name { get; set; }
        /// <summary>
        /// 合约代码 
        /// </summary>
        public string option_code { get; set; }
        /// <summary>
        /// 合约简称 
        /// </summary>
        public string option_name { get; set; }
        /// <summary>
        /// 合约月份
        /// </summary>
        public string option_month { get; set; }

        /// <summary>
        /// 委托手数
        /// </summary>
        public int order_quantity { get; set; }

        /// <summary>
        /// 理论持有数量
        /// </summary>
        public int theory_hold_amount { get; set; }

        /// <summary>
        /// 选定持仓量
        /// </summary>
        public int choose_hold_amount { get; set; }


        /// <summary>
        /// 委托价格
        /// </summary>
        public double opt_cost_price { get; set; }

        /// <summary>
        /// 委托令牌
        /// </summary>
        public string entrust_token { get; set; }

        /// <summary>
        /// 委托序号
        /// </summary>
        public int entrust_no { get; set; }

        /// <summary>
        /// 是否已删除
        /// </summary>
        public int is_deleted { get; set; }



        /// <summary>
        /// This is the display order of the hedge legs within one strategy. It matches the sort
        /// member of StrategyRecord, so legs from both tables can be merged into one ordered list.
        /// Duplicate values are allowed, so code that needs a fixed leg order has to break ties
        /// itself, for example by record_id.
        /// </summary>
        public int sort { get; set; }

        /// <summary>
        /// Unlike opt_cost_price, which is a double, this traded price is kept as text. It may be
        /// null or empty until a fill is known, so it must be checked before any parse. This member
        /// has the same name and type as the one in StrategyRecord, so code that treats both leg
        /// kinds alike relies on the two staying in step.
        /// </summary>
        public string OptBusinessPrice { get; set; }
    }





    /// <summary>
    /// 套保策略记录
    /// </summary>
    public class StrategyRecord
    {
        /// <summary>
        /// 记录ID
        /// </summary>
        public int record_id { get; set; }

        /// <summary>
        /// 策略ID，和strategy表strategy_id关联
        /// </summary>
        public int strategy_id { get; set; }

        /// <summary>
        /// 策略名称
        /// </summary>
        public string strategy_name { get; set; }

        /// <summary>
        /// 委托方式 0#市价 1限价
        /// </summary>
        public int entrust_price_type { get; set; }

        /// <summary>
        /// 交易买卖方式 0买1卖
        /// </summary>
        public int entrust_bs { get; set; }
        /// <summary>
        /// 品种代码
        /// </summary>
        public string category_code { get; set; }


        /// <summary>
        /// 品种名称 
        /// </summary>
        public string category_name { get; set; }
        /// <summary>
        /// 合约代码 
        /// </summary>
        public string option_code { get; set; }
        /// <summary>
        /// 合约简称 
        /// </summary>
        public string option_name { get; set; }
        /// <summary>
        /// 合约月份
        /// </summary>
        public string option_month { get; set; }

        /// <summary>
        /// 委托手数
        /// </summary>
        public int order_quantity { get; set; }

        /// <summary>
        /// 理论持有数量
        /// </summary>
        public int theory_hold_amount { get; set; }

        /// <summary>
        /// 选定持仓量
        /// </summary>
        public int choose_hold_amount { get; set; }


        /// <summary>
        /// 委托价格
        /// </summary>
        public double opt_cost_price { get; set; }

        /// <summary>
        /// 委托令牌
        /// </summary>
        public string entrust_token { get; set; }

        /// <summary>
        /// 委托序号
        /// </summary>
        public int entrust_no { get; set; }

        /// <summary>
        /// 是否已删除
        /// </summary>
        public int is_deleted { get; set; }



        /// <summary>
        /// This is the display order of the legs within one strategy, and it must use the same
        /// scale as the sort member of StrategyRecordHedge if the two are shown together. Ties are
        /// not prevented here.
        /// </summary>
        public int sort { get; set; }


        /// <summary>
        /// This traded price is kept as text, separate from the requested price in opt_cost_price.
        /// It can be null or empty before a fill, so parse it only after checking. Keep its name
        /// and type identical to the member in StrategyRecordHedge.
        /// </summary>
        public string OptBusinessPrice { get; set; }

        /// <summary>
        /// 是否优先 0否 1是
        /// </summary>
        public int is_priority { get; set; }

        /// <summary>
        /// 真实持仓量（仅内存中使用，不入库）
        /// </summary>
        public int real_hold_amount { get; set; }
    }
}
