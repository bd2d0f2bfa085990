using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 6004.按最新条数获取逐笔成交（带成交额）请求
     /// </summary>
	public class Req6004
	{
		public uint date = 0;
		public uint start_min = 0;
        /// <summary>
        /// Despite its comment, the field name marks the end of the requested minute range.
        /// </summary>
        public uint end_min = 0 ; //查找的股票当日收盘时间
        public uint data_count = 0 ; //数据条数
        public string prod_code  = "";
		public string hq_type_code  = "";
	}
	public class Rsp6004
	{
        public uint date = 0 ; //交易日期
        /// <summary>
        /// The "-1" in this comment can only be stored in the uint as its wrapped value 4294967295.
        /// </summary>
        public uint start_min = 0 ; //开始时间 -1为当日开盘
        public uint end_min = 0 ; //结束时间 -1为当日收盘
        /// <summary>
        /// A value of 0 means earlier data exists before start_min, so another request is needed to
        /// reach it.
        /// </summary>
        public byte all_data_flag = 0 ; //全数据标志 0-否，开始时间前还有数据 1-是，开始时间前没数据了
        public string prod_code = "";
		public string hq_type_code  = "";
		public List<Rsp6004_1> tick_grp=  null  ; //逐笔（重复）
		
		public Rsp6004(){
		
		tick_grp=  new List<Rsp6004_1>()  ;
		}                    
	}
    /// <summary>
    ///  6004.按最新条数获取逐笔成交（带成交额）请求 重复组
    /// </summary>
	public class Rsp6004_1
	{
        public uint business_no = 0  ; //成交序号
        public uint business_time = 0  ; //成交时间
        public uint hq_px = 0  ; //成交价，放大10000倍
        public ulong business_amount = 0  ; //成交量
        public ulong business_balance = 0  ; //成交金额
        /// <summary>
        /// The server leaves this field without meaning, so its value should not be used.
        /// </summary>
        public uint business_count = 0  ; //成交笔数，字段无效
        public int business_direction = 0  ; //成交方向 0-B 1-S
        public long amount=0     ; //成交额，字段无效

    }
}
