using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 5001.获取排序快照请求
     /// </summary>
	public class Req5001
	{
		/// <summary>
		/// All three groups are created by the constructor, so an unfilled request serialises as
		/// empty lists rather than nulls.
		/// </summary>
		public List<Req5001_1> sort_prod_grp=  null  ; //排序品种组
		public  List<Req5001_2>  sort_type_grp=  null  ; //排序目标类型组
		public string sort_field_name = ""; //采集字段名
        /// <summary>
        /// The same id is returned in Rsp5001, which lets the client match pushed results to this
        /// sort.
        /// </summary>
        public uint sort_field_id = 0 ; //用户自定义排序字段id，用于推送标识该排序融合(统一数据包，不同排序)
        public long special_marker = 0 ; //特殊标记(用于推送标识融合包数据内容)
        public  List<Req5001_3>  field_grp=  null  ; //排序字段组
        public uint start_pos = 0 ; //开始位置
        public uint data_count = 0 ; //数据条数
        /// <summary>
        /// Only 0 and 1 are defined, and the sort field has to be registered globally beforehand.
        /// </summary>
        public byte sort_type = 0 ; //排序方式(0：升序、1：降序)，排序字段需为全局预登记字段

        
		public Req5001(){
		
		sort_prod_grp=  new List<Req5001_1>()  ;
		sort_type_grp=  new List<Req5001_2>()  ;
		field_grp=  new List<Req5001_3>()  ;
		}                    
	}
	public class Req5001_1
	{  
		public string prod_code  = "";
		public string hq_type_code  = "";
	}
	public class Req5001_2
	{		
		public string hq_type_code  = "";
	}
	public class Req5001_3
	{
        public string field_name = ""; //字段名
        public uint field_id=0     ; //字段id

                        
    }
    /// <summary>
    /// 5001.获取排序快照响应
    /// </summary>
	public class Rsp5001
	{
		public string sort_field_name = ""; //采集字段名
        public byte sort_type = 0 ; //排序方式(0：升序、1：降序)
        public List<Rsp5001_1> sort_type_grp=  null  ; //排序目标类型组
        public uint sort_field_id = 0 ; //用户自定义排序字段id，用于推送标识该排序融合(统一数据包，不同排序)
        /// <summary>
        /// A value of 0 means the sorted list was cut short and more rows exist after start_pos
        /// plus the rows returned.
        /// </summary>
        public byte all_data_flag = 0 ; //全数据标志(0/1，表示排序结果有没有取全)
        public long special_marker = 0 ; //特殊标记(用于推送标识融合包数据内容)
        public uint start_pos = 0 ; //排序起始位置
        public List<Rsp5001_2> sort_prod_grp=  null  ; //排序品种组
        
		public Rsp5001(){
		
		sort_type_grp=  new List<Rsp5001_1>()  ;
		sort_prod_grp=  new List<Rsp5001_2>()  ;
		}                    
	}
    /// <summary>
    /// 5001.获取排序快照响应 重复组
    /// </summary>
	public class Rsp5001_1
	{ 
		public string hq_type_code  = "";                    
	}
    /// <summary>
    /// 5001.获取排序快照响应 重复组
    /// </summary>
	public class Rsp5001_2
	{
        public uint data_timestamp = 0  ; //数据时间戳
        public uint trade_mins = 0  ; //开盘分钟数
        public long preclose_px = 0  ; //昨收价，放大10000倍
        public long open_px = 0  ; //开盘价，放大10000倍
        public long last_px = 0  ; //当前价，放大10000倍
        public long high_px = 0  ; //最高价，放大10000倍
        public long low_px = 0  ; //最低价，放大10000倍
        public long close_px = 0  ; //收盘价，放大10000倍
        public long avg_px = 0  ; //均价，放大10000倍，字段无效
        public long wavg_px = 0  ; //加权均价，放大10000倍
        public uint business_count = 0  ; //成交笔数，字段无效
        public ulong business_amount = 0  ; //成交量
        /// <summary>
        /// The name says balance but the comment says open interest; go by how the producer fills
        /// it, not by the name.
        /// </summary>
        public ulong business_balance = 0  ; //持仓量
        public ulong business_balance_scale = 0  ; //持仓量比例
        public long up_px = 0  ; //涨停价，放大10000倍
        public long down_px = 0  ; //跌停价，放大10000倍
        public ulong current_amount = 0  ; //现手，字段无效
        public ulong business_amount_in = 0  ; //内盘成交量，字段无效
        public ulong business_amount_out = 0  ; //外盘成交量，字段无效
        public ulong tot_buy_amount = 0  ; //委托买入总量
        public ulong tot_sell_amount = 0  ; //委托卖出总量
        public long wavg_bid_px = 0  ; //委买加权价，放大10000倍，字段无效
        public long wavg_offer_px = 0  ; //委卖加权价，放大10000倍，字段无效
	    
	    /// <summary>
	    /// Bids and offers each hold a queue of order sizes per level in entrust_grp.
	    /// </summary>
	    public List<Rsp5001_3> bid_grp=  null  ; //委买(重复)
	    public List<Rsp5001_5> offer_grp=  null  ; //委卖(重复)

        public int entrust_rate = 0  ; //委比,放大10000倍,字段无效
        public long entrust_diff = 0  ; //委差,放大10000倍,字段无效
        public long w52_low_px = 0  ; //52周最低价
        public long w52_high_px = 0  ; //52周最高价
        public long px_change = 0  ; //涨跌,放大10000倍
        public int amplitude = 0  ; //振幅,放大10000倍
        /// <summary>
        /// The rate is scaled by 10000: 150 means 1.5 percent, and negative values mean a fall.
        /// </summary>
        public int px_change_rate = 0  ; //涨跌幅,放大10000倍
        public long popc_px = 0  ; //涨跌均价,放大10000倍
        public int trade_section = 0  ; //交易区间,放大10000倍,此证券当日交易区间(当前价-昨日收盘价)
        /// <summary>
        /// svol is scaled by 10, not by 10000 like the prices.
        /// </summary>
        public ulong svol = 0  ; //流量,放大10
        public long circulation_amount = 0  ; //流通股本
        public ulong total_shares = 0  ; //总股本
        public long market_value = 0  ; //总市值
        public long circulation_value = 0  ; //流通市值
        public int vol_ratio = 0  ; //量比,放大10000倍,字段无效
        public int turnover_ratio = 0  ; //换手率,放大10000倍
        public long amount = 0  ; //成交额
        public long prev_amount = 0  ; //前一分钟成交额，字段无效
        public long amount_delta = 0  ; //成交量增量
        public long prev_settlement = 0  ; //昨结/前收
        public long settlement = 0  ; //成交结算价
        public long iopv = 0  ; //IOPV
        public long debt_fund_value = 0  ; //分级债定盘价(适用分级债上市首日)
        public int eps = 0  ; //每股收益
        public int bps = 0  ; //每股净资产
        public int dyn_pb_rate = 0  ; //动态市净率
        public int pe_rate = 0  ; //市盈率
        public int fin_quarter = 0  ; //财报季度
        public int fin_end_date = 0  ; //财报截止日期
        public int shares_per_hand = 0  ; //每手单位
        public int rise_count = 0  ; //上涨家数
        public int fall_count = 0  ; //下跌家数
        /// <summary>
        /// member_count gives the total of leading risers and fallers, which may be more than the
        /// rows sent in the two groups below.
        /// </summary>
        public int member_count = 0  ; //领涨/领跌标的总数
	    
	    public List<Rsp5001_7> rise_first_grp=  null  ; //领涨(重复)
	    public List<Rsp5001_8> fall_first_grp=  null  ; //领跌(重复)

        public long special_marker = 0  ; //特殊标记(用于推送融合包)
        /// <summary>
        /// The date is packed as YYYYMMDD, so 20240315 reads as year 2024, month 3, day 15.
        /// </summary>
        public uint exercise_date = 0  ; //期权行权日，YYYYMMDD
        public long exercise_price = 0  ; //期权行权价，放大10000倍
        public uint contract_unit = 0  ; //期权合约单位
        public uint start_trade_date = 0  ; //权证挂牌日，YYYYMMDD
        public uint end_trade_date = 0  ; //权证到期日，YYYYMMDD
        public uint expire_date = 0  ; //用于国债的交割日期
        public uint security_status_flag = 0  ; //证券状态标志
        public int tick_size = 0  ; //买卖价差
        public int auction_price = 0  ; //波动性中断集合竞价价格
        public long matched_qty = 0  ; //波动性中断集合竞价匹配量
        public int min5_chgpct = 0  ; //5分钟价格涨跌幅
        public int issue_date = 0  ; //发行日期
        public long ipo_price = 0  ; //发行价格
	    
	    public List<Rsp5001_9> chi_spelling_grp=  null  ; //中文拼音首字母(重复)

        public long gamma_index = 0  ; //期权Gamma指标
        public long delta_index = 0  ; //期权Delta指标
        public long real_leverage = 0  ; //正股实际杠杠
        public long option_price = 0  ; //期权估值
        public uint neeq_maker_count = 0  ; //做市商家数
        public long total_offerqty = 0  ; //委卖总量
        public long total_bidqty = 0  ; //委买总量
        public long total_offer_turnover = 0  ; //总委卖金额
        public long total_bid_turnover = 0  ; //总委买金额
	    
	    public string prod_code  = "";
		public string prod_name  = "";
		public string hq_type_code  = "";
		/// <summary>
		/// The value is a category code, not a display name.
		/// </summary>
		public string industry_code  = "";//所属行业类别代码 具体定义详见附录5.2
		public string money_type  = "";//币种
		public string trade_status  = "";//交易状态
		public string underlying  = "";//期权正股代码
		public string contract_code  = "";//期权合约编号
		public string exercise_type  = "";//期权行权方式
		public string call_put  = "";//期权Put还是Call
		public string trading_phase_code  = "";//当前交易状态类型码
	    
	    /// <summary>
	    /// All five nested groups start empty, so readers can iterate any of them without a null
	    /// check.
	    /// </summary>
	    public Rsp5001_2(){
	    
	    bid_grp=  new List<Rsp5001_3>()  ;
	    offer_grp=  new List<Rsp5001_5>()  ;
	    rise_first_grp=  new List<Rsp5001_7>()  ;
	    fall_first_grp=  new List<Rsp5001_8>()  ;
	    chi_spelling_grp=  new List<Rsp5001_9>()  ;
	    }                    
    }
    /// <summary>
    ///  5001.获取排序快照响应 重复组
    /// </summary>
	public class Rsp5001_3
	{
        public long entrust_px = 0  ; //委托价，放大10000倍
        public ulong total_entrust_amount = 0  ; //累计委托量
        /// <summary>
        /// entrust_count is marked as having no meaning; count entrust_grp instead.
        /// </summary>
        public uint entrust_count = 0  ; //委托队列个数，字段无效
	    
	    public List<Rsp5001_4> entrust_grp=  null  ; //委托队列(重复)
	    public Rsp5001_3(){
	    
	    entrust_grp=  new List<Rsp5001_4>()  ;
	    }                    
    }
    /// <summary>
    /// 5001.获取排序快照响应 重复组
    /// </summary>
	public class Rsp5001_4
	{
        public uint entrust_amount = 0  ; //委托量
                        
    }
    /// <summary>
    /// 5001.获取排序快照响应 重复组
    /// </summary>
	public class Rsp5001_5
	{
        public long entrust_px = 0  ; //委托价，放大10000倍
        public ulong total_entrust_amount = 0  ; //累计委托量
        public uint entrust_count = 0  ; //委托队列个数，字段无效
	    
	    public List<Rsp5001_6> entrust_grp=  null  ; //委托队列(重复)
	    public Rsp5001_5(){
	    
	    entrust_grp=  new List<Rsp5001_6>()  ;
	    }                    
    }
    /// <summary>
    /// 5001.获取排序快照响应 重复组
    /// </summary>
	public class Rsp5001_6
	{
        public uint entrust_amount = 0  ; //委托量
                        
    }
    /// <summary>
    /// 5001.获取排序快照响应 重复组
    /// </summary>
	public class Rsp5001_7
	{
        public long last_px = 0  ; //当前价，放大10000倍
        public int px_change_rate = 0  ; //涨跌幅,放大10000倍
        public string prod_code  = "";
		public string prod_name  = "";
		public string hq_type_code  = "";
		                    
    }
    /// <summary>
    /// 5001.获取排序快照响应 重复组
    /// </summary>
	public class Rsp5001_8
	{
        public long last_px = 0  ; //当前价，放大10000倍
        public int px_change_rate = 0  ; //涨跌幅,放大10000倍
        public string prod_code  = "";
		public string prod_name  = "";
		public string hq_type_code  = "";
		                    
    }
    /// <summary>
    /// 5001.获取排序快照响应 重复组
    /// </summary>
	public class Rsp5001_9
	{
		public string chi_spelling  = "";
		                    
    }
}
