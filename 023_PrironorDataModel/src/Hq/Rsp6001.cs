/*
 * Pairs an intraday trend request, identified by date, offset, crc, minute time and product and
 * type codes, with its response. The response echoes date, crc, minute time and codes, and carries
 * one Rsp6001_1 per trend point in trend_grp, which the constructor starts empty.
 */
using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 6001.分时K线请求
     /// </summary>
	public class Req6001
	{
		public uint date = 0;
		public int date_offset = 0;
		public uint crc = 0;
		public uint min_time = 0;
		public string prod_code  = "";
		public string hq_type_code  = "";
	}
	public class Rsp6001
	{
		public uint date=0     ; //日期
		public uint crc=0     ; //crc
		public uint min_time=0     ; //分钟时间 <0表示当天
		public string prod_code  = "";
		public string hq_type_code  = "";
		public List<Rsp6001_1> trend_grp=  null  ; //分时K线（重复）
		
		public Rsp6001(){
		
		trend_grp=  new List<Rsp6001_1>()  ;
		}                    
	}
    /// <summary>
    ///  6001.分时K线请求 重复组
    /// </summary>
	public class Rsp6001_1
	{
        public uint market_date = 0 ; //市场交易日
        public uint min_time = 0 ; //分钟时间
        /// <summary>
        /// hq_px is an unsigned scaled integer: a price of 12.34 arrives as 123400, so divide by
        /// 10000 before display.
        /// </summary>
        public uint hq_px = 0 ; //成交价，放大10000倍
		public long avg_px = 0 ; //成交均价
        public long wavg_px = 0 ; //加权均价
        public ulong business_amount = 0 ; //成交量
        public ulong business_balance = 0 ; //成交金额
	}

}
