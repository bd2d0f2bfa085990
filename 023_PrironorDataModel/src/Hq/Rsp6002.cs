using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 6002.按条数向前/向后获取期货K线
     /// </summary>
	public class Req6002
	{
        public uint candle_period = 0 ; //K线周期 单位:秒
        public byte candle_mode = 0 ; //K线模式 0-历史 1-实时 2-实时历史
        public uint date = 0 ; //日期
        /// <summary>
        /// Being unsigned, this field cannot hold the "&lt;0 means today" value the comment
        /// describes except as a wrapped number such as uint.MaxValue.
        /// </summary>
        public uint min_time = 0 ; //分钟时间 <0表示当天
        public byte search_direction = 0 ; //查找方向 0-向前 1-向后
        public uint data_count = 0 ; //数据条数
        public string prod_code  = "";
		public string hq_type_code  = "";
	}
	public class Rsp6002
	{
        public uint candle_period = 0 ; //K线周期 单位:秒
        public byte candle_mode = 0 ; //K线模式 0-历史 1-实时 2-实时历史
        /// <summary>
        /// A value of 1 means no more data exists in the search direction, so paging should stop.
        /// </summary>
        public byte all_data_flag = 0 ; //全数据标志 0-非全部数据 1-全部检索到，没有之前/之后的数据了
		public string prod_code  = "";
		public string hq_type_code  = "";
		public List<Rsp6002_1> candle_grp=  null  ; //K线（重复）
		
		public Rsp6002(){
		
		candle_grp=  new List<Rsp6002_1>()  ;
		}                    
	}
    /// <summary>
    ///  6002.按条数向前/向后获取期货K线 重复组
    /// </summary>
	public class Rsp6002_1
	{
        public uint date = 0  ; //日期
        public uint min_time = 0  ; //分钟时间
        public long open_px = 0  ; //开盘价，放大10000倍
        public long high_px = 0  ; //最高价，放大10000倍
        public long low_px = 0  ; //最低价，放大10000倍
        public long close_px = 0  ; //收盘价，放大10000倍
        public long settlement = 0  ; //结算价，放大10000倍
        public long amount=0  ; //成交额
        public ulong business_amount = 0  ; //成交量
        public ulong business_balance = 0  ; //成交金额
        /// <summary>
        /// The ratio is scaled by 10000: 250 means 2.5 percent.
        /// </summary>
        public int turnover_ratio = 0  ; //换手率（放大10000倍）
	}
}
