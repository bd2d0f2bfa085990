using System;

namespace CommonDataInterfaceCenter
{
    /// <summary>
    /// Contract details stored as raw strings; the full constructor normalizes only three prices,
    /// so the others keep whatever text the caller passes.
    /// </summary>
    public class CommonOptionInfo
    {
        /// <summary>
        /// 交易所类型 
        /// </summary>
        public string exchange_type;

        /// <summary>
        /// 期权代码
        /// </summary>
        public string option_code;

        /// <summary>
        /// 期权类型
        /// </summary>
        public string option_type;

        /// <summary>
        /// 合约编码
        /// </summary>
        public string optcontract_id;

        /// <summary>
        /// 标的证券代码
        /// </summary>
        public string stock_code;

        /// <summary>
        /// 标的证券类型
        /// </summary>
        public string stock_type;

        /// <summary>
        /// 标的证券简称
        /// </summary>
        public string stock_name;

        /// <summary>
        /// 期权合约简称
        /// </summary>
        public string option_name;

        /// <summary>
        /// 合约货币
        /// </summary>
        public string money_type;

        /// <summary>
        /// 挂牌价格
        /// </summary>
        public string opt_price_step;

        /// <summary>
        /// 每手股数
        /// </summary>
        public string amount_per_hand;

        /// <summary>
        /// 最小委托量
        /// </summary>
        public string store_unit;

        /// <summary>
        /// 最大委托量
        /// </summary>
        public string report_unit;

        /// <summary>
        /// 开仓数量单位 
        /// </summary>
        public string open_unit;

        /// <summary>
        /// 平仓数量单位 
        /// </summary>
        public string drop_unit;

        /// <summary>
        /// 欧式、美式期权标志
        /// </summary>
        public string option_mode;

       /// <summary>
        /// 日收盘价
        /// </summary>
        public string close_price;

        /// <summary>
        /// 最新价
        /// </summary>
        public string opt_last_price;

        /// <summary>
        /// 今结算价
        /// </summary>
        public string opt_close_price;

        /// <summary>
        /// 昨结算价 
        /// </summary>
        public string pre_square_price;

        /// <summary>
        /// 当日涨停价 
        /// </summary>
        public string opt_up_price;

        /// <summary>
        /// 当日跌停价 
        /// </summary>
        public string opt_down_price;

        /// <summary>
        /// 行权价格
        /// </summary>
        public string exercise_price;

        /// <summary>
        /// 合约初始保障金 
        /// </summary>
        public string initper_balance;

        /// <summary>
        /// 保证金比例1
        /// </summary>
        public string margin_ratio1;

        /// <summary>
        /// 保证金比例2
        /// </summary>
        public string margin_ratio2;

        /// <summary>
        /// 持仓量
        /// </summary>
        public string undrop_amount;

        /// <summary>
        /// 起始日期
        /// </summary>
        public string begin_date;

        /// <summary>
        /// 到期月份
        /// </summary>
        public string end_date;

        /// <summary>
        /// 行权起始日 
        /// </summary>
        public string exe_begin_date;

        /// <summary>
        /// 行权截止日 
        /// </summary>
        public string exe_end_date;

        /// <summary>
        /// 委托方式
        /// </summary>
        public string en_entrust_way;

        /// <summary>
        /// 修改日期
        /// </summary>
        public string modify_date;

        /// <summary>
        /// 合约版本号
        /// </summary>
        public string option_version;

        /// <summary>
        /// 涨跌停板限制类型
        /// </summary>
        public string price_limit_kind;

        /// <summary>
        /// 参考价格
        /// </summary>
        public string opt_fair_price;

        /// <summary>
        /// 限价申报上限
        /// </summary>
        public string limit_high_amount;

        /// <summary>
        /// 限价申报下限
        /// </summary>
        public string limit_low_amount;

        /// <summary>
        /// 市价申报上限
        /// </summary>
        public string mkt_high_amount;

        /// <summary>
        /// 市价申报下限
        /// </summary>
        public string mkt_low_amount;

        /// <summary>
        /// 合约状态
        /// </summary>
        public string optcode_status;

        /// <summary>
        /// 合约挂牌状态
        /// </summary>
        public string opt_open_status;

        /// <summary>
        /// 合约交易状态
        /// </summary>
        public string opt_final_status;

        /// <summary>
        /// 合约变动状态
        /// </summary>
        public string opt_updated_status;

        /// <summary>
        /// 新挂牌合约标识
        /// </summary>
        public string option_flag;

        /// <summary>
        /// 交易类型标识
        /// </summary>
        public string opt_open_restriction;

        /// <summary>
        /// 交割日期 
        /// </summary>
        public string deliver_date;

        /// <summary>
        /// Both fields set only by the full constructor; the parameterless constructor leaves them
        /// null.
        /// </summary>
        public string position_str;

        public string remaining_days;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CommonOptionInfo()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="exchange_type">交易所类型 </param>
        /// <param name="option_code">期权代码</param>
        /// <param name="option_type">期权类型</param>
        /// <param name="optcontract_id">合约编码</param>
        /// <param name="stock_code">标的证券代码</param>
        /// <param name="stock_type">标的证券类型</param>
        /// <param name="stock_name">标的证券简称</param>
        /// <param name="option_name">期权合约简称</param>
        /// <param name="money_type">合约货币</param>
        /// <param name="opt_price_step">挂牌价格</param>
        /// <param name="amount_per_hand">每手股数</param>
        /// <param name="store_unit">最小委托量</param>
        /// <param name="report_unit">最大委托量</param>
        /// <param name="open_unit">开仓数量单位 </param>
        /// <param name="drop_unit">平仓数量单位</param>
        /// <param name="option_mode">欧式、美式期权标志</param>
        /// <param name="close_price">日收盘价 </param>
        /// <param name="opt_last_price">最新价</param>
        /// <param name="opt_close_price">今结算价</param>
        /// <param name="pre_square_price">昨结算价 </param>
        /// <param name="opt_up_price">当日涨停价 </param>
        /// <param name="opt_down_price">当日跌停价</param>
        /// <param name="exercise_price">行权价格</param>
        /// <param name="initper_balance">合约初始保障</param>
        /// <param name="margin_ratio1">保证金比例1</param>
        /// <param name="margin_ratio2">保证金比例2</param>
        /// <param name="undrop_amount">持仓量</param>
        /// <param name="begin_date">起始日期</param>
        /// <param name="end_date">到期月份</param>
        /// <param name="exe_begin_date">行权起始日</param>
        /// <param name="exe_end_date">行权截止日</param>
        /// <param name="en_entrust_way">委托方式</param>
        /// <param name="modify_date">修改日期</param>
        /// <param name="option_version">合约版本号</param>
        /// <param name="price_limit_kind">涨跌停板限制类型</param>
        /// <param name="opt_fair_price">参考价格</param>
        /// <param name="limit_high_amount">限价申报上限</param>
        /// <param name="limit_low_amount">限价申报下限</param>
        /// <param name="mkt_high_amount">市价申报上限</param>
        /// <param name="mkt_low_amount">市价申报下限</param>
        /// <param name="optcode_status">合约状态</param>
        /// <param name="opt_open_status">合约挂牌状态</param>
        /// <param name="opt_final_status">合约交易状态</param>
        /// <param name="opt_updated_status">合约变动状态</param>
        /// <param name="option_flag">新挂牌合约标识</param>
        /// <param name="opt_open_restriction">交易类型标识</param>
        /// <param name="deliver_date">交割日期</param>
        /// <param name="position_str">持仓权限代码</param>
        /// <param name="RemainingDate">剩余时间</param>
        public CommonOptionInfo(string exchange_type, string option_code, string option_type, string optcontract_id, string stock_code, string stock_type, string stock_name, string option_name, string money_type, string opt_price_step, string amount_per_hand, string store_unit, string report_unit, string open_unit, string drop_unit, string option_mode, string close_price, string opt_last_price, string opt_close_price, string pre_square_price, string opt_up_price, string opt_down_price, string exercise_price, string initper_balance, string margin_ratio1, string margin_ratio2, string undrop_amount, string begin_date, string end_date, string exe_begin_date, string exe_end_date, string en_entrust_way, string modify_date, string option_version, string price_limit_kind, string opt_fair_price, string limit_high_amount, string limit_low_amount, string mkt_high_amount, string mkt_low_amount, string optcode_status, string opt_open_status, string opt_final_status, string opt_updated_status, string option_flag, string opt_open_restriction, string deliver_date, string position_str,string RemainingDate)
        {
            // Most values are copied unchanged, so empty or malformed text passes through
            // silently.
            this.exchange_type = exchange_type;
            this.option_code = option_code;
            this.option_type = option_type;
            this.optcontract_id = optcontract_id;
            this.stock_code = stock_code;
            this.stock_type = stock_type;
            this.stock_name = stock_name;
            this.option_name = option_name;
            this.money_type = money_type;
            this.opt_price_step = opt_price_step;
            this.amount_per_hand = amount_per_hand;
            this.store_unit = store_unit;
            this.report_unit = report_unit;
            this.open_unit = open_unit;
            this.drop_unit = drop_unit;
            this.option_mode = option_mode;
            this.close_price = close_price;
            this.opt_last_price = opt_last_price;
            this.opt_close_price = opt_close_price;
            this.pre_square_price = pre_square_price;
            double upPrice = Convert.ToDouble(opt_up_price);
            // Four decimals, e.g. "0.1" becomes "0.1000", so limit prices compare as fixed-width
            // text.
            this.opt_up_price = upPrice.ToString("f4");
            double downPrice = Convert.ToDouble(opt_down_price);
            this.opt_down_price = downPrice.ToString("f4");
            // Exercise price keeps three decimals, e.g. "2.5" becomes "2.500", unlike the
            // four-decimal limit prices.
            double exercisePrice = Convert.ToDouble(exercise_price);
            this.exercise_price = exercisePrice.ToString("f3");
            this.initper_balance = initper_balance;
            this.margin_ratio1 = margin_ratio1;
            this.margin_ratio2 = margin_ratio2;
            this.undrop_amount = undrop_amount;
            this.begin_date = begin_date;
            this.end_date = end_date;
            this.exe_begin_date = exe_begin_date;
            this.exe_end_date = exe_end_date;
            this.en_entrust_way = en_entrust_way;
            this.modify_date = modify_date;
            this.option_version = option_version;
            this.price_limit_kind = price_limit_kind;
            this.opt_fair_price = opt_fair_price;
            this.limit_high_amount = limit_high_amount;
            this.limit_low_amount = limit_low_amount;
            this.mkt_high_amount = mkt_high_amount;
            this.mkt_low_amount = mkt_low_amount;
            this.optcode_status = optcode_status;
            this.opt_open_status = opt_open_status;
            this.opt_final_status = opt_final_status;
            this.opt_updated_status = opt_updated_status;
            this.option_flag = option_flag;
            this.opt_open_restriction = opt_open_restriction;
            this.deliver_date = deliver_date;
            this.position_str = position_str;
            // Parameter RemainingDate fills remaining_days; the names differ though the value is
            // the same.
            this.remaining_days = RemainingDate;
        }
    }
}
