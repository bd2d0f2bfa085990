using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 6005.按条数向前/向后获取逐笔成交（带成交额）请求
     /// </summary>
	public class Req6005
	{
		public uint date = 0;
		public uint start_pos = 0;
		public byte search_direction = 0;
		public uint data_count = 0;
		public string prod_code  = "";
		public string hq_type_code  = "";
	}
	public class Rsp6005
	{
		public uint date=0     ; //交易日期
		public uint start_pos=0     ; //起始位置
		public byte search_direction=0     ; //查找方向 0-向前 1-向后
		/// <summary>
		/// A value of 1 means the search reached the end in the requested direction.
		/// </summary>
		public byte all_data_flag=0     ; //全数据标志  0-非全部数据  1-全部检索到,没有之前/之后的数据了
		public string prod_code  = "";
		public string hq_type_code  = "";
		public List<Rsp6005_1> tick_grp=  null  ; //逐笔（重复）
		
		public Rsp6005(){
		
		tick_grp=  new List<Rsp6005_1>()  ;
		}                    
	}
    /// <summary>
    ///  6005.按条数向前/向后获取逐笔成交（带成交额）请求 重复组
    /// </summary>
	public class Rsp6005_1
	{
        public uint business_no = 0  ; //成交序号
        public uint business_time = 0  ; //成交时间
        public uint hq_px = 0  ; //成交价，放大10000倍
        public ulong business_amount = 0  ; //成交量
        public ulong business_balance = 0  ; //成交金额
        public uint business_count = 0  ; //成交笔数
        public int business_direction = 0  ; //成交方向 0-B 1-S
        /// <summary>
        /// Amount is marked as carrying no meaning; business_balance holds the traded value.
        /// </summary>
        public long amount=0     ; //成交额，字段无效

    }
}
