using System;

namespace GALRONOR.DBAccess
{
    /// <summary>
    /// 策略
    /// </summary>
    public class Strategy
    {
        /// <summary>
        /// 策略ID，和strategyrecord表strategy_id关联，表示某个策略的第几条记录
        /// </summary>
        public int strategy_id { get; set; }


        /// <summary>
        /// 客户号
        /// </summary>
        public string client_id { get; set; }

        /// <summary>
        /// 策略名称
        /// </summary>
        public string strategy_name { get; set; }


        /// <summary>
        /// 策略备注
        /// </summary>
        public string strategy_remark { get; set; }


        /// <summary>
        /// 委托方式 0#市价 1限价
        /// </summary>
        public int entrust_price_type { get; set; }

        /// <summary>
        /// 委托开平仓方式 0#开仓 1平仓
        /// </summary>
        public int entrust_oc { get; set; }


        /// <summary>
        /// 订单数量是手数
        /// </summary> 
        public int order_quantity { get; set; }

        /// <summary>
        /// 是否删除，0否，1是
        /// </summary>
        public int is_deleted { get; set; }


        /// <summary>
        /// The expiry of the strategy is held as a DateTime, while the option records keep their
        /// dates as strings. Comparing it against end_date or deliver_date therefore needs the
        /// string parsed first, in the same format the quote feed uses. A stored value that cannot
        /// be converted will make the Dapper mapping fail for the whole row.
        /// </summary>
        public DateTime strategic_expire_date { get; set; }


        /// <summary>
        /// 【策略显示值】策略保证金
        /// </summary>
        public double strategic_margin { get; set; }


        /// <summary>
        /// This is the display order of strategies. Ties are possible, so any code that needs a
        /// stable order should also sort by strategy_id.
        /// </summary>
        public int sort { get; set; }

        /// <summary>
        /// 股票资金账号（策略含现货腿时）
        /// </summary>
        public string stock_client_id { get; set; }

        /// <summary>
        /// 创建时间 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string create_time { get; set; }

        /// <summary>
        /// 更新时间 yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string update_time { get; set; }

        /// <summary>
        /// 希腊字母计算参数：分红率、到期日调整天数、无风险利率
        /// </summary>
        public double d_dividend { get; set; }

        public int d_expirationTime { get; set; }

        public double d_riskFreeRate { get; set; }

        /// <summary>
        /// 波动率类型及自定义波动率
        /// </summary>
        public int volatility_type { get; set; }

        public double self_volatility { get; set; }
    }
}
