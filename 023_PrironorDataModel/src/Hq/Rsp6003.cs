using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 6003.按时间范围获取期货K线
     /// </summary>
	public class Req6003
	{
		public uint candle_period = (uint)0;
		public byte candle_mode = (byte)0;
		public uint start_date = (uint)0;
		public uint end_date = (uint)0;
		public string prod_code  = "";
		public string hq_type_code  = "";
	}

	public class Rsp6003
	{
		public uint candle_period = (uint)0;
		public byte candle_mode = (byte)0;
		public byte all_data_flag = (byte)0;
		public string prod_code  = "";
		public string hq_type_code  = "";
		/// <summary>
		/// The list is initialised inline, so Rsp6003 needs no constructor to guarantee a non-null
		/// candle group.
		/// </summary>
		public List<Rsp6003_1> candle_grp = new List<Rsp6003_1>();
	}
	/// <summary>
	/// 6003.按时间范围获取期货K线 重复组
	/// </summary>
	public class Rsp6003_1
	{
		public uint date=(uint)0;
		public uint min_time=(uint)0;
		public long open_px=(long)0;
		public long high_px=(long)0;
		public long low_px=(long)0;
		/// <summary>
		/// Prices carry no scaling comment here but share the names and types of the scaled fields
		/// in Rsp6002_1.
		/// </summary>
		public long close_px=(long)0;
		public long settlement=(long)0;
		public long amount=(long)0;
		public ulong business_amount=(ulong)0;
		public ulong business_balance=(ulong)0;
		public int turnover_ratio=(int)0;
                        
    }
}
