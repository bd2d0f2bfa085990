namespace GALRONOR.DBAccess
{
    /// <summary>
    /// 期权合约数据表【合约实时行情】
    /// </summary>
    public class OptionInfo
    {

        /// <summary>
        /// 期权合约唯一编号(品种代码+交易所类型+期权代码)
        /// </summary>
        public string option_id { get; set; }

        /// <summary>
        /// 交易所品种代码
        /// </summary>
        public string category_code { get; set; }

        /// <summary>
        /// 品种名称
        /// </summary>
        public string category_name { get; set; }

        /// <summary>
        /// 交易所期权合约代码
        /// </summary>
        public string option_code { get; set; }

        /// <summary>
        /// 期权合约名称
        /// </summary>
        public string option_name { get; set; }

        /// <summary>
        /// 是否过期期权,0表示未过期，1表示过期
        /// </summary>
        public string is_deleted { get; set; }

        /// <summary>
        /// 交易所类型,4上期所5上海金交所6中金所7郑商所8大商所9上海能源交易中心
        /// </summary>
        public string exchange_type { get; set; }

        /// <summary>
        /// 期权类型,0认购 1认沽
        /// </summary>
        public string option_type { get; set; }

        /// <summary>
        /// 期权展期合约代码
        /// </summary>
        public string optcontract_id { get; set; }

        /// <summary>
        /// 交易品种和计价单位
        /// </summary>
        public string money_type { get; set; }

        /// <summary>
        /// 权利金最小变动价位
        /// </summary>
        public string opt_price_step { get; set; }

        /// <summary>
        /// 交易单位，每手乘数
        /// </summary>
        public string amount_per_hand { get; set; }

        /// <summary>
        /// 每手保证金
        /// 计算公式为： 认购:权利金×交易单位每手乘数认沽:执行价*交易单位每手乘数*保证金比例1+权利金*交易单位每手乘数
        /// </summary>
        public string store_unit { get; set; }

        /// <summary>
        /// 权利金报价单位
        /// </summary>
        public string report_unit { get; set; }

        /// <summary>
        /// 最小申报量
        /// </summary>
        public string open_unit { get; set; }

        /// <summary>
        /// 最大申报量
        /// </summary>
        public string drop_unit { get; set; }

        /// <summary>
        /// 行权方式0美式1欧式 目前港交所和创业板采用0美式，沪市和深市采用1欧式
        /// </summary>
        public string option_mode { get; set; }

        /// <summary>
        /// 结算方式 1现金 2:交收
        /// </summary>
        public string settle_mode { get; set; }

        /// <summary>
        /// 合约收盘价 前收盘价
        /// </summary>
        public string close_price { get; set; }

        /// <summary>
        /// 合约最新价
        /// </summary>
        public string opt_last_price { get; set; }

        /// <summary>
        /// 合约收盘价 运营实时系统传入
        /// </summary>
        public string opt_close_price { get; set; }

        /// <summary>
        /// 平仓价格 当日交易所结算价
        /// </summary>
        public string pre_square_price { get; set; }

        /// <summary>
        /// 涨停价
        /// </summary>
        public string opt_up_price { get; set; }

        /// <summary>
        /// 跌停价
        /// </summary>
        public string opt_down_price { get; set; }

        /// <summary>
        /// 期权的行权价
        /// </summary>
        public string exercise_price { get; set; }

        /// <summary>
        /// 单张委托最大手数
        /// </summary>
        public string initper_balance { get; set; }

        /// <summary>
        /// 交易保证金类型1 认购保证金类型
        /// </summary>
        public string margin_ratio1 { get; set; }

        /// <summary>
        /// 交易保证金类型2 认购认沽保证金类型
        /// </summary>
        public string margin_ratio2 { get; set; }

        /// <summary>
        /// 到期剩余合约交易费减免数 数据运营平台对此储存，交易系统未使用
        /// </summary>
        public string undrop_amount { get; set; }

        /// <summary>
        /// 期权合约首日上市日
        /// </summary>
        public string begin_date { get; set; }

        /// <summary>
        /// 期权最后交易日到期日
        /// </summary>
        public string end_date { get; set; }

        /// <summary>
        /// 首个行权日
        /// </summary>
        public string exe_begin_date { get; set; }

        /// <summary>
        /// 最后行权日
        /// </summary>
        public string exe_end_date { get; set; }

        /// <summary>
        /// 期权持仓限额英文简称
        /// </summary>
        public string en_entrust_way { get; set; }

        /// <summary>
        /// 修改日期
        /// </summary>
        public string modify_date { get; set; }

        /// <summary>
        /// 期权合约版本号
        /// </summary>
        public string option_version { get; set; }

        /// <summary>
        /// 行情价格保护 0不保护，1第一波动保护，2多波动保护免
        /// </summary>
        public string price_limit_kind { get; set; }

        /// <summary>
        /// 期权合约公允价
        /// </summary>
        public string opt_fair_price { get; set; }

        /// <summary>
        /// 期权限价买入最大手数
        /// </summary>
        public string limit_high_amount { get; set; }

        /// <summary>
        /// 期权限价卖出最大手数
        /// </summary>
        public string limit_low_amount { get; set; }

        /// <summary>
        /// 期权市价买入最大手数
        /// </summary>
        public string mkt_high_amount { get; set; }

        /// <summary>
        /// 期权市价卖出最大手数
        /// </summary>
        public string mkt_low_amount { get; set; }

        /// <summary>
        /// 期权合约状态 0竞价开市1集合竞价闭市2 持续交易开市 3交易结束
        /// </summary>
        public string optcode_status { get; set; }

        /// <summary>
        /// 系统开仓状态0禁止 1允许 无此字段进行特殊处理
        /// </summary>
        public string opt_open_status { get; set; }

        /// <summary>
        /// 系统平仓状态0禁止 1允许 无此字段进行特殊处理
        /// </summary>
        public string opt_final_status { get; set; }

        /// <summary>
        /// 系统挂单状态0禁止 1允许无此字段进行特殊处理
        /// </summary>
        public string opt_updated_status { get; set; }

        /// <summary>
        /// 期权是否全面账户0 否 1是
        /// </summary>
        public string option_flag { get; set; }

        /// <summary>
        /// 开仓限制0 禁止开仓 1 允许开仓 历史数据中此字段没用
        /// </summary>
        public string opt_open_restriction { get; set; }

        /// <summary>
        /// 到期交割日
        /// </summary>
        public string deliver_date { get; set; }

        /// <summary>
        /// 距到期日天数 刷新
        /// </summary>
        public string position_str { get; set; }

        /// <summary>
        /// 剩余交易交割日
        /// </summary>
        public string remaining_days { get; set; }

        /// <summary>
        /// 合约开盘价
        /// </summary>
        public string open_price { get; set; }

        /// <summary>
        /// 合约成交金额
        /// </summary>
        public string business_balance { get; set; }

        /// <summary>
        /// 合约最高价
        /// </summary>
        public string high_price { get; set; }

        /// <summary>
        /// 合约最低价
        /// </summary>
        public string low_price { get; set; }

        /// <summary>
        /// 最新价
        /// </summary>
        public string last_price { get; set; }

        /// <summary>
        /// 永续价
        /// </summary>
        public string last_tick_price { get; set; }

        /// <summary>
        /// 合约涨跌标志
        /// </summary>
        public string rise_and_fall_flag { get; set; }

        /// <summary>
        /// 合约涨跌值
        /// </summary>
        public string rise_and_fall_value { get; set; }

        /// <summary>
        /// 合约涨跌幅
        /// </summary>
        public string rise_and_fall_range { get; set; }

        /// <summary>
        /// 合约成交数量
        /// </summary>
        public string business_amount { get; set; }

        /// <summary>
        /// 买一价格
        /// </summary>
        public string buy_price1 { get; set; }

        /// <summary>
        /// 买二价格
        /// </summary>
        public string buy_price2 { get; set; }

        /// <summary>
        /// 买三价格
        /// </summary>
        public string buy_price3 { get; set; }

        /// <summary>
        /// 买四价格
        /// </summary>
        public string buy_price4 { get; set; }

        /// <summary>
        /// 买五价格
        /// </summary>
        public string buy_price5 { get; set; }

        /// <summary>
        /// 买六价格
        /// </summary>
        public string buy_price6 { get; set; }

        /// <summary>
        /// 买七价格
        /// </summary>
        public string buy_price7 { get; set; }

        /// <summary>
        /// 买八价格
        /// </summary>
        public string buy_price8 { get; set; }

        /// <summary>
        /// 买九价格
        /// </summary>
        public string buy_price9 { get; set; }

        /// <summary>
        /// 买十价格
        /// </summary>
        public string buy_price10 { get; set; }

        /// <summary>
        /// 卖一价格
        /// </summary>
        public string sale_price1 { get; set; }

        /// <summary>
        /// 卖二价格
        /// </summary>
        public string sale_price2 { get; set; }

        /// <summary>
        /// 卖三价格
        /// </summary>
        public string sale_price3 { get; set; }

        /// <summary>
        /// 卖四价格
        /// </summary>
        public string sale_price4 { get; set; }

        /// <summary>
        /// 卖五价格
        /// </summary>
        public string sale_price5 { get; set; }

        /// <summary>
        /// 卖六价格
        /// </summary>
        public string sale_price6 { get; set; }

        /// <summary>
        /// 卖七价格
        /// </summary>
        public string sale_price7 { get; set; }

        /// <summary>
        /// 卖八价格
        /// </summary>
        public string sale_price8 { get; set; }

        /// <summary>
        /// 卖九价格
        /// </summary>
        public string sale_price9 { get; set; }

        /// <summary>
        /// 卖十价格
        /// </summary>
        public string sale_price10 { get; set; }

        /// <summary>
        /// 买一量
        /// </summary>
        public string buy_amount1 { get; set; }

        /// <summary>
        /// 买二量
        /// </summary>
        public string buy_amount2 { get; set; }

        /// <summary>
        /// 买三量
        /// </summary>
        public string buy_amount3 { get; set; }

        /// <summary>
        /// 买四量
        /// </summary>
        public string buy_amount4 { get; set; }

        /// <summary>
        /// 买五量
        /// </summary>
        public string buy_amount5 { get; set; }

        /// <summary>
        /// 买六量
        /// </summary>
        public string buy_amount6 { get; set; }

        /// <summary>
        /// 买七量
        /// </summary>
        public string buy_amount7 { get; set; }

        /// <summary>
        /// 买八量
        /// </summary>
        public string buy_amount8 { get; set; }

        /// <summary>
        /// 买九量
        /// </summary>
        public string buy_amount9 { get; set; }

        /// <summary>
        /// 买十量
        /// </summary>
        public string buy_amount10 { get; set; }

        /// <summary>
        /// 卖一量
        /// </summary>
        public string sale_amount1 { get; set; }

        /// <summary>
        /// 卖二量
        /// </summary>
        public string sale_amount2 { get; set; }

        /// <summary>
        /// 卖三量
        /// </summary>
        public string sale_amount3 { get; set; }

        /// <summary>
        /// 卖四量
        /// </summary>
        public string sale_amount4 { get; set; }

        /// <summary>
        /// 卖五量
        /// </summary>
        public string sale_amount5 { get; set; }

        /// <summary>
        /// 卖六量
        /// </summary>
        public string sale_amount6 { get; set; }

        /// <summary>
        /// 卖七量
        /// </summary>
        public string sale_amount7 { get; set; }

        /// <summary>
        /// 卖八量
        /// </summary>
        public string sale_amount8 { get; set; }

        /// <summary>
        /// 卖九量
        /// </summary>
        public string sale_amount9 { get; set; }

        /// <summary>
        /// 卖十量
        /// </summary>
        public string sale_amount10 { get; set; }

        /// <summary>
        /// 交易所指数
        /// </summary>
        public string exchange_index { get; set; }

        /// <summary>
        /// 交易所收盘指数
        /// </summary>
        public string close_exchange_index { get; set; }

        /// <summary>
        /// 结算价
        /// </summary>
        public string square_price { get; set; }

        /// <summary>
        /// 拍卖价格
        /// </summary>
        public string auction_price { get; set; }

        /// <summary>
        /// 拍卖量
        /// </summary>
        public string auction_amount { get; set; }

        /// <summary>
        /// 期权合约状态最新情况（0连续 1集中竞价 2 闭市）
        /// </summary>
        public string optexch_status { get; set; }

        /// <summary>
        /// 行情中间件推送日期格式（YYYYYMMDD）
        /// </summary>
        public string time_stamp { get; set; }


        #region 计算得出

        /// <summary>
        /// 期权价格（永续价）
        /// </summary>
        public double OptionPrice { get; set; }


        /// <summary>
        /// 杠杆数
        /// </summary>
        public double Lever { get; set; }

        /// <summary>
        /// 真实杠杆
        /// </summary>
        public double TrueLever { get; set; }

        /// <summary>
        /// 溢价
        /// </summary>
        public double OverflowPrice { get; set; }

        /// <summary>
        /// 内涵价值
        /// </summary>
        public double InwardValue { get; set; }

        /// <summary>
        /// 时间价值
        /// </summary>
        public double TimeValue { get; set; }

        /// <summary>
        /// Holds a price range for display as text, unlike the other figures in this region, which
        /// are doubles. Each of these calculated members is computed in code after loading, not
        /// read from the option table, so a query result leaves it empty until the calculation
        /// runs. Callers that parse it as a number must handle null or an empty string, which is
        /// what a contract has before its first quote or calculation pass. If the type is changed
        /// to double, every place that formats or assigns it as text has to change with it. Keep
        /// the unit and precision consistent with the other percentage figures, such as
        /// rise_and_fall_range, so that columns sorted or compared side by side agree. Like the
        /// other calculated members, it depends on the string quote fields above being parsed
        /// first, so a failed parse of high_price, low_price or close_price leaves this value stale
        /// or unset rather than raising an error here.
        /// </summary>
        public string Amplitude { get; set; }

        /// <summary>
        /// 保证金
        /// </summary>
        public double OptionMargin { get; set; }

        #endregion

    }
}
