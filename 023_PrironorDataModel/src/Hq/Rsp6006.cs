/*
 * Defines a second time-range K-line request with the same fields as 6003, and its response. Its
 * rows add wavg_px and omit turnover_ratio. The response constructor creates candle_grp empty, and
 * each row's prices are integers scaled by 10000, as the field comments state.
 */
using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 6006.按时间范围获取期货K线
     /// </summary>
	public class Req6006
	{
		public uint candle_period = 0;
		public byte candle_mode = 0;
		public uint start_date = 0;
		public uint end_date = 0;
		public string prod_code  = "";
		public string hq_type_code  = "";
	}
	public class Rsp6006
	{
		public uint candle_period = 0;
		public byte candle_mode = 0;
		public byte all_data_flag = 0;
		public string prod_code  = "";
		public string hq_type_code  = "";
        public List<Rsp6006_1> candle_grp = null; //K线（重复）
        public Rsp6006()
        {
            candle_grp = new List<Rsp6006_1>();
        }      
    }
    /// <summary>
    /// 6006.按时间范围获取期货K线
    /// </summary>
    public class Rsp6006_1
	{
        public uint date = 0      ; //日期
        public uint min_time = 0     ; //分钟时间
        /// <summary>
        /// A weighted average of 25.5 is stored as 255000; divide by 10000 to recover the price.
        /// </summary>
        public long wavg_px = 0     ; //均价，放大10000倍
        public long open_px = 0     ; //开盘价，放大10000倍
        public long high_px = 0     ; //最高价，放大10000倍
        public long low_px = 0     ; //最低价，放大10000倍
        public long close_px = 0     ; //收盘价，放大10000倍
        public long settlement = 0     ; //结算价，放大10000倍
        public long amount = 0     ; //成交额
        public ulong business_amount=0     ; //成交量
        public ulong business_balance = 0     ; //成交金额                    
    }
}
