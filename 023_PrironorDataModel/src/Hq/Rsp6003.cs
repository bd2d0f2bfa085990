/*
 * Defines a time-range K-line request (period, mode, start and end date, product and type codes)
 * and its response. The response echoes period, mode and codes, adds a completeness flag, and
 * holds one Rsp6003_1 per candle in candle_grp, initialised inline so it starts empty.
 */
using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 6003.按时间范围获取期货K线
     /// </summary>
	public class Req6003
	{
		public uint candle_period = 0;
		public byte candle_mode = 0;
		public uint start_date = 0;
		public uint end_date = 0;
		public string prod_code  = "";
		public string hq_type_code  = "";
	}

	public class Rsp6003
	{
		public uint candle_period = 0;
		public byte candle_mode = 0;
		public byte all_data_flag = 0;
		public string prod_code  = "";
		public string hq_type_code  = "";
		public List<Rsp6003_1> candle_grp = new List<Rsp6003_1>();
	}
	/// <summary>
	/// 6003.按时间范围获取期货K线 重复组
	/// </summary>
	public class Rsp6003_1
	{
		public uint date=0;
		public uint min_time=0;
		public long open_px=0;
		public long high_px=0;
		public long low_px=0;
		public long close_px=0;
		public long settlement=0;
		public long amount=0;
		public ulong business_amount=0;
		public ulong business_balance=0;
		public int turnover_ratio=0;
                        
    }
}
