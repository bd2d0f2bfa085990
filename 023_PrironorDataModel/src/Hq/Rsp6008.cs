using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 6008.请求实时五档快照
     /// </summary>
	public class Req6008
	{
        public uint date = 0 ; //日期
        public uint start_min = 0 ; //开始时间
        public uint end_min = 0 ; //结束时间
        public string prod_code  = "";
		public string hq_type_code  = "";
	}	
	public class Rsp6008
	{
		public string prod_code  = "";
		public string prod_name  = "";
		public string hq_type_code  = "";
		public List<Rsp6008_1> trend_grp=  null  ; //分K五档图（重复）
		
		public Rsp6008(){
		
		trend_grp=  new List<Rsp6008_1>()  ;
		}                    
	}
    /// <summary>
    /// 6008.请求实时五档快照 重复组
    /// </summary>
	public class Rsp6008_1
	{
        public uint data_timestamp = 0  ; //数据时间戳
        public long open_px = 0  ; //开盘价，放大10000倍
        public long high_px = 0  ; //最高价，放大10000倍
        public long last_px = 0  ; //当前价，放大10000倍
        public long low_px = 0  ; //最低价，放大10000倍
        public long preclose_px = 0  ; //昨收价，放大10000倍
        public long amount = 0  ; //成交额
        public ulong business_amount = 0  ; //成交量
        public ulong business_balance=0     ; //成交金额
	    
	    /// <summary>
	    /// The bid and offer lists are created for each snapshot row, so a row with no depth has
	    /// two empty lists.
	    /// </summary>
	    public List<Rsp6008_2> bid_grp=  null  ; //买方
	    public List<Rsp6008_3> offer_grp=  null  ; //卖方
	    
	    public Rsp6008_1(){
	    
	    bid_grp=  new List<Rsp6008_2>()  ;
	    offer_grp=  new List<Rsp6008_3>()  ;
	    }                    
    }
    /// <summary>
    /// 6008.请求实时五档快照 重复组
    /// </summary>
	public class Rsp6008_2
	{
        public long entrust_px = 0  ; //委托价，放大10000倍
        /// <summary>
        /// This is the total quantity resting at that price level, not a single order.
        /// </summary>
        public ulong total_entrust_amount=0     ; //累计委托量
                        
    }
    /// <summary>
    /// 6008.请求实时五档快照 重复组
    /// </summary>
	public class Rsp6008_3
	{
        public long entrust_px = 0  ; //委托价，放大10000倍
        public ulong total_entrust_amount = 0     ; //累计委托量
                        
    }
    /// <summary>
    /// 6009.按时间范围获取逐笔成交（带成交额）
    /// </summary>
	public class Req6009
	{
        /// <summary>
        /// The upper 4 bytes hold the date and the lower 4 the intraday time. For example,
        /// 10:25:30.50 gives (10*6+25/10)*6000 + 30*100 + 50 = 62*6000 + 3050 = 375050 in the low
        /// half.
        /// </summary>
        public ulong start_date_time = 0  ; //开始日期时间 高4字节：日期 低4字节：(小时*6+分钟/10)*60*100+秒钟*100+0.01秒
        /// <summary>
        /// Built the same way as start_date_time, so the high half must be shifted left by 32 bits
        /// before the time is added.
        /// </summary>
        public ulong end_date_time = 0  ; //结束日期时间 高4字节：日期 低4字节：(小时*6+分钟/10)*60*100+秒钟*100+0.01秒
        public uint start_pos = 0  ; //开始位置
        public uint data_count = 0  ; //请求条数
        public string prod_code  = "";
		public string hq_type_code  = "";
	}
	public class Rsp6009
	{
        public ulong start_date_time = 0  ; //开始日期时间
        public ulong end_date_time = 0  ; //结束日期时间
        public uint start_pos = 0  ; //开始位置
        /// <summary>
        /// A value of 0 means more ticks are still to be sent for this range.
        /// </summary>
        public byte all_data_flag = 0  ; //全数据标志 0-否(还有数据未推) 1-是(全部推送完了)
		public string prod_code  = "";
		public string hq_type_code  = "";
		public List<Rsp6009_1> tick_grp=  null  ; //逐笔（重复）
		
		public Rsp6009(){
		
		tick_grp=  new List<Rsp6009_1>()  ;
		}                    
	}
    /// <summary>
    ///  6009.按条数向前/向后获取逐笔成交（带成交额）请求 重复组
    /// </summary>
	public class Rsp6009_1
	{
        public uint date = 0  ; //日期
        public uint business_time = 0  ; //成交时间
        public uint hq_px = 0  ; //成交价，放大10000倍
        public ulong business_amount = 0  ; //成交量
        public ulong business_balance = 0  ; //成交金额
        public uint business_count = 0  ; //成交笔数，字段无效
        public int business_direction = 0  ; //成交方向 0-B 1-S
        public long amount=0     ; //成交额，字段无效

    }

}
