/*
 * Declares field-only message classes for a market-data protocol, paired by message number as
 * ReqNNNN requests and RspNNNN responses. Repeated groups are separate classes numbered _1, _2 and
 * so on, held in List fields of their parent, so a message forms a tree such as Rsp8001, then
 * Rsp8001_1 rows, then Rsp8001_2 price levels, then Rsp8001_3 quantities. Most groups name a
 * product by the pair prod_code and hq_type_code, and subscription replies repeat that pair with
 * an error_no per item. The only code is initializers and constructors that start every list empty
 * and most strings as "".
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    #region 行情列表数据返回
    //股票列表
    public class Req8001
    {
        /// <summary>
        /// 排序的字段类型
        /// </summary>
        public uint sort_field_id;
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code = "";
        /// <summary>
        /// 行情种类
        /// </summary>
        public string hq_type_code = "";
        /// <summary>
        /// Long marker that recurs in Rsp8001, Rsp8001_1 and Rsp2003_1, each time with the same
        /// name and type.
        /// </summary>
        public long special_marker;
        /// <summary>
        /// 排序开始位置
        /// </summary>
        public uint start_pos;
        /// <summary>
        /// 需要排序的字段排序个数
        /// </summary>
        public uint data_count;
        /// <summary>
        /// 0  正序	1 倒序
        /// </summary>
        public byte sort_type;
        /// <summary>
        /// Text form of the sort key, beside the numeric sort_field_id; it starts as "" rather than
        /// null, so an unset name is still a usable string.
        /// </summary>
        public string sort_field_name = "";
        /// <summary>
        /// Fields asked for, one Req8001_1 id/name pair each; the list starts empty, so a new
        /// request names no fields until items are added.
        /// </summary>
        public List<Req8001_1> field_grp = new List<Req8001_1>();
    }
    /// <summary>
    /// 需要显示的字段列表
    /// </summary>
    public class Req8001_1
    {
        /// <summary>
        /// Numeric half of the id/name pair, the same pairing the outer request uses for
        /// sort_field_id and sort_field_name.
        /// </summary>
        public uint field_id;
        /// <summary>
        /// 字段名称
        /// </summary>
        public string field_name = "";
    }
    /// <summary>
    /// Reply to Req8001 that echoes the request's sort id, name, start position, count, direction,
    /// product and type fields, and adds all_data_flag and the rows in sort_prod_grp. Paging state
    /// therefore comes back in the reply: start_pos and all_data_flag are both here beside the
    /// rows.
    /// </summary>
    public class Rsp8001
    {
        /// <summary>
        /// 排序的字段类型
        /// </summary>
        public uint sort_field_id;
        /// <summary>
        /// Echo of the request's special_marker, with the same long type.
        /// </summary>
        public long special_marker;
        /// <summary>
        /// 排序开始位置
        /// </summary>
        public uint start_pos;
        /// <summary>
        /// 后续是否还有数据 1 是 0 否
        /// </summary>
        public byte all_data_flag;
        /// <summary>
        /// 需要排序的总字段排序个数
        /// </summary>
        public uint data_count;
        /// <summary>
        /// 0  正序	1 倒序
        /// </summary>
        public byte sort_type;
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code = "";
        /// <summary>
        /// 行情种类
        /// </summary>
        public string hq_type_code = "";
        /// <summary>
        /// Echo of the request's sort_field_name; it defaults to "" like the other strings in this
        /// class.
        /// </summary>
        public string sort_field_name = "";
        /// <summary>
        /// One Rsp8001_1 per product in this page of the sorted list; a reply with no rows leaves
        /// it as an empty list, not null.
        /// </summary>
        public List<Rsp8001_1> sort_prod_grp = new List<Rsp8001_1>();
    }
    /// <summary>
    /// 股票行情数据
    /// </summary>
    public class Rsp8001_1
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
        /// Industry, currency and status are kept as text codes; each starts as "", so an unfilled
        /// code reads as an empty string.
        /// </summary>
        public string industry_code = "";
        public string money_type = "";
        public string trade_status = "";
        /// <summary>
        /// 交易时间整形 HHMMSS
        /// </summary>
        public uint data_timestamp;
        /// <summary>
        /// 交易分钟数
        /// </summary>
        public uint trade_mins;
        /// <summary>
        /// 昨收价
        /// </summary>
        public long preclose_px;
        /// <summary>
        /// 今开价
        /// </summary>
        public long open_px;
        /// <summary>
        /// 现价
        /// </summary>
        public long last_px;
        /// <summary>
        /// 最高价
        /// </summary>
        public long high_px;
        /// <summary>
        /// 最低价
        /// </summary>
        public long low_px;
        /// <summary>
        /// 收盘价
        /// </summary>
        public long close_px;
        /// <summary>
        /// 均价
        /// </summary>
        public long avg_px;
        /// <summary>
        /// 加权平均价
        /// </summary>
        public long wavg_px;
        /// <summary>
        /// 成交笔数
        /// </summary>
        public uint business_count;
        /// <summary>
        /// 成交量
        /// </summary>
        public ulong business_amount;
        /// <summary>
        /// 成交金额
        /// </summary>
        public ulong business_balance;
        /// <summary>
        /// 成交份数，深交所债券专用
        /// </summary>
        public ulong business_balance_scale;
        /// <summary>
        /// 涨停价
        /// </summary>
        public long up_px;
        /// <summary>
        /// 跌停价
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
        /// 总买入量
        /// </summary>
        public ulong tot_buy_amount;
        /// <summary>
        /// 总卖出量
        /// </summary>
        public ulong tot_sell_amount;
        /// <summary>
        /// 委买均价
        /// </summary>
        public long wavg_bid_px;
        /// <summary>
        /// 委卖均价
        /// </summary>
        public long wavg_offer_px;
        /// <summary>
        /// Bid side of the book, one Rsp8001_2 per price level, each with its own nested list of
        /// per-order quantities.
        /// </summary>
        public List<Rsp8001_2> bid_grp = new List<Rsp8001_2>();
        /// <summary>
        /// Offer side, shaped like bid_grp but typed as Rsp8001_4 with Rsp8001_5 children, so a
        /// level object can't be moved between the two lists without copying its fields.
        /// </summary>
        public List<Rsp8001_4> offer_grp = new List<Rsp8001_4>();
        /// <summary>
        /// 委比
        /// </summary>
        public int entrust_rate;
        /// <summary>
        /// Held as a long while entrust_rate beside it is an int.
        /// </summary>
        public long entrust_diff;
        /// <summary>
        /// 52周最低价
        /// </summary>
        public long w52_low_px;
        /// <summary>
        /// 52周最高价
        /// </summary>
        public long w52_high_px;
        /// <summary>
        /// 涨跌价
        /// </summary>
        public long px_change;
        /// <summary>
        /// 振幅
        /// </summary>
        public int amplitude;
        /// <summary>
        /// 涨幅
        /// </summary>
        public int px_change_rate;
        /// <summary>
        /// IOPV 现价参考
        /// </summary>
        public long popc_px;
        /// <summary>
        /// 当前交易时段
        /// </summary>
        public int trade_section;
        /// <summary>
        /// 折合股本 上交所债券专用
        /// </summary>
        public ulong svol;
        /// <summary>
        /// 流通股本
        /// </summary>
        public long circulation_amount;
        /// <summary>
        /// 总股本
        /// </summary>
        public ulong total_shares;
        /// <summary>
        /// 总市值
        /// </summary>
        public long market_value;
        /// <summary>
        /// 流通值
        /// </summary>
        public long circulation_value;
        /// <summary>
        /// 量比
        /// </summary>
        public int vol_ratio;
        /// <summary>
        /// 换手率
        /// </summary>
        public int turnover_ratio;
        /// <summary>
        /// 成交额
        /// </summary>
        public long amount;
        /// <summary>
        /// 前收盘成交额
        /// </summary>
        public long prev_amount;
        /// <summary>
        /// 盘口净额
        /// </summary>
        public long amount_delta;
        /// <summary>
        /// 昨结算价
        /// </summary>
        public long prev_settlement;
        /// <summary>
        /// 上交所债券结算价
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
        /// 市净率
        /// </summary>
        public int dyn_pb_rate;
        /// <summary>
        /// 市盈率
        /// </summary>
        public int pe_rate;
        /// <summary>
        /// 季度
        /// </summary>
        public int fin_quarter;
        /// <summary>
        /// 截至时间 报表日期
        /// </summary>
        public int fin_end_date;
        /// <summary>
        /// 每手股数
        /// </summary>
        public int shares_per_hand;
        /// <summary>
        /// 股票上涨成员个数
        /// </summary>
        public int rise_count;
        /// <summary>
        /// 股票下跌成员个数
        /// </summary>
        public int fall_count;
        /// <summary>
        /// 股票总成员个数
        /// </summary>
        public int member_count;
        /// <summary>
        /// Leading rising products, each an Rsp8001_6 with code, name, type, last price and change
        /// rate.
        /// </summary>
        public List<Rsp8001_6> rise_first_grp = new List<Rsp8001_6>();
        /// <summary>
        /// Same five fields as rise_first_grp but in the separate Rsp8001_7 type, so items are not
        /// interchangeable between the two lists.
        /// </summary>
        public List<Rsp8001_7> fall_first_grp = new List<Rsp8001_7>();
        /// <summary>
        /// Same long marker as on Rsp8001 and Req8001, here per product row.
        /// </summary>
        public long special_marker;
        /// <summary>
        /// Unsigned like start_trade_date, end_trade_date and expire_date, whose comments give a
        /// yyyymmdd form; nothing here checks that form.
        /// </summary>
        public uint exercise_date;
        /// <summary>
        /// 权利行价格
        /// </summary>
        public long exercise_price;
        /// <summary>
        /// 标准券数量
        /// </summary>
        public uint contract_unit;
        /// <summary>
        /// 开始交易日期yyyymmdd
        /// </summary>
        public uint start_trade_date;
        /// <summary>
        /// 结束交易日期yyyymmdd
        /// </summary>
        public uint end_trade_date;
        /// <summary>
        /// 到期日yyyymmdd
        /// </summary>
        public uint expire_date;
        /// <summary>
        /// 证券状态标志
        /// </summary>
        public uint security_status_flag;
        /// <summary>
        /// 价格档距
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
        /// 发行日期
        /// </summary>
        public int issue_date;
        /// <summary>
        /// 发行价格
        /// </summary>
        public long ipo_price;
        /// <summary>
        /// 标的证券代码
        /// </summary>
        public string underlying = "";
        /// <summary>
        /// Contract code as a string, defaulting to "" like underlying above it.
        /// </summary>
        public string contract_code = "";
        /// <summary>
        /// 欧式。 1 美式 2 百慕大式
        /// </summary>
        public string exercise_type = "";
        /// <summary>
        /// 看涨 认沽
        /// </summary>
        public string call_put = "";
        /// <summary>
        /// Zero or more spellings per product, each an Rsp8001_8 holding a single string.
        /// </summary>
        public List<Rsp8001_8> chi_spelling_grp = new List<Rsp8001_8>();
        /// <summary>
        /// Gamma, delta, leverage and option price are bare long values; this class gives them no
        /// scale or unit.
        /// </summary>
        public long gamma_index;
        public long delta_index;
        public long real_leverage;
        public long option_price;
        /// <summary>
        /// Unsigned count, unlike the signed long quantities and turnovers after it.
        /// </summary>
        public uint neeq_maker_count;
        /// <summary>
        /// Offer and bid quantities and turnovers are signed longs, while the book totals in
        /// Rsp8001_2 and Rsp8001_4 are ulong.
        /// </summary>
        public long total_offerqty;
        public long total_bidqty;
        public long total_offer_turnover;
        public long total_bid_turnover;
        /// <summary>
        /// Text phase code kept apart from the int trade_section field earlier in this class.
        /// </summary>
        public string trading_phase_code = "";
    }
    /// <summary>
    /// One bid price level with its price, total quantity, order count and per-order quantities.
    /// Nothing here ties total_entrust_amount to the sum of entrust_grp, or entrust_count to the
    /// number of entries in it.
    /// </summary>
    public class Rsp8001_2
    {
        /// <summary>
        /// Signed long price, the same type as last_px on the row.
        /// </summary>
        public long entrust_px;
        /// <summary>
        /// ulong total, wider than each uint quantity in entrust_grp.
        /// </summary>
        public ulong total_entrust_amount;
        /// <summary>
        /// Count held as a uint, kept apart from the length of entrust_grp.
        /// </summary>
        public uint entrust_count;
        /// <summary>
        /// Per-order quantities at this price; the list starts empty.
        /// </summary>
        public List<Rsp8001_3> entrust_grp = new List<Rsp8001_3>();
    }
    /// <summary>
    /// Holds a single per-order quantity as a uint.
    /// </summary>
    public class Rsp8001_3
    {
        public uint entrust_amount;
    }
    /// <summary>
    /// Offer-side level with the same fields as Rsp8001_2 but a separate type, so its children are
    /// Rsp8001_5 rather than Rsp8001_3.
    /// </summary>
    public class Rsp8001_4
    {
        /// <summary>
        /// Price of this offer level as a signed long.
        /// </summary>
        public long entrust_px;
        /// <summary>
        /// ulong total for the level, wider than each child quantity.
        /// </summary>
        public ulong total_entrust_amount;
        /// <summary>
        /// Order count held separately from the length of entrust_grp.
        /// </summary>
        public uint entrust_count;
        /// <summary>
        /// Per-order quantities at this offer price; the list starts empty.
        /// </summary>
        public List<Rsp8001_5> entrust_grp = new List<Rsp8001_5>();
    }
    /// <summary>
    /// Single uint quantity, the same as Rsp8001_3.
    /// </summary>
    public class Rsp8001_5
    {
        public uint entrust_amount;
    }
    /// <summary>
    /// Short product row used in rise_first_grp, with just enough fields to list a product by name,
    /// price and change.
    /// </summary>
    public class Rsp8001_6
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
        /// Same types as last_px and px_change_rate on Rsp8001_1, so values can be copied across
        /// without conversion.
        /// </summary>
        public long last_px;
        public int px_change_rate;
    }
    /// <summary>
    /// Falling-side twin of Rsp8001_6 with the same fields.
    /// </summary>
    public class Rsp8001_7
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
        /// Same types as the matching fields on Rsp8001_6.
        /// </summary>
        public long last_px;
        public int px_change_rate;
    }
    /// <summary>
    /// Wraps one spelling string so that a product can carry several in a list.
    /// </summary>
    public class Rsp8001_8
    {
        public string chi_spelling = "";
    }
    #endregion

    #region 查询系统产品类型列表
    /// <summary>
    /// Product-list query keyed by one product code and type, both "" by default.
    /// </summary>
    public class Req8002
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code = "";
        /// <summary>
        /// 行情种类
        /// </summary>
        public string hq_type_code = "";
    }
    /// <summary>
    /// Reply carrying the queried code and type together with the matching products.
    /// </summary>
    public class Rsp8002
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code = "";
        /// <summary>
        /// 行情种类
        /// </summary>
        public string hq_type_code = "";
        /// <summary>
        /// Set in the constructor rather than inline; either way a new reply starts with an empty
        /// list.
        /// </summary>
        public List<Rsp8002_1> prod_grp;
        /// <summary>
        /// Creates the empty product list, so callers can add items straight away.
        /// </summary>
        public Rsp8002()
        {
            // Without this line prod_grp would be null on a new instance.
            prod_grp = new List<Rsp8002_1>();
        }
    }
    /// <summary>
    /// One product entry with its code, name and type.
    /// </summary>
    public class Rsp8002_1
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
    }
    #endregion

    #region "7001 订阅-取消订阅股票行情"
    /// <summary>
    /// Subscribe or unsubscribe request. The value 7001 or 7002 goes in SubKind as a ushort, which
    /// holds up to 65535, so both codes fit.
    /// </summary>
    public class Req7001
    {

        /// <summary>
        /// “7001”表示订阅快照行情，“7002”表示取消订阅快照行情
        /// </summary>
        public ushort SubKind;
        /// <summary>
        /// 订阅是否需要更新数据库
        /// </summary>
        public int MaintainReturnValue;
        /// <summary>
        /// Products the request applies to; it starts empty, so a request sent unfilled names no
        /// products.
        /// </summary>
        public List<Req7001_1> prod_grp = new List<Req7001_1>();
    }
    /// <summary>
    /// Code and type pair naming one product.
    /// </summary>
    public class Req7001_1
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code = "";
        /// <summary>
        /// 行情种类
        /// </summary>
        public string hq_type_code = "";
    }
    #endregion

    #region 4001_5001	按行情级别（level）订阅（取消订阅）
    /// <summary>
    /// Subscription by level; hq_level is a byte, so it ranges from 0 to 255.
    /// </summary>
    public class Req4001
    {
        /// <summary>
        /// 订阅的行情级别
        /// </summary>
        public byte hq_level;
        /// <summary>
        /// Assigned in the constructor below instead of inline.
        /// </summary>
        public List<Req4001_1> prod_grp;
        /// <summary>
        /// 订阅子类型
        /// </summary>
        public uint sub_type;
        /// <summary>
        /// Only prepares the empty product list; hq_level and sub_type keep their default of 0.
        /// </summary>
        public Req4001()
        {
            // Leaves prod_grp empty rather than null.
            prod_grp = new List<Req4001_1>();
        }
    }
    /// <summary>
    /// Declares hq_type_code before prod_code, the reverse of Req7001_1, though it holds the same
    /// two strings.
    /// </summary>
    public class Req4001_1
    {
        /// <summary>
        /// 行情种类
        /// </summary>
        public string hq_type_code = "";
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code = "";
    }
    /// <summary>
    /// Reply that echoes hq_level and sub_type and gives one result per product in prod_grp.
    /// </summary>
    public class Rsp4001
    {
        /// <summary>
        /// 订阅的行情级别
        /// </summary>
        public byte hq_level;
        /// <summary>
        /// One Rsp4001_1 per product, each with its own error_no, so a single reply can report
        /// results for each product apart.
        /// </summary>
        public List<Rsp4001_1> prod_grp;
        /// <summary>
        /// 订阅子类型
        /// </summary>
        public uint sub_type;
        /// <summary>
        /// Creates the empty result list.
        /// </summary>
        public Rsp4001()
        {
            // Leaves prod_grp empty rather than null on a new reply.
            prod_grp = new List<Rsp4001_1>();
        }
    }
    public class Rsp4001_1
    {
        /// <summary>
        /// Status for this one product; its meaning is carried as a number, with no codes defined
        /// here.
        /// </summary>
        public uint error_no;
        /// <summary>
        /// 行情种类
        /// </summary>
        public string hq_type_code = "";
        /// <summary>
        /// 产品代码
        /// </summary>
        public string prod_code = "";
    }
    #endregion

    #region 4002-5002	基于产品快照的聚合的订阅/取消订阅
    /// <summary>
    /// Same shape as Req4001 without hq_level: a product list plus sub_type.
    /// </summary>
    public class Req4002
    {
        /// <summary>
        /// Products to subscribe, which start as an empty list.
        /// </summary>
        public List<Req4002_1> prod_grp;
        /// <summary>
        /// Unsigned subtype; its default of 0 applies until it is set.
        /// </summary>
        public uint sub_type;
        /// <summary>
        /// Makes the empty product list.
        /// </summary>
        public Req4002()
        {
            // Leaves prod_grp empty rather than null.
            prod_grp = new List<Req4002_1>();
        }
    }
    /// <summary>
    /// Code and type for one product.
    /// </summary>
    public class Req4002_1
    {
        /// <summary>
        /// Both strings start as "".
        /// </summary>
        public string hq_type_code = "";
        public string prod_code = "";
    }
    /// <summary>
    /// Reply shaped like Rsp4001 without hq_level.
    /// </summary>
    public class Rsp4002
    {
        /// <summary>
        /// Per-product results.
        /// </summary>
        public List<Rsp4002_1> prod_grp;
        /// <summary>
        /// Echo of the request's subtype.
        /// </summary>
        public uint sub_type;
        /// <summary>
        /// Makes the empty result list.
        /// </summary>
        public Rsp4002()
        {
            // Leaves prod_grp empty rather than null.
            prod_grp = new List<Rsp4002_1>();
        }
    }
    /// <summary>
    /// One product's result.
    /// </summary>
    public class Rsp4002_1
    {
        /// <summary>
        /// Per-product status, as in Rsp4001_1.
        /// </summary>
        public uint error_no;
        /// <summary>
        /// Code and type that this status belongs to.
        /// </summary>
        public string hq_type_code = "";
        public string prod_code = "";
    }
    #endregion

    #region 4003-5003	订阅/取消订阅历史分笔成交
    /// <summary>
    /// Same fields as Req4002, kept as its own type under this message number.
    /// </summary>
    public class Req4003
    {
        /// <summary>
        /// Products to subscribe, which start as an empty list.
        /// </summary>
        public List<Req4003_1> prod_grp;
        public uint sub_type;
        /// <summary>
        /// Makes the empty product list.
        /// </summary>
        public Req4003()
        {
            prod_grp = new List<Req4003_1>();
        }
    }
    /// <summary>
    /// Code and type for one product.
    /// </summary>
    public class Req4003_1
    {
        public string hq_type_code = "";
        public string prod_code = "";
    }
    /// <summary>
    /// Reply with the same shape as Rsp4002.
    /// </summary>
    public class Rsp4003
    {
        /// <summary>
        /// Per-product results.
        /// </summary>
        public List<Rsp4003_1> prod_grp;
        public uint sub_type;
        /// <summary>
        /// Makes the empty result list.
        /// </summary>
        public Rsp4003()
        {
            prod_grp = new List<Rsp4003_1>();
        }
    }
    /// <summary>
    /// One product's result with its own error_no.
    /// </summary>
    public class Rsp4003_1
    {
        public uint error_no;
        public string hq_type_code = "";
        public string prod_code = "";
    }
    #endregion

    #region 4004-5004	订阅/取消订阅历史成交
    /// <summary>
    /// Same fields as Req4002 and Req4003 under its own message number.
    /// </summary>
    public class Req4004
    {
        /// <summary>
        /// Starts empty.
        /// </summary>
        public List<Req4004_1> prod_grp;
        public uint sub_type;
        /// <summary>
        /// Makes the empty product list.
        /// </summary>
        public Req4004()
        {
            prod_grp = new List<Req4004_1>();
        }
    }
    /// <summary>
    /// Code and type pair.
    /// </summary>
    public class Req4004_1
    {
        public string hq_type_code = "";
        public string prod_code = "";
    }
    /// <summary>
    /// Reply with the same shape as Rsp4002.
    /// </summary>
    public class Rsp4004
    {
        public List<Rsp4004_1> prod_grp;
        public uint sub_type;
        /// <summary>
        /// Makes the empty result list.
        /// </summary>
        public Rsp4004()
        {
            prod_grp = new List<Rsp4004_1>();
        }
    }
    /// <summary>
    /// Per-product result.
    /// </summary>
    public class Rsp4004_1
    {
        public uint error_no;
        public string hq_type_code = "";
        public string prod_code = "";
    }
    #endregion

    #region 4005-5005	订阅/取消订阅大单
    /// <summary>
    /// Same fields as Req4002 through Req4004 under its own message number.
    /// </summary>
    public class Req4005
    {
        /// <summary>
        /// Starts empty.
        /// </summary>
        public List<Req4005_1> prod_grp;
        public uint sub_type;
        /// <summary>
        /// Makes the empty product list.
        /// </summary>
        public Req4005()
        {
            prod_grp = new List<Req4005_1>();
        }
    }
    /// <summary>
    /// Code and type pair.
    /// </summary>
    public class Req4005_1
    {
        public string hq_type_code = "";
        public string prod_code = "";
    }
    /// <summary>
    /// Reply with the same shape as Rsp4002.
    /// </summary>
    public class Rsp4005
    {
        public List<Rsp4005_1> prod_grp;
        public uint sub_type;
        /// <summary>
        /// Makes the empty result list.
        /// </summary>
        public Rsp4005()
        {
            prod_grp = new List<Rsp4005_1>();
        }
    }
    /// <summary>
    /// Per-product result.
    /// </summary>
    public class Rsp4005_1
    {
        public uint error_no;
        public string hq_type_code = "";
        public string prod_code = "";
    }
    #endregion

    #region 基础系统资料下载	按照整个文件进行下载

    /// <summary>
    /// 基础资料文件拉取
    /// </summary>
    public class Req2001
    {
        /// <summary>
        /// 基础的文件
        /// </summary>
        public uint hq_file_type;
        /// <summary>
        /// 以结果字段中的 FILE_OFFSET+FILE_LENGTH 为新的 FILE_OFFSET 请求时 以FILE_OFFSET为起始的块的长度不超过 1MB
        /// </summary>
        public uint crc;
        /// <summary>
        /// 文件偏移起始位置
        /// </summary>
        public ulong file_offset;
        /// <summary>
        /// 请求的文件长度
        /// </summary>
        public uint file_length;
        /// <summary>
        /// 行情文件的名称
        /// </summary>
        public string hq_file_name = "";
    }
    /// <summary>
    /// Reply to a chunked file pull. Following the field comments: the first request sends
    /// file_offset 0, and a reply with file_length 1048576 leads to a next request at 0 + 1048576 =
    /// 1048576; this repeats until file_length comes back 0. The offset is a ulong while each chunk
    /// length is a uint, so the running offset can pass 4 GB without overflow.
    /// </summary>
    public class Rsp2001
    {
        /// <summary>
        /// 只要错误号和文件的长度等于0 （或者是 CRC 字段与请求相同时）就表示已经获取了最新的资料内容；此时返回除ERROR_NO、HQ_FILE_TYPE、FILE_LENGHT、CRC外的所有字段置空
        /// </summary>
        public uint error_no;
        /// <summary>
        /// 基础的文件
        /// </summary>
        public uint hq_file_type;
        /// <summary>
        /// 返回这一次请求返回字节内容的总的字节数  如果不为0 那么以FILE_OFFSET + FILE_LENGTH 为新的FILE_OFFSET 请求直到获取文件的全部内容为止
        /// </summary>
        public uint file_length;
        /// <summary>
        /// 和请求中入参的FILE_OFFSET 相同
        /// </summary>
        public ulong file_offset;
        /// <summary>
        /// Compared with the request's crc, which the error_no comment uses to decide whether the
        /// content is already up to date.
        /// </summary>
        public uint crc;
        /// <summary>
        /// 行情文件的名称
        /// </summary>
        public string hq_file_name = "";
        /// <summary>
        /// The chunk content, carried as a string.
        /// </summary>
        public string original_data = "";
    }
    #endregion

    #region 自主定义行情保留字段
    /// <summary>
    /// 行情依赖的金融市场
    /// </summary>
    public class Req2002
    {
        /// <summary>
        /// Markets asked for; the list starts empty.
        /// </summary>
        public List<Req2002_1> finance_mic_grp;

        /// <summary>
        /// Creates the empty market list.
        /// </summary>
        public Req2002()
        {
            finance_mic_grp = new List<Req2002_1>();
        }
    }
    /// <summary>
    /// One market identifier.
    /// </summary>
    public class Req2002_1
    {
        /// <summary>
        /// 金融MIC
        /// </summary>
        public string finance_mic = "";
    }

    /// <summary>
    /// 行情依赖金融市场
    /// </summary>
    public class Rsp2002
    {
        /// <summary>
        /// 金融MIC
        /// </summary>
        public List<Rsp2002_1> finance_mic_grp;
        /// <summary>
        /// Starts the reply with an empty market list.
        /// </summary>
        public Rsp2002()
        {
            finance_mic_grp = new List<Rsp2002_1>();
        }

    }
    /// <summary>
    /// One market. Each market holds its types in type_grp, and each type holds its trading
    /// sections, giving a three-level tree under Rsp2002.
    /// </summary>
    public class Rsp2002_1
    {
        /// <summary>
        /// 金融MIC
        /// </summary>
        public string finance_mic = "";
        /// <summary>
        /// The market's display name, kept beside its identifier.
        /// </summary>
        public string finance_name = "";
        /// <summary>
        /// Two unsigned date fields; Rsp2002_2 also carries an init_date of its own.
        /// </summary>
        public uint market_date;
        public uint init_date;
        /// <summary>
        /// Signed timezone number plus a text timezone code.
        /// </summary>
        public int timezone;
        public string timezone_code = "";
        /// <summary>
        /// Held as a byte.
        /// </summary>
        public byte dst;
        /// <summary>
        /// Types within this market; the list starts empty.
        /// </summary>
        public List<Rsp2002_2> type_grp;
        /// <summary>
        /// Makes the empty type list.
        /// </summary>
        public Rsp2002_1()
        {
            type_grp = new List<Rsp2002_2>();
        }
    }
    /// <summary>
    /// One type in a market, with its price scale and precision and its trading sections.
    /// </summary>
    public class Rsp2002_2
    {
        public string hq_type_code = "";
        public string hq_type_name = "";
        /// <summary>
        /// Unsigned scale beside a signed precision; nothing in this file applies either one to
        /// prices.
        /// </summary>
        public uint px_scale;
        public int px_precision;
        public string type_unitname = "";
        /// <summary>
        /// This type's own date, apart from the market's init_date.
        /// </summary>
        public uint init_date;
        /// <summary>
        /// Trading sections for the type; the list starts empty.
        /// </summary>
        public List<Rsp2002_3> trade_section_grp;
        /// <summary>
        /// Makes the empty section list.
        /// </summary>
        public Rsp2002_2()
        {
            trade_section_grp = new List<Rsp2002_3>();
        }
    }
    /// <summary>
    /// One trading section given twice, in seconds and in minutes from midnight. For a section
    /// opening at 09:30, opentime is 9*3600+30*60 = 34200 and open_min is 570. Nothing here keeps
    /// the two forms in step, and the seconds fields are unsigned while the minute fields are
    /// signed.
    /// </summary>
    public class Rsp2002_3
    {
        /// <summary>
        /// 开始时间(由凌晨0点起的日内交易某一交易时间段开始时间，单位：秒)
        /// </summary>
        public uint opentime;
        /// <summary>
        /// 结束时间(由凌晨0点起的日内交易某一交易时间段结束时间，单位：秒)
        /// </summary>
        public uint closetime;
        /// <summary>
        /// 开始时间(由凌晨0点起的日内交易某一交易时间段开始时间，单位：分钟)
        /// </summary>
        public int open_min;
        /// <summary>
        /// 结束时间(由凌晨0点起的日内交易某一交易时间段结束时间，单位：分钟)
        /// </summary>
        public int close_min;
    }
    #endregion

    #region 基础行情依赖的金融产品列表
    /// <summary>
    /// Product-list query by type code alone.
    /// </summary>
    public class Req2003
    {
        /// <summary>
        /// 产品类型
        /// </summary>
        public string hq_type_code = "";
    }
    /// <summary>
    /// 响应结果包
    /// </summary>
    public class Rsp2003
    {
        /// <summary>
        /// These Rsp2003 strings have no initializer, so unlike most strings in this file they are
        /// null on a new instance until assigned.
        /// </summary>
        public string finance_mic;
        public string mic_abbr;
        public string finance_name;
        public uint market_date;
        public uint init_date;
        public int timezone;
        public string timezone_code;
        public byte dst;
        public List<Rsp2003_1> prod_grp;
        /// <summary>
        /// Only prod_grp is set up here; the strings above stay null.
        /// </summary>
        public Rsp2003()
        {
            prod_grp = new List<Rsp2003_1>();
        }
    }

    /// <summary>
    /// One product with its prices and limits, the special_marker, and its spellings.
    /// </summary>
    public class Rsp2003_1
    {
        public string prod_code = "";
        public string hq_type_code = "";
        public string prod_name = "";
        public long preclose_px;
        public long up_px;
        public long down_px;
        /// <summary>
        /// Same long marker found on Rsp8001_1.
        /// </summary>
        public long special_marker;
        /// <summary>
        /// Spellings in the separate Rsp2003_2 type, which has the same single field as Rsp8001_8.
        /// </summary>
        public List<Rsp2003_2> chi_spelling_grp;
        public Rsp2003_1()
        {
            chi_spelling_grp = new List<Rsp2003_2>();
        }
    }
    /// <summary>
    /// Single spelling string.
    /// </summary>
    public class Rsp2003_2
    {
        public string chi_spelling = "";
    }
    #endregion

    #region 基础行情-查询标的物数据集	全量查询
    /// <summary>
    /// Products to look up; the list starts empty.
    /// </summary>
    public class Req2004
    {
        public List<Req2004_1> prod_grp;
        public Req2004()
        {
            // Leaves prod_grp empty rather than null.
            prod_grp = new List<Req2004_1>();
        }
    }
    /// <summary>
    /// Code and type pair.
    /// </summary>
    public class Req2004_1
    {
        public string prod_code = "";
        public string hq_type_code = "";
    }
    /// <summary>
    /// Reply with one Rsp2004_1 per product.
    /// </summary>
    public class Rsp2004
    {
        public List<Rsp2004_1> prod_grp;
        public Rsp2004()
        {
            prod_grp = new List<Rsp2004_1>();
        }
    }
    /// <summary>
    /// A product with its list of underlyings.
    /// </summary>
    public class Rsp2004_1
    {
        public string prod_code = "";
        public string hq_type_code = "";
        /// <summary>
        /// Zero or more underlyings; the list starts empty.
        /// </summary>
        public List<Rsp2004_2> underlying_grp;
        public Rsp2004_1()
        {
            underlying_grp = new List<Rsp2004_2>();
        }
    }
    /// <summary>
    /// One underlying with an unsigned type and its own code, name and type strings.
    /// </summary>
    public class Rsp2004_2
    {
        public uint underlying_type;
        public string underlying = "";
        public string prod_name = "";
        public string hq_type_code = "";
    }
    #endregion

    #region 基础行情-查询标的物衍生数据集	全量查询
    /// <summary>
    /// Products to look up; the list starts empty.
    /// </summary>
    public class Req2005
    {
        public List<Req2005_1> prod_grp;
        public Req2005()
        {
            prod_grp = new List<Req2005_1>();
        }
    }
    /// <summary>
    /// Code and type pair.
    /// </summary>
    public class Req2005_1
    {
        public string prod_code = "";
        public string hq_type_code = "";
    }
    /// <summary>
    /// Reply with one Rsp2005_1 per product.
    /// </summary>
    public class Rsp2005
    {
        public List<Rsp2005_1> prod_grp;
        public Rsp2005()
        {
            prod_grp = new List<Rsp2005_1>();
        }
    }
    /// <summary>
    /// A product with its dated entries in exer_grep.
    /// </summary>
    public class Rsp2005_1
    {
        public string prod_code = "";
        public string hq_type_code = "";
        /// <summary>
        /// Entries of type Rsp2005_2; the list starts empty.
        /// </summary>
        public List<Rsp2005_2> exer_grep;
        public Rsp2005_1()
        {
            exer_grep = new List<Rsp2005_2>();
        }
    }
    /// <summary>
    /// One dated entry: a uint date, three int values and one long price.
    /// </summary>
    public class Rsp2005_2
    {
        public uint date;
        public int allotted_ps;
        public int rationed_ps;
        public long rationed_px;
        public int bonus_ps;
    }
    #endregion

    #region 基础行情-查询F10信息简介	按照指标种类查询
    /// <summary>
    /// Query by product, type and f10_type, with a crc field also carried by the reply.
    /// </summary>
    public class Req2006
    {
        public string prod_code = "";
        public string hq_type_code = "";
        public uint f10_type;
        /// <summary>
        /// Sent with the request; Rsp2006 carries a crc of its own.
        /// </summary>
        public uint crc;
    }
    /// <summary>
    /// Reply with the product, a crc and the list of entries.
    /// </summary>
    public class Rsp2006
    {
        public string prod_code = "";
        public string hq_type_code = "";
        public uint crc;
        /// <summary>
        /// Index entries; the list starts empty.
        /// </summary>
        public List<Rsp2006_1> f10_index_grp;
        public Rsp2006()
        {
            f10_index_grp = new List<Rsp2006_1>();
        }
    }
    /// <summary>
    /// One index entry. f10_filepk has the same name and long type as the key sent in Req2007_1 and
    /// returned in Rsp2007_1.
    /// </summary>
    public class Rsp2006_1
    {
        public long f10_filepk;
        public byte f10_group;
        public string f10_title = "";
    }
    #endregion

    #region 基础行情-按照F10ID或标题查询F10信息	按照指标种类查询
    /// <summary>
    /// Query for entries by product, type and a list of keys.
    /// </summary>
    public class Req2007
    {
        public string prod_code = "";
        public string hq_type_code = "";
        public uint f10_type;
        /// <summary>
        /// Keys to fetch; the list starts empty.
        /// </summary>
        public List<Req2007_1> f10_filepk_grp;
        public Req2007()
        {
            f10_filepk_grp = new List<Req2007_1>();
        }
    }
    /// <summary>
    /// One key.
    /// </summary>
    public class Req2007_1
    {
        public long f10_filepk;
    }
    /// <summary>
    /// Reply with one Rsp2007_1 per entry.
    /// </summary>
    public class Rsp2007
    {
        public string prod_code = "";
        public string hq_type_code = "";
        /// <summary>
        /// Entries; the list starts empty.
        /// </summary>
        public List<Rsp2007_1> f10_txt_grp;
        public Rsp2007()
        {
            f10_txt_grp = new List<Rsp2007_1>();
        }
    }
    /// <summary>
    /// One entry with its own error_no, dates and text, so each requested key can get its own
    /// status.
    /// </summary>
    public class Rsp2007_1
    {
        public uint error_no;
        public uint date;
        public uint time;
        public long f10_filepk;
        public byte f10_market;
        public byte f10_group;
        public string f10_title = "";
        /// <summary>
        /// Entry content held as a string.
        /// </summary>
        public string original_data = "";
    }
    #endregion

    #region 基础行情-查询合约静态信息
    /// <summary>
    /// Products to look up; the list starts empty.
    /// </summary>
    public class Req2008
    {
        public List<Req2008_1> prod_grp;
        public Req2008()
        {
            prod_grp = new List<Req2008_1>();
        }
    }
    /// <summary>
    /// Code and type pair.
    /// </summary>
    public class Req2008_1
    {
        public string prod_code = "";
        public string hq_type_code = "";
    }
    /// <summary>
    /// Reply with one Rsp2008_1 per product.
    /// </summary>
    public class Rsp2008
    {
        public List<Rsp2008_1> prod_grp;
        public Rsp2008()
        {
            prod_grp = new List<Rsp2008_1>();
        }
    }
    /// <summary>
    /// Static fields for one contract; codes are strings, flags and sizes are uint, and
    /// exercise_price is a signed long.
    /// </summary>
    public class Rsp2008_1
    {
        public string prod_code = "";
        public string prod_name = "";
        public string hq_type_code = "";
        public uint enable;
        public string symbol_detail = "";
        public uint can_trade;
        public string money_type = "";
        public uint min_move;
        public uint big_point_value;
        public string price_scale_unit = "";
        public uint bid_ask_depth;
        public int shares_per_hand;
        public uint max_market_order_volume;
        public uint limit_market_order_volume;
        public uint max_limit_shares;
        public uint margin_model;
        /// <summary>
        /// Rate held as text rather than as a number.
        /// </summary>
        public string margin_rate = "";
        public uint code_type;
        public uint contract_year;
        public uint contract_month;
        public uint expire_date;
        public string relative_code = "";
        public uint is_series;
        public string broker_code = "";
        public uint op_type;
        public uint op_style;
        /// <summary>
        /// Signed long like exercise_price on Rsp8001_1.
        /// </summary>
        public long exercise_price;
        public uint exercise_date;
        public string underlying = "";
    }
    #endregion
}
