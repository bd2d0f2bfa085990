/*
 * Holds a time-notification response: server time, current and maximum online counts and server
 * name, plus one Rsp1004_1 per exchange with its code, name, dates and market time. The
 * constructor creates finance_grp empty, so a response without exchanges has zero entries rather
 * than null.
 */
using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 1004.时间通知响应
     /// </summary>
	public class Rsp1004
	{
        public ulong srv_time = 0  ; //当前的时间
        public uint curr_online_count = 0  ; //当前在线人数
        public uint max_online_count = 0  ; //最大在线人数
        public string srv_name = "";
		public List<Rsp1004_1> finance_grp = null  ; //交易所组

        public Rsp1004()
        {
            finance_grp = new List<Rsp1004_1>();
        }
	}
    /// <summary>
    /// 1004.时间通知响应 重复组
    /// </summary>
	public class Rsp1004_1
	{
		public string finance_mic  = "";
		public string finance_name  = "";
        public uint init_date = 0  ; //初始交易日期
        public uint business_time = 0  ; //业务交易日期
        public uint time = 0  ; //当前市场时间
	}
}
