using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    #region FAST透传-查询行情列表数据返回
    /// <summary>
    /// Snapshot request for the listed products, returning the fields in field_grp at level
    /// hq_level.
    /// </summary>
    public class Req3001
    {
        /// <summary>
        /// 生成快照文件
        /// </summary>
        public byte hq_level;
        /// <summary>
        /// Products to return; created in the constructor.
        /// </summary>
        public List<Req3001_1> prod_grp;
        /// <summary>
        /// Fields to return. The base fields of Rsp3001_1 come back whatever is listed here.
        /// </summary>
        public List<Req3001_2> field_grp;

        /// <summary>
        /// Creates both lists, so neither starts null.
        /// </summary>
        public Req3001()
        {
            // Starts empty.
            prod_grp = new List<Req3001_1>();
            // Starts empty.
            field_grp = new List<Req3001_2>();
        }
    }
    /// <summary>
    /// One product key.
    /// </summary>
    public class Req3001_1
    {
        /// <summary>
        /// Product code.
        /// </summary>
        public string prod_code = "";
        /// <summary>
        /// 行情种类
        /// </summary>
        public string hq_type_code = "";
    }
    /// <summary>
    /// One requested field, given by id and by name.
    /// </summary>
    public class Req3001_2
    {
        /// <summary>
        /// Field id.
        /// </summary>
        public uint field_id;
        /// <summary>
        /// Field name.
        /// </summary>
        public string field_name = "";
    }
    /// <summary>
    /// Snapshot reply, with one entry per product.
    /// </summary>
    public class Rsp3001
    {
        /// <summary>
        /// 生成快照文件
        /// </summary>
        public byte hq_level;
        /// <summary>
        /// Product snapshots.
        /// </summary>
        public List<Rsp3001_1> prod_grp;
        /// <summary>
        /// Creates the list.
        /// </summary>
        public Rsp3001()
        {
            // Starts empty.
            prod_grp = new List<Rsp3001_1>();
        }
    }
    /// <summary>
    /// 行情数据
    /// </summary>
    public class Rsp3001_1
    {
        /// <summary>
        /// 行情下基础字段，与请求field_id 无关
        /// </summary>
        public uint data_timestamp;
        /// <summary>
        /// 交易时间，单位：分钟
        /// </summary>
        public uint trade_mins;
        /// <summary>
        /// 昨日收盘价，单位：分
        /// </summary>
        public long preclose_px;
        /// <summary>
        /// 今日开盘价，单位：分
        /// </summary>
        public long open_px;
        /// <summary>
        /// 最近价，单位：分
        /// </summary>
        public long last_px;
        /// <summary>
        /// 最高价，单位：分
        /// </summary>
        public long high_px;
        /// <summary>
        /// 最低价，单位：分
        /// </summary>
        public long low_px;
        /// <summary>
        /// 今日收盘价，单位：分
        /// </summary>
        public long close_px;
        /// <summary>
        /// 均价，单位：分
        /// </summary>
        public long avg_px;
        /// <summary>
        /// 加权平均价，单位：分
        /// </summary>
        public long wavg_px;
        /// <summary>
        /// 成交笔数
        /// </summary>
        public uint business_count;
        /// <summary>
        /// 成交总量
        /// </summary>
        public ulong business_amount;
        /// <summary>
        /// 成交总金额，单位：分
        /// </summary>
        public ulong business_balance;
        /// <summary>
        /// 成交总份数，深交所有效，0.01 份为单位
        /// </summary>
        public ulong business_balance_scale;
        /// <summary>
        /// 涨停限价，单位：分
        /// </summary>
        public long up_px;
        /// <summary>
        /// 跌停限价，单位：分
        /// </summary>
        public long down_px;
        /// <summary>
        /// 当前成交量
        /// </summary>
        public ulong current_amount;
        /// <summary>
        /// 内盘成交量
        /// </summary>
        public ulong business_amount_in;
        /// <summary>
        /// 外盘成交量
        /// </summary>
        public ulong business_amount_out;
        /// <summary>
        /// 委托买入总量
        /// </summary>
        public ulong tot_buy_amount;
        /// <summary>
        /// 委托卖出总量
        /// </summary>
        public ulong tot_sell_amount;
        /// <summary>
        /// 委买均价，单位：分
        /// </summary>
        public long wavg_bid_px;
        /// <summary>
        /// 委卖均价，单位：分
        /// </summary>
        public long wavg_offer_px;
        /// <summary>
        /// Bid levels, each holding its own queue of orders.
        /// </summary>
        public List<Rsp3001_2> bid_grp = new List<Rsp3001_2>();
        /// <summary>
        /// Ask levels, using separate types from the bids.
        /// </summary>
        public List<Rsp3001_4> offer_grp = new List<Rsp3001_4>();
        /// <summary>
        /// 委比，单位：万分之一
        /// </summary>
        public int entrust_rate;
        /// <summary>
        /// 委差，单位：分
        /// </summary>
        public long entrust_diff;
        /// <summary>
        /// 52 周最低价，单位：分
        /// </summary>
        public long w52_low_px;
        /// <summary>
        /// 52 周最高价，单位：分
        /// </summary>
        public long w52_high_px;
        /// <summary>
        /// 涨跌额，单位：分
        /// </summary>
        public long px_change;
        /// <summary>
        /// 振幅，单位：万分之一
        /// </summary>
        public int amplitude;
        /// <summary>
        /// 涨跌幅，单位：万分之一
        /// </summary>
        public int px_change_rate;
        /// <summary>
        /// IOPV 现价参考
        /// </summary>
        public long popc_px;
        /// <summary>
        /// 交易阶段，对应代码表交易阶段码项
        /// </summary>
        public int trade_section;
        /// <summary>
        /// 折合股本 上交所债券专用
        /// </summary>
        public ulong svol;
        /// <summary>
        /// 流通股本，单位：万股
        /// </summary>
        public long circulation_amount;
        /// <summary>
        /// 总股本，单位：万股
        /// </summary>
        public ulong total_shares;
        /// <summary>
        /// 总市值，单位：万元
        /// </summary>
        public long market_value;
        /// <summary>
        /// 流通市值，单位：万元
        /// </summary>
        public long circulation_value;
        /// <summary>
        /// 量比，单位：万分之一
        /// </summary>
        public int vol_ratio;
        /// <summary>
        /// 换手率，单位：万分之一
        /// </summary>
        public int turnover_ratio;
        /// <summary>
        /// 成交额，单位：元
        /// </summary>
        public long amount;
        /// <summary>
        /// 前收盘成交额
        /// </summary>
        public long prev_amount;
        /// <summary>
        /// 大单净流入
        /// </summary>
        public long amount_delta;
        /// <summary>
        /// 前结算价格，期货有效
        /// </summary>
        public long prev_settlement;
        /// <summary>
        /// 结算价格，期货有效
        /// </summary>
        public long settlement;
        /// <summary>
        /// 基金T-1日净值
        /// </summary>
        public long iopv;
        /// <summary>
        /// 债券回顾期价值
        /// </summary>
        public long debt_fund_value;
        /// <summary>
        /// 每股收益
        /// </summary>
        public int eps;
        /// <summary>
        /// 每股净资产
        /// </summary>
        public int bps;
        /// <summary>
        /// 动态市净率，单位：万分之一
        /// </summary>
        public int dyn_pb_rate;
        /// <summary>
        /// 市盈率，单位：万分之一
        /// </summary>
        public int pe_rate;
        /// <summary>
        /// 财务数据 季度
        /// </summary>
        public int fin_quarter;
        /// <summary>
        /// 财务数据 报表日期
        /// </summary>
        public int fin_end_date;
        /// <summary>
        /// 股票专用，每手对应股数以及前收价格的每份额对应的价值
        /// </summary>
        public int shares_per_hand;
        /// <summary>
        /// 股票上涨家数，市场聚合类有效
        /// </summary>
        public int rise_count;
        /// <summary>
        /// 股票下跌家数，市场聚合类有效
        /// </summary>
        public int fall_count;
        /// <summary>
        /// 产品数量
        /// </summary>
        public int member_count;
        /// <summary>
        /// 涨幅最大的5位股票
        /// </summary>
        public List<Rsp3001_6> rise_first_grp = new List<Rsp3001_6>();
        /// <summary>
        /// 跌幅最小的5支股票
        /// </summary>
        public List<Rsp3001_7> fall_first_grp = new List<Rsp3001_7>();
        /// <summary>
        /// 特别标记，帮助前端特殊目的设计
        /// </summary>
        public long special_marker;
        /// <summary>
        /// 权利行权日
        /// </summary>
        public uint exercise_date;
        /// <summary>
        /// 权利行权价
        /// </summary>
        public long exercise_price;
        /// <summary>
        /// 标准券数量
        /// </summary>
        public uint contract_unit;
        /// <summary>
        /// 开始交易日期
        /// </summary>
        public uint start_trade_date;
        /// <summary>
        /// 结束交易日期
        /// </summary>
        public uint end_trade_date;
        /// <summary>
        /// 到期日
        /// </summary>
        public uint expire_date;
        /// <summary>
        /// 该股票对应的状态标志
        /// </summary>
        public uint security_status_flag;
        /// <summary>
        /// 价位档距
        /// </summary>
        public int tick_size;
        /// <summary>
        /// 匹配价
        /// </summary>
        public int auction_price;
        /// <summary>
        /// 匹配量
        /// </summary>
        public long matched_qty;
        /// <summary>
        /// 最近5分钟涨幅
        /// </summary>
        public int min5_chgpct;
        /// <summary>
        /// 发行日期，非必输
        /// </summary>
        public int issue_date;
        /// <summary>
        /// 发行价格，非必输
        /// </summary>
        public long ipo_price;
        /// <summary>
        /// 标的证券代码
        /// </summary>
        public string underlying = "";
        /// <summary>
        /// 合约编码，期权有效
        /// </summary>
        public string contract_code = "";
        /// <summary>
        /// 欧式。 1 美式 2 百慕大式
        /// </summary>
        public string exercise_type = "";
        /// <summary>
        /// CALL 或者 PUT
        /// </summary>
        public string call_put = "";
        /// <summary>
        /// Pinyin abbreviations of the name.
        /// </summary>
        public List<Rsp3001_8> chi_spelling_grp = new List<Rsp3001_8>();
        /// <summary>
        /// gamma指标
        /// </summary>
        public long gamma_index;
        /// <summary>
        /// delta指标
        /// </summary>
        public long delta_index;
        /// <summary>
        /// 杠杆
        /// </summary>
        public long real_leverage;
        /// <summary>
        /// 权证理论价格
        /// </summary>
        public long option_price;
        /// <summary>
        /// 做市商数量，股转有效
        /// </summary>
        public uint neeq_maker_count;
        /// <summary>
        /// 做市商卖方数量
        /// </summary>
        public long total_offerqty;
        /// <summary>
        /// 做市商买方数量
        /// </summary>
        public long total_bidqty;
        /// <summary>
        /// 做市商卖方金额
        /// </summary>
        public long total_offer_turnover;
        /// <summary>
        /// 做市商买方金额
        /// </summary>
        public long total_bid_turnover;
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code = "";
        /// <summary>
        /// 产品名称
        /// </summary>
        public string prod_name = "";
        /// <summary>
        /// 行情类型
        /// </summary>
        public string hq_type_code = "";
        /// <summary>
        /// 所属行业
        /// </summary>
        public string industry_code = "";
        /// <summary>
        /// 金融产品交易流通币种
        /// </summary>
        public string money_type = "";
        /// <summary>
        /// 股票类证券所在的状态代码，具体定义见状态代码表
        /// </summary>
        public string trade_status = "";
        /// <summary>
        /// Trading phase code string.
        /// </summary>
        public string trading_phase_code = "";
        /// <summary>
        /// Creates every nested list, so a new snapshot never holds a null group.
        /// </summary>
        public Rsp3001_1()
        {
            // Replaces the list made by the field initializer with a new empty one.
            bid_grp = new List<Rsp3001_2>();
            // Starts empty.
            offer_grp = new List<Rsp3001_4>();
            // Starts empty.
            rise_first_grp = new List<Rsp3001_6>();
            // Starts empty.
            fall_first_grp = new List<Rsp3001_7>();
            // Starts empty.
            chi_spelling_grp = new List<Rsp3001_8>();
        }
    }
    /// <summary>
    /// One bid level. The order sizes in entrust_grp relate to total_entrust_amount.
    /// </summary>
    public class Rsp3001_2
    {
        /// <summary>
        /// Price in 分; for example, 1234 means 12.34.
        /// </summary>
        public long entrust_px;
        /// <summary>
        /// Level total, kept as ulong.
        /// </summary>
        public ulong total_entrust_amount;
        /// <summary>
        /// Number of orders at this level.
        /// </summary>
        public uint entrust_count;
        /// <summary>
        /// Per-order sizes at this level.
        /// </summary>
        public List<Rsp3001_3> entrust_grp = new List<Rsp3001_3>();
        /// <summary>
        /// Makes sure entrust_grp is non-null.
        /// </summary>
        public Rsp3001_2()
        {
            // Starts empty.
            entrust_grp = new List<Rsp3001_3>();
        }
    }
    /// <summary>
    /// One order size in a bid queue.
    /// </summary>
    public class Rsp3001_3
    {
        /// <summary>
        /// A single order size must fit in 32 bits.
        /// </summary>
        public uint entrust_amount;
    }
    /// <summary>
    /// One ask level, with the same layout as Rsp3001_2.
    /// </summary>
    public class Rsp3001_4
    {
        /// <summary>
        /// Price in 分.
        /// </summary>
        public long entrust_px;
        /// <summary>
        /// Level total, kept as ulong.
        /// </summary>
        public ulong total_entrust_amount;
        /// <summary>
        /// Number of orders at this level.
        /// </summary>
        public uint entrust_count;
        /// <summary>
        /// Per-order sizes at this level.
        /// </summary>
        public List<Rsp3001_5> entrust_grp = new List<Rsp3001_5>();
        /// <summary>
        /// Makes sure entrust_grp is non-null.
        /// </summary>
        public Rsp3001_4()
        {
            // Starts empty.
            entrust_grp = new List<Rsp3001_5>();
        }
    }
    /// <summary>
    /// One order size in an ask queue.
    /// </summary>
    public class Rsp3001_5
    {
        /// <summary>
        /// A single order size must fit in 32 bits.
        /// </summary>
        public uint entrust_amount;
    }
    /// <summary>
    /// Entry in the top-rising list.
    /// </summary>
    public class Rsp3001_6
    {
        /// <summary>
        /// List of the same type. It starts empty, so creating an entry creates no further entries.
        /// </summary>
        public List<Rsp3001_6> rise_first_grp = new List<Rsp3001_6>();
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code = "";
        /// <summary>
        /// 产品名称
        /// </summary>
        public string prod_name = "";
        /// <summary>
        /// 行情种类
        /// </summary>
        public string hq_type_code = "";
        /// <summary>
        /// Last price in 分.
        /// </summary>
        public long last_px;
        /// <summary>
        /// Change rate in 1/10000; for example, 125 is 1.25%.
        /// </summary>
        public int px_change_rate;
    }
    /// <summary>
    /// Entry in the top-falling list.
    /// </summary>
    public class Rsp3001_7
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code = "";
        /// <summary>
        /// 产品名称
        /// </summary>
        public string prod_name = "";
        /// <summary>
        /// 行情种类
        /// </summary>
        public string hq_type_code = "";
        /// <summary>
        /// Last price in 分.
        /// </summary>
        public long last_px;
        /// <summary>
        /// Change rate in 1/10000.
        /// </summary>
        public int px_change_rate;
    }
    /// <summary>
    /// Single pinyin abbreviation.
    /// </summary>
    public class Rsp3001_8
    {
        /// <summary>
        /// Defaults to empty.
        /// </summary>
        public string chi_spelling = "";
    }
    #endregion

    #region FAST透传-按照字段排序查询快照行情列表请结果包
    /// <summary>
    /// Product search within the listed types. maxvalue limits the number of rows.
    /// </summary>
    public class Req3002
    {
        /// <summary>
        /// Upper bound on the rows returned.
        /// </summary>
        public uint maxvalue;
        /// <summary>
        /// Code or prefix to search for.
        /// </summary>
        public string prod_code = "";
        /// <summary>
        /// Types to search within.
        /// </summary>
        public List<Req3002_1> type_grp;
        /// <summary>
        /// Creates the type list.
        /// </summary>
        public Req3002()
        {
            // Starts empty.
            type_grp = new List<Req3002_1>();
        }
    }
    /// <summary>
    /// One type to search within.
    /// </summary>
    public class Req3002_1
    {
        /// <summary>
        /// Market type code.
        /// </summary>
        public string hq_type_code = "";
    }
    /// <summary>
    /// Search reply.
    /// </summary>
    public class Rsp3002
    {
        /// <summary>
        /// Matching products.
        /// </summary>
        public List<Rsp3002_1> prod_grp;
        /// <summary>
        /// Creates the result list.
        /// </summary>
        public Rsp3002()
        {
            // Starts empty.
            prod_grp = new List<Rsp3002_1>();
        }
    }
    /// <summary>
    /// One matching product.
    /// </summary>
    public class Rsp3002_1
    {
        /// <summary>
        /// Product code.
        /// </summary>
        public string prod_code = "";
        /// <summary>
        /// Product name.
        /// </summary>
        public string prod_name = "";
        /// <summary>
        /// Market type.
        /// </summary>
        public string hq_type_code = "";
        /// <summary>
        /// Marker value echoed from the server.
        /// </summary>
        public long special_marker;
    }
    #endregion

    #region FAST透传-基础行情-按照代码表类型查询板块列表
    /// <summary>
    /// 按照代码表类型查询板块列表
    /// </summary>
    public class Req3003
    {
        /// <summary>
        /// 被查询的产品
        /// </summary>
        public List<Req3003_1> prod_grp;
        /// <summary>
        /// Creates the product list.
        /// </summary>
        public Req3003()
        {
            // Starts empty.
            prod_grp = new List<Req3003_1>();
        }
    }
    /// <summary>
    /// One query, paged by start_pos and data_count from date, in the direction given by
    /// search_direction.
    /// </summary>
    public class Req3003_1
    {
        /// <summary>
        /// Date the query starts from, as an integer.
        /// </summary>
        public uint date;
        /// <summary>
        /// Start position of the page.
        /// </summary>
        public uint start_pos;
        /// <summary>
        /// Search direction flag.
        /// </summary>
        public byte search_direction;
        /// <summary>
        /// Number of rows in the page.
        /// </summary>
        public uint data_count;
        /// <summary>
        /// Market type.
        /// </summary>
        public string hq_type_code = "";
        /// <summary>
        /// Product code.
        /// </summary>
        public string prod_code = "";
    }
    /// <summary>
    /// Sector list reply.
    /// </summary>
    public class Rsp3003
    {
        /// <summary>
        /// One entry per queried product.
        /// </summary>
        public List<Rsp3003_1> prod_grp;
        /// <summary>
        /// Creates the list.
        /// </summary>
        public Rsp3003()
        {
            // Starts empty.
            prod_grp = new List<Rsp3003_1>();
        }
    }
    #endregion
}
